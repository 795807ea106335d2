/*
 * Presents one object for the whole client API: notifications come from the inherited event
 * adapter, and every request method forwards its arguments unchanged to one of two collaborators,
 * connection requests to one and call, fax, list, voicemail, mailbox and redirect requests to the
 * other. Both collaborators are supplied through write-only setters and must be assigned before
 * the first matching request, or the forwarding call throws NullReferenceException. Every request
 * method is marked Synchronized, which locks this instance for the whole call, so at most one
 * request runs at a time and a slow one delays all others.
 */
using System;
using System.Collections.Generic;
using de.cyteren.integration.uci.net.v210.filetransfer;
using de.cyteren.integration.uci.net.v210.requests;
using de.cyteren.integration.uci.net.v21.client.requests;
using System.Runtime.CompilerServices;

namespace de.cyteren.integration.uci.net.v21.client.impl
{
    public class UciProxyFacade : UciEventsDotNetEventsAdapter, UciProxyWithEvents
    {
        /// <summary>
        /// Target of all call, fax, list, voicemail, mailbox and redirect requests; null until its
        /// setter runs.
        /// </summary>
        private UciClientRequests uciClientRequests;
        /// <summary>
        /// Target of Open, OpenAsync, Close and GetConnectionState; it may be a different object
        /// from the client requests target.
        /// </summary>
        private UciProxyConnectionRequests uciProxyConnectionRequests;

        /// <summary>
        /// Write-only and taking no lock, unlike the request methods; assigning again replaces the
        /// target for requests that start afterwards.
        /// </summary>
        public UciClientRequests UciClientRequests
        {
            set{ uciClientRequests = value; }
        }

        public UciProxyConnectionRequests UciProxyConnectionRequests
        {
            set{ uciProxyConnectionRequests = value; }
        }

        #region UciProxyConnectionRequests

        /// <summary>
        /// Holds the instance lock until the connection target returns, so no other facade request
        /// starts meanwhile; the inherited event notifications take no such lock and still arrive.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Open()
        {
            uciProxyConnectionRequests.Open();
        }

        /// <summary>
        /// The lock lasts only until the connection target's OpenAsync returns; anything that
        /// target starts afterwards is not covered by it.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void OpenAsync()
        {
            uciProxyConnectionRequests.OpenAsync();
        }

        /// <summary>
        /// Waits for any facade request holding the lock to finish, so closing never interleaves
        /// with a forwarded call.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Close()
        {
            uciProxyConnectionRequests.Close();
        }

        /// <summary>
        /// The returned flag is a snapshot taken under the lock; the ReceiveConnectionState event
        /// reports later changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool GetConnectionState()
        {
            return uciProxyConnectionRequests.GetConnectionState();
        }

        #endregion

        #region UciCommunicationCallRequests

