using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Script-level counterpart to
/// <see cref="TSqlRoutineBodyForwardOnlyCursorPreprocess"/>.
/// Ad-hoc T-SQL batches are not represented as TSqlRoutineBody nodes, so
/// cursors declared at script scope are analyzed against their whole
/// batch. Routine bodies are handled by the routine-body preprocess.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlScriptForwardOnlyCursorPreprocess
    : BaseSearchAstDelegate<TSqlsUnit, TSqlPreProcessContext>
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Contract")]
    protected override void Visit(TSqlsUnit node, TSqlPreProcessContext ctx)
    {
        // One set per batch keeps a cursor from being matched against statements in another batch.
        var statementSets = new List<IReadOnlyList<ICompound>>();
        foreach (var batch in node.Batches)
        {
            // Nested TSqlRoutineBody nodes belong to the routine-body preprocess.
            // Analyzing them here as well would process them twice, so only
            // statements without a nested routine body are analyzed here.
            statementSets.Add(batch.Statements.OfType<ICompound>()
                .Where(statement =>
                    !statement.Descendants(includeSelf: false)
                        .OfType<TSqlRoutineBody>()
                        .Any())
                .ToList());
        }
        // Batches are passed together in source order; a batch whose statements all hold routine
        // bodies still adds an empty set.
        TSqlForwardOnlyCursorAnalysis.Analyze(statementSets, ctx);
    }
}
