/*
 * Helpers the Oracle-to-Snowflake conversion uses to classify Oracle custom types and rewrite how
 * they are used. Type names are mapped to a CustomTypeKind by exact schema and name matching.
 * Structured types resolved through ctx.SymbolResolver are flattened into cast and aliased
 * semi-structured accesses, or into single attribute reads. IsMissingFromConversionInput and
 * IsMissingUserDefinedTypeName first rule out UUID, built-in package types and declarations in
 * enclosing PL/SQL, then check for missing objects or unresolved symbols to decide whether a type
 * reference lies outside the input. Quotes are stripped through NameManipulationUtils before names
 * are compared.
 */
namespace Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;

public static class OraCustomTypeUsageTransformationUtils
{
    private static readonly SqlEmit SQL = SqlEmit.Instance;
    private static readonly SfEmit SF = SfEmit.Instance;
    /// <summary>
    /// These constants serve as constant patterns in GetKindForCustomType as well as in the XMLTYPE
    /// name checks.
    /// </summary>
    private const string XmlTypeName = "XMLTYPE";
    private const string XmlTypeOwner = "SYS";
    private const string AqSigPropTypeName = "AQ$_SIG_PROP";
    private const string AqRecipientsTypeName = "AQ$_RECIPIENTS";
    private const string AqJmsMessageTypeName = "AQ$_JMS_MESSAGE";

    public enum CustomTypeCategory
    {
        RECORD,
        SUBTYPE,
        STRUCTURED,
        VARRAY,
        ASSOCIATIVEARRAY,
        NESTEDTABLE,
        UNDEFINED
    }

    /// <summary>
    /// IsMissingFromConversionInput compares a decoration's stored int against
    /// (int)USERDEFINEDTYPE, so the numeric order of these members matters.
    /// </summary>
    public enum CustomTypeKind
    {
        USERDEFINEDTYPE,
        UNRECOGNIZEDSYSTEMTYPE,
        ANYTYPE,
        ANYDATA,
        ANYDATASET,
        XMLTYPE,
        SDO_GEOMETRY_TYPE,
        SDO_GEORASTER_TYPE,
        SDO_TOPO_GEOMETRY_TYPE,
        URITYPE,     // Includes URITYPE, DBURITYPE, HTTPURITYPE, XDBURITYPE
        SYSREFCURSOR,
        AQ_SIG_PROP_TYPE,
        AQ_RECIPIENTS_TYPE,
        AQ_JMS_MESSAGE_TYPE
    }

    /// <summary>
    /// The name is formatted with its type qualifier before delegating, so a reference such as
    /// SYS.XMLTYPE reaches the split with both of its parts.
    /// </summary>
    public static bool IsBuiltInXmlTypeName(ISqlName name)
    {
        return IsBuiltInXmlTypeName(name.GetName(NameFormat.NameWithTypeQualifier));
    }

    public static bool IsBuiltInXmlTypeName(string name)
    {
        if (name == null)
        {
            return false;
        }

        // Only XMLTYPE or SYS.XMLTYPE is accepted. For example, "SYS.XMLTYPE" splits into 2 parts
        // and both must match, while "A.SYS.XMLTYPE" has 3 parts and yields false.
        var parts = name.Split('.');
        return parts.Length switch
        {
            1 => IsOracleIdentifier(parts[0], XmlTypeName),
            2 => IsOracleIdentifier(parts[0], XmlTypeOwner) && IsOracleIdentifier(parts[1], XmlTypeName),
            _ => false
        };
    }

