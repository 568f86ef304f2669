/*
 * Names the two sign-in kinds: a token or a user name.
 */
namespace IpPbx.RemoteAdminConnector.Domain
{
    public enum AuthenticationType
    {
        Token,
        Username
    }
}
