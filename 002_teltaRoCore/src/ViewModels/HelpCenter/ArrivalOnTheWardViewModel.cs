/*
 * Builds a help-center page of titled, expandable sections from the heading passed in at
 * navigation. PrepareImpl reads the "SelectedPatientHeading" entry and treats its content list as
 * alternating title and body entries. Each body becomes a list of detail lines attached to the
 * matching title in ArrivalWardHeadings, and IsArabic picks the Arabic or English text throughout.
 * The load command only publishes background-activity messages on a worker thread.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.HelpCenter
{
    public class ArrivalOnTheWardViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        private HeadingDto _currentHeading;
        private List<ContentDto> _headings = new List<ContentDto>();
        private List<ContentDto> _headingContents = new List<ContentDto>();
        private List<ArrivalWardHeadingDto> _arrivalHeadings = new List<ArrivalWardHeadingDto>();

        public ArrivalOnTheWardViewModel()
        {
        }

        /// <summary>
        /// Nothing is set when parameters is null or lacks the key; the cast expects the entry to
        /// be a HeadingDto.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null && parameters.TryGetValue("SelectedPatientHeading", out var item))
            {
                CurrentHeading = (HeadingDto)item;
                Title = IsArabic ? CurrentHeading.NameAr : CurrentHeading.NameEn;

                // Even positions become titles and odd positions become bodies, so five contents
                // A..E give Headings [A, C, E] and HeadingContents [B, D].
                for (int i = 0; i < CurrentHeading.Contents.Count; i++)
                {
                    if (i % 2 == 0)
                        Headings.Add(CurrentHeading.Contents[i]);
                    else
                        HeadingContents.Add(CurrentHeading.Contents[i]);
                }

                // One section is built per title entry, in the same order, so section i pairs with
                // body i.
                ArrivalWardHeadings = Headings.Select(x => new ArrivalWardHeadingDto
                {
                    Title = IsArabic ? x.ContentAr : x.ContentEn
                }).ToList();

                for (int i = 0; i < ArrivalWardHeadings.Count(); i++)
                {
                    // A title with no following body (E in the five-entry case) keeps Items null,
                    // and an empty body text also leaves Items null.
                    if (i < HeadingContents.Count)
                    {
                        var content = IsArabic ? HeadingContents[i].ContentAr : HeadingContents[i].ContentEn;
                        if (!string.IsNullOrEmpty(content))
                        {
                            // Body text is a ";;"-separated list of entries with empty pieces
                            // dropped; for example, "Bring ID||x;;Arrive early" yields two items.
                            var items = content.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries).Select(x =>
                            {
                                // Only the first non-empty piece of the "||" split is kept as
                                // Details, so "Bring ID||x" gives "Bring ID" and "||x" gives "x".
                                var data = x.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                                return new ArrivalWardDto
                                {
                                    Details = data[0],
                                };
                            });

                            // ToList runs the deferred Select once, which fixes the items for this
                            // section.
                            ArrivalWardHeadings[i].Items = items.ToList();
                        }
                    }
                }
            }
        }

        public HeadingDto CurrentHeading
        {
            get => _currentHeading;
            set
            {
                _currentHeading = value;
                RaisePropertyChanged(() => CurrentHeading);
            }
        }

        public List<ContentDto> Headings
        {
            get => _headings;
            set
            {
                _headings = value;
                RaisePropertyChanged(() => Headings);
            }
        }

        public List<ContentDto> HeadingContents
        {
            get => _headingContents;
            set
            {
                _headingContents = value;
                RaisePropertyChanged(() => HeadingContents);
            }
        }

        public List<ArrivalWardHeadingDto> ArrivalWardHeadings
        {
            get => _arrivalHeadings;
            set
            {
                _arrivalHeadings = value;
                RaisePropertyChanged(() => ArrivalWardHeadings);
            }
        }

        private MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                // The command is created on first access and reused afterwards.
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }


        public void DoLoadCommand()
        {
            // Runs DoLoad on a thread-pool thread, so the command returns at once.
            Task.Run(() => { DoLoad(); });
        }

        /// <summary>
        /// Publishes an active message and then an inactive one, in that order, on the calling
        /// thread.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = true
            });



            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = false
            });
        }
    }

    public class ArrivalWardHeadingDto
    {
        public string Title { get; set; }
        public List<ArrivalWardDto> Items { get; set; }
        /// <summary>
        /// Nothing here sets it, so every section starts with the default false.
        /// </summary>
        public bool IsExpanded { get; set; }
    }

    public class ArrivalWardDto
    {
        public string Details { get; set; }
    }
}
