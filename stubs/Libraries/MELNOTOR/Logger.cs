// Stands in for the MELNOTOR.Log library of the client's other version: it hands on to the frame's log file.
using System;

namespace MELNOTOR.Log
{
    public enum MsgType
    {
        Error,
        Debug
    }

    public static class Logger
    {
        public static void wirte(Exception exception)
        {
            wirte(MsgType.Error, exception.ToString());
        }

        public static void wirte(MsgType type, string message)
        {
            UtilLog.Logger logger = new UtilLog.Logger(ToolsLibrary.IO.WriteLog.LogPath);
            if (type == MsgType.Debug)
                logger.Debug(message);
            else
                logger.Error(message);
        }
    }
}
