// Stand-in for Mono.Android (Android.Graphics, .Drawables, .Pdf): compile shapes only, no behaviour.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        public static Color Black => default;
        public static Color White => default;
        public static Color Gray => default;
        public static Color Transparent => default;
        public static Color ParseColor(string colorString) => default;
        public static Color Rgb(int red, int green, int blue) => default;
        public static implicit operator int(Color c) => 0;
    }
    public sealed class Bitmap : Java.Lang.Object
    {
        public int Width => 0;
        public int Height => 0;
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream) => false;
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter) => null;
        public sealed class CompressFormat : Java.Lang.Object
        {
            public static CompressFormat Jpeg => null;
        }
    }
    public class BitmapFactory : Java.Lang.Object
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => null;
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => null;
        public static Bitmap DecodeStream(System.IO.Stream stream) => null;
        public static Bitmap DecodeStream(System.IO.Stream stream, Rect outPadding, Options opts) => null;
        public class Options : Java.Lang.Object
        {
            public int InSampleSize { get; set; }
        }
    }
    public enum TypefaceStyle { Normal = 0, Bold = 1 }
    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default => null;
        public static Typeface DefaultBold => null;
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => null;
    }
    [Flags] public enum PaintFlags { UnderlineText = 8 }
    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Color Color { get; set; }
        public Xfermode SetXfermode(Xfermode xfermode) => xfermode;
    }
    public class Xfermode : Java.Lang.Object { }
    public class PorterDuffXfermode : Xfermode { public PorterDuffXfermode(PorterDuff.Mode mode) { } }
    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object { public static readonly Mode Lighten; }
    }
    public class Canvas : Java.Lang.Object
    {
        public int Save() => 0;
        public void Restore() { }
        public void Translate(float dx, float dy) { }
        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
    }
    public class Matrix : Java.Lang.Object
    {
        public Matrix() { }
        public bool PostRotate(float degrees) => true;
    }
    public sealed class Rect : Java.Lang.Object
    {
        public Rect() { }
    }
    public class RectF : Java.Lang.Object { public RectF(float left, float top, float right, float bottom) { } }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual int IntrinsicHeight => 0;
        public virtual int IntrinsicWidth => 0;
        public virtual ConstantState GetConstantState() => null;
        public virtual void SetAlpha(int alpha) { }
        public abstract class ConstantState : Java.Lang.Object { }
    }
    public class ColorDrawable : Drawable { public ColorDrawable() { } }
    public class BitmapDrawable : Drawable { public Android.Graphics.Bitmap Bitmap => null; }
    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        public void SetColor(int argb) { }
        public void SetCornerRadius(float radius) { }
    }
}

