// Stands in for CommunityToolkit.Maui.Behaviors.EventToCommandBehavior of the CommunityToolkit.Maui library.
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Runs <see cref="Command"/> when the named event of the element it is attached to is raised.
/// </summary>
public class EventToCommandBehavior : Behavior<VisualElement>
{
    /// <summary>
    /// Backing property of <see cref="EventName"/>.
    /// </summary>
    public static readonly BindableProperty EventNameProperty =
        BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null,
            propertyChanged: (bindable, _, _) => ((EventToCommandBehavior)bindable).HookEvent());

    /// <summary>
    /// Backing property of <see cref="Command"/>.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

    /// <summary>
    /// Backing property of <see cref="CommandParameter"/>.
    /// </summary>
    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

    static readonly MethodInfo OnEventMethod =
        typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic)!;

    VisualElement? _element;
    EventInfo? _event;
    Delegate? _handler;

    /// <summary>
    /// Name of the event that runs the command.
    /// </summary>
    public string? EventName
    {
        get => (string?)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    /// <summary>
    /// The command to run.
    /// </summary>
    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// The command's parameter; when not set, the command gets the event's arguments.
    /// </summary>
    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <inheritdoc />
    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        _element = bindable;
        bindable.BindingContextChanged += OnElementBindingContextChanged;
        SetInheritedBindingContext(this, bindable.BindingContext);
        HookEvent();
    }

    /// <inheritdoc />
    protected override void OnDetachingFrom(VisualElement bindable)
    {
        UnhookEvent();
        bindable.BindingContextChanged -= OnElementBindingContextChanged;
        SetInheritedBindingContext(this, null);
        _element = null;
        base.OnDetachingFrom(bindable);
    }

    void OnElementBindingContextChanged(object? sender, EventArgs e)
    {
        SetInheritedBindingContext(this, _element?.BindingContext);
    }

    void HookEvent()
    {
        UnhookEvent();
        if (_element is null || string.IsNullOrEmpty(EventName))
            return;

        _event = _element.GetType().GetRuntimeEvent(EventName)
            ?? throw new ArgumentException($"{_element.GetType().Name} has no event {EventName}.");
        _handler = OnEventMethod.CreateDelegate(_event.EventHandlerType!, this);
        _event.AddEventHandler(_element, _handler);
    }

    void UnhookEvent()
    {
        if (_event is not null && _element is not null)
            _event.RemoveEventHandler(_element, _handler);
        _event = null;
        _handler = null;
    }

    void OnEvent(object? sender, object? eventArgs)
    {
        object? parameter = CommandParameter ?? eventArgs;
        if (Command?.CanExecute(parameter) == true)
            Command.Execute(parameter);
    }
}

/// <summary>
/// An <see cref="EventToCommandBehavior"/> whose event passes arguments of type <typeparamref name="TType"/>.
/// </summary>
public class EventToCommandBehavior<TType> : EventToCommandBehavior
{
}
