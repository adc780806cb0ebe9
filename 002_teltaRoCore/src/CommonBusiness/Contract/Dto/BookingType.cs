/*
 * Separates a regular appointment booking from a PCR test booking.
 */
namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public enum BookingType
    {
        Appointment,
        PCR
    }
}
