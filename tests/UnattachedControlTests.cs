/*
 * Uses an AxUltimaSerial that was never attached: a method call, a property get and a property set
 * each throw InvalidActiveXStateException.
 */
using System;
using System.Windows.Forms;
using AxULTIMASERIALLib;
using Xunit;

namespace ULTIMASERIALLib.Tests
{
    public class UnattachedControlTests
    {
        [Fact]
        public void MembersOfAControlWithNoOcxThrowNamingMemberAndAccess()
        {
            AxUltimaSerial control = new AxUltimaSerial();

            Exception method = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.Start());
            Exception get = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.ChannelCount);
            Exception set = Assert.Throws<AxHost.InvalidActiveXStateException>(() => control.SampleRate = 1000.0);

            // Each exception's string is the kind of access and the member name, joined by a
            // colon.
            Assert.Equal("Invoke:Start", method.ToString());
            Assert.Equal("PropertyGet:ChannelCount", get.ToString());
            Assert.Equal("PropertySet:SampleRate", set.ToString());
        }
    }
}
