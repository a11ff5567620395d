/*
 * Describes cloud types in XML and reads or writes them with XmlSerializer. Load reads a file into
 * a string and passes it to LoadFromText, which deserializes through an XmlReader that refuses
 * DTDs, while Save writes the same shape back to disk. A CloudTypeDescriptor holds CloudType
 * entries, each with its sprites, a sprite-count range, an altitude band and an aspect ratio.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("CloudTypeDescriptor")]
public class CloudTypeDescriptor
{
    [XmlArray("CloudTypes")]
    [XmlArrayItem("CloudType")]
    public CloudType[] cloudTypes;

    /// <summary>
    /// The using block disposes the reader after LoadFromText returns.
    /// </summary>
    public static CloudTypeDescriptor Load(string path)
    {
        string xml = string.Empty;

        using (StreamReader reader = new StreamReader(path))
        {
            xml = reader.ReadToEnd();
            reader.Close();

            return LoadFromText(xml);
        }
    }

    public static CloudTypeDescriptor LoadFromText(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(CloudTypeDescriptor));

        XmlReaderSettings settings = new XmlReaderSettings();
        // DTDs raise an error and no resolver is set, so documents cannot pull in entity
        // definitions or outside files.
        settings.ProhibitDtd = true;
        settings.XmlResolver = null;

        using (XmlReader xmlReader = XmlReader.Create(new StringReader(text), settings))
        {
            // Malformed XML makes Deserialize throw InvalidOperationException.
            return serializer.Deserialize(xmlReader) as CloudTypeDescriptor;
        }
    }

    public void Save(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(CloudTypeDescriptor));

        // FileMode.Create replaces any existing file.
        FileStream stream = new FileStream(path, FileMode.Create);
        serializer.Serialize(stream, this);

        stream.Close();
    }
}

[Serializable]
public class CloudType
{
    /// <summary>
    /// Stored by member name, as in CloudTypeName element text CUMULUS.
    /// </summary>
    public enum CloudTypeName { CUMULUS, CUMULONIMBUS, STRATOCUMULUS, ALTOCUMULUS };

    [XmlElement("CloudTypeName")]
    public CloudTypeName cloudTypeName;

    [XmlArray("Sprites")]
    [XmlArrayItem("Sprite")]
    public CloudSprite[] sprites;

    [XmlElement("MinSprites")]
    public int minSprites;
    [XmlElement("MaxSprites")]
    public int maxSprites;


    /// <summary>
    /// CloudMachine accepts heights only strictly between these bounds.
    /// </summary>
    [XmlElement("MinAltitude")]
    public float minAltitude;
    [XmlElement("MaxAltitude")]
    public float maxAltitude;

    [XmlElement("AspectRatio")]
    public float aspectRatio;
}


[Serializable]
public class CloudSprite
{
    /// <summary>
    /// Without Xml attributes the field names are the element names; spriteIndex picks the atlas
    /// cell in CreateBillboard.
    /// </summary>
    public int spriteIndex;
    public float composition;
    public float averageSize;
    public float sizeVariance;
    public float spread;
}
