/*
 * Counts COMMIT, ROLLBACK and TRUNCATE inside procedures into TransactionControlStatCount, which
 * RSProcedureVisitor reads to decide on BEGIN and COMMIT insertion. A ROLLBACK in a procedure
 * marked as containing DDL is also decorated. A TRUNCATE inside dynamic SQL is not counted but
 * gets its own marker.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Detects transaction control statements in Redshift (inside procedures),
/// counts them and decorates them for the transformation.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSTransactionControlLanguageVisitor : BaseSearchAstDelegate<ISqlTcl, RSToSnowPreProcessContext>
{
    protected override bool IsApplicable(ISqlTcl node, RSToSnowPreProcessContext ctx)
    {
        // TRUNCATE inside dynamic SQL is excluded here, so it never adds to the count.
        if (ctx.DynamicSqlBlock.IsInside && node is SqlTruncateTableStatement)
        {
            return false;
        }

        return ctx.IsInsideProcedure && (
            node is SqlTruncateTableStatement ||
            node is SqlCommit ||
            node is SqlRollback);
    }

    /// <summary>
    /// Handles the TRUNCATE in dynamic SQL that IsApplicable rejects.
    /// </summary>
    protected override void AlwaysOnEnter(ISqlTcl node, RSToSnowPreProcessContext ctx)
    {
        // Mark a TRUNCATE nested in a dynamic SQL block.
        if (ctx.DynamicSqlBlock.IsInside)
        {
            if (node is SqlTruncateTableStatement truncateStatement)
            {
                RSDecorations.SetTruncateInDynamicSqlBranch(truncateStatement, ctx.ItemInstance);
            }
        }
    }

    protected override void EnterNodeLogic(ISqlTcl node, RSToSnowPreProcessContext ctx)
    {
        // RSProcedureVisitor resets this counter to zero at each procedure start.
        ctx.TransactionControlStatCount++;

        // ContainsDdls is reset to false at each procedure start.
        if (node is SqlRollback rollback && ctx.ContainsDdls)
        {
            Decorations.SetDecorationRollbackOfDdlStatements(rollback, ctx.ItemInstance);
        }
    }
}
