/*
 * Holds the job application form: the category and document checklist chosen on the careers
 * screen, plus the applicant's personal, education, licence and employment details. Each of these
 * is a bindable property that raises a change notification when set. Init pulls the category and
 * checklist from Session, so it relies on CareersViewModel having stored them under
 * "selectedOption" and "selectedDocument" before navigating here. The list properties at the end
 * are bindable collections that this class never assigns. No validation or submission happens
 * here; the properties only carry what the view binds to them.
 */
using teltaRo.Core.ViewModels.Common;
using System.Collections.Generic;

namespace teltaRo.Core.ViewModels.Career
{
    public class JobApplicationViewModel : BaseViewModel
    {
        /// <summary>
        /// Nothing is set up at construction; every field stays at its default until Init runs or
        /// the view writes to it.
        /// </summary>
        public JobApplicationViewModel()
        {
        }

        /// <summary>
        /// Must run after ShowSignUp on the careers screen has stored both keys; the values are
        /// assigned unchanged.
        /// </summary>
        public void Init()
        {
            SelectedOption = Session.Get<string>("selectedOption");
            // The key is "selectedDocument", singular, to match the writer. The text arrives
            // already split into lines, which is why this setter does no ";;" conversion.
            SelectedDocuments = Session.Get<string>("selectedDocument");
        }

        string _selectedOption;
        public string SelectedOption
        {
            get => _selectedOption;
            set { _selectedOption = value; RaisePropertyChanged(() => SelectedOption); }
        }

        string _selectedDocuments;
        public string SelectedDocuments
        {
            get => _selectedDocuments;
            set { _selectedDocuments = value; RaisePropertyChanged(() => SelectedDocuments); }
        }

        string _selectDepartment;
        /// <summary>
        /// SelectDepartment, SelectPosition and SelectSource hold single choices as plain strings.
        /// Nothing in the class ties them to the Departments, Position or Sources lists, so any
        /// string can be assigned.
        /// </summary>
        public string SelectDepartment
        {
            get => _selectDepartment;
            set { _selectDepartment = value; RaisePropertyChanged(() => SelectDepartment); }
        }

        string _selectPosition;
        public string SelectPosition
        {
            get => _selectPosition;
            set { _selectPosition = value; RaisePropertyChanged(() => SelectPosition); }
        }

        string _selectSource;
        public string SelectSource
        {
            get => _selectSource;
            set { _selectSource = value; RaisePropertyChanged(() => SelectSource); }
        }

        string _name;
        public string Name
        {
            get => _name;
            set { _name = value; RaisePropertyChanged(() => Name); }
        }

        System.DateTime _dateofBirth;
        /// <summary>
        /// As a non-nullable DateTime it holds default(DateTime) until set, so there is no separate
        /// "not entered" state; the same goes for every other date property below.
        /// </summary>
        public System.DateTime DateofBirth
        {
            get => _dateofBirth;
            set { _dateofBirth = value; RaisePropertyChanged(() => DateofBirth); }
        }

        string _gender;
        public string Gender
        {
            get => _gender;
            set { _gender = value; RaisePropertyChanged(() => Gender); }
        }

        string _maritalStatus;
        public string MaritalStatus
        {
            get => _maritalStatus;
            set { _maritalStatus = value; RaisePropertyChanged(() => MaritalStatus); }
        }

        string _placeofBirth;
        public string PlaceofBirth
        {
            get => _placeofBirth;
            set { _placeofBirth = value; RaisePropertyChanged(() => PlaceofBirth); }
        }

        string _nationality;
        public string Nationality
        {
            get => _nationality;
            set { _nationality = value; RaisePropertyChanged(() => Nationality); }
        }

        string _contactNumber;
        public string ContactNumber
        {
            get => _contactNumber;
            set { _contactNumber = value; RaisePropertyChanged(() => ContactNumber); }
        }

        string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set { _emailAddress = value; RaisePropertyChanged(() => EmailAddress); }
        }

        string _passport;
        public string Passport
        {
            get => _passport;
            set { _passport = value; RaisePropertyChanged(() => Passport); }
        }

