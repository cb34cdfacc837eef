namespace Bririvo.Common.Extensions
{
	/// <summary>
	/// Определяет типы падежей существительных русского языка.
	/// </summary>
	public enum CaseType
	{
		/// <summary>
		/// Родительный падеж.
		/// </summary>
		Genitive,

		/// <summary>
		/// Дательный падеж.
		/// </summary>
		Dative,

		/// <summary>
		/// Винительный падеж.
		/// </summary>
		Accusative,

		/// <summary>
		/// Творительный падеж.
		/// </summary>
		Instrumental,

		/// <summary>
		/// Предложный падеж.
		/// </summary>
		Prepositional
	}
}
