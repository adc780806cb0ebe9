/*
 * Holds one patient report record: its id, the owning user's id and an optional UserDto, title and
 * description, an added or deleted status, a lab or radiology type, a file location with its
 * extension, and a creation time.
 */
using teltaRo.Core.Security.Contract.Dto;
using System;

namespace teltaRo.Core.Report.Contract.Dto
{
    public class PatientRecordDto
    {
        public enum ReportStatus
        {
            /// <summary>
            /// Added is the enum's zero value, so a record whose Status is never set reads as
            /// Added.
            /// </summary>
            Added,
            Deleted,
        }

        public enum ReportType
        {
            Lab,
            Radiology,
        }

        public int Id { get; set; }

        public int UserId { get; set; }

        public UserDto User { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public ReportStatus Status { get; set; }

        public ReportType Type { get; set; }

        public string FileUrl { get; set; }

        public string Extension { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
