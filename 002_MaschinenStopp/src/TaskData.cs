/*
 * Plain data holder pairing a task name with its execution date string.
 */
using System;

namespace MaschinenStopp
{
    public class TaskData
    {
        public String Taskname { get; set; }
        public String AusfuehrDatum { get; set; }
    }
}
