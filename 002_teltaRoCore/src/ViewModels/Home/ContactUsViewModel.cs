/*
 * Backs a contact page. The constructor fills Countries with a fixed two-entry list for a picker
 * bound to SelectedCountry, and NavigateCommand opens the platform map at a fixed location.
 */
using MvvmCross.Commands;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Home
{
    /// <summary>
    /// Contact Us Page View Model
    /// </summary>
    public class ContactUsViewModel : BaseViewModel
    {
        /// <summary>
        /// ContactUsViewModel Constructor
        /// </summary>
        public ContactUsViewModel()
        {
            // SelectedCountry starts null; nothing in this class sets it to one of these entries.
            Countries = new List<string>() { "India", "U.S.A" };
        }

        private string _selectedCountry;

        public string SelectedCountry { get => _selectedCountry; set { _selectedCountry = value; RaisePropertyChanged(() => SelectedCountry); } }

        private List<string> _countries;

        public List<string> Countries { get => _countries; set { _countries = value; RaisePropertyChanged(() => Countries); } }

        private MvxCommand _navigateCommand;

        public ICommand NavigateCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                _navigateCommand = _navigateCommand ?? new MvxCommand(DoNavigateCommand);
                return _navigateCommand;
            }
        }

        public async void DoNavigateCommand()
        {
            // Location takes latitude first, then longitude.
            await Map.OpenAsync(new Location(29.343096, 48.0868088));
        }
    }
}
