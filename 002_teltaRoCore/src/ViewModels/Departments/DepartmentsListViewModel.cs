/*
 * Keeps the full department list fetched from the service and a filtered copy of it that the
 * screen binds to. LoadCommand starts the fetch without waiting for it, fills both lists and sends
 * busy-indicator messages around the work. SearchCommand rebuilds the visible list from the full
 * one by a case-insensitive match on the name. Choosing a department puts it in the shared session
 * under "SelectedDepartment" and then opens the headings list. Search only has something to filter
 * once a load has filled AllDepartments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Department.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.ViewModels.Departments;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Essentials;
using System.Threading.Tasks;

namespace teltaRo.Core.ViewModels.Departments
{
    public class DepartmentsListViewModel : BaseViewModel
    {
        #region /* PROTECTED PRIVATE MEMBERS  */
        /// <summary>
        /// _departments is the list on screen. _allDepartments is the unfiltered source that every
        /// search starts from.
        /// </summary>
        private List<DepartmentDto> _departments;
        private List<DepartmentDto> _allDepartments;
        private MvvmCross.Commands.MvxCommand<DepartmentDto> _departmentCommand;


        private string searchString;

        private MvvmCross.Commands.MvxCommand _searchCommand;
        private MvvmCross.Commands.MvxCommand _loadCommand;
        #endregion

        #region /* CONSTRUCTIONS */

        public DepartmentsListViewModel()
            : base()
        {


        }
        #endregion

        #region /* NAVIGATION PROPERTIES */     


        public List<DepartmentDto> Departments
        {
            get
            {
                return _departments;
            }
            set
            {
                _departments = value;
                RaisePropertyChanged(() => Departments);
            }
        }      
        public List<DepartmentDto> AllDepartments
        {
            get
            {
                return _allDepartments;
            }
            set
            {
                _allDepartments = value;
                RaisePropertyChanged(() => AllDepartments);
            }
        }

        public virtual ICommand DepartmentCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                _departmentCommand = _departmentCommand ?? new MvvmCross.Commands.MvxCommand<DepartmentDto>(DoDepartmentCommand);
                return _departmentCommand;
            }
        }
        public void DoDepartmentCommand(DepartmentDto selectedDepartment)
        {
            // The next view model is opened with no parameters, so only the session entry carries
            // the selection to it.
            Session.Add("SelectedDepartment", selectedDepartment);
            NavigationService.Navigate<DepartmentHeadingsListViewModel>();
        }
        public string SearchString
        {
            get { return searchString; }
            set { searchString = value; RaisePropertyChanged(() => SearchString); }
        }

        public ICommand SearchCommand
        {
            get
            {
                _searchCommand = _searchCommand ?? new MvvmCross.Commands.MvxCommand(DoSearchCommand);
                return _searchCommand;

            }
        }

        public async void DoSearchCommand()
        {
            FilterDepartments();
        }

        public void FilterDepartments()
        {
            // The filter reads from AllDepartments, not from Departments, so a shorter or cleared
            // query brings back items that an earlier search hid.
            Departments = FilterBySearchQuery(AllDepartments, SearchString);
        }

        private List<DepartmentDto> FilterBySearchQuery(List<DepartmentDto> departments, string query)
        {
            // A null or empty source gives a new empty list, not null, so Departments is never
            // null after a search.
            if (departments == null || departments.Count == 0)
            {
                return new List<DepartmentDto>();
            }
            // A null or empty query returns the source list instance itself, unfiltered.
            if (string.IsNullOrEmpty(query))
                return departments;
            // Both sides are lowercased, so the query "car" matches "Cardiology".
            return departments
            .Where(x => x.Name.ToLower().Contains(query.ToLower()))
                .ToList();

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
            // Task.Run starts DoLoad and returns at once, without awaiting it.
            Task.Run(() => DoLoad());
		}

        public async void DoLoad()
        {

            // The matching "inactive" message comes after the try/catch, so the indicator is
            // switched off after success and after a handled failure.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                var result = await RefitClient.GetDepartmentsList();

                AllDepartments = result.Departments;
                // Both properties start out pointing at the same list instance.
                Departments = AllDepartments;
            }
            catch (Exception ex)
            {

                // On failure the error goes to the shared handler under the "msgConnectionError"
                // key, and both lists keep their earlier values.
                ExceptionHandler.HandleException(ex, "msgConnectionError", false);
            }

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });


        }

		#endregion

	}
}
