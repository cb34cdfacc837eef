/*
 * Specializes AppDetailsWebPage only by assigning a fixed Title and Url in its constructor.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class SpasPage : AppDetailsWebPage
{
    public SpasPage()
    {
        Title = "Онлайн-трансляция из Храма";
        Url = "https://clinic.example/MobileApp/Spas";
    }
}
