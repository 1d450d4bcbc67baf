// Stand-in for the Syncfusion Android controls (PDF viewer, radial menu): compile shapes only, no behaviour.
namespace Syncfusion.SfPdfViewer.Android
{
    public class SfPdfViewer : global::Android.Widget.FrameLayout
    {
        protected SfPdfViewer() { }
        public void LoadDocument(System.IO.Stream stream) { }
        public void Unload() { }
    }
}
namespace Syncfusion.SfRadialMenu.Android
{
    public class SfRadialMenu : global::Android.Widget.FrameLayout { protected SfRadialMenu() { } }
    public enum Orientation { }
}
namespace Syncfusion.SfRadialMenu { internal static class Placeholder { } }
namespace Syncfusion.SfTreeView { internal static class Placeholder { } }
namespace Syncfusion.SfTextInputLayout { internal static class Placeholder { } }
namespace Syncfusion.SfTextInputLayout.Droid { internal static class Placeholder { } }
namespace Syncfusion.SfSlider { internal static class Placeholder { } }
namespace Syncfusion.SfSlider.Renderer.AndroidView { internal static class Placeholder { } }
namespace Syncfusion.SfSlider.Enums { internal static class Placeholder { } }
namespace Syncfusion.SfRating.Android { internal static class Placeholder { } }
namespace Syncfusion.SfExpander { internal static class Placeholder { } }
namespace Syncfusion.SfDataGrid { internal static class Placeholder { } }
namespace Syncfusion.SfBusyIndicator.Android { internal static class Placeholder { } }
namespace Syncfusion.Android.Buttons { internal static class Placeholder { } }
