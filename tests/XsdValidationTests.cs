/*
 * Tests whether XsdValidation.Result reports a match between an XML file and a schema. The schema
 * and sample files are written to a fresh temporary folder, which is deleted at the end.
 */
using System.IO;
using BatteryCheckPL.ViewModel;
using Xunit;

namespace BatteryCheck.Tests
{
    public class XsdValidationTests
    {
        [Fact]
        public void ValidatesAgainstTheSchema()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string xsd = Path.Combine(folder, "rsoc.xsd");
            File.WriteAllText(xsd,
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>" +
                "<xs:element name='RSOC'><xs:complexType><xs:sequence>" +
                "<xs:element name='Node' type='xs:int' maxOccurs='unbounded'/>" +
                "</xs:sequence></xs:complexType></xs:element></xs:schema>");
            string good = Path.Combine(folder, "good.xml");
            File.WriteAllText(good, "<RSOC><Node>80</Node></RSOC>");
            string bad = Path.Combine(folder, "bad.xml");
            // Text content fails the schema's xs:int type, so this file must be rejected.
            File.WriteAllText(bad, "<RSOC><Node>full</Node></RSOC>");

            Assert.True(new XsdValidation(good, xsd).Result);
            Assert.False(new XsdValidation(bad, xsd).Result);
            // A file that does not exist yields false instead of an exception reaching the test.
            Assert.False(new XsdValidation(Path.Combine(folder, "missing.xml"), xsd).Result);

            // The schema is rewritten with a target namespace to show that a root element
            // qualified by urn:rsoc also validates.
            File.WriteAllText(xsd,
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:rsoc' elementFormDefault='qualified'>" +
                "<xs:element name='RSOC' type='xs:int'/></xs:schema>");
            File.WriteAllText(good, "<RSOC xmlns='urn:rsoc'>80</RSOC>");
            Assert.True(new XsdValidation(good, xsd).Result);
            Directory.Delete(folder, true);
        }
    }
}
