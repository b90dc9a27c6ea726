/*
 * Keeps T-SQL TABLE type definitions by key, decides whether a local table variable declared with
 * such a type may be lowered, and reports uses of variables that were refused. The registry holds
 * a case-insensitive map from type key to a definition plus its token spelling, and it carries
 * that map through a repository checkpoint with Store and Restore. Admission resolves the declared
 * type to a key, walks the declaration's parents to its procedure body, and refuses reentrant
 * procedures and any mention of the variable other than as a table. Lowering looks up a variable's
 * key in the registry, and a key with no usable definition counts as refused and gets one EWI.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export(typeof(ITSqlTableTypeDefinitionRegistry))]
[Export(typeof(IPostTransformationCleanup))]
[Export(typeof(ILineageCheckpointState))]
public sealed class TSqlTableTypeDefinitionRegistry :
    ITSqlTableTypeDefinitionRegistry,
    IPostTransformationCleanup,
    ILineageCheckpointState
{
    /// <summary>
    /// Store and Restore both use this name, so a checkpoint written by one is read back by the
    /// other.
    /// </summary>
    public const string ItemName = "Lineage/TSqlTableTypeDefinitions";

    /// <summary>
    /// A null value marks a key whose registrations disagreed. It stays in the map so that lookups
    /// fail and later registrations cannot revive it.
    /// </summary>
    private readonly ConcurrentDictionary<string, Definition?> definitions = new(StringComparer.OrdinalIgnoreCase);

    [ImportingConstructor]
    public TSqlTableTypeDefinitionRegistry()
    {
    }

    public void Register(string typeKey, SqlTableType definition)
    {
        var registered = Define(definition);

        // The first registration adds the definition, and a repeat with the same token spelling
        // keeps the existing entry. Any other spelling stores null, and null then stays because
        // the update only keeps a non-null entry. Example: registering "a INT", then "a BIGINT",
        // then "a INT" again leaves null.
        definitions.AddOrUpdate(
            typeKey,
            registered,
            (_, existing) => existing is not null && existing.Spelling.Equals(registered.Spelling, StringComparison.Ordinal)
                ? existing
                : null);
    }

    public bool TryGetDefinition(string typeKey, [NotNullWhen(true)] out TSqlTableTypeDefinition? definition)
    {
        definition = null;

        // A missing key and a conflicted (null) key both give false.
        if (definitions.TryGetValue(typeKey, out var registered) && registered is not null)
        {
            definition = registered.TypeDefinition;
        }

        return definition is not null;
    }

    public void Clear() => definitions.Clear();

    /// <summary>
    /// Only the raw SqlTableType is stored per key, or null for a conflicted key. Restore rebuilds
    /// the spelling and the unique flag through Define.
    /// </summary>
    public void Store(Repository repository) => repository.Store(
        ItemName,
        definitions.ToDictionary(type => type.Key, type => type.Value?.TypeDefinition.TableType));

    public void Restore(Repository repository)
    {
        // When nothing was stored, the current map is left untouched. Otherwise stored keys
        // overwrite matching entries, and keys absent from the checkpoint are kept.
        if (!LineageCheckpoint.TryRetrieve(repository, ItemName, out Dictionary<string, SqlTableType?>? stored))
        {
            return;
        }

        foreach (var (typeKey, tableType) in stored!)
        {
            // A stored null is restored as null, so a conflicted key stays unusable after restore.
            definitions[typeKey] = tableType is null ? null : Define(tableType);
        }
    }

    /// <summary>
    /// The flag is true when the type's tree holds any SqlUniqueSpecification.
    /// </summary>
    private static Definition Define(SqlTableType definition) => new(
        new TSqlTableTypeDefinition(definition, definition.Descendants(false).OfType<SqlUniqueSpecification>().Any()),
        Spelling(definition));

    /// <summary>
    /// The spelling is the atom texts joined by single spaces, so layout differences vanish but
    /// case differences still count under the ordinal comparison in Register.
    /// </summary>
    private static string Spelling(SqlTableType definition) => string.Join(
        " ",
        definition.Descendants(false).OfType<Atom>().Select(atom => atom.Text));

    private sealed record Definition(TSqlTableTypeDefinition TypeDefinition, string Spelling);
}

/// <summary>
/// Decides, before transformation, whether a DECLARE of a TABLE-typed local variable is admitted
/// for lowering and which type key it uses.
/// </summary>
public static class TSqlTableTypeVariableAdmission
{
    // A TABLE type key names the declared type itself: the resolved database, the schema and the
    // object name of the type symbol ("dbo.EmployeeTable" in its database).
    public static bool TryGetTableTypeKey(
        ISqlName? typeName,
        IAnsiSymbolResolver? symbolResolver,
        ISymbolKey? databaseKey,
        [NotNullWhen(true)] out string? typeKey)
    {
        typeKey = null;

        if (typeName is null || symbolResolver is null)
        {
            return false;
        }

        // The type may resolve in a database other than the declaring one, and resolvedDatabaseKey
        // reports the database that was actually used.
        var typeSymbol = TSqlUseDatabaseTypeResolver.ResolveCustomType(symbolResolver, typeName, databaseKey, out var resolvedDatabaseKey);

        // The symbol must be a table type with at least one column and a DDL symbol with a
        // non-empty object name.
        if (typeSymbol is null || !IsTableTypeSymbol(typeSymbol) || typeSymbol is not IDdlSymbol { ObjectName.Length: > 0 } typeDdlSymbol)
        {
            return false;
        }

        // The database key's string form comes first; for database key "Sales" the key becomes
        // "Sales.dbo.EmployeeTable".
        typeKey = $"{resolvedDatabaseKey}.{typeDdlSymbol.SchemaName}.{typeDdlSymbol.ObjectName}";

        return true;
    }

    // The reference side equivalent: recognises a use of a declared table type by its type name.
    public static bool IsTableType(string typeName, IAnsiSymbolResolver? symbolResolver)
    {
        // A null resolver yields no symbol and so false.
        var typeSymbol = symbolResolver?.GetSymbol<ISqlCustomTypeSymbol>(typeName);

        return typeSymbol is not null && IsTableTypeSymbol(typeSymbol);
    }

    public static bool TryAdmit(
        TSqlLocalVariableDeclare declaration,
        TSqlPreProcessContext context,
        [NotNullWhen(true)] out string? typeKey,
        out bool createdAtBodyStart)
    {
        typeKey = null;
        createdAtBodyStart = false;

        // Only a single-variable declaration with no initializer, whose type is an untranslated
        // user-defined type resolving to a table type key, goes on to the structural checks.
        if (declaration.VariablesNames.Names.Count != 1
         || declaration.AssignExpression.HasValue
         || !declaration.DataType.HasValue
         || declaration.DataType.Value is not SqlDataTypeAttribute { DataType: TSqlUserDefinedType udt }
         || !TSqlTranslatedUserDefinedTypeNames.IsUntranslated(udt)
         || !TryGetTableTypeKey(
             udt.TypeName,
             context.SymbolResolver,
             TSqlUseDatabaseTypeResolver.GetDeclaringRoutineDatabaseKey(context),
             out var candidateKey))
        {
            return false;
        }

        var routineBody = FindProcedureBody(context, out var procedure, out var insideBranch);

        // The procedure is non-null whenever a body was found. A reentrant procedure, or any
        // non-table use of the variable name in the body, refuses admission.
        if (routineBody is null
         || TSqlSessionTableCallGraph.IsReentrant(procedure!, context.SymbolResolver)
         || !IsOnlyReferencedAsTable(declaration, declaration.VariablesNames.Names.First.GetName(NameFormat.OriginalName), routineBody))
        {
            return false;
        }

        typeKey = candidateKey;
        // The caller learns whether the declaration sits under an IF, which is reported here as
        // created at body start.
        createdAtBodyStart = insideBranch;

        return true;
    }

    /// <summary>
    /// True when the resolved type symbol represents a table type with at least one column,
    /// distinguishing a TABLE type from a scalar/other user-defined type.
    /// </summary>
    private static bool IsTableTypeSymbol(ISqlCustomTypeSymbol typeSymbol) =>
        typeSymbol is not null
     && typeSymbol.Kind is SqlTableTypeSymbolType { Contents: { Count: > 0 } };

    // Walks the parents outward: first the declare statement, then the routine body, collecting the
    // compounds between them, and finally the procedure that owns the body.
    private static TSqlRoutineBody? FindProcedureBody(
        TSqlPreProcessContext context,
        [NotNullWhen(true)] out SqlCreateProcedure? procedure,
        out bool insideBranch)
    {
        procedure = null;
        insideBranch = false;
        SqlDeclareStatement? declareStatement = null;
        SqlRoutineBody? routineBody = null;
        var enclosing = new List<Compound>();

        // Parents arrive innermost first. Anything before the DECLARE is ignored, and compounds
        // between the DECLARE and the body are collected inner to outer. After the body is found,
        // only a SqlCreateProcedure matches a case, so without a procedure owner the loop ends and
        // null is returned.
        foreach (var parent in context.GetParents())
        {
            switch ((parent, declareStatement, routineBody))
            {
                case (SqlDeclareStatement statement, null, _):
                    declareStatement = statement;
                    break;
                case (_, null, _):
                    break;
                case (SqlRoutineBody body, _, null):
                    routineBody = body;
                    break;
                case (_, _, null):
                    enclosing.Add(parent);
                    break;
                case (SqlCreateProcedure found, _, _):
                    if (routineBody is not TSqlRoutineBody tsqlRoutineBody
                     || !TryGetTopLevelPosition(tsqlRoutineBody, declareStatement!, enclosing, out insideBranch))
                    {
                        return null;
                    }

                    procedure = found;
                    return tsqlRoutineBody;
            }
        }

        return null;
    }

    // Classifies the declaration's top-level position within its body by membership in the body's
    // statement list: either the declaration itself or one of its enclosing statements must be a top-level
    // statement. Passing through an IF marks the declaration as inside a branch.
    private static bool TryGetTopLevelPosition(
        TSqlRoutineBody body,
        SqlDeclareStatement declareStatement,
        List<Compound> enclosing,
        out bool insideBranch)
    {
        insideBranch = false;

        var statements = TSqlRoutineBodyHelper.GetStatementsIgnoringEmptyStatements(body);

        if (statements is null)
        {
            return false;
        }

        // Membership is by node identity, so a structurally equal statement elsewhere cannot
        // match.
        var statementSet = new HashSet<object>(ReferenceEqualityComparer.Instance);

        foreach (ISqlStatement statement in statements)
        {
            statementSet.Add(statement);
        }

        if (statementSet.Contains(declareStatement))
        {
            return true;
        }

        // Walking enclosing compounds inner to outer, each must be an IF, a statement, a compound
        // block, ELSE IF or ELSE. Reaching one that is in the body's list succeeds only if an IF
        // was passed, so a declaration inside a plain BEGIN...END block is refused.
        for (var index = 0; index < enclosing.Count; index++)
        {
            var ancestor = enclosing[index];

            // A first ancestor that is a statement wrapper of the DECLARE counts as top level when
            // it is in the list, with insideBranch still false.
            if (index == 0 && ancestor is TSqlStat)
            {
                if (statementSet.Contains(ancestor))
                {
                    return true;
                }

                continue;
            }

            if (ancestor is SqlBaseIf)
            {
                insideBranch = true;
            }

            switch (ancestor)
            {
                case SqlBaseIf:
                case TSqlStat:
                case SqlCompoundStat:
                case SqlElseIf:
                case SqlElse:
                    break;
                default:
                    return false;
            }

            if (statementSet.Contains(ancestor))
            {
                return insideBranch;
            }
        }

        // The walk ended without any enclosing compound being a top-level statement.
        return false;
    }

    // Beyond the declaration itself, only a TSqlAtName or a TSqlInsertionTargetVariable naming the
    // variable is admitted as a table reference; any other token mentioning the name refuses the
    // declaration.
    private static bool IsOnlyReferencedAsTable(
        TSqlLocalVariableDeclare declaration,
        string variableName,
        SqlRoutineBody body)
    {
        if (string.IsNullOrEmpty(variableName))
        {
            return false;
        }

        // The declaration's own atoms, including its variable name, are excluded from the later
        // scan.
        var declarationDescendants = declaration.Descendants(false).OfType<Atom>().ToHashSet(ReferenceEqualityComparer.Instance);
        var tableReferences = new HashSet<Atom>(ReferenceEqualityComparer.Instance);

        foreach (var compound in body.DescendentCompounds(false))
        {
            // An at-name that carries a right-hand name yields no identifier, so it is not
            // admitted as a table reference.
            var identifier = compound switch
            {
                TSqlAtName atName => atName.RightName.HasValue ? null : atName.Name,
                TSqlInsertionTargetVariable insertionTarget => insertionTarget.AtNameExpr is TSqlAtNameExpr atNameExpr
                    ? atNameExpr.Name
                    : null,
                _ => null,
            };

            if (identifier is not null && variableName.Equals(identifier.Text, StringComparison.OrdinalIgnoreCase))
            {
                tableReferences.Add(identifier);
            }
        }

        // A variable name also appears as a substring of other identifiers; only atoms that mention the
        // name as a whole identifier and are not admitted table references are rejected.
        foreach (var atom in body.Descendants(false).OfType<Atom>())
        {
            // An atom refuses the declaration only if it lies outside the declaration, mentions
            // the name, and is not an admitted table reference.
            if (!declarationDescendants.Contains(atom) && Mentions(atom.Text, variableName) && !tableReferences.Contains(atom))
            {
                return false;
            }
        }

        return true;
    }

    private static bool Mentions(string text, string variableName)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        // Each case-insensitive occurrence is tried in turn, and only the character after it is
        // tested. For variable "@t", the text "@t1" continues with '1' and the search moves on,
        // while "@t.id" ends with '.' and counts as a mention.
        for (var start = text.IndexOf(variableName, StringComparison.OrdinalIgnoreCase)
             ; start >= 0
             ; start = text.IndexOf(variableName, start + 1, StringComparison.OrdinalIgnoreCase))
        {
            var end = start + variableName.Length;

            if (end == text.Length || !ContinuesIdentifier(text[end]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// '@', '#' and '$' count as identifier characters along with letters, digits and underscore.
    /// </summary>
    private static bool ContinuesIdentifier(char character) =>
        char.IsLetterOrDigit(character) || character is '_' or '@' or '#' or '$';
}

/// <summary>The table-type variable lowering, reached through MEF so consumers stay
/// decoupled from its implementation. A reference to a variable whose admission was
/// refused is reported with a single EWI (<see cref="IsRefused"/>).</summary>
[Export(typeof(ITSqlTableTypeVariableLowering))]
public sealed class TSqlTableTypeVariableLowering : ITSqlTableTypeVariableLowering
{
    private readonly ITSqlTableTypeDefinitionRegistry tableTypeDefinitions;

    [ImportingConstructor]
    public TSqlTableTypeVariableLowering(ITSqlTableTypeDefinitionRegistry tableTypeDefinitions)
    {
        this.tableTypeDefinitions = tableTypeDefinitions;
    }

    public bool TryGetDefinition(
        ISqlName variableName,
        TSqlToSnowContext context,
        [NotNullWhen(true)] out TSqlTableTypeDefinition? definition)
    {
        definition = null;

        // A definition is only available when migrating to SnowScript and the reporting helper has
        // a lowered table type key for this variable in the current item.
        if (context.ShouldMigrateToSnowScript
            && TSqlTableTypeReferenceReporting.GetLoweredTableTypeKey(variableName, context.ItemInstance) is { } typeKey)
        {
            return tableTypeDefinitions.TryGetDefinition(typeKey, out definition);
        }

        return false;
    }

    /// <summary>
    /// A variable is refused when it has a lowered key but no definition: SnowScript migration is
    /// off, or the registry entry is missing or conflicted.
    /// </summary>
    public bool IsRefused(ISqlName variableName, TSqlToSnowContext context) =>
        TSqlTableTypeReferenceReporting.GetLoweredTableTypeKey(variableName, context.ItemInstance) is not null
     && !TryGetDefinition(variableName, context, out _);

    // A use of a variable whose admission was refused carries one EWI naming the variable.
    public T ReportRefusedReference<T>(
        T rebuiltNode,
        ISqlName? sourceName,
        IEwiProcessor ewiProcessor,
        TSqlToSnowContext context,
        CommentPos position = default)
        where T : class, ICompound
    {
        // With no source name, or when the variable is not refused, the node is returned without
        // decoration.
        if (sourceName is not null && IsRefused(sourceName, context))
        {
            ewiProcessor.AddEwiDecoration(
                rebuiltNode,
                context,
                IssueName.UnsupportedDataType,
                position,
                TSqlTableTypeReferenceReporting.GetDecoratedName(sourceName).GetName(NameFormat.FullName));
        }

        return rebuiltNode;
    }
}

/// <summary>The platform T-SQL type names a user-defined type's name is compared with.
/// A name outside <see cref="All"/> is an untranslated user-defined type.</summary>
public static class TSqlTranslatedUserDefinedTypeNames
{
    /// <summary>
    /// Only SqlUserDefinedType can be untranslated. Its full name has delimiters stripped and is
    /// compared case-insensitively, so "[xml]" matches "XML" and counts as translated.
    /// </summary>
    public static bool IsUntranslated(ISqlDataType dataType) =>
        dataType is SqlUserDefinedType type
     && !All.Contains(CommonUtils.StripIdentifierDelimiters(type.TypeName.GetName(NameFormat.FullName)));

    public static ISet<string> All { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "UNIQUEIDENTIFIER",
        "XML",
        "SYSNAME",
        "TIMESTAMP",
        "NUMBER",
        "ROWVERSION",
    };
}
