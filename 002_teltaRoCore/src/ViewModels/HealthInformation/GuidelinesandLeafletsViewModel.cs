/*
 * Loads health information from the API and turns the first heading's contents into titled groups
 * of guidelines. LoadCommand starts DoLoad on a thread-pool task. DoLoad announces background
 * activity, fetches the content, and fills Headings, CurrentHeading and GuidelinesHeadings in that
 * order. Content items of type TableHeading supply the group titles and items of type Table supply
 * each group's entries, matched by position, in Arabic or English depending on IsArabic. Any
 * failure goes to the exception handler, and the activity-off message is sent after success or a
 * handled error.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.Model.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Essentials;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace teltaRo.Core.ViewModels.HealthInformation
{
    public class GuidelinesandLeafletsViewModel : BaseViewModel
    {
        #region /* PROTECTED PRIVATE MEMBERS  */
        private string _parent;
        private HeadingDto _currentHeading;

        private MvvmCross.Commands.MvxCommand _loadCommand;
        /// <summary>
        /// Starts empty so bindings see a list before any load has run.
        /// </summary>
        private List<HeadingDto> _headings = new System.Collections.Generic.List<HeadingDto>();

        private List<GuidelinesHeadingDto> _guidelinesheadings = new System.Collections.Generic.List<GuidelinesHeadingDto>();
        #endregion

        #region /* UTILITIES */
        public void Init()
        {
            // DoLoad later replaces this with the first loaded heading, so the stored selection is
            // shown only until loading finishes.
            CurrentHeading = Session.Get<HeadingDto>("SelectedHeading");
           
        }
        #endregion

        #region /* NAVIGATION PROPERTIES */     


        public string Parent
        {
            get { return _parent; }
            set { _parent = value; RaisePropertyChanged(() => Parent); }
        }
        public HeadingDto CurrentHeading
        {
            get { return _currentHeading; }
            set { _currentHeading = value; RaisePropertyChanged(() => CurrentHeading); }
        }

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

		public List<GuidelinesHeadingDto> GuidelinesHeadings
		{
            get
            {                 
                return _guidelinesheadings;
            }
            set
            {
                _guidelinesheadings = value;
                RaisePropertyChanged(() => GuidelinesHeadings);
            }
        }
		#endregion

		#region /* LAOD */

		public ICommand LoadCommand
		{
			get
			{
				_loadCommand = _loadCommand ?? new MvvmCross.Commands.MvxCommand(DoLoadCommand);
				return _loadCommand;
			}
		}
		public void DoLoadCommand()
		{
            // Returns at once; DoLoad is async void, so the task ends at its first await and
            // errors are handled inside DoLoad itself.
            Task.Run(() => DoLoad());
		}

        public async void DoLoad()
        {
            // Turns the activity indicator on; the matching off message after the try/catch is
            // sent both after success and after a handled exception.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await RefitClient.GetHealthInformationContent();
                Headings = result.Headings;
                // The groups come from the first heading only; an empty list throws here and is
                // handled by the catch below.
                CurrentHeading = Headings[0];
                var table = CurrentHeading.Contents.Where(x => x.Type == ContentType.TableHeading).ToList();
                var tableitems = CurrentHeading.Contents.Where(x => x.Type == ContentType.Table).ToList();
                var guidelines = table.Select(x =>
                   new GuidelinesHeadingDto
                   {
                       Title = IsArabic ? x.ContentAr : x.ContentEn
                   }
                ).ToList();
                // Group i takes its entries from the i-th Table item, so the first TableHeading
                // pairs with the first Table, the second with the second, and so on.
                for (int i = 0; i < guidelines.Count(); i++)
				{
                    var tableitemstring = IsArabic ? tableitems[i].ContentAr : tableitems[i].ContentEn;

                    // A group whose Table text is null or empty keeps Items unset.
                    if (!string.IsNullOrEmpty(tableitemstring))
                    {
                        // Entries are separated by ";;" and each entry splits its title from its
                        // details at "||". For example, "A||B;;C" gives two entries: Title A with
                        // Details B, and Title C with no details. Empty pieces are dropped, and
                        // anything after a second "||" is ignored.
                        var details = tableitemstring.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries).Select(x =>

                        {
                            var values = x.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

                            if (values.Count() > 1)
                                return new GuidelinesDto { Title = values[0], Details = values[1] };
                            else
                                return new GuidelinesDto { Title = values[0] };
                        });
                        guidelines[i].Items = details.ToList();
                    }
				}

                // Assigned once, after every group is built, so the view gets a single change
                // notification.
                GuidelinesHeadings = guidelines;
              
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
