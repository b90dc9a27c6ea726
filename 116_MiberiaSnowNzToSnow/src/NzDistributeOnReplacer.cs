/*
 * Removes Netezza DISTRIBUTE ON clauses during "Nz->Snow" conversion, relying entirely on the base
 * removal rules.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Netezza.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.NzToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class NzDistributeOnReplacer : BaseRemoveNodeReplacer<NzDistributeOn, NzToSnowContext>
    {

    }
}