    /// <summary>
    /// Splits at the last dot. The trailing segment must equal memberName, and the part before it
    /// must be XMLTYPE or SYS.XMLTYPE. For SYS.XMLTYPE.CREATEXML with memberName CREATEXML, the
    /// owner is SYS.XMLTYPE and the result is true. A name with no dot returns false.
    /// </summary>
    public static bool IsBuiltInXmlTypeMember(ISqlName name, string memberName)
    {
        var qualifiedName = name.GetName(NameFormat.NameWithTypeQualifier);
        var memberSeparator = qualifiedName.LastIndexOf('.');
        if (memberSeparator < 0 || !IsOracleIdentifier(qualifiedName[(memberSeparator + 1)..], memberName))
        {
            return false;
        }

        var ownerName = qualifiedName[..memberSeparator];
        var parts = ownerName.Split('.');
        return parts.Length switch
        {
            1 => IsOracleIdentifier(parts[0], XmlTypeName),
            2 => IsOracleIdentifier(parts[0], XmlTypeOwner) && IsOracleIdentifier(parts[1], XmlTypeName),
            _ => false
        };
    }

    /// <summary>
    /// The comparison is ordinal, so after quote handling the source must match expected character
    /// for character, including case.
    /// </summary>
    private static bool IsOracleIdentifier(string source, string expected)
    {
        return string.Equals(NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(source), expected, StringComparison.Ordinal);
    }

