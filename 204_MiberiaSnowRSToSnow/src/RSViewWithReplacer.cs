/*
 * Registers, under the RS->Snow export, a BaseRemoveNodeReplacer for RSViewWith nodes with
 * RSToSnowContext; all of its behaviour comes from that base class.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSViewWithReplacer : BaseRemoveNodeReplacer<RSViewWith, RSToSnowContext>
    {
    }
}
