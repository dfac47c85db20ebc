/*
 * Holds one machine's name, address, type, comments and MAC entries as plain string properties
 * over private fields, none validated.
 */
using System;

namespace MaschinenStopp
{
    public class maschine
    {
        public string Name { get { return privname; } set { privname = value; } }
        private string privname;
        /// <summary>
        /// Starts with three null entries; the Mac setter swaps in the caller's array, so three is
        /// only the initial length.
        /// </summary>
        private string[] privmac = new string[3];
        /// <summary>
        /// The getter returns the array itself, so callers can change entries in place without
        /// using the setter.
        /// </summary>
        public string[] Mac { get { return privmac; } set { privmac = value; } }
        public string IPAdresse { get { return privip; } set { privip = value; } }
        private string privip;
        public string Comment1 { get { return privComment1; } set { privComment1 = value; } }
        private string privComment1;
        public string Comment2 { get { return privComment2; } set { privComment2 = value; } }
        private string privComment2;
        public string Comment3 { get { return privComment3; } set { privComment3 = value; } }
        private string privComment3;
        public string Comment4 { get { return privComment4; } set { privComment4 = value; } }
        private string privComment4;
        public string Type { get { return privType; } set { privType = value; } }
        private string privType;
    }
}