    /// <summary>
    /// The null-conditional chain returns null, rather than throwing, when there is no names list
    /// or the list is empty.
    /// </summary>
    public static string TryGetFirstVariableName(OraPlVariableDeclaration node)
    {
        return node.VariablesNames?.Names?.FirstOrDefault()?.GetName(NameFormat.NameWithTypeQualifier);
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so callers must pass unquoted parts and "" for an
    /// absent schema. A null schema falls through to USERDEFINEDTYPE. SYS names not listed become
    /// UNRECOGNIZEDSYSTEMTYPE, and any other owner, for example ("MDSYS", "FOO"), becomes
    /// USERDEFINEDTYPE.
    /// </summary>
    public static CustomTypeKind GetKindForCustomType((string Schema, string TypeName) customTypeName)
    {
        return customTypeName switch
        {
            // System types without schema
            ("", XmlTypeName) => CustomTypeKind.XMLTYPE,
            ("", "ANYTYPE") => CustomTypeKind.ANYTYPE,
            ("", "ANYDATA") => CustomTypeKind.ANYDATA,
            ("", "ANYDATASET") => CustomTypeKind.ANYDATASET,
            ("", "URITYPE" or "DBURITYPE" or "HTTPURITYPE" or "XDBURITYPE") => CustomTypeKind.URITYPE,

            // Standard Oracle system types with schema
            ("SYS", "ANYTYPE") => CustomTypeKind.ANYTYPE,
            ("SYS", "ANYDATA") => CustomTypeKind.ANYDATA,
            ("SYS", "ANYDATASET") => CustomTypeKind.ANYDATASET,
            ("SYS", XmlTypeName) => CustomTypeKind.XMLTYPE,
            ("SYS", "URITYPE" or "DBURITYPE" or "HTTPURITYPE" or "XDBURITYPE") => CustomTypeKind.URITYPE,
            ("SYS", "SDO_GEOMETRY") => CustomTypeKind.SDO_GEOMETRY_TYPE,
            ("SYS", "SDO_GEORASTER") => CustomTypeKind.SDO_GEORASTER_TYPE,
            ("SYS", "SDO_TOPO_GEOMETRY") => CustomTypeKind.SDO_TOPO_GEOMETRY_TYPE,
            ("SYS", AqSigPropTypeName) => CustomTypeKind.AQ_SIG_PROP_TYPE,
            ("SYS", AqRecipientsTypeName) => CustomTypeKind.AQ_RECIPIENTS_TYPE,
            ("SYS", AqJmsMessageTypeName) => CustomTypeKind.AQ_JMS_MESSAGE_TYPE,
            ("MDSYS", "SDO_GEOMETRY") => CustomTypeKind.SDO_GEOMETRY_TYPE,
            ("MDSYS", "SDO_GEORASTER") => CustomTypeKind.SDO_GEORASTER_TYPE,
            ("MDSYS", "SDO_TOPO_GEOMETRY") => CustomTypeKind.SDO_TOPO_GEOMETRY_TYPE,

            // Known Oracle system types without schema
            ("", "SDO_GEOMETRY") => CustomTypeKind.SDO_GEOMETRY_TYPE,
            ("", "SDO_GEORASTER") => CustomTypeKind.SDO_GEORASTER_TYPE,
            ("", "SDO_TOPO_GEOMETRY") => CustomTypeKind.SDO_TOPO_GEOMETRY_TYPE,
            ("", "SYS_REFCURSOR") => CustomTypeKind.SYSREFCURSOR,

            // Any other type owned by SYS
            ("SYS", _) => CustomTypeKind.UNRECOGNIZEDSYSTEMTYPE,
            _ => CustomTypeKind.USERDEFINEDTYPE
        };
    }

    /// <summary>
    /// Flattens a structured custom type into columnsExpressions. For each declared attribute it
    /// builds a semi-structured access on currrentAccessExpression. Attributes of a user-defined
    /// type are recursed into with that access as the new base; any other attribute is cast to its
    /// converted Oracle type and aliased with its own name. If the type does not resolve to a
    /// member-names kind, a single expression is added instead.
    /// </summary>
    public static void AddColumnsFromType(
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        List<SqlExpr> columnsExpressions,
        string typeName,
        SqlExpr currrentAccessExpression,
        ISqlCompound originalColumn)
    {
        var customTypeSymbol = ctx.SymbolResolver.GetSymbol<ISqlCustomTypeSymbol>(typeName);

        if (customTypeSymbol is not null && customTypeSymbol.Kind is ISqlMemberNamesSymbol sqlMemberNamesSymbol)
        {
            foreach (var typeElementName in sqlMemberNamesSymbol.TypeElementNameList)
            {
                var nameToAcces = SQL.SimpleName(typeElementName);
                // The attribute is looked up inside the type's own symbol scope, using a key built
                // from its declared name.
                var typeColumn = (customTypeSymbol as SqlTopLevelCustomTypeSymbol).GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(typeElementName), null, null) as ColumnSymbol;
                var name = SF.SemiStructuredAccessExpression(currrentAccessExpression, nameToAcces);
                // Recursion stops at attributes whose type is not user-defined. A leaf's alias is
                // only its own attribute name, not the full access path.
                if (typeColumn.Type is SqlUserDefinedSymbolType)
                {
                    AddColumnsFromType(ctx, ewiProcessor, columnsExpressions, typeColumn.Type.Name, name, originalColumn);
                }
                else
                {
                    var sqlTypeCast = OraDataTypesConversionUtils.GetOraTypeCast(typeColumn.Type.Value);

                    var exp = SQL.ExplicitCast(name, sqlTypeCast);
                    columnsExpressions.Add(SQL.ExprAlias(exp, SQL.AsClause(nameToAcces, true)));
                }
            }
        }
        else
        {
            // For an unresolvable type the access expression is passed through unchanged. If it is
            // a semi-structured access, it is aliased with its member name so that the output
            // column keeps the attribute's name.
            var unparsableUserTypeExpr = currrentAccessExpression;
            if (currrentAccessExpression is SfSemiStructuredAccessExpression semiStructuredAccess)
            {
                unparsableUserTypeExpr = SQL.ExprAlias(currrentAccessExpression, SQL.AsClause(semiStructuredAccess.MemberName, true));
            }

            // The unsupported-type EWI is attached only when the node being converted is a select
            // body. In other cases the expression is added without it.
            if (ctx.OriginalNode is SqlSelectBody)
            {
                ewiProcessor.AddEwiDecoration(unparsableUserTypeExpr, originalColumn, ctx, IssueName.UserDefinedTypeVariableNotSupported, default, typeName);
            }
            columnsExpressions.Add(unparsableUserTypeExpr);
        }
    }

