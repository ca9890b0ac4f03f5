/*
 * Defines the exception type for tracker failures, with an empty constructor and one that takes a
 * message.
 */
using System;

namespace MonoTorrent.Tracker
{
    public class TrackerException : Exception
    {
        public TrackerException()
            : base()
        {
        }

        public TrackerException(string message)
            : base(message)
        {
        }
    }
}
