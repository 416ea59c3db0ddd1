/*
 * Holds the program's configurable options as plain mutable properties: a phone format, a phone
 * filter string, account credentials, a flag for saving only entries that have a phone, three
 * Min/Max integer pairs for list, next-page and detail intervals, and a URL filter string. Each
 * property only reads or writes its private backing field. All starting values therefore come from
 * the constructor.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class AppSettings
    {
        /// <summary>
        /// Every backing field carries DebuggerBrowsable(Never), so debugger variable windows list
        /// only the public properties rather than showing each value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phoneFormat;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _filterPhoneInitial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _username;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _password;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isSaveOnlyHasPhone;

        /// <summary>
        /// The three Min/Max pairs are stored as independent ints and no setter compares or
        /// range-checks them, so each pair keeps exactly the values callers assign, in whatever
        /// order they are given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _intervalListMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _intervalListMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _intervalNextPageMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _intervalNextPageMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _intervalDetailMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _intervalDetailMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _filterUrls;

        public string PhoneFormat
        {
            get
            {
                return _phoneFormat;
            }
            set
            {
                _phoneFormat = value;
            }
        }

        public string FilterPhoneInitial
        {
            get
            {
                return _filterPhoneInitial;
            }
            set
            {
                _filterPhoneInitial = value;
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public bool IsSaveOnlyHasPhone
        {
            get
            {
                return _isSaveOnlyHasPhone;
            }
            set
            {
                _isSaveOnlyHasPhone = value;
            }
        }

        public int IntervalListMin
        {
            get
            {
                return _intervalListMin;
            }
            set
            {
                _intervalListMin = value;
            }
        }

        public int IntervalListMax
        {
            get
            {
                return _intervalListMax;
            }
            set
            {
                _intervalListMax = value;
            }
        }

        public int IntervalNextPageMin
        {
            get
            {
                return _intervalNextPageMin;
            }
            set
            {
                _intervalNextPageMin = value;
            }
        }

        public int IntervalNextPageMax
        {
            get
            {
                return _intervalNextPageMax;
            }
            set
            {
                _intervalNextPageMax = value;
            }
        }

        public int IntervalDetailMin
        {
            get
            {
                return _intervalDetailMin;
            }
            set
            {
                _intervalDetailMin = value;
            }
        }

        public int IntervalDetailMax
        {
            get
            {
                return _intervalDetailMax;
            }
            set
            {
                _intervalDetailMax = value;
            }
        }

        public string FilterUrls
        {
            get
            {
                return _filterUrls;
            }
            set
            {
                _filterUrls = value;
            }
        }

        /// <summary>
        /// Assigns every option, so a fresh instance has known values; Username and Password start
        /// as empty strings rather than null.
        /// </summary>
        public AppSettings()
        {
            // Three string defaults are produced by Module1.SERT at construction, each from an
            // empty string and a different integer argument, so every new AppSettings makes three
            // such calls and stores whatever text they return.
            PhoneFormat = Module1.SERT("", 1787981376);
            FilterPhoneInitial = Module1.SERT("", 991960003);
            Username = "";
            Password = "";
            IsSaveOnlyHasPhone = false;
            // Each interval pair defaults to 1 and 5, with the same range for list, next-page and
            // detail, but each pair is set separately, so changing one default leaves the others
            // as they are.
            IntervalListMin = 1;
            IntervalListMax = 5;
            IntervalNextPageMin = 1;
            IntervalNextPageMax = 5;
            IntervalDetailMin = 1;
            IntervalDetailMax = 5;
            FilterUrls = Module1.SERT("", 2080095624);
        }
    }
}
