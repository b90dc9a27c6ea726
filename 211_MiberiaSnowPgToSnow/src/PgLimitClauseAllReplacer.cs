/*
 * Registers, under four dialect-to-Snow export keys, an AST delegate that replaces each
 * PgLimitClauseAll node with a plain NULL name expression.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgLimitClauseAllReplacer : SingleReplaceAstDelegate<PgLimitClauseAll, SqlExpr, PgToSnowContext>
{
    /// <summary>
    /// The context is not consulted, so every matched node gets the same single-name NULL
    /// expression.
    /// </summary>
    protected override SqlExpr NewNode(PgLimitClauseAll node, PgToSnowContext ctx) => Sql.SingleNameExpr("NULL");
}
