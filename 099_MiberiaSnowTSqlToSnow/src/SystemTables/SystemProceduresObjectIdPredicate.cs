/*
 * Recognizes an equality that compares an OBJECT_ID column with an OBJECT_ID call on one string
 * literal, where the column belongs to sys.procedures, and reports the column's qualifier, the
 * schema and the object name. TryRead chains the checks in order: find the two operands, parse the
 * literal, read the qualifier, confirm the comparison is a row filter, settle the schema, then
 * confirm the owning catalog. The out values are meaningful only when TryRead returns true,
 * because a later failed check can leave earlier ones partly filled.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

public static class SystemProceduresObjectIdPredicate
{
    /// <summary>
    /// Used only to build a simple name for the schema lookup when the literal has no schema part.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// The short-circuiting chain runs each check only when all earlier ones passed. For example,
    /// p.object_id = OBJECT_ID('dbo.MyProc') can yield alias "p", schema "dbo" and object "MyProc"
    /// if the literal splits that way and p resolves to sys.procedures.
    /// </summary>
    public static bool TryRead(
        SqlEql comparison,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        out string alias,
        out string schemaName,
        out string objectPart)
    {
        // Assigned first so that every early false return leaves all three out values assigned.
        alias = string.Empty;
        schemaName = string.Empty;
        objectPart = string.Empty;

        if (!TryGetOperands(comparison, out var column, out var objectIdCall)
            || column is null
            || objectIdCall is null
            || !TryReadLiteralName(objectIdCall, out var schemaPart, out objectPart)
            || !TryGetColumnAlias(column, out alias)
            || !TSqlSystemObjectKindObjectIdPredicate.IsRowFilterCondition(comparison, ctx)
            || !TryGetConvertedSchema(schemaPart, objectPart, ctx, out schemaName))
        {
            return false;
        }

        // Runs last because it needs the alias that TryGetColumnAlias produced.
        return IsProceduresColumn(column, alias, ctx, mapper);
    }

    /// <summary>
    /// An explicit schema part is kept as written. Any custom schema name on the context makes this
    /// fail, so TryRead reports no match.
    /// </summary>
    private static bool TryGetConvertedSchema(
        string schemaPart,
        string objectPart,
        TSqlToSnowContext ctx,
        out string schemaName)
    {
        schemaName = schemaPart;
        if (!string.IsNullOrEmpty(ctx.CustomSchemaName))
        {
            return false;
        }

        if (schemaName.Length == 0)
        {
            // For 'MyProc', the schema part is empty, so the schema comes from the name provider's
            // table result for MyProc; an empty result fails the return below.
            TSqlNameProvider.GetProcessedNameResultForTables(ctx, Sql.SimpleName(objectPart), out schemaName, out _, false, false, false);
        }

        return !string.IsNullOrEmpty(schemaName);
    }

    /// <summary>
    /// Accepts either operand order. The out values can be non-null even when this returns false,
    /// namely when the call is not OBJECT_ID, so callers check the result first.
    /// </summary>
    private static bool TryGetOperands(
        SqlEql comparison,
        out SqlExpr? column,
        out SqlFunctionExpr? objectIdCall)
    {
        SqlExpr left = comparison.Left;
        SqlExpr right = comparison.Right;
        if (right is SqlFunctionExpr right_call && IsObjectIdColumnName(left))
        {
            (column, objectIdCall) = (left, right_call);
        }
        else if (left is SqlFunctionExpr left_call && IsObjectIdColumnName(right))
        {
            (column, objectIdCall) = (right, left_call);
        }
        else
        {
            (column, objectIdCall) = (null, null);
        }

        return column is not null
            && objectIdCall is not null
            && FunctionArgumentUtils.GetFunctionName(objectIdCall, NameFormat.idCol)
                .Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Only the rightmost part of a qualified name counts and delimiters are stripped, so
    /// p.object_id, object_id and [object_id] all match; other expression kinds never match.
    /// </summary>
    private static bool IsObjectIdColumnName(SqlExpr operand)
    {
        string name = operand switch
        {
            TSqlQualifiedNameExpr qualified => qualified.Right.GetName(NameFormat.CS_IDENTIFIER),
            TSqlSingleNameExpr single => single.GetName(NameFormat.CS_IDENTIFIER),
            _ => string.Empty
        };

        return CommonUtils.StripIdentifierDelimiters(name)
            .Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Requires exactly one argument that is a string literal; OBJECT_ID('x', 'P') fails here.
    /// </summary>
    private static bool TryReadLiteralName(
        SqlFunctionExpr objectIdCall,
        out string schemaPart,
        out string objectPart)
    {
        schemaPart = string.Empty;
        objectPart = string.Empty;
        if (objectIdCall.ArgumentList is not { Arguments.Count: 1 } argumentList
            || FunctionArgumentUtils.GetExpression(argumentList.Arguments[0]) is not { } expression
            || !TSqlStringLiteral.TryGetValue(expression, out string literal))
        {
            return false;
        }

        if (literal.Contains('"'))
        {
            return false;
        }

        // The object part must be a valid unquoted identifier; the schema part may be empty for a
        // one-part name.
        return TSqlObjectIdNameParts.TryReadSchemaAndObject(
                TSqlObjectIdNameParts.Split(literal), out schemaPart, out objectPart)
            && IsUnquotedTargetIdentifier(objectPart)
            && (schemaPart.Length == 0 || IsUnquotedTargetIdentifier(schemaPart));
    }

    /// <summary>
    /// The first character must be an ASCII letter or underscore, and the rest letters, digits or
    /// underscores. "_Proc1" passes, while "1Proc", "my-proc" and "" fail.
    /// </summary>
    private static bool IsUnquotedTargetIdentifier(string namePart)
    {
        if (namePart.Length == 0
            || (!char.IsAsciiLetter(namePart[0]) && namePart[0] != '_')
            || !namePart.All(character => char.IsAsciiLetterOrDigit(character) || character == '_'))
        {
            return false;
        }

        // An unquoted keyword part would re-tokenize as a keyword outside a quoted identifier.
        return !TSqlToSnowNameTransformer.IsAnyReservedKeyword(namePart);
    }

    /// <summary>
    /// An unqualified column succeeds with an empty alias; a qualified one needs its qualifier,
    /// after delimiter stripping, to be an unquoted identifier.
    /// </summary>
    private static bool TryGetColumnAlias(SqlExpr column, out string alias)
    {
        alias = string.Empty;
        if (column is not TSqlQualifiedNameExpr qualified)
        {
            return true;
        }

        alias = CommonUtils.StripIdentifierDelimiters(qualified.Left.GetName(NameFormat.CS_IDENTIFIER));
        return IsUnquotedTargetIdentifier(alias);
    }

    /// <summary>
    /// When the column symbol's owner is a mapped built-in view or table, only that owner decides
    /// the answer. Otherwise a non-empty alias must map to a built-in source whose symbol is
    /// sys.procedures.
    /// </summary>
    private static bool IsProceduresColumn(
        SqlExpr column,
        string alias,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper)
    {
        if (ctx.SymbolResolver is not { } resolver)
        {
            return false;
        }

        string columnName = column switch
        {
            TSqlQualifiedNameExpr qualified => qualified.GetName(NameFormat.CS_IDENTIFIER),
            TSqlSingleNameExpr single => single.GetName(NameFormat.CS_IDENTIFIER),
            _ => string.Empty
        };
        if (resolver.GetSymbol<IColumnSymbol>(columnName)?.Parent is IDdlSymbol owner
            && mapper.IsBuiltinViewOrTable(owner))
        {
            return IsProceduresCatalog(owner);
        }

        return !string.IsNullOrEmpty(alias)
            && SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(
                ctx, mapper, alias, out string sourceKey)
            && resolver.GetSymbol<IDdlSymbol>(sourceKey) is { } source
            && IsProceduresCatalog(source);
    }

    /// <summary>
    /// Both names go through the shared identifier comparer, so case handling follows that
    /// comparer.
    /// </summary>
    private static bool IsProceduresCatalog(IDdlSymbol symbol)
        => TSqlSystemTablesUtilities.IdentifierComparer.Equals(symbol.SchemaName, "sys")
            && TSqlSystemTablesUtilities.IdentifierComparer.Equals(symbol.ObjectName, "procedures");
}
