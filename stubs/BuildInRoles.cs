// Stand-in for the maker's SWConfigDataClientLib.WSUser: the built-in roles the program names.
namespace SWConfigDataClientLib.WSUser
{
    public enum BuildInRoles
    {
        WebAccess_Tenant,
        MasterAdministration,
        SIPTrunkRecordingOverview,
        SIPTrunkRecordingList
    }
}
