using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using de.cyteren.integration.uci.net.v210;
using de.cyteren.integration.uci.net.v21.client.impl;
using UciServer;
using Xunit;

namespace de.cyteren.integration.uci.net.v21.client.tests
{
    /// <summary>
    /// Each request group of the facade, wired as the example wires it.
    /// </summary>
    public class UciProxyFacadeTests
    {
        /// <summary>
        /// Passed as the before and after bounds of the list requests, these leave the date window
        /// open, since entries must lie strictly between the two bounds.
        /// </summary>
        private static readonly DateTime MAX = DateTime.MaxValue, MIN = DateTime.MinValue;

        private readonly UciProxyFacade facade = new UciProxyFacade();
        private readonly UciServerStandIn server;
        private readonly BlockingCollection<bool> connectionEvents = new BlockingCollection<bool>();
        private readonly BlockingCollection<IDictionary<string, Object>> callEvents = new BlockingCollection<IDictionary<string, Object>>();
        private readonly BlockingCollection<IDictionary<string, Object>> faxEvents = new BlockingCollection<IDictionary<string, Object>>();

        public UciProxyFacadeTests()
        {
            server = new UciServerStandIn(new UciEventsAsyncCaller(facade), "phone-1", "phone-2");
            facade.UciClientRequests = server;
            facade.UciProxyConnectionRequests = server;
            facade.ReceiveConnectionState += connectionEvents.Add;
            facade.ReceiveCallState += callEvents.Add;
            facade.ReceiveFaxState += faxEvents.Add;
        }

        /// <summary>
        /// Fails the test with a message when no item arrives within five seconds; the other test
        /// class uses it too.
        /// </summary>
        internal static T Next<T>(BlockingCollection<T> events)
        {
            T e;
            Assert.True(events.TryTake(out e, 5000), "no event within 5 s");
            return e;
        }

        /// <summary>
        /// Also takes the true connection event, so that a later read of the connection events, as
        /// after Close, gets the next event and not this one.
        /// </summary>
        private void Open()
        {
            facade.Open();
            Assert.True(Next(connectionEvents));
        }

        private static IEnumerable<Object> Ids(IEnumerable<IDictionary<String, Object>> entries)
        {
            return entries.Select(e => e["id"]);
        }

        [Fact]
        public void ConnectionOpensAndClosesWithEvents()
        {
            Assert.False(facade.GetConnectionState());
            Assert.Throws<UciNotConnectedException>(() => facade.GetCallIds());
            Open();
            Assert.True(facade.GetConnectionState());
            facade.Close();
            Assert.False(facade.GetConnectionState());
            // Close answers at once, while its false event comes asynchronously, so the event is
            // read after the state check.
            Assert.False(Next(connectionEvents));
            Assert.Throws<UciNotConnectedException>(() => facade.GetFaxState("fax-1"));
        }

        [Fact]
        public void OpenAsyncReportsUnreachableServer()
        {
            BlockingCollection<UciConnectionFailedException> errors = new BlockingCollection<UciConnectionFailedException>();
            facade.ReceiveConnectionError += errors.Add;
            server.Reachable = false;
            facade.OpenAsync();
            Assert.Equal(UciConnectionFailedException.Codes.TRANSPORT_FAILURE, Next(errors).Code);
            Assert.False(facade.GetConnectionState());
        }

        [Fact]
        public void CallsArePlacedReadAndHungUp()
        {
            Open();
            Assert.Equal(new[] { "phone-1", "phone-2" }, facade.GetPhoneIds());
            Assert.Equal("call-1", facade.PlaceCallWithPhone("0301", "phone-2", "call-1"));
            String byNumber = facade.PlaceCallWithNumber("0302", "0899", null);
            // Both sides are sorted because call ids come back in dictionary key order.
            Assert.Equal(new[] { "call-1", byNumber }.OrderBy(id => id), facade.GetCallIds().OrderBy(id => id));
            Assert.Equal("phone-2", facade.GetCallState("call-1")["phoneId"]);
            Assert.Equal("0899", facade.GetCallState(byNumber)["originatingNumber"]);
            Assert.True(facade.HangupCall("call-1"));
            Assert.Equal(new[] { byNumber }, facade.GetCallIds());
            // Two placements and one hang-up give three call events, arriving on pool threads in
            // no fixed order, hence Contains rather than a position.
            IEnumerable<IDictionary<string, Object>> events = new[] { Next(callEvents), Next(callEvents), Next(callEvents) };
            Assert.Contains(events, e => "call-1".Equals(e["id"]) && "ended".Equals(e["state"]));
        }

