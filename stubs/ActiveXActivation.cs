// Stands in for Windows' ActiveX activation, which Mono's AxHost does not do off Windows: there,
// AxHost.CreateHandle creates the COM object, keeps it in its private field `instance` (what
// GetOcx returns), calls AttachInterfaces, and CreateSink advises the event sink through
// AxHost.ConnectionPointCookie. Here the stand-in control takes the COM object's place.
namespace UltimaSerialStub
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;
    using AxULTIMASERIALLib;
    using ULTIMASERIALLib;

    public static class ActiveXActivation
    {
        public static void Attach(AxUltimaSerial control, UltimaSerialControl ocx)
        {
            typeof(AxHost).GetField("instance", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(control, ocx);
            typeof(AxUltimaSerial).GetMethod("AttachInterfaces", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, null);
            // The part of CreateSink that AxHost.ConnectionPointCookie does on Windows.
            IConnectionPoint point;
            int cookie;
            Guid events = typeof(_DUltimaSerialEvents).GUID;
            ocx.FindConnectionPoint(ref events, out point);
            point.Advise(new AxUltimaSerialEventMulticaster(control), out cookie);
        }
    }
}
