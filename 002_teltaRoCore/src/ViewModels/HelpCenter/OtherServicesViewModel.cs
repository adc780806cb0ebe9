/*
 * Builds a help-center "other services" page from a heading passed in the navigation parameters
 * under "SelectedPatientHeading". PrepareImpl sorts the heading's contents by type. Image items
 * become Images. The first text item becomes Service. The next two texts pair with the first two
 * heading items to form Services1. The remaining texts alternate as header and details to form
 * Services2. Every string is taken in Arabic or English depending on IsArabic, and OtherServiceDto
 * is the header/details pair that both service lists hold.
 */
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

            // Nothing is built when the parameters are null or lack the key. The value is cast
            // straight to HeadingDto.
            if (parameters != null && parameters.TryGetValue("SelectedPatientHeading", out var parameter))
            {
                CurrentHeading = (HeadingDto)parameter;

                if (CurrentHeading != null)
                {
                    Images = CurrentHeading.Contents.Where(x => x.Type == ContentType.Image).Select(x => IsArabic ? x.ContentAr : x.ContentEn).ToList();
                    // Removes the seventh and eighth images (indexes 6 and 7). RemoveRange needs
                    // at least eight image items here, or it throws.
                    Images.RemoveRange(6, 2);


                    var headings = CurrentHeading.Contents.Where(x => x.Type == ContentType.Heading).ToList();

                    var text = CurrentHeading.Contents.Where(x => x.Type == ContentType.Text).ToList();
                    Heading = IsArabic ? CurrentHeading.NameAr : CurrentHeading.NameEn;
                    // The first text item is the service intro. Removing it makes index 0 of text
                    // the first service text. At least one text item is required.
                    Service = IsArabic ? text[0].ContentAr : text[0].ContentEn;
                    text.RemoveAt(0);

                    var services1Details = new List<ContentDto>();
                    var services2Texts = new List<ContentDto>();
                    // Example: with texts T0..T6, removing T0 leaves T1..T6. T1 and T2 go to
                    // services1Details, and T3..T6 go to services2Texts.
                    for (int i = 0; i < text.Count; i++)
                    {
                        if (i < 2)
                            services1Details.Add(text[i]);
                        else
                            services2Texts.Add(text[i]);

                    }
                    // headings[i] is read in parallel with the details. There must be at least as
                    // many heading items as services1Details entries (up to two), and extra
                    // heading items are unused.
                    for (int i = 0; i < services1Details.Count; i++)
                    {
                        Services1.Add(new OtherServiceDto
                        {
                            Header = IsArabic ? headings[i].ContentAr : headings[i].ContentEn,
                            Details = IsArabic ? services1Details[i].ContentAr : services1Details[i].ContentEn

                        });
                    }
                    var services2Headers = new List<ContentDto>();
                    var services2Details = new List<ContentDto>();
                    // Even positions are headers and odd positions are details. In the example, T3
                    // and T5 are headers and T4 and T6 are details.
                    for (int i = 0; i < services2Texts.Count; i++)
                    {
                        if (i % 2 == 0)
                        {
                            services2Headers.Add(services2Texts[i]);
                        }
                        else
                        {
                            services2Details.Add(services2Texts[i]);
                        }
                    }

                    // The guard limits the output to one entry per header, and each header i pairs
                    // with details i. In the example this gives two Services2 entries: (T3, T4)
                    // and (T5, T6).
                    for (int i = 0; i < services2Texts.Count; i++)
                    {
                        if (i <= services2Headers.Count - 1)
                        {
                            Services2.Add(new OtherServiceDto
                            {
                                Header = IsArabic ? services2Headers[i].ContentAr : services2Headers[i].ContentEn,
                                Details = IsArabic ? services2Details[i].ContentAr : services2Details[i].ContentEn

                            });
                        }
                    }

                }

            }

        }
        #endregion

        #region /* NAVIGATION PROPERTIES */
        /// <summary>
        /// These two plain auto-properties raise no change notification when PrepareImpl sets them.
        /// </summary>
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
        /// <summary>
        /// The lists start out created so PrepareImpl can Add to them directly. Adding items does
        /// not raise the property's change notification.
        /// </summary>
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
    /// <summary>
    /// A plain header and details text pair, used as one item in Services1 and Services2.
    /// </summary>
    public class OtherServiceDto
    {
        public string Header { get; set; }
        public string Details { get; set; }
    }
}
