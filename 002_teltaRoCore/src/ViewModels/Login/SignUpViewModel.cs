/*
 * Backs the sign-up form: it exposes each field of a UserDto for binding, validates the entries,
 * and asks the server whether the mobile number, email and civil ID are free. It then hands the
 * user to the OTP screen. The field properties read and write straight through to User, so User
 * must be set before any of them is touched. Validation failures are reported through a
 * BackgroundActivityMessage of type Error rather than a prompt, while server-side conflicts use
 * the injected prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using teltaRo.Core.Common.Core.CommonBusiness;
using teltaRo.Core.Messages;
using teltaRo.Core.Security.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace teltaRo.Core.ViewModels.Login
{
    public class SignUpViewModel : BaseViewModel
    {
        List<string> _genderlist;
        UserDto _user;
        string _confirmPassword;

        private ICalnetroPrompt Prompt { get; set; }
        public SignUpViewModel(ICalnetroPrompt prompt)
        {
            Prompt = prompt;
            // User must exist before GenderList is assigned, because the GenderList setter writes
            // Gender into User. The country starts as "Kuwait".
            User = new UserDto { Country = "Kuwait" };
            if (IsArabic)
            {
                // The gender labels follow the language, so the stored Gender value is in
                // whichever language is active at construction.
                GenderList = new List<string>() { "ذكر", "أنثى" };
            }
            else
            {
                GenderList = new List<string>() { "Male", "Female" };
            }
        }

        
        public void Init()
        {
        }

        public List<string> GenderList
        {
            get => _genderlist;
            set
            {
                _genderlist = value;
                // Every assignment resets Gender to the first entry, and an empty list makes First
                // throw.
                Gender = _genderlist.First();
            }
        }

        /// <summary>
        /// Replacing User notifies only this property, so bound field properties such as FirstName
        /// are not told to refresh.
        /// </summary>
        public UserDto User
        {
            get => _user;
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }

        public string FirstName
        {
            get => User.FirstName;
            set
            {
                User.FirstName = value;
                RaisePropertyChanged(() => FirstName);
            }
        }

        public string LastName
        {
            get => User.LastName;
            set
            {
                User.LastName = value;
                RaisePropertyChanged(() => LastName);
            }
        }

        public string FullName
        {
            get => User.FullName;
            set
            {
                User.FullName = value;
                RaisePropertyChanged(() => FullName);
            }
        }

        public string Password
        {
            get => User.Password;
            set
            {
                User.Password = value;
                RaisePropertyChanged(() => Password);
            }

        }
        /// <summary>
        /// Kept outside User because it is only compared with Password during validation and is not
        /// part of the user sent to the server.
        /// </summary>
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                _confirmPassword = value;
                RaisePropertyChanged(() => ConfirmPassword);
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

        /// <summary>
        /// Nullable and not checked in Validate, so sign-up can proceed with no date chosen.
        /// </summary>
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

        public string CivilId
        {
            get => User.CivilId;
            set
            {
                User.CivilId = value;
                RaisePropertyChanged(() => CivilId);
            }
        }

        public string AddressLine1
        {
            get => User.AddressLine1;
            set
            {
                User.AddressLine1 = value;
                RaisePropertyChanged(() => AddressLine1);
            }
        }

        public string AddressLine2
        {
            get => User.AddressLine2;
            set
            {
                User.AddressLine2 = value;
                RaisePropertyChanged(() => AddressLine2);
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

        public string City
        {
            get => User.City;
            set
            {
                User.City = value;
                RaisePropertyChanged(() => City);
            }
        }

        MvxCommand _loginCommand;
        public ICommand LoginCommand
        {
            get
            {
                _loginCommand = _loginCommand ?? new MvxCommand(DoLoginCommand);
                return _loginCommand;
            }
        }
        public void DoLoginCommand()
        {
            NavigationService.Navigate<LoginViewModel>(null);
        }

        public ICommand SignUpCommand
        {
            get
            {
                // A new command is built on every read, unlike LoginCommand, which is cached.
                return new MvxCommand(DoSignUpCommand);
            }
        }

        bool Validate()
        {
            // All checks run and collect their messages, so every problem is reported at once,
            // joined by newlines.
            var alerts = new List<string>();
            if (string.IsNullOrEmpty(FullName))
                alerts.Add((IsArabic ? "* الرجاء إدخال الاسم الكامل" : "* Please enter the Full name"));

            if (string.IsNullOrEmpty(EmailAddress))
                alerts.Add((IsArabic ? "* يرجى إدخال عنوان البريد الإلكتروني" : "* Please enter the Email address"));

            // Missing password fields are reported one by one. The match check runs only when both
            // are present, so an empty pair never also reports a mismatch.
            if (string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(ConfirmPassword))
            {
                if (string.IsNullOrEmpty(Password))
                    alerts.Add((IsArabic ? "* الرجاء إدخال كلمة المرور" : "* Please enter the Password"));

                if (string.IsNullOrEmpty(ConfirmPassword))
                    alerts.Add((IsArabic ? "* الرجاء إدخال كلمة مرور التأكيد" : "* Please enter the Confirmation Password"));
            }
            else if (!Password.Equals(ConfirmPassword))
                alerts.Add((IsArabic ? "* كلمات المرور غير متطابقة" : "* Passwords do not match"));

            // The mobile number is required here as well, since IsValidNumber returns false for
            // null or empty input.
            if (!IsValidNumber(MobileNumber))
                alerts.Add((IsArabic ? "* يرجى إدخال رقم هاتف صالح" : "* Please enter a valid Mobile Number" ));

            // An empty email adds this message as well as the earlier one, because IsValidEmail
            // also rejects empty input.
            if (!IsValidEmail(EmailAddress))
                alerts.Add((IsArabic ? "* رجاء قم بإدخال بريد الكتروني صحيح" : "* Please enter a valid Email Address" ));

            if (alerts.Any())
            {
                var message = string.Join(Environment.NewLine, alerts);
                // The text travels on an activity message with IsActive true and MessageType
                // Error. False is returned, so no request is made.
                Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });
                return false;
            }
            return true;
        }

        bool IsValidName(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            var regExPattern = @"^[a-zA-Z]*$";
            var regex = new Regex(regExPattern, RegexOptions.IgnoreCase);
            if (regex.Match(text.Trim()).Success)
                return true;
            return false;
        }

        bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;

            var regExPattern = @"^[a-z0-9_%+-]+(\.[a-z0-9_%+-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)+$";
            var regex = new Regex(regExPattern, RegexOptions.IgnoreCase);
            if (regex.Match(email.Trim()).Success)
                return true;
            return false;
        }

        bool IsValidPlace(string place)
        {
            if (string.IsNullOrEmpty(place))
                return false;

            var regExPattern = @"^([a-zA-Z]+|[a-zA-Z]+\s[a-zA-Z]+)$";
            var regex = new Regex(regExPattern, RegexOptions.IgnoreCase);
            if (regex.Match(place.Trim()).Success)
                return true;
            return false;
        }

        bool IsValidAddress(string address)
        {
            if (string.IsNullOrEmpty(address))
                return false;

            var regExPattern = @"^[0-9]+\s+([a-zA-Z]+|[a-zA-Z]+\s[a-zA-Z]+)$";
            var regex = new Regex(regExPattern, RegexOptions.IgnoreCase);
            if (regex.Match(address.Trim()).Success)
                return true;
            return false;
        }

        bool IsValidNumber(string number)
        {
            if (string.IsNullOrEmpty(number))
                return false;

            // Dashes and spaces are removed first, so "+965 1234-5678" becomes "+96512345678" and
            // matches the pattern: an optional leading plus, then digits only.
            number = number.Replace("-", "");
            number = number.Replace(" ", "");

            var regExPattern = @"^\+?\d*$";
            var regex = new Regex(regExPattern, RegexOptions.IgnoreCase);
            if (regex.Match(number.Trim()).Success)
                return true;
            return false;
        }

        bool IsValidCivilId(string civilId)
        {
            if (string.IsNullOrEmpty(civilId))
                return false;

            civilId = civilId.Replace(" ", "");

            var regExPattern = @"^\+?\d{12}$";
            var regex = new Regex(regExPattern, RegexOptions.IgnoreCase);
            if (regex.Match(civilId.Trim()).Success)
                return true;
            return false;
        }

        void DoSignUpCommand()
        {
            // The server check and navigation happen only when every local check passes.
            if (Validate())
            {
                DoSignUp();
            }
        }

        async void DoSignUp()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                // Only the three identifying fields are sent for the uniqueness check. The full
                // user is submitted later, by the OTP screen's SignUp call.
                var login = new LoginDto
                {
                    MobileNo = User.MobileNumber,
                    Email = User.EmailAddress,
                    CivilId = User.CivilId
                };
                var result = await RefitClient.CheckUserValidity(login);
                // Only an OK status is examined further. IsValid then separates free details from
                // conflicts reported in ErrorMessages.
                if (result.Status == ResultStatus.OK)
                {
                    if (result.IsValid)
                    {
                        // The push token and active status are set on User before it is passed on,
                        // since the OTP screen submits this same object.
                        User.FcmToken = FcmToken;
                        User.Status = UserStatus.Active;
                        var container = new Dictionary<string, object>();
                        // The key "User" must match what OtpVerificationViewModel.PrepareImpl
                        // reads, or that screen gets no user.
                        container.Add("User", User);
                        // Awaiting the navigation keeps the busy message active until the
                        // navigation task completes.
                        await NavigationService.Navigate<OtpVerificationViewModel, Dictionary<string, object>>(container);
                    }
                    else
                    {
                        // Email conflicts are checked first, so at most one alert shows. Errors
                        // that are neither, or a non-OK status, show nothing.
                        if (result.ErrorMessages.Contains("EmailExists"))
                            Prompt.Alert((IsArabic ? "البريد الالكتروني موجود بالفعل" : "Email Already Exists"), null, (IsArabic ? "خطئ في التحقق" : "Validation Error"), ("OK"));
                        else if (result.ErrorMessages.Contains("PhoneExists"))
                            Prompt.Alert((IsArabic ? "رقم الهاتف موجود بالفعل" : "Phone no Already Exists"), null, (IsArabic ? "خطئ في التحقق" : "Validation Error"), ("OK"));
                    }
                }
            }
            catch (Exception ex)
            {
                teltaRo.Core.Common.Core.AlneliaEventHandler.CurrentHandler.Track(ex);
            }
            // Runs after the catch as well, so the busy indicator clears when the request throws.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
