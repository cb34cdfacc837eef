using System;
using Google.Android.Material.BottomSheet;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

#if ANDROID
using Microsoft.Maui.ApplicationModel;
#endif

namespace Bririvo.Common.Mobile.Controls.Extensions;

public static class PageExtensions
{
#if ANDROID
    public static void ShowBottomSheet(this Page page, IView bottomSheetContent, bool dimDismiss)
    {
        var context = Platform.CurrentActivity?.Window?.DecorView.FindViewById(Android.Resource.Id.Content)?.Context;

        if (context == null)
        {
            throw new InvalidOperationException("Context is null");
        }

        var bottomSheet = new BottomSheetDialog(context);
        bottomSheet.SetContentView(bottomSheetContent.ToPlatform(page.Handler?.MauiContext ?? throw new Exception("MauiContext is null")));
        bottomSheet.Behavior.Hideable = dimDismiss;
        bottomSheet.Behavior.FitToContents = true;
        bottomSheet.Show();
    }
#endif
}
