/*
 * Data shapes for PCR test records: enums for gender, purpose, payment method, test type, identity
 * document and payment status. The record itself holds its user, personal details, chosen options
 * and four attached files. There is also a date-only search filter, an action result extended with
 * url and booking_no, and a time value that prints as 12-hour clock time.
 */
using System;
using teltaRo.Core.Security.Contract.Dto;

namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// No explicit values, so members number from 0 in declaration order (Male 0, Female 1, Other
    /// 2), and the same holds for every enum below. Inserting or reordering members changes any
    /// integer already stored or sent.
    /// </summary>
    public enum PcrGenderType
    {
        Male,
        Female,
        Other
    }

    public enum PcrPurposeType
    {
        Regular,
        Travel
    }

    public enum PcrPaymentType
    {
        KNet,
        CreditCard
    }

    public enum PcrTestType
    {
        PcrPassThrough,
        Pcr
    }

    public enum PcrDocumentType
    {
        Passport,
        CivilId
    }

    public enum PcrPaymentStatus
    {
        Pending,
        Success
    }

    public class PcrTestDto
    {
        public string Code { get; set; }
        /// <summary>
        /// A full DateTime; PcrTestSearchDto filters on the same kind of value.
        /// </summary>
        public DateTime Date { get; set; }
        public UserDto User { get; set; }
        public string Name { get; set; }
        public string CivilIdNumber { get; set; }
        public string Address { get; set; }
        public string MobileNumber { get; set; }
        public DateTime BirthDate { get; set; }
        public PcrGenderType Gender { get; set; }
        public PcrPurposeType PurposeType { get; set; }
        public PcrPaymentType PaymentType { get; set; }
        public PcrTestType TestType { get; set; }
        public PcrPaymentStatus PaymentStatus { get; set; }
        public FileDto Photo { get; set; }
        public FileDto Document { get; set; }
        public FileDto CivilIdPhoto { get; set; }
        public FileDto CivilIdDocument { get; set; }
    }

    public class PcrTestSearchDto
    {
        public DateTime Date { get; set; }
    }

    public class PcrTestActionResultDto : ActionResultDto
    {
        /// <summary>
        /// Property names keep their lower-case and underscore spelling, which is what a name-based
        /// JSON mapping matches.
        /// </summary>
        public string url { get; set; }
        public string booking_no { get; set; }
    }

    public class TimeDto
    {
        public DateTime Date { get; set; }

        public override string ToString()
        {
            // hh is the 12-hour hour with a leading zero and tt the AM/PM designator of the
            // current culture; for example 14:05 prints "02:05 PM" under an English culture.
            return Date.ToString("hh:mm tt");
        }
    }
}
