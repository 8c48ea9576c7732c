using System;
using System.Windows.Forms;
using AxULTIMASERIALLib;
using ULTIMASERIALLib;
using UltimaSerialStub;

namespace Example
{
    /// <summary>
    /// Takes the samples given on the command line through an AxUltimaSerial attached to the
    /// stand-in control, as a form would with the real control: set up two channels, start, read
    /// the data in the NewData handler, stop.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: mono Example.exe SAMPLE [SAMPLE ...]   (16-bit readings of two interleaved channels, e.g. 100 -200 300)");
                return 1;
            }
            short[] samples = Array.ConvertAll(args, short.Parse);

            AxUltimaSerial control = new AxUltimaSerial();
            try
            {
                control.Start();
            }
            catch (AxHost.InvalidActiveXStateException e)
            {
                Console.WriteLine("Before the control is attached: InvalidActiveXStateException " + e);
            }

            UltimaSerialControl device = new UltimaSerialControl();
            ActiveXActivation.Attach(control, device);
            control.ChannelCount = 2;
            control.set_PChannel(0, enumChn.Ch01_SE);
            control.set_PChannel(1, enumChn.Ch02_SE);
            control.NewData += (sender, e) =>
            {
                short[] read = (short[]) control.GetData();
                Console.WriteLine("NewData: {0} samples: {1}", e.count, string.Join(" ", read));
                for (int i = 0; i < read.Length; i++)
                {
                    short channel = (short) (i % 2);
                    Console.WriteLine("  channel {0}: {1} = {2} V", channel, read[i], control.Data2Volt(read[i], channel));
                }
            };

            control.Start();
            device.Deliver(samples);
            control.Stop();
            return 0;
        }
    }
}
