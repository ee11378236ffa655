using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

public delegate object ctor();

public class SimpleXmlSerializer
{
    /// <summary>
    /// Factory used by LoadFromStringCtor; it must be set before that method is called, or the call
    /// throws.
    /// </summary>
    public ctor Methode;

    private static XmlWriterSettings Settings = new XmlWriterSettings { Indent = true, IndentChars = "\t", Encoding = Encoding.UTF8 };

    /// <summary>
    /// Saves the object to file using XML serialization.
    /// </summary>
    /// <param name="data">object to save</param>
    /// <param name="fileName">name of the file to save to</param>
    /// <returns>the filename</returns>
    public string SaveToFile(object data, string fileName)
    {
        using (Stream stream = File.Create(fileName))
        {
            // The writer is not flushed or disposed inside the using block, so the output depends
            // on the stream being written as it is closed.
            XmlWriter writer = XmlWriter.Create(stream, Settings);
            XmlSerializer serializer = new XmlSerializer(data.GetType());
            serializer.Serialize(writer, data);
        }
        return fileName;
    }

    /// <summary>
    /// Loads the object from file using XML serialization.
    /// </summary>
    /// <param name="fileName">name of the file to retrieve</param>
    /// <returns>An object of the given type</returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public T LoadFromFile<T>(string fileName)
    {
        T data = default(T);
        // A missing file returns default(T), null for reference types, with no error. Bad XML
        // still throws after the stream is closed.
        if (File.Exists(fileName))
        {
            Stream stream = File.OpenRead(fileName);
            try
            {
                XmlReader reader = XmlReader.Create(stream);
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                data = (T)serializer.Deserialize(reader);
            }
            finally
            {
                stream?.Dispose();
            }
        }
        return data;
    }

    /// <summary>
    /// Saves the object to a string using XML serialization.
    /// </summary>
    /// <param name="data">object to save</param>
    /// <returns>string representing the object</returns>
    public string SaveToString(object data)
    {
        StringBuilder sb = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(sb, Settings))
        {
            XmlSerializer serializer = new XmlSerializer(data.GetType());
            serializer.Serialize(writer, data);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Loads the object from a string using XML serialization.
    /// </summary>
    /// <param name="xml">string representing the object</param>
    /// <returns>instance of the object returned</returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public T LoadFromString<T>(string xml)
    {
        T data = default(T);
        using (TextReader reader = new StringReader(xml))
        {
            // XmlResolver is null, so external entities and DTD references in the text are not
            // fetched.
            using (XmlReader xreader = new XmlTextReader(reader) { XmlResolver = null })
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                data = (T)serializer.Deserialize(xreader);
            }
        }
        return data;
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public T LoadFromString<T>(string xml, XmlSerializer xs)
    {
        T data = default(T);
        using (TextReader reader = new StringReader(xml))
        {
            using (XmlReader xreader = new XmlTextReader(reader) { XmlResolver = null })
            {
                data = (T)xs.Deserialize(xreader);
            }
        }
        return data;
    }

    public T LoadFromStringCtor<T>(string xml)
    {
        // The object from Methode is replaced by the deserialized one; it is kept only if
        // Deserialize throws, and then it is not returned.
        T data = (T)Methode.Invoke();
        using (TextReader reader = new StringReader(xml))
        {
            using (XmlReader xreader = new XmlTextReader(reader) { XmlResolver = null })
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                data = (T)serializer.Deserialize(xreader);
            }
        }
        return data;
    }
}
