using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using de.cyteren.integration.uci.net.v21.client.impl;
using Xunit;

namespace de.cyteren.integration.uci.net.v21.client.tests
{
    public class EventsTests
    {
        [Fact]
        public void CallbackThroughAsyncCallerReachesFacadeEvent()
        {
            UciProxyFacade facade = new UciProxyFacade();
            BlockingCollection<IDictionary<string, Object>> received = new BlockingCollection<IDictionary<string, Object>>();
            facade.ReceiveCallState += received.Add;
            IDictionary<string, Object> call = new Dictionary<string, Object>();

            new UciEventsAsyncCaller(facade).ReceiveCallState(call);

            IDictionary<string, Object> got;
            Assert.True(received.TryTake(out got, 5000));
            Assert.Same(call, got);
        }
    }
}
