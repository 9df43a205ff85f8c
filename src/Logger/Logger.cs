/*
 * Keeps a process-wide, in-memory list of text messages, each stamped with the local time when it
 * was added, readable by index.
 */
using System;
using System.Collections.Generic;

namespace Logger {
    public static class Log {
        static List<LogEntry> _log = new List<LogEntry>();

        public static void AddEntry(String text) {
            _log.Add(new LogEntry(DateTime.Now, text));
        }

        public static LogEntry getEntry(int index) {
            // An index at or past Count gives null, while a negative index reaches the list
            // indexer and throws.
            if (_log.Count > index) {
                return _log[index];
            } else {
                return null;
            }
        }

        public static int Count {
            get { return _log.Count; }
        }
    }

    

    public class LogEntry {
        DateTime time;
        string text = "";

        public LogEntry(DateTime t, string txt) {
            time = t;
            text = txt;
        }

        public DateTime Time {
            get { return time; }
        }

        public string Text {
            get { return text; }
        }
    }

}
