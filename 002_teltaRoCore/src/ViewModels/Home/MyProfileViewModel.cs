/*
 * Backs an editable profile form. LoadCommand deep-copies CurrentUser into User through a JSON
 * round trip. The form's properties read and write straight through to that copy, and
 * SubmitCommand sends it to UpdateProfile. On a valid result the returned user replaces the one
 * under CurrentUserKey in Session and KeyDataService, a localized success alert is awaited and the
 * screen closes. Otherwise the first server error message, if there is one, is shown. Because of
 * the copy, edits leave CurrentUser untouched until the server accepts them.
 */
using System;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using Newtonsoft.Json;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Home
{
    public class MyProfileViewModel : BaseViewModel
    {
        /// <summary>
        /// User starts as an empty UserDto, so the pass-through properties can be read before
        /// LoadCommand runs.
        /// </summary>
        UserDto _user = new UserDto();
        MvxCommand _loadCommand;
        MvxCommand _submitCommand;

        public UserDto User
        {
            get => _user;
            set
            {
                _user = value;
                // Replacing the whole object raises a change for every pass-through property as
                // well; bindings to FullName and the rest would otherwise keep showing the old
                // object's values.
                RaisePropertyChanged(() => User);
                RaisePropertyChanged(() => FullName);
                RaisePropertyChanged(() => Gender);
                RaisePropertyChanged(() => DateofBirth);
                RaisePropertyChanged(() => MobileNumber);
                RaisePropertyChanged(() => EmailAddress);
                RaisePropertyChanged(() => Country);
                RaisePropertyChanged(() => CivilId);
            }
        }

        public string FullName
        {
            // Each field property works on User itself, so an edit here changes the very object
            // that SubmitCommand sends.
            get => User.FullName;
            set
            {
                User.FullName = value;
                RaisePropertyChanged(() => FullName);
            }
        }

        public string Gender
        {
            get => User.Gender;
            set
            {
                User.Gender = value;
                RaisePropertyChanged(() => Gender);
            }
        }

        public DateTime? DateofBirth
        {
            get => User.DateofBirth;
            set
            {
                User.DateofBirth = value;
                RaisePropertyChanged(() => DateofBirth);
            }
        }

        public string MobileNumber
        {
            get => User.MobileNumber;
            set
            {
                User.MobileNumber = value;
                RaisePropertyChanged(() => MobileNumber);
            }
        }

        public string EmailAddress
        {
            get => User.EmailAddress;
            set
            {
                User.EmailAddress = value;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        public string Country
        {
            get => User.Country;
            set
            {
                User.Country = value;
                RaisePropertyChanged(() => Country);
            }
        }

        public string CivilId
        {
            get => User.CivilId;
            set
            {
                User.CivilId = value;
                RaisePropertyChanged(() => CivilId);
            }
        }

        #region Commands

        public ICommand LoadCommand => _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);

        public void DoLoadCommand()
        {
            // The serialize and deserialize round trip yields a separate object, so leaving
            // without submitting discards the edits. Only members that Json.NET serializes are
            // carried into the copy.
            User = JsonConvert.DeserializeObject<UserDto>(JsonConvert.SerializeObject(CurrentUser));
        }

        public ICommand SubmitCommand => _submitCommand = _submitCommand ?? new MvxCommand(DoSubmitCommand);

        async void DoSubmitCommand()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // The edited copy is sent, but the user returned in the reply, not the copy, is
                // what gets stored.
                var result = await RefitClient.UpdateProfile(User);

                if (result.IsValid)
                {
                    Session.Add(CurrentUserKey, result.User);
                    KeyDataService.Save(CurrentUserKey, result.User);
                    await Prompt.AlertAsync(IsArabic ? "تم تحديث الملف الشخصي بنجاح." : "Profile updated successfully.", "", "OK");
                    // Close runs only after the awaited alert task completes.
                    await NavigationService.Close(this);
                }
                else if (result.ErrorMessages?.Count > 0)
                {
                    // Only the first message is shown, even when the server returns several.
                    Prompt.Alert(result.ErrorMessages.First(), null, "", "OK");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            // Close is awaited inside the try, so on success this publish happens after the screen
            // has closed.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
        #endregion
    }
}
