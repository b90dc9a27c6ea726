using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdWeekFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        private static readonly TdMappings Mappings = new();

        private const int DaysPerWeek = 7;
        private const int CalendarWeekFirstYear = 1902;
        private const int OwnYearReferenceFirstYear = 1900;
        private const string YearDatePart = "YEAR";
        private const string DayDatePart = "DAY";

        // Timestamp literals carrying a trailing time-zone offset (for example '2019-01-01 +5:30').
        private static readonly Regex TimeZoneOffsetPattern = new(@"[-+]\d{1,2}(:\d{2})?$", RegexOptions.Compiled);

        public override PriorityLevel SCPriority => PriorityLevel.Higher;

        protected override object SelectionKey => "WEEK";

        // A single-argument WEEK call whose operand passes HasWeekOperand.
        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return base.IsApplicable(node, context)
                && node.ArgumentList.Arguments.Count == 1
                && node.ArgumentList.Arguments.First is SqlArgument
                && HasWeekOperand(node, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The migration status goes on the node from before this rewrite, because that is the
            // node the replacer context reports as original.
            if (ctx.OriginalNode is SqlFunctionExpr original)
                original.SetMigrationStatus(ctx.ItemInstance, Miberia.Snow.Assessment.FunctionMigrationStatus.Transformation);

            var operand = FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments.First);
            // Dates before 1902 take BuildEarlyWeek and later dates take BuildCalendarWeek, so the
            // cutoff must stay in step with CalendarWeekFirstYear.
            return Function(
                "IFF",
                Sql.Lt(Year(operand), Sql.LiteralExpr(CalendarWeekFirstYear)),
                BuildEarlyWeek(operand),
                BuildCalendarWeek(operand));
        }

        private static SqlExpr BuildCalendarWeek(SqlExpr operand)
        {
            var yearStart = Function("DATE_TRUNC", Sql.LiteralExpr(YearDatePart), operand);
            // ISO day numbers run from Monday = 1 to Sunday = 7, so MOD 7 turns Sunday into 0 and
            // gives the number of days of the first week that fall before January 1.
            var weekDayLocated = Function(
                "MOD",
                Function("DAYOFWEEKISO", yearStart),
                Sql.LiteralExpr(DaysPerWeek));
            var yearOfWeek = Parenthesize(
                Sql.Plus(Sql.Minus(Function("DAYOFYEAR", operand), Sql.LiteralExpr(1)), weekDayLocated));
            // Weeks start on Sunday and week 1 is the one holding January 1. For example, if
            // January 1 is a Wednesday (MOD gives 3), January 1 gives FLOOR((0 + 3) / 7) + 1 = 1,
            // and Sunday January 5 gives FLOOR((4 + 3) / 7) + 1 = 2.
            var yearWeeks = Function("FLOOR", Sql.Div(yearOfWeek, Sql.LiteralExpr(DaysPerWeek)));
            return Sql.Plus(yearWeeks, Sql.LiteralExpr(1));
        }

        private static SqlExpr BuildEarlyWeek(SqlExpr operand)
        {
            // This builds a new tree on each call, so its two uses get separate nodes. Years
            // before 1900 count from January 1 of the following year, and later years count from
            // their own January 1.
            SqlExpr ReferenceYearStart() => Function(
                "DATE_FROM_PARTS",
                Sql.Plus(
                    Year(operand),
                    Function(
                        "IFF",
                        Sql.Lt(Year(operand), Sql.LiteralExpr(OwnYearReferenceFirstYear)),
                        Sql.LiteralExpr(1),
                        Sql.LiteralExpr(0)
                    )
                ),
                Sql.LiteralExpr(1),
                Sql.LiteralExpr(1)
            );

            // For years before 1900, January 1 of the next year is the reference, so the day count
            // is negative.
            var days = Function("DATEDIFF", Sql.LiteralExpr(DayDatePart), ReferenceYearStart(), operand);
            var yearOfWeek = Parenthesize(Sql.Minus(Sql.Plus(days, Function("DAYOFWEEKISO", ReferenceYearStart())), Sql.LiteralExpr(DaysPerWeek)));
            // TRUNC rounds toward zero, unlike the FLOOR in BuildCalendarWeek, so small negative
            // quotients still fall into week 1. For example, if the reference January 1 is a
            // Tuesday (ISO 2), that day gives TRUNC((0 + 2 - 7) / 7) + 1 = TRUNC(-0.71) + 1 = 1,
            // and a date 12 days later gives TRUNC((12 + 2 - 7) / 7) + 1 = 2.
            var yearWeeks = Function("TRUNC", Sql.Div(yearOfWeek, Sql.LiteralExpr(DaysPerWeek)));
            return Sql.Plus(yearWeeks, Sql.LiteralExpr(1));
        }

        private static SqlFunctionExpr Year(SqlExpr operand)
            => Function(YearDatePart, operand);

        // The operand's names must read only sound sources, and the operand must be a date operand, a
        // timestamp literal without a time-zone offset, or a name whose type stays unresolved.
        private static bool HasWeekOperand(SqlFunctionExpr transformed, T12ToSnowReplacerContext ctx)
        {
            // The operand and the source decorations are read from the node before this rewrite
            // when there is one, because this check needs them.
            var operandNode = transformed;
            if (ctx.OriginalNode is SqlFunctionExpr original)
                operandNode = original;

            var operand = TdWeekOperandProfile.GetOperand(operandNode);
            if (operand is null
                || TdDecorations.GetWeekOperandProfile(operandNode, ctx.ItemInstance) is not { } names
                || TdDecorations.GetWeekSourceProfile(operandNode, ctx.ItemInstance) is not { } profile)
                return false;

            // WeekStatement caches its query scopes, so it is built once and shared by every check
            // below.
            var statement = new WeekStatement(profile, ctx);
            if (statement.ReadsColumnListRename(names.Names)
                || statement.ReadsForLoopRow(names.WholeNames)
                || !ReadsOnlyTableSources(names, statement, ctx))
                return false;

            // Date operands are accepted only after the source checks above have passed, never
            // before them.
            if (TdDateOperandChecker.IsDateOperand(operand, ctx))
                return true;

            // A literal ending in an offset such as '+5:30' is rejected. Any other timestamp
            // literal is accepted.
            if (operand is SqlTimestampLiteral timestamp)
                return !TimeZoneOffsetPattern.IsMatch(timestamp.Literal.Text.RemoveQuotes());

            // A predefined name is rejected here even though it has its own single-access mapping.
            if (operand is not SqlExprName name
                || Mappings.PredefinedSingleAccess.ContainsKey(name.GetName(NameFormat.Dot))
                || !IsDeclaredOrUnresolvedName(name, statement, ctx))
                return false;

            // A name is accepted when its type is not resolved, or resolves only to unknown or any.
            return ctx.TypeSolver.GetType(operand, key => ctx.SymbolResolver.GetSymbol(key), null, true)
                is not { Value: not (SqlType.UnknownType or SqlType.AnyType) };
        }

        // A name that resolves, through its column aliases, to a parameter, a local variable or a
        // non-lazy table column; a name with no declaration must read only table sources.
        private static bool IsDeclaredOrUnresolvedName(
            SqlExprName name, WeekStatement statement, T12ToSnowReplacerContext ctx)
        {
            var symbol = FindSymbol(name.GetName(NameFormat.Dot), ctx);
            // An alias counts only if its whole rename chain passes. After that, the column it
            // refers to is judged in place of the alias.
            if (symbol is ILazyColumnNameSymbol namedAlias)
            {
                if (!RenamesOnlyNames(namedAlias, statement))
                    return false;
                symbol = namedAlias.GetReferencedColumn();
            }

            // An undeclared name is accepted only if every source it could come from is a table.
            if (symbol is null)
                return statement.ReadsOnlyTables(name.Names.ToList());

            if (symbol is IParameterSymbol or ILocalVariableSymbol)
                return true;

            // A lazy column is rejected even when its parent is a table.
            return symbol is IColumnSymbol { Parent: ITableSymbol } column and not ILazyColumn;
        }

        // Every name the operand reads, other than function names and predefined names, must be a
        // parameter, a local variable or a name that reads only table sources.
        private static bool ReadsOnlyTableSources(
            TdWeekOperandProfile operandNames, WeekStatement statement, T12ToSnowReplacerContext ctx)
        {
            foreach (var name in operandNames.WholeNames)
            {
                if (name.IsFunctionName
                    || Mappings.PredefinedSingleAccess.ContainsKey(name.FullName))
                    continue;

                var exprSymbol = FindSymbol(name.FullName, ctx);
                if (exprSymbol is IParameterSymbol or ILocalVariableSymbol)
                    continue;

                if (!statement.ReadsOnlyTables(name.Parts))
                    return false;
            }

            return true;
        }

        // Follows the column alias chain. A cycle or a predefined name fails; a chain that reaches a
        // symbol other than an alias succeeds; a chain that ends at an alias requires that alias to
        // belong to one of the statement's query scopes.
        private static bool RenamesOnlyNames(ILazyColumnNameSymbol alias, WeekStatement statement)
        {
            // The chain is compared by reference, so two distinct aliases with equal names still
            // count as separate links, and a repeat means a real cycle.
            var chain = new HashSet<ILazyColumnNameSymbol>(ReferenceEqualityComparer.Instance);
            ISymbol? renamedSymbol = alias;
            ILazyColumnNameSymbol current;
            do
            {
                if (renamedSymbol is not ILazyColumnNameSymbol next)
                    return true;

                current = next;
                if (!chain.Add(current) || Mappings.PredefinedSingleAccess.ContainsKey(current.ColumnReference))
                    return false;

                // The lookup happens in the alias's own parent scope. A null scope yields null and
                // ends the chain at this alias.
                renamedSymbol = FindSymbol(current.Parent, current.ColumnReference);
            }
            while (renamedSymbol is not null && !ReferenceEquals(renamedSymbol, current));

            // A chain whose last alias has no parent, or whose parent lies outside the statement's
            // query scopes, is rejected.
            return current.Parent is not null
                && statement.QueryScopes.Contains(current.Parent);
        }

        private static bool IsTableOrUndeclared(string tableName, T12ToSnowReplacerContext ctx)
        {
            var symbol = FindSymbol(tableName, ctx);
            return symbol is null || symbol is ITableSymbol;
        }

        private static ISymbol? FindSymbol(string name, T12ToSnowReplacerContext ctx)
            => ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name));

        private static ISymbol? FindSymbol(IScope? scope, string name)
            => scope?.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name));

        // Whether any alias along the column alias chain may read a column-list rename.
        private static bool ChainReadsColumnListRename(
            ILazyColumnNameSymbol? first, TdWeekSourceProfile profile)
        {
            var chain = new HashSet<ILazyColumnNameSymbol>(ReferenceEqualityComparer.Instance);
            // A failed Add stops the walk on a cycle. The walk also ends when a declaration is not
            // an alias.
            for (var alias = first; alias is not null && chain.Add(alias); )
            {
                var declared = FindSymbol(alias.Parent, alias.ColumnReference);
                // The alias is shadowed when its parent scope resolves its reference to some other
                // symbol.
                var shadows = declared is not null && !ReferenceEquals(declared, alias);
                if (profile.MayReadColumnListRename(
                        CommonUtils.SplitQualifiedName(alias.ColumnReference), shadows))
                    return true;

                alias = declared as ILazyColumnNameSymbol;
            }

            return false;
        }

        private static SqlParenthesizedExpr Parenthesize(SqlExpr expr)
            => Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expr));

        private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
            => Sql.FunctionExpr(Sql.SingleNameExpr(name),
                Sql.ArgumentList(new Sequence<SqlArgumentBase, SqlComma>(arguments.Select((argument) => (SqlArgumentBase)Sql.Argument(argument)).ToList())));

        // The read profile and the inputs to resolve it, gathered once per WEEK call.
        private sealed class WeekStatement(
            TdWeekSourceProfile profile, T12ToSnowReplacerContext ctx)
        {
            // The scope of each query the statement reads within, resolved once.
            private HashSet<IScope>? queryScopes;

            /// <summary>
            /// Collecting the scopes walks every nested query, so it runs at most once and only
            /// when an alias chain needs it.
            /// </summary>
            public HashSet<IScope> QueryScopes => queryScopes ??= CollectQueryScopes();

            // An unqualified name requires every merge source and factor to read only tables; a
            // qualified name is decided by its qualifier.
            public bool ReadsOnlyTables(List<string> parts)
            {
                // Any merge source that was not walked fails every name, whether the name is
                // qualified or not.
                if (profile.ReadsUnwalkedMergeSource)
                    return false;

                if (parts.Count > 1)
                    return QualifiedNameReadsOnlyTables(parts);

                // An unqualified name could come from any source, so every source must read only
                // tables. When the profile has no sources, the name passes.
                return profile.MergeSources.TrueForAll(ReadsOnlyTables)
                    && profile.Factors.TrueForAll(ReadsOnlyTables);
            }

            // A qualifier naming factors or a merge source defers to those sources; any other qualifier
            // must be a table or undeclared.
            private bool QualifiedNameReadsOnlyTables(List<string> parts)
            {
                // The qualifier is the part just before the column. For a.b.c it is b, and the
                // table checked below is "a.b".
                var qualifier = parts[^2].StripIdentifierDelimiters();

                // Factors are matched before merge sources. When several factors share the
                // qualifier, all of them must read only tables.
                var matching = profile.Factors.FindAll(source => source.IsNamed(qualifier));
                if (matching.Count > 0)
                    return matching.TrueForAll(ReadsOnlyTables);

                var merged = profile.MergeSources.Find(merge => merge.IsNamed(qualifier));
                if (merged is not null)
                    return ReadsOnlyTables(merged);

                return IsTableOrUndeclared(
                    string.Join(".", parts.GetRange(0, parts.Count - 1)), ctx);
            }

            // A two-part name whose qualifier is a loop name reads a for-loop row.
            public bool ReadsForLoopRow(IEnumerable<TdWeekOperandProfile.OperandName> names)
            {
                // With no loop names, no name can read a loop row, so the loop below is skipped.
                if (profile.LoopNames.Count == 0)
                    return false;

                foreach (var name in names)
                    if (name.Parts.Count == 2 && profile.LoopNames.Contains(name.Parts[0].StripIdentifierDelimiters()))
                        return true;

                return false;
            }

            // A name reads a column-list rename when the profile says it may, or when the alias chain
            // behind its declaration does.
            public bool ReadsColumnListRename(List<TdWeekOperandProfile.OperandName> names)
            {
                // The profile already rules out any column-list rename, so symbol lookups are
                // skipped.
                if (profile.HasNoColumnListRename)
                    return false;

                foreach (var name in names)
                {
                    var declared = FindSymbol(name.FullName, ctx);
                    // A name passes when the profile rules it out and either it has no alias
                    // declaration or no alias along its chain may read a rename.
                    if (!profile.MayReadColumnListRename(name.Parts, declared is not null)
                        && (declared as ILazyColumnNameSymbol is not { } lazy
                            || !ChainReadsColumnListRename(lazy, profile)))
                        continue;

                    return true;
                }

                return false;
            }

            // A source counts only when it was walked and every table it names is a table or undeclared.
            private bool ReadsOnlyTables(TdWeekSourceProfile.TableSource source)
                => source.IsWalked && source.TableNames.TrueForAll(
                    tableName => IsTableOrUndeclared(tableName, ctx));

            // The query scopes on the scope stack and every query symbol nested in them.
            private HashSet<IScope> CollectQueryScopes()
            {
                var scopes = new HashSet<IScope>(ReferenceEqualityComparer.Instance);
                var pending = new Stack<IScope>();
                // Only query scopes on the scope stack start the walk. Other scopes are left out
                // unless a query scope names them.
                foreach (var (scope, _) in ctx.SymbolResolver.ScopeStack)
                    if (scope is IQuerySymbol)
                        pending.Push(scope);
                while (pending.Count > 0)
                {
                    var scope = pending.Pop();
                    // Query scopes can be reached from more than one parent, so each is expanded
                    // only once.
                    if (!scopes.Add(scope))
                        continue;
                    foreach (var symbol in scope.NamedSymbols())
                        if (symbol is IQuerySymbol query)
                            pending.Push(query);
                }

                return scopes;
            }
        }
    }
}
