using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common.Services;
using Bririvo.Services.Users.Mobile.Abstractions;
using Bririvo.Services.Users.Mobile.GALDEVAN;

namespace Microsoft.Extensions.DependencyInjection
{
	/// <summary>
	/// Регистрация служб.
	/// </summary>
	public static partial class DependencyInjection
	{
		/// <summary>
		/// Добавление в контейнер зависимостей данного сервиса.
		/// </summary>
		/// <param name="services">Контейнер зависимостей.</param>
		/// <returns>Строитель сервиса (для последующего изменения поведения сервиса).</returns>
		public static IServiceBuilder AddUserService_GALDEVAN(this IServiceCollection services)
		{
			// Singleton: one provider for the whole container, so it holds the data service for
			// the container's lifetime.
			services.AddSingleton<IUserServiceDataProvider, UserServiceDataProvider>();
			// The builder wraps the same collection, so later calls can adjust this registration.
			return new ServiceBuilder(services);
		}
	}
}
