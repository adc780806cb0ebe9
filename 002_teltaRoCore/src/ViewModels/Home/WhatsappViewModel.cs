/*
 * Loads the content list for the WhatsApp screen and extracts the image entries in the current
 * language. DoLoadCommand queues DoLoad on the thread pool. DoLoad shows the busy indicator,
 * fetches the content, publishes it through Contents and Images, and hides the indicator again,
 * including after a handled error.
 */
using MvvmCross.Commands;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace teltaRo.Core.ViewModels.Home
{
    public class WhatsappViewModel : BaseViewModel
    {
        public void Init()
        {

        }

        private List<ContentDto> _contents;
        public List<ContentDto> Contents
        {
            get => _contents;
            set
            {
                _contents = value;
                RaisePropertyChanged(() => Contents);
            }
        }

        private List<string> _images;
        public List<string> Images
        {
            get => _images;
            set
            {
                _images = value;
                RaisePropertyChanged(() => Images);
            }
        }

        private MvxCommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }


        public void DoLoadCommand()
        {
            Task.Run(() => { DoLoad(); });
        }

        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = true
            });

            try
            {
                // Contents is set even when the service returns a null list. Images is replaced
                // only for a non-null list, so an earlier Images value stays after a null
                // response.
                List<ContentDto> contents = (await RefitClient.GetWhaptsappContent()).Contents;

                Contents = contents;

                if (contents != null)
                {
                    // Keeps only entries of type Image and takes ContentAr or ContentEn from each
                    // according to IsArabic, in the order the service returned them.
                    Images = contents.Where(x => x.Type == ContentType.Image).Select(x => IsArabic ? x.ContentAr : x.ContentEn).ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null response object, goes to the shared handler with
                // the connection-error message key.
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }

            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = false
            });
        }




    }
}
