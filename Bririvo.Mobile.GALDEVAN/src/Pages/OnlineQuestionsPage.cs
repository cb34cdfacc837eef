/*
 * Sets a fixed questions Url on every retrieval, whatever refresh is, and finishes synchronously
 * with a null result object.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class OnlineQuestionsPage : AppDetailsWebPage
{
    protected override Task<object> RetrieveDataAsync(bool refresh)
    {
        Url = "https://bririvo.example/MobileApp/OnlineQuestions";
        return Task.FromResult(default(object));
    }
}
