/*
 * Turns one selected About Us heading into localized image URLs and header/detail rows for a CSR
 * page. PrepareImpl takes the heading from the navigation parameters under "CurrentHeading" and
 * splits its contents by type. It pairs the i-th Heading item with the i-th Text item, taking the
 * Arabic or English text according to IsArabic. LoadCommand runs DoLoad on a background task, and
 * DoLoad only toggles the background-activity message.
 */
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.AboutUs
{
    public class AboutUsCSRViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        public AboutUsCSRViewModel()
        {
            Title = TextSource.GetText("msgCSR");
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            object data = new object();
            // TryGetValue overwrites data. The cast below throws if the stored value is not a
            // HeadingDto, while a stored null passes the cast and is caught by the null check.
            if (parameters != null && parameters.TryGetValue("CurrentHeading", out data))
            {
                CurrentHeading = (HeadingDto)data;

                if (CurrentHeading != null)
                {
                    // Keeps document order of Image items and yields one URL string per image in
                    // the current language.
                    Images = CurrentHeading.Contents.Where(x => x.Type == CommonBusiness.Contract.Dto.ContentType.Image).Select(x =>
                    {
                        return IsArabic ?
                            x.ContentAr :
                            x.ContentEn;

                    }).ToList();

                    var heading = CurrentHeading.Contents.Where(x => x.Type == CommonBusiness.Contract.Dto.ContentType.Heading).ToList();

                    var text = CurrentHeading.Contents.Where(x => x.Type == CommonBusiness.Contract.Dto.ContentType.Text).ToList();

                    // The loop is driven by the text count, so extra headings are dropped. For
                    // example, 2 headings and 3 texts give rows 0–1 with headers and row 2 with
                    // details only, while 3 headings and 1 text give a single row.
                    for (int i = 0; i < text.Count; i++)
                    {
                        if (i >= heading.Count)
                        {
                            // Contents is appended to in place rather than reassigned, so its
                            // setter's change notification does not fire here.
                            Contents.Add(new CSRHeadingDto()
                            {
                                Details = IsArabic ?
                                text[i].ContentAr :
                                text[i].ContentEn
                            });
                        }
                        else
                        {
                            Contents.Add(new CSRHeadingDto()
                            {
                                Header = IsArabic ?
                                heading[i].ContentAr :
                                heading[i].ContentEn,

                                Details = IsArabic ?
                                text[i].ContentAr :
                                text[i].ContentEn
                            });
                        }
                    }
                }
            }
        }

        HeadingDto _currentHeading;
        public HeadingDto CurrentHeading
        {
            get
            {
                return _currentHeading;
            }
            set
            {
                _currentHeading = value;
                RaisePropertyChanged(() => CurrentHeading);
            }
        }

        List<CSRHeadingDto> _content = new List<CSRHeadingDto>();
        public List<CSRHeadingDto> Contents
        {
            get { return _content; }
            set { _content = value; RaisePropertyChanged(() => Contents); }
        }

        List<string> _images;
        public List<string> Images
        {
            get { return _images; }
            set { _images = value; RaisePropertyChanged(() => Images); }
        }

        #region Commands

        MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ??
                    new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        public void DoLoadCommand()
        {
            // DoLoad is async void, so this call does not wait for it and gets no result or
            // exception back.
            Task.Run(() => DoLoad());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Serves content to the view.
        /// </summary>
        public async void DoLoad()
        {
            // The active and inactive messages are published back to back with no work between
            // them.
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });

            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

        #endregion
    }

    /// <summary>
    /// One display row for the CSR page; Header stays null when there are more text items than
    /// headings.
    /// </summary>
    public class CSRHeadingDto
    {
        public string Header { get; set; }

        public string Details { get; set; }
    }
}
