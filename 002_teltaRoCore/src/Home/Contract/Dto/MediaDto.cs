/*
 * Media content types. They include a combined search result of articles, events, news and videos,
 * and the items themselves. Events and galleries expose NameBind, which follows the app's language
 * and is skipped by JSON. Articles and magazines carry English and Arabic titles without such a
 * picker, and news and videos hold single-language text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.Home.Contract.Dto
{
    public class NewsMediaSearchDto
    {
        public List<ArticleDto> Articles { get; set; }
        public List<EventDto> Events { get; set; }
        public List<NewsDto> News { get; set; }
        public List<VideoDto> Videos { get; set; }
    }

    public class ArticleDto
    {
        public string TitleEn { get; set; }
        public string TitleAr { get; set; }
        /// <summary>
        /// The date is a string, not a DateTime, so it is shown as received and cannot be sorted as
        /// a date without parsing.
        /// </summary>
        public string Date { get; set; }
        public string ImageUrl { get; set; }
        public string Link { get; set; }
    }

    public class EventDto
    {
        public string NameEn { get; set; }
        public string NameAr { get; set; }
        [JsonIgnore]
        public string NameBind => BaseViewModel.IsArabic ? NameAr : NameEn;
        public string Date { get; set; }
        /// <summary>
        /// An event can carry several image URLs.
        /// </summary>
        public List<string> ImageUrlList { get; set; }
    }

    public class PictureGalleryDto
    {
        public string NameEn { get; set; }
        public string NameAr { get; set; }
        [JsonIgnore]
        public string NameBind => BaseViewModel.IsArabic ? NameAr : NameEn;
        public List<string> ImageUrlList { get; set; }
    }

    public class NewsDto
    {
        public string Title { get; set; }
        public string Date { get; set; }
        public string Description { get; set; }
    }

    public class VideoDto
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
    }

    public class MagazineDto
    {
        /// <summary>
        /// Magazines carry an Id, unlike the other media items in this file.
        /// </summary>
        public int Id { get; set; }
        public string TitleEn { get; set; }
        public string TitleAr { get; set; }
        public string ImageUrl { get; set; }
        public string Link { get; set; }
    }
}
