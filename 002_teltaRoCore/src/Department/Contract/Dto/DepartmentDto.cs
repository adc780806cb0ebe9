/*
 * A department with names in both languages, an icon, doctors, content headings and banner images.
 * Name follows the app's current language and is not serialized.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.Department.Contract.Dto
{
    public class DepartmentDto
    {
        public int Id { get; set; }
        public string NameEn { get; set; }
        public string NameAr { get; set; }
        [JsonIgnore]
        public string Name => BaseViewModel.IsArabic ? NameAr : NameEn;
        public string Icon { get; set; }
        public List<PhysicianDto> Doctors { get; set; }
        public List<HeadingDto> Headings { get; set; }
        public List<DepartmentBannerDto> Banners { get; set; }
    }

    /// <summary>
    /// Each banner is only an image URL.
    /// </summary>
    public class DepartmentBannerDto
    {
        public string ImageUrl { get; set; }
    }
}
