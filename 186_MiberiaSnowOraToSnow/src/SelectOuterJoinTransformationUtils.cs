/*
 * Helpers that turn Oracle-style outer join conditions in a WHERE clause into ANSI joins in the
 * FROM clause, passing data between steps through decorations on AST nodes. In preprocessing,
 * DecorateParentNode pushes table names and outer join flags from each condition up to its parent.
 * During conversion, TransformOuterJoinCondition stores each qualifying condition in a
 * JoinTablesData on the select at the top of the context's select stack and puts a TRUE literal in
 * its place. ObtainWhereFromValues then drops a bare TRUE condition and rebuilds FROM, with fixed
 * tables cross joined and outer tables left joined on their conditions, followed by the untouched
 * tables.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
    public static class SelectOuterJoinTransformationUtils
    {
        /// <summary>
        /// Example: for a condition on tables a and b whose parent is an OR, the parent gets tables
        /// {a, b} plus the condition's outer join flag, outer joined table and unknown-column flag.
        /// Under an AND the parent gets only the tables, so each AND operand stays a separate join
        /// condition.
        /// </summary>
        public static void DecorateParentNode(ICompound node, OraPreprocessContext ctx)
        {
            // Step 1. Get all the tables from the node and parent, and add them to the parent node
            var parentTablesUsed = OraDecorations.GetTableNamesUsed(ctx.Parent, ctx.ItemInstance);

            // Undecorated nodes give null, so an empty set is used instead. The parent is always
            // written a set, even an empty one.
            parentTablesUsed ??= [];
            var nodeTablesUsed = OraDecorations.GetTableNamesUsed(node, ctx.ItemInstance);

            nodeTablesUsed ??= [];

            parentTablesUsed.UnionWith(nodeTablesUsed);
            OraDecorations.SetTableNamesUsed(ctx.Parent, ctx.ItemInstance, parentTablesUsed);

            // Step 2. Transfer outer join info if the current node is an or, is there is no and between
            if (ctx.Parent is not SqlAnd)
            {
                if (OraDecorations.GetIsOuterJoin(node, ctx.ItemInstance))
                {
                    OraDecorations.SetIsOuterJoin(ctx.Parent, ctx.ItemInstance);
                }

                var nodeOuterJoinedTable = OraDecorations.GetOuterJoinedTable(node, ctx.ItemInstance);

                if (!string.IsNullOrEmpty(nodeOuterJoinedTable))
                {
                    OraDecorations.SetOutJoinedTable(ctx.Parent, ctx.ItemInstance, nodeOuterJoinedTable);
                }

                if (OraDecorations.GetHasColumnUnknownExpressionColumn(node, ctx.ItemInstance))
                {
                    OraDecorations.SetHasColumnUnknownExpressionColumn(ctx.Parent, ctx.ItemInstance);
                }
            }
        }

        public static void AddDecorationToSelect(string nullTable, ISet<string> fixedTables, SqlExpr node, OraToSnowContext ctx)
        {
            if ((ctx.CurrentSelect.Count == 0) || string.IsNullOrEmpty(nullTable)) // If there is no select, we don't need to add the decoration
            {
                return;
            }

            // The first call for a select creates the JoinTablesData and attaches it. Later calls
            // add to the same object, so all outer join conditions of one select build up in one
            // decoration.
            var joinDecoration = OraDecorations.GetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance);

            if (joinDecoration == null)
            {
                var joinTablesData = new JoinTablesData();

                joinTablesData.SaveTables(nullTable, fixedTables, node, ctx);
                OraDecorations.SetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance, joinTablesData);
            }
            else
            {
                joinDecoration.SaveTables(nullTable, fixedTables, node, ctx);
            }
        }

        public static SqlExpr TransformOuterJoinCondition(SqlExpr node, OraToSnowContext ctx)
        {
            SqlExpr whereValue = node;
            var joinDecoration = GetOuterJoinData(ctx);

            if (joinDecoration != null) // To confirm that we are inside a select query
            {
                // Conversion happens only when the decoration allows ANSI syntax and the direct
                // parent is not an OR. Otherwise the condition is returned unchanged.
                if (joinDecoration.ShouldConvertJoinsToAnsiSyntax() && ctx.Parent is not SqlOr)
                {
                    // The decorations were set on the original node during preprocessing, so they
                    // are read from there rather than from the node being rebuilt.
                    var originalNode = ctx.OriginalNode as ICompound;

                    var fixedTables = OraDecorations.GetTableNamesUsed(originalNode, ctx.ItemInstance) ?? [];

                    var nullTable = OraDecorations.GetOuterJoinedTable(originalNode, ctx.ItemInstance);

                    if (!string.IsNullOrEmpty(nullTable))
                    {
                        AddDecorationToSelect(nullTable, fixedTables, whereValue, ctx);
                        // If this was the whole WHERE condition, ObtainWhereFromValues later drops
                        // the TRUE through IsExprLiteralTrue.
                        whereValue = SqlEmit.Instance.LiteralExpr(LiteralValue.True);
                    }
                }
            }

            return whereValue;
        }

        public static bool IsExprLiteralTrue(SqlExpr expr)
        {
            var exprNode = expr;

            // Nested parentheses are unwrapped, so "((TRUE))" counts as true. The text check
            // ignores case, and a null expression yields false.
            while (exprNode is SqlParenthesizedExpr parenthesized)
            {
                exprNode = parenthesized.Expr.First;
            }

            return exprNode is SqlLiteralExpr literal
                   && literal.Literal.Text.Equals(nameof(LiteralValue.True), StringComparison.OrdinalIgnoreCase);
        }

        public static void ObtainWhereFromValues(OraSelectBody node, OraToSnowContext ctx, ref SqlWhereClause whereValue, ref SqlFromClause fromValue)
        {
            var joinDecoration = OraDecorations.GetOuterJoinExprDecoration(node, ctx.ItemInstance);
            SqlExpr whereCondition = whereValue?.Condition;

            // A condition that is just TRUE, left behind by TransformOuterJoinCondition, is
            // dropped before the join conditions are merged back.
            if (IsExprLiteralTrue(whereCondition))
            {
                whereCondition = null;
            }

            if (joinDecoration != null)
            {
                var sql = SqlEmit.Instance;
                SqlTableReference joinTable = null;

                // First we add the extracted where condition
                var joinWhereCondition = joinDecoration.ProcessWhereCondition();

                if (joinWhereCondition != null)
                {
                    // The extracted condition goes after any remaining condition, e.g. w and j
                    // become "w AND j".
                    whereCondition = whereCondition == null
                                         ? joinWhereCondition
                                         : sql.And(whereCondition, joinWhereCondition);
                }

                // One fixed table starts the chain, e.g. fixed {a} with outer b and c gives "a
                // LEFT OUTER JOIN b ON … LEFT OUTER JOIN c ON …". Several fixed tables are cross
                // joined first, e.g. "a CROSS JOIN d LEFT OUTER JOIN b ON …". With none, the join
                // conditions go back into the WHERE and FROM is unchanged.
                if (joinDecoration.GetFixedTables().Count == 1) // First we obtain the table we want to join against
                {
                    joinTable = FindAndDecorateTable(ctx, joinDecoration.GetFixedTables().First(), fromValue.Tables);
                    joinTable = AddLeftOuterJoins(ctx, fromValue, joinDecoration, sql, joinTable);
                }
                else
                {
                    if (joinDecoration.GetFixedTables().Count > 1) // We cross join all the fixed tables before the rest of the joins
                    {
                        joinTable = AddFixedTables(ctx, fromValue, joinDecoration, sql, joinTable);
                        joinTable = AddLeftOuterJoins(ctx, fromValue, joinDecoration, sql, joinTable);
                    }
                    else
                    {
                        whereCondition = AddWhereCondition(whereCondition, joinDecoration, sql);
                    }
                }

                // A null joinTable, when no fixed table was found, leaves FROM as it was.
                fromValue = AddJoinToFromClause(node, ctx, fromValue, joinTable);
            }

            // An empty condition removes the clause by setting it to null. Otherwise a copy of the
            // existing clause carries the new condition.
            if (whereCondition != null)
            {
                whereValue = whereValue?.Copy(whereCondition, ctx);
            }
            else
            {
                whereValue = null;
            }
        }

        public static bool ChildIsOuterJoin(ICompound node, IDecorable itemInstance)
        {
            return OraDecorations.GetIsOuterJoin(node, itemInstance);
        }

        public static JoinTablesData GetOuterJoinData(OraToSnowContext ctx)
        {
            // The select body uses its own decoration. Inside a select, the decoration of the
            // select at the top of the stack is used, and outside any select the result is null.
            if (ctx.OriginalNode is OraSelectBody node)
            {
                return OraDecorations.GetOuterJoinExprDecoration(node, ctx.ItemInstance);
            }
            else if (ctx.CurrentSelect.Count > 0)
            {
                return OraDecorations.GetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance);
            }

            return null;
        }

        public static JoinTablesData GetOuterJoinData(OraPreprocessContext ctx)
        {
            return ctx.CurrentSelect.Count > 0
                       ? OraDecorations.GetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance)
                       : null;
        }

        private static SqlExpr AddWhereCondition(SqlExpr whereCondition, JoinTablesData joinDecoration, SqlEmit sql)
        {
            // Conditions are ANDed in order, e.g. w with c1 and c2 gives "(w AND c1) AND c2", and
            // with no w just "c1 AND c2".
            foreach (var joinConditionExpr in joinDecoration.GetJoinConditionExpressions())
            {
                whereCondition = whereCondition == null
                                     ? joinConditionExpr
                                     : sql.And(whereCondition, joinConditionExpr);
            }

            return whereCondition;
        }

        private static SqlTableReference AddFixedTables(OraToSnowContext ctx, SqlFromClause fromValue, JoinTablesData joinDecoration, SqlEmit sql, SqlTableReference joinTable)
        {
            // Fixed tables missing from FROM are skipped. The first one found becomes the left
            // side, and each later one is cross joined onto it.
            foreach (string tableName in joinDecoration.GetFixedTables())
            {
                var fixedTable = FindAndDecorateTable(ctx, tableName, fromValue.Tables);

                if (fixedTable != null)
                {
                    if (joinTable == null)
                    {
                        joinTable = fixedTable;
                    }
                    else
                    {
                        joinTable = sql.JoinedTable(joinTable, sql.CrossJoin(fixedTable));
                    }
                }
            }

            return joinTable;
        }
        private static SqlTableReference AddLeftOuterJoins(OraToSnowContext ctx, SqlFromClause fromValue, JoinTablesData joinDecoration, SqlEmit sql, SqlTableReference joinTable)
        {
            // Without a starting table no join is built, and the join conditions are not applied
            // here.
            if (joinTable == null)
            {
                return joinTable;
            }

            IEnumerable<JoinCondition> orderedJoinConditions;
            var addIssue = false;

            // If GetOrderedJoinConditions throws, the unordered list is used, and the finished
            // join is marked with the OUTER_JOIN_ORDER_PROBLEM issue.
            try
            {
                orderedJoinConditions = joinDecoration.GetOrderedJoinConditions();
            }
            catch
            {
                orderedJoinConditions = joinDecoration.GetJoinConditions();
                addIssue = true;
            }


            foreach (var joinCondition in orderedJoinConditions)
            {
                var joinedTable = FindAndDecorateTable(ctx, joinCondition.TableName, fromValue.Tables);

                // A condition whose table is not found in FROM adds no join.
                if (joinedTable != null)
                {
                    var leftOuterJoin = sql.NaturalQualifiedJoin(null,
                                                                 null,
                                                                 sql.JoinTypeOuter(
                                                                      sql.OuterJoinTypeKeyword(OuterJoinType.Left),
                                                                      true),
                                                                 joinedTable,
                                                                 null,
                                                                 sql.OnCondition(joinCondition.Condition));
                    // Each left join is appended to the chain so far, so the joins nest left to
                    // right in condition order.
                    joinTable = sql.JoinedTable(joinTable, leftOuterJoin);
                }
            }

            if (addIssue)
            {
                ctx.EwiProcessor.AddEwiDecoration(joinTable, ctx, IssueName.OUTER_JOIN_ORDER_PROBLEM);
            }

            return joinTable;
        }

        private static SqlFromClause AddJoinToFromClause(OraSelectBody node, OraToSnowContext ctx, SqlFromClause fromValue, SqlTableReference joinElement)
        {
            if (joinElement == null)
            {
                return fromValue;
            }

            // The join comes first, followed by the original FROM items that FindAndDecorateTable
            // did not mark, in their order. For example, "FROM a, b, x" with a joined to b becomes
            // "FROM a LEFT OUTER JOIN b ON …, x".
            var newFromValues = new List<SqlFromElement> { joinElement };

            foreach (var item in fromValue.Tables)
            {
                if (!OraDecorations.GetTableJoinRefDecoration(item, ctx.ItemInstance))
                {
                    newFromValues.Add(item);
                }
            }

            return SqlEmit.Instance.FromClause(true, newFromValues);
        }

        private static SqlTableReference FindAndDecorateTable(OraToSnowContext ctx, string referenceName, Sequence<SqlFromElement, SqlComma> tables)
        {
            // The first matching element wins and is marked, which is how AddJoinToFromClause
            // later leaves it out of the rebuilt list.
            foreach (var table in tables) //We compare the name of the table to the referenceName searching for one match
            {
                if (IsTableOrQueryFactor(referenceName, table) || IsDerivedTableFactor(referenceName, table) || IsOraLateralSubQuery(referenceName, table) || IsOraNameObjectReference(referenceName, table))
                {
                    OraDecorations.SetTableJoinRefDecoration(table, ctx.ItemInstance);
                    return table as SqlTableReference;
                }
            }

            return null;
        }

        private static bool IsTableOrQueryFactor(string referenceName, SqlFromElement table)
        {
            return table is SqlTableOrQueryFactor tqf && IsTableOrQuery(referenceName, tqf);
        }

        private static bool IsOraLateralSubQuery(string referenceName, SqlFromElement table)
        {
            return table is OraLateralSubquery tqf &&
                   CheckOptionalCorrelationName(tqf.GetOption<SqlAsCorrelationName>(), referenceName);
        }

        private static bool IsDerivedTableFactor(string referenceName, SqlFromElement table)
        {
            return table is SqlDerivedTableFactor dtf &&
                   CheckOptionalCorrelationName(dtf.GetOption<SqlAsCorrelationName>(), referenceName);
        }

        private static bool IsTableOrQuery(string referenceName, SqlTableOrQueryFactor tqf)
        {
            // A table matches by its name in the WithoutPackage format or by its alias, both
            // compared case-insensitively.
            return tqf.TableOrQuery.GetName(NameFormat.WithoutPackage)
                      .Equals(referenceName, StringComparison.OrdinalIgnoreCase)
                   || CheckOptionalCorrelationName(tqf.GetOption<SqlAsCorrelationName>(), referenceName);
        }

        private static bool IsOraNameObjectReference(string referenceName, SqlFromElement table)
        {
            return table is OraNameObjectReference ntf &&
                   (ntf.Name.GetName(NameFormat.WithoutPackage).Equals(referenceName, StringComparison.OrdinalIgnoreCase)
                    || CheckOptionalCorrelationName(ntf.GetOption<SqlAsCorrelationName>(), referenceName));
        }

        private static bool CheckOptionalCorrelationName(Option<SqlAsCorrelationName> correlationName, string referenceName)
        {
            // Both the alias option and its inner name must have values, so an element without an
            // alias never matches here.
            return correlationName is { HasValue: true }
                   && correlationName.Value.CorrelationName is { HasValue: true }
                   && correlationName.Value.CorrelationName.Value
                                     .GetName(NameFormat.WithoutPackage)
                                     .Equals(referenceName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
