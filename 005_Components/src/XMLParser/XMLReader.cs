/*
 * Loads an Excel XML spreadsheet file into a DataTable of strings, repairing some malformed markup
 * in the file along the way. Import stores the path in a static field and calls LoadXMLDoc to
 * parse it. On each XmlException, ReplaceSpecialChars rewrites the offending character in place,
 * keeping a temporary copy, and LoadXMLDoc then calls itself again. The parsed Row elements go to
 * ConvertXmlNodeListToDataTable, which takes the first Row as column names, places later cells by
 * their ss:Index positions and appends a column of spreadsheet row numbers. Because the file names
 * are static, every instance and every call share the same path and temp path.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using LoggerIF;

namespace Components.XMLParser
{
    /// <summary>
    /// Reads XML data from a file.
    /// </summary>
    public class XMLReader
    {
        #region Constants
        /// <summary>
        /// Data text wrapped in these two markers has them stripped in
        /// ConvertXmlNodeListToDataTable before decoding.
        /// </summary>
        private const string CDATA_START     = "<![CDATA[";
        private const string CDATA_END       = "]]>";
        /// <summary>
        /// Name of the extra last column that holds each data row's spreadsheet row number.
        /// </summary>
        private const string ROW_INDEX       = "Excel Row Index";
        /// <summary>
        /// Compared with XmlAttribute.Name, which includes the prefix, so only an attribute written
        /// literally with the ss prefix matches.
        /// </summary>
        private const string ROW_INDEX_ATTRIBUTE = "ss:Index";
        #endregion

        #region Variables
        /// <summary>
        /// Static, so the instance properties below and all the static methods read and write this
        /// one shared path.
        /// </summary>
        private static string strFileName;
        private static string strTempFileName;
        #endregion
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get { return strFileName; }
            set { strFileName = value; }
        }
        /// <summary>
        /// Gets or sets the name of the temp file.
        /// </summary>
        /// <value>The name of the temp file.</value>
        public string TempFileName
        {
            // Set by ReplaceSpecialChars during a load; LoadXMLDoc deletes the file at this path
            // before it returns.
            get { return strTempFileName; }
            set { strTempFileName = value; }
        }

        /// <summary>
        /// Gets the excel row index.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <returns>Value of ss:Index</returns>
        private static int GetExcelRowIndex(XmlAttributeCollection attributes)
        {
            // Stays -1 when there are no attributes or no ss:Index; a non-numeric ss:Index makes
            // TryParse set 0, so callers treat any value below 1 as missing.
            int index = -1;
            if (attributes != null)
            {
                for (int j = 0; j < attributes.Count; ++j)
                {
                    XmlAttribute attr = attributes[j];
                    if (attr != null && ROW_INDEX_ATTRIBUTE.Equals(attr.Name))
                    {
                        Int32.TryParse(attr.Value, out index);
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Replaces the special chars.
        /// </summary>
        /// <param name="iLineNumber">The i line number.</param>
        /// <param name="iLinePos">The i line pos.</param>
        /// <returns></returns>
        private static bool ReplaceSpecialChars(int iLineNumber, int iLinePos)
        {
            StreamReader readerStreamReader;
            String strContent;

            string strRemark = string.Empty;
            String strContentA;
            String strContentB = string.Empty;
            bool forward = true;

            StreamWriter writerStreamWriter = null;
            try
            {
                // Inserts the suffix before the last four characters, which assumes a three-letter
                // extension: contacts.xml gives contacts_temp.xml.
                strTempFileName = strFileName.Insert(strFileName.Length - 4,"_temp");
                // The copy becomes the read source, and the catch block restores the original from
                // it.
                File.Copy(strFileName, strTempFileName, true);

                // Opening the writer truncates the original, so the file is only complete again
                // once this method finishes or the catch restores it.
                writerStreamWriter = new StreamWriter(strFileName);
                writerStreamWriter.AutoFlush = true;
                using(readerStreamReader = new StreamReader(strTempFileName))
                {
                    for (long lineNo = 0; lineNo < iLineNumber - 1; lineNo++)
                    {
                        strContent = readerStreamReader.ReadLine();
                        writerStreamWriter.WriteLine(strContent);
                    }
                    strContent = readerStreamReader.ReadLine();
                    int pos = 0;
                    if (iLinePos > 0)
                    {
                        // Takes the offending character to be two columns before the reported
                        // 1-based position: position 7 gives index 5, and position 1 gives -1,
                        // which means no repair.
                        pos = iLinePos - 2;
                    }
                    else
                    {
                        // Without a reported position, the first ampersand on the line is taken to
                        // be the cause.
                        pos = strContent.IndexOf("&");
                    }
                    if (pos >= 0)
                    {
                        // If pos equals the line length this is empty and the Substring(0, 1)
                        // below throws, which the catch turns into a false result.
                        String str = strContent.Substring(pos);
                        if (str.Substring(0, 1).Equals("&"))
                        {
                            // A bare ampersand becomes &amp;, while one that already starts &amp;
                            // gets an empty replacement.
                            strRemark = (!str.StartsWith("&amp;")) ? "&amp;":string.Empty;
                        }
                        else if (str.Substring(0, 1).Equals("<"))
                        {
                            strRemark = "&lt;";
                        }
                        else
                        {
                            // Any other character is not repaired, so false is returned and
                            // LoadXMLDoc throws.
                            forward = false;
                        }
                    }
                    else
                    {
                        forward = false;
                    }
                    if (forward)
                    {
                        strContentA = strContent.Substring(0, pos);
                        // Skipping pos drops exactly the one offending character before the
                        // replacement is inserted: a & b becomes a &amp; b.
                        strContentB = strContent.Substring(pos + 1);
                        strContent = string.Format("{0}{1}{2}", strContentA, strRemark, strContentB);
                    }
                    writerStreamWriter.WriteLine(strContent);
                    // ReadToEnd followed by WriteLine copies the rest of the file and adds a line
                    // break at its end.
                    strContent = readerStreamReader.ReadToEnd();
                    writerStreamWriter.WriteLine(strContent);
                    readerStreamReader.Close();
                    readerStreamReader = null;
                }
                writerStreamWriter.Flush();
                writerStreamWriter.Close();
                writerStreamWriter = null;
                // True only when a replacement was written, which tells LoadXMLDoc to parse again.
                return forward;
            }
            catch (Exception e)
            {
                CErrorLog.writeError(string.Format("[XMLReader-ReplaceSpecialChars]{0}", e.Message));
                // Closes the half-written file and puts the original back from the temp copy.
                if (writerStreamWriter != null)
                {
                    writerStreamWriter.Close();
                    // Restores only when the writer was opened, because before that point the
                    // original had not been truncated.
                    File.Copy(strTempFileName, strFileName, true);
                }
                return false;
            }
            
        }

        /// <summary>
        /// Recursions the load XML doc.
        /// </summary>
        /// <returns></returns>
        private static XmlDocument LoadXMLDoc()
        {
            XmlDocument xmlDoc;
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strFileName);
            }
            catch (XmlException e)
            {
                // Each parse error repairs one character and recurses one level deeper; recursion
                // ends when a load succeeds or a repair returns false, which becomes the exception
                // below.
                if (!ReplaceSpecialChars(e.LineNumber, e.LinePosition))
                {
                    throw new Exception(string.Format("[XMLReader-LoadXMLDoc] Invalid Xml schema. Line {0}, position {1}.", e.LineNumber, e.LinePosition));
                }
                xmlDoc = LoadXMLDoc();
            }
            finally
            {
                //remove file
                if (File.Exists(strTempFileName))
                {
                    // The innermost level deletes the temp copy first, so outer levels find it
                    // gone; File.Exists returns false for a null path, so a first load without
                    // errors deletes nothing.
                    File.Delete(strTempFileName);
                }
            }
            return xmlDoc;
        }

        /// <summary>
        /// Parses the XML file.
        /// </summary>
        /// <returns></returns>
        public static DataTable Import(string fileName)
        {
            //Reset table
            DataTable myDT = null;

            //Load XML Map
            strFileName = fileName;
            // Outside the try, so a file that cannot be repaired throws to the caller, whereas
            // conversion failures below are logged and give null.
            XmlDocument xmlDoc = LoadXMLDoc();
            try
            {

                //Save nodes
                XmlNodeList nodes = xmlDoc.GetElementsByTagName("Row");

                //declare table
                myDT = ConvertXmlNodeListToDataTable(nodes);
            }
            catch (Exception e)
            {
                //Save log
                CErrorLog.writeError(string.Format("[XMLReader-Import] {0}", e.Message));
                myDT = null;
            }

            return myDT;
        }

        /// <summary>
        /// Convert escaped characters to 
        /// real text into XML file.
        /// </summary>
        /// <param name="strValue">Excel value from XML file</param>
        /// <returns></returns>
        private static string EscapeSpecialChars(string strValue)
        {
            //Convert escape text
            strValue = strValue.Replace("&lt;", "<");
            strValue = strValue.Replace("&gt;", ">");
            strValue = strValue.Replace("&#10;", "\r\n");
            // &amp; is decoded last so that text such as &amp;lt; ends as the literal &lt; rather
            // than <.
            strValue = strValue.Replace("&amp;", "&");
            // Turns every CRLF, including those just produced from &#10;, into a single LF.
            strValue = strValue.Replace("\r\n", "\n");
            return strValue;
        }
        /// <summary>
        /// Converts the XML node list to datatable.
        /// </summary>
        /// <param name="nodeList">The node list.</param>
        public static DataTable ConvertXmlNodeListToDataTable(XmlNodeList nodeList)
        {
            //declare string value
            string strValue = string.Empty;

            //Declare temp datatable
            using (DataTable dTableTemp = new DataTable())
            {
                try
                {
                    //Add column from XML node list
                    for (int j = 0; j < nodeList.Item(0).ChildNodes.Count; j++)
                    {
                        // The decoded text of the first Row's cells becomes the string column
                        // names; a duplicate name makes Columns.Add throw, which aborts the
                        // conversion.
                        DataColumn dCol = new DataColumn(EscapeSpecialChars(nodeList.Item(0).ChildNodes[j].InnerText), System.Type.GetType("System.String"));
                        dTableTemp.Columns.Add(dCol);
                    }
                    // Added after the header columns, so it is always the last column, and the
                    // cell loop below also visits it.
                    dTableTemp.Columns.Add(new DataColumn(ROW_INDEX, typeof(string)));

                    //Get Excel row index index in the first element
                    int currentStrictIndex = GetExcelRowIndex(nodeList.Item(0).Attributes);
                    // The header row's own ss:Index, or 1 when it has none, seeds the running
                    // spreadsheet row number.
                    if (currentStrictIndex < 1) { currentStrictIndex = 1; }

                    //add data from XML node list                    
                    int index = 1;
                    for (int i = 1; i < nodeList.Count; i++)
                    {
                        DataRow dRow = dTableTemp.NewRow();
                        bool bAllEmpty = true;
                        // j walks the row's XML cells while k walks the table columns; the two
                        // diverge once an ss:Index skips columns.
                        int j = 0;
                        for (int k = 0; k < dTableTemp.Columns.Count; k++)
                        {

                            // A row with fewer cells than columns gets empty strings for the
                            // remaining columns.
                            if (nodeList.Item(i).ChildNodes.Item(j) == null)
                            {
                                dRow[k] = string.Empty;
                            }
                            else
                            {
                                //Get value from XML node list
                                strValue = (nodeList.Item(i).ChildNodes[j].FirstChild != null) ? nodeList.Item(i).ChildNodes[j].FirstChild.InnerXml : string.Empty;
                                // InnerXml of the cell's first child keeps entities escaped, which
                                // is why the CDATA strip and decoding follow.
                                if (strValue.StartsWith(CDATA_START) && strValue.EndsWith(CDATA_END))
                                {
                                    strValue = strValue.Substring(CDATA_START.Length, strValue.Length - (CDATA_START.Length + CDATA_END.Length));
                                }
                                strValue = EscapeSpecialChars(strValue);
                                // Columns 1 to 3 are kept on one line by turning line feeds into
                                // spaces.
                                dRow[k] = (k>=1 && k<=3) ? strValue.Replace("\n", " ") : strValue;

                                //Check row strict
                                XmlAttributeCollection attrColl = nodeList.Item(i).ChildNodes.Item(j).Attributes;
                                if (attrColl != null)
                                {
                                    for (int l = 0; l < attrColl.Count; ++l)
                                    {
                                        XmlAttribute attr = attrColl[l];
                                        if (attr != null && ROW_INDEX_ATTRIBUTE.Equals(attr.Name))
                                        {
                                            // ss:Index is 1-based; when it matches the current
                                            // column, the cell is already in place; a non-numeric
                                            // value makes Convert.ToInt32 throw and fails the
                                            // whole table.
                                            if (Convert.ToInt32(attr.Value) - 1 == k)
                                            {
                                                break;
                                            }

                                            // Example: at k = 1, a cell with ss:Index 4 gives 3,
                                            // so its text goes to column 3, columns 1 and 2 are
                                            // cleared (including the value just written at k), and
                                            // k becomes 3, so the loop resumes at column 4 with
                                            // the next XML cell.
                                            int iBeginClear = Convert.ToInt32(attr.Value) - 1;
                                            // Uses the plain InnerText, without the CDATA strip,
                                            // decoding or line-feed handling applied above.
                                            dRow[iBeginClear] = nodeList.Item(i).ChildNodes.Item(j) == null ? string.Empty : nodeList.Item(i).ChildNodes[j].InnerText.ToString();
                                            for (int m = 0, count = iBeginClear - k; m < count; m++)
                                            {
                                                dRow[k + m] = string.Empty;
                                            }
                                            k = iBeginClear;
                                            break;
                                        }
                                    }//for l
                                }
                            }
                            j++;
                        }//for k

                        //check is empty data
                        for (int k = 0, row = dTableTemp.Columns.Count; k < row; k++)
                        {
                            // Runs before the row-number column is set, so a row with no cell text
                            // counts as empty.
                            if (!string.IsNullOrEmpty(dRow[k].ToString()))
                            {
                                bAllEmpty = false;
                                break;
                            }
                        }

                        //Get  Excel row index
                        index = GetExcelRowIndex(nodeList.Item(i).Attributes);

                        //Not found set by strict
                        if (index < 1)
                        {
                            // A row without ss:Index follows the previous one: with no index on
                            // the header, rows get 2, 3 and so on, and a row with ss:Index 10 sets
                            // 10 so the next gets 11. The counter also advances for empty rows
                            // that are dropped, keeping numbers aligned with the sheet.
                            dRow[ROW_INDEX] = ++currentStrictIndex;
                        }
                        else
                        {
                            dRow[ROW_INDEX] = currentStrictIndex = index;
                        }

                        //Add row
                        if (!bAllEmpty) dTableTemp.Rows.Add(dRow);
                    }//for i
                    // Marks all added rows as Unchanged, so callers see no pending changes.
                    dTableTemp.AcceptChanges();
                }
                catch (Exception e)
                {
                    CErrorLog.writeError(string.Format("[XMLReader-ConvertXmlNodeListToDataTable] {0}", e.Message));
                    // Rethrown so that Import logs it again and returns null; an empty node list
                    // fails here because Item(0) is null.
                    throw;
                }
                return dTableTemp;
            }
        }
    }
}
