// Stand-in for the UCI.NET v210 API assembly: the call, fax, list, voicemail and redirect requests
// that a client sends to the UCI server.
using System;
using System.Collections.Generic;
using de.cyteren.integration.uci.net.v210.filetransfer;

namespace de.cyteren.integration.uci.net.v210.requests
{
    public interface UciClientRequests
    {
        IList<String> GetCallIds();
        IDictionary<String, Object> GetCallState(String callId);
        IList<String> GetPhoneIds();
        bool HangupCall(String callId);
        String PlaceCallWithPhone(String destinationNumber, String phoneId, String callId);
        String PlaceCallWithNumber(String destinationNumber, String originatingNumber, String callId);

        IDictionary<String, Object> GetFaxState(String faxId);
        String SendFax(String faxNumber, String faxId, String textFilename, String pdfFilename);
        String SendFax(String faxNumber, String faxId, String textFilename, String pdfFilename, FiletransferEventListener listener);
        String SendFaxAsync(String faxNumber, String faxId, String textFilename, String pdfFilename);
        String SendFaxAsync(String faxNumber, String faxId, String textFilename, String pdfFilename, FiletransferEventListener listener);

        IList<IDictionary<String, Object>> GetCallList(
            DateTime startBefore, DateTime startAfter,
            String directionRestriction,
            String resultRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit);
        bool DeleteCallListEntry(String callId);

        IList<IDictionary<String, Object>> GetFaxList(
            DateTime receivedBefore, DateTime receivedAfter,
            String folderRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit);
        String GetFaxFileUrl(String faxId);
        bool DeleteFaxListEntry(String faxId);
        bool MoveFaxListEntry(String faxId, String destinationFolder);

        IList<IDictionary<String, Object>> GetVoicemailList(
            DateTime startBefore, DateTime startAfter,
            String mailboxRestriction,
            String folderRestriction,
            String orderProperty, String orderDirection,
            int countOffset, int countLimit);
        bool DeleteVoicemailListEntry(String voicemailId);
        bool MoveVoicemailListEntry(String voicemailId, String destinationFolder);
        String GetVoicemailFileUrl(String voicemailId);
        IList<IDictionary<String, Object>> GetMailboxes();
        bool CallMailboxWithNumber(String mailboxId, String originatingNumber);
        bool CallMailboxWithPhone(String mailboxId, String phoneId);
        bool CallVoicemailWithNumber(String voicemailId, String originatingNumber);
        bool CallVoicemailWithPhone(String voicemailId, String phoneId);

        IList<IDictionary<String, Object>> GetRedirectSettings(
            String typeRestriction,
            String orderProperty, String orderDirection);
        bool SetRedirectSetting(IDictionary<String, Object> redirectSetting);
        bool SetRedirectSettings(IList<IDictionary<String, Object>> redirectSettings);
    }
}