        string _currentAddress;
        public string CurrentAddress
        {
            get => _currentAddress;
            set { _currentAddress = value; RaisePropertyChanged(() => CurrentAddress); }
        }

        string _bachelorDegree;
        public string BachelorDegree
        {
            get => _bachelorDegree;
            set { _bachelorDegree = value; RaisePropertyChanged(() => BachelorDegree); }
        }

        int _bachelorDegreeYear;
        /// <summary>
        /// Years are plain ints that stay 0 until set; the same holds for every other Year property
        /// below, each paired with the degree name just above it.
        /// </summary>
        public int BachelorDegreeYear
        {
            get => _bachelorDegreeYear;
            set { _bachelorDegreeYear = value; RaisePropertyChanged(() => BachelorDegreeYear); }
        }

        string _masterDegree;
        public string MasterDegree
        {
            get => _masterDegree;
            set { _masterDegree = value; RaisePropertyChanged(() => MasterDegree); }
        }

        int _masterDegreeYear;
        public int MasterDegreeYear
        {
            get => _masterDegreeYear;
            set { _masterDegreeYear = value; RaisePropertyChanged(() => MasterDegreeYear); }
        }

        string _mD;
        /// <summary>
        /// MD, Membership and FellowshipPhD follow the same name-plus-year pattern as the degrees
        /// above.
        /// </summary>
        public string MD
        {
            get => _mD;
            set { _mD = value; RaisePropertyChanged(() => MD); }
        }

        int _mDYear;
        public int MDYear
        {
            get => _mDYear;
            set { _mDYear = value; RaisePropertyChanged(() => MDYear); }
        }

        string _membership;
        public string Membership
        {
            get => _membership;
            set { _membership = value; RaisePropertyChanged(() => Membership); }
        }

        int _membershipYear;
        public int MembershipYear
        {
            get => _membershipYear;
            set { _membershipYear = value; RaisePropertyChanged(() => MembershipYear); }
        }

        string _fellowshipPhD;
        public string FellowshipPhD
        {
            get => _fellowshipPhD;
            set { _fellowshipPhD = value; RaisePropertyChanged(() => FellowshipPhD); }
        }

        int _fellowshipPhDYear;
        public int FellowshipPhDYear
        {
            get => _fellowshipPhDYear;
            set { _fellowshipPhDYear = value; RaisePropertyChanged(() => FellowshipPhDYear); }
        }

        string _languageKnown;
        public string LanguageKnown
        {
            get => _languageKnown;
            set { _languageKnown = value; RaisePropertyChanged(() => LanguageKnown); }
        }

        string _medicalLicense;
        /// <summary>
        /// MedicalLicense, Country, TypeofLicense and the issue and expiry dates are stored
        /// independently, and no order between DateOfIssue and DateOfExpiry is checked here.
        /// </summary>
        public string MedicalLicense
        {
            get => _medicalLicense;
            set { _medicalLicense = value; RaisePropertyChanged(() => MedicalLicense); }
        }

        string _country;
        public string Country
        {
            get => _country;
            set { _country = value; RaisePropertyChanged(() => Country); }
        }

        string _typeofLicense;
        public string TypeofLicense
        {
            get => _typeofLicense;
            set { _typeofLicense = value; RaisePropertyChanged(() => TypeofLicense); }
        }

        System.DateTime _dateOfIssue;
        public System.DateTime DateOfIssue
        {
            get => _dateOfIssue;
            set { _dateOfIssue = value; RaisePropertyChanged(() => DateOfIssue); }
        }

        System.DateTime _dateOfExpiry;
        public System.DateTime DateOfExpiry
        {
            get => _dateOfExpiry;
            set { _dateOfExpiry = value; RaisePropertyChanged(() => DateOfExpiry); }
        }

        string _currentEmployer;
        /// <summary>
        /// Start of the current-employment fields; Department here is a separate property from
        /// SelectDepartment above.
        /// </summary>
        public string CurrentEmployer
        {
            get => _currentEmployer;
            set { _currentEmployer = value; RaisePropertyChanged(() => CurrentEmployer); }
        }

