// Stand-in for the UCI server, which commands phones and fax lines and can't be had here. It keeps
// calls, faxes, voicemails and redirect settings in memory on this machine, and reports each change
// to the notifier that it is given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using de.cyteren.integration.uci.net.v210;
using de.cyteren.integration.uci.net.v210.filetransfer;
using de.cyteren.integration.uci.net.v210.requests;
using de.cyteren.integration.uci.net.v21.client;
using de.cyteren.integration.uci.net.v21.client.events.interfaces;
using de.cyteren.integration.uci.net.v21.client.requests;

namespace UciServer
{
    public class UciServerStandIn : UciClientRequests, UciProxyConnectionRequests
    {
        private readonly Object sync = new Object();
        private readonly UciEvents notifier;
        private readonly IList<String> phoneIds;
        private bool connected;
        private readonly IDictionary<String, IDictionary<String, Object>> calls = new Dictionary<String, IDictionary<String, Object>>();
        private readonly IList<IDictionary<String, Object>> callList = new List<IDictionary<String, Object>>();
        private readonly IList<IDictionary<String, Object>> faxes = new List<IDictionary<String, Object>>();
        private readonly IList<IDictionary<String, Object>> voicemails = new List<IDictionary<String, Object>>();
        private readonly IDictionary<String, IDictionary<String, Object>> redirects = new Dictionary<String, IDictionary<String, Object>>();

        public UciServerStandIn(UciEvents notifier, params String[] phoneIds)
        {
            this.notifier = notifier;
            this.phoneIds = phoneIds;
            Reachable = true;
        }

        /// <summary>
        /// While false, opening the connection fails with TRANSPORT_FAILURE.
        /// </summary>
        public bool Reachable { get; set; }

        public void Open()
        {
            if (!Reachable) {
                throw new UciConnectionFailedException(
                    UciConnectionFailedException.Codes.TRANSPORT_FAILURE, "UCI server not reachable"
                );
            }
            SetConnection(true);
        }

        public void OpenAsync()
        {
            ThreadPool.QueueUserWorkItem(delegate {
                try {
                    Open();
                } catch (UciConnectionFailedException e) {
                    notifier.ReceiveConnectionError(e);
                }
            });
        }

        public void Close()
        {
            SetConnection(false);
        }

        public bool GetConnectionState()
        {
            return connected;
        }

        private void SetConnection(bool available)
        {
            connected = available;
            notifier.ReceiveConnectionState(available);
        }

        private void CheckConnected()
        {
            if (!connected) {
                throw new UciNotConnectedException("not connected to the UCI server");
            }
        }

        #region calls

        public IList<String> GetCallIds()
        {
            CheckConnected();
            lock (sync) {
                return calls.Keys.ToList();
            }
        }

        public IDictionary<String, Object> GetCallState(String callId)
        {
            CheckConnected();
            lock (sync) {
                return calls.ContainsKey(callId) ? calls[callId] : Find(callList, callId);
            }
        }

        public IList<String> GetPhoneIds()
        {
            CheckConnected();
            return phoneIds.ToList();
        }

        public bool HangupCall(String callId)
        {
            CheckConnected();
            IDictionary<String, Object> call;
            lock (sync) {
                if (!calls.TryGetValue(callId, out call)) {
                    return false;
                }
                calls.Remove(callId);
                call["state"] = "ended";
                callList.Add(call);
            }
            notifier.ReceiveCallState(new Dictionary<String, Object>(call));
            return true;
        }

        public String PlaceCallWithPhone(String destinationNumber, String phoneId, String callId)
        {
            CheckConnected();
            return phoneIds.Contains(phoneId) ? PlaceCall(destinationNumber, "phoneId", phoneId, callId) : null;
        }

        public String PlaceCallWithNumber(String destinationNumber, String originatingNumber, String callId)
        {
            CheckConnected();
            return PlaceCall(destinationNumber, "originatingNumber", originatingNumber, callId);
        }

        private String PlaceCall(String destinationNumber, String originKey, String origin, String callId)
        {
            IDictionary<String, Object> call = NewEntry(callId, "start");
            call["destinationNumber"] = destinationNumber;
            call[originKey] = origin;
            call["direction"] = "outgoing";
            call["state"] = "connected";
            lock (sync) {
                calls[(String)call["id"]] = call;
            }
            notifier.ReceiveCallState(new Dictionary<String, Object>(call));
            return (String)call["id"];
        }

