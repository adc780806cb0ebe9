/*
 * A titled group of content items with an icon name. Name picks the Arabic or English name from
 * the app's current language and is left out of JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.CommonBusiness.Contract.Dto
{
    public class HeadingDto
    {
        public int Id { get; set; }
        public string NameEn { get; set; }
        public string NameAr { get; set; }
        [JsonIgnore]
        public string Name => BaseViewModel.IsArabic ? NameAr : NameEn;
        public string IconName { get; set; }
        public List<ContentDto> Contents { get; set; }
    }
}
