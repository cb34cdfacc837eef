using Microsoft.Extensions.DependencyInjection;
using Bririvo.Common;
using Bririvo.Services.Net.Mobile.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService : Abstractions.IDataService
{
}
