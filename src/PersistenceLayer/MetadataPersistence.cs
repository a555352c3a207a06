using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace JaldeMex.Automation.SoMachineBasic.PersistenceLayer
{
    public interface IMetadataPersistence
    {
        object ConvertMetadatasCompiloToPc(byte[] metadata, Version projectVersion);
    }

    /// <summary>
    /// The metadata stored in the controller are a UTF-8 XML document; its root may carry the "Version" of the
    /// project that wrote it.
    /// </summary>
    public class MetadataPersistence : IMetadataPersistence
    {
        /// <returns>the parsed XDocument; null when the bytes are not an XML document, or when the root's
        /// Version is not a version or is newer than projectVersion</returns>
        public object ConvertMetadatasCompiloToPc(byte[] metadata, Version projectVersion)
        {
            if (metadata == null)
            {
                return null;
            }

            XDocument document;
            try
            {
                using (var stream = new MemoryStream(metadata))
                {
                    document = XDocument.Load(stream);
                }
            }
            catch (XmlException)
            {
                return null;
            }

            string versionText = (string)document.Root.Attribute("Version");
            Version version;
            if (versionText != null && (!Version.TryParse(versionText, out version) || (projectVersion != null && version > projectVersion)))
            {
                return null;
            }

            return document;
        }
    }
}
