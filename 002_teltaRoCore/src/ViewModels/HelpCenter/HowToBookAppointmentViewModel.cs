/*
 * Splits one block of appointment-booking help text into separate labelled fields for display.
 * PrepareImpl takes the HeadingDto from the "SelectedPatientHeading" entry and picks the English
 * or Arabic text of its first content item. It then cuts that text at fixed marker phrases. The
 * text before "IN PERSON:" becomes Details, and the pieces after "IN PERSON:", "BY PHONE:", "Via
 * Email :", "Via Whatsapp :" and "Via Hospital Mobile App :" fill the matching properties, with
 * the last piece running to the end. Both language branches search for the same English markers.
 */
using System;
using System.Collections.Generic;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.HelpCenter
{
    public class HowToBookAppointmentViewModel : BaseViewModel<Dictionary<string, object>, object>
    {
        private HeadingDto _currentHeading;

        public HowToBookAppointmentViewModel()
        {
        }

        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            // Nothing is set when parameters is null, lacks the key, or holds a null heading.
            if (parameters != null && parameters.TryGetValue("SelectedPatientHeading", out var item))
            {
                CurrentHeading = (HeadingDto)item;

                if(CurrentHeading != null)
                {
                    
                    if(!IsArabic)
                    {
                        Heading = CurrentHeading.NameEn;

                        // The text is expected to hold the markers in this order: IN PERSON:, BY
                        // PHONE:, Via Email :, Via Whatsapp :, Via Hospital Mobile App :. Each
                        // slice runs from just after one marker to the start of the next and is
                        // then trimmed.
                        string cur = CurrentHeading.Contents[0].ContentEn;
                        int start = 0;
                        int end = cur.IndexOf("IN PERSON:");
                        // With start at 0, Substring's length equals end, so everything before "IN
                        // PERSON:" is taken.
                        Details = cur.Substring(start, end).Trim();

                        // 11 is the length of "Via Email :", so start lands just after the marker,
                        // and end - start is the length up to "Via Whatsapp :".
                        start = cur.IndexOf("Via Email :") + 11;
                        end = cur.IndexOf("Via Whatsapp :");
                        Mail = cur.Substring(start, end - start).Trim();

                        // 14 is the length of "Via Whatsapp :".
                        start = cur.IndexOf("Via Whatsapp :") + 14;
                        end = cur.IndexOf("Via Hospital Mobile App :");
                        WhatsApp = cur.Substring(start, end - start).Trim();

                        // 25 is the length of "Via Hospital Mobile App :"; the app text is
                        // everything after it.
                        start = cur.IndexOf("Via Hospital Mobile App :") + 25;
                        App = cur.Substring(start).Trim();



                        // Section titles are fixed English strings in both branches.
                        InPersonHeading = "In Person";
                        // 10 is the length of "IN PERSON:". For "Intro IN PERSON: Desk BY PHONE:
                        // 123 Via Email :..." the slice is " Desk ", which trims to "Desk".
                        start = cur.IndexOf("IN PERSON:") + 10;
                        end = cur.IndexOf("BY PHONE:");
                        InPersonDetails = cur.Substring(start, end - start).Trim();

                        ByPhoneHeading = "By Phone";
                        // 9 is the length of "BY PHONE:"; the phone text ends where the email
                        // marker begins.
                        start = cur.IndexOf("BY PHONE:") + 9;
                        end = cur.IndexOf("Via Email :");
                        ByPhoneDetails = cur.Substring(start, end - start).Trim();

                    }
                    else
                    {
                        Heading = CurrentHeading.NameAr;

                        // Applies the same slicing as the English branch to the Arabic text, still
                        // keyed on the English marker phrases.
                        string cur = CurrentHeading.Contents[0].ContentAr;
                        int start = 0;
                        int end = cur.IndexOf("IN PERSON:");
                        Details = cur.Substring(start, end).Trim();

                        start = cur.IndexOf("Via Email :") + 11;
                        end = cur.IndexOf("Via Whatsapp :");
                        Mail = cur.Substring(start, end - start).Trim();

                        start = cur.IndexOf("Via Whatsapp :") + 14;
                        end = cur.IndexOf("Via Hospital Mobile App :");
                        WhatsApp = cur.Substring(start, end - start).Trim();

                        start = cur.IndexOf("Via Hospital Mobile App :") + 25;
                        App = cur.Substring(start).Trim();


                        InPersonHeading = "In Person";
                        start = cur.IndexOf("IN PERSON:") + 10;
                        end = cur.IndexOf("BY PHONE:");
                        InPersonDetails = cur.Substring(start, end - start).Trim();

                        ByPhoneHeading = "By Phone";
                        start = cur.IndexOf("BY PHONE:") + 9;
                        end = cur.IndexOf("Via Email :");
                        ByPhoneDetails = cur.Substring(start, end - start).Trim();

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

        /// <summary>
        /// These are plain auto-properties that raise no change notification, so they hold whatever
        /// PrepareImpl wrote.
        /// </summary>
        public string Heading { get; set; }
        public string Details { get; set; }
        public string Mail { get; set; }
        public string WhatsApp { get; set; }
        public string App { get; set; }
        public string InPersonHeading { get; set; }
        public string InPersonDetails { get; set; }
        public string ByPhoneHeading { get; set; }
        public string ByPhoneDetails { get; set; }
    }
}
