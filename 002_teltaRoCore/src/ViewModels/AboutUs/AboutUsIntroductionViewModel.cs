/*
 * Shows the About Us introduction from two headings handed in by the caller. PrepareImpl reads the
 * headings from a parameter dictionary and builds the image list from the second heading's image
 * contents, using the Arabic or English text as IsArabic says. Changes to each property raise
 * notifications so bound views refresh.
 */
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace teltaRo.Core.ViewModels.AboutUs
{
    public class AboutUsIntroductionViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        public AboutUsIntroductionViewModel()
        {

        }

        public MvxSubscriptionToken _imageClickToken;

        HeadingDto _heading1;
        public HeadingDto Heading1
        {
            get
            {
                return _heading1;
            }
            set
            {
                _heading1 = value;
                RaisePropertyChanged(() => Heading1);
            }
        }

        HeadingDto _heading2;
        public HeadingDto Heading2
        {
            get
            {
                return _heading2;
            }
            set
            {
                _heading2 = value;
                RaisePropertyChanged(() => Heading2);
            }
        }

        List<string> _images;
        public List<string> Images
        {
            get { return _images; }
            set { _images = value; RaisePropertyChanged(() => Images); }
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            // With no parameters both headings and Images stay null.
            if (parameters == null)
                return;

            object heading1;
            if (parameters.TryGetValue("Heading1", out heading1))
            {
                // The cast throws InvalidCastException if the entry is not a HeadingDto; a null
                // entry passes and leaves Heading1 null.
                Heading1 = (HeadingDto)heading1;
            }

            object heading2;
            if (parameters.TryGetValue("Heading2", out heading2))
            {
                Heading2 = (HeadingDto)heading2;

                // Images is built only from Heading2; Heading1 never adds images.
                if (Heading2 != null)
                {
                    // Keeps only contents of type Image and takes ContentAr or ContentEn for each.
                    // For example, contents of one Image and one text item give a one-entry list.
                    // The language is read once here, so a later change of IsArabic does not
                    // rebuild the list.
                    Images = Heading2.Contents.Where(x => x.Type == CommonBusiness.Contract.Dto.ContentType.Image).Select(x =>
                    {
                        return IsArabic ?
                            x.ContentAr :
                            x.ContentEn;

                    }).ToList();
                }
            }
        }
    }
}
