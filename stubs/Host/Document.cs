// Stand-in for the CAD host's documents, custom properties and materials (SpaceClaim.Api.V22),
// written from the add-in's calls only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace SpaceClaim.Api.V22
{
    public class ImportOptions
    {
        public static ImportOptions Create() => new ImportOptions();
        public bool CleanUpBodies { get; set; }
    }

    public class Document
    {
        internal static readonly List<Document> all = new List<Document>();
        internal readonly List<Part> parts = new List<Part>();
        internal readonly List<Layer> layers = new List<Layer>();
        internal readonly List<DocumentMaterial> materials = new List<DocumentMaterial>();
        internal readonly List<DrawingSheet> sheets = new List<DrawingSheet>();

        Document(string name)
        {
            all.Add(this);
            Layer.Create(this, "Layer0", Color.Gray);
            MainPart = Part.Create(this, name);
            CustomProperties = new CustomPropertyDictionary(this);
            IsModified = false;
        }

        /// <summary>A new empty document, as the host's File > New makes.</summary>
        public static Document Create() => new Document("Design" + all.Count);

        /// <summary>Opens a file into a new document named after it. Reading the file's geometry
        /// is the host's work; only a .dxf written by the stand-in's export is read back (its
        /// lines and layers).</summary>
        public static Document Open(string path, ImportOptions options)
        {
            // The options argument is never read in this stub, whereas the host applies the given
            // import options when it reads the file.
            if (!File.Exists(path))
                throw new FileNotFoundException(path);
            var doc = new Document(System.IO.Path.GetFileNameWithoutExtension(path)) { Path = path };
            if (System.IO.Path.GetExtension(path).Equals(".dxf", StringComparison.OrdinalIgnoreCase))
                DxfFile.Read(doc, path);
            doc.IsModified = false;
            Window.Create(doc.MainPart, true);
            return doc;
        }

        /// <summary>Loads a document without opening a window on it.</summary>
        public static Document Load(string path)
        {
            var existing = all.FirstOrDefault(d => d.Path == path);
            if (existing != null)
                return existing;
            if (!File.Exists(path))
                throw new FileNotFoundException(path);
            // Only the sheet lines are read back: the parts listed in the file are not rebuilt, so
            // the loaded document holds an empty main part plus these sheets, whereas the host
            // loads the saved design itself.
            var doc = new Document(System.IO.Path.GetFileNameWithoutExtension(path)) { Path = path };
            // the drawing sheets that SaveAs listed, with their size
            foreach (string line in File.ReadAllLines(path).Where(l => l.StartsWith(SheetLine)))
            {
                int colon = line.LastIndexOf(": ");
                double[] size = line.Substring(colon + 2).Split('x').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                DrawingSheet.Create(doc, size[0], size[1]).Name = line.Substring(SheetLine.Length, colon - SheetLine.Length);
            }
            doc.IsModified = false;
            return doc;
        }

        const string SheetLine = "drawing sheet ";

        public static ICollection<Document> AllDocuments => all.ToList();
        public string Path { get; internal set; } = "";
        public Part MainPart { get; }
        public bool IsModified { get; internal set; }
        public IDictionary<string, CustomProperty> CustomProperties { get; }
        public ICollection<Part> Parts => parts.ToList();
        public ICollection<Layer> Layers => layers.ToList();
        public DocumentMaterialDictionary Materials => new DocumentMaterialDictionary(materials);
        public ICollection<DrawingSheet> DrawingSheets => sheets.Where(s => !s.IsDeleted).ToList();
        internal Layer DefaultLayer => layers.FirstOrDefault();
        public ICollection<Window> Windows => Window.AllWindows.Where(w => w.Document == this).ToList();

        public Layer GetLayer(string name) => layers.FirstOrDefault(l => l.Name == name);

        /// <summary>Copies parts that live in other documents into this one.</summary>
        public void InternalizeParts(ICollection<Part> external, bool includeSubParts)
        {
            // includeSubParts is ignored here: only the parts passed in move to this document,
            // while the host, when it is true, also internalizes the parts that those parts use.
            foreach (Part p in external.Where(p => p.Document != this))
            {
                p.doc.parts.Remove(p);
                p.doc = this;
                parts.Add(p);
            }
            Touch();
        }

        internal void Touch()
        {
            IsModified = true;
        }

        /// <summary>Saves to the given path. The host's file format is not rebuilt: the stand-in
        /// writes a plain list of the document's parts and drawing sheets (name and size, which
        /// Load reads back).</summary>
        public void SaveAs(string path)
        {
            File.WriteAllLines(path, parts.Select(p => p.Name + ": " + p.bodies.Count + " bodies, " + p.components.Count + " components")
                .Concat(DrawingSheets.Select(s => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}: {2} x {3}", SheetLine, s.Name, s.Width, s.Height))));
            Path = path;
            IsModified = false;
        }

        public void Save()
        {
            SaveAs(Path);
        }

        public void Close()
        {
            foreach (Window w in Windows)
                w.Close();
            all.Remove(this);
        }
    }

    /// <summary>A named value stored on a part.</summary>
    public class CustomPartProperty
    {
        CustomPartProperty(Part part, string name, object value)
        {
            this.part = part; Name = name; Value = value;
        }

        readonly Part part;

        public static CustomPartProperty Create(Part part, string name, object value)
        {
            var p = new CustomPartProperty(part, name, value);
            ((CustomPropertyDictionary)part.CustomProperties).Set(name, p);
            part.Document.Touch();
            return p;
        }

        public string Name { get; }
        public object Value { get; set; }

        public void Delete()
        {
            ((CustomPropertyDictionary)part.CustomProperties).Remove(Name);
        }
    }

    /// <summary>A named value stored on a document.</summary>
    public class CustomProperty
    {
        CustomProperty(Document doc, string name, object value)
        {
            this.doc = doc; Name = name; Value = value;
        }

        readonly Document doc;

        public static CustomProperty Create(Document doc, string name, object value)
        {
            var p = new CustomProperty(doc, name, value);
            ((CustomPropertyDictionary)(object)doc.CustomProperties).Set(name, p);
            doc.Touch();
            return p;
        }

        public string Name { get; }
        public object Value { get; set; }

        public void Delete()
        {
            ((CustomPropertyDictionary)(object)doc.CustomProperties).Remove(Name);
        }
    }

    /// <summary>Read-only dictionary view of the properties of a part or document; properties
    /// are added with Create and removed with Delete.</summary>
    class CustomPropertyDictionary : IDictionary<string, CustomPartProperty>, IDictionary<string, CustomProperty>
    {
        public CustomPropertyDictionary(object owner)
        {
        }

        readonly Dictionary<string, object> items = new Dictionary<string, object>();

        internal void Set(string name, object p) => items[name] = p;
        internal bool Remove(string name) => items.Remove(name);

        public bool ContainsKey(string key) => items.ContainsKey(key);
        public int Count => items.Count;
        public bool IsReadOnly => true;
        public ICollection<string> Keys => items.Keys.ToList();

        CustomPartProperty IDictionary<string, CustomPartProperty>.this[string key]
        {
            get => (CustomPartProperty)items[key];
            set => throw new NotSupportedException();
        }

        CustomProperty IDictionary<string, CustomProperty>.this[string key]
        {
            get => (CustomProperty)items[key];
            set => throw new NotSupportedException();
        }

        ICollection<CustomPartProperty> IDictionary<string, CustomPartProperty>.Values => items.Values.Cast<CustomPartProperty>().ToList();
        ICollection<CustomProperty> IDictionary<string, CustomProperty>.Values => items.Values.Cast<CustomProperty>().ToList();
        public void Add(string key, CustomPartProperty value) => throw new NotSupportedException();
        public void Add(string key, CustomProperty value) => throw new NotSupportedException();
        bool IDictionary<string, CustomPartProperty>.Remove(string key) => throw new NotSupportedException();
        bool IDictionary<string, CustomProperty>.Remove(string key) => throw new NotSupportedException();

        public bool TryGetValue(string key, out CustomPartProperty value)
        {
            bool ok = items.TryGetValue(key, out object o);
            value = o as CustomPartProperty;
            return ok;
        }

        public bool TryGetValue(string key, out CustomProperty value)
        {
            bool ok = items.TryGetValue(key, out object o);
            value = o as CustomProperty;
            return ok;
        }

        public void Add(KeyValuePair<string, CustomPartProperty> item) => throw new NotSupportedException();
        public void Add(KeyValuePair<string, CustomProperty> item) => throw new NotSupportedException();
        public void Clear() => throw new NotSupportedException();
        public bool Contains(KeyValuePair<string, CustomPartProperty> item) => items.ContainsKey(item.Key);
        public bool Contains(KeyValuePair<string, CustomProperty> item) => items.ContainsKey(item.Key);
        public void CopyTo(KeyValuePair<string, CustomPartProperty>[] array, int index) => throw new NotSupportedException();
        public void CopyTo(KeyValuePair<string, CustomProperty>[] array, int index) => throw new NotSupportedException();
        public bool Remove(KeyValuePair<string, CustomPartProperty> item) => throw new NotSupportedException();
        public bool Remove(KeyValuePair<string, CustomProperty> item) => throw new NotSupportedException();

        IEnumerator<KeyValuePair<string, CustomPartProperty>> IEnumerable<KeyValuePair<string, CustomPartProperty>>.GetEnumerator() =>
            items.Select(kv => new KeyValuePair<string, CustomPartProperty>(kv.Key, (CustomPartProperty)kv.Value)).ToList().GetEnumerator();

        IEnumerator<KeyValuePair<string, CustomProperty>> IEnumerable<KeyValuePair<string, CustomProperty>>.GetEnumerator() =>
            items.Select(kv => new KeyValuePair<string, CustomProperty>(kv.Key, (CustomProperty)kv.Value)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The materials of a document by name.</summary>
    public class DocumentMaterialDictionary
    {
        internal DocumentMaterialDictionary(IEnumerable<DocumentMaterial> materials)
        {
            items = materials.ToList();
        }

        readonly List<DocumentMaterial> items;
        public bool ContainsKey(string name) => items.Any(m => m.Name == name);
        public DocumentMaterial this[string name] => items.First(m => m.Name == name);
        public int Count => items.Count;
        public ICollection<DocumentMaterial> Values => items.ToList();
    }

    public class DocumentMaterial
    {
        DocumentMaterial(Document doc, string name, double density)
        {
            Document = doc; Name = name; Density = density;
        }

        public static DocumentMaterial Create(Document doc, string name, double density)
        {
            var m = new DocumentMaterial(doc, name, density);
            doc.materials.Add(m);
            doc.Touch();
            return m;
        }

        public Document Document { get; }
        public string Name { get; }
        public double Density { get; }
    }
}
