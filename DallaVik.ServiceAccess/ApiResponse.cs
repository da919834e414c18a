/*
 * Result wrapper from LoginAsync: Response on success, or IsError with ErrorMessage.
 */
namespace DallaVik.ServiceAccess
{
    public class ApiResponse<T>
    {
        public T Response { get;  set; }

        public bool IsError { get; set; }

        public string ErrorMessage { get; set; }

    }
}
