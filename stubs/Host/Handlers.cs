// Stand-in for the CAD host's property displays, file handlers and sheet-metal form handlers
// (SpaceClaim.Api.V22.Extensibility), written from the add-in's calls only.
using System.Collections.Generic;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Extensibility
{
    /// <summary>A property shown in the host's Properties panel for selected objects.</summary>
    public abstract class ReadOnlyPropertyDisplay
    {
        protected ReadOnlyPropertyDisplay(string category, string name)
        {
            Category = category; Name = name;
        }

        public string Category { get; }
        public string Name { get; }
        public abstract string GetValue(IDocObject obj);
    }

    /// <summary>A property the user can also edit, optionally from a list of values.</summary>
    public abstract class SimplePropertyDisplay : ReadOnlyPropertyDisplay
    {
        protected SimplePropertyDisplay(string category, string name) : base(category, name)
        {
        }

        public virtual ICollection<string> AllowableValues => null;
        public abstract bool SetValue(IDocObject obj, string value);
    }

    public abstract class FileOpenHandler
    {
        protected FileOpenHandler(string description, string[] extensions)
        {
            Description = description; Extensions = extensions;
        }

        public string Description { get; }
        public string[] Extensions { get; }
        public abstract void OpenFile(string path, Window targetWindow);
    }

    public abstract class FileSaveHandler
    {
        protected FileSaveHandler(string description, string extension)
        {
            Description = description; Extension = extension;
        }

        public string Description { get; }
        public string Extension { get; }
        public abstract void SaveFile(string path);
    }

    public class SheetMetalFormPreview
    {
        public SheetMetalFormPreview(string name, Profile profile)
        {
            Name = name; Profile = profile;
        }

        public string Name { get; }
        public Profile Profile { get; }
    }

    /// <summary>Makes a custom sheet-metal form from a previewed profile.</summary>
    public abstract class SheetMetalFormHandler
    {
        public abstract SheetMetalFormPreview CreatePreview();
        public abstract SheetMetalForm CreateForm(DesignFace substrate, Profile profile);
    }
}
