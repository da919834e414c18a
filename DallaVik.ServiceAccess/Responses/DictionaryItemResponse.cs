/*
 * A single key and value pair read from the service.
 */
namespace DallaVik.ServiceAccess.Responses
{
    public class DictionaryItemResponse
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
