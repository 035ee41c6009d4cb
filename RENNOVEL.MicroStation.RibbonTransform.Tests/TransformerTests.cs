/*
 * Tests for Transformer. A helper writes the source XML, and optionally a pre-existing output
 * file, into a fresh temporary folder, runs Transformer.Transform, then reads the result back with
 * line endings normalized. The tests compare that text with expected XML in which namespaces are
 * dropped and Name or KeyIn child elements become attributes.
 */
using System;
using System.IO;
using RENNOVEL.MicroStation.RibbonTransform;
using Xunit;

namespace RENNOVEL.MicroStation.RibbonTransform.Tests
{
    public class TransformerTests
    {
        /// <summary>
        /// Returns the text Transform wrote, so each test needs only input and expected strings.
        /// </summary>
        private static string Convert(string sourceXml, string existingOutput = null)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var source = Path.Combine(folder, "source.xml");
            var output = Path.Combine(folder, "output.xml");
            File.WriteAllText(source, sourceXml);
            // With existingOutput set, the output file exists before Transform runs, which lets a
            // test check that it is replaced.
            if (existingOutput != null)
            {
                File.WriteAllText(output, existingOutput);
            }
            Transformer.Transform(source, output);
            var result = File.ReadAllText(output);
            Directory.Delete(folder, true);
            // Normalizing to "\n" lets the expected literals match on any platform's line endings.
            return result.ReplaceLineEndings("\n");
        }

        [Fact]
        public void GetResourceTextFile_NotEmbedded_ThrowsNamingTheResource()
        {
            // Assert.Throws passes only for exactly Exception, not a subclass.
            var error = Assert.Throws<Exception>(() => Transformer.GetResourceTextFile("Missing.xslt"));
            Assert.Contains("RENNOVEL.MicroStation.RibbonTransform.Missing.xslt", error.Message);
        }

        [Fact]
        public void Transform_NamespacedRibbon_OverwritesOutputInAttributeForm()
        {
            // The 2000-character filler is longer than the result, so any leftover "x" characters
            // would survive TrimEnd and fail the comparison.
            var result = Convert(
                "<Ribbon xmlns=\"MstnRibbon.01.00\">\n" +
                "  <RibbonGroup>\n" +
                "    <Name>Draw</Name>\n" +
                "    <RibbonButton><Name>Line</Name><KeyIn>place line</KeyIn></RibbonButton>\n" +
                "    <RibbonButton><Name>Arc</Name><KeyIn>place arc</KeyIn></RibbonButton>\n" +
                "  </RibbonGroup>\n" +
                "</Ribbon>\n",
                new string('x', 2000));

            Assert.Equal(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<Ribbon>\n" +
                "  <RibbonGroup Name=\"Draw\">\n" +
                "    <RibbonButton Name=\"Line\" KeyIn=\"place line\" />\n" +
                "    <RibbonButton Name=\"Arc\" KeyIn=\"place arc\" />\n" +
                "  </RibbonGroup>\n" +
                "</Ribbon>",
                result.TrimEnd());
        }

        [Fact]
        public void Transform_KeepsEmptyElementsElementsWithAttributesAndComments()
        {
            // Prefixed and foreign-namespace names lose their prefixes, while the comment, the
            // empty Separator and the attributed Label are kept.
            var result = Convert(
                "<r:Ribbon xmlns:r=\"MstnRibbon.01.00\" xmlns:m=\"urn:example:meta\">\n" +
                "  <!-- home tab -->\n" +
                "  <r:RibbonTab>\n" +
                "    <r:Name>Home</r:Name>\n" +
                "    <r:Separator/>\n" +
                "    <r:Label m:id=\"l1\">Text</r:Label>\n" +
                "  </r:RibbonTab>\n" +
                "</r:Ribbon>\n");

            Assert.Equal(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<Ribbon>\n" +
                "  <!-- home tab -->\n" +
                "  <RibbonTab Name=\"Home\">\n" +
                "    <Separator />\n" +
                "    <Label id=\"l1\">Text</Label>\n" +
                "  </RibbonTab>\n" +
                "</Ribbon>",
                result.TrimEnd());
        }
    }
}
