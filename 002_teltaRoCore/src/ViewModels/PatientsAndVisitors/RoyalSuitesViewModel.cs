/*
 * Splits the selected patient heading's content items into suite groups and hands one group to
 * RoyalSuitesContentViewModel through the session. Init reads the heading stored under
 * "SelectedPatientHeading", fills Gold, Armani, Floral and Etro depending on the heading Id, and
 * puts the remaining items into Contents. Each suite command stores its group under
 * "SelectedRoyalSuite" and then navigates, so the content page's Init finds that group. If a
 * command runs before Init has filled the groups, it stores a null list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.PatientsAndVisitors
{
    public class RoyalSuitesViewModel : BaseViewModel
    {
        public void Init()
        {
            CurrentHeading = Session.Get<HeadingDto>("SelectedPatientHeading");

            if (CurrentHeading != null)
            {
                // All four groups are reset to empty lists first, so the exclusion filter below
                // never meets null, and any group this heading does not use stays empty.
                Gold = new List<ContentDto>();
                Armani = new List<ContentDto>();
                Floral = new List<ContentDto>();
                Etro = new List<ContentDto>();

                if (CurrentHeading.Id == 21) // Gold
                {
                    // For heading 21 every item goes to Gold, sorted by SortOrder, which leaves
                    // Contents empty.
                    Gold = CurrentHeading.Contents.OrderBy(x => x.SortOrder).ToList();
                }
                else if (CurrentHeading.Id == 80) // Armani
                {
                    Armani = CurrentHeading.Contents.OrderBy(x => x.SortOrder).ToList();
                }
                else // Floral && Etro
                {
                    // Any heading other than 21 or 80 is split by item Id using inclusive ranges:
                    // 754 to 757 go to Floral and 758 to 762 go to Etro. An item with Id 760 lands
                    // in Etro, and items outside both ranges land in neither group.
                    Floral = CurrentHeading.Contents.Where(x => x.Id >= 754 && x.Id <= 757).OrderBy(x => x.SortOrder).ToList();
                    Etro = CurrentHeading.Contents.Where(x => x.Id >= 758 && x.Id <= 762).OrderBy(x => x.SortOrder).ToList();
                }

                // Contents gets the items that are in no group, kept in their original order and
                // not sorted. For example, a heading with items 754 and 800 puts 754 in Floral and
                // only 800 in Contents.
                Contents = CurrentHeading.Contents.Where(x => !Gold.Contains(x) && !Armani.Contains(x) && !Floral.Contains(x) && !Etro.Contains(x)).ToList();
            }

        }

        #region Properties

        /// <summary>
        /// IsRoyalSuites and IsRoyalGold both test Id 21, so they always agree; IsRoyalArmani tests
        /// 80. These are computed values, and the CurrentHeading setter raises a notification only
        /// for CurrentHeading itself.
        /// </summary>
        public bool IsRoyalSuites => CurrentHeading != null && CurrentHeading.Id == 21;
        public bool IsRoyalGold => CurrentHeading != null && CurrentHeading.Id == 21;
        public bool IsRoyalArmani => CurrentHeading != null && CurrentHeading.Id == 80;
        
        private HeadingDto _currentHeading;
        public HeadingDto CurrentHeading
        {
            get => _currentHeading;
            set
            {
                _currentHeading = value;
                RaisePropertyChanged(() => CurrentHeading);
            }
        }

        private List<ContentDto> _contents;
        public List<ContentDto> Contents
        {
            get => _contents;
            set
            {
                _contents = value;
                RaisePropertyChanged(() => Contents);
            }
        }

        private List<ContentDto> _gold;
        public List<ContentDto> Gold
        {
            get => _gold;
            set
            {
                _gold = value;
                RaisePropertyChanged(() => Gold);
            }
        }

        private List<ContentDto> _armani;
        public List<ContentDto> Armani
        {
            get => _armani;
            set
            {
                _armani = value;
                RaisePropertyChanged(() => Armani);
            }
        }

        private List<ContentDto> _floral;
        public List<ContentDto> Floral
        {
            get => _floral;
            set
            {
                _floral = value;
                RaisePropertyChanged(() => Floral);
            }
        }

        private List<ContentDto> _etro;
        public List<ContentDto> Etro
        {
            get => _etro;
            set
            {
                _etro = value;
                RaisePropertyChanged(() => Etro);
            }
        }

        #endregion

        #region Commands

        private MvxCommand _goldCommand;
        public ICommand GoldCommand
        {
            get
            {
                _goldCommand = _goldCommand ?? new MvxCommand(DoGoldCommand);
                return _goldCommand;
            }
        }

        private void DoGoldCommand()
        {
            // Each run overwrites the session entry under the same key that
            // RoyalSuitesContentViewModel.Init reads; the navigation call is not awaited.
            Session.Add("SelectedRoyalSuite", Gold);
            NavigationService.Navigate<RoyalSuitesContentViewModel>();
        }

        private MvxCommand _armaniCommand;
        public ICommand ArmaniCommand
        {
            get
            {
                _armaniCommand = _armaniCommand ?? new MvxCommand(DoArmaniCommand);
                return _armaniCommand;
            }
        }

        private void DoArmaniCommand()
        {
            // Same hand-off as GoldCommand, using the Armani group.
            Session.Add("SelectedRoyalSuite", Armani);
            NavigationService.Navigate<RoyalSuitesContentViewModel>();
        }

        private MvxCommand _floralCommand;
        public ICommand FloralCommand
        {
            get
            {
                _floralCommand = _floralCommand ?? new MvxCommand(DoFloralCommand);
                return _floralCommand;
            }
        }

        private void DoFloralCommand()
        {
            // Same hand-off, using the Floral group filled by the Id range in Init.
            Session.Add("SelectedRoyalSuite", Floral);
            NavigationService.Navigate<RoyalSuitesContentViewModel>();
        }

        private MvxCommand _etroCommand;
        public ICommand EtroCommand
        {
            get
            {
                _etroCommand = _etroCommand ?? new MvxCommand(DoEtroCommand);
                return _etroCommand;
            }
        }

        private void DoEtroCommand()
        {
            // Same hand-off, using the Etro group filled by the Id range in Init.
            Session.Add("SelectedRoyalSuite", Etro);
            NavigationService.Navigate<RoyalSuitesContentViewModel>();
        }
        #endregion

    }
}
