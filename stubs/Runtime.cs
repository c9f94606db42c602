/*
 * STAND-IN: the C++ runtime parts of the module's start-up half of Module1 (src/Module1.cs), and
 * the runtime's new and delete, which the repository does not have. A small working replacement:
 * the module initializer below runs the start-up once when the assembly loads; the exit lists are
 * real unmanaged blocks and the global lock is a real object behind a GC handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace CrtImplementationDetails
{
    /// <summary>The start-up state: its first 8 bytes are the slot of the handle of the load-failure message.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport
    {
    }

    /// <summary>A type of this module, to find the module.</summary>
    internal class ThisModule
    {
    }
}

/// <summary>A slot holding a GC handle as a 64-bit value, as the C++ runtime's gcroot does.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot
{
}

internal unsafe partial class Module1
{
    /// <summary>The number of started module instances.</summary>
    internal static int __initialized_modules;
    /// <summary>The handle of the global lock object, as a pointer; null when there is none.</summary>
    internal static void* __lock_handle;
    /// <summary>The number of references to the global lock.</summary>
    internal static int __lock_ref_count;
    /// <summary>The process exit list: its start, its end and its size in entries.</summary>
    internal static delegate* <void>* __onexitbegin_m;
    internal static delegate* <void>* __onexitend_m;
    internal static ulong __exit_list_size;
    /// <summary>The application domain exit list: its start, its end and its size in entries.</summary>
    internal static delegate* <void>* __onexitbegin_app_domain;
    internal static delegate* <void>* __onexitend_app_domain;
    internal static ulong __exit_list_size_app_domain;

    /// <summary>Runs the start-up once, when the assembly loads.</summary>
    [ModuleInitializer]
    internal static void StartModule()
    {
        CrtImplementationDetails.LanguageSupport* languageSupport = (CrtImplementationDetails.LanguageSupport*)@new((ulong)sizeof(CrtImplementationDetails.LanguageSupport));
        AllocateHandle((gcroot*)languageSupport);
        try
        {
            InitializeLanguageSupport(languageSupport);
        }
        finally
        {
            FreeHandle((gcroot*)languageSupport);
            delete(languageSupport, (ulong)sizeof(CrtImplementationDetails.LanguageSupport));
        }
    }

    /// <summary>The native set-up: the process and application domain exit lists.</summary>
    internal static void InitializeNative(CrtImplementationDetails.LanguageSupport* aLanguageSupport)
    {
        if (_initatexit_m() == 0)
            throw new OutOfMemoryException("the exit list could not be allocated");
        _initatexit_app_domain();
    }

    /// <summary>Clean-up after a failed start: the start is no longer counted and the exit lists go.</summary>
    internal static void CleanupLanguageSupport(CrtImplementationDetails.LanguageSupport* aLanguageSupport, Exception aException)
    {
        Interlocked.Decrement(ref __initialized_modules);
        Marshal.FreeHGlobal((IntPtr)__onexitbegin_m);
        Marshal.FreeHGlobal((IntPtr)__onexitbegin_app_domain);
        __onexitbegin_m = __onexitend_m = __onexitbegin_app_domain = __onexitend_app_domain = null;
    }

    /// <summary>Raises the module-load error with the stored message.</summary>
    internal static void ThrowModuleLoadException(string aMessage, Exception aException)
    {
        throw new TypeLoadException(aMessage, aException);
    }

    /// <summary>Stores the global lock object behind a new handle.</summary>
    internal static void SetLock(object aLock)
    {
        __lock_handle = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(aLock));
    }

    /// <summary>Returns the global lock object, or null when there is none.</summary>
    internal static object GetLock()
    {
        return __lock_handle != null ? GCHandle.FromIntPtr((IntPtr)__lock_handle).Target : null;
    }

    /// <summary>Frees the global lock object's handle.</summary>
    internal static void DestroyLock()
    {
        if (__lock_handle != null)
            GCHandle.FromIntPtr((IntPtr)__lock_handle).Free();
        __lock_handle = null;
    }

    /// <summary>Pointers are kept as they are: this platform has no pointer encoding.</summary>
    internal static void* EncodePointer(void* aPointer)
    {
        return aPointer;
    }

    /// <summary>Copies a 32-byte native value.</summary>
    internal static void Copy(std.l* aDestination, std.l* aSource)
    {
        Buffer.MemoryCopy(aSource, aDestination, 32, 32);
    }

    /// <summary>Copies a 32-byte native value.</summary>
    internal static void Copy(std.x* aDestination, std.x* aSource)
    {
        Buffer.MemoryCopy(aSource, aDestination, 32, 32);
    }

    /// <summary>The runtime's new: zeroed unmanaged memory.</summary>
    internal static void* @new(ulong aSize)
    {
        return NativeMemory.AllocZeroed((nuint)aSize);
    }

    /// <summary>The runtime's delete; null is allowed.</summary>
    internal static void delete(void* aPointer, ulong aSize)
    {
        NativeMemory.Free(aPointer);
    }

    /// <summary>The engine's error for a misused feature info, such as a route flag set on a non-route.</summary>
    internal static void RaiseEngineError(int aCode)
    {
        throw new InvalidOperationException("BriroTor engine error " + aCode + ": the feature info has the wrong layout for this field");
    }
}
