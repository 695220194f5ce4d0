/*
 * Owns one native HardLockSystem object through a raw pointer, which either constructor creates
 * and Dispose releases. Each public method either passes the pointer to a static native function
 * or reads a field at a fixed byte offset in the native object. It then calls GC.KeepAlive, so the
 * wrapper stays reachable until the native access has finished. Dispose comes last, because it
 * destroys and frees the object and clears the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace HardLock {
    public class HardLockWrapper: IDisposable {
        /// <summary>
        /// Null before construction, when allocation returned null, and after DestroyHardLock.
        /// </summary>
        private unsafe HardLockSystem* hardLock;
        //-------------------------------------------------------------------------
        //                            instance member dispose
        //-------------------------------------------------------------------------
        // protected member dispose function
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Only the disposing path releases the native object; with false nothing happens.
            if (disposing) {
                this.DestroyHardLock();
            }
        }
        /// <summary>
        /// Destroy runs the native teardown, then Delete frees the memory with the same 1276 that
        /// New received. Clearing the pointer makes a second Dispose do nothing.
        /// </summary>
        private unsafe void DestroyHardLock() {
            HardLockSystem* this_1 = this.hardLock;
            if (this_1 != null) {
                HardLockSystem.Destroy(this_1);
                NativeModule.Delete(this_1, 1276u);
                this.hardLock = null;
            }
            GC.KeepAlive(this);
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        // public instance constructor
        public unsafe HardLockWrapper(int featureId) {
            // If New returns null, hardLock stays null. The flag is set only after Construct
            // returns, so if Construct throws, the finally block frees the memory before the
            // exception propagates.
            HardLockSystem* pointerToHardLockSystem = (HardLockSystem*)NativeModule.New(1276u);
            bool exceptionHandlerInvoked = false;
            HardLockSystem* constructed;
            try {
                if (pointerToHardLockSystem != null) {
                    constructed = HardLockSystem.Construct(pointerToHardLockSystem, featureId);
                }
                else {
                    constructed = null;
                }
                exceptionHandlerInvoked = true;
            } finally {
                if (!(exceptionHandlerInvoked)) {
                    NativeModule.Delete(pointerToHardLockSystem, 1276u);
                }
            }
            this.hardLock = constructed;
            GC.KeepAlive(this);
        }
        // public instance constructor
        public unsafe HardLockWrapper() {
            // Behaves the same as HardLockWrapper(307).
            HardLockSystem* pointerToHardLockSystem = (HardLockSystem*)NativeModule.New(1276u);
            bool exceptionHandlerInvoked = false;
            HardLockSystem* constructed;
            try {
                if (pointerToHardLockSystem != null) {
                    constructed = HardLockSystem.Construct(pointerToHardLockSystem, 307);
                }
                else {
                    constructed = null;
                }
                exceptionHandlerInvoked = true;
            } finally {
                if (!(exceptionHandlerInvoked)) {
                    NativeModule.Delete(pointerToHardLockSystem, 1276u);
                }
            }
            this.hardLock = constructed;
            GC.KeepAlive(this);
        }
        //-------------------------------------------------------------------------
        //                            instance members
        //-------------------------------------------------------------------------
        public unsafe int check() {
            int result = HardLockSystem.check(this.hardLock);
            GC.KeepAlive(this);
            return result;
        }
        public unsafe void logout() {
            HardLockSystem.logout(this.hardLock);
            GC.KeepAlive(this);
        }
        public unsafe int IsHaspKeyAvailable() {
            int result = HardLockSystem.IsHaspKeyAvailable(this.hardLock);
            GC.KeepAlive(this);
            return result;
        }
        public unsafe string getStatusMessageFromCode(int code) {
            HardLockSystem* pointerToHardLockSystem = this.hardLock;
            string result;
            // The int at offset 284 picks the message source: if it is nonzero,
            // getStatusMessageFromCode and the first prefix are used; if it is zero,
            // HardlockGetStatusMessageFromCode and the second prefix are used. The returned
            // character pointer is copied into a new managed string.
            if (*(int*)((byte*)pointerToHardLockSystem + 284) != 0) {
                result = "(HASP) " + new string(HardLockSystem.getStatusMessageFromCode(pointerToHardLockSystem, code));
                GC.KeepAlive(this);
                return result;
            }
            result = "(Hardlock) " + new string(HardLockSystem.HardlockGetStatusMessageFromCode(pointerToHardLockSystem, code));
            GC.KeepAlive(this);
            return result;
        }
        public unsafe int GetDaysToLicenseExpiration() {
            // Reads the int at offset 1272 directly, with no native call, so it returns whatever
            // the native object last stored there.
            int result = *(int*)((byte*)this.hardLock + 1272);
            GC.KeepAlive(this);
            return result;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsTrialLicense() {
            // Treats any nonzero value in the byte at offset 1270 as true.
            bool result = *((byte*)this.hardLock + 1270) != 0;
            GC.KeepAlive(this);
            return result;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsTrialLicenseExpired() {
            // Treats any nonzero value in the byte at offset 1271 as true.
            bool result = *((byte*)this.hardLock + 1271) != 0;
            GC.KeepAlive(this);
            return result;
        }
    }
}
