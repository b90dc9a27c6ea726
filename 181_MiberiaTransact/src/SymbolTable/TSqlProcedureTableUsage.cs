/*
 * Collects a parsed T-SQL routine body's table lifecycle: the local temporary tables it creates,
 * the ones created only inside an IF arm that proves them absent, the table and user-defined-type
 * variables it declares, the temporary names it mentions, and the modules it executes. Collect
 * walks every descendant once and hands creations and IF statements to helpers.
 * ReadGuardedCreations turns each arm's conditions into facts, and ReadAbsentNames reduces those
 * facts to table names through ReadObjectIdTableName. Every stored name passes through
 * ReadSessionTableName, so it is stored without delimiters or sigil, and each list is deduplicated
 * and sorted case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

/// <summary>
/// The table lifecycle of one collected T-SQL execution unit.
/// </summary>
public sealed class TSqlProcedureTableUsage
{
    private const char TemporarySigil = '#';
    private const char VariableSigil = '@';
    private const string ObjectIdFunctionName = "OBJECT_ID";
    /// <summary>
    /// When OBJECT_ID has a second argument, that argument must be this type code, compared
    /// case-insensitively, for the check to count as a table-absence guard.
    /// </summary>
    private const string UserTableTypeCode = "U";

    public TSqlProcedureTableUsage(
        ImmutableList<string> createdTemporaryTables,
        ImmutableList<string> guardedTemporaryTables,
        ImmutableList<string> tableVariables,
        ImmutableList<string> referencedTemporaryTables,
        ImmutableList<string> calleeNames,
        bool hasUnresolvedExecute,
        ImmutableList<(string VariableName, string Type)>? userDefinedTypeVariables = null)
    {
        CreatedTemporaryTables = createdTemporaryTables;
        GuardedTemporaryTables = guardedTemporaryTables;
        TableVariables = tableVariables;
        ReferencedTemporaryTables = referencedTemporaryTables;
        CalleeNames = calleeNames;
        HasUnresolvedExecute = hasUnresolvedExecute;
        // A null list becomes empty, so Empty and other callers can omit the argument and readers
        // never see null.
        UserDefinedTypeVariables =
            userDefinedTypeVariables ?? ImmutableList<(string, string)>.Empty;
    }

    public ImmutableList<string> CreatedTemporaryTables { get; }
    public ImmutableList<string> GuardedTemporaryTables { get; }
    public ImmutableList<string> TableVariables { get; }
    public ImmutableList<string> ReferencedTemporaryTables { get; }
    public ImmutableList<string> CalleeNames { get; }
    public bool HasUnresolvedExecute { get; }
    public ImmutableList<(string VariableName, string Type)> UserDefinedTypeVariables { get; }

    /// <summary>
    /// Empty when routineBody is null.
    /// </summary>
    public static TSqlProcedureTableUsage Collect(
        ICompound? routineBody,
        IEnumerable<string>? literalDynamicCalleeNames)
    {
        if (routineBody is null)
        {
            return Empty;
        }

        // Each creation is kept with its node so a guarded creation can be matched to this exact
        // statement, not merely to a table of the same name.
        var created = new List<(IAst Creation, string Name)>();
        var guarded = new HashSet<(IAst Creation, string Name)>();
        var tableVariables = NewNameSet();
        var userDefinedTypeVariables =
            new List<(string VariableName, string Type)>();
        var referenced = NewNameSet();
        // Despite its name, this set gathers the module names of static EXECUTE calls; it becomes
        // CalleeNames.
        var unknownVariables = NewNameSet();
        // The body itself and then each descendant are checked for statement lists the parser left
        // unread; any hit marks the whole unit unresolved.
        bool unresolved = TSqlUnreadStatementListDetector
            .HoldsUnreadList(routineBody);

        foreach (var descendant in routineBody.Descendants())
        {
            bool unknownContext = TSqlUnreadStatementListDetector
                .HoldsUnreadList(descendant);
            unresolved |= unknownContext;
            switch (descendant)
            {
                case SqlCreateTable:
                case SqlInto:
                    created.AddRange(ReadCreations(descendant));
                    break;
                // Guards are skipped where the IF holds unread statements, because a creation
                // hidden there could not be matched; its creations still count as unguarded.
                case SqlBaseIf guard when !unknownContext:
                    guarded.UnionWith(ReadGuardedCreations(guard));
                    break;
                // Table-typed declarations record each variable name without its '@', e.g. '@rows'
                // becomes 'rows'.
                case TSqlLocalVariableDeclare
                {
                    DataType: { HasValue: true, Value:
                                SqlDataTypeAttribute { DataType: SqlTableType } }
                }:
                    foreach (var variable in
                             ((SqlLocalVariableDeclare)descendant).VariablesNames.Names)
                    {
                        AddSigilName(
                            tableVariables,
                            variable.GetName(NameFormat.SimpleQualified),
                            VariableSigil);
                    }
                    break;
                // User-defined-type declarations keep the variable name without '@' and the type's
                // simple name; names that fail the sigil check are dropped.
                case TSqlLocalVariableDeclare
                {
                    DataType: { HasValue: true, Value:
                                SqlDataTypeAttribute { DataType: SqlUserDefinedType { TypeName: { } typeName } } }
                }:
                    foreach (var variable
                             in ((SqlLocalVariableDeclare)descendant).VariablesNames.Names)
                    {
                        var variableName =
                            ReadSessionTableName(variable.GetName(NameFormat.SimpleQualified), VariableSigil);
                        if (variableName is not null)
                        {
                            userDefinedTypeVariables.Add(
                                (variableName, typeName.GetName(NameFormat.SimpleQualified)));
                        }
                    }
                    break;
                // Case order matters: the '@name' module case must come before the general
                // TSqlExecuteBody case, or a variable module would be recorded as a callee instead
                // of marking the unit unresolved.
                case SqlExecute { ExecuteBody: TSqlExecuteSpExecSqlBody }:
                    unresolved = true;
                    break;
                case SqlExecute { ExecuteBody: TSqlExecuteBody { ModuleName: { Name: TSqlAtName } } }:
                    unresolved = true;
                    break;
                case SqlExecute { ExecuteBody: TSqlExecuteBody execute }:
                    unknownVariables.Add(
                        execute.ModuleName!.Name.GetName(NameFormat.SimpleQualified));
                    break;
                case SqlExecute { ExecuteBody: TSqlExecuteStringBody }:
                    unresolved = true;
                    break;
                // Any simple or single-part name whose last part starts with a single '#' is
                // counted as a temporary reference, including the names inside creations.
                case ISqlName name when name is SqlSimpleName or ISqlSingleNameExpr:
                    AddLocalTemporary(referenced, name);
                    break;
            }
        }

        // A name is guarded only if every creation of it was matched inside an absence-proving
        // arm; guardedNames collects the names with at least one unguarded creation and is then
        // subtracted.
        var createdNames = NewNameSet();
        var guardedNames = NewNameSet();
        foreach (var creation in created)
        {
            createdNames.Add(creation.Name);
            if (!guarded.Contains(creation))
            {
                guardedNames.Add(creation.Name);
            }
        }
        // Caller-supplied literal names of dynamic calls join the static callees; null adds
        // nothing.
        unknownVariables.UnionWith(literalDynamicCalleeNames ?? Enumerable.Empty<string>());
        // Distinct on the type-variable tuples compares strings exactly, so '@X' and '@x' both
        // survive, and only the ordering ignores case.
        return new TSqlProcedureTableUsage(
            ToSortedList(createdNames),
            ToSortedList(createdNames.Except(guardedNames, StringComparer.OrdinalIgnoreCase)),
            ToSortedList(tableVariables),
            ToSortedList(referenced),
            ToSortedList(unknownVariables),
            unresolved,
            userDefinedTypeVariables.Distinct()
                .OrderBy(variable => variable.VariableName, StringComparer.OrdinalIgnoreCase)
                .ThenBy(variable => variable.Type, StringComparer.OrdinalIgnoreCase)
                .ToImmutableList());
    }

    public static TSqlProcedureTableUsage Empty { get; } =
        new(ImmutableList<string>.Empty, ImmutableList<string>.Empty,
            ImmutableList<string>.Empty, ImmutableList<string>.Empty,
            ImmutableList<string>.Empty, false);

    /// <summary>
    /// Returns the name without sigil, or null. Example: '[#orders]' is undelimited to '#orders'
    /// and gives 'orders'; '#' alone and '##g' give null.
    /// </summary>
    public static string? ReadSessionTableName(string objectPart, char sigil)
    {
        var unquoted = Undelimit(objectPart);
        if (unquoted.Length < 2 || unquoted[0] != sigil || unquoted[1] == sigil)
        {
            return null;
        }
        return unquoted[1..];
    }

    private static void AddLocalTemporary(ISet<string> names, ISqlName name)
    {
        AddSigilName(names, name.Names.LastOrDefault(), TemporarySigil);
    }

    /// <summary>
    /// Reads an unconditional temporary creation. SELECT ... INTO itself
    /// creates the target table; unrelated INSERT names are not creations.
    /// </summary>
    private static IEnumerable<(IAst Creation, string Name)> ReadCreations(IAst node)
    {
        // A case-insensitive set, so a SELECT INTO listing '#t' and '#T' yields one creation.
        var names = NewNameSet();
        switch (node)
        {
            case SqlCreateTable create:
                AddLocalTemporary(names, create.TableName);
                break;
            case SqlInto into:
                foreach (var argument in into.Arguments.OfType<SqlArgument>())
                {
                    if (argument.Expr is ISqlName name)
                    {
                        AddLocalTemporary(names, name);
                    }
                }
                break;
        }
        return names.Select(name => ((IAst)node, name));
    }

    /// <summary>
    /// Reads the creations of each IF arm whose condition proves the table
    /// absent: prior branches are false and this arm's condition is true.
    /// </summary>
    private static IEnumerable<(IAst Creation, string Name)> ReadGuardedCreations(SqlBaseIf guard)
    {
        // Each arm is paired with the facts that hold when it runs. The IF arm knows its condition
        // is true, each ELSE IF knows all earlier conditions are false and its own is true, and
        // ELSE knows all of them are false.
        var prior = new List<SqlExpr> { guard.ConditionalExpression };
        var arms = new List<(IEnumerable<ISqlStatement> Statements, ISet<string> AbsentNames)>
        {
            (guard.Statements, ReadAbsentNames(new[] { (guard.ConditionalExpression, true) })),
        };

        foreach (var elseIf in guard.ElseIf)
        {
            var conditions = prior
                .Select(condition => (condition, false))
                .Append((elseIf.ConditionalExpression, true));
            arms.Add((
                elseIf.Statements, ReadAbsentNames(conditions)
            ));
            prior.Add(elseIf.ConditionalExpression);
        }

        if (guard.Else is { HasValue: true } fallback)
        {
            arms.Add((
                fallback.Value.Statements,
                ReadAbsentNames(prior.Select(condition => (condition, false)))
            ));
        }

        // Arms that prove nothing absent are dropped, and within an arm only creations of a
        // proven-absent name count. Example: IF OBJECT_ID('tempdb..#a') IS NOT NULL ... ELSE
        // CREATE TABLE #a guards #a through the ELSE arm.
        return arms.Where(arm => arm.AbsentNames.Count > 0)
            .SelectMany(arm => ReadArmCreations(arm.Statements)
                .Where(creation => arm.AbsentNames.Contains(creation.Name)));
    }

    private static IEnumerable<(IAst Creation, string Name)> ReadArmCreations(
        IEnumerable<ISqlStatement> statements)
    {
        // Only compound statements are searched, each together with its own descendants, so nested
        // creations in the arm are found.
        return statements.OfType<ICompound>()
            .SelectMany(statement => statement.Descendants()
                .Prepend(statement))
            .SelectMany(ReadCreations);
    }

    private static ISet<string> ReadAbsentNames(
        IEnumerable<(SqlExpr Expression, bool Truthy)> facts)
    {
        var names = NewNameSet();
        // Facts are decomposed with an explicit stack. Only shapes that give certainty are split:
        // AND when true and OR when false. Any other shape yields no name.
        var pending = new Stack<(SqlExpr Expression, bool Truthy)>(facts);
        while (pending.Count > 0)
        {
            var (expression, truthy) = pending.Pop();
            switch (expression)
            {
                case SqlParenthesizedExpr
                    {
                        Expr: { Count: 1 }
                    } parenthesized:
                    pending.Push((parenthesized.Expr.First, truthy));
                    break;
                // NOT flips the expected truth. Example: NOT (OBJECT_ID('tempdb..#t') IS NOT NULL)
                // unwraps to IS NOT NULL expected false, which proves #t absent.
                case SqlNot negation:
                    pending.Push((negation.Expr, !truthy));
                    break;
                case SqlAnd conjunction when truthy:
                    pending.Push((conjunction.Left, true));
                    pending.Push((conjunction.Right, true));
                    break;
                case SqlOr disjunction when !truthy:
                    pending.Push((disjunction.Left, false));
                    pending.Push((disjunction.Right, false));
                    break;
                // The table is proven absent when 'X IS NULL' holds true or 'X IS NOT NULL' holds
                // false, that is, when the presence of Not differs from the expected truth.
                case TSqlIs
                    {
                        Right: SqlLiteralExpr { Literal.Kind: LiteralKind.Null }
                    } isNull when isNull.Not.HasValue != truthy:
                    if (ReadObjectIdTableName(isNull.Left.GetExpr()) is { } tableName)
                    {
                        names.Add(tableName);
                    }
                    break;
            }
        }

        return names;
    }

    /// <summary>
    /// OBJECT_ID('tempdb..#name'[, 'U']).
    /// </summary>
    private static string? ReadObjectIdTableName(SqlExpr expression)
    {
        // Only a single-name call with one or two arguments qualifies; the name must then match
        // OBJECT_ID case-insensitively.
        if (expression is not SqlFunctionExpr
            {
                Name: TSqlSingleNameExpr { Name.Text: { } functionName },
                ArgumentList.Arguments: { Count: >= 1 and <= 2 } arguments,
            } func)
        {
            return null;
        }

        if (!functionName.Equals(ObjectIdFunctionName, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        if (arguments.Count == 2 &&
            ((arguments[1] as SqlArgument)?.Expr is not ISqlLiteral literal
                || !ReadStringLiteral(literal).Equals(UserTableTypeCode, StringComparison.OrdinalIgnoreCase)))
        {
            return null;
        }
        if ((arguments[0] as SqlArgument)?.Expr is not ISqlLiteral objectName)
        {
            return null;
        }
        // Only the part after the last '.' is kept, so 'tempdb..#t' and 'tempdb.dbo.#t' both
        // reduce to '#t' and then to 't'.
        var objectPart = ReadStringLiteral(objectName);
        return ReadSessionTableName(
            objectPart[(objectPart.LastIndexOf('.') + 1)..], TemporarySigil);
    }

    private static string ReadStringLiteral(ISqlLiteral literal)
    {
        // The raw token is trimmed, an N or n prefix before the opening quote is removed, and then
        // every leading and trailing quote is trimmed, e.g. N'U' gives U.
        var token = literal.GetLiteral(LiteralFormat.Raw).Trim();
        if (token.Length >= 2 &&
            (token[0] == 'N' || token[0] == 'n') && token[1] == '\'')
        {
            token = token[1..];
        }
        return token.Trim('\'');
    }

    private static void AddSigilName(ISet<string> names, string? objectPart, char sigil)
    {
        if (ReadSessionTableName(objectPart, sigil) is { } localName)
        {
            names.Add(localName);
        }
    }

    private static string Undelimit(string? part)
    {
        var value = part?.Trim() ?? string.Empty;
        // Removes a single matching pair of brackets or double quotes after trimming; a null part
        // becomes empty, which ReadSessionTableName then rejects as too short.
        return value.Length > 1 && ((value[0] == '[' && value[^1] == ']') ||
            (value[0] == '"' && value[^1] == '"'))
            ? value[1..^1]
            : value;
    }

    /// <summary>
    /// All name sets ignore case, so '#Temp' and '#temp' count as one table.
    /// </summary>
    private static HashSet<string> NewNameSet()
        => new(StringComparer.OrdinalIgnoreCase);

    private static ImmutableList<string> ToSortedList(IEnumerable<string> names)
        => names.OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToImmutableList();
}
