/*
 * Builds the department details page in code: a header image, a title with an optional short
 * description, then a column of icon button items. Items are shown or hidden by bindings to Data
 * fields, using converters from application resources.
 */
using System.Diagnostics.CodeAnalysis;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class DepartmentDetailsPage
{
    DepartmentDetailsPage page;

    [MemberNotNull(nameof(page))]
    void InitializeComponent()
    {
        page = this;

        Converters.ImageSourceConverter imageSourceConverter = new()
        {
            UpscaleToDensity = true
        };
        imageSourceConverter.SetValue(Converters.ImageSourceConverter.WidthProperty, FindResource("ImageDefaultWidth_L"));
        imageSourceConverter.SetValue(Converters.ImageSourceConverter.HeightProperty, FindResource("ImageDefaultHeight_L"));

        Resources = new ResourceDictionary
        {
            { "ImageSourceConverter", imageSourceConverter }
        };

        Shell.SetNavBarIsVisible(this, false);
        SetValue(BackButtonEnabledProperty, true);

        MainImage mainImage = new();
        mainImage.SetBinding(MainImage.SourceProperty, new Binding("Data", converter: imageSourceConverter));
        mainImage.SetValue(MainImage.ImageWidthProperty, (double)FindResource("ImageDefaultWidth_L"));
        mainImage.SetValue(MainImage.ImageHeightProperty, (double)FindResource("ImageDefaultHeight_L"));

        Label nameLabel = new()
        {
            Style = (Style)FindResource("PageTitleLabel"),
            HorizontalTextAlignment = TextAlignment.Center
        };
        nameLabel.SetBinding(Label.TextProperty, "Data.Name");

        Label descriptionLabel = new()
        {
            FontSize = (double)FindResource("Font_S"),
            TextColor = (Color)FindResource("Muted"),
            HorizontalTextAlignment = TextAlignment.Center
        };
        descriptionLabel.SetBinding(Label.TextProperty, "Data.ShortDescription");
        descriptionLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("Data.ShortDescription", converter: (IValueConverter)FindResource("IsNotNullConverter")));

        VerticalStackLayout titleLayout = new()
        {
            Margin = new Thickness(40, 10, 40, 20),
            Spacing = (double)FindResource("Spacing_XS")
        };
        titleLayout.Add(nameLabel);
        titleLayout.Add(descriptionLabel);

        IconButtonCollectionItem descriptionItem = CreateItem("DescriptionItem", "Data.HasDescription");
        descriptionItem.SetValue(IconButtonCollectionItem.TitleProperty, "Об отделении");

        IconButtonCollection items = new()
        {
            Margin = (Thickness)FindResource("Thickness_M_0")
        };
        items.Items.Add(descriptionItem);
        items.Items.Add(CreateItem("PhonesItem"));
        items.Items.Add(CreateItem("SectionsItem", "Data.SectionCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("PricesItem", "Data.PriceCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("EmployeesItem"));
        items.Items.Add(CreateItem("EquipmentsItem", "Data.EquipmentCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("DiagnosticsItem", "Data.DiagnosticCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("TherapiesItem", "Data.TherapyCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("OperationsItem", "Data.OperationCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("DiseasesItem", "Data.DiseaseCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("ImageGalleryItem", "Data.ImageGalleryId", "IsNotNullConverter"));
        items.Items.Add(CreateItem("VideosItem", "Data.VideoCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("PanoramaItem", "Data.PanoramaKey", "IsNotNullConverter"));
        items.Items.Add(CreateItem("ArticlesItem", "Data.ArticleCount", "IntToBoolConverter"));
        items.Items.Add(CreateItem("OpinionsItem", "Data.OpinionCount", "IntToBoolConverter"));

        BoxView spacer = new()
        {
            HeightRequest = (double)FindResource("Spacing_M")
        };

        Content = new VerticalStackLayout
        {
            mainImage,
            titleLayout,
            items,
            spacer
        };
    }

    IconButtonCollectionItem CreateItem(string styleKey, string? visibilityPath = null, string? converterKey = null)
    {
        IconButtonCollectionItem item = new()
        {
            Style = (Style)FindResource(styleKey)
        };

        // Without a visibility path, the item has no IsVisible binding.
        if (visibilityPath != null)
        {
            IValueConverter? converter = converterKey == null
                ? null
                : (IValueConverter)FindResource(converterKey);

            // With source set to the page, the path is read from the page rather than from the
            // item's BindingContext.
            item.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath, converter: converter, source: this));
        }

        return item;
    }

    static object FindResource(string key)
    {
        return Application.Current!.Resources[key];
    }
}
