/*
 * Applies BaseRemoveNodeReplacer to GPEncoding nodes in the GP->Snow rule set, adding nothing of
 * its own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.GP.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPEncodingReplacer : BaseRemoveNodeReplacer<GPEncoding, GPToSnowContext>
    {

    }
}
