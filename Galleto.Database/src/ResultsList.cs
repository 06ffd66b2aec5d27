/*
 * Wraps a list of entities so that operation classes fill it through the internal Add while
 * callers read EntityList.
 */
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Web;
using Galleto.Types.Enums;
using Galleto.Types.Interfaces;

namespace Galleto.Database
{
    public class ResultsList<T> where T : IEntity
    {
        public ResultsList(int capacity)
        {
            // Capacity only presizes the list; more entities can still be added.
            EntityList = new List<T>(capacity);
        }
        
        public List<T> EntityList { get; set; }

        internal void Add(T entity)
        {
            EntityList.Add(entity);
        }
    }
}
