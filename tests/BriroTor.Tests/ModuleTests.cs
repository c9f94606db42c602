/*
 * Checks the state the library's load-time start-up leaves behind, that allocating and releasing
 * the global lock raise and restore Module1.th by one, and that a string stored through a handle
 * reads back.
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
            Assert.True(Module1.te != null && Module1.__onexitbegin_app_domain != null);
            Assert.Equal(32UL, Module1.tf);
            Assert.Equal(1, Module1.sn);

            int references = Module1.th;
            Assert.True(Module1.AllocateGlobalLock());
            Assert.Equal(references + 1, Module1.th);
            Module1.DeallocateGlobalLock();
            Assert.Equal(references, Module1.th);

            // The handle lives in a long on the stack; FreeHandle clears it back to 0.
            long slot = 0;
            Module1.AllocateHandle((fx*)&slot);
            Module1.SetHandleString((fx*)&slot, "message");
            Assert.Equal("message", Module1.GetHandleString((fx*)&slot));
            Module1.FreeHandle((fx*)&slot);
            Assert.Equal(0, slot);
        }
    }
}
