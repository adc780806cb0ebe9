/*
 * Loads the event list from the server and opens the image details of a chosen event. LoadCommand
 * starts DoLoad on a thread-pool task; DoLoad publishes a BackgroundActivityMessage with IsActive
 * true, awaits RefitClient.GetEvents, assigns Events, and then publishes IsActive false. Choosing
 * an event puts its ImageUrlList into Session under ImagesListKey and navigates to
 * EventDetailsViewModel, whose Init reads the same key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Commands;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.Home.Contract.Dto;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;

namespace teltaRo.Core.ViewModels.Media
{
    public class EventsViewModel : BaseViewModel
    {
        private List<EventDto> _events;
        private MvxCommand<EventDto> _eventDetails;
        private MvxCommand _loadCommand;


        public EventsViewModel()
        {
           
        }


        public List<EventDto> Events
        {
            get => _events;
            set
            {
                _events = value;
                RaisePropertyChanged(() => Events);
            }
        }

        public ICommand Eventdetails
        {
            get
            {
                _eventDetails = _eventDetails ?? new MvxCommand<EventDto>(DoEventDetails);
                return _eventDetails;
            }
        }

        /// <summary>
        /// The Session entry is added before Navigate because EventDetailsViewModel reads it in
        /// Init. A null event throws NullReferenceException when ImageUrlList is read.
        /// </summary>
        private void DoEventDetails(EventDto e)
        {
            Session.Add(ImagesListKey, e.ImageUrlList);
            NavigationService.Navigate<EventDetailsViewModel>();
        }

        public ICommand LoadCommand
        {
            get
            {
                _loadCommand = _loadCommand ?? new MvxCommand(DoLoadCommand);
                return _loadCommand;
            }
        }

        /// <summary>
        /// Task.Run returns at once; the command does not wait for the load, and DoLoad as async
        /// void gives it nothing to await.
        /// </summary>
        public void DoLoadCommand()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                DoLoad();
            });
        }

        /// <summary>
        /// A failed request, or a null response whose Events is read, lands in the catch. Events
        /// then keeps its previous value, and the IsActive false message still follows because it
        /// comes after the try/catch.
        /// </summary>
        public async void DoLoad()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                Events = (await RefitClient.GetEvents()).Events;
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex, "msgConnectionError");
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }
    }
}
