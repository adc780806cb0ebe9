/*
 * Carries an appointment, a PCR test and a booking type together as one booking.
 */
namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public class BookingDto
    {
        public AppointmentDto Appointment { get; set; }
        public PcrTestDto PcrAppointment { get; set; }
        public BookingType BookingType { get; set; }
    }
}
