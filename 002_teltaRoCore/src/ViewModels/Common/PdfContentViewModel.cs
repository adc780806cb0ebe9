/*
 * Shows a PDF by turning navigation parameters into a URL, title and file name, then caching the
 * downloaded file under a PDFView folder in the documents directory. LoadCommand downloads only
 * when that cached file is absent, then opens it as PdfStream for the view. DownloadCommand shares
 * the same cached path, so it expects a load to have written the file. Dispose closes the stream
 * that the load opened.
 */
using MvvmCross.Commands;
using teltaRo.Core.Messages;
using teltaRo.Core.Core.ExceptionHandling;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Input;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.Common
{
    public class PdfContentViewModel : BaseViewModel<Dictionary<string, object>>
    {
        public PdfContentViewModel()
        {
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves its property unchanged; AllowDownload
        /// must arrive as a boxed bool for the cast to succeed.
        /// </summary>
        protected override void PrepareImpl(Dictionary<string, object> parameters)
        {
            if (parameters != null)
            {
                if (parameters.TryGetValue("ContentUrl", out object url))
                {
                    ContentUrl = url.ToString();
                }

                if (parameters.TryGetValue("Title", out object title))
                {
                    Title = title.ToString();
                }


                if (parameters.TryGetValue("FileName", out object fileName))
                {
                    FileName = fileName.ToString();
                }

                if (parameters.TryGetValue("AllowDownload", out object allowDownload))
                {
                    if(allowDownload != null)
                    {
                        AllowDownload = (bool)allowDownload;
                    }
                }
            }
        }

        private string FileName { get; set; }
        public bool AllowDownload { get; set; }

        string _contentUrl;
        public string ContentUrl
        {
            get => _contentUrl;
            set { _contentUrl = value; RaisePropertyChanged(() => ContentUrl); }
        }

        bool _isBookmarked;
        public bool IsBookmarked
        {
            get => _isBookmarked;
            set { _isBookmarked = value; RaisePropertyChanged(() => IsBookmarked); }
        }


        FileStream _pdfStream;
        public FileStream PdfStream
        {
            get => _pdfStream;
            set { _pdfStream = value; RaisePropertyChanged(() => PdfStream); }
        }
        MvxCommand _loadCommand;
        public ICommand LoadCommand =>
            _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);

        /// <summary>
        /// Publishes an active background-activity message first and an inactive one after the
        /// try/catch, so the indicator is cleared after both success and failure.
        /// </summary>
        public async void DoLoadCommand()
        {
            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = true
            });

            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PDFView";
                // A cached file with this name is reused without checking ContentUrl again, so two
                // documents with the same FileName share one file.
                string localPath = Path.Combine(path, FileName);

                if (!(File.Exists(localPath)))
                {
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    // The scheme and host come from TELTARO_API_URL when that variable is set, and
                    // from ContentUrl otherwise; the path and query always come from ContentUrl.
                    // For example, if the variable names another server, the same report path and
                    // query are fetched from that server.
                    var uri = new Uri(new Uri(Environment.GetEnvironmentVariable("TELTARO_API_URL") ?? ContentUrl), new Uri(ContentUrl).PathAndQuery);
                    using var webClient = new WebClient();
                    var pdfBytes = await webClient.DownloadDataTaskAsync(uri);

                    // FileMode.Create truncates any partial file of the same name before the
                    // downloaded bytes are written.
                    using var pdfFile = new FileStream(localPath, FileMode.Create);
                    for (int i = 0; i < pdfBytes.Length; i++)
                    {
                        pdfFile.WriteByte(pdfBytes[i]);
                    }
                    pdfFile.Seek(0, SeekOrigin.Begin);
                }

                // The stream stays open after this method returns, for the view to read, and is
                // released only in Dispose.
                PdfStream = new FileStream(localPath, FileMode.Open);

            }
            catch (Exception e)
            {
                await Prompt.AlertAsync(TextSource.GetText("msgReportNotFound"), "", "OK");
                ExceptionHandler.HandleException(e, "msgReportNotFound", true);
                await NavigationService.Close(this);

            }
            Messenger.Publish(new BackgroundActivityMessage(this)
            {
                IsActive = false
            });
        }


        MvxCommand _downloadCommand;
        public ICommand DownloadCommand =>
            _downloadCommand = _downloadCommand ?? new MvxCommand(DoDownloadCommand);

        /// <summary>
        /// Builds the path the same way the load does, so the shared file is the cached copy.
        /// </summary>
        private async void DoDownloadCommand()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/PDFView";
            string localPath = Path.Combine(path, FileName);

            await Share.RequestAsync(new ShareFileRequest
            {
                Title = "Export",
                File = new ShareFile(localPath)
            });
        }

        public override void Dispose()
        {
            PdfStream?.Close();
            PdfStream?.Dispose();
            base.Dispose();
        }
    }
}
