using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Zenletia.Common.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Shared helper logic for IF OBJECT_ID(...) statement wrappers.
///
/// This helper exposes the small logic the wrappers need:
/// <para>
///   - Inspect an IF statement node and decide whether it's an OBJECT_ID
///     probe wrapper around a single CREATE TABLE or DROP TABLE.
///   - Decide whether the guard literal and the wrapped statement refer to
///     the same table.
/// </para>
/// </summary>
internal static class TSqlObjectIdStatementHelper
{
    /// <summary>
    /// Value of the <c>type</c> argument that restricts <c>OBJECT_ID</c> to
    /// user tables. Only the user-table type (<c>'U'</c>) is accepted; every
    /// other type code is rejected.
    /// </summary>
    internal const string UserTableTypeCode = "U";

    internal static bool HasAlternativeArm(SqlBaseIf node)
        => node.Else.HasValue || node.ElseIf.Count > 0;

    /// <summary>
    /// Reads an <c>OBJECT_ID</c> existence predicate from the IF guard.
    /// Returns the inner SqlFunctionExpr (so callers can extract the literal
    /// arg) only when the guard is a positively-formed object-existence check.
    /// </summary>
    public static bool TryGetObjectIdExistencePredicateFunction(
        SqlBaseIf node,
        string temporaryDatabase,
        out SqlFunctionExpr functionExpr)
        => TSqlObjectIdExistencePredicate.TryRead(node.ConditionalExpression, temporaryDatabase, out functionExpr, out var isExistenceCheck)
           && isExistenceCheck;

    /// <summary>
    /// Compares the <c>OBJECT_ID</c> literal with the target table name using
    /// the symbol resolver and the current USE database of the context.
    /// </summary>
    public static bool NamesReferToSameTable(
        string functionLiteral,
        SqlName targetName,
        TSqlToSnowContext ctx)
        => NamesReferToSameTableCore(functionLiteral, targetName, ctx.SymbolResolver, ctx.CurrentUseDatabaseName);

    /// <summary>
    /// Pure name comparator for callers that have a resolver but no
    /// transpiler context. Compares the symbol keys of both names (schema
    /// defaulted via the resolver's DefaultSchema), then the symbols they
    /// resolve to, and finally the schema-qualified names ignoring the
    /// database part.
    ///
    /// When <paramref name="requireExplicitDatabaseMatch"/> is set, or the
    /// target is a temporary table and the resolver knows a temp database,
    /// a database part must match the expected database.
    /// </summary>
    public static bool NamesReferToSameTableCore(
        string functionLiteral,
        SqlName targetName,
        IAnsiSymbolResolver resolver,
        string currentUseDatabaseName,
        bool requireExplicitDatabaseMatch = false)
    {
        // A null target never matches, so callers may pass an unresolved name straight through.
        if (targetName == null)
        {
            return false;
        }

        // Both sides are padded with the resolver's DefaultSchema before keying, so 'T' and dbo.T
        // compare equal when DefaultSchema is dbo.
        var functionLiteralKey = TSqlSymbolKeyFactory.Instance.CreateKey(
            GetFullFunctionObjectName(functionLiteral, resolver));
        var targetNameKey = TSqlSymbolKeyFactory.Instance.CreateKey(
            GetFullTargetName(targetName, resolver));

        // Exact key equality is tried first; the symbol lookup catches names that differ in
        // spelling but resolve to one table.
        if (SameKey(functionLiteralKey, targetNameKey)
            || SameSymbol(functionLiteralKey, targetNameKey, resolver))
        {
            return true;
        }

        // By default a database part is checked against the current USE database and only enforced
        // when the caller asks for it.
        var expectedDatabaseName = currentUseDatabaseName;
        var requireDatabaseMatch = requireExplicitDatabaseMatch;
        // Temporary targets live in the resolver's temp database, so any database part must name
        // that database and the match becomes mandatory.
        if (!string.IsNullOrEmpty(resolver.TempDatabase)
            && TSqlNameProvider.IsTemporaryTableName(targetName))
        {
            expectedDatabaseName = resolver.TempDatabase;
            requireDatabaseMatch = true;
        }

        return SameTableIgnoringDatabase(functionLiteralKey, targetNameKey, expectedDatabaseName, requireExplicitDatabaseMatch: requireDatabaseMatch);
    }