    /// <summary>
    /// Rewrites reads of the form (col).attr, where col resolves to a column of a structured
    /// user-defined type, into a cast of a semi-structured access. The shape checks run on
    /// original, while the output is built from the converted node. The method returns false,
    /// leaving attributeRead null, for any other shape, an unresolved symbol, an unknown attribute,
    /// or an attribute whose own type is user-defined.
    /// </summary>
    public static bool TryBuildAdtColumnAttributeRead(SqlMemberAccessExpr node, SqlMemberAccessExpr original, OraToSnowContext ctx, out SqlExpr attributeRead)
    {
        attributeRead = null;

        if (original.Owner is not SqlParenthesizedExpr parenthesizedOwner || parenthesizedOwner.GetExpr() is not SqlExprName rowValueName)
        {
            return false;
        }

        var rowValueSymbolKey = SqlSymbolKeyFactory.Instance.CreateKey(rowValueName.GetName(NameFormat.NameWithTypeQualifier));
        if (ctx.SymbolResolver.GetSymbol(rowValueSymbolKey) is not ColumnSymbol { Type: SqlUserDefinedSymbolType customType })
        {
            return false;
        }

        if (ctx.SymbolResolver.GetSymbol<ISqlCustomTypeSymbol>(customType.Name) is not SqlTopLevelCustomTypeSymbol { Kind: ISqlMemberNamesSymbol structuredType } customTypeSymbol)
        {
            return false;
        }

        // The declared spelling is what gets used: accessing (c).city finds CITY when the type
        // declares CITY, because the comparison ignores case.
        var declaredAttributeName = FindDeclaredAttributeName(structuredType, original.Member.GetName(NameFormat.NameWithTypeQualifier));
        if (declaredAttributeName is null || customTypeSymbol.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(declaredAttributeName), null, null) is not ColumnSymbol { Type: not SqlUserDefinedSymbolType } attributeSymbol)
        {
            return false;
        }

