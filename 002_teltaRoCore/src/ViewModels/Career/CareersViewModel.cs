/*
 * Offers the job categories and, when one is picked, turns it into a document checklist that it
 * hands to the application screen. The bound command passes a category string to ShowSignUp.
 * ShowSignUp copies the matching ";;"-separated list into SelectedDocuments, whose setter turns
 * the separators into line breaks. It then stores the category and the converted list in Session
 * and navigates to JobApplicationViewModel, which reads them back under the same keys.
 */
using System.Collections.Generic;
using MvvmCross.Commands;
using teltaRo.Core.ViewModels.Common;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.Career
{
    public class CareersViewModel : BaseViewModel
    {
      
        /// <summary>
        /// Intro text for the page; assigning Content replaces it and notifies the view.
        /// </summary>
        private string _content = "Welcome to New Solvizo Hospital, the first private provider of premium healthcare, Continuing prestigious heritage of healthcare of generations in Kuwait for more than 45 years and continues to expand; improving its range of primary medical services with a strong and committed team of professionals from various specialties.\r\n\r\nIf you are looking for an employer that is a preferred destination of rewarding careers, where work culture is open and friendly, then New Solvizo Hospital is a place to be. Culturally diverse and internationally qualified team that can provide a solid and refreshing foundation for building a professional and satisfying career.\r\n\r\nIf you like to explore career opportunities with us, apply in confidence for a bright future ";

        public CareersViewModel()
        {
            // These three strings are also the values ShowSignUp compares against, so renaming one
            // here without changing its branch leaves that category with no document list.
            Categories = new List<string>() { "Medical" , "Para - Medical" , "Support Fuctions"};
        }


        public string Content
        {
            get => _content;
            set { _content = value; RaisePropertyChanged(() => Content); }
        }
        List<string> _categories;
        /// <summary>
        /// The view is only notified when a new list is assigned; calling Add on the existing List
        /// raises no change.
        /// </summary>
        public List<string> Categories
        {
            get => _categories;
            set { _categories = value; RaisePropertyChanged(() => Categories); }
        }

        MvxCommand<string> _doJobApplication;
        /// <summary>
        /// Executing the command with a category string runs ShowSignUp with that string as its
        /// argument.
        /// </summary>
        public ICommand _DoJobApplication =>
            _doJobApplication ?? new MvxCommand<string>(ShowSignUp);

        string _selectedDocuments;
        public string SelectedDocuments
        {
            get => _selectedDocuments;
            // Converts the ";;" separators to line breaks before storing, so "1. Detailed CV;;2.
            // Copy of High School" becomes two lines. Replace is called on the value itself, so
            // null can't be assigned.
            set { _selectedDocuments = value.Replace(";;" , System.Environment.NewLine); RaisePropertyChanged(() => SelectedDocuments); }
        }

        /// <summary>
        /// Each checklist keeps its items separated by ";;". They are split into lines only when
        /// assigned through SelectedDocuments.
        /// </summary>
        string medicalDocuments = "1. Detailed CV;;2. Copy of Bachelor's Degree;;3. Copy of Diploma (if any);;4. Copy of Master's Degree;;5. Copy of MD Degree;;6. Copy of Fellowship / Membership/ PhD Degree (if applicable);;7. Copy Valid Professional License or Registration certificate from home / current country;;8. Copy of Certificate of Good Standing/Conduct from Medical Registration Authority;;9. Copy of Passport valid for six months (showing name and passport number);;10. Two professional recommendation letters from previous employments;;11. Copy of Experience Certificates: (Requirement as per following positions);;•Registrar:Total 5 yrs of experience out of which 1.5 yrs post Masters.;;•Sr. Registrar : Total 6 yrs of experience out of which 1 yrs post MD;;•Specialist : Total 8 yrs out of which 3 yrs post MD/Membership or Fellowship;;•Consultant: Total 12 yrs out of which 7 yrs post MD/Membership or Fellowship.";
        string paraMedicalDocuments = "1. Detailed CV;;2. Copy of High School;;3. Copy of Secondary Diploma;;4. Copy of Bachelor's Degree;;5. Copy of Master's Degree(id any);;6. Copy Valid Professional License or Registration certificate from home / current country;;7. Copy of Certificate of Good Standing/Conduct from Medical Registration Authority;;8. Copy of Passport valid for six months (showing name and passport number);;9. Two professional recommendation letters from previous employments;;10. Copy of Experience Certificates";
        string supportFunctionsDocuments = "1. Detailed CV;;2. Copy of High School;;3. Copy of Bachelor's Degree;;4. Copy of Master's Degree;;5. Copy of Valid Driving License(if applicable / available);;6. Copy of Civil Id;;7. Copy of Passport valid for six months (showing name and passport number);;8. Two professional recommendation letters from previous employments;;9. Copy of Experience Certificates";

        /// <summary>
        /// An option matching none of the three categories leaves SelectedDocuments as it was, so
        /// the previous checklist, or null on first use, is what gets stored.
        /// </summary>
        private void ShowSignUp(string selectedOption)
        {
            if (selectedOption == "Medical")
            {
                SelectedDocuments = medicalDocuments;
            }
            else if (selectedOption == "Para - Medical")
            {
                SelectedDocuments = paraMedicalDocuments;
            }
            else if (selectedOption == "Support Fuctions")
            {
                SelectedDocuments = supportFunctionsDocuments;
            }

            // The keys "selectedOption" and "selectedDocument" must match those read in
            // JobApplicationViewModel.Init. The stored checklist already has line breaks in place
            // of ";;".
            Session.Add("selectedOption", selectedOption);
            Session.Add("selectedDocument", SelectedDocuments);
            // Navigation comes after both Session.Add calls so the session already holds both
            // entries when the next view model looks them up.
            NavigationService.Navigate<JobApplicationViewModel>();
        }
        /// <summary>
        /// Fixed address of the careers web page, exposed read-only for binding.
        /// </summary>
        public string CareersUrl => "http://www.hospital.example/careers.aspx";
    }
}
