/*
 * Backs the account screen. LoadCommand copies CurrentUser into User and fetches the upcoming
 * appointments, keeping the first as FirstUpcomingAppt. UpdateProfileImageCommand lets the user
 * pick an image and uploads it. On success it evicts the old image URL from the cache, stores the
 * returned user in Session and KeyDataService under CurrentUserKey, and shows the picked bytes
 * through Image. The other commands only navigate. Each request is wrapped in
 * BackgroundActivityMessage publishes, IsActive true then false, and exceptions go to
 * ExceptionHandler instead of escaping the async void handlers.
 */
using System;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Common.Core;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.FilePicker;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Login;

namespace teltaRo.Core.ViewModels.Home
{
    public class MyAccountViewModel : BaseViewModel
    {
        UserDto _user;
        FileDto _image;
        BookingDto _firstUpcomingAppt;
        MvxCommand _loadCommand;
        MvxCommand _updateProfileImageCommand;
        MvxCommand _myProfileCommand;
        MvxCommand _loginDetailsCommand;
        MvxCommand _physiciansCommand;
        MvxCommand _deleteAccountCommand;

        public UserDto User
        {
            get => _user;
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        public FileDto Image
        {
            get => _image;
            set
            {
                _image = value;
                RaisePropertyChanged(() => Image);
            }
        }

        public BookingDto FirstUpcomingAppt
        {
            get => _firstUpcomingAppt;
            set
            {
                _firstUpcomingAppt = value;
                RaisePropertyChanged(() => FirstUpcomingAppt);
            }
        }

        #region Commands

        /// <summary>
        /// The command is created on first read and reused, so every binding that reads the
        /// property gets the same instance.
        /// </summary>
        public ICommand LoadCommand => _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);

        public async void DoLoadCommand()
        {
            // User is set before the request, so the screen shows the stored user whether or not
            // the appointments call succeeds.
            User = CurrentUser;
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await RefitClient.GetUpcomingAppointments(new UserSearchDto { UserId = CurrentUser.Id });

                // An invalid result leaves FirstUpcomingAppt unchanged; a valid one with null or
                // empty Data sets it to null.
                if (result.IsValid)
                    FirstUpcomingAppt = result.Data?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            // The publish sits after the try/catch, so listeners see the activity end after
            // success, an invalid result or a caught exception.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public ICommand UpdateProfileImageCommand => _updateProfileImageCommand = _updateProfileImageCommand ?? new MvxCommand(DoUpdateProfileImageCommand);

        async void DoUpdateProfileImageCommand()
        {
            var pickResult = await Resolver.CurrentResolver.Resolve<IFilePickerService>().PickImage();
            // A cancelled pick returns here, before any activity message is published.
            if (pickResult == null)
                return;

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // Only the id and the picked bytes and extension are sent, not the whole current
                // user.
                var result = await RefitClient.UpdateProfileImage(new UserDto { Id = CurrentUser.Id, Bytes = pickResult.Bytes, Extension = pickResult.Extension });

                if (result.IsValid)
                {
                    // The eviction reads CurrentUser.ImageUrl and runs ahead of the two stores
                    // that replace the user under CurrentUserKey.
                    CoreHelper.RemoveImageFromCache(CurrentUser.ImageUrl);
                    Session.Add(CurrentUserKey, result.User);
                    KeyDataService.Save(CurrentUserKey, result.User);
                    // Image is built from the local bytes, so no download is needed; User is not
                    // reassigned, so it keeps the object set by the last load.
                    Image = new FileDto { Bytes = pickResult.Bytes, Extension = pickResult.Extension };
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        public ICommand MyProfileCommand => _myProfileCommand = _myProfileCommand ?? new MvxCommand(DoMyProfileCommand);

        /// <summary>
        /// Navigate's task is not awaited, so the command returns before the target screen opens;
        /// the same holds for the other navigation commands.
        /// </summary>
        void DoMyProfileCommand()
        {
            NavigationService.Navigate<MyProfileViewModel>();
        }

        public ICommand LoginDetailsCommand => _loginDetailsCommand = _loginDetailsCommand ?? new MvxCommand(DoLoginDetailsCommand);

        void DoLoginDetailsCommand()
        {
            NavigationService.Navigate<LoginDetailsViewModel>();
        }

        public ICommand PhysiciansCommand => _physiciansCommand = _physiciansCommand ?? new MvxCommand(DoPhysiciansCommand);

        void DoPhysiciansCommand()
        {
            NavigationService.Navigate<PhysiciansViewModel>();
        }

        public ICommand DeleteAccountCommand => _deleteAccountCommand = _deleteAccountCommand ?? new MvxCommand(DoDeleteAccountCommand);

        void DoDeleteAccountCommand()
        {
            NavigationService.Navigate<DeleteAccountViewModel>();
        }
        #endregion
    }
}
