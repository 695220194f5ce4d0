/*
 * An 8-byte sequential struct for a native exception pointer, with copy and destroy helpers that
 * hand the work to native functions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

namespace std {
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct exception_ptr {
        [SpecialName]
        public static unsafe void air(exception_ptr *pexceptionptr1, exception_ptr *pexceptionptr2) {
            // A null destination does nothing; otherwise both 4-byte halves are zeroed, then the
            // second pointer's contents are copied into the first.
            if (pexceptionptr1 != null) {
                *(int *)pexceptionptr1 = 0;
                *(int *)((byte *)pexceptionptr1 + 4) = 0;
                NativeModule.__ExceptionPtrCopy((void *)pexceptionptr1, (void *)pexceptionptr2);
            }
        }
        [SpecialName]
        public static unsafe void ais(exception_ptr *pexceptionptr) {
            NativeModule.__ExceptionPtrDestroy((void *)pexceptionptr);
        }
    }
}
