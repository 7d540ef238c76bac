/*
 * Draws a ring-shaped progress indicator on its own canvas. Every bindable property is registered
 * through the local Create helper, so any change invalidates the view and Draw runs again with the
 * current values. Draw paints the whole ring in ProgressColorStart, then an arc in
 * ProgressColorEnd over it, then Title above and Text below the centre line. All geometry comes
 * from CircleDiameter and StrokeWidth; dirtyRect and the view's own size are not read.
 */
namespace Stoercode.Drawables;

/// <summary>
///     Round progress bar: a ring filled clockwise by <see cref="Progress"/> (0..1), with title and text inside.
/// </summary>
public class CircularProgressBar : GraphicsView, IDrawable
{
    /// <summary>
    /// Sizes default to 0, so a bar with no CircleDiameter set draws into a zero-sized square.
    /// </summary>
    public static readonly BindableProperty ProgressProperty = Create(nameof(Progress), typeof(double), 0d);
    public static readonly BindableProperty TitleProperty = Create(nameof(Title), typeof(string), "");
    public static readonly BindableProperty TextProperty = Create(nameof(Text), typeof(string), "");
    public static readonly BindableProperty ProgressColorEndProperty = Create(nameof(ProgressColorEnd), typeof(Color), Colors.Green);
    public static readonly BindableProperty ProgressColorStartProperty = Create(nameof(ProgressColorStart), typeof(Color), Colors.LightGray);
    public static readonly BindableProperty CircleDiameterProperty = Create(nameof(CircleDiameter), typeof(double), 0d);
    public static readonly BindableProperty StrokeWidthProperty = Create(nameof(StrokeWidth), typeof(double), 0d);
    public static readonly BindableProperty TextSizeProperty = Create(nameof(TextSize), typeof(double), 0d);
    public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), typeof(Color), Colors.Black);

    public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public Color ProgressColorEnd { get => (Color)GetValue(ProgressColorEndProperty); set => SetValue(ProgressColorEndProperty, value); }
    public Color ProgressColorStart { get => (Color)GetValue(ProgressColorStartProperty); set => SetValue(ProgressColorStartProperty, value); }
    public double CircleDiameter { get => (double)GetValue(CircleDiameterProperty); set => SetValue(CircleDiameterProperty, value); }
    public double StrokeWidth { get => (double)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
    public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
    public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

    public CircularProgressBar()
    {
        // The view is its own drawable, so Draw below is what GraphicsView calls on each
        // invalidation.
        Drawable = this;
    }

    public void Draw(ICanvas canvas, RectF dirtyRect)
    {
        float size = (float)CircleDiameter;
        float stroke = (float)StrokeWidth;
        // The ring is inset by half the stroke because a stroke is centred on its path; with
        // diameter 100 and stroke 10 the rectangle is (5, 5, 90, 90) and the stroke spans exactly
        // 0..100.
        var ring = new RectF(stroke / 2, stroke / 2, size - stroke, size - stroke);

        canvas.StrokeSize = stroke;
        canvas.StrokeColor = ProgressColorStart;
        // The full ellipse goes first so the progress arc drawn next lies on top of it.
        canvas.DrawEllipse(ring);
        canvas.StrokeColor = ProgressColorEnd;
        // The end angle is 90 minus the clamped share of 360 degrees, drawn clockwise and open:
        // Progress 0.25 gives end angle 0, a 90-degree arc; 1 gives -270, the full circle; 1.5 is
        // clamped to 1 and -0.2 to 0.
        canvas.DrawArc(ring, 90, 90 - (float)(Math.Clamp(Progress, 0, 1) * 360), true, false);

        canvas.FontColor = TextColor;
        canvas.FontSize = (float)TextSize;
        // Title fills the upper half with bottom alignment and Text the lower half with top
        // alignment, so both sit against the horizontal centre line, in the same font size and
        // colour.
        canvas.DrawString(Title, 0, 0, size, size / 2, HorizontalAlignment.Center, VerticalAlignment.Bottom);
        canvas.DrawString(Text, 0, size / 2, size, size / 2, HorizontalAlignment.Center, VerticalAlignment.Top);
    }

    private static BindableProperty Create(string name, Type type, object defaultValue)
    {
        // The propertyChanged callback casts the bindable back to this class and calls Invalidate,
        // which is why setting any of these properties redraws the bar.
        return BindableProperty.Create(name, type, typeof(CircularProgressBar), defaultValue,
            propertyChanged: (bindable, _, _) => ((CircularProgressBar)bindable).Invalidate());
    }
}
