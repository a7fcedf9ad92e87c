using System;
using App;
using Xunit;

namespace App.Tests
{
    public class ReflectionInvokerTests
    {
        [Fact]
        public void InvokeMethod_CallsTheNamedNativeExport()
        {
            // The licence check calls its native function this way; abs of the C library stands in.
            string library = Environment.OSVersion.Platform == PlatformID.Unix ? "libc" : "msvcrt";
            object result = new ReflectionInvoker().InvokeMethod(library, "abs", new object[] { -42 }, typeof(int), new[] { typeof(int) }, new[] { SlotKind.First });
            Assert.Equal(42, result);
        }
    }
}
