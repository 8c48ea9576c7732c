// Does the .NET runtime's part for events on the COM object: where a handler is added to an event
// of _DUltimaSerialEvents_Event on UltimaSerial, the runtime creates the event provider that the
// interface's ComEventInterface attribute names, with the COM object as its connection-point
// container. Mono can create no COM object, so the stand-in control takes that place here.
namespace UltimaSerialStub
{
    using System;
    using System.Runtime.InteropServices;
    using ULTIMASERIALLib;

    public static class ComEventActivation
    {
        public static _DUltimaSerialEvents_Event Provider(UltimaSerialControl container)
        {
            ComEventInterfaceAttribute events = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(typeof(_DUltimaSerialEvents_Event), typeof(ComEventInterfaceAttribute));
            return (_DUltimaSerialEvents_Event) Activator.CreateInstance(events.EventProvider, container);
        }
    }
}
