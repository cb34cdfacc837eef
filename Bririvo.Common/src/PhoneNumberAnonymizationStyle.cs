namespace Bririvo.Common
{
	/// <summary>
	/// Определяет стиль анонимизации телефонного номера, используемый при преобразовании строки номера телефона.
	/// </summary>
	public enum PhoneNumberAnonymizationStyle
	{
		/// <summary>
		/// Скрывает региональный код номера телефона.
		/// </summary>
		HideRegionalCode,

		/// <summary>
		/// Скрывает первые цифры номера телефона.
		/// </summary>
		HideFirstDigits,

		/// <summary>
		/// Скрывает средние цифры номера телефона.
		/// </summary>
		HideMiddleDigits,

		/// <summary>
		/// Скрывает последние цифры номера телефона.
		/// </summary>
		HideLastDigits
	}
}
