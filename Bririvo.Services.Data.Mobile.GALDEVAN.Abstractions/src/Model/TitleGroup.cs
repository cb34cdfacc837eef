/*
 * A List<object> that also carries a title and an optional subtitle, so its items can be grouped
 * under a heading.
 */
namespace Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Model;

public class TitleGroup(string title, string? subtitle) : List<object>
{
	public TitleGroup(string title) : this(title, null)
	{
	}

	public string Title { get; set; } = title;

	public string? Subtitle { get; set; } = subtitle;
}
