/*
 * Extends the base search result with the list of lab result rows found.
 */
using System.Collections.Generic;

namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public class PatientRecordSearchResultDto: BaseSearchResultDto
    {

        public List<BraritixPatientLabResultDto> LabReports { get; set; }
    }
}
