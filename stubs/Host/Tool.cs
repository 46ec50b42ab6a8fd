// Stand-in for the CAD host's interactive tools (SpaceClaim.Api.V22), written from the add-in's
// calls only. A tool set on a window gets its options panel (the option commands named in its
// options XML) and its tool-guide buttons (commands); picks reach it through AdjustSelection.
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Display
{
    /// <summary>A preview drawn by a tool; the stand-in draws nothing.</summary>
    public class Graphic
    {
    }
}

namespace SpaceClaim.Api.V22
{
    public class ToolGuideLayout
    {
        public List<Command> Buttons { get; } = new List<Command>();

        public void AddButton(Command command)
        {
            Buttons.Add(command);
        }

        /// <summary>A group of buttons shown in rows of the given width.</summary>
        public void AddButtonGroup(int columns, Command[] commands)
        {
            Buttons.AddRange(commands);
        }
    }

    public abstract class Tool
    {
        protected Tool(InteractionMode mode)
        {
            InteractionMode = mode;
        }

        public InteractionMode InteractionMode { get; }
        public Window Window { get; private set; }
        public virtual string OptionsXml => null;
        public Display.Graphic Rendering { get; set; }
        public string StatusText { get; set; }
        public ToolGuideLayout ToolGuideLayout { get; private set; }

        protected void SetToolGuideLayout(ToolGuideLayout layout)
        {
            ToolGuideLayout = layout;
        }

        internal void Start(Window window)
        {
            Window = window;
            OnInitialize();
            Enable(true);
        }

        internal void Enable(bool enable)
        {
            OnEnable(enable);
        }

        /// <summary>Offers an object to the tool as a pick would, at a point of it when given;
        /// returns what it keeps.</summary>
        public IDocObject Pick(IDocObject obj, Point? at = null)
        {
            IDocObject kept = AdjustSelection(obj);
            if (kept != null)
            {
                Window.ActiveContext.Selection = Window.ActiveContext.Selection.Concat(new[] { kept }).ToList();
                if (at != null)
                    Window.ActiveContext.pickPoints[kept] = at.Value;
            }
            return kept;
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnEnable(bool enable)
        {
        }

        protected virtual IDocObject AdjustSelection(IDocObject docObject) => docObject;
        protected virtual bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual bool OnDragStart(System.Drawing.Point cursorPos, Line cursorRay) => false;
        protected virtual bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay) => false;
    }
}
