/*
 * Checks two things below AxHost. The event provider named by _DUltimaSerialEvents_Event's
 * ComEventInterface attribute, built over the device object, must call every added handler and
 * stop calling a removed one. The DispIds declared on _DUltimaSerial, UltimaSerialClass and
 * AxUltimaSerial must agree, compared by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AxULTIMASERIALLib;
using UltimaSerialStub;
using Xunit;

namespace ULTIMASERIALLib.Tests
{
    public class ComObjectTests
    {
        [Fact]
        public void EventProviderAdvisesASinkPerHandlerAndUnadvisesOnlyTheRemovedOne()
        {
            UltimaSerialControl device = new UltimaSerialControl();
            // Adding handlers to this provider goes through the device's FindConnectionPoint and
            // Advise.
            _DUltimaSerialEvents_Event events = ComEventActivation.Provider(device);
            List<string> calls = new List<string>();
            _DUltimaSerialEvents_NewDataEventHandler first = count => calls.Add("first " + count);
            _DUltimaSerialEvents_NewDataEventHandler second = count => calls.Add("second " + count);
            events.NewData += first;
            events.NewData += second;
            events.Trigger += (ref string time) => { calls.Add("trigger"); time = "T " + time; };

            device.Start();
            device.Deliver(1, 2, 3);
            // Both handlers get the batch size 3, in the order they were added.
            Assert.Equal(new[] { "first 3", "second 3" }, calls);

            device.RaiseTrigger("12:00:00");
            Assert.Equal("T 12:00:00", device.ReturnedTime);

            calls.Clear();
            // Removing a new lambda that was never added must leave second in place, so Deliver(4)
            // reaches only second, with a count of 1.
            events.NewData -= first;
            events.NewData -= count => calls.Add("never added");
            device.Deliver(4);
            Assert.Equal(new[] { "second 1" }, calls);
        }

        [Fact]
        public void DispatchIdsAgreeAcrossTheInterfaceTheClassAndTheAxWrapper()
        {
            List<string> mismatches = new List<string>();
            // GetInterfaceMap pairs each _DUltimaSerial method with the UltimaSerialClass method
            // at the same index that implements it.
            InterfaceMapping map = typeof(UltimaSerialClass).GetInterfaceMap(typeof(_DUltimaSerial));
            for (int i = 0; i < map.InterfaceMethods.Length; i++)
            {
                int expected = DispIdOf(map.InterfaceMethods[i]);
                int actual = DispIdOf(map.TargetMethods[i]);
                if (expected != actual)
                {
                    mismatches.Add(map.TargetMethods[i].Name + ": " + actual + " instead of " + expected);
                }
            }

            int wrapped = 0;
            // DeclaredOnly leaves out what AxHost declares; only properties that carry a DispId
            // count as wrapped.
            foreach (PropertyInfo property in typeof(AxUltimaSerial).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                DispIdAttribute id = property.GetCustomAttribute<DispIdAttribute>();
                if (id == null)
                {
                    continue;
                }
                wrapped++;
                PropertyInfo com = typeof(_DUltimaSerial).GetProperty(property.Name);
                // A property matches when _DUltimaSerial has one with the same name, type and
                // DispId; a null com short-circuits before its attribute is read.
                if (com == null || com.PropertyType != property.PropertyType || com.GetCustomAttribute<DispIdAttribute>().Value != id.Value)
                {
                    mismatches.Add("AxUltimaSerial." + property.Name);
                }
            }

            Assert.Empty(mismatches);
            // The fixed count of 23 fails the test if a wrapped property is added or dropped.
            Assert.Equal(23, wrapped);
        }

        // A property's accessors carry the property's DispId.
        private static int DispIdOf(MethodInfo method)
        {
            // A method with no attribute of its own is matched to the property whose getter or
            // setter it is; First throws if there is no such property.
            MemberInfo member = method.GetCustomAttribute<DispIdAttribute>() != null ? (MemberInfo) method
                : method.DeclaringType.GetProperties().First(p => p.GetGetMethod() == method || p.GetSetMethod() == method);
            return member.GetCustomAttribute<DispIdAttribute>().Value;
        }
    }
}
