// Stand-in for the maker's MToolKit toolkit (XAML event-to-command): written from SoltaRix's callers.
// Use: <fw:EventToCommand.Commands><fw:EventCommand EventName="Loaded" Command="{Binding LoadedCommand}" CommandParameter="{Binding ElementName=win}"/></fw:EventToCommand.Commands>
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Runs Command when the element raises EventName, with an EventCommandParameter {Sender, EventArgs, Parameter}.
    /// </summary>
    public class EventCommand : Freezable
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(EventCommand));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(EventCommand));

        public string EventName { get; set; }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        internal void Attach(DependencyObject target)
        {
            var eventInfo = target.GetType().GetEvent(EventName);
            var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this,
                typeof(EventCommand).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(target, handler);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            var parameter = new EventCommandParameter { Sender = sender, EventArgs = e, Parameter = CommandParameter };
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventCommand();
        }
    }

    /// <summary>
    /// The event commands of one element.
    /// </summary>
    public class EventCommandCollection : FreezableCollection<EventCommand>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new EventCommandCollection();
        }
    }

    /// <summary>
    /// The attached property that holds an element's event commands and hooks each to its event.
    /// </summary>
    public static class EventToCommand
    {
        public static readonly DependencyProperty CommandsProperty =
            DependencyProperty.RegisterAttached("CommandsInternal", typeof(EventCommandCollection), typeof(EventToCommand));

        public static EventCommandCollection GetCommands(DependencyObject target)
        {
            var commands = (EventCommandCollection)target.GetValue(CommandsProperty);
            if (commands == null)
            {
                commands = new EventCommandCollection();
                ((INotifyCollectionChanged)commands).CollectionChanged += (s, e) =>
                {
                    foreach (EventCommand command in e.NewItems ?? new EventCommand[0])
                    {
                        command.Attach(target);
                    }
                };
                target.SetValue(CommandsProperty, commands);
            }
            return commands;
        }
    }
}
