/*
 * Wraps a single IndonetworkUserData under the property data, which stays null until assigned.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class IndonetworkUser
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IndonetworkUserData _data;

        public IndonetworkUserData data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
    }
}
