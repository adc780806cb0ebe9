/*
 * Implements the REST interface as a thin proxy over the Refit request builder. Each method packs
 * its arguments into an object array and asks the builder for a delegate bound to the interface
 * method with the same name and parameter types. It then invokes that delegate with the shared
 * HttpClient and casts the untyped result back to the declared task type. The only state is the
 * HttpClient and the request builder handed to the constructor; every call reads both, and neither
 * changes after construction. The HTTP verb, route and body handling come from the interface's
 * Refit attributes, so each method's name string and Type array must keep matching its interface
 * declaration.
 */
#pragma warning disable
namespace Refit.Implementation
{
    using global::System;
    using global::System.IO;
    using global::System.Net;
    using global::System.Net.Http;
    using global::System.Net.Http.Headers;
    using global::System.Reflection;
    using global::System.Text;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    
    using global::Refit;
    
    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::teltaRo.CoreRefitInternalGenerated.Preserve]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    internal static class Generated
    {
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::teltaRo.CoreRefitInternalGenerated.Preserve]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        private class teltaRoCoreISolvizoApi : global::teltaRo.Core.ISolvizoApi
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            /// <summary>
            /// Supplies one request delegate per call. The delegates it returns are not stored
            /// anywhere in this class, so every method asks the builder again, passing the method
            /// name and the parameter types as the lookup key.
            /// </summary>
            readonly global::Refit.IRequestBuilder requestBuilder;
        
            /// <inheritdoc />
            public teltaRoCoreISolvizoApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                // Stored without a null check. Every request delegate later receives this same
                // instance, so its base address, default headers and timeout apply to all calls
                // made through this object.
                Client = client;
                // Kept for the lifetime of the object. The methods call
                // BuildRestResultFuncForMethod on it when they run, not in the constructor, so a
                // faulty name or type list only shows up when that method is first called.
                this.requestBuilder = requestBuilder;
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto> GetAboutUsData()
            {
                
                
                // No parameters, so the argument array is empty. It is matched slot by slot
                // against the Type array in the call below, which is also empty.
                var arguments = new object[] {  };
                
                // The builder finds the interface method by the name string plus its parameter
                // types, so renaming the interface method without changing this string breaks the
                // lookup. The returned delegate takes Client and the arguments and yields an
                // object, which is cast to the declared task type.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetAboutUsData", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto> GetHealthInformationContent()
            {
                
                
                // A fresh empty array is made on each call, so concurrent calls share nothing
                // except Client and the request builder.
                var arguments = new object[] {  };
                
                // Same shape as the other parameterless reads: the name string plus an empty Type
                // array select the interface method, and the result is cast to a task of
                // ContentSearchResultDto, the type GetAboutUsData also returns.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetHealthInformationContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto> GetAchievementsContent()
            {
                
                
                var arguments = new object[] {  };
                
                // The cast is a runtime reference cast. If the object the delegate yields is not a
                // Task of ContentSearchResultDto, it throws InvalidCastException at this line
                // rather than inside the task the caller awaits.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetAchievementsContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientAndVisitorsResultDto> GetPatientAndVisitorsContent()
            {
                
                
                var arguments = new object[] {  };
                
                // Returns a task of PatientAndVisitorsResultDto. The delegate is rebuilt on every
                // call from the name and the empty parameter list, so two calls in a row ask the
                // builder twice.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientAndVisitorsResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPatientAndVisitorsContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PhysicianSearchResultDto> GetPhysiciansList()
            {
                
                
                var arguments = new object[] {  };
                
                // Parameterless lookup for GetPhysiciansList. Because the Type array is empty,
                // only an interface member with that name and no parameters can match.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PhysicianSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPhysiciansList", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientRecordSearchResultDto> GetPatientRecords(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                // The single slot holds the caller's user object exactly as passed, null included.
                // Whether it goes into the body, query or route is set by the attributes on the
                // interface method, not here.
                var arguments = new object[] { user };
                
                // Lookup example: the name GetPatientRecords with the Type array { UserDto }
                // matches GetPatientRecords(UserDto), and the delegate reads arguments[0] as that
                // parameter. Adding a parameter to the interface method needs a matching entry in
                // both arrays, in the same order.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientRecordSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPatientRecords", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.DepartmentSearchResultDto> GetDepartmentsList()
            {
                
                
                var arguments = new object[] {  };
                
                // Builds the GetDepartmentsList request with no arguments. The returned task
                // completes when the delegate's HTTP exchange through Client finishes and the
                // response has been read as a DepartmentSearchResultDto.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.DepartmentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDepartmentsList", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.EventSearchResultDto> GetEvents()
            {
                
                
                var arguments = new object[] {  };
                
                // Same path as the other list reads: empty arguments, lookup by name, call with
                // Client, then cast to a task of EventSearchResultDto.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.EventSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetEvents", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ArticleSearchResultDto> GetArticles()
            {
                
                
                var arguments = new object[] {  };
                
                // Returns a task of ArticleSearchResultDto. No result is kept between calls, so
                // each call invokes a new delegate and issues a new request.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ArticleSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetArticles", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PictureGallerySearchResultDto> GetPictureGalleries()
            {
                
                
                var arguments = new object[] {  };
                
                // Parameterless. The cast target PictureGallerySearchResultDto must be exactly the
                // interface method's task result type, or the cast fails.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PictureGallerySearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPictureGalleries", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.HeadingDto> GetSolvizoClinicsData()
            {
                
                
                var arguments = new object[] {  };
                
                // Casts to a task of HeadingDto rather than one of the search result types, so the
                // response is read as a HeadingDto.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.HeadingDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSolvizoClinicsData", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> SendAppointmentMail(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto appointment)
            {
                
                
                // Carries the appointment as the only argument. The same AppointmentDto type is
                // passed to RequestAppointment and AppointmentDetail, and each of those uses its
                // own name string.
                var arguments = new object[] { appointment };
                
                // Looked up with { AppointmentDto }. The result is the non-generic
                // ActionResultDto, unlike AppointmentDetail, which returns ActionResultDto of
                // AppointmentDto.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendAppointmentMail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentActionResultDto> RequestAppointment(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto appointment)
            {
                
                
                var arguments = new object[] { appointment };
                
                // The name RequestAppointment plus { AppointmentDto } selects the interface
                // method. Its task carries an AppointmentActionResultDto, a different result type
                // from SendAppointmentMail even though both take the same argument type.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("RequestAppointment", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto>> AppointmentDetail(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto appt)
            {
                
                
                // The parameter is named appt here, but only its position matters: arguments[0]
                // lines up with the AppointmentDto entry at index 0 of the Type array.
                var arguments = new object[] { appt };
                
                // Casts to a task of the generic ActionResultDto wrapping AppointmentDto. Task<T>
                // is a class and not variant in T, so a return type declared with any other T
                // would make this cast throw.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("AppointmentDetail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NewsSearchResultDto> GetNews()
            {
                
                
                var arguments = new object[] {  };
                
                // Parameterless read cast to a task of NewsSearchResultDto. It is separate from
                // GetNewsAndMedia, which has its own name string and a wrapped result type.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NewsSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetNews", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.BannerSearchResultDto> GetBanners()
            {
                
                
                var arguments = new object[] {  };
                
                // Parameterless read. The result is cast to a task of BannerSearchResultDto, and
                // the call carries nothing beyond what the interface route and Client supply.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.BannerSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetBanners", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NotificationSearchResultDto> GetNotifications()
            {
                
                
                var arguments = new object[] {  };
                
                // Parameterless, so no argument here identifies a user or filters the list. The
                // request holds only what the interface declaration and Client add.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NotificationSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetNotifications", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> Update(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                // Passes the user object through unchanged. Update, UpdateProfile and
                // UpdateProfileImage all take a UserDto and return UserActionResultDto, so only
                // the name string tells them apart in the lookup.
                var arguments = new object[] { user };
                
                // The lookup key is the name Update with { UserDto }. The name is a plain string
                // literal, so a mismatch with the interface member compiles without error and only
                // fails when the method runs.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("Update", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto> Login(global::teltaRo.Core.Security.Contract.Dto.LoginDto user)
            {
                
                
                // The parameter is named user but typed LoginDto. The Type array below lists
                // LoginDto, because the lookup follows the type and not the name.
                var arguments = new object[] { user };
                
                // Returns a task of LoginResultDto. SignUp and CheckUserValidity share this result
                // type but use different name strings, and SignUp also uses a different parameter
                // type.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("Login", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> ForgotPassword(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                // ForgotPassword takes a UserDto and yields the plain ActionResultDto. The lookup
                // key is the name plus { UserDto }.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ForgotPassword", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.DataObject.VersionDto>> CheckAppVersion(global::teltaRo.Core.AlneliaDeviceInfoDto device)
            {
                
                
                // The device info object is the one argument. Its type sits in a different
                // namespace from the other DTOs, and the Type array repeats that exact fully
                // qualified type.
                var arguments = new object[] { device };
                
                // The cast target nests two types: a Task of ActionResultDto of VersionDto.
                // VersionDto comes from the DataObject namespace, not Contract.Dto, and the cast
                // needs that exact type.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.DataObject.VersionDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CheckAppVersion", new Type[] { typeof(global::teltaRo.Core.AlneliaDeviceInfoDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> CreateLoginHistory(global::teltaRo.Core.Security.Contract.Dto.LoginDto login)
            {
                
                
                var arguments = new object[] { login };
                
                // CreateLoginHistory takes LoginDto, the same type as Login, CheckUserValidity and
                // GenerateOtp, so these four differ in the lookup only by their name strings.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CreateLoginHistory", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> DeleteFcmToken(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto fcmToken)
            {
                
                
                // Carries the token DTO. DeleteFcmToken and UpdateFcmToken take the same type and
                // return the same plain ActionResultDto, so swapping their two name strings would
                // still compile and would send each call to the other interface method.
                var arguments = new object[] { fcmToken };
                
                // The key is the name DeleteFcmToken with { FcmTokenDto }. The HTTP verb used for
                // this request is whatever the interface attribute declares, since nothing here
                // chooses it.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteFcmToken", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> UpdateFcmToken(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto fcmToken)
            {
                
                
                var arguments = new object[] { fcmToken };
                
                // Same argument and result types as DeleteFcmToken, so only the name string
                // UpdateFcmToken sends the call to its own interface method.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateFcmToken", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> UpdateAccount(global::teltaRo.Core.Home.Contract.Dto.AccountDto account)
            {
                
                
                // AccountDto comes from the Home contract namespace while the result type comes
                // from Security. Each array holds exactly one entry, and both sit at index 0.
                var arguments = new object[] { account };
                
                // Returns a task of the plain ActionResultDto, with no payload type.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateAccount", new Type[] { typeof(global::teltaRo.Core.Home.Contract.Dto.AccountDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto> SignUp(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                // SignUp sends a UserDto but gets back a LoginResultDto, the same result type
                // Login returns.
                var arguments = new object[] { user };
                
                // The parameter type is part of the lookup key, so the builder only selects a
                // member named SignUp whose single parameter is UserDto.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SignUp", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto> CheckUserValidity(global::teltaRo.Core.Security.Contract.Dto.LoginDto login)
            {
                
                
                var arguments = new object[] { login };
                
                // The key is the name CheckUserValidity plus { LoginDto }, and the result is cast
                // to a task of LoginResultDto.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CheckUserValidity", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Security.Contract.Dto.LoginDto>> GenerateOtp(global::teltaRo.Core.Security.Contract.Dto.LoginDto login)
            {
                
                
                // The login object is the input, and by the declared return type, LoginDto is also
                // the payload type wrapped in the result.
                var arguments = new object[] { login };
                
                // Casts to a task of ActionResultDto of LoginDto, so the response is read back as
                // the same DTO type that was sent.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Security.Contract.Dto.LoginDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GenerateOtp", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.VideoSearchResultDto> GetVideos()
            {
                
                
                var arguments = new object[] {  };
                
                // Parameterless read. The result is cast to a task of VideoSearchResultDto.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.VideoSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetVideos", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.WhatsappSearchResultDto> GetWhaptsappContent()
            {
                
                
                var arguments = new object[] {  };
                
                // The name string is the member name exactly as declared in the interface,
                // character for character. The result is cast to a task of
                // WhatsappSearchResultDto.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.WhatsappSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetWhaptsappContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestActionResultDto> CreatePcrTestBooking(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                // The test DTO is the only argument. Four methods here take a PcrTestDto
                // (CreatePcrTestBooking, CheckPcrTestBookingValidity, GetPcrTestBookingDetail and
                // SendPcrTestBookingMail), so the type alone does not distinguish them in the
                // lookup.
                var arguments = new object[] { test };
                
                // Returns a task of PcrTestActionResultDto, a result type of its own. The other
                // three PcrTestDto methods use forms of ActionResultDto.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CreatePcrTestBooking", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.TimeDto>>> GetPcrTestTimeSlots(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestSearchDto search)
            {
                
                
                // Takes a PcrTestSearchDto, not a PcrTestDto, so its Type array names the search
                // type.
                var arguments = new object[] { search };
                
                // The deepest cast here: Task of ActionResultDto of List of TimeDto. Every level
                // must equal the interface's return type, or the cast throws InvalidCastException.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.TimeDto>>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPcrTestTimeSlots", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestSearchDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> CheckPcrTestBookingValidity(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                // The name plus { PcrTestDto } selects the member, and the result is the plain
                // ActionResultDto, with no payload.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CheckPcrTestBookingValidity", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto>> GetPcrTestBookingDetail(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                // Returns the PcrTestDto type wrapped in ActionResultDto, read back from the
                // response.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPcrTestBookingDetail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> SendPcrTestBookingMail(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                // The last of the four PcrTestDto methods. It has the same argument and result
                // types as CheckPcrTestBookingValidity, so only the name string separates the two.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendPcrTestBookingMail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.HomeDto>> GetHomeData(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto search)
            {
                
                
                // The search DTO comes from the Security contract namespace, while the result
                // wraps a type from the Home namespace.
                var arguments = new object[] { search };
                
                // Casts to a task of ActionResultDto of HomeDto, matched against the interface's
                // declared return type.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.HomeDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetHomeData", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> UpdateProfile(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                // UpdateProfile takes { UserDto } and returns UserActionResultDto, the same
                // signature shape as Update and UpdateProfileImage.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateProfile", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> UpdateProfileImage(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                // Whatever image data the user object holds travels inside it. This method adds
                // nothing to the object and reads none of its fields.
                var arguments = new object[] { user };
                
                // The key is the name UpdateProfileImage with { UserDto }, and the result is a
                // task of UserActionResultDto.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateProfileImage", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.BookingDto>>> GetUpcomingAppointments(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto user)
            {
                
                
                // Named user but typed UserSearchDto. The Type array below follows the type, not
                // the name.
                var arguments = new object[] { user };
                
                // Casts to a task of ActionResultDto of List of BookingDto.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.BookingDto>>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetUpcomingAppointments", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> UpdatePassword(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto user)
            {
                
                
                var arguments = new object[] { user };
                
                // UpdatePassword takes a UserSearchDto rather than a UserDto. Changing either the
                // interface parameter type or this Type array on its own would break the match.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdatePassword", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto) }))(Client, arguments);
            }
        
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.NewsMediaSearchDto>> GetNewsAndMedia()
            {
                
                
                // Parameterless, so the array is empty even though the result is a wrapped type.
                var arguments = new object[] {  };
                
                // Casts to a task of ActionResultDto of NewsMediaSearchDto. The name
                // GetNewsAndMedia differs from GetNews, so the two map to separate interface
                // methods.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.NewsMediaSearchDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetNewsAndMedia", new Type[] {  }))(Client, arguments);
            }
        
            /// <summary>
            /// Explicit implementation of the interface member. Calls made through a variable of
            /// the interface type bind here, not to the public method of the same name, so any
            /// change to a request's name string or Type array has to be made in both copies.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetAboutUsData()
            {
                
                
                var arguments = new object[] {  };
                
                // Same lookup as the public GetAboutUsData: an empty Type array, a
                // ContentSearchResultDto task, and Client passed straight through.
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetAboutUsData", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// The interface-bound copy of GetHealthInformationContent, with the same empty arrays
            /// and the same ContentSearchResultDto task as the public version.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetHealthInformationContent()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetHealthInformationContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// The third ContentSearchResultDto read. Its lookup differs from the first two only by
            /// the name string.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetAchievementsContent()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ContentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetAchievementsContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// Reached through the interface type; yields a task of PatientAndVisitorsResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientAndVisitorsResultDto> global::teltaRo.Core.ISolvizoApi.GetPatientAndVisitorsContent()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientAndVisitorsResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPatientAndVisitorsContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// The explicit copy for GetPhysiciansList. Its argument and Type arrays are empty, so
            /// only a parameterless interface member can match.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PhysicianSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetPhysiciansList()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PhysicianSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPhysiciansList", new Type[] {  }))(Client, arguments);
            }
        
            
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientRecordSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetPatientRecords(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                // arguments[0] is the user, paired with typeof(UserDto) at index 0 of the Type
                // array, and the delegate reads arguments by that position.
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PatientRecordSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPatientRecords", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// The interface path for GetDepartmentsList. Each call builds a fresh delegate and
            /// sends its request through Client.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.DepartmentSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetDepartmentsList()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.DepartmentSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetDepartmentsList", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetEvents through the interface; the result is a task of EventSearchResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.EventSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetEvents()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.EventSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetEvents", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetArticles through the interface; the result is a task of ArticleSearchResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ArticleSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetArticles()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.ArticleSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetArticles", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetPictureGalleries through the interface. The cast to a task of
            /// PictureGallerySearchResultDto happens as soon as the delegate returns.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PictureGallerySearchResultDto> global::teltaRo.Core.ISolvizoApi.GetPictureGalleries()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PictureGallerySearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPictureGalleries", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// The interface copy of the HeadingDto read, using the same empty arrays as the public
            /// method with this name.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.HeadingDto> global::teltaRo.Core.ISolvizoApi.GetSolvizoClinicsData()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.HeadingDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetSolvizoClinicsData", new Type[] {  }))(Client, arguments);
            }
        
            
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.SendAppointmentMail(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto appointment)
            {
                
                
                // Example: a caller holding the interface and passing an appointment reaches this
                // body, where arguments becomes { appointment } and the Type array becomes {
                // AppointmentDto }.
                var arguments = new object[] { appointment };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendAppointmentMail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// RequestAppointment through the interface; the task carries an
            /// AppointmentActionResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentActionResultDto> global::teltaRo.Core.ISolvizoApi.RequestAppointment(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto appointment)
            {
                
                
                var arguments = new object[] { appointment };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("RequestAppointment", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto) }))(Client, arguments);
            }
        
            
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto>> global::teltaRo.Core.ISolvizoApi.AppointmentDetail(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto appt)
            {
                
                
                // Only one slot is used, for appt, which lines up with the single AppointmentDto
                // type below.
                var arguments = new object[] { appt };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("AppointmentDetail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.AppointmentDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetNews through the interface: a parameterless lookup with a NewsSearchResultDto
            /// result.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NewsSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetNews()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NewsSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetNews", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetBanners through the interface: a parameterless lookup with a
            /// BannerSearchResultDto result.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.BannerSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetBanners()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.BannerSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetBanners", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetNotifications through the interface: a parameterless lookup with a
            /// NotificationSearchResultDto result.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NotificationSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetNotifications()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.NotificationSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetNotifications", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// Update through the interface. It has the same key as the public version, the name
            /// Update with { UserDto }.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> global::teltaRo.Core.ISolvizoApi.Update(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("Update", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// Login through the interface. The parameter is named user but typed LoginDto, and the
            /// lookup follows the type.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto> global::teltaRo.Core.ISolvizoApi.Login(global::teltaRo.Core.Security.Contract.Dto.LoginDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("Login", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// ForgotPassword through the interface, taking a UserDto and returning the plain
            /// ActionResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.ForgotPassword(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("ForgotPassword", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// CheckAppVersion through the interface. The device info type appears once in the
            /// arguments and once in the Type array.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.DataObject.VersionDto>> global::teltaRo.Core.ISolvizoApi.CheckAppVersion(global::teltaRo.Core.AlneliaDeviceInfoDto device)
            {
                
                
                var arguments = new object[] { device };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.DataObject.VersionDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CheckAppVersion", new Type[] { typeof(global::teltaRo.Core.AlneliaDeviceInfoDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// CreateLoginHistory through the interface. It shares LoginDto with three other
            /// members, so the name string is what selects it.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.CreateLoginHistory(global::teltaRo.Core.Security.Contract.Dto.LoginDto login)
            {
                
                
                var arguments = new object[] { login };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CreateLoginHistory", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// DeleteFcmToken through the interface. Its twin UpdateFcmToken has identical types,
            /// so keep the two name strings distinct.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.DeleteFcmToken(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto fcmToken)
            {
                
                
                var arguments = new object[] { fcmToken };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("DeleteFcmToken", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// UpdateFcmToken through the interface, selected only by its name string.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.UpdateFcmToken(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto fcmToken)
            {
                
                
                var arguments = new object[] { fcmToken };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateFcmToken", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.FcmTokenDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// UpdateAccount through the interface, taking an AccountDto and returning a plain
            /// ActionResultDto task.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.UpdateAccount(global::teltaRo.Core.Home.Contract.Dto.AccountDto account)
            {
                
                
                var arguments = new object[] { account };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateAccount", new Type[] { typeof(global::teltaRo.Core.Home.Contract.Dto.AccountDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// SignUp through the interface. It sends a UserDto and receives a LoginResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto> global::teltaRo.Core.ISolvizoApi.SignUp(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SignUp", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// CheckUserValidity through the interface, with the key name plus { LoginDto }.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto> global::teltaRo.Core.ISolvizoApi.CheckUserValidity(global::teltaRo.Core.Security.Contract.Dto.LoginDto login)
            {
                
                
                var arguments = new object[] { login };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.LoginResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CheckUserValidity", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GenerateOtp through the interface. The result wraps the same LoginDto type that was
            /// sent.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Security.Contract.Dto.LoginDto>> global::teltaRo.Core.ISolvizoApi.GenerateOtp(global::teltaRo.Core.Security.Contract.Dto.LoginDto login)
            {
                
                
                var arguments = new object[] { login };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Security.Contract.Dto.LoginDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GenerateOtp", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.LoginDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetVideos through the interface: a parameterless lookup with a VideoSearchResultDto
            /// result.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.VideoSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetVideos()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.VideoSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetVideos", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// The interface copy of the WhatsappSearchResultDto read. Its name string matches the
            /// interface member as declared.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.WhatsappSearchResultDto> global::teltaRo.Core.ISolvizoApi.GetWhaptsappContent()
            {
                
                
                var arguments = new object[] {  };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.WhatsappSearchResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetWhaptsappContent", new Type[] {  }))(Client, arguments);
            }
        
            
            /// <summary>
            /// CreatePcrTestBooking through the interface, returning its own PcrTestActionResultDto
            /// type.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestActionResultDto> global::teltaRo.Core.ISolvizoApi.CreatePcrTestBooking(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                return
                    (Task<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CreatePcrTestBooking", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetPcrTestTimeSlots through the interface. The Type array names PcrTestSearchDto,
            /// and the cast target is the three-level Task of ActionResultDto of List of TimeDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.TimeDto>>> global::teltaRo.Core.ISolvizoApi.GetPcrTestTimeSlots(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestSearchDto search)
            {
                
                
                var arguments = new object[] { search };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.TimeDto>>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPcrTestTimeSlots", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestSearchDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// CheckPcrTestBookingValidity through the interface, taking a PcrTestDto and returning
            /// a plain ActionResultDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.CheckPcrTestBookingValidity(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("CheckPcrTestBookingValidity", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetPcrTestBookingDetail through the interface. The result wraps a PcrTestDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto>> global::teltaRo.Core.ISolvizoApi.GetPcrTestBookingDetail(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetPcrTestBookingDetail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// SendPcrTestBookingMail through the interface. It has the same types as the validity
            /// check, so only its name string selects it.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto> global::teltaRo.Core.ISolvizoApi.SendPcrTestBookingMail(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto test)
            {
                
                
                var arguments = new object[] { test };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("SendPcrTestBookingMail", new Type[] { typeof(global::teltaRo.Core.CommonBusiness.Contract.Dto.PcrTestDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetHomeData through the interface. A UserSearchDto goes in, and an ActionResultDto
            /// of HomeDto comes back.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.HomeDto>> global::teltaRo.Core.ISolvizoApi.GetHomeData(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto search)
            {
                
                
                var arguments = new object[] { search };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.HomeDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetHomeData", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// UpdateProfile through the interface, with the key name plus { UserDto }.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> global::teltaRo.Core.ISolvizoApi.UpdateProfile(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateProfile", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// UpdateProfileImage through the interface. The user object is passed on without being
            /// read.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> global::teltaRo.Core.ISolvizoApi.UpdateProfileImage(global::teltaRo.Core.Security.Contract.Dto.UserDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdateProfileImage", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetUpcomingAppointments through the interface. The Type array holds UserSearchDto,
            /// and the result wraps a List of BookingDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.BookingDto>>> global::teltaRo.Core.ISolvizoApi.GetUpcomingAppointments(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::System.Collections.Generic.List<global::teltaRo.Core.CommonBusiness.Contract.Dto.BookingDto>>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetUpcomingAppointments", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// UpdatePassword through the interface. It takes a UserSearchDto, not a UserDto.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto> global::teltaRo.Core.ISolvizoApi.UpdatePassword(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto user)
            {
                
                
                var arguments = new object[] { user };
                
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.UserActionResultDto>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("UpdatePassword", new Type[] { typeof(global::teltaRo.Core.Security.Contract.Dto.UserSearchDto) }))(Client, arguments);
            }
        
            
            /// <summary>
            /// GetNewsAndMedia through the interface: a parameterless lookup with a wrapped
            /// NewsMediaSearchDto result.
            /// </summary>
            global::System.Threading.Tasks.Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.NewsMediaSearchDto>> global::teltaRo.Core.ISolvizoApi.GetNewsAndMedia()
            {
                
                
                var arguments = new object[] {  };
                
                // The final cast repeats the public method's target exactly, so both copies return
                // the same task type for the same request.
                return
                    (Task<global::teltaRo.Core.Security.Contract.Dto.ActionResultDto<global::teltaRo.Core.Home.Contract.Dto.NewsMediaSearchDto>>)((Func<global::System.Net.Http.HttpClient, object[], object>)requestBuilder.BuildRestResultFuncForMethod("GetNewsAndMedia", new Type[] {  }))(Client, arguments);
            }
        }
    }
}
#pragma warning restore
