/*
 * Exports a Sy->Snow rule for SyRLV nodes whose whole behaviour comes from BaseRemoveNodeReplacer.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyRLVReplacer : BaseRemoveNodeReplacer<SyRLV, SyToSnowContext>
    {
    }
}
