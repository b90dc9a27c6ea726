/*
 * Rewrites a routine's RETURNS VOID as RETURNS VARIANT for the Pg, Nz and GP conversions.
 * IsApplicable uses one nested property pattern to pick the clause, and NewNode builds a new
 * clause from scratch without copying anything from the old one.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Pg RETURNS VOID has no direct Snow equivalent.
    /// Replaces Pg RETURNS VOID with snowflake RETURNS VARIANT
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgReturnsClauseReplacer: SingleReplaceAstDelegate<SqlReturnsClause, SqlReturnsClause, PgToSnowContext>
    {
        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.IsApplicable"/>
        /// </summary>
        protected override bool IsApplicable(SqlReturnsClause node, PgToSnowContext ctx)
            => node.ReturnsType is SqlReturnsDataType
            {
                // A return type that is not a plain data type, or a data type that is not a
                // pseudo-type, fails the match at this level.
                DataType: PgPseudoTypes
                {
                    // Only the VOID keyword matches, so any other pseudo-type keyword leaves the
                    // clause unchanged.
                    Alias: PgPseudoTypeKeyword { Kind: Miberia.Pg.Sql.Ast.Keyword.Void }
                }
            };

        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.NewNode"/>
        /// </summary>
        protected override SqlReturnsClause NewNode(SqlReturnsClause node, PgToSnowContext ctx)
            => Sql.ReturnsClause(
                Sql.ReturnsDataType(
                    Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant))));
    }
}
