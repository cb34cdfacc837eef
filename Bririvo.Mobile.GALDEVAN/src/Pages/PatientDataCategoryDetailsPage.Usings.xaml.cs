using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Mobile.GALDEVAN.ViewModels.Entities.Base;
using Bririvo.Services.Net.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
}