        public IList<IDictionary<String, Object>> GetCallList(
            DateTime startBefore, DateTime startAfter,
            String directionRestriction,
            String resultRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit)
        {
            CheckConnected();
            return Select(callList, "start", startBefore, startAfter, orderProperty, orderDirection, countOffset, countLimit,
                "direction", directionRestriction, "state", resultRestriction);
        }

        public bool DeleteCallListEntry(String callId)
        {
            CheckConnected();
            return Delete(callList, callId);
        }

        #endregion

        #region faxes

        public IDictionary<String, Object> GetFaxState(String faxId)
        {
            CheckConnected();
            return Find(faxes, faxId);
        }

        public String SendFax(String faxNumber, String faxId, String textFilename, String pdfFilename)
        {
            CheckConnected();
            IDictionary<String, Object> fax = NewEntry(faxId, "received");
            fax["faxNumber"] = faxNumber;
            fax["textFilename"] = textFilename;
            fax["pdfFilename"] = pdfFilename;
            fax["folder"] = "sent";
            fax["state"] = "sent";
            lock (sync) {
                faxes.Add(fax);
            }
            notifier.ReceiveFaxState(new Dictionary<String, Object>(fax));
            return (String)fax["id"];
        }

        public String SendFax(String faxNumber, String faxId, String textFilename, String pdfFilename, FiletransferEventListener listener)
        {
            return SendFax(faxNumber, faxId, textFilename, pdfFilename);
        }

        public String SendFaxAsync(String faxNumber, String faxId, String textFilename, String pdfFilename)
        {
            CheckConnected();
            String id = NewId(faxId);
            ThreadPool.QueueUserWorkItem(delegate { SendFax(faxNumber, id, textFilename, pdfFilename); });
            return id;
        }

        public String SendFaxAsync(String faxNumber, String faxId, String textFilename, String pdfFilename, FiletransferEventListener listener)
        {
            return SendFaxAsync(faxNumber, faxId, textFilename, pdfFilename);
        }

        public IList<IDictionary<String, Object>> GetFaxList(
            DateTime receivedBefore, DateTime receivedAfter,
            String folderRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit)
        {
            CheckConnected();
            return Select(faxes, "received", receivedBefore, receivedAfter, orderProperty, orderDirection, countOffset, countLimit,
                "folder", folderRestriction);
        }

        public String GetFaxFileUrl(String faxId)
        {
            CheckConnected();
            IDictionary<String, Object> fax = Find(faxes, faxId);
            return fax == null ? null : FileUrl((String)(fax["pdfFilename"] ?? fax["textFilename"]));
        }

        public bool DeleteFaxListEntry(String faxId)
        {
            CheckConnected();
            return Delete(faxes, faxId);
        }

        public bool MoveFaxListEntry(String faxId, String destinationFolder)
        {
            CheckConnected();
            return Move(faxes, faxId, destinationFolder);
        }

        #endregion

        #region voicemail

        /// <summary>
        /// The stand-in's own inlet for a message that a caller leaves on a mailbox.
        /// </summary>
        public String LeaveVoicemail(String mailboxId, String callerNumber, String filename)
        {
            IDictionary<String, Object> voicemail = NewEntry(null, "start");
            voicemail["mailbox"] = mailboxId;
            voicemail["callerNumber"] = callerNumber;
            voicemail["filename"] = filename;
            voicemail["folder"] = "inbox";
            lock (sync) {
                voicemails.Add(voicemail);
            }
            return (String)voicemail["id"];
        }

        public IList<IDictionary<String, Object>> GetVoicemailList(
            DateTime startBefore, DateTime startAfter,
            String mailboxRestriction,
            String folderRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit)
        {
            CheckConnected();
            return Select(voicemails, "start", startBefore, startAfter, orderProperty, orderDirection, countOffset, countLimit,
                "mailbox", mailboxRestriction, "folder", folderRestriction);
        }

        public bool DeleteVoicemailListEntry(String voicemailId)
        {
            CheckConnected();
            return Delete(voicemails, voicemailId);
        }

        public bool MoveVoicemailListEntry(String voicemailId, String destinationFolder)
        {
            CheckConnected();
            return Move(voicemails, voicemailId, destinationFolder);
        }

        public String GetVoicemailFileUrl(String voicemailId)
        {
            CheckConnected();
            IDictionary<String, Object> voicemail = Find(voicemails, voicemailId);
            return voicemail == null ? null : FileUrl((String)voicemail["filename"]);
        }

        public IList<IDictionary<String, Object>> GetMailboxes()
        {
            CheckConnected();
            return phoneIds.Select(id => (IDictionary<String, Object>)new Dictionary<String, Object> { { "id", id } }).ToList();
        }

