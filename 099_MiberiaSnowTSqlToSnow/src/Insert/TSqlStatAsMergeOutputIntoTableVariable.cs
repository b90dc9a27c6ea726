/*
 * Splits a MERGE whose OUTPUT INTO uses the legacy positional form into three statements from the
 * injected merge-output rewriter: a temporary table, the merge and an insert, in that order. It
 * uses the same rewriter interface as the INSERT-from-MERGE-output replacer, whose fallback has
 * the same three-part shape.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.TSqlToSnow.Insert;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlStatAsMergeOutputIntoTableVariable : TSqlMultiReplaceAstDelegate<TSqlStat, ISqlStatement, TSqlToSnowContext>
{
    private readonly ITSqlMergeOutputRewriter mergeOutput;

    [ImportingConstructor]
    public TSqlStatAsMergeOutputIntoTableVariable(ITSqlMergeOutputRewriter mergeOutput)
    {
        this.mergeOutput = mergeOutput;
    }

    public override PriorityLevel SCPriority => PriorityLevel.HRG;

    protected override object SelectionKey => AnyKey;

    /// <summary>
    /// Both checks must hold: the statement is a MERGE, and the lowerer recognizes its OUTPUT INTO
    /// as the legacy positional form.
    /// </summary>
    protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        => node.Stat is TSqlMergeStatement merge && TSqlMergeOutputLowerer.IsLegacyPositionalOutputInto(merge, context);

    protected override ISqlStatement[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        var merge = (TSqlMergeStatement)node.Stat;
        var lowered = mergeOutput.RewriteMergeOutputInto(merge, ctx);
        return
        [
            TSql.Stat(lowered.TemporaryTable),
            TSql.Stat(lowered.Merge),
            TSql.Stat(lowered.Insert)
        ];
    }
}
