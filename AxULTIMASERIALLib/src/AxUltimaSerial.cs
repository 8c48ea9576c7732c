/*
 * Wraps an ActiveX control from the ULTIMASERIALLib type library as a Windows Forms control, so it
 * can sit on a form and be driven from .NET code. Every property and method forwards one-to-one to
 * the COM interface held in ocx. AttachInterfaces fills ocx once AxHost has created the underlying
 * control. Until then, or if that cast failed, each member throws InvalidActiveXStateException
 * instead of calling through. Events flow the other way: CreateSink registers an
 * AxUltimaSerialEventMulticaster on the control's _DUltimaSerialEvents connection point, and the
 * internal RaiseOn methods pass each notification to the delegates that .NET code attached through
 * the public events. DetachSink ends that registration through the stored cookie.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxULTIMASERIALLib
{
	/// <summary>
	/// DefaultEvent makes the Windows Forms designer create a DriverError handler when the control
	/// is double-clicked. DesignTimeVisible lets the control appear on the design surface. The
	/// CLSID in ClsidAttribute is the same string that the constructor passes to AxHost, so both
	/// point at one COM class.
	/// </summary>
	[DefaultEvent("DriverError")]
	[ClsidAttribute("{387e5fe5-c252-11d4-99dd-444553540000}")]
	[DesignTimeVisible(true)]
	public class AxUltimaSerial : AxHost
	{
		/// <summary>
		/// The COM interface of the hosted control. It is null until AttachInterfaces succeeds, and
		/// every forwarding member below tests it before making any call.
		/// </summary>
		private ULTIMASERIALLib._DUltimaSerial ocx;

		/// <summary>
		/// The event sink built in CreateSink with a reference back to this control. It is the
		/// object handed to the connection point as the receiver of _DUltimaSerialEvents.
		/// </summary>
		private AxUltimaSerialEventMulticaster eventMulticaster;

		/// <summary>
		/// Handle for the connection-point registration made in CreateSink, used by DetachSink to
		/// disconnect. It stays null when CreateSink failed before assigning it.
		/// </summary>
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Backing delegates for the six public events below. Each one holds the combined .NET
		/// subscribers and is invoked by its matching RaiseOn method. A null field means nobody is
		/// subscribed.
		/// </summary>
		private _DUltimaSerialEvents_DriverErrorEventHandler driverError;

		private _DUltimaSerialEvents_NewDataEventHandler newData;

		/// <summary>
		/// GapInDataStream and DeviceQuit carry no payload of their own, so they use the plain
		/// EventHandler type instead of a generated handler type.
		/// </summary>
		private System.EventHandler gapInDataStream;

		private _DUltimaSerialEvents_TriggerEventHandler trigger;

		private _DUltimaSerialEvents_LimitLineEventHandler limitLine;

		private System.EventHandler deviceQuit;

		/// <summary>
		/// AxHost uses this CLSID string to create the COM object. It must stay identical to the
		/// ClsidAttribute value on the class.
		/// </summary>
		public AxUltimaSerial() : base("387e5fe5-c252-11d4-99dd-444553540000")
		{
			// Registers AboutBox with AxHost so the host can show the control's own About dialog.
			// AboutBox forwards to the COM control, so it throws if ocx has not been attached yet.
			SetAboutBoxDelegate(new AboutBoxDelegate(this.AboutBox));
		}
		
		/// <summary>
		/// DispId values mirror the dispatch identifiers of the COM interface members. Hidden keeps
		/// the designer from writing this property into generated form code, so none of these
		/// values is set during form initialization; they must be assigned from code at run time.
		/// </summary>
		[DispId(1)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ULTIMASERIALLib.enumDeviceType Device
		{
			get
			{
				// The guard used by every member. A null ocx means AxHost has not attached the COM
				// interface, or the cast in AttachInterfaces failed. The exception names the
				// member and whether it was a get, a set or a method call.
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Device", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// Nothing is cached in this wrapper, so every read is a fresh call into the
				// ActiveX object and reflects its current state.
				return this.ocx.Device;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Device", AxHost.ActiveXInvokeKind.PropertySet);
				}
				// The value is forwarded without any check here. Range or validity rules live
				// inside the control, and a failing COM call reaches the caller as an exception.
				this.ocx.Device = value;
			}
		}
		
		[DispId(2)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ULTIMASERIALLib.enumComPort CommPort
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("CommPort", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.CommPort;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("CommPort", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.CommPort = value;
			}
		}
		
		[DispId(3)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ChannelCount
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ChannelCount", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.ChannelCount;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ChannelCount", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.ChannelCount = value;
			}
		}
		
		[DispId(4)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Key
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Key", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.Key;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Key", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.Key = value;
			}
		}
		
		[DispId(5)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual double SampleRate
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SampleRate", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.SampleRate;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SampleRate", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.SampleRate = value;
			}
		}
		
		[DispId(6)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short EventLevel
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EventLevel", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.EventLevel;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EventLevel", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.EventLevel = value;
			}
		}
		
		[DispId(7)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short AvailableData
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AvailableData", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.AvailableData;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AvailableData", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.AvailableData = value;
			}
		}
		
		[DispId(8)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string SerialNumber
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SerialNumber", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.SerialNumber;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SerialNumber", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.SerialNumber = value;
			}
		}
		
		[DispId(9)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short PreTriggerLength
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreTriggerLength", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PreTriggerLength;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PreTriggerLength", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PreTriggerLength = value;
			}
		}
		
		[DispId(10)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short PostTriggerLength
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PostTriggerLength", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.PostTriggerLength;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("PostTriggerLength", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.PostTriggerLength = value;
			}
		}
		
		[DispId(11)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ULTIMASERIALLib.enumMode AcquisitionMode
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AcquisitionMode", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.AcquisitionMode;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AcquisitionMode", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.AcquisitionMode = value;
			}
		}
		
		[DispId(12)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool MaskOutDigitalBits
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MaskOutDigitalBits", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.MaskOutDigitalBits;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MaskOutDigitalBits", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.MaskOutDigitalBits = value;
			}
		}
		
		[DispId(13)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ULTIMASERIALLib.enumTrigChn TriggerChannel
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TriggerChannel", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.TriggerChannel;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TriggerChannel", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.TriggerChannel = value;
			}
		}
		
		[DispId(14)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short TriggerStatus
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TriggerStatus", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.TriggerStatus;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TriggerStatus", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.TriggerStatus = value;
			}
		}
		
		[DispId(15)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int TriggerLevel
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TriggerLevel", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.TriggerLevel;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TriggerLevel", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.TriggerLevel = value;
			}
		}
		
		[DispId(16)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool SquareWaveOutput
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SquareWaveOutput", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.SquareWaveOutput;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SquareWaveOutput", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.SquareWaveOutput = value;
			}
		}
		
		[DispId(17)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool SmoothScrolling
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SmoothScrolling", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.SmoothScrolling;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("SmoothScrolling", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.SmoothScrolling = value;
			}
		}
		
		[DispId(18)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual double DevQuitLevel
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("DevQuitLevel", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.DevQuitLevel;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("DevQuitLevel", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.DevQuitLevel = value;
			}
		}
		
		[DispId(19)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int MaxBaudRate
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MaxBaudRate", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.MaxBaudRate;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MaxBaudRate", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.MaxBaudRate = value;
			}
		}
		
		[DispId(20)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string IP
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("IP", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.IP;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("IP", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.IP = value;
			}
		}
		
		[DispId(21)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool RawData
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("RawData", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.RawData;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("RawData", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.RawData = value;
			}
		}
		
		[DispId(22)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool MatchSerialNumber
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MatchSerialNumber", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.MatchSerialNumber;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MatchSerialNumber", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.MatchSerialNumber = value;
			}
		}
		
		[DispId(23)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short Debug
		{
			get
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Debug", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return this.ocx.Debug;
			}
			set
			{
				if (this.ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Debug", AxHost.ActiveXInvokeKind.PropertySet);
				}
				this.ocx.Debug = value;
			}
		}

		// Event support
		public event _DUltimaSerialEvents_DriverErrorEventHandler DriverError
		{
			// Synchronized takes a lock on this control instance for the whole add or remove. Two
			// threads subscribing at the same moment therefore cannot overwrite each other's
			// combined delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Combining builds a new multicast delegate. A handler added twice runs twice per
				// event, and each remove takes out only one occurrence.
				this.driverError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.driverError -= value;
			}
		}

		public event _DUltimaSerialEvents_NewDataEventHandler NewData
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.newData += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.newData -= value;
			}
		}

		/// <summary>
		/// Subscribers receive EventArgs with no payload, because the control passes no data for
		/// this event.
		/// </summary>
		public event System.EventHandler GapInDataStream
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.gapInDataStream += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.gapInDataStream -= value;
			}
		}

		public event _DUltimaSerialEvents_TriggerEventHandler Trigger
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.trigger += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.trigger -= value;
			}
		}

		public event _DUltimaSerialEvents_LimitLineEventHandler LimitLine
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.limitLine += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.limitLine -= value;
			}
		}

		public event System.EventHandler DeviceQuit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.deviceQuit += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.deviceQuit -= value;
			}
		}
		
		/// <summary>
		/// Methods follow the same pattern as the properties: check ocx, pass the arguments on
		/// unchanged, and return whatever the control returns.
		/// </summary>
		public virtual void DigitalOutput(short data)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DigitalOutput", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.DigitalOutput(data);
		}
		
		public virtual void SetDIODir(short data)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetDIODir", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.SetDIODir(data);
		}
		
		public virtual void DACOutput(ULTIMASERIALLib.enumDACPort chn, short data)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DACOutput", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.DACOutput(chn, data);
		}
		
		/// <summary>
		/// The get_ and set_ pairs are indexed COM properties. C# cannot declare a named property
		/// with a parameter, so each accessor appears as a separate method that takes the index.
		/// The index is not range-checked here, so an out-of-range value is left to the control.
		/// </summary>
		public virtual short get_PGain(short index)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_PGain", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.get_PGain(index);
		}
		
		public virtual void set_PGain(short index, short gain)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("set_PGain", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.set_PGain(index, gain);
		}
		
		public virtual short get_POption(short index)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_POption", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.get_POption(index);
		}
		
		public virtual void set_POption(short index, short option)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("set_POption", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.set_POption(index, option);
		}
		
		public virtual short ScanDevice(short index)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ScanDevice", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.ScanDevice(index);
		}
		
		/// <summary>
		/// get_PScaling and get_POffset are read-only from this wrapper, because no set_
		/// counterpart exists for either.
		/// </summary>
		public virtual short get_PScaling(short index)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_PScaling", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.get_PScaling(index);
		}
		
		public virtual short get_POffset(short index)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_POffset", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.get_POffset(index);
		}
		
		public virtual short SetDescription(string text)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetDescription", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.SetDescription(text);
		}
		
		/// <summary>
		/// The conversion itself is done by the control. This wrapper passes only the raw int value
		/// and the pchan index and returns the double unchanged.
		/// </summary>
		public virtual double Data2Volt(int data, short pchan)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Data2Volt", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.Data2Volt(data, pchan);
		}
		
		/// <summary>
		/// This is also reached through the delegate registered in the constructor when the host
		/// asks for the About dialog.
		/// </summary>
		public virtual void AboutBox()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.AboutBox();
		}
		
		/// <summary>
		/// The return type is object because the COM method returns a VARIANT. The caller must cast
		/// it to whatever type the control actually stores in it.
		/// </summary>
		public virtual object GetData()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetData", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetData();
		}
		
		/// <summary>
		/// buffer is passed by reference, so values the control writes land in the caller's storage
		/// after return. count is forwarded unchanged, and the short result comes from the control.
		/// </summary>
		public virtual short GetDataEx(ref short buffer, short count)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetDataEx", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetDataEx(ref buffer, count);
		}
		
		/// <summary>
		/// Start only forwards the call. Events raised after acquisition starts reach .NET
		/// subscribers only if CreateSink managed to register the sink.
		/// </summary>
		public virtual void Start()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Start", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.Start();
		}
		
		public virtual void Stop()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Stop", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.Stop();
		}
		
		public virtual short DigitalInput(ULTIMASERIALLib.enumDChn channel)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("DigitalInput", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.DigitalInput(channel);
		}
		
		public virtual int TransitionCounter(ULTIMASERIALLib.enumDChn channel, ULTIMASERIALLib.enumEdge edge)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("TransitionCounter", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.TransitionCounter(channel, edge);
		}
		
		/// <summary>
		/// This takes the same channel and edge pair as TransitionCounter, so the counter reset is
		/// the one that method reads.
		/// </summary>
		public virtual void ResetCounter(ULTIMASERIALLib.enumDChn channel, ULTIMASERIALLib.enumEdge edge)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResetCounter", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.ResetCounter(channel, edge);
		}
		
		public virtual short AnalogInput(ULTIMASERIALLib.enumAChn channel)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AnalogInput", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.AnalogInput(channel);
		}
		
		/// <summary>
		/// Like GetData, this returns a VARIANT as object, so the caller casts the result. count is
		/// passed through unchanged.
		/// </summary>
		public virtual object GetDataFrame(short count)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetDataFrame", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetDataFrame(count);
		}
		
		/// <summary>
		/// This follows the by-reference buffer pattern of GetDataEx, using the frame-based call on
		/// the control.
		/// </summary>
		public virtual short GetDataFrameEx(ref short buffer, short count)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetDataFrameEx", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetDataFrameEx(ref buffer, count);
		}
		
		public virtual string MapErrorMessage(int errorCode)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("MapErrorMessage", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.MapErrorMessage(errorCode);
		}
		
		public virtual void SetLimitLine(short channel, int limitLine)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetLimitLine", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.SetLimitLine(channel, limitLine);
		}
		
		public virtual short GetDataPt()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetDataPt", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetDataPt();
		}
		
		public virtual void ResetAvailCounter()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ResetAvailCounter", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.ResetAvailCounter();
		}
		
		/// <summary>
		/// This follows the same indexed-property pattern as the gain and option pairs, but the
		/// value is an enumChn.
		/// </summary>
		public virtual ULTIMASERIALLib.enumChn get_PChannel(short index)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("get_PChannel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.get_PChannel(index);
		}
		
		public virtual void set_PChannel(short index, ULTIMASERIALLib.enumChn channel)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("set_PChannel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			this.ocx.set_PChannel(index, channel);
		}
		
		public virtual string GetDescription()
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetDescription", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetDescription();
		}
		
		public virtual short SetCounters(int counter, int scaler)
		{
			if (this.ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetCounters", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.SetCounters(counter, scaler);
		}

		/// <summary>
		/// This depends on ocx. If AttachInterfaces has not set it, creating the cookie fails, the
		/// exception is caught, and no events are delivered.
		/// </summary>
		protected override void CreateSink()
		{
			// Any failure here is swallowed. Properties and methods keep working, but no events
			// reach .NET subscribers, and cookie stays null.
			try
			{
				// The multicaster is given this control so it has a path back to the RaiseOn
				// methods; it becomes the sink object for the connection point.
				eventMulticaster = new AxUltimaSerialEventMulticaster(this);
				// ConnectionPointCookie looks up the connection point for _DUltimaSerialEvents on
				// ocx and advises the sink. The resulting cookie is kept so DetachSink can undo
				// it.
				this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, eventMulticaster, typeof(ULTIMASERIALLib._DUltimaSerialEvents));
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Swallowing exceptions here also covers a cookie that was never assigned because
		/// CreateSink failed, and a disconnect on an object that is already gone.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				this.cookie.Disconnect();
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// GetOcx returns the underlying COM object, and the cast succeeds only if that object
		/// implements _DUltimaSerial. On failure the exception is swallowed and ocx stays null, so
		/// every property and method afterwards throws InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				this.ocx = (ULTIMASERIALLib._DUltimaSerial)this.GetOcx();
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can raise the public events. The sender and the
		/// event object are passed to subscribers unchanged.
		/// </summary>
		internal void RaiseOnDriverError(object sender, _DUltimaSerialEvents_DriverErrorEvent e)
		{
			// The null check skips the call when nobody has subscribed. Otherwise the handlers run
			// in subscription order on the thread that called this method.
			if (driverError != null)
				driverError(sender, e);
		}

		internal void RaiseOnNewData(object sender, _DUltimaSerialEvents_NewDataEvent e)
		{
			if (newData != null)
				newData(sender, e);
		}

		internal void RaiseOnGapInDataStream(object sender, System.EventArgs e)
		{
			if (gapInDataStream != null)
				gapInDataStream(sender, e);
		}

		internal void RaiseOnTrigger(object sender, _DUltimaSerialEvents_TriggerEvent e)
		{
			if (trigger != null)
				trigger(sender, e);
		}

		internal void RaiseOnLimitLine(object sender, _DUltimaSerialEvents_LimitLineEvent e)
		{
			if (limitLine != null)
				limitLine(sender, e);
		}

		/// <summary>
		/// This is invoked with plain EventArgs to match the EventHandler type of DeviceQuit. The
		/// null check has the same effect as in the other RaiseOn methods.
		/// </summary>
		internal void RaiseOnDeviceQuit(object sender, System.EventArgs e)
		{
			if (deviceQuit != null)
				deviceQuit(sender, e);
		}
	}
}
