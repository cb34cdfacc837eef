/*
 * Adapts the mobile app's user operations to an external data service. Each method forwards to
 * _dataService.Users or _dataService.Push, awaits without resuming on the captured context, and
 * reshapes the returned result. Sign-in payloads are cast to the local UserSignInResult and
 * rewrapped with the source result through FromMethodResult. When the payload is missing, or a
 * boolean operation reports anything other than true, the method returns a new result with a
 * user-facing message in place of the data result. NFC sign-in is not supported.
 */
using System;
using System.Threading.Tasks;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Users.Abstractions;
using Bririvo.Services.Users.Mobile.Abstractions;

namespace Bririvo.Services.Users.Mobile.GALDEVAN
{
	/// <summary>
	/// Работа с пользоватлеями. Данный вариант практически не содержит
	/// пользовательского кеширования, направлен на работу с внешними поставщиками
	/// данных. Весь кеш пользователей должен храниться в одном месте.
	/// </summary>
	public class UserServiceDataProvider : IUserServiceDataProvider
	{
		/// <summary>
		/// Сервис получения/сохранения данных из внешнего источника.
		/// </summary>
		private readonly IDataService _dataService;

		/// <summary>
		/// Инициализация сервиса для работы с пользователями на мобильном устройстве.
		/// </summary>
		/// <param name="dataService">Сервис получения/сохранения данных из внешнего источника.</param>
		public UserServiceDataProvider(IDataService dataService)
		{
			_dataService = dataService;
		}

		/// <inheritdoc/>
		public Task<MethodResult<UserSignInResult>> SignInWithNfcAsync(string nfcTag)
		{
			// Every call throws, so callers cannot sign in by NFC through this provider.
			throw new NotSupportedException();
		}

		/// <inheritdoc/>
		public async Task<MethodResult<UserSignInResult>> SignInWithPasswordAsync(string login, string password, bool remember)
		{
			var dataSignInResult = await _dataService.Users.SignIn(login, password, remember).ConfigureAwait(false);
			// A null result and a result with null Data are treated alike, and both yield the
			// shared error result. The data result itself, including any message it held, is not
			// passed on.
			if (dataSignInResult?.Data == null)
			{
				return GetSignInErrorResult();
			}
			else
			{
				// The explicit cast turns the data layer's sign-in payload into the local result
				// type. FromMethodResult then combines the source result with this converted
				// payload.
				var localSignInResult = (UserSignInResult)dataSignInResult.Data;
				return MethodResult<UserSignInResult>.FromMethodResult(dataSignInResult, localSignInResult);
			}
		}

		/// <inheritdoc/>
		public async Task<MethodResult<UserSignInResult>> SignInWithSecurityStampAsync(string login, string securityStamp, bool remember)
		{
			var dataSignInResult = await _dataService.Users.SignInWithSecurityStamp(login, securityStamp, remember).ConfigureAwait(false);
			// Same failure rule as password sign-in: a missing result or missing payload gives the
			// shared error result.
			if (dataSignInResult?.Data == null)
			{
				return GetSignInErrorResult();
			}
			else
			{
				var localSignInResult = (UserSignInResult)dataSignInResult.Data;
				return MethodResult<UserSignInResult>.FromMethodResult(dataSignInResult, localSignInResult);
			}
		}

		/// <summary>
		/// Получить общий результат для метода выполнения входа с ошибкой (ошибка получения данных).
		/// </summary>
		/// <returns>Результат вызова метода.</returns>
		private MethodResult<UserSignInResult> GetSignInErrorResult()
		{
			// Data is an empty UserSignInResult rather than null, so a caller reading Data on
			// failure still gets an object.
			return new MethodResult<UserSignInResult>
			{
				Data = new UserSignInResult(),
				UserErrorMessage = "При проверке имени пользователя и пароля возникла ошибка. Пожалуйста, проверьте подключение к интернету и попробуйте ещё раз.",
			};
		}

		/// <inheritdoc/>
		public async Task<MethodResult<bool>> SignOutAsync(bool clearConfirmedEmails, bool clearConfirmedPhones)
		{
			var result = await _dataService.Users.SignOut(clearConfirmedEmails, clearConfirmedPhones).ConfigureAwait(false);
			// Comparing the nullable value with true makes a null result, null Data and false all
			// count as failure. For example, Data equal to false returns the error message instead
			// of the data result.
			if (result?.Data != true)
			{
				return new MethodResult<bool>
				{
					UserErrorMessage = "При выходе из учетной записи возникла ошибка. Пожалуйста, проверьте подключение к интернету и попробуйте ещё раз.",
				};
			}
			else
			{
				return MethodResult<bool>.FromMethodResult(result, result.Data);
			}
		}

		/// <inheritdoc/>
		public async Task<MethodResult<bool>> ChangePasswordAsync(string login, string newPassword)
		{
			var result = await _dataService.Users.ChangePassword(login, newPassword).ConfigureAwait(false);
			// Same rule as sign-out: only Data equal to true is passed through, and everything
			// else gets the password-change error message.
			if (result?.Data != true)
			{
				return new MethodResult<bool>
				{
					UserErrorMessage = "При смене пароля возникла неизвестная ошибка. Пожалуйста, проверьте подключение к интернету и попробуйте ещё раз.",
				};
			}
			else
			{
				return MethodResult<bool>.FromMethodResult(result, result.Data);
			}
		}

		/// <inheritdoc/>
		public async Task<MethodResult<DateTime?>> GetLatestPushMessageDate(string appName, string userId)
		{
			var result = await _dataService.Push.GetLatestPushMessageSendingDate(appName, userId).ConfigureAwait(false);
			// A missing date is not reported as an error: an empty result with no message is
			// returned.
			if (result?.Data == null)
			{
				return new MethodResult<DateTime?>();
			}
			else
			{
				return MethodResult<DateTime?>.FromMethodResult<DateTime?>(result, result.Data);
			}
		}
	}
}
