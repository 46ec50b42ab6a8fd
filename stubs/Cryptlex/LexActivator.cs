// Stand-in for the Cryptlex licensing library (LexActivator), which needs a licence server that
// can't be had here. Written from the add-in's calls only. It always refuses: the genuine checks
// answer LA_FAIL, which no check of the add-in accepts, and activation fails.
using System;

namespace Cryptlex
{
    public static class LexStatusCodes
    {
        public const int LA_OK = 0;
        public const int LA_FAIL = 1;
        public const int LA_EXPIRED = 20;
        public const int LA_SUSPENDED = 21;
        public const int LA_GRACE_PERIOD_OVER = 22;
        public const int LA_E_ACTIVATION_NOT_ALLOWED = 50;
    }

    public class LexActivatorException : Exception
    {
        public LexActivatorException(int code) : base("LexActivator status " + code)
        {
            Code = code;
        }

        public int Code { get; }
    }

    public static class LexActivator
    {
        public enum PermissionFlags : uint
        {
            LA_USER = 1
        }

        public const int LA_OK = LexStatusCodes.LA_OK;
        public const int LA_EXPIRED = LexStatusCodes.LA_EXPIRED;
        public const int LA_SUSPENDED = LexStatusCodes.LA_SUSPENDED;
        public const int LA_GRACE_PERIOD_OVER = LexStatusCodes.LA_GRACE_PERIOD_OVER;

        static string productData, productId, licenseKey;

        public static void SetProductData(string data)
        {
            productData = data;
        }

        public static void SetProductId(string id, PermissionFlags flags)
        {
            productId = id;
        }

        public static void SetLicenseKey(string key)
        {
            licenseKey = key;
        }

        /// <summary>No licence server answers, so no key is ever activated.</summary>
        public static int ActivateLicense()
        {
            throw new LexActivatorException(LexStatusCodes.LA_E_ACTIVATION_NOT_ALLOWED);
        }

        public static int IsLicenseGenuine()
        {
            return LexStatusCodes.LA_FAIL;
        }

        public static int IsTrialGenuine()
        {
            return LexStatusCodes.LA_FAIL;
        }
    }
}
