/*
 * Traces the column names used inside a regular-expression pattern back to the expressions that
 * define them. It looks in two places: other items of the same SELECT list, and output columns of
 * subqueries in the FROM clause. PatternColumnReferences collects name references from an
 * expression. FollowSameSelectAliases chases unqualified names to a single sibling select item,
 * and TryBindDerivedColumn binds names to subquery outputs described by CollectDerivedSources.
 * Base tables are described from explicit column lists or the symbol resolver. Ambiguous names and
 * alias cycles set UnprovenBackslash on the shared PatternWalk instead of picking a definition.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.T12ToSnow;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.TasksTests
{
    public partial class TdRegexpFunctionReplacer :
        TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Any plain or qualified name reachable without following unproven values makes the
        /// pattern unprovable, because its value cannot be read here. Literal-only expressions
        /// leave the flag untouched.
        /// </summary>
        private static void MarkUnreadablePatternNames(SqlExpr expr, PatternWalk walk)
        {
            if (PatternColumnReferences(expr, walk, false).Count > 0)
            {
                walk.UnprovenBackslash = true;
            }
        }

        /// <summary>
        /// Records that expr has been entered for query and returns true only on the first entry.
        /// Repeated visits of the same node within one subquery can then be skipped. Sets are
        /// created lazily per query and compare nodes by identity, so two textually equal
        /// expressions count as different entries.
        /// </summary>
        private static bool TryEnterBoundExpression(
            Dictionary<SqlSubQuery, HashSet<SqlExpr>> seenExpressions,
            SqlSubQuery query,
            SqlExpr expr)
        {
            if (!seenExpressions.TryGetValue(query, out HashSet<SqlExpr> seen))
            {
                seen = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
                seenExpressions.Add(query, seen);
            }
            return seen.Add(expr);
        }

        /// <summary>
        /// Resolves each name reference in expr against the other items of the same SELECT list,
        /// then hands expr to FollowPartialSlices with no extra context. Traversal stops at name
        /// nodes and does not follow unproven values, so only names that directly feed the pattern
        /// are chased.
        /// </summary>
        private static void FollowSameSelectAliases(
            SqlSelect select,
            SqlSubQuery query,
            SqlExpr expr,
            PatternWalk walk,
            Stack<(SqlSubQuery, SqlExpr, bool)> pending,
            Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState)
        {
            foreach (PatternColumnReference reference in PatternColumnReferences(expr, walk, false))
            {
                FollowOneSameSelectAlias(select, query, expr, reference, walk, pending, aliasState);
            }
            FollowPartialSlices(select, query, expr, walk, pending, aliasState, null, false);
        }

        /// <summary>
        /// Handles one reference found inside a select item. Qualified names refer to FROM-clause
        /// sources, not sibling aliases, so they are ignored here. An unqualified name must match
        /// exactly one other select item.
        /// </summary>
        private static void FollowOneSameSelectAlias(
            SqlSelect select,
            SqlSubQuery query,
            SqlExpr expr,
            PatternColumnReference reference,
            PatternWalk walk,
            Stack<(SqlSubQuery, SqlExpr, bool)> pending,
            Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState)
        {
            if (!string.IsNullOrEmpty(reference.Qualifier))
            {
                return;
            }
            // No match is silent. Two or more matches mean the alias cannot be pinned down, so the
            // walk is marked unprovable.
            if (!TryDifferentSelectItem(select, expr, reference.Name, out SqlExpr aliasExpr, out bool ambiguous))
            {
                if (ambiguous)
                {
                    walk.UnprovenBackslash = true;
                }
                return;
            }
            // Active means this alias is still being expanded further up the chain. For example,
            // with `a AS b, b AS a`, following b reaches a, which leads back to b, so the result
            // is unprovable.
            SameSelectWalk state = SameSelectState(aliasState, query, aliasExpr);
            if (state == SameSelectWalk.Active)
            {
                walk.UnprovenBackslash = true;
                return;
            }
            // Finished items were already fully walked, so pushing them again would only repeat
            // work.
            if (state == SameSelectWalk.Finished)
            {
                return;
            }
            // The alias expression becomes a pattern operand, and a pending entry is queued so its
            // own references are followed later. The entry's false flag is interpreted by whatever
            // pops this stack.
            PushOperand(aliasExpr, query, walk, true);
            pending.Push((query, aliasExpr, false));
        }

        /// <summary>
        /// Finds the single select item, other than current, whose output name equals name. Returns
        /// false when there are zero or several matches, setting ambiguous only for several. When
        /// several match, aliasExpr still holds the last match, so callers must check the return
        /// value before using it.
        /// </summary>
        private static bool TryDifferentSelectItem(
            SqlSelect select,
            SqlExpr current,
            string name,
            out SqlExpr aliasExpr,
            out bool ambiguous)
        {
            aliasExpr = null;
            ambiguous = false;
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // A missing select body or empty column list gives no candidates and no ambiguity.
            Sequence<SqlExpr, SqlComma> columns = select.SelectBody?.Columns;
            if (columns == null || columns.Count == 0)
            {
                return false;
            }

            int matches = 0;
            foreach (SqlExpr column in columns)
            {
                // Excluding current by identity stops a column from resolving to itself. For
                // example, in `x AS y` a reference to y inside that same item is not treated as an
                // alias.
                if (column != null
                    && !ReferenceEquals(column, current)
                    && TryOutputColumn(column, out string outputName)
                    && NamesEqual(outputName, name))
                {
                    matches++;
                    aliasExpr = column;
                }
            }
            if (matches == 1)
            {
                return true;
            }
            ambiguous = matches > 1;
            return false;
        }

        /// <summary>
        /// Looks up the walk state of expr within query, defaulting to None when neither the query
        /// nor the expression has an entry yet.
        /// </summary>
        private static SameSelectWalk SameSelectState(
            Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState,
            SqlSubQuery query,
            SqlExpr expr)
        {
            if (aliasState.TryGetValue(query, out Dictionary<SqlExpr, SameSelectWalk> states)
                && states.TryGetValue(expr, out SameSelectWalk state))
            {
                return state;
            }
            return SameSelectWalk.None;
        }

        /// <summary>
        /// Overwrites the state of expr in query's map, creating that map on first use. Keys
        /// compare by identity, matching the lookups in SameSelectState.
        /// </summary>
        private static void SetSameSelectState(
            Dictionary<SqlSubQuery, Dictionary<SqlExpr, SameSelectWalk>> aliasState,
            SqlSubQuery query,
            SqlExpr expr,
            SameSelectWalk state)
        {
            if (!aliasState.TryGetValue(query, out Dictionary<SqlExpr, SameSelectWalk> states))
            {
                states = new Dictionary<SqlExpr, SameSelectWalk>(ReferenceEqualityComparer.Instance);
                aliasState.Add(query, states);
            }
            states[expr] = state;
        }

        /// <summary>
        /// Flattens the FROM clause iteratively, following both sides of each join and unwrapping
        /// parentheses, and describes every subquery-derived table. Any other leaf, such as a base
        /// table or a subquery-less derived factor, sets hasOpaqueItem. The flag is only ever set,
        /// never cleared, so callers must initialise it. The visited set guards against the same
        /// element being reached twice.
        /// </summary>
        private static void CollectDerivedSources(
            SqlFromClause from,
            List<DerivedColumnSource> sources,
            ref bool hasOpaqueItem)
        {
            if (from.Tables == null)
            {
                return;
            }
            Stack<SqlFromElement> pending = new Stack<SqlFromElement>();
            HashSet<SqlFromElement> visited = new HashSet<SqlFromElement>(ReferenceEqualityComparer.Instance);
            foreach (SqlFromElement table in from.Tables)
            {
                pending.Push(table);
            }
            while (pending.Count > 0)
            {
                SqlFromElement element = pending.Pop();
                if (element == null || !visited.Add(element))
                {
                    continue;
                }
                if (element is SqlJoinedTable joined)
                {
                    pending.Push(joined.TableReference);
                    // The right-hand side is optional, so a join without TableReference2
                    // contributes only its left side.
                    if (joined.Join != null && joined.Join.TableReference2.HasValue)
                    {
                        pending.Push(joined.Join.TableReference2.Value);
                    }
                }
                else if (element is SqlParenthesizedJoinedTable parenthesized)
                {
                    pending.Push(parenthesized.Element);
                }
                else if (element is SqlDerivedTableFactor derived
                    && derived.DerivedTable is SqlSubQuery subquery)
                {
                    sources.Add(DescribeDerivedSource(derived, subquery));
                }
                else
                {
                    hasOpaqueItem = true;
                }
            }
        }

        /// <summary>
        /// Walks the FROM tree the same way as CollectDerivedSources but keeps the complementary
        /// leaves. Subquery-derived tables are skipped, named tables are described from their
        /// metadata, and any other leaf is added as an empty, unreadable source. That keeps its
        /// presence visible to later binding instead of dropping it.
        /// </summary>
        private static void CollectBaseColumnSources(
            SqlFromClause from,
            List<BaseColumnSource> sources,
            IAnsiSymbolResolver resolver)
        {
            if (from.Tables == null)
            {
                return;
            }
            Stack<SqlFromElement> pending = new Stack<SqlFromElement>();
            HashSet<SqlFromElement> visited = new HashSet<SqlFromElement>(ReferenceEqualityComparer.Instance);
            foreach (SqlFromElement table in from.Tables)
            {
                pending.Push(table);
            }
            while (pending.Count > 0)
            {
                SqlFromElement element = pending.Pop();
                if (element == null || !visited.Add(element))
                {
                    continue;
                }
                if (element is SqlJoinedTable joined)
                {
                    pending.Push(joined.TableReference);
                    if (joined.Join != null && joined.Join.TableReference2.HasValue)
                    {
                        pending.Push(joined.Join.TableReference2.Value);
                    }
                }
                else if (element is SqlParenthesizedJoinedTable parenthesized)
                {
                    pending.Push(parenthesized.Element);
                }
                else if (!(element is SqlDerivedTableFactor derived
                    && derived.DerivedTable is SqlSubQuery))
                {
                    if (element is SqlTableOrQueryFactor factor)
                    {
                        sources.Add(DescribeBaseTable(factor, resolver));
                    }
                    else
                    {
                        sources.Add(new BaseColumnSource(new List<string>(), false));
                    }
                }
            }
        }

        /// <summary>
        /// An explicit column list on the table takes priority over catalog metadata. The list is
        /// trusted only when it is non-empty and every entry has a name, so `t(a, b)` is readable
        /// while `t()` or a list with an unnamed entry is not.
        /// </summary>
        private static BaseColumnSource DescribeBaseTable(
            SqlTableOrQueryFactor factor,
            IAnsiSymbolResolver resolver)
        {
            if (TryReadColumnListNames(factor, out List<string> listed))
            {
                foreach (string name in listed)
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        return new BaseColumnSource(listed, false);
                    }
                }
                if (listed.Count == 0)
                {
                    return new BaseColumnSource(listed, false);
                }
                return new BaseColumnSource(listed, true);
            }
            // Without a column list, the symbol resolver supplies the columns. A failed lookup
            // yields an empty, unreadable source.
            if (!TryReadTableSymbolColumns(factor, resolver, out List<string> symbolColumns))
            {
                return new BaseColumnSource(new List<string>(), false);
            }
            return new BaseColumnSource(symbolColumns, true);
        }

        /// <summary>
        /// Reads the column names of a catalog table. Succeeds only if at least one name is found;
        /// otherwise the out list is left empty.
        /// </summary>
        private static bool TryReadTableSymbolColumns(
            SqlTableOrQueryFactor factor,
            IAnsiSymbolResolver resolver,
            out List<string> columns)
        {
            columns = new List<string>();
            if (resolver == null || factor?.TableOrQuery == null)
            {
                return false;
            }
            // The fully qualified name is tried first. The simple name is a fallback used only
            // when it differs, so `db.s.t` can still resolve as `t` without looking up the same
            // key twice.
            string fullName = factor.TableOrQuery.GetName(NameFormat.FullName);
            ITableSymbol table = resolver.GetSymbol<ITableSymbol>(fullName);
            if (table == null)
            {
                string simpleName = factor.TableOrQuery.GetName(NameFormat.SimpleName);
                if (!NamesEqual(simpleName, fullName))
                {
                    table = resolver.GetSymbol<ITableSymbol>(simpleName);
                }
            }
            if (table == null)
            {
                return false;
            }
            // Column symbols are the primary source. Unnamed column symbols are skipped rather
            // than failing the table.
            if (table.Symbols != null)
            {
                foreach (ISymbol symbol in table.Symbols)
                {
                    if (symbol is IColumnSymbol column && !string.IsNullOrEmpty(column.Name))
                    {
                        columns.Add(column.Name);
                    }
                }
            }
            // The type's element names are a fallback used only when no column symbols were found.
            // Here a single empty name rejects the whole table, because positions would no longer
            // line up.
            if (columns.Count == 0 && table.TypeElementNameList != null)
            {
                foreach (string elementName in table.TypeElementNameList)
                {
                    if (string.IsNullOrEmpty(elementName))
                    {
                        columns.Clear();
                        return false;
                    }
                    columns.Add(elementName);
                }
            }
            return columns.Count > 0;
        }

        /// <summary>
        /// Describes a subquery in FROM as a list of output names paired with their defining
        /// expressions. Qualifier is the derived table's simple alias, or empty when it has none.
        /// The source is readable only if every select item has a usable name and any column list
        /// agrees with those names.
        /// </summary>
        private static DerivedColumnSource DescribeDerivedSource(
            SqlDerivedTableFactor derived,
            SqlSubQuery subquery)
        {
            string qualifier = derived.GetName()?.GetName(NameFormat.SimpleName) ?? string.Empty;
            List<DerivedOutputColumn> outputs = new List<DerivedOutputColumn>();
            // A subquery whose body is not a plain SELECT, such as a set operation, has no columns
            // here and is therefore unreadable.
            Sequence<SqlExpr, SqlComma> columns = (subquery.QueryExpression as SqlSelect)?.SelectBody?.Columns;
            if (columns == null || columns.Count == 0)
            {
                return new DerivedColumnSource(qualifier, subquery, outputs, false);
            }

            List<SqlExpr> expressions = new List<SqlExpr>();
            List<string> selectNames = new List<string>();
            foreach (SqlExpr column in columns)
            {
                // Any null item, star, or unnamed expression makes positions unknowable. For
                // example, `SELECT a, b + 1 FROM t` fails on the second item, and the whole source
                // becomes unreadable.
                if (column == null
                    || column is ISqlSelectAllColumns allColumns && allColumns.HasAsterisk
                    || !TryOutputColumn(column, out string name))
                {
                    return new DerivedColumnSource(qualifier, subquery, outputs, false);
                }
                expressions.Add(column);
                selectNames.Add(name);
            }

            List<string> outputNames = selectNames;
            // A derived column list such as `AS d(x, y)` renames outputs by position, so its names
            // replace the select names only after ColumnListAgrees accepts it.
            if (TryReadColumnListNames(derived, out List<string> listed))
            {
                if (!ColumnListAgrees(listed, selectNames))
                {
                    return new DerivedColumnSource(qualifier, subquery, outputs, false);
                }
                outputNames = listed;
            }
            // Pairing is positional. ColumnListAgrees has already guaranteed that outputNames has
            // the same count as expressions, so indexing is in range.
            for (int index = 0; index < expressions.Count; index++)
            {
                outputs.Add(new DerivedOutputColumn(outputNames[index], expressions[index]));
            }
            return new DerivedColumnSource(qualifier, subquery, outputs, true);
        }

        /// <summary>
        /// Returns false only when the factor has no column-list option. If the option is present
        /// but reads as null, it returns true with an empty list, which callers treat as an
        /// unusable list. Null names become empty strings so callers can reject them.
        /// </summary>
        private static bool TryReadColumnListNames(SqlTableFactor factor, out List<string> names)
        {
            names = new List<string>();
            if (factor == null || !factor.HasOptionType<SqlColumnNameList>())
            {
                return false;
            }
            SqlColumnNameList columnList = factor.GetOption<SqlColumnNameList>();
            if (columnList == null)
            {
                return true;
            }
            foreach (SqlName columnName in columnList.ColumnNames)
            {
                names.Add(columnName?.GetName(NameFormat.SimpleName) ?? string.Empty);
            }
            return true;
        }

        /// <summary>
        /// Accepts a column list only if it has one entry per select item, no entry is empty, and
        /// no entry equals a select name at a different position. For example, select `a, b` with
        /// list `(b, a)` is rejected because the swap would misbind names, while list `(x, b)` is
        /// accepted.
        /// </summary>
        private static bool ColumnListAgrees(List<string> outputNames, List<string> selectNames)
        {
            if (outputNames.Count != selectNames.Count)
            {
                return false;
            }
            for (int output = 0; output < outputNames.Count; output++)
            {
                if (string.IsNullOrEmpty(outputNames[output]))
                {
                    return false;
                }
                for (int select = 0; select < selectNames.Count; select++)
                {
                    if (output != select && NamesEqual(outputNames[output], selectNames[select]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gives the name a select item is visible under: its alias, or the simple name of a bare
        /// or qualified column reference. Any other expression, or a star, has no usable output
        /// name.
        /// </summary>
        private static bool TryOutputColumn(SqlExpr column, out string name)
        {
            if (column is SqlExprAlias alias)
            {
                name = alias.GetAliasName();
                return !string.IsNullOrEmpty(name);
            }
            if (column is SqlSingleNameExpr single && !single.HasAsterisk)
            {
                name = single.GetName(NameFormat.SimpleName);
                return !string.IsNullOrEmpty(name);
            }
            if (column is SqlQualifiedNameExpr qualified)
            {
                name = qualified.GetName(NameFormat.SimpleName);
                return !string.IsNullOrEmpty(name);
            }
            name = string.Empty;
            return false;
        }

        /// <summary>
        /// Binds a pattern name reference to exactly one derived-table output column. Missing tells
        /// the caller whether the failure leaves the name's origin uncertain. It is false only for
        /// an unqualified name that matched nothing while every source was readable and no opaque
        /// item was present.
        /// </summary>
        private static bool TryBindDerivedColumn(
            PatternColumnReference reference,
            List<DerivedColumnSource> sources,
            bool hasOpaqueItem,
            out SqlSubQuery boundQuery,
            out SqlExpr boundExpr,
            out bool missing)
        {
            boundQuery = null;
            boundExpr = null;
            missing = false;
            if (string.IsNullOrEmpty(reference.Name))
            {
                return false;
            }
            // A qualified reference must name exactly one derived source, which must be readable.
            // Any other outcome, including a qualifier that matches no derived source, reports
            // missing.
            if (!string.IsNullOrEmpty(reference.Qualifier))
            {
                DerivedColumnSource qualified = null;
                int qualifierMatches = 0;
                foreach (DerivedColumnSource source in sources)
                {
                    if (NamesEqual(source.Qualifier, reference.Qualifier))
                    {
                        qualifierMatches++;
                        qualified = source;
                    }
                }
                if (qualifierMatches == 0)
                {
                    missing = true;
                    return false;
                }
                if (qualifierMatches > 1 || qualified == null || !qualified.Readable)
                {
                    missing = true;
                    return false;
                }
                return TryFindOutputColumn(qualified, reference.Name, out boundQuery, out boundExpr, out missing);
            }

            // An unqualified name could also come from an unreadable subquery or an opaque FROM
            // item. So a single match binds only when neither exists. For example, one match plus
            // a base table in FROM still fails, with missing set.
            int matches = 0;
            bool hasUnreadable = false;
            foreach (DerivedColumnSource source in sources)
            {
                if (!source.Readable)
                {
                    hasUnreadable = true;
                    continue;
                }
                foreach (DerivedOutputColumn column in source.Columns)
                {
                    if (NamesEqual(column.Name, reference.Name))
                    {
                        matches++;
                        boundQuery = source.Query;
                        boundExpr = column.Expression;
                    }
                }
            }
            if (matches == 1 && !hasUnreadable && !hasOpaqueItem)
            {
                return true;
            }
            boundQuery = null;
            boundExpr = null;
            if (hasUnreadable || matches > 1 || hasOpaqueItem)
            {
                missing = true;
            }
            return false;
        }

        /// <summary>
        /// Searches one source's outputs by name. Exactly one hit binds; zero or several hits set
        /// missing, since a qualified name that cannot be matched cannot be proven.
        /// </summary>
        private static bool TryFindOutputColumn(
            DerivedColumnSource source,
            string name,
            out SqlSubQuery boundQuery,
            out SqlExpr boundExpr,
            out bool missing)
        {
            boundQuery = null;
            boundExpr = null;
            missing = false;
            int matches = 0;
            foreach (DerivedOutputColumn column in source.Columns)
            {
                if (NamesEqual(column.Name, name))
                {
                    matches++;
                    boundQuery = source.Query;
                    boundExpr = column.Expression;
                }
            }
            if (matches == 1)
            {
                return true;
            }
            boundQuery = null;
            boundExpr = null;
            missing = true;
            return false;
        }

        /// <summary>
        /// Compares SQL identifiers through the symbol key factory, so equality follows that
        /// factory's identifier rules rather than plain string comparison. Two empty or null names
        /// are equal without consulting the factory. A null key from either side makes the names
        /// unequal.
        /// </summary>
        private static bool NamesEqual(string left, string right)
        {
            if (string.IsNullOrEmpty(left) && string.IsNullOrEmpty(right))
            {
                return true;
            }
            ISymbolKey leftKey = SqlSymbolKeyFactory.Instance.CreateKey(left);
            ISymbolKey rightKey = SqlSymbolKeyFactory.Instance.CreateKey(right);
            if (leftKey == null || rightKey == null)
            {
                return false;
            }
            return Equals(leftKey, rightKey);
        }

        /// <summary>
        /// Collects every column-name reference reachable from root, using an explicit stack and an
        /// identity-based visited set so deep or shared trees are each visited once. Name nodes are
        /// recorded and not descended into. Other nodes expand only through PushReferenceChildren,
        /// so nodes it does not recognise contribute nothing. With followUnprovenValue true, scalar
        /// subquery projections and unproven substring sources are also followed.
        /// </summary>
        private static List<PatternColumnReference> PatternColumnReferences(
            SqlExpr root,
            PatternWalk walk,
            bool followUnprovenValue = false)
        {
            List<PatternColumnReference> references = new List<PatternColumnReference>();
            Stack<SqlExpr> pending = new Stack<SqlExpr>();
            HashSet<SqlExpr> visited = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
            pending.Push(root);
            while (pending.Count > 0)
            {
                SqlExpr current = pending.Pop();
                if (current == null || !visited.Add(current))
                {
                    continue;
                }
                if (TryPatternColumnReference(current, out PatternColumnReference reference))
                {
                    references.Add(reference);
                }
                else
                {
                    PushReferenceChildren(current, pending, walk, followUnprovenValue);
                }
            }
            return references;
        }

        /// <summary>
        /// Qualified names give their left part as qualifier; bare names give an empty qualifier.
        /// Star selections and unnamed nodes are not references, even though the qualified case
        /// still fills the out value.
        /// </summary>
        private static bool TryPatternColumnReference(SqlExpr expr, out PatternColumnReference reference)
        {
            if (expr is SqlQualifiedNameExpr qualified)
            {
                string qualifier = qualified.Left?.GetName(NameFormat.SimpleName) ?? string.Empty;
                string name = qualified.GetName(NameFormat.SimpleName);
                reference = new PatternColumnReference(qualifier, name);
                return !string.IsNullOrEmpty(name);
            }
            if (expr is SqlSingleNameExpr single && !single.HasAsterisk)
            {
                reference = new PatternColumnReference(string.Empty, single.GetName(NameFormat.SimpleName));
                return !string.IsNullOrEmpty(reference.Name);
            }
            reference = default;
            return false;
        }

        /// <summary>
        /// Decides which children of node may carry pattern text, passing each to PushReference
        /// along with node. The checks are ordered, and the first one that applies ends the method.
        /// </summary>
        private static void PushReferenceChildren(
            SqlExpr node,
            Stack<SqlExpr> pending,
            PatternWalk walk,
            bool followUnprovenValue)
        {
            // Subqueries are opaque unless unproven values are followed and the subquery reduces
            // to a single scalar projection. Only that projection is then walked.
            if (node is SqlSubQuery subQuery)
            {
                if (followUnprovenValue && TryScalarSelectProjection(subQuery, out SqlExpr projection))
                {
                    PushReference(projection, node, pending);
                }
                return;
            }
            if (TryPushSimplePatternChild(node, child => PushReference(child, node, pending)))
            {
                return;
            }
            // A substring whose source is not proven is skipped unless the caller asked to follow
            // unproven values. Its other operands are never walked here.
            if (TryPatternSubstring(node, out SqlExpr source, out bool proven, out SqlExpr _, out SqlExpr _))
            {
                if (proven || followUnprovenValue)
                {
                    PushReference(source, node, pending);
                }
                return;
            }
            // Ordinary function calls pass through all their arguments. Owned regexp calls are
            // handled separately and not descended into, so a nested regexp call's operands do not
            // leak in as pattern names.
            if (node is SqlFunctionExpr function && !IsOwnedRegexpFunction(function))
            {
                PushReferenceArguments(function, pending);
                return;
            }
            // Trim characters are followed only when the walk asks for them. Both the ANSI trim
            // specification and the Snowflake trim character are checked, and the trimmed source
            // is always pushed.
            if (node is SqlTrimFunction trim && trim.Operands != null)
            {
                if (walk.IncludeTrimCharacter && trim.Operands.Specification.HasValue)
                {
                    SqlTrimOperandsSpec specification = trim.Operands.Specification.Value;
                    if (specification != null
                        && specification.Character.HasValue
                        && specification.Character.Value != null)
                    {
                        PushReference(specification.Character.Value, node, pending);
                    }
                }
                if (walk.IncludeTrimCharacter
                    && trim is SfTrim snowflakeTrim
                    && snowflakeTrim.Character.HasValue)
                {
                    PushReference(snowflakeTrim.Character.Value, node, pending);
                }
                PushReference(trim.Operands.Source, node, pending);
            }
        }

        /// <summary>
        /// Every argument expression of the call is handed to PushReference with the call as its
        /// parent.
        /// </summary>
        private static void PushReferenceArguments(SqlFunctionExpr function, Stack<SqlExpr> pending)
        {
            VisitCallArgumentExpressions(function, expr => PushReference(expr, function, pending));
        }
    }
}
