using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace AxULTIMASERIALLib
{

    /// <summary>
    /// Holds the error code from the DriverError callback for .NET handlers; the field is public
    /// and can be changed by a handler, but DriverError does not read it back.
    /// </summary>
    public class _DUltimaSerialEvents_DriverErrorEvent {
        public short errorCode;
        public _DUltimaSerialEvents_DriverErrorEvent(short errorCode) {
            this.errorCode = errorCode;
        }
    }

    public class _DUltimaSerialEvents_NewDataEvent {
        public short count;
        public _DUltimaSerialEvents_NewDataEvent(short count) {
            this.count = count;
        }
    }

    /// <summary>
    /// The time field is writable because Trigger copies it back to its ref parameter after
    /// handlers run, so a handler's new value reaches the caller.
    /// </summary>
    public class _DUltimaSerialEvents_TriggerEvent {
        public System.String time;
        public _DUltimaSerialEvents_TriggerEvent(System.String time) {
            this.time = time;
        }
    }

    public class _DUltimaSerialEvents_LimitLineEvent {
        public System.String time;
        public short channel;
        public _DUltimaSerialEvents_LimitLineEvent(System.String time, short channel) {
            this.time = time;
            this.channel = channel;
        }
    }
    /// <summary>
    /// ClassInterfaceType.None keeps COM from generating a class interface, so COM sees only the
    /// implemented _DUltimaSerialEvents interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxUltimaSerialEventMulticaster : ULTIMASERIALLib._DUltimaSerialEvents
    {
        /// <summary>
        /// Every callback raises its event on this control and passes it as the sender.
        /// </summary>
        private AxUltimaSerial parent;

        public AxUltimaSerialEventMulticaster(AxUltimaSerial parent)
        {
            this.parent = parent;
        }

        public virtual void DriverError(short errorCode)
        {
            _DUltimaSerialEvents_DriverErrorEvent e = new _DUltimaSerialEvents_DriverErrorEvent(errorCode);
            parent.RaiseOnDriverError(parent, e);
            
        }

        public virtual void NewData(short count)
        {
            _DUltimaSerialEvents_NewDataEvent e = new _DUltimaSerialEvents_NewDataEvent(count);
            parent.RaiseOnNewData(parent, e);
            
        }

        /// <summary>
        /// The callback carries no data, so handlers get an empty EventArgs.
        /// </summary>
        public virtual void GapInDataStream()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnGapInDataStream(parent, e);
            
        }

        /// <summary>
        /// Wraps the incoming time, raises the handlers, then assigns e.time back to the ref
        /// parameter so a change made by a handler is returned to the caller.
        /// </summary>
        public virtual void Trigger(ref string time)
        {
            _DUltimaSerialEvents_TriggerEvent e = new _DUltimaSerialEvents_TriggerEvent(time);
            parent.RaiseOnTrigger(parent, e);
            time = e.time;
        }

        /// <summary>
        /// Like Trigger, only time is copied back after the handlers run; a change a handler makes
        /// to channel is dropped.
        /// </summary>
        public virtual void LimitLine(ref string time,short channel)
        {
            _DUltimaSerialEvents_LimitLineEvent e = new _DUltimaSerialEvents_LimitLineEvent(time,channel);
            parent.RaiseOnLimitLine(parent, e);
            time = e.time;
        }

        public virtual  void DeviceQuit() 
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnDeviceQuit(parent, e);
            
        }

    }








    /// <summary>
    /// GapInDataStream and DeviceQuit use plain EventArgs, so they need no delegate type here.
    /// </summary>
    public delegate void _DUltimaSerialEvents_DriverErrorEventHandler(object sender, _DUltimaSerialEvents_DriverErrorEvent e);

    public delegate void _DUltimaSerialEvents_LimitLineEventHandler(object sender, _DUltimaSerialEvents_LimitLineEvent e);

    public delegate void _DUltimaSerialEvents_NewDataEventHandler(object sender, _DUltimaSerialEvents_NewDataEvent e);

    public delegate void _DUltimaSerialEvents_TriggerEventHandler(object sender, _DUltimaSerialEvents_TriggerEvent e);
}
