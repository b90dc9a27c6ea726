/*
 * Value-type context carrying one flag for whether to skip children.
 */
namespace Miberia.Snow.Common
{
    public struct ShouldItSkipContext
    {
        public bool ItShouldSkipChildren { get; set; }
    }
}
