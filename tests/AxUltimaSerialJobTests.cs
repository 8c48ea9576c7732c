/*
 * Drives an AxUltimaSerial attached in the constructor to an UltimaSerialControl. Each test checks
 * that property writes, calls and events pass through the wrapper to the device object and back.
 * xUnit builds a new class instance for each test, so every test gets its own pair, and buffered
 * samples, transition counts and handlers never carry over. The tests call the device to produce
 * samples or raise events, then read the results through the control.
 */
using AxULTIMASERIALLib;
using UltimaSerialStub;
using Xunit;

namespace ULTIMASERIALLib.Tests
{
    /// <summary>
    /// Each job runs through an AxUltimaSerial attached to the stand-in control. No attached control
    /// is disposed: Mono's AxHost.Dispose would release the stand-in as a COM object.
    /// </summary>
    public class AxUltimaSerialJobTests
    {
        private readonly UltimaSerialControl device = new UltimaSerialControl();
        private readonly AxUltimaSerial control = new AxUltimaSerial();

        public AxUltimaSerialJobTests()
        {
            // Attach has to run before any member of the control is used; an unattached control
            // throws InvalidActiveXStateException on every member, as UnattachedControlTests
            // checks.
            ActiveXActivation.Attach(this.control, this.device);
        }

        [Fact]
        public void AcquisitionHandsDeliveredSamplesToNewDataAndTheReadCalls()
        {
            this.control.Device = enumDeviceType.DI158;
            this.control.CommPort = enumComPort.COM3;
            this.control.ChannelCount = 2;
            this.control.SampleRate = 240.0;
            this.control.set_PChannel(0, enumChn.Ch01_SE);
            this.control.set_PChannel(1, enumChn.DIFF_2);
            short announced = 0;
            this.control.NewData += (sender, e) => announced = e.count;

            // Start has to come before Deliver, because Deliver drops samples while the device is
            // stopped.
            this.control.Start();
            this.device.Deliver(100, -200, 300, -400, 500);

            // One Deliver raises NewData once with the batch size, 5 here, and adds the same 5 to
            // AvailableData.
            Assert.Equal(5, announced);
            Assert.Equal(5, this.control.AvailableData);
            short[] buffer = new short[3];
            // GetDataEx takes the oldest 3 samples and writes them from buffer[0] onward, so the
            // array must hold at least Count elements; GetData then returns only the 2 left.
            Assert.Equal(3, this.control.GetDataEx(ref buffer[0], 3));
            Assert.Equal(new short[] { 100, -200, 300 }, buffer);
            Assert.Equal(new short[] { -400, 500 }, (short[]) this.control.GetData());
            Assert.Equal(enumChn.DIFF_2, this.control.get_PChannel(1));
            // Properties written through the wrapper are read straight off the device object,
            // which proves they reached it.
            Assert.Equal(enumComPort.COM3, this.device.CommPort);
            Assert.Equal(240.0, this.device.SampleRate);

            this.control.Stop();
            this.device.Deliver(600);
            // Deliver(600) after Stop is ignored, and the reads above already emptied the buffer,
            // so GetData returns an empty array.
            Assert.Empty((short[]) this.control.GetData());
        }

        [Fact]
        public void ImmediateIOReadsBackLinesCountsTransitionsAndSamples()
        {
            this.control.DigitalOutput(5);
            Assert.Equal(1, this.control.DigitalInput(enumDChn.Dig0));
            Assert.Equal(0, this.control.DigitalInput(enumDChn.Dig1));
            Assert.Equal(5, this.control.DigitalInput(enumDChn.DigAll));

            this.control.DigitalOutput(4);
            this.control.DigitalOutput(5);
            Assert.Equal(2, this.control.TransitionCounter(enumDChn.Dig0, enumEdge.Low2High));
            Assert.Equal(1, this.control.TransitionCounter(enumDChn.Dig0, enumEdge.High2Low));
            this.control.ResetCounter(enumDChn.Dig0, enumEdge.Low2High);
            Assert.Equal(0, this.control.TransitionCounter(enumDChn.Dig0, enumEdge.Low2High));
            Assert.Equal(1, this.control.TransitionCounter(enumDChn.Dig0, enumEdge.High2Low));

            this.control.ChannelCount = 2;
            this.control.Start();
            // With ChannelCount 2 the samples interleave: channel 0 gets 10, 30, 20 and channel 1
            // gets -1, -3, -2. So Ch1 gives the last value 20, Ch1Max 30, Ch1Min 10, and Ch2 the
            // last value -2.
            this.device.Deliver(10, -1, 30, -3, 20, -2);
            Assert.Equal(20, this.control.AnalogInput(enumAChn.Ch1));
            Assert.Equal(30, this.control.AnalogInput(enumAChn.Ch1Max));
            Assert.Equal(10, this.control.AnalogInput(enumAChn.Ch1Min));
            Assert.Equal(-2, this.control.AnalogInput(enumAChn.Ch2));

            this.control.DACOutput(enumDACPort.DAC1, 1234);
            Assert.Equal(1234, this.device.DACValues[(int) enumDACPort.DAC1]);
        }

        [Fact]
        public void TriggerAndLimitLineHandlersReplaceTheTimeTheControlGetsBack()
        {
            object sender = null;
            short channel = -1;
            // Each handler rewrites e.time, and the new string travels back to the device through
            // the ref parameter, so ReturnedTime carries the prefix; the sender is the wrapper,
            // not the device.
            this.control.Trigger += (s, e) => { sender = s; e.time = "T " + e.time; };
            this.control.LimitLine += (s, e) => { channel = e.channel; e.time = "L " + e.time; };

            this.device.RaiseTrigger("12:00:00");
            Assert.Equal("T 12:00:00", this.device.ReturnedTime);
            Assert.Same(this.control, sender);

            this.device.RaiseLimitLine("12:00:01", 3);
            Assert.Equal("L 12:00:01", this.device.ReturnedTime);
            Assert.Equal(3, channel);
        }

        [Fact]
        public void DeviceErrorsAndInformationReachTheirHandlers()
        {
            // No handler yet: the events are dropped.
            this.device.RaiseDeviceQuit();
            // With no handler attached these events must pass without throwing.
            this.device.RaiseDriverError(1);

            short code = 0;
            int quits = 0;
            int gaps = 0;
            // The handler is kept in a variable so that the same delegate can be removed later.
            System.EventHandler quit = (s, e) => quits++;
            this.control.DriverError += (s, e) => code = e.errorCode;
            this.control.DeviceQuit += quit;
            this.control.GapInDataStream += (s, e) => gaps++;

            this.device.RaiseDriverError(7);
            Assert.Equal(7, code);
            Assert.Contains("7", this.control.MapErrorMessage(code));
            this.device.RaiseDeviceQuit();
            this.device.RaiseGapInDataStream();
            Assert.Equal(1, quits);
            Assert.Equal(1, gaps);

            this.control.DeviceQuit -= quit;
            // After the removal, DeviceQuit no longer reaches the handler, so quits stays 1.
            this.device.RaiseDeviceQuit();
            Assert.Equal(1, quits);

            // ShowAboutBox goes through to the device's AboutBox, which counts its calls.
            this.control.ShowAboutBox();
            Assert.Equal(1, this.device.AboutBoxCalls);
        }
    }
}