        public bool CallMailboxWithNumber(String mailboxId, String originatingNumber)
        {
            CheckConnected();
            return phoneIds.Contains(mailboxId) && PlaceCallWithNumber(mailboxId, originatingNumber, null) != null;
        }

        public bool CallMailboxWithPhone(String mailboxId, String phoneId)
        {
            CheckConnected();
            return phoneIds.Contains(mailboxId) && PlaceCallWithPhone(mailboxId, phoneId, null) != null;
        }

        public bool CallVoicemailWithNumber(String voicemailId, String originatingNumber)
        {
            CheckConnected();
            return Find(voicemails, voicemailId) != null && PlaceCallWithNumber(voicemailId, originatingNumber, null) != null;
        }

        public bool CallVoicemailWithPhone(String voicemailId, String phoneId)
        {
            CheckConnected();
            return Find(voicemails, voicemailId) != null && PlaceCallWithPhone(voicemailId, phoneId, null) != null;
        }

        #endregion

        #region redirects

        public IList<IDictionary<String, Object>> GetRedirectSettings(
            String typeRestriction,
            String orderProperty, String orderDirection)
        {
            CheckConnected();
            return Select(redirects.Values, null, DateTime.MaxValue, DateTime.MinValue, orderProperty, orderDirection, 0, Int32.MaxValue,
                "type", typeRestriction);
        }

        public bool SetRedirectSetting(IDictionary<String, Object> redirectSetting)
        {
            CheckConnected();
            Object type;
            if (!redirectSetting.TryGetValue("type", out type)) {
                return false;
            }
            lock (sync) {
                redirects[(String)type] = redirectSetting;
            }
            return true;
        }

        public bool SetRedirectSettings(IList<IDictionary<String, Object>> redirectSettings)
        {
            bool all = true;
            foreach (IDictionary<String, Object> redirectSetting in redirectSettings) {
                all &= SetRedirectSetting(redirectSetting);
            }
            return all;
        }

        #endregion

        #region entries

        private static IDictionary<String, Object> NewEntry(String id, String timeKey)
        {
            IDictionary<String, Object> entry = new Dictionary<String, Object>();
            entry["id"] = NewId(id);
            entry[timeKey] = DateTime.Now;
            return entry;
        }

        /// <summary>
        /// The id given, or a new one when none is given.
        /// </summary>
        private static String NewId(String id)
        {
            return String.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id;
        }

        /// <summary>
        /// Entries inside the date window, matching each restriction given as property name and
        /// value that is not null, ordered by orderProperty ("asc" or "desc"), then paged.
        /// </summary>
        private IList<IDictionary<String, Object>> Select(
            IEnumerable<IDictionary<String, Object>> entries, String timeKey, DateTime before, DateTime after,
            String orderProperty, String orderDirection, int countOffset, int countLimit,
            params String[] restrictions)
        {
            lock (sync) {
                IEnumerable<IDictionary<String, Object>> selected = entries.Where(e => timeKey == null
                    || ((DateTime)e[timeKey] > after && (DateTime)e[timeKey] < before));
                for (int i = 0; i < restrictions.Length; i += 2) {
                    String key = restrictions[i], value = restrictions[i + 1];
                    if (value != null) {
                        selected = selected.Where(e => e.ContainsKey(key) && value.Equals(e[key]));
                    }
                }
                if (orderProperty != null) {
                    Func<IDictionary<String, Object>, Object> property = e => e.ContainsKey(orderProperty) ? e[orderProperty] : null;
                    selected = "desc".Equals(orderDirection)
                        ? selected.OrderByDescending(property, Comparer<Object>.Default)
                        : selected.OrderBy(property, Comparer<Object>.Default);
                }
                return selected.Skip(countOffset).Take(countLimit).ToList();
            }
        }

        private IDictionary<String, Object> Find(IList<IDictionary<String, Object>> entries, String id)
        {
            lock (sync) {
                return entries.FirstOrDefault(e => e["id"].Equals(id));
            }
        }

        private bool Delete(IList<IDictionary<String, Object>> entries, String id)
        {
            lock (sync) {
                return entries.Remove(Find(entries, id));
            }
        }

        private bool Move(IList<IDictionary<String, Object>> entries, String id, String destinationFolder)
        {
            lock (sync) {
                IDictionary<String, Object> entry = Find(entries, id);
                if (entry != null) {
                    entry["folder"] = destinationFolder;
                }
                return entry != null;
            }
        }

        private static String FileUrl(String filename)
        {
            return new Uri(Path.GetFullPath(filename)).AbsoluteUri;
        }

        #endregion
    }
}
