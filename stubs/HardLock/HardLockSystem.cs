// Stand-in for outside native code that can't be had here: the native HardLockSystem class behind
// HardLock.HardLockWrapper, which talked to the Sentinel HASP runtime and its USB dongle. Neither
// exists here, so every key lookup finds no key (HASP_NOT_FOUND) and never returns 0: the licence
// check stays in force. The layout keeps the fields the wrapper reads at fixed offsets.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using HardLock;

[StructLayout(LayoutKind.Explicit, Size = 1276)]
internal unsafe struct HardLockSystem {
    [FieldOffset(0)] private int featureId;
    [FieldOffset(4)] private int lastStatus;
    [FieldOffset(8)] private int loggedIn;
    // Non-zero: the HASP API (and its message table) is used rather than the older Hardlock one.
    [FieldOffset(284)] private int useHasp;
    [FieldOffset(1270)] private byte trialLicense;
    [FieldOffset(1271)] private byte trialLicenseExpired;
    [FieldOffset(1272)] private int daysToLicenseExpiration;

    private static readonly Dictionary<string, System.IntPtr> messages = new Dictionary<string, System.IntPtr>();

    public static HardLockSystem* Construct(HardLockSystem* self, int featureId) {
        *self = default(HardLockSystem);
        self->featureId = featureId;
        self->useHasp = 1;
        return self;
    }
    public static void Destroy(HardLockSystem* self) {
        logout(self);
    }
    // Logs in to the feature: that needs a key holding it, and no key can be found.
    public static int check(HardLockSystem* self) {
        self->loggedIn = 0;
        self->lastStatus = FindKey(self->featureId);
        return self->lastStatus;
    }
    public static void logout(HardLockSystem* self) {
        self->loggedIn = 0;
    }
    public static int IsHaspKeyAvailable(HardLockSystem* self) {
        self->lastStatus = FindKey(self->featureId);
        return self->lastStatus;
    }
    public static sbyte* getStatusMessageFromCode(HardLockSystem* self, int code) {
        return Message(((HardLockStatus)code).ToString());
    }
    public static sbyte* HardlockGetStatusMessageFromCode(HardLockSystem* self, int code) {
        return Message("status " + code);
    }

    // No HASP runtime and no dongle are present, so no key holds the feature.
    private static int FindKey(int featureId) {
        return (int)HardLockStatus.HASP_NOT_FOUND;
    }
    // The native tables hand out strings that live as long as the process.
    private static sbyte* Message(string text) {
        lock (messages) {
            System.IntPtr ansi;
            if (!messages.TryGetValue(text, out ansi)) {
                ansi = Marshal.StringToHGlobalAnsi(text);
                messages[text] = ansi;
            }
            return (sbyte*)ansi;
        }
    }
}