    /// <summary>
    /// Returns true when the IF node wraps a single <c>CREATE TABLE X</c> where
    /// <c>X</c>'s name matches the first literal argument of the guard's
    /// <c>OBJECT_ID</c> call. In that case the wrapper is exactly the "probe-
    /// then-create" pattern.
    /// Caller should omit the IF entirely and re-compile the inner CREATE.
    /// </summary>
    public static bool WillUnwrapToCreateTable(
        SqlBaseIf node,
        IAnsiSymbolResolver resolver,
        string currentUseDatabaseName,
        bool requireExplicitDatabaseMatch = false)
    {
        // The guard literal is read first; without a literal argument there is nothing to compare
        // the CREATE name against.
        var functionLiteral = TSqlIfStatementWithCreateTableGuard.GetObjectIdArgumentLiteral(
            node,
            resolver.TempDatabase);
        if (string.IsNullOrEmpty(functionLiteral))
        {
            return false;
        }

        var innerCreate = TSqlIfStatementWithCreateTableGuard.ExtractInnerCreateTable(node);
        if (innerCreate == null)
        {
            return false;
        }

        return NamesReferToSameTableCore(functionLiteral, innerCreate.TableName, resolver, currentUseDatabaseName, requireExplicitDatabaseMatch);
    }

    /// <summary>
    /// Returns the name of the single table dropped by the IF node's only
    /// statement. Pure structural test: no SymbolTable dependency.
    /// </summary>
    public static bool TryGetSingleDropTableTarget(SqlBaseIf node, out SqlName targetName)
    {
        targetName = null;
        // A null drop statement after a true result is treated like no match, so targetName stays
        // null on every false return.
        if (!TryGetSingleDropTableStatement(node, out var dropStatement) || dropStatement == null)
        {
            return false;
        }

        // Index 0 is safe because the statement test admits only drops of exactly one table.
        targetName = dropStatement.TableNames[0];

        return true;
    }

    /// <summary>
    /// Recognizes a <c>DROP TABLE</c> wrapper guarded by an
    /// <c>OBJECT_ID</c> predicate. The wrapper name and the guard literal must
    /// resolve to the same table.
    /// </summary>
    public static bool WillUnwrapToDropTable(
        SqlBaseIf node,
        IAnsiSymbolResolver resolver,
        string currentUseDatabaseName,
        bool requireExplicitDatabaseMatch = false)
    {
        // A node with parse errors is never unwrapped, even if its shape looks right.
        if (node.IsError)
        {
            return false;
        }

        // Only a positively formed existence check qualifies; a negated probe around DROP is
        // rejected.
        if (!TryGetObjectIdExistencePredicateFunction(
                node,
                resolver.TempDatabase,
                out var existenceFunctionExpr)
            || existenceFunctionExpr == null)
        {
            return false;
        }

        var functionLiteral = TryGetObjectNameLiteralArgument(existenceFunctionExpr);
        if (string.IsNullOrEmpty(functionLiteral))
        {
            return false;
        }

        if (!TryGetSingleDropTableTarget(node, out var dropTableName)
            || dropTableName == null)
        {
            return false;
        }

        return NamesReferToSameTableCore(functionLiteral, dropTableName, resolver, currentUseDatabaseName, requireExplicitDatabaseMatch);
    }

    /// <summary>
    /// Recognizes an <c>OBJECT_ID(..., 'U')</c>
    /// <c>IF ... DROP TABLE ...</c> wrapper around a permanent user table.
    ///
    /// Returns the schema and object lookup expressions from the guard. Temporary (<c>#</c>)
    /// targets are rejected.
    /// </summary>
    public static bool TryGetPermanentUserTableDropGuard(
        SqlBaseIf node,
        IAnsiSymbolResolver resolver,
        string currentUseDatabaseName,
        out string schemaExpression,
        out string nameExpression,
        bool requireExplicitDatabaseMatch = false)
    {
        schemaExpression = string.Empty;
        nameExpression = string.Empty;

        if (!TSqlObjectIdExistencePredicate.TryReadUserTableCatalogProbe(
                node.ConditionalExpression,
                resolver.TempDatabase,
                out var functionExpr))
        {
            return false;
        }

        // Temporary targets are rejected here, before the catalog lookup, because this path only
        // emits lookups for permanent tables.
        if (!TryGetSingleDropTableTarget(node, out var dropTableName)
            || dropTableName == null
            || TSqlNameProvider.IsTemporaryTableName(dropTableName))
        {
            return false;
        }

        // The lookup expressions are filled before the name comparison, so on a false result from
        // the comparison the out values are already set.
        if (!TryGetPermanentCatalogLookup(functionExpr, out schemaExpression, out nameExpression))
        {
            return false;
        }

        var functionLiteral = TryGetObjectNameLiteralArgument(functionExpr);
        if (string.IsNullOrEmpty(functionLiteral))
        {
            return false;
        }

        return NamesReferToSameTableCore(functionLiteral, dropTableName, resolver, currentUseDatabaseName, requireExplicitDatabaseMatch);
    }

