using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using de.cyteren.integration.uci.net.v210;
using de.cyteren.integration.uci.net.v21.client.impl;
using UciServer;

namespace de.cyteren.integration.uci.net.v21.client.example
{
    /// <summary>
    /// Wires the facade to the UCI server stand-in, calls each number given on the command line
    /// from the first phone, and prints the events, the calls and the call list.
    /// </summary>
    public static class Program
    {
        public static void Main(String[] numbers)
        {
            UciProxyFacade facade = new UciProxyFacade();
            UciServerStandIn server = new UciServerStandIn(new UciEventsAsyncCaller(facade), "phone-1", "phone-2");
            facade.UciClientRequests = server;
            facade.UciProxyConnectionRequests = server;

            // Events arrive on thread-pool threads: one for each connection change and two for each call.
            CountdownEvent pending = new CountdownEvent(2 + 2 * numbers.Length);
            // Only the connection-state and call-state handlers signal, which matches the count
            // above: with three numbers that is 2 + 2 * 3 = 8 signals, from Open, Close, three
            // placements and three hang-ups.
            facade.ReceiveConnectionState += available => { Console.WriteLine("event: connection available " + available); pending.Signal(); };
            facade.ReceiveConnectionError += e => Console.WriteLine("event: connection error " + e.Code);
            facade.ReceiveCallState += call => { Console.WriteLine("event: call " + Format(call)); pending.Signal(); };
            facade.ReceiveFaxState += fax => Console.WriteLine("event: fax " + Format(fax));

            facade.Open();
            String phoneId = facade.GetPhoneIds()[0];
            foreach (String number in numbers) {
                facade.PlaceCallWithPhone(number, phoneId, null);
            }
            foreach (String callId in facade.GetCallIds()) {
                Console.WriteLine("call " + callId + ": " + Format(facade.GetCallState(callId)));
                facade.HangupCall(callId);
            }
            // MaxValue as the upper bound and MinValue as the lower bound leave the date window
            // open, and the two null restrictions filter nothing, so every ended call comes back,
            // oldest start first.
            foreach (IDictionary<String, Object> entry in facade.GetCallList(
                DateTime.MaxValue, DateTime.MinValue, null, null, "start", "asc", 0, 100)) {
                Console.WriteLine("call list: " + Format(entry));
            }
            facade.Close();
            // Bounded at five seconds, so a lost event delays the exit instead of hanging it.
            pending.Wait(5000);
            try {
                facade.GetCallIds();
            } catch (UciNotConnectedException e) {
                Console.WriteLine("after Close: " + e.GetType().Name + ": " + e.Message);
            }
        }

        private static String Format(IDictionary<String, Object> properties)
        {
            return String.Join(", ", properties.Select(p => p.Key + "=" + p.Value));
        }
    }
}
