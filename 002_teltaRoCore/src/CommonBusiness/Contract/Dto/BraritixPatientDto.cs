/*
 * Holds one patient's identity and contact fields as snake_case properties.
 */
namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public class BraritixPatientDto
    {
        public string name { get; set; }
        public string email { get; set; }
        public string cid_no { get; set; }
        /// <summary>
        /// The mobile number is an int, unlike the other fields, which are all strings.
        /// </summary>
        public int mobile_no { get; set; }
        public string patient_id { get; set; }
        public string dob { get; set; }
        public string sex { get; set; }
        public string nationality { get; set; }
    }
}
