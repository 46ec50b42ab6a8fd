// Stand-in for the CAD host's command system (SpaceClaim.Api.V22), written from the add-in's
// calls only. A command is a named object with text, hint, image, enabled and checked states and
// an optional control state; Update() raises Updating, Execute raises Executing. The host's own
// commands that the add-in runs by name (Save, Select, SmtConvert, ...) are registered by Host.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SpaceClaim.Api.V22
{
    public delegate void Task();

    public class ExecutionContext
    {
        internal ExecutionContext(Window window)
        {
            Window = window;
        }

        public Window Window { get; }
        /// <summary>The command's data recorded in the journal, replayed with it.</summary>
        public string Data { get; set; }
    }

    public class CommandTextChangedEventArgs : EventArgs
    {
        internal CommandTextChangedEventArgs(string oldText, string newText)
        {
            OldText = oldText; NewText = newText;
        }

        public string OldText { get; }
        public string NewText { get; }
    }

    public class CommandExecutingEventArgs : EventArgs
    {
        internal CommandExecutingEventArgs(ExecutionContext context, Rectangle buttonRect)
        {
            Context = context; ButtonRect = buttonRect;
        }

        public ExecutionContext Context { get; }
        public Rectangle ButtonRect { get; }
    }

    public class Command
    {
        static readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

        Command(string name)
        {
            Name = name;
        }

        string text = "";

        public static Command Create(string name)
        {
            if (commands.ContainsKey(name))
                throw new InvalidOperationException("A command named " + name + " already exists.");
            var c = new Command(name);
            commands[name] = c;
            return c;
        }

        public static Command GetCommand(string name) => commands.TryGetValue(name, out Command c) ? c : null;
        public static ICollection<Command> AllCommands => commands.Values.ToList();

        /// <summary>Runs the named command as a click would.</summary>
        public static void Execute(string name)
        {
            Command c = GetCommand(name);
            if (c == null)
                throw new ArgumentException("No command named " + name);
            c.Execute();
        }

        public string Name { get; }
        public string Hint { get; set; }
        public Image Image { get; set; }
        public Image HintImage { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool IsChecked { get; set; }
        public bool IsVisible { get; set; } = true;
        ControlState controlState;

        /// <summary>The option control's state; a combo box shows its chosen item as the text.</summary>
        public ControlState ControlState
        {
            get => controlState;
            set
            {
                controlState = value;
                if (value is ComboBoxState combo)
                    Text = combo.SelectedItem;
            }
        }

        public string Text
        {
            get => text;
            set
            {
                string old = text;
                text = value ?? "";
                if (old != text)
                    TextChanged?.Invoke(this, new CommandTextChangedEventArgs(old, text));
            }
        }

        public event EventHandler Updating;
        public event EventHandler<CommandExecutingEventArgs> Executing;
        public event EventHandler<CommandTextChangedEventArgs> TextChanged;

        /// <summary>Asks the command to refresh its state (the add-in's OnUpdate).</summary>
        public void Update()
        {
            Updating?.Invoke(this, EventArgs.Empty);
        }

        public void Execute()
        {
            Executing?.Invoke(this, new CommandExecutingEventArgs(new ExecutionContext(Window.ActiveWindow), Rectangle.Empty));
        }

        /// <summary>Removes every command (a new session of the host).</summary>
        public static void ClearAll()
        {
            commands.Clear();
        }

        public override string ToString() => Name;
    }

    public abstract class ControlState
    {
    }

    public class SpinBoxState : ControlState
    {
        SpinBoxState(double value, double min, double max)
        {
            Value = value; MinimumValue = min; MaximumValue = max;
        }

        public static SpinBoxState Create(double value, double minimumValue, double maximumValue) =>
            new SpinBoxState(Math.Max(minimumValue, Math.Min(maximumValue, value)), minimumValue, maximumValue);

        public double Value { get; }
        public double MinimumValue { get; }
        public double MaximumValue { get; }
    }

    public class ComboBoxState : ControlState
    {
        ComboBoxState(IList<string> items, int selectedIndex)
        {
            Items = items.ToList(); SelectedIndex = selectedIndex;
        }

        public static ComboBoxState CreateFixed(IEnumerable<string> items, int selectedIndex) => new ComboBoxState(items.ToList(), selectedIndex);
        public IList<string> Items { get; }
        public int SelectedIndex { get; }
        public string SelectedItem => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;
    }

    /// <summary>Groups model changes into one undoable step; the stand-in just runs the task.</summary>
    public static class WriteBlock
    {
        public static void ExecuteTask(string description, Task task)
        {
            task();
        }
    }

    public static class Api
    {
        static readonly List<object> kept = new List<object>();

        /// <summary>Keeps an object from being collected.</summary>
        public static void KeepAlive(object obj, bool keep)
        {
            if (keep)
                kept.Add(obj);
            else
                kept.Remove(obj);
        }
    }
}
