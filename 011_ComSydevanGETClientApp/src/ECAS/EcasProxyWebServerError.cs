/*
 * Result codes for starting a local proxy web server; zero means success.
 */
namespace Com.Sydevan.GET.ClientApp.ECAS
{
    internal enum EcasProxyWebServerError : byte
    {
        Success = 0,
        NoLocalPortAvailable = 1,
        ConnectionFailed = 2,
        NoIpAddressAvailable = 3
    }
}
