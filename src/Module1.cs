/*
 * Sets up the native side of a mixed module and the state it needs. InitializeLanguageSupport
 * stores a failure message in a GC handle slot, raises the loaded-module count, runs native
 * initialization, and on any throw cleans up if counting happened before passing the message to
 * ThrowModuleLoadException. GC handles live in native slots as raw 64-bit values: AllocateHandle
 * must fill a slot before SetHandleString or GetHandleString use it, and FreeHandle empties it. A
 * reference-counted global lock comes first, and the _initatexit methods allocate their
 * exit-callback lists only once it exists.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Reflection;
using vc.cppcli.modopts;
using std;

internal partial class Module1
{
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        var initialized = false;
        // The constrained region makes the finally block below run even under a thread abort, so
        // the module count and the flag cannot drift apart.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The slot must already hold a handle from AllocateHandle; its target becomes the
            // message read back in the catch blocks.
            Module1.SetHandleString((gcroot*)languageSupport, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref __initialized_modules);
                // Set together with the increment, so the catch blocks only call
                // CleanupLanguageSupport when the count was really raised.
                initialized = true;
            }
            InitializeNative(languageSupport);
        }
        catch (Exception exception)
        {
            // CleanupLanguageSupport runs only if initialization had started, so a failure before
            // the increment skips it.
            if (initialized)
            {
                CleanupLanguageSupport(languageSupport, exception);
            }
            // ThrowModuleLoadException always receives the message stored at the start, whichever
            // path failed.
            ThrowModuleLoadException(GetHandleString((gcroot*)languageSupport), exception);
        }
        catch
        {
            // Catches throws that are not Exception objects; the steps are the same, with null for
            // the inner exception.
            if (initialized)
            {
                CleanupLanguageSupport(languageSupport, null);
            }
            ThrowModuleLoadException(GetHandleString((gcroot*)languageSupport), null);
        }
    }
    [SecuritySafeCritical]
    internal unsafe static string GetHandleString(gcroot* handleSlot)
    {
        // The slot holds the handle as a raw 64-bit value, turned back into a GCHandle; a target
        // that is not a string makes the cast throw.
        nint pointer = new IntPtr(*(long*)handleSlot);
        GCHandle handle = (GCHandle)pointer;
        object target = handle.Target;
        return (string)target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static gcroot* SetHandleString(gcroot* handleSlot, string text)
    {
        nint pointer = new IntPtr(*(long*)handleSlot);
        GCHandle handle = (GCHandle)pointer;
        handle.Target = text;
        return handleSlot;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeHandle(gcroot* handleSlot)
    {
        nint pointer = new IntPtr(*(long*)handleSlot);
        GCHandle handle = (GCHandle)pointer;
        // The slot is zeroed after Free so it no longer holds the released handle value.
        handle.Free();
        *(long*)handleSlot = 0L;
    }
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static gcroot* AllocateHandle(gcroot* handleSlot)
    {
        // The handle starts with a null target; SetHandleString fills it in later.
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(long*)handleSlot = (long)pointer.ToPointer();
        return handleSlot;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ValueType GetLockHandle()
    {
        // A null __lock_handle means no lock handle exists, so null is returned in place of a
        // GCHandle.
        if (__lock_handle != null)
        {
            nint pointer = new IntPtr(__lock_handle);
            // The GCHandle is boxed so that null can stand for no handle.
            return (ValueType)GCHandle.FromIntPtr(pointer);
        }
        return null;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void ConstructLock(object value)
    {
        // __lock_handle is cleared before SetLock stores the new lock object.
        __lock_handle = null;
        Module1.SetLock(value);
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        return Module1.GetLock() != null;
    }
    /// <summary>
    /// Reference-counted: the first caller creates the lock object and resets __lock_ref_count to 0,
    /// then every caller adds one.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        if (!Module1.IsLockInitialized())
        {
            Module1.ConstructLock(new object());
            __lock_ref_count = 0;
        }
        __lock_ref_count = __lock_ref_count + 1;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockReference()
    {
        // When the count reaches zero DestroyLock runs; calls must pair with AddLockReference or the
        // count goes negative.
        __lock_ref_count = __lock_ref_count + -1;
        if (__lock_ref_count == 0)
        {
            Module1.DestroyLock();
        }
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllocateGlobalLock()
    {
        Module1.AddLockReference();
        // Reports whether the lock exists after the reference is taken.
        return Module1.IsLockInitialized();
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DeallocateGlobalLock()
    {
        // Releases one reference taken by AllocateGlobalLock.
        Module1.RemoveLockReference();
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        // If the lock is not available, the exit list stays unset and 0 is returned.
        if (Module1.AllocateGlobalLock())
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            // 256 bytes hold 32 entries of 8 bytes; begin and end start equal, so the list is
            // empty, and the begin pointer is stored through EncodePointer.
            __onexitbegin_m = (delegate* <void>*)EncodePointer(memory.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32uL;
            result = 1;
        }
        return result;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        // Unlike _initatexit_m, this returns 1 even when the lock is not available.
        if (Module1.AllocateGlobalLock())
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate* <void>*)EncodePointer(memory.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // The module that contains ThisModule is the one that method tokens are resolved against.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static delegate* <void*> ResolveMethod(delegate* <void*> methodToken)
    {
        // The pointer value is really a metadata token, truncated to int, resolved in this module
        // and turned into its native entry point.
        IntPtr pointer = Module1.GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
        return (delegate* <void*>)pointer.ToPointer();
    }
}