        string _department;
        public string Department
        {
            get => _department;
            set { _department = value; RaisePropertyChanged(() => Department); }
        }

        string _workexpPosition;
        public string WorkexpPosition
        {
            get => _workexpPosition;
            set { _workexpPosition = value; RaisePropertyChanged(() => WorkexpPosition); }
        }

        System.DateTime _durationfrom;
        /// <summary>
        /// Durationfrom and To bound an employment period. Both start as default(DateTime), and
        /// nothing here keeps To after Durationfrom.
        /// </summary>
        public System.DateTime Durationfrom
        {
            get => _durationfrom;
            set { _durationfrom = value; RaisePropertyChanged(() => Durationfrom); }
        }

        System.DateTime _to;
        public System.DateTime To
        {
            get => _to;
            set { _to = value; RaisePropertyChanged(() => To); }
        }

        string _currentPackage;
        /// <summary>
        /// CurrentPackage, Expectation, ChangingCurrentPosition and Available are free text, so
        /// whatever format the view sends is stored as is.
        /// </summary>
        public string CurrentPackage
        {
            get => _currentPackage;
            set { _currentPackage = value; RaisePropertyChanged(() => CurrentPackage); }
        }

        string _expectation;
        public string Expectation
        {
            get => _expectation;
            set { _expectation = value; RaisePropertyChanged(() => Expectation); }
        }

        string _changingCurrentPosition;
        public string ChangingCurrentPosition
        {
            get => _changingCurrentPosition;
            set { _changingCurrentPosition = value; RaisePropertyChanged(() => ChangingCurrentPosition); }
        }

        string _available;
        public string Available
        {
            get => _available;
            set { _available = value; RaisePropertyChanged(() => Available); }
        }

        string _highSchool;
        /// <summary>
        /// HighSchool and Diploma, with their years, follow the same name-plus-year pattern as the
        /// degree pairs above.
        /// </summary>
        public string HighSchool
        {
            get => _highSchool;
            set { _highSchool = value; RaisePropertyChanged(() => HighSchool); }
        }

        int _highSchoolYear;
        public int HighSchoolYear
        {
            get => _highSchoolYear;
            set { _highSchoolYear = value; RaisePropertyChanged(() => HighSchoolYear); }
        }

        string _diploma;
        public string Diploma
        {
            get => _diploma;
            set { _diploma = value; RaisePropertyChanged(() => Diploma); }
        }

        int _diplomaYear;
        public int DiplomaYear
        {
            get => _diplomaYear;
            set { _diplomaYear = value; RaisePropertyChanged(() => DiplomaYear); }
        }


        List<string> _departments;
        /// <summary>
        /// The view only hears about a new list when the whole list is assigned; calling Add on the
        /// existing List raises no notification. This applies to every list property below, none of
        /// which this class fills.
        /// </summary>
        public List<string> Departments
        {
            get => _departments;
            set { _departments = value; RaisePropertyChanged(() => Departments); }
        }

        List<string> _position;
        public List<string> Position
        {
            get => _position;
            set { _position = value; RaisePropertyChanged(() => Position); }
        }

        List<string> _sources;
        public List<string> Sources
        {
            get => _sources;
            set { _sources = value; RaisePropertyChanged(() => Sources); }
        }

        List<string> _birthPlaces;
        public List<string> BirthPlaces
        {
            get => _birthPlaces;
            set { _birthPlaces = value; RaisePropertyChanged(() => BirthPlaces); }
        }

        List<string> _nations;
        public List<string> Nations
        {
            get => _nations;
            set { _nations = value; RaisePropertyChanged(() => Nations); }
        }

        List<int> _years;
        /// <summary>
        /// Holds ints rather than strings, so its entries have the same type as the Year
        /// properties.
        /// </summary>
        public List<int> Years
        {
            get => _years;
            set { _years = value; RaisePropertyChanged(() => Years); }
        }


        List<string> _countries;
        public List<string> Countries
        {
            get => _countries;
            set { _countries = value; RaisePropertyChanged(() => Countries); }
        }

    }  
}
