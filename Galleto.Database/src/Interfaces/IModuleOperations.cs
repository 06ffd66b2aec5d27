/*
 * Declares a create, read, update and delete contract whose ReadAll returns a plain List and takes
 * an optional ordering argument.
 */
using System.Collections.Generic;
using Galleto.Types.Interfaces;

namespace Galleto.Database.Interfaces
{
    public interface IModuleOperations<T> where T : IEntity
    {
        T Insert(T entity);
        void Update(T entity);
        void Delete(int id);
        T Read(int id);
        List<T> ReadAll(string orderBy = null);
    }
}
