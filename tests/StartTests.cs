/*
 * Checks the shell as the app starts: every section under its flyout items is reached by route and
 * shows its own page, and a tapped push notification opens its screen and sets the shell's flag
 * for unviewed pushes.
 */
namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The app as it starts: the shell's items and a tapped push notification.</summary>
public class StartTests(CatalogueApp app) : IClassFixture<CatalogueApp>
{
	[Fact]
	public async Task EveryShellItemOpensItsPage()
	{
		var sections = app.Host.Shell.Items.OfType<FlyoutItem>().SelectMany(item => item.Items).ToList();

		foreach (var section in sections)
		{
			// A section that shares its item with other children is reached by its own route; a
			// section alone in its item is reached by the item's route.
			await app.Host.RunAsync("//" + (section.Parent.LogicalChildren.Count > 1 ? section.Route : ((ShellItem)section.Parent).Route));
			Assert.Same(section, app.Host.Shell.CurrentItem.CurrentItem);
			Assert.Same(((IShellContentController)section.CurrentItem).Page, app.Host.CurrentPage);
		}
		// Also pins the number of sections, so a page that is added or removed fails here.
		Assert.Equal(34, sections.Count);
	}

	[Fact]
	public async Task ATappedPushOpensItsScreenAndMarksTheBellItem()
	{
		await app.OpenAsync("push:goto=patient");

		Assert.StartsWith("== Личный кабинет", app.Host.Print());
		Assert.True(((AppShell)app.Host.Shell).UnviewedPushExists);
	}
}
