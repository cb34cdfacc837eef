/*
 * Declares DataService's primary constructor, which takes a logger and a network service and keeps
 * them in read-only fields shared by the class's partial parts.
 */
using Microsoft.Extensions.Logging;
using Bririvo.Common;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions;
using Bririvo.Services.Data.Mobile.GALDEVAN.Abstractions.Models;
using Bririvo.Services.Net.Mobile.Abstractions;

namespace Bririvo.Services.Data.Mobile.GALDEVAN;

public partial class DataService(
    ILogger<DataService> logger,
    INetService netService) : IDataService
{
    /// <summary>
    /// This field is typed as the non-generic ILogger, which the injected
    /// ILogger&lt;DataService&gt; implements.
    /// </summary>
    private readonly ILogger _logger = logger;
    private readonly INetService _netService = netService;
}
