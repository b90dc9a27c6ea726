/*
 * Value type carrying one level name; a default instance holds null.
 */
namespace Miberia.Snow.PgToSnow
{
    public struct LocalRaiseContext
    {
        public string LevelName
        {
            get;
            set;
        }
    }
}
