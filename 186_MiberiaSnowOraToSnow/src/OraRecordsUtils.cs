/*
 * Classifies SQL AST nodes and names as Oracle record, %ROWTYPE or structured CREATE TYPE object
 * types, using OraTypeSolver and the symbol resolver. It also supplies the field or column names
 * and normalized field keys used to compare such types. Name-based checks go through
 * ResolvesToTypes, which tries the name as written and then, for a dotted name, retries after
 * replacing its qualifier with an owner found through package synonyms. IsExprObjectLike tries the
 * record/row-type check before the structured-object check, so a record match takes precedence.
 * The class keeps no state besides the shared SqlEmit instance.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

public static class OraRecordsUtils 
{
    /// <summary>
    /// Used here only to wrap the first member-access name in a single-name expression for the
    /// fallback lookup in IsObjectLikeMemberAccess.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Detects expressions whose type resolves to an Oracle record type or a %ROWTYPE access.
    /// </summary>
    public static bool IsExprRecordOrRowType(IAst node, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol) 
    {
        // Assigned before the switch so the out value stays null when no arm matches; arms that
        // call another check overwrite it.
        symbol = null;

        // Simple names are resolved directly by OraTypeSolver, while dotted and member-access
        // forms take the string path, which adds the synonym fallback. Host parameters and
        // arguments recurse on their inner expression.
        return node switch
        {
            SqlSingleNameExpr name => OraTypeSolver.Instance.IsType(name, key => symbolResolver.GetSymbol(key), out symbol, typeof(IOraRecordCustomTypeSymbol), typeof(OraRowTypeAccessSymbol)),
            SqlSimpleName name => OraTypeSolver.Instance.IsType(name, key => symbolResolver.GetSymbol(key), out symbol, typeof(IOraRecordCustomTypeSymbol), typeof(OraRowTypeAccessSymbol)),
            SqlMemberAccessExpr memberAccess => IsRecordOrRowType(memberAccess, symbolResolver, out symbol),
            SqlDotName dotName => IsRecordOrRowType(dotName, symbolResolver, out symbol),
            SqlHostParameterName hostParameter => IsExprRecordOrRowType(hostParameter.Identifier, symbolResolver, out symbol),
            SqlArgument argument => IsExprRecordOrRowType(argument.Expr, symbolResolver, out symbol),
            _ => false
        };
    }

    /// <summary>
    /// Detects record or row-type expressions, as well as expressions of a structured
    /// CREATE TYPE object type.
    /// </summary>
    public static bool IsExprObjectLike(IAst node, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol)
    {
        // Record and row types are tried first, so when both checks could match, the record or
        // row-type symbol is the one returned.
        if (IsExprRecordOrRowType(node, symbolResolver, out symbol))
        {
            return true;
        }

        return IsExprStructuredObjectType(node, symbolResolver, out symbol);
    }

    /// <summary>
    /// Any custom-typed name whose name matches a structured CREATE TYPE object-type symbol.
    /// </summary>
    public static bool IsStructuredCustomType(string? name, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol)
    {
        symbol = null;
        // A null or empty name returns false with symbol left null, without querying the resolver.
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        return symbolResolver.IsTypeOf<SqlStructuredCustomSymbolType>(name, out symbol);
    }

    /// <summary>
    /// Owner-prefixed package object-type variables may not resolve through OraTypeSolver;
    /// fall back to the first name of the member access.
    /// </summary>
    public static bool IsObjectLikeMemberAccess(SqlMemberAccessExpr memberAccess, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol)
    {
        // The owner expression is tried first. Only when the owner is not object-like is the first
        // name of the access wrapped as a single name and tried.
        if (IsExprObjectLike(memberAccess.Owner, symbolResolver, out symbol))
        {
            return true;
        }

        return IsExprObjectLike(Sql.SingleNameExpr(memberAccess.Names.FirstOrDefault()), symbolResolver, out symbol);
    }

    public static bool IsRecordOrRowType(ISqlName? node, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol)
    {
        // A null node passes a null name, which ResolvesToTypes rejects.
        return IsRecordOrRowType(node?.GetName(), symbolResolver, out symbol);
    }

    public static bool IsRecordOrRowType(string? name, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol)
    {
        return ResolvesToTypes(name, symbolResolver, out symbol, typeof(IOraRecordCustomTypeSymbol), typeof(OraRowTypeAccessSymbol));
    }

    /// <summary>
    /// Tries the name as written, then the synonym-rewritten name. Both failure paths end by
    /// setting symbol to null.
    /// </summary>
    private static bool ResolvesToTypes(string? name, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol, params Type[] types)
    {
        if (!string.IsNullOrEmpty(name))
        {
            if (OraTypeSolver.Instance.IsType(name, key => symbolResolver.GetSymbol(key), out symbol, types))
            {
                return true;
            }

            // Example: for app_syn.rec_t, if the qualifier app_syn resolves to owner app.pkg, the
            // retry looks up app.pkg.rec_t.
            if (TryResolveSynonymQualifiedName(name, symbolResolver, out var realName)
                && OraTypeSolver.Instance.IsType(realName, key => symbolResolver.GetSymbol(key), out symbol, types))
            {
                return true;
            }
        }

        symbol = null;
        return false;
    }

    public static IEnumerable<string> GetRecordFieldNames(ISqlSymbolType symbol, IAnsiSymbolResolver symbolResolver, string? implicitSchema)
    {
        // Record types yield their declared element names, and %ROWTYPE accesses yield the
        // referenced table's column names. Any other symbol yields an empty sequence.
        return symbol switch
        {
            IOraRecordCustomTypeSymbol { TypeElementNameList: var elementList } => elementList,
            OraRowTypeAccessSymbol rowTypeAccess =>
                GetTableColumnNames(rowTypeAccess.ReferenceElement, symbolResolver, implicitSchema),
            _ => Array.Empty<string>()
        };
    }

    public static IEnumerable<string> GetTableColumnNames(
        string name, IAnsiSymbolResolver symbolResolver, string? implicitSchema)
    {
        // Looks up the name as given, then prefixed with implicitSchema; with a null
        // implicitSchema the second key is ".name". A table that is not found gives an empty list,
        // not null.
        var table = symbolResolver.GetSymbol<ITableSymbol>(name)
                    ?? symbolResolver.GetSymbol<ITableSymbol>($"{implicitSchema}.{name}");
        return table?.TypeElementNameList ?? ImmutableList.Create<string>();
    }

    /// <summary>
    /// PL record identifiers compare case-insensitively after normalization.
    /// </summary>
    public static bool HaveSameRecordFieldKeys(IEnumerable<string> first, IEnumerable<string> second)
    {
        // Order and count both matter: the sequences must have the same length, and the
        // normalized, upper-cased keys must match ordinally at each position.
        return first.Select(GetRecordFieldKey)
            .SequenceEqual(second.Select(GetRecordFieldKey), StringComparer.Ordinal);
    }

    private static string? GetRecordFieldKey(string? fieldName)
    {
        // Null field names stay null, so two nulls at the same position compare equal under the
        // ordinal comparer.
        return fieldName is null ? null : OraIdentifierUtils.NormalizeIdentifier(fieldName).ToUpperInvariant();
    }

    public static bool IsRowTypeBackedTypeAttribute(SqlTypeAttribute? dataType, IAnsiSymbolResolver symbolResolver)
    {
        if (dataType is null)
        {
            return false;
        }

        // Since && binds tighter than ||, this is true for the postfix %ROWTYPE form, or when the
        // anchored name of a %TYPE form resolves to a row-type access symbol, which includes a
        // synonym-qualified name.
        return IsRowTypeAttribute(dataType)
               || GetTypeAttributeName(dataType) is { } typeName
               && ResolvesToTypes(typeName.GetName(), symbolResolver, out _, typeof(OraRowTypeAccessSymbol));
    }

    /// <summary>
    /// Detects the postfix row-type spelling (for example, <c>table_name%ROWTYPE</c>).
    /// </summary>
    public static bool IsRowTypeAttribute(SqlTypeAttribute? dataType)
    {
        return dataType is OraPlTypeAttributeAccess { Keyword.Kind: Miberia.Ora.Sql.Ast.Keyword.Rowtype };
    }

    /// <summary>
    /// Extracts the anchored name from either attribute access form
    /// (<c>compound%TYPE</c> or <c>%TYPE(compound)</c>).
    /// </summary>
    public static ISqlName? GetTypeAttributeName(SqlTypeAttribute? dataType)
    {
        // Other attribute shapes yield null, including a %TYPE(...) reference whose data type is
        // not user-defined.
        return dataType switch
        {
            OraPlTypeAttributeAccess attributeAccess => attributeAccess.Name,
            OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType userDefinedType } => userDefinedType.TypeName,
            _ => null
        };
    }

    /// <summary>
    /// Resolves the qualifier of a dotted name to its owner through package synonyms
    /// (handled by <see cref="OraPackageSynonymResolution"/>), keeping the last part.
    /// </summary>
    private static bool TryResolveSynonymQualifiedName(string name, IAnsiSymbolResolver symbolResolver, out string realName)
    {
        // realName stays equal to the input on every false return.
        realName = name;
        var lastDot = name.LastIndexOf('.');
        // Rejects a name with no dot, a leading dot or a trailing dot, since the qualifier or the
        // last part would be empty. Example: "a.b.c" splits at index 3 into qualifier "a.b" and
        // last part "c".
        if (lastDot <= 0 || lastDot == name.Length - 1)
        {
            return false;
        }

        var objectQualifier = name[..lastDot];
        var routineName = name[(lastDot + 1)..];
        // An unresolved qualifier or an empty owner leaves the name unchanged and reports false.
        if (!OraPackageSynonymResolution.TryResolveOwner(objectQualifier, symbolResolver, out var packageOwner)
            || string.IsNullOrEmpty(packageOwner))
        {
            return false;
        }

        realName = $"{packageOwner}.{routineName}";
        return true;
    }

    public static ISqlName? GetValueName(SqlExpr value)
    {
        // A member access contributes its owner only when that owner is itself a name; otherwise
        // the result is null. Host parameters unwrap to their identifier.
        return value switch
        {
            SqlMemberAccessExpr { Owner: ISqlName owner } => owner,
            SqlMemberAccessExpr => null,
            SqlSingleNameExpr singleName => singleName,
            SqlExprName exprName => exprName,
            SqlHostParameterName hostParameter => GetValueName(hostParameter.Identifier),
            _ => null
        };
    }

    /// <summary>
    /// Declared member keys for structured CREATE TYPE objects.
    /// Returns false when no declared names are given.
    /// </summary>
    public static bool TryGetStructuredObjectFieldKeys(
        IReadOnlyList<string>? declaredNames,
        out List<string> keys)
    {
        // keys is always a fresh list, so it is usable even after a false return. An empty but
        // non-null list of names returns true with no keys.
        keys = new List<string>();
        if (declaredNames is null)
        {
            return false;
        }

        foreach (var declaredName in declaredNames)
        {
            keys.Add(GetStructuredObjectFieldKey(declaredName));
        }

        return true;
    }

    /// <summary>
    /// Strips one quoting layer from object-type attribute names.
    /// </summary>
    public static string GetStructuredObjectFieldKey(string declaredName)
    {
        // Doubled quotes are collapsed to one only when the declared name both starts and ends
        // with a double quote. Otherwise the result of StripIdentifierDelimiters is returned
        // unchanged.
        var stripped = CommonUtils.StripIdentifierDelimiters(declaredName);
        if (declaredName.StartsWith('"') && declaredName.EndsWith('"'))
        {
            return stripped.Replace("\"\"", "\"", StringComparison.Ordinal);
        }

        return stripped;
    }

    private static bool IsExprStructuredObjectType(IAst node, IAnsiSymbolResolver symbolResolver, out ISqlSymbolType? symbol)
    {
        symbol = null;
        if (node is SqlExpr expr)
        {
            // A user-defined result type is judged by its type name. If that type is not
            // structured, the method returns false without trying the node's own name.
            var resolved = OraTypeSolver.Instance.GetType(expr, key => symbolResolver.GetSymbol(key)) as SqlUserDefinedSymbolType;
            if (resolved is not null)
            {
                return IsStructuredCustomType(resolved.Name, symbolResolver, out symbol);
            }
        }

        // This fallback is reached for non-expression nodes and for expressions whose type is not
        // user-defined; it treats the node as a declared name.
        return node is ISqlName declName
               && IsStructuredCustomType(declName.GetName(), symbolResolver, out symbol);
    }
}