        // The converted owner may still be wrapped in parentheses. Unwrapping it makes the access
        // apply to the inner expression.
        var owner = node.Owner is SqlParenthesizedExpr parenthesizedNodeOwner ? parenthesizedNodeOwner.GetExpr() : node.Owner;
        var aliasedRead = SF.SemiStructuredAccessExpression(owner, SQL.SimpleName(declaredAttributeName));
        attributeRead = SQL.ExplicitCast(aliasedRead, OraDataTypesConversionUtils.GetOraTypeCast(attributeSymbol.Type.Value));
        return true;
    }

    /// <summary>
    /// Returns the first declared element name that equals accessedName after quote handling,
    /// ignoring case, or null when none matches.
    /// </summary>
    private static string FindDeclaredAttributeName(ISqlMemberNamesSymbol structuredType, string accessedName)
    {
        var normalized = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(accessedName);
        return structuredType
            .TypeElementNameList
            .FirstOrDefault(name => string.Equals(NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(name), normalized, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Returns true at the first column whose type classifies as USERDEFINEDTYPE. Columns without a
    /// user-defined type, or with a recognized system kind, are skipped. A null symbol or a null
    /// element list yields false.
    /// </summary>
    public static bool IsTableWithCustomType(ITableSymbol tableSymbol)
    {
        if (tableSymbol?.TypeElementNameList is null) { return false; }

        foreach (var typeElementName in tableSymbol.TypeElementNameList)
        {
            if (tableSymbol.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(typeElementName)) is not ColumnSymbol {Type: SqlUserDefinedSymbolType customType } columnSymbol) { continue; }

            NameManipulationUtils.GetNameParts(customType.CustomType, out var schemaName, out var typeName);
            schemaName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(schemaName);
            typeName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(typeName);

            if (GetKindForCustomType((schemaName, typeName)) == CustomTypeKind.USERDEFINEDTYPE) { return true; }
        }

        return false;
    }

    /// <summary>
    /// Indicates whether a user-defined type reference should be reported as using
    /// an Oracle type outside the conversion input. Structural types still need type
    /// metadata, while scrubbed PL/SQL declarations remain local context references.
    /// </summary>
    public static bool IsMissingFromConversionInput(this SqlUserDefinedType type, OraToSnowContext ctx)
    {
        // Only references decorated as USERDEFINEDTYPE are candidates. The decoration is an int
        // compared against the enum's numeric value.
        if (Decorations.GetDecorationCustomTypeKind(type, ctx.ItemInstance) != (int)CustomTypeKind.USERDEFINEDTYPE)
        {
            return false;
        }

        var typeName = type.TypeName.GetName(NameFormat.NameWithTypeQualifier);
        // UUID and built-in package, JSON object and PL/JSON type names count as present even
        // though the input does not define them.
        if (IsSnowflakeUuidTypeName(typeName) ||
            IsKnownNamedBuiltinOrPackageType(typeName, ctx.SymbolResolver))
        {
            return false;
        }

        // Both the type-qualified and the schema-qualified spellings are tried, and a match under
        // either one counts as a local declaration.
        if (IsDeclaredInEnclosingPlSql(typeName, ctx) ||
            IsDeclaredInEnclosingPlSql(type.TypeName.GetName(NameFormat.NameWithSchemaQualifier), ctx))
        {
            return false;
        }

        // The type is missing when its name references an object reported as missing, or when none
        // of the local, public and implicit-schema lookups resolves it.
        return OraToSnowFunctionUtils.ReferencesMissingObject(typeName, ctx) ||
            GetLocalPublicImplicitSchemaSymbol(type, ctx) is null;
    }

    /// <summary>
    /// Checks a structured type name without requiring a source type reference.
    /// Declaration paths use this to treat the declaration itself as the type annotation.
    /// </summary>
    public static bool IsMissingUserDefinedTypeName(string typeName, OraToSnowContext ctx)
    {
        // Unlike the extension above, there is no decoration check and only one spelling is
        // tested. A null or empty name is never reported as missing.
        if (string.IsNullOrEmpty(typeName) ||
            IsSnowflakeUuidTypeName(typeName) ||
            IsKnownNamedBuiltinOrPackageType(typeName, ctx.SymbolResolver))
        {
            return false;
        }

        if (IsDeclaredInEnclosingPlSql(typeName, ctx))
        {
            return false;
        }

        // Here presence requires a record or row type, a structured custom type, or a collection
        // definition; any other symbol of that name does not count.
        return OraToSnowFunctionUtils.ReferencesMissingObject(typeName, ctx) ||
            !HasTypeDefinition(typeName, ctx.SymbolResolver);
    }

    /// <summary>
    /// Checks only enclosing PL/SQL declarations whose type names were scrubbed
    /// during pre-processing, such as collections and records.
    /// </summary>
    public static bool IsDeclaredInEnclosingPlSql(string name, OraToSnowContext ctx)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // Every ancestor of the current node is checked, stopping at the first that records name
        // as a declared PL type.
        foreach (var parent in ctx.GetParents())
        {
            if (OraDecorations.HasDeclaredPlTypeName(parent, ctx.ItemInstance, name))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsInTableStatement(OraToSnowContext ctx)
    {
        var parents = ctx.GetParents();
        // True when any ancestor is a CREATE TABLE or an Oracle ALTER TABLE statement.
        return parents.HasOfType<SqlCreateTable>(ctx) ||
            parents.HasOfType<OraAlterTableStatement>(ctx);
    }

    /// <summary>
    /// SnowFlake treats UUID as a native type instead of an Oracle structured type.
    /// </summary>
    private static bool IsSnowflakeUuidTypeName(string typeName)
    {
        // Matches the whole name, ignoring case; a qualified name such as X.UUID does not match.
        return string.Equals(typeName, "UUID", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsKnownNamedBuiltinOrPackageType(string typeName, IAnsiSymbolResolver symbolResolver)
    {
        return IsOracleBuiltInPackageQualifiedTypeName(typeName) ||
            BuiltInPackages.OraJsonObjectTypeApiUtils.IsJsonObjectTypeName(typeName) ||
            BuiltInPackages.OraPljsonApiUtils.IsPljsonTypeName(typeName) ||
            OraBuiltInPackageUtils.IsBuiltInPackageCustomType(typeName, symbolResolver) ||
            OraBuiltInPackageUtils.IsBuiltInPackageCollection(typeName, symbolResolver);
    }

    /// <summary>
    /// Recognizes built-in package types without enumerating package-specific names.
    /// </summary>
    private static bool IsOracleBuiltInPackageQualifiedTypeName(string typeName)
    {
        // Only the qualifier is examined. An unqualified name has no package and returns false.
        NameManipulationUtils.GetNameParts(typeName, out var packageName, out _);
        if (string.IsNullOrEmpty(packageName))
        {
            return false;
        }

        // Every "SYS." occurrence is removed regardless of case, so "sys.DBMS_SQL" becomes
        // DBMS_SQL and matches the DBMS_ prefix.
        packageName = packageName.Replace("SYS.", string.Empty, StringComparison.OrdinalIgnoreCase);
        return packageName.StartsWith("DBMS_", StringComparison.OrdinalIgnoreCase) ||
            packageName.StartsWith("UTL_", StringComparison.OrdinalIgnoreCase) ||
            packageName.StartsWith("OWA_", StringComparison.OrdinalIgnoreCase) ||
            packageName.Equals("HTP", StringComparison.OrdinalIgnoreCase) ||
            packageName.Equals("STANDARD", StringComparison.OrdinalIgnoreCase);
    }

    private static bool HasTypeDefinition(string typeName, IAnsiSymbolResolver symbolResolver)
    {
        return OraRecordsUtils.IsRecordOrRowType(typeName, symbolResolver, out _) ||
            OraRecordsUtils.IsStructuredCustomType(typeName, symbolResolver, out _) ||
            OraCollectionHelper.IsCollection(symbolResolver, typeName);
    }

    /// <summary>
    /// Resolves a type reference as a local symbol, then as a public symbol,
    /// then with the implicit schema applied.
    /// </summary>
    public static ISymbol GetLocalPublicImplicitSchemaSymbol(SqlUserDefinedType node, OraToSnowContext ctx)
    {
        // The ?? chain stops at the first non-null result, so a local type hides a public or
        // schema type with the same name.
        return GetLocalTypeSymbol(node.TypeName, ctx) ??
            GetPublicTypeSymbol(node.TypeName, ctx) ??
            GetSchemaTypeSymbol(node.TypeName, ctx);
    }

    /// <summary>
    /// Resolves a name as a type declared in the current program.
    /// </summary>
    private static ISymbol GetLocalTypeSymbol(SqlName nodeName, OraToSnowContext ctx)
    {
        // The local lookup uses the schema-qualified spelling through a symbol key. The public
        // lookup below uses the type-qualified spelling through the generic GetSymbol overload.
        var typeName = nodeName.GetName(NameFormat.NameWithSchemaQualifier);
        return ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(typeName));
    }

    private static ISymbol GetPublicTypeSymbol(SqlName nodeName, OraToSnowContext ctx)
    {
        var typeName = nodeName.GetName(NameFormat.NameWithTypeQualifier);
        return ctx.SymbolResolver.GetSymbol<ISymbol>(typeName);
    }

    private static ISymbol GetSchemaTypeSymbol(SqlName nodeName, OraToSnowContext ctx)
    {
        // A name written without a schema is resolved under the schema that OraNameProvider
        // derives from ctx.
        var typeName = OraNameProvider.GetElementNameWithImplicitSchema(nodeName, ctx);
        return ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(typeName));
    }
}
