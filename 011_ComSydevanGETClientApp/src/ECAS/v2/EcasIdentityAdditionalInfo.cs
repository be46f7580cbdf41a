/*
 * Keys for extra identity data; only a proxy granting ticket is defined.
 */
namespace Com.Sydevan.GET.ClientApp.ECAS.v2
{
    public enum EcasIdentityAdditionalInfo
    {
        ProxyGrantingTicket
    }
}
