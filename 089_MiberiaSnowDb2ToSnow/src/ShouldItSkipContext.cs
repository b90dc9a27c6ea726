/*
 * Struct carrying a single flag telling whether to skip child nodes.
 */
namespace Miberia.Snow.Db2ToSnow
{
    public struct ShouldItSkipContext
    {
        public bool ItShouldSkipChildren { get; set; }
    }
}
