/*
 * Wraps a COM data-acquisition control for .NET callers and routes its outgoing events to .NET
 * delegates. UltimaSerialClass is an imported COM class. Every property accessor and method it
 * declares is extern, so calls go to the native object and are matched by DispId.
 * _DUltimaSerialEvents_EventProvider takes a connection-point container and connects to it only
 * when the first handler is added. For each handler it advises one _DUltimaSerialEvents_SinkHelper
 * and keeps the returned cookie. When the control fires an event it calls every advised sink, and
 * each sink forwards only the delegate it holds. Add, remove and Dispose all lock on the provider,
 * share its sink list and connection point, and release the connection point once no sink remains.
 */
namespace ULTIMASERIALLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>
    /// ComImport with this Guid makes creating the class go through COM activation with that class
    /// identifier. ClassInterfaceType.None means no extra class interface is generated, so COM
    /// clients see only the implemented interfaces. ComSourceInterfaces names _DUltimaSerialEvents
    /// as the outgoing event interface; the trailing double null ends that null-separated list.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [Guid("387E5FE5-C252-11D4-99DD-444553540000")]
    [ComImport]
    [ComSourceInterfaces("ULTIMASERIALLib._DUltimaSerialEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class UltimaSerialClass : _DUltimaSerial, UltimaSerial, _DUltimaSerialEvents_Event
    {
        // Properties
        [DispId(1)]
        public virtual extern enumDeviceType Device
        {
            // Each accessor carries InternalCall, so it has no managed body and the runtime
            // forwards the call to the COM object. The same pattern holds for every property and
            // method in this class.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        /// <summary>
        /// The DispId values are the dispatch identifiers the control assigns. Getter and setter
        /// share one identifier because they are the two halves of one property.
        /// </summary>
        [DispId(2)]
        public virtual extern enumComPort CommPort
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(3)]
        public virtual extern short ChannelCount
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(4)]
        public virtual extern string Key
        {
            // The string is marshalled as a COM BSTR in both directions. SerialNumber and IP below
            // use the same marshalling.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(5)]
        public virtual extern double SampleRate
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(6)]
        public virtual extern short EventLevel
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(7)]
        public virtual extern short AvailableData
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(8)]
        public virtual extern string SerialNumber
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(9)]
        public virtual extern short PreTriggerLength
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(10)]
        public virtual extern short PostTriggerLength
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(11)]
        public virtual extern enumMode AcquisitionMode
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(12)]
        public virtual extern bool MaskOutDigitalBits
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(13)]
        public virtual extern enumTrigChn TriggerChannel
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(14)]
        public virtual extern short TriggerStatus
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(15)]
        public virtual extern int TriggerLevel
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(16)]
        public virtual extern bool SquareWaveOutput
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(17)]
        public virtual extern bool SmoothScrolling
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(18)]
        public virtual extern double DevQuitLevel
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(19)]
        public virtual extern int MaxBaudRate
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(20)]
        public virtual extern string IP
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(21)]
        public virtual extern bool RawData
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(22)]
        public virtual extern bool MatchSerialNumber
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }
        [DispId(23)]
        public virtual extern short Debug
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            set;
        }

        // Events
        public virtual extern event _DUltimaSerialEvents_DriverErrorEventHandler DriverError;
        /// <summary>
        /// These extern events have no add or remove bodies here. Their wiring comes from the event
        /// interface named in ComSourceInterfaces.
        /// </summary>
        public virtual extern event _DUltimaSerialEvents_NewDataEventHandler NewData;
        public virtual extern event _DUltimaSerialEvents_GapInDataStreamEventHandler GapInDataStream;
        public virtual extern event _DUltimaSerialEvents_TriggerEventHandler Trigger;
        public virtual extern event _DUltimaSerialEvents_LimitLineEventHandler LimitLine;
        public virtual extern event _DUltimaSerialEvents_DeviceQuitEventHandler DeviceQuit;

        // Methods
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
        /// <summary>
        /// DispId -552 is the standard OLE dispatch identifier for a control's about box.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1f)]
        public virtual extern short AnalogInput([In] enumAChn Channel);
        /// <summary>
        /// UnmanagedType.Struct on an object return marshals the result as a VARIANT. The caller
        /// gets back whatever managed type the runtime maps that VARIANT to, so it must check or
        /// cast the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x18)]
        public virtual extern object GetData();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1c)]
        public virtual extern short DigitalInput([In] enumDChn Channel);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x2a)]
        public virtual extern void DACOutput([In] enumDACPort chn, [In] short data);
        /// <summary>
        /// Both arguments pass by value, and the double result comes straight from the control.
        /// </summary>
        [DispId(0x2d)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern double Data2Volt([In] int data, [In] short pchan);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern void DigitalOutput([In] short data);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x1d)]
        public virtual extern int TransitionCounter([In] enumDChn Channel, [In] enumEdge Edge);
        /// <summary>
        /// With [In, Out] ref short the control receives the address of a single short, and any
        /// value it writes there is visible to the caller afterwards. Only Count tells the control
        /// how far to go, so the caller passes it alongside the buffer.
        /// </summary>
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short GetDataEx([In, Out] ref short Buffer, [In] short Count);
        /// <summary>
        /// FHidden hides the member from type-library browsers without changing how it is called.
        /// </summary>
        [DispId(50)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_POffset([In] short Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern short get_POption([In] short Index);
        [DispId(0x20)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetDataFrame([In] short Count);
        /// <summary>
        /// Uses the same by-reference buffer passing as GetDataEx: one short's address plus a
        /// Count.
        /// </summary>
        [DispId(0x21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short GetDataFrameEx([In, Out] ref short Buffer, [In] short Count);
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(0x24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short GetDataPt();
        [DispId(0x26)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern string GetDescription();
        /// <summary>
        /// DriverError hands its handlers a short code; passing it here widens it to int
        /// implicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x22)]
        public virtual extern string MapErrorMessage([In] int ErrorCode);
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short ScanDevice([In] short Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x25)]
        public virtual extern void ResetAvailCounter();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void ResetCounter([In] enumDChn Channel, [In] enumEdge Edge);
        [DispId(0x29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDIODir([In] short data);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x27)]
        public virtual extern short SetCounters([In] int Counter, [In] int Scaler);
        [DispId(0x2c)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short SetDescription([In, MarshalAs(UnmanagedType.BStr)] string Text);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x23)]
        public virtual extern void SetLimitLine([In] short Channel, [In] int LimitLine);
        [DispId(0x1a)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Start();
        [DispId(0x1b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
        /// <summary>
        /// Indexed properties appear as get_ and set_ method pairs. The pairs at 0x2e, 0x2f and
        /// 0x30 each share one DispId for that reason.
        /// </summary>
        [DispId(0x2e)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern enumChn get_PChannel([In] short Index);
        [DispId(0x2e)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PChannel([In] short Index, [In] enumChn Channel);
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_PGain([In] short Index);
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PGain([In] short Index, [In] short Gain);
        /// <summary>
        /// Pairs with get_POption under DispId 0x30, and is hidden from type-library browsers like
        /// its getter.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        public virtual extern void set_POption([In] short Index, [In] short Option);
        [DispId(0x31)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern short get_PScaling([In] short Index);
    }

	/// <summary>
	/// Handlers can be added to and removed from each of the six events in any order. The
	/// connection point and the sink list exist only while at least one handler is registered;
	/// otherwise both are null. Every accessor and Dispose hold the monitor on this instance, so
	/// add, remove and Dispose never interleave.
	/// </summary>
	internal sealed class _DUltimaSerialEvents_EventProvider : _DUltimaSerialEvents_Event, IDisposable
	{
		// Fields
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means not connected. Each add checks it to decide whether Init must run first.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Set once in the constructor and kept for the provider's lifetime, so Init can reconnect
		/// after the connection point has been released.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		// Methods
		private void Init()
		{
			// The connection point is looked up by the interface identifier of
			// _DUltimaSerialEvents. Init has no null check after the lookup, so the container must
			// expose this connection point.
			Guid guid = typeof(_DUltimaSerialEvents).GUID;
			// FindConnectionPoint takes the interface identifier by ref because the COM signature
			// passes a pointer to it.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_ConnectionPoint);
			// The list is created together with the connection point, so add code that sees a
			// non-null connection point can also add to the list.
			this.m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Nothing is connected here; the connection is deferred until the first handler is added.
		/// </summary>
		public _DUltimaSerialEvents_EventProvider(object container)
		{
			// A container that does not implement IConnectionPointContainer makes this cast throw
			// InvalidCastException at construction.
			this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
		}

		public event _DUltimaSerialEvents_DeviceQuitEventHandler DeviceQuit
		{
			add
			{
				// Locks on the provider itself, so any other code locking on this object contends
				// with these accessors.
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						// Runs on the first add and again after the last handler was removed or
						// Dispose ran, giving a fresh connection point and an empty list.
						this.Init();
					}
					// Every add creates its own sink, even for a delegate already added. Adding
					// the same handler twice makes it run twice per event.
					_DUltimaSerialEvents_SinkHelper sinkObject = new _DUltimaSerialEvents_SinkHelper();
					// Advise runs before the delegate is stored. If Advise throws, nothing is
					// added to the list. A callback arriving before the next line finds a null
					// delegate and does nothing.
					this.m_ConnectionPoint.Advise(sinkObject, out sinkObject.m_dwCookie);
					sinkObject.m_DeviceQuitDelegate = value;
					// The list keeps each sink and its cookie so remove and Dispose can unadvise
					// it later.
					this.m_aEventSinkHelpers.Add(sinkObject);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					// Null when nothing was added or after the last handler was removed. A remove
					// then does nothing and raises no error.
					if (this.m_aEventSinkHelpers != null)
					{
						// The count is taken before any removal. The loop returns immediately
						// after RemoveAt, so this count is never used to index the shrunken list.
						int count = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < count; i++)
						{
							_DUltimaSerialEvents_SinkHelper helper = (_DUltimaSerialEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							// Sinks created for other events hold null in this field and are
							// skipped. Delegate equality compares target and method, and only the
							// first match is removed, so a handler added twice needs two removes.
							if ((helper.m_DeviceQuitDelegate != null) && helper.m_DeviceQuitDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								// Because count is the size before removal, count <= 1 means the
								// list is now empty. For example, with one sink, count is 1, the
								// removal leaves 0, and the connection point is released; with 2,
								// one sink remains and the connection stays.
								if (count <= 1)
								{
									// Releasing the runtime wrapper drops the reference to the
									// connection point. The next add calls Init again.
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								// Stops after the first match. If no sink matches, the loop ends
								// and nothing changes.
								return;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Same add and remove pattern as DeviceQuit. Only the sink's DriverError field is set or
		/// compared, so handlers of other events are never matched here.
		/// </summary>
		public event _DUltimaSerialEvents_DriverErrorEventHandler DriverError
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_DUltimaSerialEvents_SinkHelper sinkObject = new _DUltimaSerialEvents_SinkHelper();
					// The cookie returned by Advise is written directly into the sink's field
					// through the out argument.
					this.m_ConnectionPoint.Advise(sinkObject, out sinkObject.m_dwCookie);
					sinkObject.m_DriverErrorDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkObject);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < count; i++)
						{
							_DUltimaSerialEvents_SinkHelper helper = (_DUltimaSerialEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							if ((helper.m_DriverErrorDelegate != null) && helper.m_DriverErrorDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								// Same empty-list test as in DeviceQuit: the pre-removal count of
								// 1 means the last sink of any event has just gone.
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								return;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Same pattern again, keyed on the sink's GapInDataStream field.
		/// </summary>
		public event _DUltimaSerialEvents_GapInDataStreamEventHandler GapInDataStream
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_DUltimaSerialEvents_SinkHelper sinkObject = new _DUltimaSerialEvents_SinkHelper();
					this.m_ConnectionPoint.Advise(sinkObject, out sinkObject.m_dwCookie);
					sinkObject.m_GapInDataStreamDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkObject);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < count; i++)
						{
							_DUltimaSerialEvents_SinkHelper helper = (_DUltimaSerialEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							if ((helper.m_GapInDataStreamDelegate != null) && helper.m_GapInDataStreamDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								// A sink added for another event still counts toward count, so the
								// connection point stays open while any handler of any event
								// remains.
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								return;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on the sink's LimitLine field.
		/// </summary>
		public event _DUltimaSerialEvents_LimitLineEventHandler LimitLine
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_DUltimaSerialEvents_SinkHelper sinkObject = new _DUltimaSerialEvents_SinkHelper();
					this.m_ConnectionPoint.Advise(sinkObject, out sinkObject.m_dwCookie);
					sinkObject.m_LimitLineDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkObject);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < count; i++)
						{
							_DUltimaSerialEvents_SinkHelper helper = (_DUltimaSerialEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							if ((helper.m_LimitLineDelegate != null) && helper.m_LimitLineDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								return;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on the sink's NewData field.
		/// </summary>
		public event _DUltimaSerialEvents_NewDataEventHandler NewData
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_DUltimaSerialEvents_SinkHelper sinkObject = new _DUltimaSerialEvents_SinkHelper();
					this.m_ConnectionPoint.Advise(sinkObject, out sinkObject.m_dwCookie);
					sinkObject.m_NewDataDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkObject);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < count; i++)
						{
							_DUltimaSerialEvents_SinkHelper helper = (_DUltimaSerialEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							// Equals on a delegate compares target and method, so a new delegate
							// built from the same method and instance still matches the one that
							// was added.
							if ((helper.m_NewDataDelegate != null) && helper.m_NewDataDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								return;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on the sink's Trigger field.
		/// </summary>
		public event _DUltimaSerialEvents_TriggerEventHandler Trigger
		{
			add
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_DUltimaSerialEvents_SinkHelper sinkObject = new _DUltimaSerialEvents_SinkHelper();
					this.m_ConnectionPoint.Advise(sinkObject, out sinkObject.m_dwCookie);
					sinkObject.m_TriggerDelegate = value;
					this.m_aEventSinkHelpers.Add(sinkObject);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						for (int i = 0; i < count; i++)
						{
							_DUltimaSerialEvents_SinkHelper helper = (_DUltimaSerialEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							if ((helper.m_TriggerDelegate != null) && helper.m_TriggerDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								return;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Unadvises every sink that is still registered and releases the connection point, so no
		/// callback arrives after disposal.
		/// </summary>
		public void Dispose()
		{
			Monitor.Enter(this);
			try
			{
				// A null connection point means nothing is advised, so a second Dispose, or one
				// before any add, does nothing.
				if (this.m_ConnectionPoint != null)
				{
					foreach (_DUltimaSerialEvents_SinkHelper helper in this.m_aEventSinkHelpers)
					{
						// Each sink is unadvised by the cookie it received from Advise.
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					// With both fields null, a later add reconnects through Init, so the provider
					// can still be used after Dispose.
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
			// Runs after the monitor is released and tells the garbage collector not to finalize
			// this object.
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// FHidden keeps the sink out of type-library browsers. ClassInterfaceType.None means COM sees
	/// only _DUltimaSerialEvents on it.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class _DUltimaSerialEvents_SinkHelper : _DUltimaSerialEvents
	{
		// Fields
		public int m_dwCookie;
		/// <summary>
		/// The provider sets exactly one of these six delegates per sink, right after Advise. Every
		/// other field stays null.
		/// </summary>
		public _DUltimaSerialEvents_DeviceQuitEventHandler m_DeviceQuitDelegate;
		public _DUltimaSerialEvents_DriverErrorEventHandler m_DriverErrorDelegate;
		public _DUltimaSerialEvents_GapInDataStreamEventHandler m_GapInDataStreamDelegate;
		public _DUltimaSerialEvents_LimitLineEventHandler m_LimitLineDelegate;
		public _DUltimaSerialEvents_NewDataEventHandler m_NewDataDelegate;
		public _DUltimaSerialEvents_TriggerEventHandler m_TriggerDelegate;

		/// <summary>
		/// Internal, so sinks can only be created inside this assembly. The explicit nulls match
		/// the field defaults and leave a sink that ignores every event until a delegate is stored.
		/// </summary>
		internal _DUltimaSerialEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_DriverErrorDelegate = null;
			this.m_NewDataDelegate = null;
			this.m_GapInDataStreamDelegate = null;
			this.m_TriggerDelegate = null;
			this.m_LimitLineDelegate = null;
			this.m_DeviceQuitDelegate = null;
		}

		// Methods
		public void DeviceQuit()
		{
			// Every sink is advised on the same connection point, so each event reaches every
			// sink. This null check makes sinks created for other events do nothing.
			if (this.m_DeviceQuitDelegate != null)
			{
				this.m_DeviceQuitDelegate();
			}
		}

		/// <summary>
		/// The short code from the control is passed to the handler unchanged.
		/// </summary>
		public void DriverError(short ErrorCode)
		{
			if (this.m_DriverErrorDelegate != null)
			{
				this.m_DriverErrorDelegate(ErrorCode);
			}
		}

		public void GapInDataStream()
		{
			if (this.m_GapInDataStreamDelegate != null)
			{
				this.m_GapInDataStreamDelegate();
			}
		}

		/// <summary>
		/// Time is passed by ref, so any string the handler assigns to it ends up in this method's
		/// parameter once the handler returns.
		/// </summary>
		public void LimitLine(ref string Time, short Channel)
		{
			if (this.m_LimitLineDelegate != null)
			{
				this.m_LimitLineDelegate(ref Time, Channel);
			}
		}

		/// <summary>
		/// Count is forwarded as received. Whether the handler then reads data is left to it.
		/// </summary>
		public void NewData(short Count)
		{
			if (this.m_NewDataDelegate != null)
			{
				this.m_NewDataDelegate(Count);
			}
		}

		/// <summary>
		/// As in LimitLine, a handler that reassigns Time changes this method's parameter through
		/// the ref.
		/// </summary>
		public void Trigger(ref string Time)
		{
			if (this.m_TriggerDelegate != null)
			{
				this.m_TriggerDelegate(ref Time);
			}
		}
	}
}
