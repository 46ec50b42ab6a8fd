// Stand-in for the CAD host's command data (SpaceClaim.Api.V22.Extensibility.CommandData<T>),
// written from the add-in's calls only.
using System.IO;
using System.Xml.Serialization;

namespace SpaceClaim.Api.V22.Extensibility
{
    /// <summary>
    /// Data that a command keeps in its execution context (for example in a journal), written as
    /// XML by ToString and read back by FromString.
    /// </summary>
    public abstract class CommandData<T> where T : CommandData<T>
    {
        /// <summary>
        /// Reads the data; null when there is none.
        /// </summary>
        public static T FromString(string data)
        {
            if (string.IsNullOrEmpty(data))
                return null;
            using (var reader = new StringReader(data))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public override string ToString()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
