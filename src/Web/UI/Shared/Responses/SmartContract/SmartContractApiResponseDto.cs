/*
 * Response reporting a block number, block hash and transaction hash as strings, each starting
 * empty rather than null.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses.SmartContract
{
    public class SmartContractApiResponseDto : ApiResponseDto
    {
        public string BlockNumber { get; set; } = "";
        public string BlockHash { get; set; } = "";
        public string TransactionHash { get; set; } = "";
    }
}
