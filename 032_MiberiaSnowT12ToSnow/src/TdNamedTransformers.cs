/*
 * Two T12->SqlSnow replacers handle AS clauses and correlation names whose optional keyword reads
 * NAMED. Each one checks the keyword through a shared helper in IsApplicable. NewNode then returns
 * a copy made with the node's own Copy method and the replacer context.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdNamedAliasKeywordReplacer : TdSingleReplaceAstDelegate<T12Data.Sql.Ast.TdAsClause, T12Data.Sql.Ast.TdAsClause, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(T12Data.Sql.Ast.TdAsClause node, T12ToSnowReplacerContext context)
        {
            // Clauses with no keyword, or with any keyword other than NAMED, are left to other
            // replacers.
            return TdNamedKeywordHelper.IsNamedKeyword(node.Aas);
        }

        protected override T12Data.Sql.Ast.TdAsClause NewNode(T12Data.Sql.Ast.TdAsClause node, T12ToSnowReplacerContext ctx)
        {
            // The flag and the two nulls are passed as they stand. The correlation-name Copy below
            // takes one argument fewer.
            return node.Copy(true, null, null, ctx);
        }
    }

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdNamedCorrelationKeywordReplacer : TdSingleReplaceAstDelegate<SqlAsCorrelationName, SqlAsCorrelationName, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlAsCorrelationName node, T12ToSnowReplacerContext context)
        {
            return TdNamedKeywordHelper.IsNamedKeyword(node.Aas);
        }

        protected override SqlAsCorrelationName NewNode(SqlAsCorrelationName node, T12ToSnowReplacerContext ctx)
        {
            return node.Copy(true, null, ctx);
        }
    }

    internal static class TdNamedKeywordHelper
    {
        internal const string NamedKeyword = "NAMED";

        /// <summary>
        /// For example, keyword text "named" gives true through the case-insensitive ordinal
        /// compare, and "AS" gives false. An absent keyword gives false without reading Value,
        /// because HasValue is tested first.
        /// </summary>
        internal static bool IsNamedKeyword(Option<SqlKeyword> aas)
        {
            return aas.HasValue && string.Equals(aas.Value.Text, NamedKeyword, StringComparison.OrdinalIgnoreCase);
        }
    }
}