    /// <summary>
    /// Extracts the one-table <c>DROP TABLE</c> statement from an <c>IF</c>
    /// node with a single statement and no alternative arm. A
    /// <c>TSqlStat</c> wrapping a <c>SqlCompoundStat</c> with exactly one
    /// statement is unwrapped first.
    /// </summary>
    public static bool TryGetSingleDropTableStatement(
        SqlBaseIf node,
        out SqlDropTableStatement dropStatement)
    {
        dropStatement = null;

        // An ELSE or ELSE IF arm would be lost if the IF were unwrapped, so such nodes never
        // qualify.
        if (HasAlternativeArm(node) || node.Statements.Count != 1)
        {
            return false;
        }

        ISqlStatement statement = node.Statements[0];
        // A single statement inside BEGIN...END is peeled one level; deeper nesting or more
        // statements do not match.
        if (statement is Miberia.Transact.Sql.Ast.TSqlStat singleStat &&
            singleStat.Stat is SqlCompoundStat wrappedCompound &&
            wrappedCompound.Statements.Count == 1)
        {
            statement = wrappedCompound.Statements[0];
        }

        if (!(statement is Miberia.Transact.Sql.Ast.TSqlStat singleTsqlStat
                && singleTsqlStat.Stat is SqlDropTableStatement statementDropStatement
                && statementDropStatement.TableNames.Count == 1))
        {
            return false;
        }

        dropStatement = statementDropStatement;

        return true;
    }

    /// <summary>
    /// Extracts catalog lookup expressions from a recognized guard.
    /// Quoted forms and temporary targets are rejected; the object name and
    /// an explicit schema are emitted as upper-case literals.
    /// </summary>
    public static bool TryGetPermanentCatalogLookup(
        SqlFunctionExpr functionExpr,
        out string schemaExpression,
        out string nameExpression)
    {
        schemaExpression = string.Empty;
        nameExpression = string.Empty;

        var objectName = TryGetObjectNameLiteralArgument(functionExpr);
        // A double quote means a delimited name whose case must be kept, which the upper-cased
        // literals below cannot express.
        if (string.IsNullOrEmpty(objectName) || objectName.Contains('"'))
        {
            return false;
        }

        if (!TSqlObjectIdNameParts.TryReadSchemaAndObject(
                TSqlObjectIdNameParts.Split(objectName),
                out var schemaName,
                out var objectNameRaw)
            || TSqlObjectNameStaticName.IsTemporaryName(objectNameRaw))
        {
            return false;
        }

        // Upper-casing matches how unquoted identifiers are stored in the target catalog, for
        // example dbo.Orders gives 'DBO' and 'ORDERS'.
        nameExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(objectNameRaw.ToUpperInvariant());
        if (schemaName.Length == 0)
        {
            // Bare objects have to be resolved against the session's
            // current schema at runtime, rather than a global dbo assumption.
            schemaExpression = "UPPER(CURRENT_SCHEMA())";
            return true;
        }

        schemaExpression = TSqlObjectIdExistenceSynthesizer.QuoteLiteral(schemaName.ToUpperInvariant());
        return true;
    }

    /// <summary>
    /// Returns the first literal argument of an OBJECT_ID call, or empty
    /// when the call doesn't have the expected shape: a single string literal
    /// argument, optionally followed by the user-table type code.
    /// </summary>
    public static string TryGetObjectNameLiteralArgument(SqlFunctionExpr functionExpr)
    {
        // OBJECT_ID takes a name and an optional type, so zero or three or more arguments are not
        // the expected call.
        if (functionExpr is null
            || functionExpr.ArgumentList.Arguments.Count < 1
            || functionExpr.ArgumentList.Arguments.Count > 2)
        {
            return string.Empty;
        }

        if (!(functionExpr.ArgumentList.Arguments[0] is SqlArgument firstArgument
            && TSqlStringLiteral.TryGetValue(firstArgument.Expr, out var value)))
        {
            return string.Empty;
        }

        // With two arguments the type must be the user-table code; any other type yields empty so
        // the guard is not treated as a table probe.
        return functionExpr.ArgumentList.Arguments.Count == 2
               && !IsUserTableTypeCode(functionExpr.ArgumentList.Arguments[1])
            ? string.Empty
            : value;
    }

    private static bool IsUserTableTypeCode(SqlArgumentBase argument)
        => argument is SqlArgument typeArgument
           && TSqlStringLiteral.TryGetValue(typeArgument.Expr, out var typeCode)
           && IsUserTableTypeText(typeCode);

    internal static bool IsUserTableTypeText(string typeCode)
        => typeCode.Trim().Equals(UserTableTypeCode, StringComparison.OrdinalIgnoreCase);

