// Stand-in for outside native code that can't be had here: the C++ runtime helpers that the
// mixed-mode vc assembly called (operator new/delete and the std::exception_ptr support).
// Memory comes from the process heap through Marshal; an exception_ptr is two machine words.
using System.Runtime.InteropServices;

internal static unsafe class NativeModule {
    // operator new: the block is zeroed so a native object starts from a known state.
    public static void* New(uint size) {
        byte* block = (byte*)Marshal.AllocHGlobal((int)size);
        for (uint i = 0; i < size; i++) {
            block[i] = 0;
        }
        return block;
    }
    // sized operator delete
    public static void Delete(void* block, uint size) {
        if (block != null) {
            Marshal.FreeHGlobal((System.IntPtr)block);
        }
    }
    // Copies the two words of an exception_ptr; a null source gives an empty one.
    public static void __ExceptionPtrCopy(void* destination, void* source) {
        int* to = (int*)destination;
        int* from = (int*)source;
        to[0] = from == null ? 0 : from[0];
        to[1] = from == null ? 0 : from[1];
    }
    // Releases what an exception_ptr holds: here it is left empty.
    public static void __ExceptionPtrDestroy(void* exceptionPtr) {
        if (exceptionPtr != null) {
            ((int*)exceptionPtr)[0] = 0;
            ((int*)exceptionPtr)[1] = 0;
        }
    }
}
