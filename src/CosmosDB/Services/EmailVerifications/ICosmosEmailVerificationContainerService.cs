/*
 * Declares storage of email verification records: create and edit return a string, while fetch and
 * delete work by id alone.
 */
using Microsoft.Azure.Cosmos;
using Zaldetor.Model.EmailVerifications;

namespace Zaldetor.CosmosDB.Services.EmailVerifications
{
    public interface ICosmosEmailVerificationContainerService
    {
        Task<string> CreateVerificationCodeAsync(EmailVerification emailVerification);
        Task<string> EditEmailVerificationAsync(EmailVerification emailVerification);
        Task<EmailVerification> GetVerificationCodeAsync(string id);
        Task<bool> DeleteAsync(string id);
    }
}
