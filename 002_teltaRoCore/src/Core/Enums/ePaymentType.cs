/*
 * Payment methods in the same order as AppointmentPaymentType: KNet is 0, CreditCard is 1 and
 * Insurance is 2.
 */
namespace teltaRo.Core.Core.Enums
{
    public enum ePaymentType
    {
        KNet,
        CreditCard,
        Insurance
    }
}
