using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace LoggerIF
{
	/// <summary>
	///  Logging class for debugging purpose.
	/// </summary>
	public class CLogger
	{
        #region Member variables
		private bool m_Configured;			// Flag to configured the logger or not
		private bool m_Enabled = true;		// Flag to enabled the logger or not
		private string m_LogFolder;			// Path of the logging destination, without the file name
		private string m_LogFileName = string.Empty;		// Name of the logging file, without the file extension
		private string m_location = string.Empty;			// Full path of the logging file
		private TextWriter m_FilePtr;		//  Text write pointer
		private double m_CurrTime;			// current time in seconds
		private double m_OldDuration;		// olf duration in seconds
		private long m_fileSize;			// Maximum file size of the log file
		private int m_noFile;				// Maximum number of backup for log file
        private int m_PriorityLevel;		// logging priority
        private int m_Level;				// Logging level
		public static string LogError;		// log for error
		public static string LogWarning;	// log for warning
		public static bool m_loggerMessage;			// flag to check whether log or not

		public static bool m_MessagePriority;		// Check whether Log is created or not 

		public static bool m_NotEnoughDisk = false;	// Check whether enough disk presence.

		#endregion

		/// <summary>
		/// Default constructor
		/// </summary>
		public CLogger()
		{

		}


		/// <summary>
		///  Overloaded constructor
		/// </summary>
        /// <param name="in_enabled">
        ///  Enable the log write to file.
        /// </param>
        /// <param name="in_LogFolder">
        ///  Logging folder
        /// </param>
        /// <param name="in_LogFileName">
        ///  Logging file name, not including the path
        /// </param>
        /// <param name="in_fileSize">
        ///  Maximum file size for the log file
        /// </param>
        /// <param name="in_noFile">
        ///  Maximum number of back up for the log file
        /// </param>
        public CLogger(bool in_enabled, string in_LogFolder, string in_LogFileName, long in_fileSize, int in_noFile, bool unauthorized)
		{
            m_Level = 3;
            
            if (in_noFile < 1)
            {
                in_noFile = 1;
            }
            
			Configure(in_enabled, in_LogFolder, in_LogFileName, in_fileSize, in_noFile, ref unauthorized);

            WriteHeader();
		}

		/// <summary>
		/// Function to get the free disk space.
		/// </summary>
		/// <param name="lpDirectoryName">Directory on the disk to check</param>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes,out ulong lpTotalNumberOfFreeBytes);	

		/// <summary>
		/// Method to check whether diskspace is enough or not
		/// </summary>
		/// <param name="dir">Log file location</param>
		private bool GetFreeDiskSpace(string dir)
		{
			ulong FreeBytesAvailable;
			ulong TotalNumberOfBytes;
			ulong TotalNumberOfFreeBytes;
			bool enoughSpace = true;
   
			try
			{
				// Check the free disk space
				if (!GetDiskFreeSpaceEx(dir, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes))
				{
					m_Configured = false;
					enoughSpace = false;
				}
				else if( TotalNumberOfFreeBytes < 100 ) 	// Diskspace not enough for log
				{
					m_Configured = false;
					m_NotEnoughDisk = true;
					enoughSpace = false;
				}
				else
				{
					m_Configured = true;
					m_NotEnoughDisk = false;
					enoughSpace = true;
				}
			}
			catch(System.Exception)
			{
				m_Configured = false;
				return false;
			}
			return enoughSpace;
		}


		public double Clock(double duration)
		{
			double curSec = DateTime.Now.Second;

			// set new time by adding epsilon time ("duration")
			double newSec = curSec + duration;

			// if new time, after epsilon adding
			// does not goes to other minute
			if( newSec < 60.0 ) 
			{
				m_CurrTime = newSec + m_OldDuration;
			}
			// if new time, after epsilon adding
			// We have have to remain in this minute, because everyhting is
			// based on one single minute. Hourly epoch is not considered here.  
			else if( newSec >= 60.0 )
			{
				m_CurrTime = newSec + (m_OldDuration) % (60.0);
			}

			// take back old time by subtracting new epsilon time
			m_OldDuration = m_CurrTime - curSec;

			return m_CurrTime;
		}

		/// <summary>
		/// Preciss timer class to have a very high timer resulation
		/// </summary>
		internal class HiPerfTimer
		{
			[DllImport("Kernel32.dll")]
			private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

			[DllImport("Kernel32.dll")]
			private static extern bool QueryPerformanceFrequency(out long lpFrequency);

			/// <summary>
			/// HiPerfTimer constructor
			/// </summary>
			public HiPerfTimer()
			{
				startTime = 0;
				stopTime  = 0;
                QueryPerformanceFrequency(out freq);
			}

			/// <summary>
			/// Method to start counting time
			/// </summary>
			public void Start()
			{
				// Sleep for 0 ms to increase the accuracy of the start time
				Thread.Sleep(0);
				QueryPerformanceCounter(out startTime);
			}

			/// <summary>
			/// Method to stop counting time
			/// </summary>
			public void Stop()
			{
				QueryPerformanceCounter(out stopTime);
			}

			/// <summary>
			/// Function to get the count duration in seconds
			/// </summary>
			public double Duration
			{
				get
				{	
					return (double)(stopTime - startTime) / (double) freq;
				}
			}

			private long startTime, stopTime;
			private long freq;
		}


		[System.ComponentModel.Category("Behavior"), System.ComponentModel.Description("Determine the m_Enabled of the logger.")]
		public bool Enabled
		{
			get
			{
				return m_Enabled;
			}
			set
			{
				m_Enabled = value;
			}
		}

		/// <summary>
		///  Configures the logger and opens the log file.
		/// </summary>
		/// <returns>True if the logger is configured</returns>
		public bool Configure(bool in_enabled, string in_LogFolder, string in_LogFileName, long in_fileSize, int in_noFile, ref bool unauthorized)
		{
			m_Configured = false;
			try
			{
				if (!in_LogFolder.Equals("") && !in_LogFileName.Equals("") && in_fileSize != 0 && in_noFile != 0)
				{
					m_Enabled = in_enabled;
					m_LogFolder = in_LogFolder;
					m_LogFileName = in_LogFileName;
					m_fileSize = in_fileSize;
					m_noFile = in_noFile;
					m_location = m_LogFolder + "\\" + m_LogFileName + ".txt";

					m_Configured = CreateFilePtr(ref unauthorized);
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("[CLogger][Configure] Exception: " + ex.Message);
			}
			return m_Configured;
		}

		/// <summary>
		/// Create the file pointer
		/// </summary>
		private bool CreateFilePtr(ref bool unauthorizedFlag)
		{
			bool opened = false;
            unauthorizedFlag = false;
			try
			{
				// First, dispose out the existing file pointer
				DisposeFilePtr();
			
				// Get the directory to be created
				DirectoryInfo dir = Directory.GetParent(m_location);

				if (!dir.Exists)
				{					
					dir.Create();
				}

				// Check Free Disk Space
				if (GetFreeDiskSpace(m_LogFolder))
				{
					// Check whether logging file exist and get the file size
					if (File.Exists(m_location) && FileLength(m_location) < m_fileSize)
					{
						// If log file is less than the maximum file size, try to create the file pointer
						StreamWriter streamWrite  = File.AppendText(m_location);
                        if( streamWrite != null )
                        {
						    m_FilePtr = TextWriter.Synchronized(streamWrite);
                        }
						if( m_FilePtr != null ) 
						{
							opened = true;
						}

					}
					else
					{
						opened = BackupLogFile();
					}
				}
			}
            catch (System.UnauthorizedAccessException)
            {
                opened = false;
                unauthorizedFlag = true;
            }
            catch (System.IO.IOException)
            {
                opened = false;
                unauthorizedFlag = false;
                m_Configured = false;
            }
			catch(System.Exception)
			{
				opened = false;
                unauthorizedFlag = false;
				m_Configured = false;
			}
			return opened;
		}

		/// <summary>
		/// Get the log file size
		/// </summary>
		/// <param name="strLogFilePath">Log file path</param>
		/// <returns>File size in bytes</returns>
		private long FileLength(string strLogFilePath)
		{
			try
			{
				if (File.Exists(strLogFilePath))
				{
					return new FileInfo(strLogFilePath).Length;
				}
				else
				{
					return 0;
				}
			}		
			catch (System.Exception)
			{
				return 0;
			}
		}


        /// <summary>
        /// Set the logging level
        /// </summary>
        /// <param name="in_level">
        /// Loggin level
        /// </param>
        public void Level(int in_level)
        {
            m_Level = in_level;
        }


		/// <summary>
		///  Sets the logging priority level.
		/// </summary>
		/// <param name="priority">
		///  Priority level of the logging. Refer to the Priority struct. 
		/// </param>
		public int PriorityLevel(string priority)
		{
			switch(priority)
			{
				case "FATAL":
					m_PriorityLevel = 0;
					break;
				case "ERROR":
					m_PriorityLevel = 1;
					break;
				case "WARNING":
					m_PriorityLevel = 2;
					break;
				case "INFO":
					m_PriorityLevel = 3;
					break;
			}
			return m_PriorityLevel;
		}


			//========================
			//  Overloading of Write
			// ==============

		/// <summary>
		/// Write logging Text to file.
		/// </summary>
		public bool Write(string message)
		{
            bool returnFlag = false;
			bool unauthorizedFlag = false;
				try
				{
					// check the disk space
					if (GetFreeDiskSpace(m_LogFolder))
					{


                        FileInfo logFile = new FileInfo(m_location);
                        if( false == File.Exists( m_location ) || false == logFile.IsReadOnly )
                        {
						    if( m_FilePtr == null ) // must be closed
						    {
							    m_Configured = CreateFilePtr(ref unauthorizedFlag);
							    if( m_Configured && m_Enabled && m_FilePtr != null )
							    {
								    // Create header before writting 
								    WriteHeader();
								    m_FilePtr.WriteLine(message);
								    m_FilePtr.Flush();
                                    returnFlag = true;
							    }
						    }
						    else
						    {			    
							    if ( m_Configured && m_Enabled && m_FilePtr != null )
							    {
								    m_FilePtr.WriteLine(message );
								    m_FilePtr.Flush();
                                    returnFlag = true;
							    }
						    }
                        }
					}

				}
				catch(System.Exception)
				{
					m_Configured = false;
                    returnFlag = false;
				}
            return returnFlag;
			}
			
		/// <summary>
		///  Simple logging method with priority.
		/// </summary>
		/// <param name="message">
		///  Text to gbe written to the log file.
		/// </param>
		/// <param name="priority">
		///  Priority level of the logging. Refer to the Priority struct.
		/// </param>
		public bool Write(string message, string priority)
		{
            bool returnFlag = false;
			try
			{
                if (false == m_location.Equals("\\") && m_location != null && false == m_location.Equals(""))
                {
                    if (FileLength(m_location) <= m_fileSize)
                    {
                        if (PriorityLevel(priority) <= m_Level)
                        {
                            returnFlag = Write("[" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + "][" + priority + "] " + message);
                        }
                    }
                    else
                    {
                        m_Configured = BackupLogFile();
                        if (m_Configured)
                        {
                            if (PriorityLevel(priority) <= m_Level)
                            {
                                returnFlag = Write("[" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + "][" + priority + "] " + message);
                            }
                        }
                    }
                }
                else
                {
                    returnFlag = false;
                }
                
			}
			catch(System.Exception)
			{
				returnFlag = false;
			}

            return returnFlag;
		}
		
		/// <summary>
		/// Method to backup the log file
		/// </summary>
		public bool BackupLogFile()
		{
			bool opened = false;
			try
			{
				// Free the previous m_FilePtr
				// and clear the log file
				if (GetFreeDiskSpace(m_LogFolder)) // check free space
				{		
					DisposeFilePtr();					

					// Create the back up based on the number of 
					// backup requested			
					string backupNAME = m_location + ".";			
					// Copy the previous backup file 
					for (int i = (m_noFile - 2); i > 0; i--)
					{
						if (File.Exists(backupNAME + i))
						{
							File.Copy(backupNAME + i, backupNAME + (i + 1), true);
						}
					}
				
					if (File.Exists(m_location))
					{
						if (m_noFile > 1)
						{
							File.Copy(m_location, m_location + ".1", true);
						}
				
						File.Delete(backupNAME);
					}
					StreamWriter streamWrite  = new StreamWriter(m_location);
                    if (streamWrite != null)
                    {
					    m_FilePtr  = TextWriter.Synchronized(streamWrite);
						opened = true;
                    }
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("[CLogger][BackupLogFile] Exception: " + ex.Message);
			}
			return opened;
		}
		
		
		public bool WriteHeader()
		{
			bool written;
			try
			{
				written = Write("=============================================================================================================");
				if (written)
				{
					written = Write("Communication Assistant Log Created at " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				}
				if (written)
				{
					written = Write("=============================================================================================================");
				}
			}
			catch(System.Exception)
			{
				written = false;
			}
			return written;
		}
		
		/// <summary>
		/// Dispose of the m_FilePtr pointer
		/// </summary>
		private void DisposeFilePtr()
		{
				try 
				{
					if (m_FilePtr != null)
					{
						m_FilePtr.Close();
						m_FilePtr.Dispose();
                        m_FilePtr = null;
					}
				}
				catch(System.Exception)
				{

				}

		}

		/// <summary>
		///  Disposing this instance of the object.
		/// </summary>
		public void Dispose()
		{			
			DisposeFilePtr();
			m_Configured = false;
		}
	}

    public class CALogInfor
    {
        /// <summary>
        /// Roman log location
        /// </summary>
        public static string LogFolder
        {
            get { 
                string logLocation =  string.Empty;
                try
                {
                    logLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Lorvolin\\Communication Assistant\\Log\\";
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("[CALogInfor][LogFolder] Exception: " + e.Message);
                }
                
                return logLocation;
            }
        }

        public const int MAX_FILE_SIZE_1MB = 1024000; // 1M

        public const int MAX_FILE_SIZE_4MB = 4096000; // 4M

        // For engine log in test mode 
        public const string ClientEngineLog = "ClientEngineLog";

        // For version log in test mode 
        public const string VersionLog = "Version";

        // For error log in test mode 
        public const string CErrorLog = "Errorlog";

        // For trace log in test mode 
        public const string CDebugLog = "Tracelog";

        public const int MAX_FILE_NUM_2 = 2;

        public const int MAX_FILE_NUM_4 = 4;
    }

    /// <summary>
    ///  Client engine log is for client engine communication control all events
    ///  that raised during communication. 
    /// </summary>  
    /// <remarks>
    ///  Wrapping class for CLogger engine log. This engine log is only available 
    ///  for Roman, since Maverick does not have communication control.
    /// </remarks>
    public class CEngineLog
    {
        // Local logging enabled flag
        public static bool bIsEngineLogOn = false;

        // Log file name
        private static readonly CLogger m_log = new CLogger(true, CALogInfor.LogFolder, CALogInfor.ClientEngineLog, CALogInfor.MAX_FILE_SIZE_4MB, CALogInfor.MAX_FILE_NUM_4, true);

        /// <summary>
        ///  Writes to the default log file. 
        /// </summary>  
        public static void writeInfo(string strMsg)
        {
            if (bIsEngineLogOn)
            {
                m_log.Write(strMsg, Priority.Information);
            }
        }
    }
    /// <summary>
    ///  Versiooon log is for test mode only. It logs the events that might
    ///  occur during the testing time. These events does not related in 
    ///  connection communication at all.
    /// </summary>
    /// <remarks>
    ///  Wrapping class for CLogger version log.
    /// </remarks>
    public class CVersionLog
    {
        // Log file name
        private static readonly CLogger m_log = new CLogger(true, CALogInfor.LogFolder, CALogInfor.VersionLog, CALogInfor.MAX_FILE_SIZE_1MB, CALogInfor.MAX_FILE_NUM_2, true);

        /// <summary>
        ///  Writes to the default log file. 
        /// </summary>  
        public static void writeInfo(string strMsg)
        {
                m_log.Write(strMsg, Priority.Information);
        }

        /// <summary>
        ///  Writes to the default log file.
        ///  This is used for error severity.
        /// </summary>  
        public static void writeError(string strMsg)
        {
                m_log.Write(strMsg, Priority.Error);
        }

        /// <summary>
        ///  Writes to the default log file.
        ///  This is used for warining severity.
        /// </summary>  
        public static void writeWarn(string strMsg)
        {
                m_log.Write(strMsg, Priority.Warning);
        }

        /// <summary>
        ///  Writes to the default log file.
        ///  This is used for fatal severity.
        /// </summary>  
        public static void writeFatal(string strMsg)
        {
                m_log.Write(strMsg, Priority.Fatal);
        }
    }
    /// <summary>
    ///  Error log is for testing purpose. 
    /// </summary>
    /// <remarks>
    ///  Wrapping class for CLogger error log.
    /// </remarks>
    public class CErrorLog
    {
        // Log file name
        private static readonly CLogger m_log = new CLogger(true, CALogInfor.LogFolder, CALogInfor.CErrorLog, CALogInfor.MAX_FILE_SIZE_4MB, CALogInfor.MAX_FILE_NUM_4, true);
        
        /// <summary>
        ///  Writes to the default log file. 
        /// </summary>  
        public static void writeInfo(string strMsg)
        {
            m_log.Write(strMsg, Priority.Information);
            // Also save it to Debug Log.
            CDebugLog.writeInfo(strMsg);
        }

        /// <summary>
        ///  Writes to the default error log file. 
        ///  This is used for error severity.
        /// </summary>  
        public static void writeError(string strMsg)
        {
            m_log.Write(strMsg, Priority.Error);
            // Also save it to Debug Log.
            CDebugLog.writeError(strMsg);
        }

        /// <summary>
        ///  Writes to the default error log file. 
        ///  This is used for warning severity.
        /// </summary>  
        public static void writeWarn(string strMsg)
        {
            m_log.Write(strMsg, Priority.Warning);
            // Also save it to Debug Log.
            CDebugLog.writeWarn(strMsg);
        }
        /// <summary>
        ///  Writes to the default error log file. 
        ///  This is used for fatal severity.
        /// </summary>  
        public static void writeFatal(string strMsg)
        {
                m_log.Write(strMsg, Priority.Fatal);
                // Also save it to Debug Log.
                CDebugLog.writeFatal(strMsg);
        }

    }
    /// <summary>
    ///  Debug log is for test mode only. It logs the event of what methods 
    ///  that get called and the result of it.
    /// </summary>
    /// <remarks>
    ///  Wrapping class for CLogger debug log.
    /// </remarks>
    public class CDebugLog
    {
        // Local logging enabled flag
        public static bool bIsDebugLogOn = false;

        // Log file name
        private static readonly CLogger m_log = new CLogger(true, CALogInfor.LogFolder, CALogInfor.CDebugLog, CALogInfor.MAX_FILE_SIZE_4MB, CALogInfor.MAX_FILE_NUM_4, true);
        
        /// <summary>
        ///  Writes to the default log file. 
        /// </summary>  
        public static void writeInfo(string strMsg)
        {
            if (bIsDebugLogOn)
            {
                m_log.Write(strMsg, Priority.Information);
            }
        }

        /// <summary>
        ///  Writes to the default log file.
        ///  This is used for error severity.
        /// </summary>  
        public static void writeError(string strMsg)
        {
            if (bIsDebugLogOn)
            {
                m_log.Write(strMsg, Priority.Error);
            }
        }

        /// <summary>
        ///  Writes to the default log file.
        ///  This is used for warining severity.
        /// </summary>  
        public static void writeWarn(string strMsg)
        {
            if (bIsDebugLogOn)
            {
                m_log.Write(strMsg, Priority.Warning);
            }
        }

        /// <summary>
        ///  Writes to the default log file.
        ///  This is used for fatal severity.
        /// </summary>  
        public static void writeFatal(string strMsg)
        {
            if (bIsDebugLogOn)
            {
                m_log.Write(strMsg, Priority.Fatal);
            }
        }
    }
    /// <summary>
    /// Defines the priority constants to pass into the Write method.
    /// </summary>
    public struct Priority
    {
        public const string Error = "ERROR";
        public const string Warning = "WARNING";
        public const string Fatal = "FATAL";
        public const string Information = "INFO";
    }
}
