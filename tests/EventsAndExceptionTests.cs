/*
 * Checks the pieces between the notifier callbacks and the facade's .NET events. These are the
 * adapter that raises one event for each callback, the asynchronous caller that hands a callback
 * to another thread, and the round trip of UciConnectionFailedException through BinaryFormatter.
 * That round trip includes a stream whose data carries no code.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using de.cyteren.integration.uci.net.v210;
using de.cyteren.integration.uci.net.v21.client.impl;
using Xunit;

namespace de.cyteren.integration.uci.net.v21.client.tests
{
    /// <summary>
    /// The behaviour and error paths of the adapter, the asynchronous caller and the exception.
    /// </summary>
    public class EventsAndExceptionTests
    {
        [Fact]
        public void AdapterRaisesEachEventWithTheObjectGiven()
        {
            UciEventsDotNetEventsAdapter adapter = new UciEventsDotNetEventsAdapter();
            events.interfaces.UciEvents notifier = adapter;
            IDictionary<string, Object> call = new Dictionary<string, Object>(), fax = new Dictionary<string, Object>();
            UciConnectionFailedException error = new UciConnectionFailedException(UciConnectionFailedException.Codes.UNKNOWN_HOST);

            // no subscriber: nothing is raised and nothing thrown
            notifier.ReceiveCallState(call);
            notifier.ReceiveFaxState(fax);
            notifier.ReceiveConnectionState(true);
            notifier.ReceiveConnectionError(error);

            // Each handler records its argument in order, so the four asserts below check both
            // that the right event fired and that the very object passed in reached the
            // subscriber.
            List<Object> raised = new List<Object>();
            adapter.ReceiveCallState += p => raised.Add(p);
            adapter.ReceiveFaxState += p => raised.Add(p);
            adapter.ReceiveConnectionState += available => raised.Add(available);
            adapter.ReceiveConnectionError += e => raised.Add(e);
            notifier.ReceiveCallState(call);
            notifier.ReceiveFaxState(fax);
            notifier.ReceiveConnectionState(false);
            notifier.ReceiveConnectionError(error);

            Assert.Equal(4, raised.Count);
            Assert.Same(call, raised[0]);
            Assert.Same(fax, raised[1]);
            // Only the false state is recorded; the true sent earlier had no subscriber.
            Assert.Equal(false, raised[2]);
            Assert.Same(error, raised[3]);
        }

        [Fact]
        public void AsyncCallerRejectsNullReceiver()
        {
            Assert.Equal("uciEvents", Assert.Throws<ArgumentNullException>(() => new UciEventsAsyncCaller(null)).ParamName);
        }

        [Fact]
        public void AsyncCallerReturnsBeforeHandlerAndKeepsItsException()
        {
            UciProxyFacade facade = new UciProxyFacade();
            ManualResetEventSlim release = new ManualResetEventSlim();
            BlockingCollection<IDictionary<string, Object>> handled = new BlockingCollection<IDictionary<string, Object>>();
            facade.ReceiveCallState += call => {
                // The handler blocks until released, for at most five seconds. If the caller ran
                // it on the calling thread, the call below would block for that time and then
                // receive the thrown exception, failing the test.
                release.Wait(5000);
                handled.Add(call);
                throw new InvalidOperationException("handler failed");
            };
            IDictionary<string, Object> sent = new Dictionary<string, Object>();

            new UciEventsAsyncCaller(facade).ReceiveCallState(sent);

            // Still empty here because the handler is waiting, which shows the call returned
            // before the handler finished.
            Assert.Empty(handled);
            release.Set();
            // After release the handler adds the very dictionary that was sent, then throws on its
            // own thread.
            Assert.Same(sent, UciProxyFacadeTests.Next(handled));
        }

        [Fact]
        public void ExceptionKeepsCodeAndMessageThroughSerialization()
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new UciConnectionFailedException(UciConnectionFailedException.Codes.LOGIN_FAILED, "login refused"));
            stream.Position = 0;

            UciConnectionFailedException read = (UciConnectionFailedException)new BinaryFormatter().Deserialize(stream);

            Assert.Equal(UciConnectionFailedException.Codes.LOGIN_FAILED, read.Code);
            Assert.Equal("login refused", read.Message);
        }

        [Fact]
        public void StreamWithoutCodeIsNotReadAsConnectionFailed()
        {
            MemoryStream stream = new MemoryStream();
            // UciNotConnectedException carries no code, and the binder below makes the formatter
            // build a UciConnectionFailedException from its data.
            new BinaryFormatter().Serialize(stream, new UciNotConnectedException("no code"));
            stream.Position = 0;
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new ToConnectionFailed();

            Exception e = Assert.ThrowsAny<Exception>(() => formatter.Deserialize(stream));

            // The failure may come bare or wrapped as an inner exception, so the check accepts
            // either form as long as it is a SerializationException.
            Assert.IsType<SerializationException>(e.InnerException ?? e);
        }

        private class ToConnectionFailed : SerializationBinder
        {
            /// <summary>
            /// Only type names ending in UciNotConnectedException are redirected; every other type
            /// is resolved by its own name and assembly.
            /// </summary>
            public override Type BindToType(String assemblyName, String typeName)
            {
                return typeName.EndsWith("UciNotConnectedException") ? typeof(UciConnectionFailedException) : Type.GetType(typeName + ", " + assemblyName);
            }
        }
    }
}
