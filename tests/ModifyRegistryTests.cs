/*
 * Checks ModifyRegistry against the real HKCU registry: each test writes under the Test subkey,
 * and Dispose, which xUnit runs after every test, deletes that subkey tree so no value carries
 * over.
 */
using System;
using Microsoft.Win32;
using WpfApplication1;
using Xunit;

namespace WpfApplication1.Tests
{
    // The settings as the windows save and read them, under HKCU\Software\IXVEVO\HPLighting\Test
    public class ModifyRegistryTests : IDisposable
    {
        private readonly ModifyRegistry myRegistry = new ModifyRegistry();

        public void Dispose()
        {
            // false means no exception when a test left no Test subkey.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\IXVEVO\HPLighting\Test", false);
        }

        [Fact]
        public void AColourWrittenReadsBackAsEightHexDigits()
        {
            myRegistry.Write("Test", "Color1", 0xE91503);

            Assert.Equal("00E91503", myRegistry.Read("Color1", "Test"));
            Assert.NotNull(myRegistry.RawValue);
            Assert.Equal(0xE91503u, myRegistry.Dword);
        }

        [Fact]
        public void AnAbsentValueOrSubKeyReadsAsZeroWithNoObject()
        {
            myRegistry.Write("Test", "Speed", 10);
            // Reading Speed first leaves RawValue set, so the null below shows that Read clears it
            // for an absent value.
            myRegistry.Read("Speed", "Test");

            Assert.Equal("00000000", myRegistry.Read("Absent", "Test"));
            Assert.Null(myRegistry.RawValue);
            Assert.Equal(0u, myRegistry.Dword);
            // Here OpenSubKey returns null for the missing subkey, so Read takes its other path to
            // zero.
            Assert.Equal("00000000", myRegistry.Read("Temp", "AbsentSubKey"));
            Assert.Null(myRegistry.RawValue);
        }

        [Fact]
        public void DeleteKeyRemovesTheValueAndAnAbsentOneIsNoError()
        {
            myRegistry.Write("Test", "Color4", 0xFF00);

            myRegistry.DeleteKey("Color4", "Test");
            myRegistry.Read("Color4", "Test");
            Assert.Null(myRegistry.RawValue);

            // Deleting again must not throw: DeleteValue is told to ignore a missing value, and an
            // absent subkey is skipped.
            myRegistry.DeleteKey("Color4", "Test");
            myRegistry.DeleteKey("Color4", "AbsentSubKey");
        }
    }
}
