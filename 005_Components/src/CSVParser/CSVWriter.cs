/*
 * Writes a DataTable as CSV. WriteToStream emits an optional header line and then one CRLF-ended
 * line per row, passing each value to WriteItem for quoting. WriteToCSV formats everything in
 * memory first, then replaces the target file with UTF-8 text. It returns false if the file is
 * read-only or if any step throws, which is logged.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using LoggerIF;

namespace Components.CSVParser
{
	public class CSVWriter
	{
        #region Write
	    public static bool WriteToCSV(String path, DataTable table, bool header)
        {
            bool bSave;
            try
            {                
                StringWriter writer = new StringWriter();
                // Formatting happens before the file is touched, so an error here leaves any
                // existing file unchanged.
                WriteToStream(writer, table, header, false);
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo.Exists && fileInfo.IsReadOnly)
                {
                    //file exist and read only
                    return false;
                }
                else
                {
                    if (fileInfo.Exists)
                    {
                        // Deleted first so that CreateNew can create it afresh.
                        fileInfo.Delete();
                    }
                    FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.CreateNew, 
                                                                    System.IO.FileAccess.Write, System.IO.FileShare.None);                    
                    // Disposing the writer flushes it and also closes fStream, even when the
                    // write throws.
                    using (StreamWriter sWriter = new System.IO.StreamWriter(fStream, System.Text.Encoding.UTF8))
                    {
                        sWriter.Write(writer.ToString());
                    }

                    bSave = true;
                }
            }
            catch (Exception mwException)
            {
                CErrorLog.writeError("[CSVWriter-WriteToCSV]" + mwException.Message.ToString());
                bSave = false;
            }
            return bSave;
        }
        public static void WriteToStream(TextWriter stream, DataTable table, bool header, bool quoteall)        
        {
            if (header)
            {
               
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    WriteItem(stream, table.Columns[i].ColumnName.ToString(), quoteall);
                    if (i < table.Columns.Count - 1)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write("\r\n");
                    }
                }
            }
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // A DBNull value prints as an empty field.
                    WriteItem(stream, row[i].ToString(), quoteall);
                    if (i < table.Columns.Count - 1)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write("\r\n");
                    }
                }
            }
        }

        private static void WriteItem(TextWriter stream, String item, bool quoteall)
        {
            // Writes nothing for null, but the caller still writes the separator, so the field
            // comes out empty.
            if (item == null) return;
            // Quotes the item when forced or when it holds a quote, comma, LF or CR, doubling
            // inner quotes; e.g. say "hi" becomes "say ""hi""".
            if (quoteall || item.IndexOfAny("\",\x0A\x0D".ToCharArray()) > -1)
                stream.Write("\"" + item.Replace("\"", "\"\"") + "\"");
            else
                stream.Write(item);
        }
        #endregion
    }
}
