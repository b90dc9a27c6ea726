/*
 * Admits calls for the rewrite inherited from RSRegexpInstrReplacerBase only when
 * HasStaticallyEquivalentArguments holds, and ranks at VeryHigh, below the PCRE-parameter
 * replacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRegexpInstrEquivalentReplacer : RSRegexpInstrReplacerBase
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        => HasStaticallyEquivalentArguments(node);
}
