/*
 * Prepares a content page from navigation parameters and opens tapped images full screen.
 * PrepareImpl stores the parent and heading, and builds the image list only for the "Suites"
 * parent. Image-click messages set ImageUrl and then call DoFullScreenCommand.
 */
using teltaRo.Core.CommonBusiness.Contract.Dto;
using System.Collections.Generic;
using System.Linq;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Plugin.Messenger;


namespace teltaRo.Core.ViewModels.PatientsAndVisitors
{
  public class PatientAndVisitorsContentsViewModel : BaseViewModel<Dictionary<string, object>, object>
  {
    private string _parent;
    private HeadingDto _currentHeading;
    private List<string> _images;

    /// <summary>
    /// MvvmCross messenger subscriptions are held weakly by default, so this token must be kept for
    /// the handler to stay alive.
    /// </summary>
    public MvxSubscriptionToken _imageClickToken;

    public override void Dispose()
    {
      _imageClickToken.Dispose();
    }
    public PatientAndVisitorsContentsViewModel()
    {
      _imageClickToken = Messenger.Subscribe<ImageClickedMessage>(message =>
      {
        if (string.IsNullOrEmpty(message.ImageUrl))
          return;

        // ImageUrl is set before DoFullScreenCommand runs, so the command gets the clicked image.
        ImageUrl = message.ImageUrl;
        DoFullScreenCommand();
      });
    }

    protected override void PrepareImpl(Dictionary<string, object> parameters)
    {
      if (parameters != null)
      {
        // Parent is read before the heading because the image filter below depends on it. A value
        // of another type makes the cast throw.
        if (parameters.TryGetValue("parent", out object ParentObj))
        {
          Parent = (string)ParentObj;
        }
        if (parameters.TryGetValue("SelectedPatientHeading", out object CurrentHeadingObj))
        {
          CurrentHeading = (HeadingDto)CurrentHeadingObj;
          if (CurrentHeading != null && !string.IsNullOrEmpty(Parent) && Parent == "Suites")
          {
            // For contents [Text, Image A, Image B], this yields the Arabic or English string for
            // A and B. Otherwise Images keeps its earlier value.
            Images = CurrentHeading.Contents.Where(x => x.Type == ContentType.Image).Select(x => IsArabic ? x.ContentAr : x.ContentEn).ToList();
          }
        }
      }
    }

    public string Parent
    {
      get => _parent;
      set
      {
        _parent = value;
        RaisePropertyChanged(() => Parent);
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

    public List<string> Images
    {
      get => _images;
      set
      {
        _images = value;
        RaisePropertyChanged(() => Images);
      }
    }

  }

}
