/*
 * Writes log lines to a ring of numbered files next to the data folder, or under a base name given
 * after --outlog on the command line. The constructor picks the file, opens a synchronized append
 * writer and writes a session start line. It then creates a GameObject whose CustomLoggerBehaviour
 * holds this logger. Stack traces are added only for errors, exceptions and asserts.
 */
using System;
using System.IO;
using UnityEngine;

internal sealed class FileLogger
{
    #region Fields
    
    // Log's filename      
    string m_logname = "Logs/Cube_Front.log";
    const string m_logext = ".log";
    /// <summary>
    /// Eleven slots, numbered 0 to 10, make up the ring of log files.
    /// </summary>
    const int m_MaxLogs = 11;
    
    string m_outpath;
    TextWriter m_outtext;
    #endregion
    
    #region Methods
    
    public FileLogger()
    {
        m_logname = Application.dataPath + "/../" + m_logname;
        // A --outlog argument replaces the whole base path, including the data folder prefix.
        ParseArgs(ref m_logname);
    
        // Open stream to output file
        m_outpath = GetOutPath();
        TextWriter tw = File.AppendText(m_outpath);
        m_outtext = TextWriter.Synchronized(tw);
        WriteLog("[Custom Logger] Session Start at: " + DateTime.UtcNow.ToString("(dd:MM:yyyy--HH:mm:ss)"), string.Empty, LogType.Log);
        
        GameObject L_obj = new GameObject("GL_Logger");
        CustomLoggerBehaviour logBehaviour = L_obj.AddComponent<CustomLoggerBehaviour>();
        logBehaviour.logger = this;
    }
    
    void ParseArgs(ref string defaultPath)
    {
        bool outArg = false;
        string[] args = Environment.GetCommandLineArgs();
        for (int i = 0; i < args.Length; ++i)
        {
            if (outArg)
            {
                // The argument right after --outlog is taken; a trailing --outlog leaves the
                // default path in place.
                defaultPath = args[i];
                break;
            }
            else
            {
                if (args[i].CompareTo("--outlog") == 0)
                {
                    outArg = true;
                }
            }
        }
    }
    
    public void WriteLog(string message, string stackTrace, LogType grantedLogType)
    {
        m_outtext.WriteLine(message);
        if (grantedLogType == LogType.Error || grantedLogType == LogType.Exception || grantedLogType == LogType.Assert)
        {
            m_outtext.Write(stackTrace);
        }
    }
    
    public void CloseLog()
    {
        m_outtext.Flush();
        m_outtext.Close();
    }
    
    // find an available file name to use
    string GetOutPath()
    {
        int filenum;
        for (filenum = 0; filenum < m_MaxLogs; ++filenum)
        {
            // if a unsigned numbered log doesn't exist, use it
            if (!File.Exists(LogNum(filenum)))
            {
                break;
            }
        }
        
        // Deleting the slot after the chosen one keeps a gap in the ring: if slots 0 to 3 exist,
        // slot 4 is used and slot 5 is removed, so the next run stops at 5.
        int newLog = (filenum + 1) % m_MaxLogs;
        string next = LogNum(newLog);
        if (File.Exists(next))
        {
            File.Delete(next);
        }       
        return LogNum(filenum);
    }
    
    string LogNum(int num)
    {
        return m_logname + num.ToString() + m_logext;
    }
    #endregion
}
