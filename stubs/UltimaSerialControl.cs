// Stand-in for the UltimaSerial ActiveX control, a Windows COM server, and the data-acquisition
// device behind it; neither exists on Linux and Mono has no COM. It keeps what is set, buffers the
// samples that a test or the example delivers as the device would, answers the immediate I/O calls,
// and raises the control's events on every sink advised on its _DUltimaSerialEvents connection point.
namespace UltimaSerialStub
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using ULTIMASERIALLib;

    public class UltimaSerialControl : _DUltimaSerial, IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Full scale of a sample: a 16-bit reading spans ±10 V at a gain of 1.
        /// </summary>
        private const double FullScaleVolts = 10.0;

        private readonly Dictionary<int, _DUltimaSerialEvents> sinks = new Dictionary<int, _DUltimaSerialEvents>();
        private int lastCookie;
        private bool running;
        // Samples not yet read, and every sample delivered since the stand-in was made.
        private readonly List<short> buffer = new List<short>();
        private readonly List<short> delivered = new List<short>();
        private readonly Dictionary<short, enumChn> channels = new Dictionary<short, enumChn>();
        private readonly Dictionary<short, short> gains = new Dictionary<short, short>();
        private readonly Dictionary<short, short> options = new Dictionary<short, short>();
        private short digitalOut;
        // Transitions of each digital line, indexed by line and enumEdge.
        private readonly int[,] transitions = new int[8, 2];

        public enumDeviceType Device { get; set; }
        public enumComPort CommPort { get; set; }
        public short ChannelCount { get; set; } = 1;
        public string Key { get; set; }
        public double SampleRate { get; set; }
        public short EventLevel { get; set; }
        public short AvailableData { get; set; }
        public string SerialNumber { get; set; }
        public short PreTriggerLength { get; set; }
        public short PostTriggerLength { get; set; }
        public enumMode AcquisitionMode { get; set; }
        public bool MaskOutDigitalBits { get; set; }
        public enumTrigChn TriggerChannel { get; set; }
        public short TriggerStatus { get; set; }
        public int TriggerLevel { get; set; }
        public bool SquareWaveOutput { get; set; }
        public bool SmoothScrolling { get; set; }
        public double DevQuitLevel { get; set; }
        public int MaxBaudRate { get; set; }
        public string IP { get; set; }
        public bool RawData { get; set; }
        public bool MatchSerialNumber { get; set; }
        public short Debug { get; set; }

        /// <summary>
        /// The last value that DACOutput wrote to each port, indexed by enumDACPort.
        /// </summary>
        public short[] DACValues { get; } = new short[2];

        public int AboutBoxCalls { get; private set; }

        /// <summary>
        /// The time string that came back from the sinks after the last Trigger or LimitLine.
        /// </summary>
        public string ReturnedTime { get; private set; }

        // What the device does

        /// <summary>
        /// Delivers samples as the device does while acquisition runs: they are buffered, counted
        /// in AvailableData and announced with NewData. While stopped, nothing arrives.
        /// </summary>
        public void Deliver(params short[] samples)
        {
            if (!this.running)
            {
                return;
            }
            this.buffer.AddRange(samples);
            this.delivered.AddRange(samples);
            this.AvailableData += (short) samples.Length;
            foreach (_DUltimaSerialEvents sink in this.Sinks())
            {
                sink.NewData((short) samples.Length);
            }
        }

        public void RaiseTrigger(string time)
        {
            foreach (_DUltimaSerialEvents sink in this.Sinks())
            {
                sink.Trigger(ref time);
            }
            this.ReturnedTime = time;
        }

        public void RaiseLimitLine(string time, short channel)
        {
            foreach (_DUltimaSerialEvents sink in this.Sinks())
            {
                sink.LimitLine(ref time, channel);
            }
            this.ReturnedTime = time;
        }

        public void RaiseDriverError(short errorCode)
        {
            foreach (_DUltimaSerialEvents sink in this.Sinks())
            {
                sink.DriverError(errorCode);
            }
        }

        public void RaiseGapInDataStream()
        {
            foreach (_DUltimaSerialEvents sink in this.Sinks())
            {
                sink.GapInDataStream();
            }
        }

        public void RaiseDeviceQuit()
        {
            foreach (_DUltimaSerialEvents sink in this.Sinks())
            {
                sink.DeviceQuit();
            }
        }

        // A copy, so that a handler may add or remove handlers while an event is raised.
        private List<_DUltimaSerialEvents> Sinks()
        {
            return new List<_DUltimaSerialEvents>(this.sinks.Values);
        }

        // _DUltimaSerial

        public void Start()
        {
            this.running = true;
        }

        public void Stop()
        {
            this.running = false;
        }

        public object GetData()
        {
            return this.Take(this.buffer.Count);
        }

        public object GetDataFrame(short Count)
        {
            return this.Take(Count);
        }

        public short GetDataEx(ref short Buffer, short Count)
        {
            return CopyTo(ref Buffer, this.Take(Count));
        }

        public short GetDataFrameEx(ref short Buffer, short Count)
        {
            return CopyTo(ref Buffer, this.Take(Count));
        }

        public void ResetAvailCounter()
        {
            this.AvailableData = 0;
        }

        // Hands back up to count of the buffered samples, oldest first, and drops them.
        private short[] Take(int count)
        {
            count = Math.Min(count, this.buffer.Count);
            short[] samples = this.buffer.GetRange(0, count).ToArray();
            this.buffer.RemoveRange(0, count);
            return samples;
        }

        // Buffer is the first element of the caller's array, as the control's callers pass it.
        private static unsafe short CopyTo(ref short Buffer, short[] samples)
        {
            fixed (short* first = &Buffer)
            {
                for (int i = 0; i < samples.Length; i++)
                {
                    first[i] = samples[i];
                }
            }
            return (short) samples.Length;
        }

        /// <summary>
        /// The channel's last sample, or its Max (channel + 1000) or Min (channel + 2000) over all
        /// delivered samples, which are interleaved by ChannelCount.
        /// </summary>
        public short AnalogInput(enumAChn Channel)
        {
            int channel = (int) Channel % 1000;
            List<short> samples = new List<short>();
            for (int i = channel; i < this.delivered.Count; i += this.ChannelCount)
            {
                samples.Add(this.delivered[i]);
            }
            if (samples.Count == 0)
            {
                return 0;
            }
            if ((int) Channel >= 2000)
            {
                return samples.Min();
            }
            return (int) Channel >= 1000 ? samples.Max() : samples[samples.Count - 1];
        }

        public void DigitalOutput(short data)
        {
            for (int line = 0; line < 8; line++)
            {
                int before = (this.digitalOut >> line) & 1;
                int after = (data >> line) & 1;
                if (before != after)
                {
                    this.transitions[line, (int) (after == 1 ? enumEdge.Low2High : enumEdge.High2Low)]++;
                }
            }
            this.digitalOut = data;
        }

        public short DigitalInput(enumDChn Channel)
        {
            return Channel == enumDChn.DigAll ? this.digitalOut : (short) ((this.digitalOut >> (int) Channel) & 1);
        }

        public int TransitionCounter(enumDChn Channel, enumEdge Edge)
        {
            return this.transitions[(int) Channel, (int) Edge];
        }

        public void ResetCounter(enumDChn Channel, enumEdge Edge)
        {
            this.transitions[(int) Channel, (int) Edge] = 0;
        }

        public void DACOutput(enumDACPort chn, short data)
        {
            this.DACValues[(int) chn] = data;
        }

        public string MapErrorMessage(int ErrorCode)
        {
            return "UltimaSerial error " + ErrorCode;
        }

        public double Data2Volt(int data, short pchan)
        {
            return data * FullScaleVolts / 32768 / this.get_PGain(pchan);
        }

        public void AboutBox()
        {
            this.AboutBoxCalls++;
        }

        public enumChn get_PChannel(short Index)
        {
            enumChn channel;
            this.channels.TryGetValue(Index, out channel);
            return channel;
        }

        public void set_PChannel(short Index, enumChn Channel)
        {
            this.channels[Index] = Channel;
        }

        // A channel whose gain was never set has a gain of 1.
        public short get_PGain(short Index)
        {
            short gain;
            return this.gains.TryGetValue(Index, out gain) ? gain : (short) 1;
        }

        public void set_PGain(short Index, short Gain)
        {
            this.gains[Index] = Gain;
        }

        public short get_POption(short Index)
        {
            short option;
            this.options.TryGetValue(Index, out option);
            return option;
        }

        public void set_POption(short Index, short Option)
        {
            this.options[Index] = Option;
        }

        public short GetDataPt() { throw new NotSupportedException(); }
        public string GetDescription() { throw new NotSupportedException(); }
        public short SetDescription(string Text) { throw new NotSupportedException(); }
        public short SetCounters(int Counter, int Scaler) { throw new NotSupportedException(); }
        public void SetDIODir(short data) { throw new NotSupportedException(); }
        public void SetLimitLine(short Channel, int LimitLine) { throw new NotSupportedException(); }
        public short ScanDevice(short Index) { throw new NotSupportedException(); }
        public short get_PScaling(short Index) { throw new NotSupportedException(); }
        public short get_POffset(short Index) { throw new NotSupportedException(); }

        // The connection point of _DUltimaSerialEvents, the control's one source interface

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_DUltimaSerialEvents).GUID)
            {
                // CONNECT_E_NOCONNECTION, as a COM container answers an interface it does not source.
                throw new COMException("No connection point for " + riid, unchecked((int) 0x80040200));
            }
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++this.lastCookie;
            this.sinks.Add(pdwCookie, (_DUltimaSerialEvents) pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            this.sinks.Remove(dwCookie);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
        public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
        public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
    }
}
