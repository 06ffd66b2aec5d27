namespace Galleto
{
    partial class Sync
    {
    }
}
