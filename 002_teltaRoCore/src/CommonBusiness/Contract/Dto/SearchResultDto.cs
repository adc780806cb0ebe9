/*
 * Result containers for each kind of search. All of them derive from one empty base class so they
 * can be passed around as a single type, and each subclass holds the list or lists for its kind.
 */
using System.Collections.Generic;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;

namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// Has no members; it only groups the result types under one base.
    /// </summary>
    public class BaseSearchResultDto
    {
    }

    public class ContentSearchResultDto : BaseSearchResultDto
    {
        /// <summary>
        /// Each heading carries its own list of content items.
        /// </summary>
        public List<HeadingDto> Headings { get; set; }
    }

    public class PatientAndVisitorsResultDto : BaseSearchResultDto
    {
        /// <summary>
        /// Patient information and rooms are lists of headings, while facilities and insurance
        /// coverage are single headings.
        /// </summary>
        public List<HeadingDto> PatientInformation { get; set; }
        public List<HeadingDto> PatientRooms { get; set; }
        public HeadingDto Facilities { get; set; }
        public HeadingDto InsuranceCoverage { get; set; }
    }

    public class PhysicianSearchResultDto : BaseSearchResultDto
    {
        public List<PhysicianDto> Physicians { get; set; }
    }

    public class DepartmentSearchResultDto : BaseSearchResultDto
    {
        public List<DepartmentDto> Departments { get; set; }
    }

    public class EventSearchResultDto : BaseSearchResultDto
    {
        public List<EventDto> Events { get; set; }
    }

    public class ArticleSearchResultDto : BaseSearchResultDto
    {
        public List<ArticleDto> Articles { get; set; }
    }

    public class PictureGallerySearchResultDto : BaseSearchResultDto
    {
        public List<PictureGalleryDto> Galleries { get; set; }
    }

    public class NewsSearchResultDto : BaseSearchResultDto
    {
        public List<NewsDto> News { get; set; }
    }

    /// <summary>
    /// Banner results and WhatsApp results both carry plain content items rather than a dedicated
    /// type.
    /// </summary>
    public class BannerSearchResultDto : BaseSearchResultDto
    {
        public List<ContentDto> Contents { get; set; }
    }

    public class NotificationSearchResultDto : BaseSearchResultDto
    {
        /// <summary>
        /// Notifications are bare strings with no further fields.
        /// </summary>
        public List<string> Notifications { get; set; }
    }

    public class VideoSearchResultDto : BaseSearchResultDto
    {
        public List<VideoDto> Videos { get; set; }
    }

    public class WhatsappSearchResultDto : BaseSearchResultDto
    {
        public List<ContentDto> Contents { get; set; }
    }
}
