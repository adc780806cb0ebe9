/*
 * Loads About Us headings from the server when online or from the KeyDataService cache when
 * offline. It navigates from a chosen heading to either the introduction or the CSR detail page.
 * NewHeadings holds the full server list, and Headings holds the subset shown in the list, which
 * is entries 0 and 3. Both lists are cached under "AboutUsData" and "AboutUsHeadings", the same
 * keys the offline path reads back.
 */
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.AboutUs
{
    public class AboutUsListViewModel : BaseViewModel
    {
        public AboutUsListViewModel()
        {

        }

        List<HeadingDto> _headings = new List<HeadingDto>();
        public List<HeadingDto> Headings
        {
            get
            {
                return _headings;
            }
            set
            {
                _headings = value;
                RaisePropertyChanged(() => Headings);
            }
        }

        List<HeadingDto> _newHeadings = new List<HeadingDto>();
        public List<HeadingDto> NewHeadings
        {
            get { return _newHeadings; }
            set { _newHeadings = value; RaisePropertyChanged(() => NewHeadings); }
        }

        public ICommand ShowDetailCommand
        {
            get
            {
                // A new command instance is built on every get, unlike LoadCommand, which is
                // created once and reused.
                return new MvxCommand<HeadingDto>(ShowDetail);
            }
        }

        private void ShowDetail(HeadingDto selectedHeading)
        {
            // Matching is on the English name. This branch needs NewHeadings to hold at least two
            // entries, and a null selection would throw here.
            if (selectedHeading.NameEn == "Introduction")
            {
                var param = new Dictionary<string, object>
                {
                    { "Heading1", NewHeadings[0] },
                    { "Heading2", NewHeadings[1] }
                };

                NavigationService.Navigate<AboutUsIntroductionViewModel, Dictionary<string, object>>(param);
            }
            else
            {
                // The "CurrentHeading" key matches the one AboutUsCSRViewModel.PrepareImpl looks
                // up.
                var param = new Dictionary<string, object>
                {
                    { "CurrentHeading", selectedHeading }
                    
                };

                NavigationService.Navigate<AboutUsCSRViewModel, Dictionary<string, object>>(param);
            }
        }

        #region Commands

        MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ??
                    new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            if(IsOnline)
            {
                Task.Run(() => DoLoad());
            }
            else
            {
                var aboutUsData = GetLocalData();

                // A null result means nothing was cached, so both lists keep their current values.
                if(aboutUsData != null)
                {
                    Headings = aboutUsData;
                    // The null-coalescing keeps the existing NewHeadings when no cached full list
                    // is found.
                    NewHeadings = KeyDataService.Find<List<HeadingDto>>("AboutUsHeadings") ?? NewHeadings;
                }
            }
            
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Serves content to the view.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                NewHeadings = (await RefitClient.GetAboutUsData()).Headings;
                // Requires at least four server headings. Items are added to the existing Headings
                // list, so the explicit RaisePropertyChanged below is needed to notify bindings.
                Headings.Add(NewHeadings[0]);
                Headings.Add(NewHeadings[3]);

                await RaisePropertyChanged(() => Headings);

                //Assign to local data result
                KeyDataService.Save("AboutUsData", Headings);
                KeyDataService.Save("AboutUsHeadings", NewHeadings);
            }
            catch (Exception ex)
            {
                // Every failure, including a short heading list, is reported under the
                // connection-error message key; the activity indicator is then switched off in
                // either case.
                Core.ExceptionHandling.ExceptionHandler.HandleException(ex, "msgConnectionError");
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public List<HeadingDto> GetLocalData()
        {
            return GetLocalAboutUsData();
        }

        private List<HeadingDto> GetLocalAboutUsData()
        {
            try
            {
                // A missing key is turned into null, so the caller treats it the same as having no
                // cached data.
                return KeyDataService.Find<List<HeadingDto>>("AboutUsData");
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
        #endregion
    }
}
