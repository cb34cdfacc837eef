/*
 * Builds in code the visual tree for one row of a shell item: a grid holding a glyph icon, a title
 * and a count badge, each bound to properties of the row's binding context. LoadDataTemplate
 * creates the views and registers "icon" and "label" in a name scope on the grid. It then adds
 * Normal and Selected visual states whose setters reach those labels by name, and attaches
 * bindings and resource-based styles. Every resource is fetched through GetResource, which returns
 * null when there is no current application or no matching key.
 */
#pragma warning disable 1591

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace Bririvo.Mobile.GALDEVAN {
	
	
	public partial class AppShell : global::Microsoft.Maui.Controls.Shell {
		
		private sealed partial class cb {
			internal AppShell root;
			internal object[] parentValues;

			internal object LoadDataTemplate() {
				var icon = new Label();
				var label = new Label();
				var badgeText = new Label();
				var badge = new Border();
				var grid = new Grid();

				var nameScope = new NameScope();
				// The name scope must sit on the grid so that setters using TargetName "icon" or
				// "label" can resolve those views.
				NameScope.SetNameScope(grid, nameScope);
				((INameScope)nameScope).RegisterName("icon", icon);
				if (icon.StyleId == null)
					icon.StyleId = "icon";
				((INameScope)nameScope).RegisterName("label", label);
				if (label.StyleId == null)
					label.StyleId = "label";

				// A fixed 30-unit column holds the icon, a star column holds the title, and an
				// auto column holds the badge, so the badge takes only its own width and the title
				// gets what remains.
				grid.ColumnDefinitions = new ColumnDefinitionCollection(
					new ColumnDefinition(new GridLength(30d)),
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Auto));
				// Spacing_S must be a double resource, because a missing key returns null and
				// unboxing null to double throws.
				grid.ColumnSpacing = (double)GetResource("Spacing_S");
				grid.Padding = new Thickness(15d);

				var normal = new VisualState { Name = "Normal" };
				normal.Setters.Add(new Setter {
					Property = Label.TextColorProperty,
					TargetName = "icon",
					Value = new Binding("IconColor") { FallbackValue = new Binding("TextColor", source: RelativeBindingSource.Self) }
				});
				normal.Setters.Add(new Setter {
					Property = Label.TextColorProperty,
					TargetName = "label",
					Value = new Binding("TextColor") { FallbackValue = new Binding("TextColor", source: RelativeBindingSource.Self) }
				});

				// When the row is selected, its background becomes the Brand resource and both
				// labels turn white.
				var selected = new VisualState { Name = "Selected" };
				selected.Setters.Add(new Setter {
					Property = VisualElement.BackgroundColorProperty,
					Value = GetResource("Brand")
				});
				selected.Setters.Add(new Setter {
					Property = Label.TextColorProperty,
					TargetName = "icon",
					Value = Colors.White
				});
				selected.Setters.Add(new Setter {
					Property = Label.TextColorProperty,
					TargetName = "label",
					Value = Colors.White
				});

				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				commonStates.States.Add(normal);
				commonStates.States.Add(selected);
				VisualStateManager.SetVisualStateGroups(grid, new VisualStateGroupList { commonStates });

				icon.SetBinding(Label.TextProperty, new Binding("IconGlyph"));
				// The icon's style is chosen by passing the BrandIcon value through the converter
				// resource.
				icon.SetBinding(VisualElement.StyleProperty, new Binding("BrandIcon", converter: (IValueConverter)GetResource("BrandIconLabelStyleConverter")));
				icon.HorizontalTextAlignment = TextAlignment.Center;
				icon.VerticalOptions = LayoutOptions.Center;
				grid.Children.Add(icon);

				Grid.SetColumn(label, 1);
				label.SetBinding(Label.TextProperty, new Binding("Title"));
				// Tail truncation keeps a long title inside the star column instead of pushing the
				// badge out.
				label.LineBreakMode = LineBreakMode.TailTruncation;
				label.VerticalOptions = LayoutOptions.Center;
				grid.Children.Add(label);

				Grid.SetColumn(badge, 2);
				badge.SetValue(VisualElement.StyleProperty, GetResource("BadgeBorder"));
				badge.SetValue(VisualElement.BackgroundColorProperty, GetResource("Warning"));
				badge.VerticalOptions = LayoutOptions.Center;
				badge.HorizontalOptions = LayoutOptions.Center;
				// The 18-unit minimum keeps the badge at a set size even when it holds a single
				// character.
				badge.MinimumWidthRequest = 18d;
				badge.SetBinding(VisualElement.IsVisibleProperty, new Binding("BadgeIsVisible"));

				badgeText.SetBinding(Label.TextProperty, new Binding("BadgeText"));
				badgeText.FontSize = (double)GetResource("Font_XS");
				badgeText.SetValue(Label.FontFamilyProperty, GetResource("FontFamilyBold"));
				badgeText.TextColor = Colors.White;
				badgeText.HorizontalTextAlignment = TextAlignment.Center;
				badge.Content = badgeText;
				grid.Children.Add(badge);

				return grid;
			}

			private static object GetResource(string key) {
				object value = null;
				// If there is no current application, value stays null; if the key is missing,
				// TryGetValue leaves it at its default, which is also null.
				Application.Current?.Resources.TryGetValue(key, out value);
				return value;
			}
		}
	}
}
#pragma warning restore 1591
