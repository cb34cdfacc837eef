/*
 * Reads navigation query parameters into the page model: a URL-encoded "jsonModel" value is
 * decoded and handed to ApplyJson.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;

using ZXing;
using ZXing.QrCode;

using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PolyPage : AppDetailsPage, IQueryAttributable
{
    public new partial class Model
    {
        public override void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            // Without this key the model is left unchanged, and any other keys are ignored.
            if (query.ContainsKey("jsonModel"))
            {
                var json = System.Net.WebUtility.UrlDecode(query["jsonModel"]?.ToString());
                ApplyJson(json);
            }
        }
    }
}
