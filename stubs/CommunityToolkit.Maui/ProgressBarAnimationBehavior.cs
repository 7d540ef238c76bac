// Stands in for CommunityToolkit.Maui.Behaviors.ProgressBarAnimationBehavior of the CommunityToolkit.Maui library.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Animates the progress bar it is attached to towards <see cref="Progress"/>.
/// </summary>
public class ProgressBarAnimationBehavior : Behavior<ProgressBar>
{
    /// <summary>
    /// Backing property of <see cref="Progress"/>.
    /// </summary>
    public static readonly BindableProperty ProgressProperty =
        BindableProperty.Create(nameof(Progress), typeof(double), typeof(ProgressBarAnimationBehavior), 0.0d,
            propertyChanged: (bindable, _, _) => ((ProgressBarAnimationBehavior)bindable).AnimateProgress());

    /// <summary>
    /// Backing property of <see cref="Length"/>.
    /// </summary>
    public static readonly BindableProperty LengthProperty =
        BindableProperty.Create(nameof(Length), typeof(uint), typeof(ProgressBarAnimationBehavior), 500u);

    ProgressBar? _progressBar;

    /// <summary>
    /// The progress to animate to, 0 to 1.
    /// </summary>
    public double Progress
    {
        get => (double)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }

    /// <summary>
    /// Length of the animation, in milliseconds.
    /// </summary>
    public uint Length
    {
        get => (uint)GetValue(LengthProperty);
        set => SetValue(LengthProperty, value);
    }

    /// <inheritdoc />
    protected override void OnAttachedTo(ProgressBar bindable)
    {
        base.OnAttachedTo(bindable);
        _progressBar = bindable;
        bindable.BindingContextChanged += OnProgressBarBindingContextChanged;
        SetInheritedBindingContext(this, bindable.BindingContext);
    }

    /// <inheritdoc />
    protected override void OnDetachingFrom(ProgressBar bindable)
    {
        bindable.BindingContextChanged -= OnProgressBarBindingContextChanged;
        SetInheritedBindingContext(this, null);
        _progressBar = null;
        base.OnDetachingFrom(bindable);
    }

    void OnProgressBarBindingContextChanged(object? sender, EventArgs e)
    {
        SetInheritedBindingContext(this, _progressBar?.BindingContext);
    }

    void AnimateProgress()
    {
        if (_progressBar is null)
            return;
        try
        {
            _progressBar.ProgressTo(Progress, Length, Easing.Linear);
        }
        catch (ArgumentException)
        {
            // No animation manager reaches the bar (no platform handler above it): show the value at once.
            _progressBar.Progress = Progress;
        }
    }
}
