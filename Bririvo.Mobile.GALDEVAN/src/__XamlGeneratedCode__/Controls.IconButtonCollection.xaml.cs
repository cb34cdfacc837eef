/*
 * Builds a resource dictionary of styles for an icon-button collection control and its items, all
 * during construction. InitializeComponent first registers an implicit collection style whose
 * colours follow the app theme and whose command, event and load-status properties bind to the
 * enclosing page. It then registers keyed item styles made by CreateItemStyle. Glyph and colour
 * resources are looked up through FindResource, which runs a StaticResourceExtension against a
 * service provider built from a chain of parent objects. DepartmentsItem reuses DepartmentItem
 * through BaseResourceKey and overrides only the key and title.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Bririvo.Mobile.GALDEVAN.Controls;
#nullable disable
[assembly: XamlResourceId("Bririvo.Mobile.GALDEVAN.Resources.Styles.Controls.IconButtonCollection.xaml", "src/Resources/Styles/Controls.IconButtonCollection.xaml", typeof(__XamlGeneratedCode__.__TypeC9C1E3B8090CA1DB))]
namespace __XamlGeneratedCode__ {
    public partial class __TypeC9C1E3B8090CA1DB : ResourceDictionary {

        public __TypeC9C1E3B8090CA1DB() {
            InitializeComponent();
        }

        /// <summary>
        /// Registered entries: an implicit IconButtonCollection style (derived types included),
        /// then keyed IconButtonCollectionItem styles. Item styles resolve glyph and colour keys
        /// while being built, so those resources must already exist in scope.
        /// </summary>
        private void InitializeComponent() {
            var collectionStyle = new Style(typeof(IconButtonCollection)) { ApplyToDerivedTypes = true };
            AddThemeSetter(collectionStyle, IconButtonCollection.ItemIconColorProperty, "Gray950", "Gray50");
            AddThemeSetter(collectionStyle, IconButtonCollection.ItemTitleColorProperty, "Gray950", "Gray50");
            collectionStyle.Setters.Add(new Setter { Property = IconButtonCollection.SelectionChangedCommandProperty, Value = CreatePageBinding("NavigateCommand", BindingMode.Default) });
            collectionStyle.Setters.Add(new Setter { Property = IconButtonCollection.PageEventProperty, Value = CreatePageBinding("PageEvent", BindingMode.Default) });
            collectionStyle.Setters.Add(new Setter { Property = IconButtonCollection.PageLoadDataStatusProperty, Value = CreatePageBinding("LoadDataStatus", BindingMode.TwoWay) });
            Add(collectionStyle);

            Add("DescriptionItem", CreateItemStyle("Description", "Описание", "BookIconGlyph", "Coral"));
            Add("PhonesItem", CreateItemStyle("Phones", "Телефоны", "PhoneSquareAltIconGlyph", "Coral"));
            Add("SectionsItem", CreateItemStyle("Sections", "Подразделения", "HospitalIconGlyph", "Coral"));
            Add("PricesItem", CreateItemStyle("Prices", "Прейскурант", "BarcodeAltIconGlyph", "Coral"));
            Add("DepartmentItem", CreateItemStyle("Department", "Отделение", "HospitalIconGlyph", "Yellow"));

            var departmentsStyle = new Style(typeof(IconButtonCollectionItem)) { BaseResourceKey = "DepartmentItem" };
            AddValueSetter(departmentsStyle, IconButtonCollectionItem.KeyProperty, "Departments");
            AddValueSetter(departmentsStyle, IconButtonCollectionItem.TitleProperty, "Отделения");
            Add("DepartmentsItem", departmentsStyle);

            Add("BasedOnDepartmentItem", CreateItemStyle("BasedOnDepartment", "Выполняет отделение", "HospitalsIconGlyph", "Yellow"));
            Add("EmployeesItem", CreateItemStyle("Employees", "Врачи и специалисты", "UserMdIconGlyph", "Yellow"));
            Add("EquipmentsItem", CreateItemStyle("Equipments", "Оборудование", "LaptopMedicalIconGlyph", "Yellow"));
            Add("DiagnosticsItem", CreateItemStyle("Diagnostics", "Диагностика", "MonitorHeartRateIconGlyph", "Green"));
            Add("TherapiesItem", CreateItemStyle("Therapies", "Лечение", "PillsIconGlyph", "Green"));
            Add("OperationsItem", CreateItemStyle("Operations", "Операции", "ScalpelIconGlyph", "Green"));
            Add("DiseasesItem", CreateItemStyle("Diseases", "Заболевания", "DiseaseIconGlyph", "Violet"));
            Add("ImageGalleryItem", CreateItemStyle("ImageGallery", "Фотогалерея", "ImagesIconGlyph", "Blue"));
            Add("VideosItem", CreateItemStyle("Videos", "Видео", "FilmIconGlyph", "Blue"));
            Add("PanoramaItem", CreateItemStyle("Panorama", "3D-тур", "CubeIconGlyph", "Blue"));
            Add("ArticlesItem", CreateItemStyle("Articles", "Статьи", "TypewriterIconGlyph", "Blue"));
            Add("OpinionsItem", CreateItemStyle("Opinions", "Отзывы", "StarIconGlyph", "Pink"));
            Add("PatientPrescriptionsItem", CreateItemStyle("Prescriptions", "Направления", "PrescriptionIconGlyph", "Coral"));
            Add("PatientAppointmentsItem", CreateItemStyle("Appointments", "Запись на приём", "CalendarCheckIconGlyph", "Coral"));
            Add("PatientConsultationsItem", CreateItemStyle("Consultations", "Консультации", "StethoscopeIconGlyph", "Yellow"));
            Add("PatientManipulationsItem", CreateItemStyle("Manipulations", "Манипуляции", "SyringeIconGlyph", "Yellow"));
            Add("PatientRayItem", CreateItemStyle("Ray", "Лучевая диагностика", "XrayIconGlyph", "Yellow"));
            Add("PatientFunctionalItem", CreateItemStyle("Functional", "Функциональная диагностика", "WavePulseIconGlyph", "Yellow"));
            Add("PatientEndoscopyItem", CreateItemStyle("Endoscopy", "Эндоскопия", "StomachIconGlyph", "Yellow"));
            Add("PatientLaboratoryItem", CreateItemStyle("Laboratory", "Результаты анализов", "VialIconGlyph", "Green"));
            Add("PatientHistologyItem", CreateItemStyle("Histology", "Гистология", "DiseaseIconGlyph", "Green"));
            Add("PatientEpicrisesItem", CreateItemStyle("Epicrises", "Стационар", "ClinicChimneyMedicalIconGlyph", "Blue"));
        }

        /// <summary>
        /// Builds a keyed style with no base style; key and title are plain values, while glyph and
        /// colour are looked up by resource key. For example, ("Phones", "Телефоны",
        /// "PhoneSquareAltIconGlyph", "Coral") gives Key "Phones", the title as shown, and the
        /// values currently stored under those two resource keys.
        /// </summary>
        private Style CreateItemStyle(string key, string title, string iconGlyphKey, string iconColorKey) {
            var style = new Style(typeof(IconButtonCollectionItem));
            AddValueSetter(style, IconButtonCollectionItem.KeyProperty, key);
            AddValueSetter(style, IconButtonCollectionItem.TitleProperty, title);
            AddResourceSetter(style, IconButtonCollectionItem.IconGlyphProperty, iconGlyphKey);
            AddResourceSetter(style, IconButtonCollectionItem.IconColorProperty, iconColorKey);
            return style;
        }

        /// <summary>
        /// Stores the value as given, with no resource lookup, so it cannot fail on a missing key.
        /// </summary>
        private static void AddValueSetter(Style style, BindableProperty property, object value) {
            style.Setters.Add(new Setter { Property = property, Value = value });
        }

        private void AddResourceSetter(Style style, BindableProperty property, string resourceKey) {
            var setter = new Setter { Property = property };
            // The resource is resolved once, now; a later change to that resource entry does not
            // reach this style.
            setter.Value = FindResource(resourceKey, SetterValueProperty, setter, style, this);
            style.Setters.Add(setter);
        }

        private void AddThemeSetter(Style style, BindableProperty property, string lightKey, string darkKey) {
            var setter = new Setter { Property = property };
            var themeBinding = new AppThemeBindingExtension();
            // Light and Dark are each looked up once as static resources; the extension itself
            // heads the parent chain because its own property is the target.
            themeBinding.Light = FindResource(lightKey, typeof(AppThemeBindingExtension).GetRuntimeProperty(nameof(AppThemeBindingExtension.Light)), themeBinding, setter, style, this);
            themeBinding.Dark = FindResource(darkKey, typeof(AppThemeBindingExtension).GetRuntimeProperty(nameof(AppThemeBindingExtension.Dark)), themeBinding, setter, style, this);
            // The theme binding is stored as the setter's value, so item colours follow light/dark
            // switches at run time.
            setter.Value = ((IMarkupExtension<BindingBase>)themeBinding).ProvideValue(CreateServiceProvider(SetterValueProperty, setter, style, this));
            style.Setters.Add(setter);
        }

        /// <summary>
        /// Binds to the nearest ContentPage ancestor, so a collection outside a page has no source
        /// and these properties get no value.
        /// </summary>
        private static Binding CreatePageBinding(string path, BindingMode mode) {
            var source = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(ContentPage));
            // With BindingMode.Default, the direction comes from the target property's own default
            // mode; callers pass TwoWay for LoadDataStatus so that collection changes reach the
            // page.
            return new Binding(path, mode, source: source);
        }

        /// <summary>
        /// Reflects the Setter.Value property on each access; it serves as the target property
        /// whenever a resource lands in a setter.
        /// </summary>
        private static PropertyInfo SetterValueProperty => typeof(Setter).GetRuntimeProperty(nameof(Setter.Value));

        /// <summary>
        /// The parents run from the innermost target outward; StaticResourceExtension looks the key
        /// up through them, so an unknown key fails here while the dictionary is still being built.
        /// </summary>
        private static object FindResource(string key, PropertyInfo targetProperty, params object[] parents) {
            var resource = new StaticResourceExtension { Key = key };
            // The lookup result is returned as an untyped object and assigned directly as the
            // setter or extension value.
            return ((IMarkupExtension)resource).ProvideValue(CreateServiceProvider(targetProperty, parents));
        }

        private static XamlServiceProvider CreateServiceProvider(PropertyInfo targetProperty, params object[] parents) {
            // One empty name scope per parent; the provider expects the scopes array to be as long
            // as the parents array.
            var scopes = Enumerable.Repeat<INameScope>(new NameScope(), parents.Length).ToArray();
            var serviceProvider = new XamlServiceProvider();
            // The provider offers only IProvideValueTarget, carrying the parents in the order
            // given, so lookups walk from the innermost target outward.
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, targetProperty, scopes, false));
            return serviceProvider;
        }
    }
}
