/*
 * Validates an XML file against an XSD schema when the object is built and exposes the outcome as
 * Result. A blank path or a missing file leaves the result false. Otherwise the whole document is
 * read through a schema-validating reader; each reported error clears the flag through a callback,
 * and any exception while loading the schema or reading also clears it.
 */
using System.Xml ;
using System.Xml.Schema;
using System.IO;


namespace BatteryCheckPL.ViewModel
{
    public class XsdValidation
    {
        #region attributes
        private bool m_success;
        #endregion

        #region properties
        public bool Result
        {
            get { return m_success; }
        }
        #endregion

        #region constructor
        public XsdValidation(string xmlFile, string xsdFile)
        {
            XMLReaderValidate(xmlFile, xsdFile);
        }
        #endregion

        #region methods
        private void XMLReaderValidate(string xmlFile, string xsdFile)
        {
            m_success = false;
            XmlReader xr = null;
            if ((string.IsNullOrEmpty(xmlFile) == false) && (string.IsNullOrEmpty(xsdFile) == false)
                && (File.Exists(xmlFile) == true) && (File.Exists(xsdFile) == true))
            {
                try
                {
                    // Assumed valid up front, so only the callback or the catch block can turn it
                    // false.
                    m_success = true;
                    XmlSchemaSet schemas = new XmlSchemaSet();
                    // A null namespace adds the schema under the target namespace that the XSD
                    // itself declares.
                    schemas.Add(null, xsdFile);

                    XmlReaderSettings xmlProcessing = new XmlReaderSettings();
                    xmlProcessing.ValidationType = ValidationType.Schema;
                    xmlProcessing.Schemas = schemas;
                    xmlProcessing.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
                    xr = XmlReader.Create(xmlFile, xmlProcessing);

                    // Reading every node is what drives validation; the content itself is not
                    // used.
                    while (xr.Read())
                    {
                    }

                    if (xr != null)
                    {
                        xr.Close();
                    }
                }
                catch
                {
                    m_success = false;

                    if (xr != null)
                    {
                        xr.Close();
                    }
                }
            }
        }
        #endregion

        #region events
        /// <summary>
        /// With a handler attached, errors arrive here instead of being thrown, and reading goes on
        /// to the end.
        /// </summary>
        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            m_success = false;
        }
        #endregion
    }
}
