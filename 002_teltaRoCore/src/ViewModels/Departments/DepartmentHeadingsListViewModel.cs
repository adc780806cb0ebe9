/*
 * Shows the department stored in the session as a list of its headings and banners, and routes the
 * user onward from there. Init must run first: it reads the selected department, drops headings
 * that have no contents and copies the department's banners into DeptBanners. Picking a heading
 * stores it in the session under "SelectedHeading" before navigating, so the next screen can read
 * it back. The team command passes the department id as a navigation parameter instead.
 * Image-click messages open the full-screen view except on Android, and Dispose releases that
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using System.Linq;

namespace teltaRo.Core.ViewModels.Departments
{
    public class DepartmentHeadingsListViewModel : BaseViewModel
    {
        #region /* PROTECTED PRIVATE MEMBERS  */
        /// <summary>
        /// Kept so Dispose can end the messenger subscription and the click handler stops running.
        /// </summary>
        public MvxSubscriptionToken _imageClickToken;
        private DepartmentDto _currentDepartment;
        private List<DepartmentBannerDto> _deptBanners;
        private MvvmCross.Commands.MvxCommand<HeadingDto> _headingCommand;
        
        private MvvmCross.Commands.MvxCommand _ourTeamCommand;
        public override void Dispose()
        {
            _imageClickToken.Dispose();
        }
        #endregion

        #region /* CONSTRUCTIONS */

        public DepartmentHeadingsListViewModel()
            : base()
        {
            // Stores the clicked URL in ImageUrl and then runs the full-screen command; a null or
            // empty URL is ignored, and so is every message on Android.
            _imageClickToken = Messenger.Subscribe<ImageClickedMessage>((message) =>
            {
                if (string.IsNullOrEmpty(message.ImageUrl) || DeviceInfo.Platform == DevicePlatform.Android)
                    return;

                ImageUrl = message.ImageUrl;
                DoFullScreenCommand();
            });

        

        }
        #endregion

        #region /* UTILITIES */
        public void Init()
        {
            CurrentDepartment = Session.Get<DepartmentDto>("SelectedDepartment");
            // If no department was stored, CurrentDepartment stays null and DeptBanners is left
            // unchanged.
            if(CurrentDepartment != null)
            {
                if (CurrentDepartment.Headings != null)
                    CurrentDepartment.Headings = CurrentDepartment.Headings.Where(x => x.Contents.Count()>0).ToList();
                DeptBanners = CurrentDepartment.Banners;
            }

        }
        #endregion

        #region /* NAVIGATION PROPERTIES */     


        public DepartmentDto CurrentDepartment
        {
            get { return _currentDepartment; }
            set { _currentDepartment = value; RaisePropertyChanged(() => CurrentDepartment); }
        }
        public List<DepartmentBannerDto> DeptBanners
        {
            get { return _deptBanners; }
            set { _deptBanners = value; RaisePropertyChanged(() => DeptBanners); }
        }
        public virtual ICommand HeadingCommand
        {
            get
            {
                // Created on the first read and reused on every later read.
                _headingCommand = _headingCommand ?? new MvvmCross.Commands.MvxCommand<HeadingDto>(DoHeadingCommand);
                return _headingCommand;
            }
        }
        public void DoHeadingCommand(HeadingDto selectedHeading)
        {
            // Must be stored before navigating, because DepartmentViewModel.Init reads the heading
            // back from this same key.
            Session.Add("SelectedHeading", selectedHeading);
            NavigationService.Navigate<DepartmentViewModel>();
        }
    
        public ICommand OurTeamCommand
        {
            get
            {
                _ourTeamCommand = _ourTeamCommand ?? new MvvmCross.Commands.MvxCommand(DoOurTeamCommand);
                return _ourTeamCommand;
            }
        }
        void DoOurTeamCommand()
        {
            var ourTeamParam = new Dictionary<string, object>();
            // CurrentDepartment must already be set by Init, since its Id becomes the "id"
            // parameter.
            ourTeamParam.Add("id", CurrentDepartment.Id);
			// Android goes to the container screen and every other platform goes straight to the
			// doctor finder, both with the same parameters.
			if (DeviceInfo.Platform == DevicePlatform.Android)
			{
                NavigationService.Navigate<ViewModels.Home.FindDoctorContainerViewModel, Dictionary<string, object>>(ourTeamParam);
            }
			else
				NavigationService.Navigate<ViewModels.Home.FindDoctorViewModel, Dictionary<string, object>>(ourTeamParam);
        }
		#endregion

	}
}
