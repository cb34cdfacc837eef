/*
 * Holds a piece of text together with the Guid of a setting.
 */
using System;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public class CheckAgreementLink
{
	public string Text { get; set; }
	public Guid SettingId { get; set; }
}