        [Fact]
        public void FaxesAreSent()
        {
            Open();
            Assert.Equal("fax-1", facade.SendFax("0401", "fax-1", "a.txt", "a.pdf"));
            Assert.Equal("0401", facade.GetFaxState("fax-1")["faxNumber"]);
            String sentAsync = facade.SendFaxAsync("0402", null, "b.txt", null);
            Assert.Equal(new[] { "fax-1", sentAsync }.OrderBy(id => id), new[] { Next(faxEvents), Next(faxEvents) }.Select(e => e["id"]).OrderBy(id => id));
            Assert.Equal("0402", facade.GetFaxState(sentAsync)["faxNumber"]);
        }

        [Fact]
        public void CallListIsFilteredOrderedPagedAndDeleted()
        {
            Open();
            foreach (String number in new[] { "01", "02", "03" }) {
                facade.HangupCall(facade.PlaceCallWithNumber(number, "0899", null));
            }
            // Every call was hung up, so all three are outgoing and ended. Descending by
            // destination gives 03, 02, 01, and offset 1 with limit 1 leaves 02.
            IList<IDictionary<String, Object>> page = facade.GetCallList(MAX, MIN, "outgoing", "ended", "destinationNumber", "desc", 1, 1);
            Assert.Equal("02", page.Single()["destinationNumber"]);
            Assert.Empty(facade.GetCallList(MAX, MIN, "incoming", null, null, null, 0, 10));
            Assert.True(facade.DeleteCallListEntry((String)page[0]["id"]));
            // With 02 deleted, ascending order leaves 01 then 03.
            Assert.Equal(new[] { "01", "03" }, facade.GetCallList(MAX, MIN, null, null, "destinationNumber", "asc", 0, 10).Select(e => e["destinationNumber"]));
        }

        [Fact]
        public void FaxListIsListedMovedAndDeleted()
        {
            Open();
            String withPdf = facade.SendFax("01", null, "a.txt", "a.pdf");
            // The overload with a listener, passed as null.
            String textOnly = facade.SendFax("02", null, "b.txt", null, null);
            // The URL is built from the PDF file when one is given, falling back to the text file.
            Assert.EndsWith("/a.pdf", facade.GetFaxFileUrl(withPdf));
            Assert.True(facade.MoveFaxListEntry(textOnly, "archive"));
            Assert.Equal(new[] { textOnly }, Ids(facade.GetFaxList(MAX, MIN, "archive", null, null, 0, 10)));
            Assert.True(facade.DeleteFaxListEntry(withPdf));
            // Nothing remains in the sent folder: one fax was moved to archive and the other
            // deleted.
            Assert.Empty(facade.GetFaxList(MAX, MIN, "sent", null, null, 0, 10));
        }

        [Fact]
        public void VoicemailIsListedCalledMovedAndDeleted()
        {
            Open();
            String message = server.LeaveVoicemail("phone-2", "0555", "v.wav");
            server.LeaveVoicemail("phone-1", "0556", "w.wav");
            Assert.Equal(new[] { "phone-1", "phone-2" }, Ids(facade.GetMailboxes()));
            Assert.Equal(new[] { message }, Ids(facade.GetVoicemailList(MAX, MIN, "phone-2", "inbox", null, null, 0, 10)));
            Assert.EndsWith("/v.wav", facade.GetVoicemailFileUrl(message));
            Assert.True(facade.CallMailboxWithPhone("phone-2", "phone-1"));
            Assert.True(facade.CallVoicemailWithNumber(message, "0777"));
            // Calling a mailbox and calling a voicemail each place a call, so two calls are open.
            Assert.Equal(2, facade.GetCallIds().Count);
            Assert.True(facade.MoveVoicemailListEntry(message, "saved"));
            Assert.Empty(facade.GetVoicemailList(MAX, MIN, "phone-2", "inbox", null, null, 0, 10));
            Assert.True(facade.DeleteVoicemailListEntry(message));
            Assert.Empty(facade.GetVoicemailList(MAX, MIN, "phone-2", null, null, null, 0, 10));
        }

        [Fact]
        public void RedirectsAreSetAndRead()
        {
            Open();
            Func<String, String, IDictionary<String, Object>> redirect = (type, target) =>
                new Dictionary<String, Object> { { "type", type }, { "target", target } };
            Assert.True(facade.SetRedirectSettings(new[] { redirect("busy", "0111"), redirect("always", "0222") }));
            // Settings are keyed by type, so this replaces the busy setting made above.
            Assert.True(facade.SetRedirectSetting(redirect("busy", "0333")));
            Assert.Equal("0333", facade.GetRedirectSettings("busy", null, null).Single()["target"]);
            // A null type restriction returns all settings, ordered here by type name.
            Assert.Equal(new[] { "always", "busy" }, facade.GetRedirectSettings(null, "type", "asc").Select(r => r["type"]));
        }
    }
}
