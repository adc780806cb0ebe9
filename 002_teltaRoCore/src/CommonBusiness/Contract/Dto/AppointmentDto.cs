/*
 * Data for an appointment booking: who books and when, the department and doctor, contact details
 * and payment. It also holds the enums for payment type and status, and the result returned after
 * an appointment action.
 */
using System;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Security.Contract.Dto;

namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public enum AppointmentPaymentType
    {
        KNet,
        CreditCard,
        Insurance
    }

    public enum AppointmentPaymentStatus
    {
        Pending,
        Success
    }

    public class AppointmentDto
    {
        public string AppointmentNo { get; set; }
        public DateTime AppointmentDate { get; set; }
        /// <summary>
        /// The time is plain text, kept apart from the DateTime date.
        /// </summary>
        public string AppointmentTime { get; set; }
        public DepartmentDto Department { get; set; }
        public PhysicianDto PreferredDoctor { get; set; }
        public UserDto User { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public DateTime Dob { get; set; }
        public string MaritalStatus { get; set; }
        public string TelephoneNumber { get; set; }
        public string MobileNumber { get; set; }
        public string Email { get; set; }
        public string PreferredContact { get; set; }
        public string Message { get; set; }
        public string InsuranceCompanyName { get; set; }
        public string InsuranceMembershipNo { get; set; }
        /// <summary>
        /// Decimal keeps the currency amount exact.
        /// </summary>
        public decimal PaymentAmount { get; set; }
        /// <summary>
        /// AppointmentPaymentType matches ePaymentType member for member but is a separate type, so
        /// moving between them needs a cast or a mapping.
        /// </summary>
        public AppointmentPaymentType PaymentType { get; set; }
        public AppointmentPaymentStatus PaymentStatus { get; set; }
    }

    public class AppointmentActionResultDto : ActionResultDto
    {
        /// <summary>
        /// These names are used exactly as written, so under default Newtonsoft mapping, renaming
        /// them changes the JSON fields they match.
        /// </summary>
        public string url { get; set; }
        public string appointment_no { get; set; }
    }
}
