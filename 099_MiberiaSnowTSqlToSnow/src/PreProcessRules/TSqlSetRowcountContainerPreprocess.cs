/*
 * Runs one statement-sequence analysis per container of statements. An abstract base and four
 * exported subclasses cover routine bodies, compound statements, loop bodies and batches. Each
 * subclass supplies its direct statements, and before the children are visited the base passes
 * that list and the container to TSqlSetRowcountUtils.AnalyzeStatementSequence.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

//--suppress Bay.OBa18.Basic.RuleClass: Preprocessor
public abstract class TSqlSetRowcountContainerPreprocess<TContainer>
    : BaseSearchAstDelegate<TContainer, TSqlPreProcessContext>
    where TContainer : class, IAst
{
    /// <summary>
    /// Returns the container's own statements; each subclass drops those that are not ICompound.
    /// </summary>
    protected abstract IEnumerable<ICompound> GetStatements(TContainer node);

    /// <summary>
    /// The analysis runs before base.BeforeChildren, so the sequence is analyzed before any child
    /// is visited.
    /// </summary>
    protected override void BeforeChildren(TContainer node, TSqlPreProcessContext ctx)
    {
        // The statements are materialized into a list, so the analysis gets a fixed snapshot.
        TSqlSetRowcountUtils.AnalyzeStatementSequence(
            GetStatements(node).ToList(), node, ctx);
        base.BeforeChildren(node, ctx);
    }
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetRowcountRoutineBodyPreprocess : TSqlSetRowcountContainerPreprocess<TSqlRoutineBody>
{
    protected override IEnumerable<ICompound> GetStatements(TSqlRoutineBody node) =>
        node.Statements.OfType<ICompound>();
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetRowcountCompoundPreprocess : TSqlSetRowcountContainerPreprocess<SqlCompoundStat>
{
    /// <summary>
    /// Compound statements expose their statements through GetStatements() rather than a Statements
    /// property.
    /// </summary>
    protected override IEnumerable<ICompound> GetStatements(SqlCompoundStat node) =>
        node.GetStatements().OfType<ICompound>();
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetRowcountLoopBodyPreprocess : TSqlSetRowcountContainerPreprocess<SqlBaseLoopBody>
{
    protected override IEnumerable<ICompound> GetStatements(SqlBaseLoopBody node) =>
        node.Statements.OfType<ICompound>();
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetRowcountBatchPreprocess : TSqlSetRowcountContainerPreprocess<TSqlsBatch>
{
    protected override IEnumerable<ICompound> GetStatements(TSqlsBatch node) =>
        node.Statements.OfType<ICompound>();
}
