/*
 * Holds one physician's data with English and Arabic names and titles. The JSON-ignored
 * PhysicianName and PhysicianTitle pick a language from BaseViewModel.IsArabic on every read, so
 * they follow a language switch without reloading and are never serialized or deserialized.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.Home.Contract.Dto
{
    public class PhysicianDto
    {
        public int Id { get; set; }
        public string PhysicianNameEn { get; set; }
        public string PhysicianNameAr { get; set; }
        public string PhysicianTitleEn { get; set; }
        public string PhysicianTitleAr { get; set; }
        [JsonIgnore]
        public string PhysicianName => BaseViewModel.IsArabic ? PhysicianNameAr : PhysicianNameEn;
        [JsonIgnore]
        public string PhysicianTitle => BaseViewModel.IsArabic ? PhysicianTitleAr : PhysicianTitleEn;
        public string ImageUrl { get; set; }
        public string FeedbackUrl { get; set; }
        public decimal Fee { get; set; }
        public bool HideReqAppt { get; set; }
        public List<ContentDto> ContentList { get; set; }
    }
}
