/*
 * Backs a booking form for a PCR test: it holds the appointment date and slot, the personal
 * details, four picker selections and up to four attached files, and raises a change notification
 * for most values it holds. Each label picked from the localized lists is turned into an enum by
 * its property setter, and those enums, not the labels, are what Submit sends. UpdateSlots must
 * fill AppointmentSlots and AppointmentTime before Submit can pass IsValid, because no slot is
 * chosen until then. A successful booking hands the returned payment URL and booking number to
 * PCRTestPaymentViewModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using teltaRo.Core.Common;
using teltaRo.Core.Common.Core;
using teltaRo.Core.CommonBusiness.Contract.Dto;
using teltaRo.Core.Core;
using teltaRo.Core.Core.ExceptionHandling;
using teltaRo.Core.FilePicker;
using teltaRo.Core.Messages;
using teltaRo.Core.ViewModels.Common;
using MvvmCross.Commands;
using Xamarin.Essentials;

namespace teltaRo.Core.ViewModels.PCR
{
  public class PCRTestViewModel : BaseViewModel
  {
    private DateTime _appointmentDate;
    private TimeDto _appointmentTime;
    private List<TimeDto> _appointmentSlots;
    private string _name;
    private DateTime _dob;
    private string _civilIdNumber;
    private string _address;
    private string _mobileNumber;
    private string _gender;
    private string _purpose;
    private PcrPurposeType _purposeEnum;
    /// <summary>
    /// The picker lists are built once, at field initialisation, using IsArabic as it is at that
    /// moment. The Gender and Purpose setters accept the label in either language, so either form
    /// maps to the same enum value.
    /// </summary>
    private List<string> _genderList = new List<string> { IsArabic ? "الذكر" : "Male", IsArabic ? "أنثى" : "Female", IsArabic ? "آخر" : "Other" };
    private List<string> _purposeList = new List<string> { IsArabic ? "منتظم" : "Regular", IsArabic ? "السفر" : "Travel" };
    private List<string> _paymentTypeList = new List<string> { IsArabic ? "KNet" : "KNet", IsArabic ? "بطاقة ائتمان" : "Credit card" };
    private PcrDocumentType _pcrDocumentType;
    /// <summary>
    /// This default is overwritten in the constructor, because setting PaymentType to the first
    /// list entry matches the first branch of the PaymentType setter.
    /// </summary>
    public PcrPaymentType PaymentTypeEnum { get; set; } = PcrPaymentType.KNet;
    private string _paymentType;
    private byte[] _bytes;
    private string _fileName;
    private string _extension;
    /// <summary>
    /// Photo and Document belong to the slot chosen when a command's bool argument is true.
    /// CivilIdPhoto and CivilIdDocument belong to the slot chosen when it is false.
    /// </summary>
    private FileDto _photo;
    private FileDto _document;
    private FileDto _civilIdPhoto;
    private FileDto _civilIdDocument;
    private MvxCommand<bool> _pickPhotoCommand;
    private MvxCommand<bool> _takePhotoCommand;
    private MvxCommand<bool> _uploadDocumentCommand;
    private MvxCommand<bool> _deleteFileCommand;
    private string _testType;
    private PcrTestType _testTypeEnum;
    private List<string> _testTypeList = new List<string> { IsArabic ? "محرك PCR من خلال" : "PCR Drive Thru", IsArabic ? "PCR" : "PCR" };
    private MvxCommand _updateSlotsCommand;
    private MvxCommand _submitCommand;

    /// <summary>
    /// Field initialisers run before this body, so the lists already exist when First() is called.
    /// Each string setter then derives its enum: Gender yields Male, Purpose yields Regular and
    /// TestType yields PcrPassThrough. AppointmentSlots and AppointmentTime stay null until
    /// UpdateSlots runs.
    /// </summary>
    public PCRTestViewModel()
    {
      AppointmentDate = DateTime.Now.ToLocalUnSpecified();
      DOB = DateTime.Now.ToLocalUnSpecified();
      Gender = GenderList.First();
      Purpose = PurposeList.First();
      PaymentType = PaymentTypeList.First();
      TestType = TestTypeList.First();
    }

    /// <summary>
    /// The service is resolved again on every access instead of being stored in a field.
    /// </summary>
    private IFilePickerService FilePicker => Resolver.CurrentResolver.Resolve<IFilePickerService>();

    public DateTime AppointmentDate
    {
      get => _appointmentDate;
      set
      {
        _appointmentDate = value;
        RaisePropertyChanged(() => AppointmentDate);
      }
    }

    public TimeDto AppointmentTime
    {
      get => _appointmentTime;
      set
      {
        _appointmentTime = value;
        RaisePropertyChanged(() => AppointmentTime);
      }
    }

    public List<TimeDto> AppointmentSlots
    {
      get => _appointmentSlots;
      set
      {
        _appointmentSlots = value;
        RaisePropertyChanged(() => AppointmentSlots);
      }
    }

    public string Name
    {
      get => _name;
      set
      {
        _name = value;
        RaisePropertyChanged(() => Name);
      }
    }

    public DateTime DOB
    {
      get => _dob;
      set
      {
        _dob = value;
        RaisePropertyChanged(() => DOB);
      }
    }

    public string CivilIdNumber
    {
      get => _civilIdNumber;
      set
      {
        _civilIdNumber = value;
        RaisePropertyChanged(() => CivilIdNumber);
      }
    }

    public string Address
    {
      get => _address;
      set
      {
        _address = value;
        RaisePropertyChanged(() => Address);
      }
    }

    public string MobileNumber
    {
      get => _mobileNumber;
      set
      {
        _mobileNumber = value;
        RaisePropertyChanged(() => MobileNumber);
      }
    }

    public string Gender
    {
      get => _gender;
      set
      {
        _gender = value;
        RaisePropertyChanged(() => Gender);

        // A label that matches no branch leaves GenderEnum at its previous value. GenderEnum is an
        // auto-property, so it raises no change notification of its own.
        if (Gender == "الذكر" || Gender == "Male")
        {
          GenderEnum = PcrGenderType.Male;
        }
        else if (Gender == "أنثى" || Gender == "Female")
        {
          GenderEnum = PcrGenderType.Female;
        }
        else if (Gender == "آخر" || Gender == "Other")
        {
          GenderEnum = PcrGenderType.Other;
        }
      }
    }

    public PcrGenderType GenderEnum { get; set; }

    public List<string> GenderList
    {
      get => _genderList;
      set
      {
        _genderList = value;
        RaisePropertyChanged(() => GenderList);
      }
    }

    public string Purpose
    {
      get => _purpose;
      set
      {
        _purpose = value;
        RaisePropertyChanged(() => Purpose);

        // As with Gender, an unrecognised label leaves PurposeEnum unchanged. A matched label
        // raises PurposeEnum's notification through its setter.
        if (Purpose == "منتظم" || Purpose == "Regular")
        {
          PurposeEnum = PcrPurposeType.Regular;
        }
        else if (Purpose == "السفر" || Purpose == "Travel")
        {
          PurposeEnum = PcrPurposeType.Travel;
        }
      }
    }

    public PcrPurposeType PurposeEnum
    {
      get => _purposeEnum;
      set
      {
        _purposeEnum = value;
        RaisePropertyChanged(() => PurposeEnum);
      }
    }

    public List<string> PurposeList
    {
      get => _purposeList;
      set
      {
        _purposeList = value;
        RaisePropertyChanged(() => PurposeList);
      }
    }

    public PcrDocumentType PcrDocumentType
    {
      get => _pcrDocumentType;
      set
      {
        _pcrDocumentType = value;
        RaisePropertyChanged(() => PcrDocumentType);
      }
    }

    public List<string> PaymentTypeList
    {
      get => _paymentTypeList;
      set
      {
        _paymentTypeList = value;
        RaisePropertyChanged(() => PaymentTypeList);
      }
    }

    public string PaymentType
    {
      get => _paymentType;
      set
      {
        _paymentType = value;
        RaisePropertyChanged(() => PaymentType);

        // The first payment label is the same text in both languages, so one comparison covers
        // both.
        if (PaymentType == "KNet")
        {
          PaymentTypeEnum = PcrPaymentType.KNet;
        }
        else if (PaymentType == "بطاقة ائتمان" || PaymentType == "Credit card")
        {
          PaymentTypeEnum = PcrPaymentType.CreditCard;
        }
      }
    }

    public byte[] Bytes
    {
      get => _bytes;
      set
      {
        _bytes = value;
        RaisePropertyChanged(() => Bytes);
      }
    }
    public string FileName
    {
      get => _fileName;
      set
      {
        _fileName = value;
        RaisePropertyChanged(() => FileName);
      }
    }

    public string Extension
    {
      get => _extension;
      set
      {
        _extension = value;
        RaisePropertyChanged(() => Extension);
      }
    }

    public FileDto Photo
    {
      get => _photo;
      set
      {
        _photo = value;
        RaisePropertyChanged(() => Photo);
      }
    }

    public FileDto Document
    {
      get => _document;
      set
      {
        _document = value;
        RaisePropertyChanged(() => Document);
      }
    }

    public FileDto CivilIdPhoto
    {
      get => _civilIdPhoto;
      set
      {
        _civilIdPhoto = value;
        RaisePropertyChanged(() => CivilIdPhoto);
      }
    }

    public FileDto CivilIdDocument
    {
      get => _civilIdDocument;
      set
      {
        _civilIdDocument = value;
        RaisePropertyChanged(() => CivilIdDocument);
      }
    }

    public ICommand PickPhotoCommand
    {
      get
      {
        // The command is created on the first get and reused afterwards. The view's bool parameter
        // passes straight through to PickPhoto to pick the slot.
        _pickPhotoCommand = _pickPhotoCommand ?? new MvxCommand<bool>(PickPhoto);
        return _pickPhotoCommand;
      }
    }

    /// <summary>
    /// The Photos permission is requested first; if it is denied, the user sees an alert and
    /// nothing changes. A null pick result is treated as a cancel and returns silently. Otherwise
    /// the new FileDto replaces whatever file was in the chosen slot.
    /// </summary>
    public async void PickPhoto(bool isPassport)
    {
      if (!await PermissionHelper.RequestPermission<Permissions.Photos>(true))
      {
        await Prompt.AlertAsync(IsArabic
          ? "يرجى السماح بإذن التخزين لتحديد الصورة."
          : "Please allow access to select photo.", "", "OK");
        return;
      }
      var pickResult = await FilePicker.PickImage();
      if (pickResult == null)
      {
        return;
      }

      // The stored name is a 14-digit local timestamp from "yyyyMMddHHmmss" with
      // pickResult.Extension appended directly, with no separator added. Two picks made within the
      // same second get the same name.
      var file = new FileDto
      {
        Bytes = pickResult.Bytes,
        Extension = pickResult.Extension,
        FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + pickResult.Extension
      };
      if (isPassport)
      {
        Photo = file;
      }
      else
      {
        CivilIdPhoto = file;
      }
    }

    public ICommand TakePhotoCommand
    {
      get
      {
        _takePhotoCommand = _takePhotoCommand ?? new MvxCommand<bool>(TakePhoto);
        return _takePhotoCommand;
      }
    }

    /// <summary>
    /// Camera and then StorageWrite permissions must both be granted, in that order. A denial of
    /// either shows its own alert and stops before the camera opens.
    /// </summary>
    public async void TakePhoto(bool isPassport)
    {
      if (!await PermissionHelper.RequestPermission<Permissions.Camera>(true))
      {
        await Prompt.AlertAsync(IsArabic
          ? "الرجاء السماح للكاميرا إذن لالتقاط صورة"
          : "Please allow camera permission to take a photo.", "", "OK");
        return;
      }
      if (!await PermissionHelper.RequestPermission<Permissions.StorageWrite>(true))
      {
        await Prompt.AlertAsync(IsArabic
          ? "يرجى السماح بإذن التخزين لحفظ الصورة."
          : "Please allow storage permission to save the photo.", "", "OK");
        return;
      }
      var pickResult = await FilePicker.TakeImage(false, 1920);
      if (pickResult == null)
      {
        return;
      }

      // Built the same way as in PickPhoto, so a taken photo and a picked photo replace each other
      // in the same slot.
      var file = new FileDto
      {
        Bytes = pickResult.Bytes,
        Extension = pickResult.Extension,
        FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + pickResult.Extension
      };
      if (isPassport)
      {
        Photo = file;
      }
      else
      {
        CivilIdPhoto = file;
      }
    }

    public ICommand UploadDocumentCommand
    {
      get
      {
        _uploadDocumentCommand = _uploadDocumentCommand ?? new MvxCommand<bool>(UploadDocument);
        return _uploadDocumentCommand;
      }
    }

    /// <summary>
    /// Only StorageWrite is requested here, not Photos. A null result from PickFile is treated as a
    /// cancel.
    /// </summary>
    public async void UploadDocument(bool isPassport)
    {
      if (!await PermissionHelper.RequestPermission<Permissions.StorageWrite>(true))
      {
        await Prompt.AlertAsync(IsArabic
          ? "الرجاء السماح بالوصول التخزين لتحديد وثيقة."
          : "Please allow storage access to select a document.", "", "OK");
        return;
      }


      var pickResult = await FilePicker.PickFile();
      if (pickResult == null)
      {
        return;
      }

      // Unlike the photo paths, this keeps the picked file's own name in OriginalFileName, while
      // FileName gets the timestamped form.
      var file = new FileDto
      {
        Bytes = pickResult.Bytes,
        Extension = pickResult.Extension,
        FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + pickResult.Extension,
        OriginalFileName = pickResult.FileName
      };
      if (isPassport)
      {
        Document = file;
      }
      else
      {
        CivilIdDocument = file;
      }
    }

    public ICommand DeleteFileCommand
    {
      get
      {
        _deleteFileCommand = _deleteFileCommand ?? new MvxCommand<bool>(DeleteFile);
        return _deleteFileCommand;
      }
    }

    /// <summary>
    /// A single call clears both the photo and the document of the chosen slot, whichever of them
    /// was attached.
    /// </summary>
    public void DeleteFile(bool isPassport)
    {
      if (isPassport)
      {
        Document = null;
        Photo = null;
      }
      else
      {
        CivilIdDocument = null;
        CivilIdPhoto = null;
      }
    }

    public string TestType
    {
      get => _testType;
      set
      {
        _testType = value;
        RaisePropertyChanged(() => TestType);


        // Unlike Gender and Purpose, this compares only against the label for the current
        // language. The second label is "PCR" in both languages.
        if (TestType == (IsArabic ? "محرك PCR من خلال" : "PCR Drive Thru"))
        {
          TestTypeEnum = PcrTestType.PcrPassThrough;
        }
        else if (TestType == (IsArabic ? "PCR" : "PCR"))
        {
          TestTypeEnum = PcrTestType.Pcr;
        }
      }
    }

    public PcrTestType TestTypeEnum
    {
      get => _testTypeEnum;
      set
      {
        _testTypeEnum = value;
        RaisePropertyChanged(() => TestTypeEnum);
      }
    }

    public List<string> TestTypeList
    {
      get => _testTypeList;
      set
      {
        _testTypeList = value;
        RaisePropertyChanged(() => TestTypeList);
      }
    }


    public ICommand UpdateSlotsCommand
    {
      get
      {
        _updateSlotsCommand = _updateSlotsCommand ?? new MvxCommand(UpdateSlots);
        return _updateSlotsCommand;
      }
    }

    /// <summary>
    /// A busy message is published before the request and a matching IsActive = false after the
    /// try/catch, so the indicator is cleared after success, a rejected response and an exception
    /// alike.
    /// </summary>
    public async void UpdateSlots()
    {
      Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
      try
      {
        var result = await RefitClient.GetPcrTestTimeSlots(new PcrTestSearchDto { Date = AppointmentDate.ToLocalUnSpecified() });

        if (result.IsValid)
        {
          // When slots come back, the first one is preselected, so Submit can go ahead without the
          // user opening the slot picker.
          if (result.Data != null && result.Data.Count > 0)
          {
            AppointmentSlots = result.Data;
            AppointmentTime = AppointmentSlots.First();
          }
          else
          {
            // An empty list and a null AppointmentTime make IsValid fail at its first check, which
            // stops a booking for a date that has no slots.
            AppointmentSlots = new List<TimeDto>();
            AppointmentTime = null;
            var message = !IsArabic ? "There are no slots available for the selected date. Please select another date." : "لا توجد مواعيد متاحة للتاريخ المحدد، الرجاء تحديد تاريخ آخر";
            await Prompt.AlertAsync(message, "", "OK");
          }
        }
        else
        {
          // A response marked invalid clears the slots in the same way as an empty result, but
          // shows a generic retry message.
          AppointmentSlots = new List<TimeDto>();
          AppointmentTime = null;
          await Prompt.AlertAsync(!IsArabic
            ? "Oops, something went wrong. Please try again."
            : "شيء ما حدث بشكل خاطئ. حاول مرة أخرى.", "", "OK");
        }
      }
      catch (Exception ex)
      {
        // After an exception, the existing slots and time are left as they were, and only the
        // shared handler reports the error.
        ExceptionHandler.HandleException(ex, "msgConnectionError", false);
      }
      Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
    }

    public ICommand SubmitCommand
    {
      get
      {
        _submitCommand = _submitCommand ?? new MvxCommand(Submit);
        return _submitCommand;
      }
    }

    /// <summary>
    /// Validation runs before the busy indicator is shown, so an invalid form publishes only
    /// IsValid's error message.
    /// </summary>
    public async void Submit()
    {
      if (!IsValid()) return;
      Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
      try
      {
        // Date is taken from the chosen slot's own Date, not from AppointmentDate, so the slot's
        // value decides the booked time. The files are passed as they are, and any of them may be
        // null.
        var input = new PcrTestDto
        {
          User = CurrentUser,
          Name = Name,
          CivilIdNumber = CivilIdNumber,
          Address = Address,
          MobileNumber = MobileNumber,
          Date = AppointmentTime.Date.ToLocalUnSpecified(),
          BirthDate = DOB.ToLocalUnSpecified(),
          Gender = GenderEnum,
          PurposeType = PurposeEnum,
          PaymentType = PaymentTypeEnum,
          TestType = TestTypeEnum,
          Photo = Photo,
          Document = Document,
          CivilIdPhoto = CivilIdPhoto,
          CivilIdDocument = CivilIdDocument
        };
        var result = await RefitClient.CreatePcrTestBooking(input);

        if (result.IsValid)
        {
          // The payment view model receives the server's url and booking_no under the keys "url"
          // and "code".
          await NavigationService.Navigate<ViewModels.PCR.PCRTestPaymentViewModel, Dictionary<string, object>>(new Dictionary<string, object>()
          {
            {"url", result.url},
            {"code", result.booking_no}
          });
        }
        else if (result.IsExisting)
        {
          // IsExisting is checked only when IsValid is false; it means the slot was taken, so the
          // user is told and the slot list is reloaded.
          var message = !IsArabic ? "This slot has already been booked. Please select a different time slot and try again." : "تم حجز هذه الفتحة بالفعل. الرجاء تحديد فترة زمنية مختلفة وحاول مرة أخرى";
          await Prompt.AlertAsync(message, "", "OK");
          // This is not awaited, so the refresh publishes its own busy on and off messages
          // independently of the busy-off message Submit publishes below.
          UpdateSlots();
        }
        else
        {
          await Prompt.AlertAsync(!IsArabic
            ? "Oops, something went wrong. Please try again."
            : "شيء ما حدث بشكل خاطئ. حاول مرة أخرى.", "", "OK");
        }
      }
      catch (Exception ex)
      {
        ExceptionHandler.HandleException(ex, "msgConnectionError", false);
      }

      Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
    }

    /// <summary>
    /// The checks run in a fixed order and only the first failure is reported, as an Error
    /// BackgroundActivityMessage. Gender, DOB, purpose and the attached files are not checked here.
    /// </summary>
    private bool IsValid()
    {
      if (AppointmentTime == null)
      {
        var message = !IsArabic ? "Please select TIME." : "الرجاء تحديد الوقت.";
        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });
        return false;
      }
      if (string.IsNullOrEmpty(Name))
      {
        var message = !IsArabic ? "Please enter your NAME (AS PER CIVIL ID)." : "من فضلك أدخل إسمك.";
        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });
        return false;
      }
      if (string.IsNullOrEmpty(CivilIdNumber))
      {
        var message = !IsArabic ? "Please enter your CIVIL ID NUMBER." : "الرجاء إدخال رقم الهوية المدنية الخاصة بك.";
        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });
        return false;
      }
      if (string.IsNullOrEmpty(MobileNumber))
      {
        var message = !IsArabic ? "Please enter your MOBILE NO." : "الرجاء إدخال رقم هاتفك المحمول.";
        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });
        return false;
      }
      if (string.IsNullOrEmpty(Address))
      {
        var message = !IsArabic ? "Please enter your ACTUAL ADDRESS." : "الرجاء إدخال عنوانك الفعلي.";
        Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true, MessageType = MessageType.Error, Message = message });
        return false;
      }
      return true;
    }
    /// <summary>
    /// Wraps the bytes of the Photo slot only in a MemoryStream and returns an already-completed
    /// task. The cancellation token is not used.
    /// </summary>
    public Task<Stream> GetStreamFromImageByte(CancellationToken ct)
    {
      var imageData = Photo.Bytes;
      var taskCompletionSource = new TaskCompletionSource<Stream>();
      taskCompletionSource.TrySetResult(new MemoryStream(imageData));

      return taskCompletionSource.Task;
    }
  }
}
