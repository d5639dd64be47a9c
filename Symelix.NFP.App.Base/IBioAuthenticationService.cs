/*
 * Declares a biometric login contract: a synchronous availability check and an asynchronous
 * authentication for a user name, with the enums below naming availability states and outcomes.
 */
using System.Threading.Tasks;

namespace Symelix.NFP.App.Base
{
    public enum BiometricsAvailability
    {
        Available,
        NotAvailable,
        NoFingerprint
    }

    public enum BiometricsAuthenticationResult
    {
        Success,
        UnknownError,
        TooManyAttempts,
        FallbackRequested,
        Cancelled,
        Failed
    }

    public interface IBioAuthenticationService
    {
        Task<BiometricsAuthenticationResult> Authenticate(string userName);

        bool IsAvailable();
    }
}
