/*
 * Declares the managed bindings for a COM data-acquisition control: a dispatch interface of
 * properties and methods, a dispatch source interface for its events, a managed event interface
 * with its delegates, a coclass interface that combines them, and the enums the members take.
 * Every call goes through IDispatch by DispId, so each DispId here must match the control's. A
 * client reads and writes properties and calls methods on the object from new UltimaSerial(), and
 * subscribes to its .NET events on the same object. The control calls back through
 * _DUltimaSerialEvents. Enum values cross the boundary as plain integers.
 */
namespace ULTIMASERIALLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dispatch-only COM interface (InterfaceIsIDispatch), so every call is
    /// late-bound through IDispatch and matched to the control by DispId, not by member order or
    /// name.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("387E5FE3-C252-11D4-99DD-444553540000"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _DUltimaSerial
    {
        /// <summary>
        /// Property DispIds run from 1 to 23 in order, and IDispatch binds by these numbers, so
        /// renumbering any of them would bind to a different member of the control.
        /// </summary>
        [DispId(1)]
        ULTIMASERIALLib.enumDeviceType Device { get; set; }
        [DispId(2)]
        ULTIMASERIALLib.enumComPort CommPort { get; set; }
        [DispId(3)]
        short ChannelCount { get; set; }
        [DispId(4)]
        string Key { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5)]
        double SampleRate { get; set; }
        [DispId(6)]
        short EventLevel { get; set; }
        [DispId(7)]
        short AvailableData { get; set; }
        [DispId(8)]
        string SerialNumber { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(9)]
        short PreTriggerLength { get; set; }
        [DispId(10)]
        short PostTriggerLength { get; set; }
        [DispId(11)]
        ULTIMASERIALLib.enumMode AcquisitionMode { get; set; }
        [DispId(12)]
        bool MaskOutDigitalBits { get; set; }
        [DispId(13)]
        ULTIMASERIALLib.enumTrigChn TriggerChannel { get; set; }
        [DispId(14)]
        short TriggerStatus { get; set; }
        /// <summary>
        /// TriggerLevel and MaxBaudRate are 32-bit ints, while the short properties hold only
        /// -32768 to 32767.
        /// </summary>
        [DispId(15)]
        int TriggerLevel { get; set; }
        [DispId(16)]
        bool SquareWaveOutput { get; set; }
        [DispId(17)]
        bool SmoothScrolling { get; set; }
        [DispId(18)]
        double DevQuitLevel { get; set; }
        [DispId(19)]
        int MaxBaudRate { get; set; }
        [DispId(20)]
        string IP { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(21)]
        bool RawData { get; set; }
        [DispId(22)]
        bool MatchSerialNumber { get; set; }
        [DispId(23)]
        short Debug { get; set; }
        /// <summary>
        /// Method DispIds continue from 0x18 (24), right after the last property. The later ones
        /// written in decimal (30, 40, 50) sit in the same sequence as 0x1e, 0x28 and 0x32.
        /// </summary>
        [DispId(0x18)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetData();
        /// <summary>
        /// Buffer is one short passed by reference, and both Count and the result are 16-bit.
        /// </summary>
        [DispId(0x19)]
        short GetDataEx(ref short Buffer, short Count);
        [DispId(0x1a)]
        void Start();
        [DispId(0x1b)]
        void Stop();
        [DispId(0x1c)]
        short DigitalInput(ULTIMASERIALLib.enumDChn Channel);
        [DispId(0x1d)]
        int TransitionCounter(ULTIMASERIALLib.enumDChn Channel, ULTIMASERIALLib.enumEdge Edge);
        /// <summary>
        /// ResetCounter takes the same enumDChn and enumEdge pair as TransitionCounter.
        /// </summary>
        [DispId(30)]
        void ResetCounter(ULTIMASERIALLib.enumDChn Channel, ULTIMASERIALLib.enumEdge Edge);
        /// <summary>
        /// AnalogInput accepts enumAChn, whose Max and Min members are distinct values from the
        /// plain channel.
        /// </summary>
        [DispId(0x1f)]
        short AnalogInput(ULTIMASERIALLib.enumAChn Channel);
        /// <summary>
        /// As with GetData, the result is a VARIANT unwrapped to object, here taking a short Count
        /// argument.
        /// </summary>
        [DispId(0x20)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDataFrame(short Count);
        [DispId(0x21)]
        short GetDataFrameEx(ref short Buffer, short Count);
        [DispId(0x22)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string MapErrorMessage(int ErrorCode);
        [DispId(0x23)]
        void SetLimitLine(short Channel, int LimitLine);
        /// <summary>
        /// FHidden removes it from type library browsing, but it stays callable through DispId
        /// 0x24.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x24)]
        short GetDataPt();
        [DispId(0x25)]
        void ResetAvailCounter();
        [DispId(0x26)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [DispId(0x27)]
        short SetCounters(int Counter, int Scaler);
        [DispId(40)]
        void DigitalOutput(short data);
        [DispId(0x29)]
        void SetDIODir(short data);
        [DispId(0x2a)]
        void DACOutput(ULTIMASERIALLib.enumDACPort chn, short data);
        /// <summary>
        /// PChannel is an indexed property. set_ and get_ share DispId 0x2e, and COM tells them
        /// apart by property-put versus property-get invocation, so both accessors must keep the
        /// same DispId.
        /// </summary>
        [DispId(0x2e), SpecialName]
        void set_PChannel(short Index, ULTIMASERIALLib.enumChn Channel);
        [SpecialName, DispId(0x2e)]
        ULTIMASERIALLib.enumChn get_PChannel(short Index);
        /// <summary>
        /// PGain follows the same indexed-property pattern, at DispId 0x2f.
        /// </summary>
        [DispId(0x2f), SpecialName]
        void set_PGain(short Index, short Gain);
        [SpecialName, DispId(0x2f)]
        short get_PGain(short Index);
        /// <summary>
        /// TypeLibFuncFlags.FHidden marks this member hidden in the type library; it stays callable
        /// through its DispId.
        /// </summary>
        [DispId(0x30), SpecialName, TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void set_POption(short Index, short Option);
        [DispId(0x30), SpecialName, TypeLibFunc(TypeLibFuncFlags.FHidden)]
        short get_POption(short Index);
        /// <summary>
        /// ScanDevice's 0x2b sits between DACOutput's 0x2a and SetDescription's 0x2c, so DispIds
        /// don't follow declaration order here.
        /// </summary>
        [DispId(0x2b)]
        short ScanDevice(short Index);
        /// <summary>
        /// PScaling and POffset declare only get accessors, so they are read-only through this
        /// interface, and both are hidden in the type library.
        /// </summary>
        [DispId(0x31), TypeLibFunc(TypeLibFuncFlags.FHidden), SpecialName]
        short get_PScaling(short Index);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), SpecialName, DispId(50)]
        short get_POffset(short Index);
        [DispId(0x2c)]
        short SetDescription([MarshalAs(UnmanagedType.BStr)] string Text);
        [DispId(0x2d)]
        double Data2Volt(int data, short pchan);
        /// <summary>
        /// -552 is the standard DISPID_ABOUTBOX that COM containers invoke to show a control's
        /// About dialog.
        /// </summary>
        [DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// Outgoing interface the control invokes on a sink to raise events. Its DispIds 1 to 6 number
    /// the events independently of the DispIds on _DUltimaSerial.
    /// </summary>
    [ComImport, Guid("387E5FE4-C252-11D4-99DD-444553540000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DUltimaSerialEvents
    {
        [DispId(1)]
        void DriverError(short ErrorCode);
        [DispId(2)]
        void NewData(short Count);
        [DispId(3)]
        void GapInDataStream();
        /// <summary>
        /// Time arrives as a by-reference BSTR, which the managed handler receives as ref string.
        /// </summary>
        [DispId(4)]
        void Trigger([MarshalAs(UnmanagedType.BStr)] ref string Time);
        [DispId(5)]
        void LimitLine([MarshalAs(UnmanagedType.BStr)] ref string Time, short Channel);
        [DispId(6)]
        void DeviceQuit();
    }

    /// <summary>
    /// Managed view of the control's events. A handler added here on the COM object is routed by
    /// the runtime through _DUltimaSerialEvents_EventProvider to the connection point.
    /// </summary>
    [ComEventInterface(typeof(_DUltimaSerialEvents), typeof(_DUltimaSerialEvents_EventProvider)), ComVisible(false)]
    public interface _DUltimaSerialEvents_Event
    {
        /// <summary>
        /// Each event's delegate mirrors the signature of the matching _DUltimaSerialEvents method;
        /// for example, a LimitLine handler gets (ref string Time, short Channel).
        /// </summary>
        event _DUltimaSerialEvents_DriverErrorEventHandler DriverError;
        event _DUltimaSerialEvents_NewDataEventHandler NewData;
        event _DUltimaSerialEvents_GapInDataStreamEventHandler GapInDataStream;
        event _DUltimaSerialEvents_TriggerEventHandler Trigger;
        event _DUltimaSerialEvents_LimitLineEventHandler LimitLine;
        event _DUltimaSerialEvents_DeviceQuitEventHandler DeviceQuit;
    }

    /// <summary>
    /// Coclass interface: `new UltimaSerial()` creates UltimaSerialClass, and the GUID is the
    /// default interface's.
    /// </summary>
    [ComImport, Guid("387E5FE3-C252-11D4-99DD-444553540000"), CoClass(typeof(UltimaSerialClass))]
    public interface UltimaSerial : _DUltimaSerial, _DUltimaSerialEvents_Event
    {
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM exposure; they serve only the managed
    /// events.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DUltimaSerialEvents_DeviceQuitEventHandler();

    [ComVisible(false)]
    public delegate void _DUltimaSerialEvents_DriverErrorEventHandler(short ErrorCode);

    [ComVisible(false)]
    public delegate void _DUltimaSerialEvents_GapInDataStreamEventHandler();

    /// <summary>
    /// The ref string parameter mirrors the by-reference BSTR in the source interface's LimitLine.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DUltimaSerialEvents_LimitLineEventHandler([MarshalAs(UnmanagedType.BStr)] ref string Time, short Channel);

    [ComVisible(false)]
    public delegate void _DUltimaSerialEvents_NewDataEventHandler(short Count);

    [ComVisible(false)]
    public delegate void _DUltimaSerialEvents_TriggerEventHandler([MarshalAs(UnmanagedType.BStr)] ref string Time);

    /// <summary>
    /// Values 0 to 15 select channels 1 to 16. Each Max member adds 1000 (0x3e8) and each Min
    /// member adds 2000 (0x7d0) to the base value; for example, Ch3 = 2, Ch3Max = 0x3ea = 1002 and
    /// Ch3Min = 0x7d2 = 2002.
    /// </summary>
    public enum enumAChn
    {
        Ch1 = 0,
        Ch1Max = 0x3e8,
        Ch1Min = 0x7d0,
        Ch2 = 1,
        Ch2Max = 0x3e9,
        Ch2Min = 0x7d1,
        Ch3 = 2,
        Ch3Max = 0x3ea,
        Ch3Min = 0x7d2,
        Ch4 = 3,
        Ch4Max = 0x3eb,
        Ch4Min = 0x7d3,
        Ch5 = 4,
        Ch5Max = 0x3ec,
        Ch5Min = 0x7d4,
        Ch6 = 5,
        Ch6Max = 0x3ed,
        Ch6Min = 0x7d5,
        Ch7 = 6,
        Ch7Max = 0x3ee,
        Ch7Min = 0x7d6,
        Ch8 = 7,
        Ch8Max = 0x3ef,
        Ch8Min = 0x7d7,
        Ch9 = 8,
        Ch9Max = 0x3f0,
        Ch9Min = 0x7d8,
        Ch10 = 9,
        Ch10Max = 0x3f1,
        Ch10Min = 0x7d9,
        Ch11 = 10,
        Ch11Max = 0x3f2,
        Ch11Min = 0x7da,
        Ch12 = 11,
        Ch12Max = 0x3f3,
        Ch12Min = 0x7db,
        Ch13 = 12,
        Ch13Max = 0x3f4,
        Ch13Min = 0x7dc,
        Ch14 = 13,
        Ch14Max = 0x3f5,
        Ch14Min = 0x7dd,
        Ch15 = 14,
        Ch15Max = 0x3f6,
        Ch15Min = 0x7de,
        Ch16 = 15,
        Ch16Max = 0x3f7,
        Ch16Min = 0x7df
    }

    /// <summary>
    /// Each channel has two values: for zero-based channel n, Below = 2n and Above = 2n + 1, so
    /// channel 3 gives 4 and 5. No member of _DUltimaSerial takes this enum.
    /// </summary>
    public enum enumAlarmType
    {
        Ch1Above = 1,
        Ch1Below = 0,
        Ch2Above = 3,
        Ch2Below = 2,
        Ch3Above = 5,
        Ch3Below = 4,
        Ch4Above = 7,
        Ch4Below = 6
    }

    /// <summary>
    /// Single-ended inputs are 0 to 15, differential inputs start at 0x1000 (4096), and DIG_Chn =
    /// 0x1008 follows DIFF_8. The PChannel accessors take and return these values.
    /// </summary>
    public enum enumChn
    {
        Ch01_SE = 0,
        Ch02_SE = 1,
        Ch03_SE = 2,
        Ch04_SE = 3,
        Ch05_SE = 4,
        Ch06_SE = 5,
        Ch07_SE = 6,
        Ch08_SE = 7,
        Ch09_SE = 8,
        Ch10_SE = 9,
        Ch11_SE = 10,
        Ch12_SE = 11,
        Ch13_SE = 12,
        Ch14_SE = 13,
        Ch15_SE = 14,
        Ch16_SE = 15,
        DIFF_1 = 0x1000,
        DIFF_2 = 0x1001,
        DIFF_3 = 0x1002,
        DIFF_4 = 0x1003,
        DIFF_5 = 0x1004,
        DIFF_6 = 0x1005,
        DIFF_7 = 0x1006,
        DIFF_8 = 0x1007,
        DIG_Chn = 0x1008
    }

    /// <summary>
    /// COM1 to COM8 match their port numbers, and USB is 0. CommPort takes this type.
    /// </summary>
    public enum enumComPort
    {
        COM1 = 1,
        COM2 = 2,
        COM3 = 3,
        COM4 = 4,
        COM5 = 5,
        COM6 = 6,
        COM7 = 7,
        COM8 = 8,
        USB = 0
    }

    /// <summary>
    /// DACOutput takes one of these two outputs, 0 or 1.
    /// </summary>
    public enum enumDACPort
    {
        DAC0 = 0,
        DAC1 = 1
    }

    /// <summary>
    /// Dig0 to Dig7 are 0 to 7, and DigAll is 100, well outside that range.
    /// </summary>
    public enum enumDChn
    {
        Dig0 = 0,
        Dig1 = 1,
        Dig2 = 2,
        Dig3 = 3,
        Dig4 = 4,
        Dig5 = 5,
        Dig6 = 6,
        Dig7 = 7,
        DigAll = 100
    }

    /// <summary>
    /// Most values equal the model number in decimal, such as DI148 = 0x94 = 148 and DI710 = 710.
    /// DI718bx is 0x2cf = 719, one above DI718.
    /// </summary>
    public enum enumDeviceType
    {
        DI148 = 0x94,
        DI150RS = 150,
        DI151RS = 0x97,
        DI154RS = 0x9a,
        DI158 = 0x9e,
        DI190 = 190,
        DI194 = 0xc2,
        DI195B = 0xc3,
        DI710 = 710,
        DI715B = 0x2cb,
        DI718 = 0x2ce,
        DI718bx = 0x2cf
    }

    /// <summary>
    /// Low2High is 0 and High2Low is 1. TransitionCounter and ResetCounter take this type.
    /// </summary>
    public enum enumEdge
    {
        High2Low = 1,
        Low2High = 0
    }

    /// <summary>
    /// AcquisitionMode takes this type: 0 for NoCondition, 1 and 2 for the edge modes, and 3 and 4
    /// for the level modes. The members are listed out of value order.
    /// </summary>
    public enum enumMode
    {
        NoCondition = 0,
        OnEdgeHigh2Low = 2,
        OnEdgeLow2High = 1,
        WhenAboveLevel = 3,
        WhenBelowLevel = 4
    }

    /// <summary>
    /// The values form ranges by source: PCh1 to PCh16 are 0 to 15, Digital0 to Digital2 are 100 to
    /// 102, L2HCounter0 to 2 are 200 to 202, and H2LCounter0 to 2 are 300 to 302. Members are
    /// sorted by name, so PCh10 (9) comes before PCh2 (1).
    /// </summary>
    public enum enumTrigChn
    {
        Digital0 = 100,
        Digital1 = 0x65,
        Digital2 = 0x66,
        H2LCounter0 = 300,
        H2LCounter1 = 0x12d,
        H2LCounter2 = 0x12e,
        L2HCounter0 = 200,
        L2HCounter1 = 0xc9,
        L2HCounter2 = 0xca,
        PCh1 = 0,
        PCh10 = 9,
        PCh11 = 10,
        PCh12 = 11,
        PCh13 = 12,
        PCh14 = 13,
        PCh15 = 14,
        PCh16 = 15,
        PCh2 = 1,
        PCh3 = 2,
        PCh4 = 3,
        PCh5 = 4,
        PCh6 = 5,
        PCh7 = 6,
        PCh8 = 7,
        PCh9 = 8
    }
}
