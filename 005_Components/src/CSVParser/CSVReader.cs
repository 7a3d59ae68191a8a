/*
 * Parses a UTF-8 CSV file into a DataTable of string columns. ReadParser loads the whole file into
 * a StringReader and GetCSVNextRow gathers fields from GetNextword, which reads characters through
 * GetNextChar and its buffer. m_EndOfLine and m_EndOfSentence carry end-of-row and end-of-input
 * between those calls. The first row names the columns, and each later row gets an extra ROW_INDEX
 * value with its row number, the header counting as 1. These fields are never reset, so a second
 * ReadParser on one instance does not start fresh.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Collections;
using LoggerIF;

namespace Components.CSVParser
{
    public class CSVReader
    {
        #region Declaration

        const string ROW_INDEX = "Excel Row Index";
        #endregion

        #region Local Variables
        DataTable m_table = new DataTable();
        /// <summary>
        /// GetNextChar refills this from m_stream whenever it has been fully read.
        /// </summary>
        char[] m_buffer = new char[3000000];
        TextReader m_stream;

        string[] m_row;
        bool m_EndOfSentence;
        bool m_EndOfLine;
        int m_position;
        int m_length;

        int rowIndex = 1;

        #endregion

        #region Read

        public DataTable ReadParser(string path)
        {
            DataTable dtTable = null;
            FileInfo fileInfo = new System.IO.FileInfo(path);

            // Opened before the try, so a missing or locked file throws to the caller instead of
            // returning null.
            FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Open,
                                                           System.IO.FileAccess.Read, System.IO.FileShare.None);            
            StreamReader sReader = new System.IO.StreamReader(fStream, System.Text.Encoding.UTF8);
            try
            {
                if (fileInfo.Exists)
                {
                    m_stream = new StringReader(sReader.ReadToEnd());
                    // Passing true keeps the row number off the header row.
                    m_row = GetCSVNextRow(true);
                }
                else
                {
                    dtTable = null;
                }
                if (m_row == null)
                {
                    dtTable = null;
                }
                else
                {
                    #region Get Column Header
                    // Empty and repeated names get no column, so a header A,,A,B gives A, B and
                    // ROW_INDEX, and the fields under those names are dropped from each row.
                    string[] header = m_row;
                    foreach (string s in m_row)
                        if (s != null && s.Length > 0 && !m_table.Columns.Contains(s))
                        {
                            m_table.Columns.Add(s, typeof(string));
                        }
                    m_table.Columns.Add(new DataColumn(ROW_INDEX, typeof(string)));                    
                    #endregion

                    #region Rows
                    // Reset after the header read, so the first data row gets 2, with the header
                    // as row 1.
                    rowIndex = 1;
                    m_row = GetCSVNextRow(false);
                    //to check for the empty of data row
                    bool bAllEmpty = true;
                    if (m_row != null)
                    {
                        int iCheckingCounter = 0;
                        while (m_row != null)
                        {
                            // Each column takes the field under its header name, or null when the
                            // row is shorter, and ROW_INDEX the row number that ends m_row.
                            string[] values = new string[m_table.Columns.Count];
                            for (int iColumn = 0; iColumn < values.Length - 1; iColumn++)
                            {
                                int iField = Array.IndexOf(header, m_table.Columns[iColumn].ColumnName);
                                values[iColumn] = iField < m_row.Length - 1 ? m_row[iField] : null;
                            }
                            values[values.Length - 1] = m_row[m_row.Length - 1];
                            m_row = values;

                            // Checks every column except ROW_INDEX; e.g. a blank line or the line
                            // ,, is all empty and is skipped, though its number is still used.
                            for (iCheckingCounter = 0; iCheckingCounter < m_table.Columns.Count-1 ; iCheckingCounter++)
                            {
                                if (!string.IsNullOrEmpty(m_row[iCheckingCounter]))
                                {
                                    bAllEmpty = false;
                                    break;
                                }
                            }

                            if (bAllEmpty == false)
                            {
                                m_table.Rows.Add(m_row);
                            }
                            m_row = GetCSVNextRow(false);
                            bAllEmpty = true;
                        }
                    }
                    #endregion

                    dtTable = m_table;
                }

                fStream.Close();
                sReader.Close();
                m_stream.Close();
            }
            catch (Exception rpException)
            {
                CErrorLog.writeError("[CSVReader-ReadParser]" + rpException.Message.ToString());
                dtTable = null;
                fStream.Close();
                sReader.Close();
            }
            return dtTable;
        }

        /// <summary>
        /// Returns null only when input ends before any field; a blank line still yields one empty
        /// field, which ReadParser's emptiness check then drops.
        /// </summary>
        string[] GetCSVNextRow(bool GetColumnHeader)
        {
            ArrayList columnValues = new ArrayList();
            // Incremented on every call, so skipped rows still take a number.
            rowIndex++;
            string strRowIndex = rowIndex.ToString();
            while (true)
            {
                string word = GetNextword();
                if (word == null)
                {
                    if (columnValues.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        if (!GetColumnHeader)
                        {
                            columnValues.Add(strRowIndex);
                        }
                        return (string[])columnValues.ToArray(typeof(string));
                    }
                }
                columnValues.Add(word);
            }
        }

        string GetNextword()
        {
            // Starting stays true until the field's first non-space character, Quoted is set when
            // that character is a quote, and Ending is set after the closing quote.
            bool Quoted = false;
            bool Starting = true;
            bool Ending = false;
            StringBuilder builder = new StringBuilder();

            if (m_EndOfLine)
            {
                m_EndOfLine = false;
                return null;
            }
            while (true)
            {
                char c = GetNextChar(true);

                if (m_EndOfSentence)
                {
                    // At end of input an empty pending field gives null, so a final line a, with
                    // no line break yields only a.
                    if (builder.Length > 0)
                        return builder.ToString();
                    else
                        return null;
                }

                // Inside an open quote, commas stay in the field.
                if (Ending || !Quoted)
                {
                    if (c == ',')
                        return builder.ToString();
                }

                if (Starting || Ending || !Quoted)
                {
                    if (c == '\r' || c == '\n')
                    {
                        m_EndOfLine = true;
                        // Peeks so that a CR LF pair counts as one break.
                        if (c == '\r' && GetNextChar(false) == '\n')
                        {
                            GetNextChar(true);
                        }                        
                        return builder.ToString();
                    }
                }

                if (Starting)
                {
                    // Leading spaces are dropped; trailing ones are kept.
                    if (c == ' ')
                    {                        
                        continue;
                    }
                }

                if (Starting && c == '\"')
                {
                    Quoted = true;
                    Starting = false;
                }                    
                else if (Starting == true)
                {
                    Starting = false;
                    builder.Append(c);
                }
                else if (c == '\"' && Quoted != false)
                {                    
                    // A doubled quote inside quotes adds one quote; e.g. "x ""y""" reads as x "y".
                    if (GetNextChar(false) == '\"')
                    {
                        builder.Append(GetNextChar(true));
                    }                    
                    else
                    {
                        // After the closing quote, further characters are still appended until a
                        // comma or break, so "ab"c reads as abc.
                        Ending = true;
                    }
                }
                else
                {
                    builder.Append(c);
                }                
            }
        }

        /// <summary>
        /// True consumes the character; false only peeks. At end of input it returns '\0' and sets
        /// m_EndOfSentence, which stays set.
        /// </summary>
        char GetNextChar(bool consume)
        {
            if (m_position >= m_length)
            {                
                m_length = m_stream.ReadBlock(m_buffer, 0, m_buffer.Length);                
                if (m_length == 0)
                {
                    m_EndOfSentence = true;
                    return '\0';
                }
                m_position = 0;              
            }
            if (consume)
            {
                return m_buffer[m_position++];
            }
            else
            {
                return m_buffer[m_position];
            }            

        }               
        #endregion
    }
}
