/*
 * Saves a DataTable as an Excel XML spreadsheet (SpreadsheetML) in the layout that
 * XMLReader.Import reads back. WriteToXML opens a UTF-8, indented XmlTextWriter on the path.
 * SerializeToXMLElement then emits the workbook skeleton, one header row of column names and one
 * row per DataRow, and WriteCell writes each cell with its text escaped by hand. Both levels catch
 * and log exceptions and report failure as false, and the writer is closed whether or not an error
 * occurred.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Text;
using LoggerIF;

namespace Components.XMLParser
{
    /// <summary>
    /// Writes XML data to a file.
    /// </summary>
    public class XMLWriter
    {
        /// <summary>
        /// Writes to XML Excel-associated format.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="m_contact">The m_contact.</param>
        /// <returns></returns>
        public static bool WriteToXML(string fileName, DataTable m_contact)
        {
            //Start profile
            bool boolResult = false;
            XmlTextWriter xmlWriter = null;
            try
            {
                //Serialize profile & write datatype
                xmlWriter = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;
                // A false result from serialization passes straight through; this catch handles
                // failures in creating the writer or flushing.
                boolResult = SerializeToXMLElement(xmlWriter, fileName, m_contact);
                xmlWriter.Flush();
            }
            catch (Exception e)
            {
                CErrorLog.writeError(string.Format("[XMLWriter-WriteToXML] {0}", e.Message));
                boolResult = false;
            }
            finally
            {
                if (xmlWriter != null)
                {
                    // Also runs after a serialization error, so a partly written file is still
                    // closed.
                    xmlWriter.Close();
                }
            }
            return boolResult;
        }

        /// <summary>
        /// Serializes to XML element.
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        /// <param name="fileName"></param>
        /// <param name="m_contact"></param>
        /// <returns></returns>
        private static bool SerializeToXMLElement(XmlTextWriter xmlWriter, string fileName, DataTable m_contact)
        {
            bool boolResult = true;
            if (xmlWriter == null)
            {
                return false;
            }
            try
            {
                xmlWriter.WriteStartDocument();
                // The mso-application instruction marks the XML as an Excel workbook.
                xmlWriter.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");

                //Begin write sceleton XML
                xmlWriter.WriteStartElement("Workbook", "urn:schemas-microsoft-com:office:spreadsheet");
                xmlWriter.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
                xmlWriter.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
                xmlWriter.WriteAttributeString("xmlns", "ss", null, "urn:schemas-microsoft-com:office:spreadsheet");
                xmlWriter.WriteAttributeString("xmlns", "html", null, "http://www.w3.org/TR/REC-html40");

                xmlWriter.WriteStartElement("Styles");

                xmlWriter.WriteStartElement("Style");
                xmlWriter.WriteAttributeString("ss", "ID", null, "Default");
                xmlWriter.WriteStartElement("NumberFormat");
                // Format @ makes cells text by default, so numeric-looking values keep their exact
                // characters, such as leading zeros.
                xmlWriter.WriteAttributeString("ss", "Format", null, "@");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Style");
                xmlWriter.WriteAttributeString("ss", "ID", null, "Header");
                xmlWriter.WriteStartElement("Alignment");
                // The Header style wraps long column names inside the fixed column width.
                xmlWriter.WriteAttributeString("ss", "WrapText", null, "1");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Worksheet");
                // The sheet is named after the file: contacts.xml gives a sheet called contacts.
                xmlWriter.WriteAttributeString("ss", "Name", null, System.IO.Path.GetFileNameWithoutExtension(fileName));

                xmlWriter.WriteStartElement("Table");
                xmlWriter.WriteAttributeString("ss", "DefaultColumnWidth", null, "150");

                //Write column name
                xmlWriter.WriteStartElement("Row");
                // Header cells carry the Header style; XMLReader reads this first Row back as the
                // column names.
                foreach (DataColumn column in m_contact.Columns)
                {
                    WriteCell(xmlWriter, "String", column.ColumnName.ToString(), "Column");
                }
                xmlWriter.WriteEndElement();

                //write data
                foreach (DataRow row in m_contact.Rows)
                {
                    xmlWriter.WriteStartElement("Row");
                    for (int i = 0; i < m_contact.Columns.Count; i++)
                    {
                        // Every value is written with type String, and DBNull becomes an empty
                        // string through ToString; no ss:Index is written, so the reader numbers
                        // these rows 2, 3 and onward.
                        WriteCell(xmlWriter, "String", row[i].ToString(), "Row");
                    }//for
                    xmlWriter.WriteEndElement();
                }//foreach

                // Closes Table, Worksheet and Workbook, in that order.
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            catch (Exception e)
            {
                // WriteToXML still flushes and closes the writer, keeping whatever was written so
                // far.
                boolResult = false;
                CErrorLog.writeError(string.Format("[XMLWriter-SerializeToXMLElement]{0}", e.Message));
            }
            return boolResult;
        }

        /// <summary>
        /// Converts real text to escaped characters.
        /// into XML file.
        /// </summary>
        /// <param name="strValue">Excel value from XML file</param>
        /// <returns></returns>
        private static string EscapeSpecialChars(string strValue)
        {
            //convert escape text
            strValue = strValue.Replace("&", "&amp;");
            // & was replaced first so the & of entities added here is not escaped again: a<b
            // becomes a&lt;b, not a&amp;lt;b.
            strValue = strValue.Replace("<", "&lt;");
            strValue = strValue.Replace(">", "&gt;");
            // Line feeds become a character reference, which the reader's decoding turns back into
            // a line break.
            strValue = strValue.Replace("\n", "&#10;");
            return strValue;
        }

        /// <summary>
        /// Writes the cell.
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        /// <param name="attribute">The attribute.</param>
        private static void WriteCell(XmlTextWriter xmlWriter, string type, string value, string attribute)
        {
            xmlWriter.WriteStartElement("Cell");
            // Only the header row passes Column, so data cells use the Default style.
            if (attribute =="Column")
            {
                xmlWriter.WriteAttributeString("ss", "StyleID", null, "Header");
            }
            // A null value produces an empty Cell element with no Data child.
            if (value != null)
            {
                xmlWriter.WriteStartElement("Data");
                xmlWriter.WriteAttributeString("ss", "Type", null, type);
                //Raw text
                xmlWriter.WriteRaw(EscapeSpecialChars(value));
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }
    }
}
