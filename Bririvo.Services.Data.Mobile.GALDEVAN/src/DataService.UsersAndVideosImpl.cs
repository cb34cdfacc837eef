/*
 * Forwards user and video requests to the enclosing DataService. UsersImpl and VideosImpl each
 * keep the DataService given to their constructor, build one typed client request per method, hand
 * it to GetDataAsync and return its MethodResult as received. User calls use the overload with
 * enableCookies set to true. Video calls instead pass a TimeSpan, a false flag and the caller's
 * refresh flag. No method checks or changes its arguments, and every await uses
 * ConfigureAwait(false), so continuations do not resume on a captured synchronization context.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Net.Http;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Net.Mobile.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : IDataService
{
  /// <summary>
  /// Sign-in, sign-out and password operations; every method takes the uncached overload with the
  /// user's cookies, unlike the cached therapy and video lookups.
  /// </summary>
  public class UsersImpl: IUsers
  {
    /// <summary>
    /// Assigned only in the constructor; every sign-in, sign-out and password call goes through
    /// this one DataService, so they all share whatever cookie state it keeps.
    /// </summary>
    private DataService _dataService;
    
    /// <summary>
    /// A null argument is stored as given and fails only later, with a NullReferenceException, when
    /// a method calls GetDataAsync through it.
    /// </summary>
    public UsersImpl(DataService dataService)
    {
      _dataService = dataService;
    }

    /// <summary>
    /// Login, password and remember are copied into the request unchanged; whatever the server
    /// reports, success or failure, comes back inside the MethodResult rather than as an exception
    /// from this method.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Users.SignInWithPassword.Result>> SignIn(string login, string password, bool remember)
    {
      // Never cached, so a sign-in attempt is never answered from a cached result;
      // with caching, a second attempt with a changed password could return the first outcome.
      return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Users.SignInWithPassword.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Users.SignInWithPassword.Result>>
        (new Site.Api.Abstractions.Data.Users.SignInWithPassword.ClientRequest
        {
          Login = login,
          Password = password,
          Remember = remember
        }, enableCookies: true).ConfigureAwait(false);
    }

    /// <summary>
    /// Uses the same call shape as SignIn, but identifies the user by name and security stamp
    /// instead of a password.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Users.SignInWithSecurityStamp.Result>> SignInWithSecurityStamp(string userName, string securityStamp ,bool remember)
    {
      // Uncached, as in SignIn, so every security-stamp sign-in goes to the server instead
      // of reusing a cached result.
      return await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Users.SignInWithSecurityStamp.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Users.SignInWithSecurityStamp.Result>>
        (new Site.Api.Abstractions.Data.Users.SignInWithSecurityStamp.ClientRequest
        {
          UserName = userName,
          SecurityStamp = securityStamp,
          Remember = remember
        }, enableCookies: true).ConfigureAwait(false);
    }

    /// <summary>
    /// The two token strings go to the request's constructor rather than to property initializers,
    /// so how they are stored is decided by that request type.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Users.GetSignInMobileCredentials.Result>> GetSignInMobileCredentials(string tokenParam, string tokenValue)
    {
      // Token-based requests are sent uncached, since a token
      // result should never be reused by a later call.
      return
        await _dataService
          .GetDataAsync<Site.Api.Abstractions.Data.Users.GetSignInMobileCredentials.ClientRequest, 
            MethodResult<Site.Api.Abstractions.Data.Users.GetSignInMobileCredentials.Result>>
          (new Site.Api.Abstractions.Data.Users.GetSignInMobileCredentials.ClientRequest(tokenParam, tokenValue), enableCookies: true).ConfigureAwait(false);
    }

    /// <summary>
    /// Takes the same token pair as GetSignInMobileCredentials, but only a success flag comes back.
    /// </summary>
    public async Task<MethodResult<bool>> SetSignInDesktopUser(string tokenParam, string tokenValue)
    {
      // This uses the same uncached overload with cookies as the other user calls, so a repeated
      // token is always sent to the server again.
      return
        await _dataService
          .GetDataAsync<Site.Api.Abstractions.Data.Users.SetSignInDesktopUser.ClientRequest,
            MethodResult<bool>>
          (new Site.Api.Abstractions.Data.Users.SetSignInDesktopUser.ClientRequest(tokenParam, tokenValue), enableCookies: true).ConfigureAwait(false);
    }

    /// <summary>
    /// The two flags are passed through unchanged; uncached so sign-out is always sent to
    /// the server rather than satisfied from cache.
    /// </summary>
    public async Task<MethodResult<bool>> SignOut(bool clearConfirmedEmails, bool clearConfirmedPhones)
    {
      return
        await _dataService
          .GetDataAsync<Site.Api.Abstractions.Data.Users.SignOut.ClientRequest,
            MethodResult<bool>>
          (new Site.Api.Abstractions.Data.Users.SignOut.ClientRequest()
            {
              ClearConfirmedEmails = clearConfirmedEmails,
              ClearConfirmedPhones = clearConfirmedPhones
            }, enableCookies: true).ConfigureAwait(false);
    }

    /// <summary>
    /// Uncached, so a password change is never answered by a cached result of an earlier
    /// identical request.
    /// </summary>
    public async Task<MethodResult<bool>> ChangePassword(string login, string newPassword)
    {
      // The login and the new password are sent as given, with no length or format check on this
      // side.
      return
        await _dataService
          .GetDataAsync<Site.Api.Abstractions.Data.Users.ChangePassword.ClientRequest, MethodResult<bool>>
          (new Site.Api.Abstractions.Data.Users.ChangePassword.ClientRequest
          {
            Login = login, 
            NewPassword = newPassword
          }, enableCookies: true).ConfigureAwait(false);
    }
  }

  public partial class VideosImpl: IVideos
  {
    /// <summary>
    /// Like the field in UsersImpl, this holds the owning DataService that every lookup below goes
    /// through.
    /// </summary>
    private DataService _dataService;
    
    public VideosImpl(DataService dataService)
    {
      // Every lookup dereferences this field, so it must be set before any of them runs.
      _dataService = dataService;
    }

    /// <summary>
    /// The refresh flag is forwarded unchanged as the last argument.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideoDetails.Result>> GetVideoDetails(
      int videoId, bool refresh)
    {
      // Six hours is passed here, twice the three hours the list lookups below pass, so a single
      // video's details get the longer TimeSpan.
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideoDetails.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideoDetails.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideoDetails.ClientRequest
          {
            VideoId = videoId
          }, TimeSpan.FromHours(6), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Skip and take reach the request exactly as given: a call with skip 20 and take 10 sends Skip
    /// = 20 and Take = 10, and negative or zero values are not rejected here.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideos.Result>> GetVideos(int skip, int take, bool refresh)
    {
      // Three hours, false and refresh are the same trailing arguments every list lookup in this
      // class passes.
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideos.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideos.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideos.ClientRequest
          {
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Only the filter property differs from GetVideos: the category id is added alongside Skip and
    /// Take.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByCategory.Result>> GetVideosByCategory(int categoryId, int skip, int take,
      bool refresh)
    {
      // The category id is part of the request object, so two calls that differ only in categoryId
      // produce different requests.
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByCategory.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByCategory.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideosByCategory.ClientRequest
          {
            CategoryId = categoryId,
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// The department id is added alongside Skip and Take, following the same pattern as the
    /// category lookup.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.Result>> GetVideosByDepartment(int departmentId, int skip,
      int take, bool refresh)
    {
      // Argument order matters here: departmentId comes first, then skip, then take, matching the
      // parameter list.
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideosByDepartment.ClientRequest
          {
            DepartmentId = departmentId,
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Same pattern, filtered by the diagnostic id.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.Result>> GetVideosByDiagnostic(int diagnosticId, int skip,
      int take, bool refresh)
    {
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideosByDiagnostic.ClientRequest
          {
            DiagnosticId = diagnosticId,
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Same pattern, filtered by the employee id.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.Result>> GetVideosByEmployee(int employeeId, int skip, int take,
      bool refresh)
    {
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideosByEmployee.ClientRequest
          {
            EmployeeId = employeeId,
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Same pattern, filtered by the operation id.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByOperation.Result>> GetVideosByOperation(int operationId, int skip, int take,
      bool refresh)
    {
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByOperation.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByOperation.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideosByOperation.ClientRequest
          {
            OperationId = operationId,
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Same pattern, filtered by the therapy id; it uses the three-hour TimeSpan like the other
    /// filtered lists.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.Result>> GetVideosByTherapy(int therapyId, int skip, int take,
      bool refresh)
    {
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideosByTherapy.ClientRequest
          {
            TherapyId = therapyId,
            Skip = skip,
            Take = take
          }, TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }

    /// <summary>
    /// Takes only the refresh flag; the request has no properties set, so every call builds an
    /// equivalent empty request.
    /// </summary>
    public async Task<MethodResult<Site.Api.Abstractions.Data.Videos.GetVideoCategories.Result>> GetVideoCategories(bool refresh)
    {
      // The same three hours and false flag as the video lists, so categories and lists are
      // fetched with matching settings.
      return
        await _dataService.GetDataAsync<Site.Api.Abstractions.Data.Videos.GetVideoCategories.ClientRequest, MethodResult<Site.Api.Abstractions.Data.Videos.GetVideoCategories.Result>>
          (new Site.Api.Abstractions.Data.Videos.GetVideoCategories.ClientRequest(), TimeSpan.FromHours(3), false, refresh).ConfigureAwait(false);
    }
  }
}
