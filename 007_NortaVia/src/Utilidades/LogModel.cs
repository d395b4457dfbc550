/*
 * Holds one log entry's message, level and exception.
 */
using Mapsui.Logging;
using System;


namespace NortaVia.Utilidades
{
    class LogModel
    {
        public Exception Exception { get; set; }

        public string Message { get; set; }

        public LogLevel LogLevel { get; set; }
    }
}
