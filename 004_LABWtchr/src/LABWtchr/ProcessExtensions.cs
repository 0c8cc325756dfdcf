/*
 * Adds an extension method that finds the Windows user who owns a running process. It opens that
 * process's access token, builds a WindowsIdentity from it, and closes the token handle it opened
 * on every path.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace LABWtchr
{
    public static class ProcessExtensions
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(
            IntPtr processHandle,
            uint desiredAccess,
            out IntPtr tokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public static WindowsIdentity GetProcessOwner(this Process process)
        {
            IntPtr tokenHandle = IntPtr.Zero;
            try
            {
                // Desired access 8 is the Win32 TOKEN_QUERY right, which is enough for reading the
                // owner identity.
                OpenProcessToken(process.Handle, 8, out tokenHandle);
                return new WindowsIdentity(tokenHandle);
            }
            finally
            {
                // The finally block runs whether construction succeeded or threw, so the opened
                // token handle is always released.
                if (tokenHandle != IntPtr.Zero)
                    CloseHandle(tokenHandle);
            }
        }
    }
}
