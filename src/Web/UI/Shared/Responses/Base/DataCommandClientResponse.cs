/*
 * Generic envelope exposing one Data value of type T, with no error fields.
 */
namespace Zaldetor.Web.UI.Shared.Responses.Base
{
    public class DataCommandClientResponse<T>
    {
        public T Data { get; set; }
    }
}
