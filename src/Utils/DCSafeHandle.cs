/*
 * Owns a GDI device context returned by CreateDC and frees it with DeleteDC when disposed or
 * finalized. Zero and -1 count as invalid handles, which are never released.
 */
using Microsoft.Win32.SafeHandles;

namespace RenroTec.Utils
{
    internal sealed class DCSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Constructor
        /// </summary>
        DCSafeHandle() : base(true){}

        /// <summary>
        /// Free the DC
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return UnsafeNativeMethods.DeleteDC(handle);
        }
    }
}
