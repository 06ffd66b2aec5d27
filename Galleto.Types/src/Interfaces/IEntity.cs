namespace Galleto.Types.Interfaces
{
    /// <summary>
    /// Marks a class that maps to a database table
    /// </summary>
    public interface IEntity
    {
    }
}
