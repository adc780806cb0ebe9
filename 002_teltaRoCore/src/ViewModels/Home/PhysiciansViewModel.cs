/*
 * Loads physicians from the remote client on a background thread and keeps only those with a
 * feedback URL, sorted by English name. The loaded set is kept in AllPhysicians, and Physicians
 * holds the visible subset, which is recomputed each time SearchString is set. Selecting a
 * physician opens their feedback URL in a browser. Loading is bracketed by background-activity
 * messages, and failures go to the exception handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Home
{
    public class PhysiciansViewModel : BaseViewModel
    {
        string _searchString;
        List<PhysicianDto> _physicians = new List<PhysicianDto>();
        List<PhysicianDto> _allPhysicians;
        MvxCommand<PhysicianDto> _doctorProfile;
        MvxCommand _loadCommand;
        public PhysiciansViewModel()
        {
        }


        public string SearchString
        {
            get { return _searchString; }
            // Setting the text refilters at once, so the visible list follows each change without
            // a separate command.
            set { _searchString = value; RaisePropertyChanged(() => SearchString); FilterPhysicians(); }
        }

        /// <summary>
        /// The match is a case-insensitive substring test on the Arabic or English name, chosen by
        /// IsArabic; e.g. "AL" is lowered to "al" and keeps any name whose lowered form contains
        /// "al". A null or empty master list, or an empty search, is shown as is.
        /// </summary>
        void FilterPhysicians()
        {
            if (AllPhysicians == null || AllPhysicians.Count == 0)
                Physicians = AllPhysicians;
            else if (string.IsNullOrEmpty(SearchString))
                Physicians = AllPhysicians;
            else
                Physicians = AllPhysicians.Where(x => IsArabic ? x.PhysicianNameAr.ToLower().Contains(SearchString.ToLower()) : x.PhysicianNameEn.ToLower().Contains(SearchString.ToLower())).ToList();
        }

        /// <summary>
        /// Holds the last successful load; filtering reads it and never modifies it.
        /// </summary>
        public List<PhysicianDto> AllPhysicians
        {
            get => _allPhysicians;
            set { _allPhysicians = value; RaisePropertyChanged(() => AllPhysicians); }
        }

        public List<PhysicianDto> Physicians
        {
            get => _physicians;
            set { _physicians = value; RaisePropertyChanged(() => Physicians); }
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public ICommand DoctorProfile => _doctorProfile = _doctorProfile ?? new MvxCommand<PhysicianDto>(DoDoctorProfile);
        private async void DoDoctorProfile(PhysicianDto doctor)
        {
            // Physicians without a feedback URL do nothing, though a load never lists any.
            if (!string.IsNullOrEmpty(doctor.FeedbackUrl))
            {
                await OpenBrowser(doctor.FeedbackUrl);
            }
        }

        #region Commands

        public ICommand LoadCommand => _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);

        public void DoLoadCommand()
        {
            // Returns immediately; the load is not awaited, so callers can't tell when it
            // finishes.
            Task.Run(() => { DoLoad(); });
        }

        public async void DoLoad()
        {
            // The busy state is turned off at the end on both success and failure, since the catch
            // does not rethrow.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            try
            {
                var result = await RefitClient.GetPhysiciansList();

                Physicians = result.Physicians;

                // Keeps only entries that DoDoctorProfile can open, ordered by English name.
                Physicians = result.Physicians.Where(x => !String.IsNullOrEmpty(x.FeedbackUrl)).OrderBy(x => x.PhysicianNameEn).ToList();

                // The same list becomes the master, so later searches filter against the full
                // loaded set.
                AllPhysicians = Physicians;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
        #endregion
    }
}
