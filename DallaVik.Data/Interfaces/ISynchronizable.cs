/*
 * Sync-tracking contract: modification time, sync flag, deletion flag and an optional ApiId.
 */
using System;
namespace DallaVik.Data.Interfaces
{
    public interface ISynchronizable
    {
        DateTimeOffset DateModified { get; set; }
        bool IsSynced { get; set; }
        bool IsDeleted { get; set; }
        int? ApiId { get; set; }
    }
}
