/*
 * A single test checks that loading the library ran Module1's start-up. It then checks that the
 * global lock's reference count rises and falls with each allocate and release, and round-trips a
 * string through a handle slot.
 */
using System;
using Xunit;

namespace BriroTor.Tests
{
    public class ModuleTests
    {
        [Fact]
        public unsafe void StartUpRanWhenTheLibraryLoaded()
        {
            // Loading the library ran the start-up: the lock is set up and the exit lists are allocated.
            Assert.True(Module1.IsLockInitialized());
            Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_app_domain != null);
            Assert.Equal(32UL, Module1.__exit_list_size);
            Assert.Equal(1, Module1.__initialized_modules);

            // The count is read first, so the check holds whatever references already exist.
            int references = Module1.__lock_ref_count;
            Assert.True(Module1.AllocateGlobalLock());
            Assert.Equal(references + 1, Module1.__lock_ref_count);
            Module1.DeallocateGlobalLock();
            Assert.Equal(references, Module1.__lock_ref_count);

            // A stack long serves as the handle slot, passed by address as a gcroot pointer.
            long slot = 0;
            Module1.AllocateHandle((gcroot*)&slot);
            Module1.SetHandleString((gcroot*)&slot, "message");
            Assert.Equal("message", Module1.GetHandleString((gcroot*)&slot));
            Module1.FreeHandle((gcroot*)&slot);
            // Freeing the handle must reset the slot to zero.
            Assert.Equal(0, slot);
        }
    }
}
