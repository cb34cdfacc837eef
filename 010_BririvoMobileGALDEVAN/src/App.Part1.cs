namespace Bririvo.Mobile.GALDEVAN;

/// <summary>
/// Until part 2 (the patient, booking and payment screens) is in the build, App.xaml.cs, which
/// registers their routes, stays out: this piece gives the pages what they read of App meanwhile.
/// It goes when App.xaml.cs joins the build.
/// </summary>
public partial class App : Application
{
    public App()
    {
        Services = ConfigureServices();

        InitializeComponent();
    }

    public static new App Current => (App)Application.Current;
    public IServiceProvider Services { get; }

    public Action? AppLinkHandler { get; set; }
}
