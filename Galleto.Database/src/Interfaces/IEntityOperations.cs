/*
 * Declares the create, read, update and delete contract for entity operation classes, which also
 * expose their latest result list through a settable property.
 */
using Galleto.Types.Interfaces;

namespace Galleto.Database.Interfaces
{
    public interface IEntityOperations<T> where T : IEntity
    {
        ResultsList<T> ResultsList { get; set; }
        T Insert(T entity);
        void Update(T entity);
        void Delete(int id);
        T Read(int id);
        ResultsList<T> ReadAll(string orderBy);
    }
}
