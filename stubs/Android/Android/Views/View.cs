// Stands in for Android.Views.View of Mono.Android: a platform view, which knows its context and may carry a
// render effect (API 31).
using Android.Graphics;

namespace Android.Views;

public class View : Java.Lang.Object
{
    public View(Android.Content.Context? context) => Context = context;

    public Android.Content.Context? Context { get; }

    public RenderEffect? RenderEffect { get; private set; }

    public void SetRenderEffect(RenderEffect? renderEffect) => RenderEffect = renderEffect;
}
