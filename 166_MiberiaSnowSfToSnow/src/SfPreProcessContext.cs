/*
 * Preprocessing context that passes null and the shared AnsiBindingManager instance to its base.
 */
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.SfToSnow
{
    public class SfPreProcessContext : PreProcessContext
    {
        public SfPreProcessContext() : base(null, AnsiBindingManager.Instance)
        { }
    }
}
