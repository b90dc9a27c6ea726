/*
 * Comments out generated column clauses and attaches the
 * GeneratedColumnExpressionIsOutsideTableDefinition issue at the default comment position.
 * Identity clauses and OraAsExpressionColumnOption values are exempt and pass through unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// The Generated Clause cant support an Expression
/// </summary>
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]

public class SqlUnsupportedGeneratedClauseReplacer
: BaseCommentOutEwiReplacer<SqlGeneratedClause, ToSnowContext>
{
    /// <inheritdoc/>
    public override CommentPos CommentPosition => default(CommentPos);

    /// <inheritdoc/>
    protected override IssueName IssueToApply(SqlGeneratedClause node, ToSnowContext ctx)
    => IssueName.GeneratedColumnExpressionIsOutsideTableDefinition;

    /// <inheritdoc/>
    protected override string[] EwiArguments(SqlGeneratedClause node, ToSnowContext ctx)
    {
        // The issue message receives this one fixed argument for every node, whatever the clause
        // contains.
        return ["THE FOLLOWING NODE IS"];
    }

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlGeneratedClause node, ToSnowContext context)
    {
        // Matching is on the clause's value type. The two listed types opt out, and any other
        // value falls to the catch-all and is commented out.
        return node.Value switch
        {
            SqlGeneratedAsIdentity _ => false,
            OraAsExpressionColumnOption _ => false,
            _ => true
        };
    }
}
