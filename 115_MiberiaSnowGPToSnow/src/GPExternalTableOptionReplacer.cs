/*
 * Applies BaseRemoveNodeReplacer to every IGPExternalTableOption node in the GP->Snow rule set,
 * adding no members.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.GP.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPExternalTableOptionReplacer : BaseRemoveNodeReplacer<IGPExternalTableOption, GPToSnowContext>
    {

    }
}
