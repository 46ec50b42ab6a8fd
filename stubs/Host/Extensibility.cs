// Stand-in for the CAD host's extensibility API (SpaceClaim.Api.V22.Extensibility and the
// application object), written from the add-in's calls only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Extensibility
{
    /// <summary>Ties a command to the methods that initialise, update and execute it.</summary>
    public class CommandCapsule
    {
        public CommandCapsule(string name, string text) : this(name, text, null, null)
        {
        }

        public CommandCapsule(string name, string text, Image image, string hint)
        {
            Name = name; Text = text; Image = image; Hint = hint;
        }

        public string Name { get; }
        public string Text { get; }
        public Image Image { get; }
        public string Hint { get; }
        public Command Command { get; private set; }

        /// <summary>Creates the command and connects its handlers.</summary>
        public void Initialize()
        {
            Command = Command.Create(Name);
            Command.Text = Text;
            Command.Image = Image;
            Command.Hint = Hint;
            Command.Updating += (s, e) => OnUpdate(Command);
            Command.Executing += (s, e) => OnExecute(Command, e.Context, e.ButtonRect);
            OnInitialize(Command);
        }

        protected virtual void OnInitialize(Command command)
        {
        }

        protected virtual void OnUpdate(Command command)
        {
        }

        protected virtual void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }
    }

    /// <summary>The base of an add-in class that the host loads.</summary>
    public abstract class AddIn
    {
        /// <summary>Runs Windows Forms code on the host's UI thread.</summary>
        public static void ExecuteWindowsFormsCode(ThreadStart code)
        {
            code();
        }
    }

    /// <summary>A page of the host's Options dialog.</summary>
    public abstract class OptionsPage
    {
        /// <summary>The command that gives the page its caption.</summary>
        public abstract Command Command { get; }
        /// <summary>Builds the page's control when the dialog opens.</summary>
        public abstract Control CreateControl();
        /// <summary>Fills the control when the dialog opens.</summary>
        public abstract void OnLoad(Control pageControl);
        /// <summary>Called when the dialog is closed with OK.</summary>
        public abstract void OnSave(Control pageControl);
    }

    public class SelectionResult
    {
        SelectionResult(string text, ICollection<IDocObject> objects)
        {
            Text = text; Objects = objects;
        }

        public static SelectionResult Create(string text, ICollection<IDocObject> objects) => new SelectionResult(text, objects);
        public string Text { get; }
        public ICollection<IDocObject> Objects { get; }
    }

    public abstract class SelectionHandler
    {
        internal abstract Type ObjectType { get; }
        internal abstract ICollection<SelectionResult> Create(IDocObject selected);
    }

    /// <summary>Offers "select similar" results for a selected object of type T.</summary>
    public abstract class SelectionHandler<T> : SelectionHandler where T : class
    {
        internal override Type ObjectType => typeof(T);
        internal override ICollection<SelectionResult> Create(IDocObject selected) => CreateSelectionResults(selected as T);
        public abstract ICollection<SelectionResult> CreateSelectionResults(T selectedObject);
    }
}

namespace SpaceClaim.Api.V22
{
    public enum ContextMenuId
    {
        DesignTreeEmpty,
        ObjectMultipleText,
        Other
    }

    public class ContextMenu
    {
        public ContextMenu(ContextMenuId id)
        {
            Id = id;
        }

        public ContextMenuId Id { get; }
        public List<Command[]> Groups { get; } = new List<Command[]>();

        public void AddGroup(Command[] commands)
        {
            Groups.Add(commands);
        }
    }

    public class ContextMenuEventArgs : EventArgs
    {
        public ContextMenuEventArgs(ContextMenu menu)
        {
            ContextMenu = menu;
        }

        public ContextMenu ContextMenu { get; }
    }

    /// <summary>The host application: its options pages, selection handlers and context-menu
    /// event.</summary>
    public static class Application
    {
        public static readonly List<OptionsPage> OptionsPages = new List<OptionsPage>();
        public static readonly List<SelectionHandler> SelectionHandlers = new List<SelectionHandler>();

        public static event EventHandler<ContextMenuEventArgs> ContextMenuOpening;

        internal static void ClearContextMenuHandlers()
        {
            ContextMenuOpening = null;
        }

        public static void AddOptionsPage(OptionsPage page)
        {
            OptionsPages.Add(page);
        }

        public static void AddSelectionHandler<T>(SelectionHandler<T> handler) where T : class
        {
            SelectionHandlers.Add(handler);
        }

        /// <summary>Raises ContextMenuOpening for a menu, as a right-click would.</summary>
        public static ContextMenu OpenContextMenu(ContextMenuId id)
        {
            var menu = new ContextMenu(id);
            ContextMenuOpening?.Invoke(null, new ContextMenuEventArgs(menu));
            return menu;
        }

        /// <summary>The "select similar" results that the handlers give for an object.</summary>
        public static List<SelectionResult> GetSelectionResults(IDocObject selected)
        {
            var results = new List<SelectionResult>();
            foreach (SelectionHandler h in SelectionHandlers)
                if (h.ObjectType.IsInstanceOfType(selected))
                    results.AddRange(h.Create(selected));
            return results;
        }

        /// <summary>The host's main window, as the owner of the add-in's forms.</summary>
        public static IWin32Window MainWindow { get; set; }
    }

    public static class JournalMethods
    {
        public static readonly List<string> AutoLoadAddIns = new List<string>();

        /// <summary>Records in the journal that the add-in is to be loaded when it is replayed.</summary>
        public static void RecordAutoLoadAddIn(string id, string manifest)
        {
            AutoLoadAddIns.Add(id);
        }
    }
}