    private static bool SameKey(ISymbolKey functionLiteralKey, ISymbolKey targetNameKey) =>
        functionLiteralKey.Equals(targetNameKey);

    private static bool SameSymbol(
        ISymbolKey functionLiteralKey,
        ISymbolKey targetNameKey,
        IAnsiSymbolResolver resolver)
    {
        var functionSymbol = resolver.GetSymbol(functionLiteralKey);
        var targetSymbol = resolver.GetSymbol(targetNameKey);

        // Both keys must resolve to the very same table symbol; two unresolved keys both giving
        // null are not equal because null is not an ITableSymbol.
        return ReferenceEquals(functionSymbol, targetSymbol)
               && targetSymbol is ITableSymbol;
    }

    private static bool SameTableIgnoringDatabase(
        ISymbolKey functionLiteralKey,
        ISymbolKey targetNameKey,
        string expectedDatabaseName,
        bool requireExplicitDatabaseMatch)
    {
        // Without qualified keys there is no database part to prune, so no looser match is
        // attempted.
        if (functionLiteralKey is not IQualifiedSymbolKey functionQualifiedKey
            || targetNameKey is not IQualifiedSymbolKey targetQualifiedKey)
        {
            return false;
        }

        // Compare schema-qualified table names when only one side carries a
        // database part, provided that database part is the expected one.
        var schemaMatchesFunctionDatabase = targetQualifiedKey.Equals(functionQualifiedKey.PruneParent())
                                            && ValidateDatabaseKey(
                                                functionQualifiedKey.ParentKey,
                                                expectedDatabaseName,
                                                requireExplicitDatabaseMatch);
        var schemaMatchesTargetDatabase = functionQualifiedKey.Equals(targetQualifiedKey.PruneParent())
                                          && ValidateDatabaseKey(
                                              targetQualifiedKey.ParentKey,
                                              expectedDatabaseName,
                                              requireExplicitDatabaseMatch);

        // An exact match needs no database check; the pruned comparisons cover db.dbo.T against
        // dbo.T in either order.
        return functionQualifiedKey.Equals(targetQualifiedKey)
               || schemaMatchesFunctionDatabase
               || schemaMatchesTargetDatabase;
    }

    private static bool ValidateDatabaseKey(
        ISymbolKey databaseKey,
        string expectedDatabaseName,
        bool requireExplicitDatabaseMatch)
    {
        // With no expected database any database part passes unless a match is required, in which
        // case none passes.
        if (string.IsNullOrEmpty(expectedDatabaseName))
        {
            return !requireExplicitDatabaseMatch;
        }

        var expectedDatabaseKey = TSqlSymbolKeyFactory.Instance.CreateKey(expectedDatabaseName);
        return expectedDatabaseKey.Equals(databaseKey);
    }

    private static string GetFullFunctionObjectName(
        string objectName,
        IAnsiSymbolResolver resolver)
    {
        // Quotes are stripped so the literal text becomes a bare dotted name.
        objectName = objectName.Replace("'", string.Empty);
        if (objectName.Contains(".."))
        {
            // The db..T form omits the schema, so the default schema is inserted: db..T becomes
            // db.dbo.T when DefaultSchema is dbo.
            return objectName.Replace("..", $".{resolver.DefaultSchema}.");
        }
        else if (!objectName.Contains('.'))
        {
            return $"{resolver.DefaultSchema}.{objectName}";
        }
        return objectName;
    }

    private static string GetFullTargetName(
        SqlName objectName,
        IAnsiSymbolResolver resolver)
    {
        // A referenced name is unwrapped to its inner name unless that name is a double-dot form,
        // which keeps its own text.
        if (objectName is SqlReferencedName referencedName && referencedName.Name is not null and not TSqlDoubleDotIdentifier)
        {
            objectName = referencedName.Name;
        }

        // Double-dot names get the same default schema the literal side inserts. Their raw name
        // is only the right part, so the prefix and the schema are joined here.
        var doubleDot = objectName as TSqlDoubleDotIdentifier
                        ?? (objectName as SqlReferencedName)?.Name as TSqlDoubleDotIdentifier;
        if (doubleDot is not null)
        {
            var prefix = doubleDot.Left.HasValue ? doubleDot.Left.Value.GetName(NameFormat.Raw) : string.Empty;
            return $"{prefix}.{resolver.DefaultSchema}.{doubleDot.Right.GetName(NameFormat.Raw)}";
        }

        if (!(objectName is SqlDotName))
        {
            return $"{resolver.DefaultSchema}.{objectName.GetName(NameFormat.Raw)}";
        }

        return objectName.GetName(NameFormat.Raw);
    }
}
