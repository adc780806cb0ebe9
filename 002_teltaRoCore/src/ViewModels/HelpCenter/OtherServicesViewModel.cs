using System;
using System.Collections.Generic;
using System.Linq;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.HelpCenter
{
    public class OtherServicesViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        #region /* PROTECTED PRIVATE MEMBERS  */
        private HeadingDto _currentHeading;
        private List<string> _images;
        #endregion

        #region /* UTILITIES */
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {

            if (parameters != null && parameters.TryGetValue("SelectedPatientHeading", out var parameter))
            {
                CurrentHeading = (HeadingDto)parameter;

                if (CurrentHeading != null)
                {
                    Images = CurrentHeading.Contents.Where(x => x.Type == ContentType.Image).Select(x => IsArabic ? x.ContentAr : x.ContentEn).ToList();
                    Images.RemoveRange(6, 2);


                    var listDetails = CurrentHeading.Contents.Where(x => x.Type == ContentType.Heading).ToList();

                    var text = CurrentHeading.Contents.Where(x => x.Type == ContentType.Text).ToList();
                    Heading = IsArabic ? CurrentHeading.NameAr : CurrentHeading.NameEn;
                    Service = IsArabic ? text[0].ContentAr : text[0].ContentEn;
                    text.RemoveAt(0);

                    var list1 = new List<ContentDto>();
                    var list2 = new List<ContentDto>();
                    for (int i = 0; i < text.Count; i++)
                    {
                        if (i < 2)
                            list1.Add(text[i]);
                        else
                            list2.Add(text[i]);

                    }
                    for (int i = 0; i < list1.Count; i++)
                    {
                        Services1.Add(new OtherServiceDto
                        {
                            Header = IsArabic ? listDetails[i].ContentAr : listDetails[i].ContentEn,
                            Details = IsArabic ? list1[i].ContentAr : list1[i].ContentEn

                        });
                    }
                    var list3 = new List<ContentDto>();
                    var list4 = new List<ContentDto>();
                    for (int i = 0; i < list2.Count; i++)
                    {
                        if (i % 2 == 0)
                        {
                            list3.Add(list2[i]);
                        }
                        else
                        {
                            list4.Add(list2[i]);
                        }
                    }

                    for (int i = 0; i < list2.Count; i++)
                    {
                        if (i <= list3.Count - 1)
                        {
                            Services2.Add(new OtherServiceDto
                            {
                                Header = IsArabic ? list3[i].ContentAr : list3[i].ContentEn,
                                Details = IsArabic ? list4[i].ContentAr : list4[i].ContentEn

                            });
                        }
                    }

                }

            }

        }
        #endregion

        #region /* NAVIGATION PROPERTIES */
        public string Heading { get; set; }
        public string Service { get; set; }
        public HeadingDto CurrentHeading
        {
            get { return _currentHeading; }
            set { _currentHeading = value; RaisePropertyChanged(() => CurrentHeading); }
        }

        public List<string> Images
        {
            get
            {
                return _images;
            }
            set
            {
                _images = value;
                RaisePropertyChanged(() => Images);
            }
        }
        private List<OtherServiceDto> _services1 = new List<OtherServiceDto>();
        public List<OtherServiceDto> Services1
        {
            get { return _services1; }
            set
            {
                _services1 = value;
                RaisePropertyChanged(() => Services1);
            }
        }
        List<OtherServiceDto> services2 = new List<OtherServiceDto>();
        public List<OtherServiceDto> Services2
        {
            get { return services2; }
            set { services2 = value; RaisePropertyChanged(() => Services2); }
        }
        #endregion

    }
    public class OtherServiceDto
    {
        public string Header { get; set; }
        public string Details { get; set; }
    }
}
