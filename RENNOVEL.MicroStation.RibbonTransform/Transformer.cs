/*
 * Converts a ribbon XML file in two XSLT passes, using stylesheets embedded in the assembly. The
 * first pass writes into a memory stream, which is rewound and parsed as the second pass's input,
 * and the second pass writes text to the output path. Each stylesheet is read from resources and
 * compiled again on every call.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Reflection;

namespace RENNOVEL.MicroStation.RibbonTransform
{
    public class Transformer
    {

        /// <summary>
        /// Both values are resource file names, which GetResourceTextFile prefixes with the
        /// namespace to form the manifest resource name.
        /// </summary>
        private const string NAMESPACE_STYLESHEET = "MstnRibbon_01_00 Namespace Transform.xslt";
        private const string SDK_STYLESHEET = "MstnRibbon_01_00 SDK Transform.xslt";

        public static void Transform(string source, string output)
        {
            XslCompiledTransform namespace_xslt = LoadCompiledStyleSheet(NAMESPACE_STYLESHEET);

            using (var ms = new MemoryStream())
            {
                XPathDocument doc = new XPathDocument(source);
                namespace_xslt.Transform(doc, null, ms);
                // After the first pass the position sits at the stream's end, so without this the
                // second pass would read nothing.
                ms.Seek(0, SeekOrigin.Begin);
                Transform(ms, output);
            }
        }

        internal static void Transform(Stream source, string output)
        {
            XPathDocument doc = new XPathDocument(source);
            XslCompiledTransform sdk_xslt = LoadCompiledStyleSheet(SDK_STYLESHEET);
            // File.CreateText overwrites any existing file at the output path.
            using (var sw = File.CreateText(output))
            {
                sdk_xslt.Transform(doc, null, sw);
                sw.Flush();
            }
        }

        private static XslCompiledTransform LoadCompiledStyleSheet(string name)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(GetResourceTextFile(name));
            transform.Load(xmldoc);
            return transform;
        }

        public static string GetResourceTextFile(string filename)
        {
            var resourceName = "RENNOVEL.MicroStation.RibbonTransform." + filename;
            var assembly = typeof(Transformer).Assembly;
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                // GetManifestResourceStream returns null for an unknown name, so the error names
                // both the resource and the assembly.
                if (stream == null)
                {
                    throw new Exception($"Resource {resourceName} not found in {assembly.FullName}");
                }
                using (StreamReader sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
