/*
 * Decides whether a SET ANSI_WARNINGS OFF statement gets its own issue code instead of the one the
 * shared SET preprocess resolved. AdjustIssue takes the last entry of the context's parent list,
 * and HasPotentiallyAffectedExpression walks it depth-first, skipping SET statement interiors,
 * until IsPotentiallyAffected accepts a node. A '+' is exempt when every operand is shown to be a
 * character value. That check needs the nearest enclosing SELECT, carried along by the walk, and a
 * tally of declarations read from the same subtree. The tally is built lazily, only when a
 * variable or column operand has to be classified.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Records a dedicated issue against <c>SET ANSI_WARNINGS OFF</c> when the enclosing scope
    /// holds an expression whose value the option can change.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlSetAnsiWarningsPreprocess : TSqlSimpleSetStatementPreprocess
    {
        /// <summary>
        /// The base class matches this against the statement's option, so only ANSI_WARNINGS
        /// statements reach AdjustIssue here.
        /// </summary>
        protected override string Option => "ANSI_WARNINGS";

        /// <summary>
        /// Only an OFF argument can change the issue; ON and other arguments keep the base class's
        /// choice unchanged.
        /// </summary>
        protected override IssueName AdjustIssue(
            TSqlSimpleSetStatement node,
            TSqlPreProcessContext ctx,
            IssueName resolvedIssue)
        {
            if (!TSqlSimpleSetStatementUtils.IsArgumentOff(node))
            {
                return resolvedIssue;
            }
            // With an empty parent list there is no scope to inspect, so the resolved issue is
            // kept.
            var parents = ctx.GetParents();
            return parents.Count > 0 && HasPotentiallyAffectedExpression(parents[parents.Count - 1], ctx)
                ? IssueName.TSqlSetAnsiWarningsOff
                : resolvedIssue;
        }

        /// <summary>
        /// Whether some expression under <paramref name="root"/> may evaluate differently with
        /// <c>SET ANSI_WARNINGS OFF</c>: DML, casts, arithmetic other than a character
        /// concatenation, and every aggregate or conversion function except <c>MIN</c>/<c>MAX</c>.
        /// The interiors of other SET statements are skipped.
        /// </summary>
        private static bool HasPotentiallyAffectedExpression(Compound root, TSqlPreProcessContext ctx)
        {
            // Nodes returned here are dropped before their children are pushed, so expressions
            // anywhere inside a SET statement never count.
            var isolated = TSqlSessionOptionRewriteAdmission.CollectSetStatementInteriors(root);
            // Declarations are read from the ASTs rather than from the symbol table.
            var unitNames = new Lazy<UnitDeclarationTally>(() => UnitDeclarationTally.Collect(root, ctx.SymbolResolver.KeyFactory), false);

            // Each entry pairs a node with its nearest enclosing SELECT, so a column operand of
            // '+' can be resolved against that statement's FROM list; null means no SELECT context
            // applies.
            var pending = new Stack<(Compound Node, SqlSelect Body)>();
            pending.Push((root, null));
            // The walk is depth-first; the first affected node ends it with true, and an empty
            // stack means nothing in scope is affected.
            while (pending.TryPop(out var current))
            {
                var (compound, selectBody) = current;
                if (isolated.Contains(compound))
                {
                    continue;
                }

                if (IsPotentiallyAffected(compound, selectBody, unitNames, ctx))
                {
                    return true;
                }

                // Example: for SELECT a + b FROM t, the SqlSelect becomes the context, and its own
                // SqlSelectBody keeps it because ReferenceEquals matches; a body that is not that
                // SELECT's own, such as a UNION operand, clears it.
                if (compound is SqlSelect select)
                {
                    selectBody = select;
                }
                else if (compound is SqlSelectBody && !ReferenceEquals(selectBody?.SelectBody, compound))
                {
                    // A SELECT's output-wide signals belong to it; the bodies a UNION
                    // glues together are independent statements of their own.
                    selectBody = null;
                }

                // Children of a node that is not affected are still pushed, so the operands of an
                // exempted concatenation are examined as well.
                foreach (var child in compound.Children())
                {
                    pending.Push((child, selectBody));
                }
            }
            return false;
        }

        /// <summary>
        /// Classifies one node; select is the context handed down by the walk and may be null.
        /// INSERT, UPDATE and MERGE statements count outright.
        /// </summary>
        private static bool IsPotentiallyAffected(
            Compound compound,
            SqlSelect select,
            Lazy<UnitDeclarationTally> unitNames,
            TSqlPreProcessContext ctx)
        {
            if (compound is SqlInsertStatement or SqlUpdateStatement or SqlMergeStatement)
            {
                return true;
            }
            // This test runs before the general one, so a pure concatenation returns false; a '+'
            // that fails it falls through to the check below.
            if (compound is SqlPlus plus && IsCharacterConcatenation(plus, select, unitNames, ctx))
            {
                // A '+' over two character operands is not affected by the option.
                return false;
            }
            // Any calculation operation or cast counts; a function counts only when
            // IsAnsiWarningsFunction accepts its name.
            return compound is SqlCalculationOperation or SqlCast
                || compound is SqlFunctionExpr function && IsAnsiWarningsFunction(function, ctx.AggregateFunctionsInventory);
        }

        /// <summary>
        /// Whether a <c>'+'</c> reads only character strings: each operand is a string literal,
        /// a nested '+', a local declared once, or a column of a character type read from the
        /// statement's own sources.
        /// </summary>
        private static bool IsCharacterConcatenation(
            SqlPlus plus,
            SqlSelect select,
            Lazy<UnitDeclarationTally> unitNames,
            TSqlPreProcessContext ctx)
        {
            // Both sides must pass, so one non-character operand leaves the '+' to the general
            // check.
            return IsCharacterOperand(plus.Left, select, unitNames, ctx)
                && IsCharacterOperand(plus.Right, select, unitNames, ctx);
        }

        private static bool IsCharacterOperand(
            SqlExpr operand,
            SqlSelect select,
            Lazy<UnitDeclarationTally> unitNames,
            TSqlPreProcessContext ctx)
        {
            // Parentheses are stripped first, so (@a) is classified the same way as @a.
            var expr = TSqlSessionOptionRewriteAdmission.Unparenthesize(operand);
            switch (expr)
            {
                // A nested '+' is visited and classified on its own by the walk.
                case SqlPlus:
                    return true;

                case SqlLiteralExpr:
                    // A literal is judged by TSqlPlusSemantics, with the literal itself passed as
                    // both expression arguments.
                    return TSqlPlusSemantics.IsCharacterOperand(expr, expr, ctx.SymbolResolver, ctx.ItemInstance);

                // Only a variable declared exactly once in the unit.
                case TSqlAtNameExpr atName:
                    // The declaration count must be exactly one; a variable never declared in the
                    // tallied subtree (count 0) or declared twice is rejected before its type is
                    // looked up.
                    return unitNames.Value.IsDeclaredOnce(atName.GetName())
                        && TSqlPlusSemantics.IsCharacterOperand(expr, expr, ctx.SymbolResolver, ctx.ItemInstance);

                // A column of the statement's own FROM list whose type is a character type.
                default:
                    // The conditions are checked in this order: a SELECT context, a FROM list of
                    // unambiguous named tables, a resolved source for the expression, and a
                    // concrete column definition. Only then is the column type resolved.
                    if (select != null
                        && ReadsOnlyUnambiguousTables(select, unitNames.Value)
                        && TSqlProjectedColumnSource.TryGetSource(expr, select, out var columnName, out var sourceTables)
                        && ReadsDefinedColumn(columnName, sourceTables, ctx))
                    {
                        var type = TSqlBitCharacterRendering.ResolveSourceColumnType(columnName, sourceTables, ctx);
                        // A type that cannot be resolved counts as non-character.
                        return type != null && TSqlPlusSemantics.IsCharacterType(type.Value);
                    }
                    // Any other operand, including a column read without a SELECT context, is not
                    // treated as character.
                    return false;
            }
        }

        /// <summary>
        /// Whether <paramref name="columnName"/> is declared as a concrete (non-lazy) column by at
        /// least one of <paramref name="sourceTables"/>, all of which must be known tables with
        /// unaltered column lists.
        /// </summary>
        private static bool ReadsDefinedColumn(
            string columnName,
            System.Collections.Generic.IReadOnlyList<string> sourceTables,
            TSqlPreProcessContext ctx)
        {
            var keyFactory = ctx.SymbolResolver.KeyFactory;
            var columnKey = keyFactory.CreateKey(columnName);
            // Names are compared through the factory's keys rather than as raw strings; a column
            // name the factory cannot key is rejected.
            if (columnKey == null)
            {
                return false;
            }
            var anyDeclares = false;
            // Example: with sources A(x, y) and B(z) and column y, A lists y and its symbol must
            // be a non-lazy column, and B does not list y and is skipped, so the result is true.
            // If B were unknown, had altered columns or had no column list, the result would be
            // false.
            foreach (var table in sourceTables)
            {
                if (ctx.SymbolResolver.GetSymbol<ITableSymbol>(table) is { HasAlteredColumns: false } found
                    && found.TypeElementNameList is { Count: > 0 } names)
                {
                    if (!names.Exists(definedColumn => columnKey.Equals(keyFactory.CreateKey(definedColumn))))
                    {
                        continue;
                    }
                    anyDeclares = true;
                    var column = found.GetSymbol(columnKey, null, null, default);
                    // A lazy or non-column symbol for a listed name fails the whole check, even
                    // when another table declares the column concretely.
                    if (column is ILazyColumn || column is not IColumnSymbol)
                    {
                        return false;
                    }
                    continue;
                }
                return false;
            }
            // False when no source lists the column, and also when the source list is empty.
            return anyDeclares;
        }

        /// <summary>
        /// Whether every source in <paramref name="select"/>'s FROM clause is a named table
        /// that is neither a common-table expression nor created more than once in the unit.
        /// </summary>
        private static bool ReadsOnlyUnambiguousTables(SqlSelect select, UnitDeclarationTally unitNames)
        {
            // Without a usable FROM clause the column's source tables cannot be checked.
            var from = select.SelectBody.FromClause;
            if (from == null || from.IsError)
            {
                return false;
            }
            // Joined tables are flattened by pushing both sides, so every leaf must be a named
            // table factor.
            var pending = new Stack<SqlFromElement>(from.Tables);
            while (pending.TryPop(out var element))
            {
                switch (element)
                {
                    case SqlJoinedTable joined:
                        pending.Push(joined.TableReference);
                        // The second side is pushed only when it is present.
                        if (joined.Join.TableReference2.Value is { } second)
                        {
                            pending.Push(second);
                        }
                        break;
                    case SqlTableOrQueryFactor { TableOrQuery: { } tableOrQuery }:
                        // A CTE name, a table created more than once in the unit, or a name the
                        // factory cannot key fails the check.
                        if (!unitNames.IsUnambiguousTable(tableOrQuery.GetName()))
                        {
                            return false;
                        }
                        break;
                    // Any other element, including a factor with no table or query, rejects the
                    // FROM list.
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// MIN and MAX are exempt even when the inventory lists them. Other names are looked up
        /// with the set's own comparer, while the MIN, MAX and CONVERT comparisons ignore case.
        /// </summary>
        private static bool IsAnsiWarningsFunction(SqlFunctionExpr function, System.Collections.Generic.HashSet<string> aggregates)
        {
            var name = function.GetNodeName();
            if (name.Equals("MIN", StringComparison.OrdinalIgnoreCase)
                || name.Equals("MAX", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // Registered aggregates and CONVERT/TRY_CONVERT.
            return aggregates.Contains(name)
                || name.Equals("CONVERT", StringComparison.OrdinalIgnoreCase)
                || name.Equals("TRY_CONVERT", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Per-name counts of variable declarations, created tables and common-table
        /// expressions over a subtree, read from its ASTs.
        /// </summary>
        private sealed class UnitDeclarationTally
        {
            private readonly SqlSymbolKeyFactory keyFactory;
            /// <summary>
            /// Counts per key for local variables and parameters together; a name declared in two
            /// places in the subtree counts twice.
            /// </summary>
            private readonly Dictionary<ISymbolKey, int> variables = new();
            /// <summary>
            /// Counts per key for CREATE TABLE statements and INTO targets.
            /// </summary>
            private readonly Dictionary<ISymbolKey, int> createdTables = new();
            /// <summary>
            /// CTE names are only recorded as present, because presence alone makes
            /// IsUnambiguousTable reject the name.
            /// </summary>
            private readonly HashSet<ISymbolKey> commonTableExpressions = new();

            private UnitDeclarationTally(SqlSymbolKeyFactory keyFactory)
            {
                this.keyFactory = keyFactory;
            }

            /// <summary>
            /// Visits every node of the subtree, including SET statement interiors that the
            /// expression walk skips; visiting order does not matter because only counts are kept.
            /// </summary>
            public static UnitDeclarationTally Collect(Compound root, SqlSymbolKeyFactory keyFactory)
            {
                var tally = new UnitDeclarationTally(keyFactory);
                var pending = new Stack<Compound>();
                pending.Push(root);
                while (pending.TryPop(out var node))
                {
                    tally.Count(node);
                    foreach (var child in node.Children())
                    {
                        pending.Push(child);
                    }
                }
                return tally;
            }

            public bool IsDeclaredOnce(string variableName)
            {
                var key = CreateKey(variableName);
                // A name the factory cannot key is rejected, the same as a count other than one.
                return key != null && variables.GetValueOrDefault(key) == 1;
            }

            public bool IsUnambiguousTable(string tableName)
            {
                var key = CreateKey(tableName);
                // Zero or one creation is accepted, so a table never created in the unit passes,
                // while a table created in two branches (count 2) does not.
                return key != null
                    && !commonTableExpressions.Contains(key)
                    && createdTables.GetValueOrDefault(key) <= 1;
            }

            private ISymbolKey CreateKey(string name)
            {
                return keyFactory.CreateKey(name);
            }

            private ISymbolKey CreateKey(ISqlName name)
            {
                // Passes the name's text, or null when the name itself is null, to the string
                // overload.
                return CreateKey(name?.GetName());
            }

            private void Increment(Dictionary<ISymbolKey, int> counts, ISqlName name)
            {
                // Names that yield no key are not counted.
                if (CreateKey(name) is { } key)
                {
                    counts[key] = counts.GetValueOrDefault(key) + 1;
                }
            }

            private void Count(Compound compound)
            {
                switch (compound)
                {
                    // A declaration that lists several variables increments each of them.
                    case SqlLocalVariableDeclare { VariablesNames.Names: { } names }:
                        foreach (var name in names)
                        {
                            Increment(variables, name);
                        }
                        break;
                    // Parameters share the variable counts, so a parameter and a local variable
                    // with the same name count as two.
                    case SqlParameterDeclaration { Name: { HasValue: true, Value: var parameter } }:
                        Increment(variables, parameter);
                        break;
                    case SqlCommonTableExpression { QueryName: var queryName }
                        when CreateKey(queryName) is { } cteKey:
                        commonTableExpressions.Add(cteKey);
                        break;
                    case SqlCreateTable { TableName: var tableName }:
                        Increment(createdTables, tableName);
                        break;
                    // SELECT INTO targets count as created tables in the same way as CREATE TABLE,
                    // but only arguments whose expression is a name.
                    case SqlInto { Arguments: { } arguments }:
                        foreach (var argument in arguments)
                        {
                            if (argument is SqlArgument { Expr: ISqlName tableName })
                            {
                                Increment(createdTables, tableName);
                            }
                        }
                        break;
                }
            }
        }
    }
}
