/*
 * Shows the clinic TV channel by loading a fixed web address under a fixed title.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class TvPage : AppDetailsWebPage
{
    public TvPage()
    {
        Title = "Телеканал Северной клиники";
        Url = "https://hospital.example/MobileApp/Tv";
    }
}
