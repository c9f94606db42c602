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
    /// <summary>
    /// Sets the load-failure message first so any exception path has text to report, then counts
    /// this module in and runs the native language-support setup.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void InitializeLanguageSupport(b.LanguageSupport* languageSupport)
    {
        var initialized = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The slot must already hold a GCHandle from AllocateHandle; this stores the message
            // string as its target.
            Module1.SetHandleString((fx*)languageSupport, "The C++ module failed to load.\n");
            // The increment sits in a finally block inside a constrained region so it cannot be
            // cut off by a thread abort halfway.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref sn);
                // Set together with the increment, so the catch blocks only call anw when the
                // count was really raised.
                initialized = true;
            }
            anr(languageSupport);
        }
        catch (Exception exception)
        {
            // anw runs only if initialization had started, so a failure before the increment skips
            // it.
            if (initialized)
            {
                anw(languageSupport, exception);
            }
            // ams always receives the message stored at the start, whichever path failed.
            ams(GetHandleString((fx*)languageSupport), exception);
        }
        catch
        {
            if (initialized)
            {
                anw(languageSupport, null);
            }
            ams(GetHandleString((fx*)languageSupport), null);
        }
    }
    /// <summary>
    /// Reads the handle stored as a 64-bit value in the slot and returns its target cast to string;
    /// the slot must hold a live handle.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string GetHandleString(fx* handleSlot)
    {
        nint pointer = new IntPtr(*(long*)handleSlot);
        GCHandle handle = (GCHandle)pointer;
        object target = handle.Target;
        return (string)target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static fx* SetHandleString(fx* handleSlot, string text)
    {
        nint pointer = new IntPtr(*(long*)handleSlot);
        GCHandle handle = (GCHandle)pointer;
        handle.Target = text;
        return handleSlot;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot, so the slot holds no stale handle afterwards.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeHandle(fx* handleSlot)
    {
        nint pointer = new IntPtr(*(long*)handleSlot);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(long*)handleSlot = 0L;
    }
    /// <summary>
    /// Allocates a handle with no target and writes it into the slot; SetHandleString fills in the
    /// target later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static fx* AllocateHandle(fx* handleSlot)
    {
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(long*)handleSlot = (long)pointer.ToPointer();
        return handleSlot;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ValueType GetLockHandle()
    {
        // A null tg means no lock handle exists, so null is returned in place of a GCHandle.
        if (tg != null)
        {
            nint pointer = new IntPtr(tg);
            return (ValueType)GCHandle.FromIntPtr(pointer);
        }
        return null;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void ConstructLock(object value)
    {
        // tg is cleared before aoh stores the new lock object.
        tg = null;
        Module1.aoh(value);
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        object lockObject = Module1.aoi();
        int initialized;
        if (lockObject == null)
        {
            initialized = 0;
        }
        else
        {
            initialized = 1;
        }
        return (byte)initialized != 0;
    }
    /// <summary>
    /// Reference-counted: the first caller creates the lock object and resets th to 0, then every
    /// caller adds one.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        if (!Module1.IsLockInitialized())
        {
            Module1.ConstructLock(new object());
            th = 0;
        }
        th = th + 1;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockReference()
    {
        // When the count reaches zero aoj runs; calls must pair with AddLockReference or the count
        // goes negative.
        th = th + -1;
        if (th == 0)
        {
            Module1.aoj();
        }
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AllocateGlobalLock()
    {
        Module1.AddLockReference();
        return Module1.IsLockInitialized();
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void DeallocateGlobalLock()
    {
        Module1.RemoveLockReference();
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        // Returns 0 when the lock could not be set up, so nothing is allocated.
        if (Module1.AllocateGlobalLock() == expected)
        {
            System.IntPtr memory = System.Runtime.InteropServices.Marshal.AllocHGlobal(256);
            te = (delegate* <void>*)EncodePointer(memory.ToPointer());
            ti = te;
            tf = 32uL;
            result = 1;
        }
        return result;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        bool expected = true;
        if (Module1.AllocateGlobalLock() == expected)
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
        return typeof(b.ThisModule).Module.ModuleHandle;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static delegate* <void*> ResolveMethod(delegate* <void*> methodToken)
    {
        IntPtr pointer;
        var functionPointer = Module1.GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
        pointer = functionPointer;
        return (delegate* <void*>)pointer.ToPointer();
    }
}
