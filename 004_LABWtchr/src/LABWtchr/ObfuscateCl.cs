/*
 * Declares an internal class whose only member is an empty public constructor.
 */
using System.Management;

namespace LABWtchr
{
    internal class ObfuscateCl
    {
        public ObfuscateCl()
        {
        }
    }
}
