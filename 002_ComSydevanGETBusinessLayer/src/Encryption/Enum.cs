/*
 * Hash algorithm choices and key sizes valued 128, 192 and 256.
 */
namespace Com.Sydevan.GET.BusinessLayer.Encryption
{
    public enum HashAlgorithmEnum
    {
        MD5 = 0,
        SHA1
    }

    public enum KeySizeEnum
    {
        Short = 128,
        Medium = 192,
        Large = 256
    }
}
