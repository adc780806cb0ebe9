/*
 * Home screen data: banner contents, departments, notification texts and a feedback link. It also
 * holds small types for home options and navigation entries.
 */
using System;
using System.Collections.Generic;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Department.Contract.Dto;

namespace teltaRo.Core.Home.Contract.Dto
{
    public class HomeDto
    {
        public List<ContentDto> Banners { get; set; }
        public List<DepartmentDto> Departments { get; set; }
        public List<string> Notifications { get; set; }
        public string FeedbackUrl { get; set; }
    }

    public class HomeOptionDto
    {
        public int Id { get; set; }
        public string TitleName { get; set; }
        public string IconName { get; set; }
        public string Desc { get; set; }
    }

    public class NavigationOptionDto
    {
        public string TitleName { get; set; }
        /// <summary>
        /// The code to run when this entry is chosen. Because it is a delegate, it cannot come from
        /// serialized data and has to be set in code.
        /// </summary>
        public Action ClickAction { get; set; }
    }

    /// <summary>
    /// Has no members.
    /// </summary>
    public class BannerDto
    {
    }
}