        /// <summary>
        /// The list object comes straight from the client target; the facade makes no copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<String> GetCallIds()
        {
            return uciClientRequests.GetCallIds();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public IDictionary<String, Object> GetCallState(String callId)
        {
            return uciClientRequests.GetCallState(callId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<String> GetPhoneIds()
        {
            return uciClientRequests.GetPhoneIds();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool HangupCall(String callId)
        {
            return uciClientRequests.HangupCall(callId);
        }

        /// <summary>
        /// Arguments go on in the same order; the facade adds no checks, so null or empty values
        /// reach the client target as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public String PlaceCallWithPhone(String destinationNumber, String phoneId, String callId)
        {
            return uciClientRequests.PlaceCallWithPhone(
                destinationNumber, phoneId, callId
            );
        }

        /// <summary>
        /// Same as PlaceCallWithPhone except that the caller is identified by an originating number
        /// instead of a phone id.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public String PlaceCallWithNumber(String destinationNumber, String originatingNumber, String callId)
        {
            return uciClientRequests.PlaceCallWithNumber(
                destinationNumber, originatingNumber, callId
            );
        }

        #endregion

        #region UciCommunicationFaxRequests

        [MethodImpl(MethodImplOptions.Synchronized)]
        public IDictionary<String, Object> GetFaxState(String faxId)
        {
            return uciClientRequests.GetFaxState(faxId);
        }

        /// <summary>
        /// This overload and the next differ only in the listener, which is passed through
        /// untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public String SendFax(String faxNumber, String faxId, String textFilename, String pdfFilename)
        {
            return uciClientRequests.SendFax(
                faxNumber, faxId, textFilename, pdfFilename
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public String SendFax(String faxNumber, String faxId, String textFilename, String pdfFilename, FiletransferEventListener listener)
        {
            return uciClientRequests.SendFax(
                faxNumber, faxId, textFilename, pdfFilename, listener
            );
        }

        /// <summary>
        /// The lock lasts only until the client target's SendFaxAsync returns; the returned string
        /// is handed back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public String SendFaxAsync(String faxNumber, String faxId, String textFilename, String pdfFilename)
        {
            return uciClientRequests.SendFaxAsync(
                faxNumber, faxId, textFilename, pdfFilename
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public String SendFaxAsync(String faxNumber, String faxId, String textFilename, String pdfFilename, FiletransferEventListener listener)
        {
            return uciClientRequests.SendFaxAsync(
                faxNumber, faxId, textFilename, pdfFilename, listener
            );
        }

        #endregion

        #region UciCommunicationCallListRequests

        /// <summary>
        /// The eight arguments go on positionally; startBefore precedes startAfter and countOffset
        /// precedes countLimit, so swapping two same-typed arguments still compiles but changes the
        /// query.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<IDictionary<String, Object>> GetCallList(
            DateTime startBefore, DateTime startAfter,
            String directionRestriction,
            String resultRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit)
        {
            return uciClientRequests.GetCallList(
                startBefore, startAfter,
                directionRestriction,
                resultRestriction,
                orderProperty, orderDirection,
                countOffset, countLimit
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool DeleteCallListEntry(String callId)
        {
            return uciClientRequests.DeleteCallListEntry(callId);
        }

        #endregion

        #region UciCommunicationFaxListRequests

        /// <summary>
        /// Seven arguments, receivedBefore ahead of receivedAfter; as in GetCallList, the facade
        /// checks neither the date range nor the offset and limit.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<IDictionary<String, Object>> GetFaxList(
            DateTime receivedBefore, DateTime receivedAfter,
            String folderRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit)
        {
            return uciClientRequests.GetFaxList(
                receivedBefore, receivedAfter,
                folderRestriction,
                orderProperty, orderDirection,
                countOffset, countLimit
            );
        }

        /// <summary>
        /// The URL string is returned exactly as the client target produced it.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public String GetFaxFileUrl(String faxId)
        {
            return uciClientRequests.GetFaxFileUrl(faxId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool DeleteFaxListEntry(String faxId)
        {
            return uciClientRequests.DeleteFaxListEntry(faxId);
        }

        /// <summary>
        /// The success flag from the client target is passed back unchanged; the facade does not
        /// check the folder name.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool MoveFaxListEntry(String faxId, String destinationFolder)
        {
            return uciClientRequests.MoveFaxListEntry(faxId, destinationFolder);
        }

        #endregion

        #region UciCommunicationVoicemailListRequests

        /// <summary>
        /// mailboxRestriction comes before folderRestriction; both are strings, so mixing them up
        /// compiles but filters on the wrong field.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<IDictionary<String, Object>> GetVoicemailList(
            DateTime startBefore, DateTime startAfter,
            String mailboxRestriction,
            String folderRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit)
        {
            return uciClientRequests.GetVoicemailList(
                startBefore, startAfter,
                mailboxRestriction,
                folderRestriction,
                orderProperty, orderDirection,
                countOffset, countLimit
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool DeleteVoicemailListEntry(String voicemailId)
        {
            return uciClientRequests.DeleteVoicemailListEntry(voicemailId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool MoveVoicemailListEntry(String voicemailId, String destinationFolder)
        {
            return uciClientRequests.MoveVoicemailListEntry(
                voicemailId, destinationFolder
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public String GetVoicemailFileUrl(String voicemailId)
        {
            return uciClientRequests.GetVoicemailFileUrl(voicemailId);
        }

        /// <summary>
        /// Takes no arguments; each mailbox arrives as a property dictionary inside the returned
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<IDictionary<String, Object>> GetMailboxes()
        {
            return uciClientRequests.GetMailboxes();
        }

        /// <summary>
        /// The WithNumber and WithPhone pairs differ only in identifying the caller by an
        /// originating number or by a phone id, both plain strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool CallMailboxWithNumber(String mailboxId, String originatingNumber)
        {
            return uciClientRequests.CallMailboxWithNumber(
                mailboxId, originatingNumber
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool CallMailboxWithPhone(String mailboxId, String phoneId)
        {
            return uciClientRequests.CallMailboxWithPhone(mailboxId, phoneId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool CallVoicemailWithNumber(String voicemailId, String originatingNumber)
        {
            return uciClientRequests.CallVoicemailWithNumber(
                voicemailId, originatingNumber
            );
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool CallVoicemailWithPhone(String voicemailId, String phoneId)
        {
            return uciClientRequests.CallVoicemailWithPhone(voicemailId, phoneId);
        }

        #endregion

        #region UciCommunicationRedirectRequests

        /// <summary>
        /// Restriction first, then ordering property and direction, forwarded in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IList<IDictionary<String, Object>> GetRedirectSettings(
            String typeRestriction,
            String orderProperty, String orderDirection
            )
        {
            return uciClientRequests.GetRedirectSettings(
                typeRestriction, 
                orderProperty, orderDirection
            );
        }

        /// <summary>
        /// Sends one setting dictionary; SetRedirectSettings below sends a list of them to a
        /// separate client method.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool SetRedirectSetting(IDictionary<String, Object> redirectSetting)
        {
            return uciClientRequests.SetRedirectSetting(redirectSetting);
        }

        /// <summary>
        /// Each list element is one setting dictionary; the list reference is passed on, not
        /// copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool SetRedirectSettings(IList<IDictionary<String, Object>> redirectSettings)
        {
            return uciClientRequests.SetRedirectSettings(redirectSettings);
        }

        #endregion
    }
}
