/*
 * Reuses the generic single-access function replacer under the "Vt->Snow" contract. The
 * constructor installs VtSingleAccessFunctionMapper, whose table leaves out CURRENT_TIMESTAMP.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.VtToSnow.Utils;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class VtSingleAccessFunctionReplacer : SqlSingleAccessFunctionReplacer
    {
        public VtSingleAccessFunctionReplacer()
        {
            SingleAccessFunctionMapper = new VtSingleAccessFunctionMapper();
        }
    }
}
