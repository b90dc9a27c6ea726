/*
 * Hands ROLLBACK nodes bound for JavaScript to the shared TSqlSingleRollback and declares Medium
 * priority for this delegate.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlRollbackTransformer : TSqlBaseTransformer<SqlRollback, TSqlToJSContext>
{
    private readonly TSqlSingleRollback RollbackTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// The rollback helper is injected through composition, and AllowDefault lets composition
    /// succeed without a matching export.
    /// </summary>
    [ImportingConstructor]
    public TSqlRollbackTransformer(
        [Import(AllowDefault = true)]
        TSqlSingleRollback rollbackTransformer)
    {
        RollbackTransformer = rollbackTransformer;
    }

    /// <summary>
    /// All output, the moved comments and the skipping of child nodes come from
    /// TSqlSingleRollback.Transform.
    /// </summary>
    protected override void Transform(SqlRollback node, IBuilderSlot target, TSqlToJSContext ctx)
        => RollbackTransformer.Transform(node, target, ctx);
}
