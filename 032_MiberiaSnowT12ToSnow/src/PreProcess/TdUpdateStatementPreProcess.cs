/*
 * Handles T12 UPDATE statements that have a FROM node. If the target name equals the alias of an
 * aliased FROM table, the target is marked ignored. When the FROM clause has more than one element
 * and the statement has no correlation name of its own, each aliased FROM table whose table name
 * matches the target is decorated as repeated, and its alias is set on the update. Names are
 * compared as symbol keys from the resolver's key factory, or from the shared default factory when
 * there is no resolver.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.PreProcess;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using SelveDor.Lineage;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdUpdateStatementPreProcess : BaseSearchAstDelegate<TdUpdateStatement, T12PreProcessContext>
    {
        protected override void Visit(TdUpdateStatement node, T12PreProcessContext ctx)
        {
            // Without a FROM node there is no alias or repeated table to handle; the helpers below
            // read FromNode.Value and rely on this check.
            if (!node.FromNode.HasValue)
            {
                return;
            }

            var keyFactory = ctx.SymbolResolver?.KeyFactory ?? SqlSymbolKeyFactory.Instance;
            IgnoreAliasUpdateTarget(node, ctx, keyFactory);

            // For UPDATE t FROM t AS a, u the FROM has two elements and no statement alias, so
            // alias a is set on the update and t's factor is decorated.
            if (!HasOnlyOneElement(node.FromNode.Value) && node.AsCorrelationName is null)
            {
                IsFromUpdateValid(node, ctx, keyFactory);
            }
        }

        private void IgnoreAliasUpdateTarget(TdUpdateStatement node, T12PreProcessContext ctx, SqlSymbolKeyFactory keyFactory)
        {
            // Only a plain named target is compared; other target kinds leave the statement
            // unchanged.
            if (node.TargetTable.First is not SqlUpdateTargetName sqlUpdateTarget)
            {
                return;
            }

            foreach (var table in GetAliasedFromTables(node.FromNode.Value))
            {
                var correlationName = table.GetOption<SqlAsCorrelationName>();
                if (correlationName is not null &&
                    AreNamesEqual(sqlUpdateTarget.NameTarget, correlationName.CorrelationName.Value, keyFactory))
                {
                    // Returning at the first alias match means at most one ignore decoration is
                    // set.
                    sqlUpdateTarget.Ignore(ctx.ItemInstance);
                    return;
                }
            }
        }

        private bool HasOnlyOneElement(SqlFromClause fromClause)
        {
            return fromClause.Tables.Count == 1;
        }

        private void IsFromUpdateValid(TdUpdateStatement node, T12PreProcessContext ctx, SqlSymbolKeyFactory keyFactory)
        {
            if (node.TargetTable.First is not SqlUpdateTargetName sqlUpdateTarget)
            {
                return;
            }

            // Unlike the alias check above, this compares the table name rather than the alias and
            // does not stop at the first match, so every matching factor is decorated.
            foreach (var table in GetAliasedFromTables(node.FromNode.Value))
            {
                var correlationName = table.GetOption<SqlAsCorrelationName>();
                if (correlationName is not null &&
                    AreNamesEqual(sqlUpdateTarget.NameTarget, table.TableOrQuery, keyFactory))
                {
                    node.SetDecorationForUpdate(ctx.ItemInstance, correlationName.CorrelationName.Value);
                    table.SetDecorationForFromRepeated(ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Yields only table-or-query factors whose correlation option carries a non-null name;
        /// other FROM elements are skipped.
        /// </summary>
        private static IEnumerable<SqlTableOrQueryFactor> GetAliasedFromTables(SqlFromClause fromClause)
        {
            foreach (var fromElement in fromClause.Tables)
            {
                if (fromElement is SqlTableOrQueryFactor table
                    && table.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is not null)
                {
                    yield return table;
                }
            }
        }

        /// <summary>
        /// Both names use internal format and pass through the key factory, so equality follows its
        /// key rules; a null left key makes the names unequal even when the right key is also null.
        /// </summary>
        private static bool AreNamesEqual(ISqlName left, ISqlName right, SqlSymbolKeyFactory keyFactory)
        {
            var leftKey = keyFactory.CreateKey(left.GetName(NameFormat.Internal));
            var rightKey = keyFactory.CreateKey(right.GetName(NameFormat.Internal));
            return leftKey is not null && leftKey.Equals(rightKey);
        }
    }
}
