using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Bririvo.Services.Passes.Abstractions;

/// <summary>
/// Модель запроса на пропуск
/// </summary>
public class CarPassRequest()
{
	/// <summary>
	/// Id пропуска
	/// </summary>
	public Guid? Id { get; set; }

	/// <summary>
	/// Разрешение на получение пропуска с оплатой
	/// </summary>
	public bool IsPayAllowed { get; set; }

	/// <summary>
	/// Разрешение на редактирование пропуска
	/// </summary>
	public bool IsEditAllowed { get; set; }

	/// <summary>
	/// Марка автомобиля
	/// </summary>
	public string CarModel { get; set; }

	/// <summary>
	/// Номер автомобиля
	/// </summary>
	public string CarNumber { get; set; }

	/// <summary>
	/// Код оплаты
	/// </summary>
	public string PayToken { get; set; }

	/// <summary>
	/// Цвет автомобиля
	/// </summary>
	public string Color { get; set; }

	/// <summary>
	/// Причина создания пропуска
	/// </summary>
	public string Reason { get; set; }

	/// <summary>
	/// Признак возможности создания пропуска
	/// </summary>
	[NotMapped]
	public bool IsCreateAllowed => Id is not null || IsPayAllowed;
}
