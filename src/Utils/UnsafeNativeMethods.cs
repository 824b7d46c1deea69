/*
 * Declares the gdi32 calls used to read display DPI. SuppressUnmanagedCodeSecurity skips the
 * runtime's permission stack walk on each call. Because IntCreateDC returns a DCSafeHandle, the
 * marshaller wraps each new context at once, so it is later freed through DeleteDC.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace RenroTec.Utils
{
    [SuppressUnmanagedCodeSecurity]
    internal static class UnsafeNativeMethods
    {            
        [DllImport("gdi32.dll", EntryPoint = "DeleteDC", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool DeleteDC(IntPtr hDC);

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int GetDeviceCaps(DCSafeHandle hDC, int nIndex);

        [DllImport("gdi32.dll", EntryPoint = "CreateDC", CharSet = CharSet.Auto)]
        public static extern DCSafeHandle IntCreateDC(
            string lpszDriver,
            string lpszDeviceName,
            string lpszOutput,
            IntPtr devMode);

        /// <summary>
        /// Passes only the driver name, with no device, output or mode, which is how DeviceHelper
        /// asks for the "DISPLAY" context.
        /// </summary>
        public static DCSafeHandle CreateDC(string lpszDriver)
        {
            return IntCreateDC(lpszDriver, null, null, IntPtr.Zero);
        }
    }
}
