/*
 * Registers, under the "T12->SqlSnow" export contract, a replacer whose entire behavior comes from
 * BaseRemoveNodeReplacer applied to TdProcedureParameterCharacterSetAttribute nodes.
 */
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdProcedureParameterCharacterSetAttributReplacer : BaseRemoveNodeReplacer<TdProcedureParameterCharacterSetAttribute, T12ToSnowReplacerContext>
    {
    }
}
