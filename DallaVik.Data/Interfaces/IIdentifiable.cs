/*
 * Contract for entities that expose an integer Id, such as User.
 */
namespace DallaVik.Data.Interfaces
{
    public interface IIdentifiable
    {
        int Id { get; set; }
    }
}
