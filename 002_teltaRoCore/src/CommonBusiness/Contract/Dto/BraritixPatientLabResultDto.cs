/*
 * Holds one patient lab result row. Header fields (hdr_ prefix) and test fields (test_ prefix)
 * each carry their own result, unit, range and remarks values side by side.
 */
namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public class BraritixPatientLabResultDto
    {
        public string patient_id { get; set; }
        public string grp { get; set; }
        public string prt_dept { get; set; }
        public string dept_desc { get; set; }
        public string seq { get; set; }
        public string det_cnt { get; set; }
        public string test_cnt { get; set; }
        public string form_no { get; set; }
        public string test_code { get; set; }
        public string hdr_test_code { get; set; }
        public string ios_main { get; set; }
        public string ios_sub_desc { get; set; }
        /// <summary>
        /// The entry date stays an unparsed string, so any date handling is left to consumers.
        /// </summary>
        public string entry_dt { get; set; }
        public string hdr_remarks { get; set; }
        public string long_test_remarks { get; set; }
        public string hdr_result { get; set; }
        public string hdr_uom { get; set; }
        public string hdr_range { get; set; }
        public string hdr_cresult { get; set; }
        public string test_result { get; set; }
        public string test_uom { get; set; }
        public string test_range { get; set; }
        /// <summary>
        /// Unlike every other field here, test_remarks is typed object, so callers must check its
        /// runtime type before using it as text.
        /// </summary>
        public object test_remarks { get; set; }
        public string test_cresult { get; set; }
        public string rep_link { get; set; }
    }
}
