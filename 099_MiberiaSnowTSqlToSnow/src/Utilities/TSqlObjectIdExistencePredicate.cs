/*
 * Recognizes T-SQL predicates that test whether a database object exists and returns the OBJECT_ID
 * call they test. The predicate can be OBJECT_ID(...) IS [NOT] NULL, a not-equal comparison with
 * zero, or an EXISTS probe over sys.objects, sys.tables or sysobjects. TryRead is the general
 * entry point: it strips parentheses and NOTs, tracks polarity and sends EXISTS probes through
 * ReadCatalogProbe. Catalog probes pass through TryReadCatalogFilter and TryGetCatalog to check
 * the query shape and learn the view's id and type columns. ReadIdFilter and ReadIdEquality then
 * locate the id comparison, and AsNamedObjectIdCall checks the literal object name against the
 * catalog's database. No mutable state is shared; the only static fields are read-only lookups.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlObjectIdExistencePredicate
{
    /// <summary>
    /// Column names differ by catalog: sys.objects and sys.tables expose object_id and type, while
    /// sysobjects exposes id and has both type and xtype.
    /// </summary>
    private const string ObjectIdColumn = "object_id";
    private const string SysObjectsIdColumn = "id";
    private const string TypeColumn = "type";
    private const string SysObjectsTypeColumn = "xtype";
    private const string SysSchema = "sys";
    private const string DboSchema = "dbo";
    private const string SysObjectsView = "sysobjects";
    private const string ObjectsView = "objects";
    private const string TablesView = "tables";
    /// <summary>
    /// Names starting with this character are temporary objects, which NameIsInCatalogDatabase
    /// accepts only when the catalog belongs to the temporary database.
    /// </summary>
    private const char TemporaryNamePrefix = '#';
    /// <summary>
    /// Every identifier comparison in this class goes through this comparer, so catalog, schema and
    /// column names match the way the T-SQL symbol table keys them.
    /// </summary>
    private static readonly IdentifierNameComparer
        Names = new(TSqlSymbolKeyFactory.Instance);
    /// <summary>
    /// Maps OBJECTPROPERTY property names, ignoring case, to catalog type codes. Any property not
    /// listed makes TryReadObjectKindProperty fail.
    /// </summary>
    private static readonly FrozenDictionary<string, string> ObjectKindProperties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        ["IsView"] = "V",
        ["IsUserTable"] = "U"
    }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// testsPresence is true when the predicate holds for an existing object. For example, NOT
    /// (OBJECT_ID('t') IS NULL) flips polarity once for the NOT and once more for the IS NULL, so
    /// it ends as true (presence).
    /// </summary>
    public static bool TryRead(
        SqlExpr predicate,
        string? temporaryDatabase,
        out SqlFunctionExpr? objectIdCall,
        out bool testsPresence)
    {
        // Polarity starts at presence; every NOT below flips it.
        objectIdCall = null;
        testsPresence = true;

        // Parentheses are removed before and after each NOT, so forms like NOT ((NOT (x))) reach
        // the inner predicate.
        var expression = RemoveGroupingParentheses(predicate);
        while (expression is SqlNot notExpression)
        {
            testsPresence = !testsPresence;
            expression = RemoveGroupingParentheses(notExpression.Expr);
        }

        switch (expression)
        {
            case TSqlIs { Left: var left, Right: SqlLiteralExpr { Literal.Kind: LiteralKind.Null } } isNull:
                objectIdCall = AsObjectIdValue(left);
                // A set Not means IS NOT NULL, which already tests presence, so polarity is left
                // as is.
                if (isNull.Not.HasValue)
                    return objectIdCall is not null;

                // A plain IS NULL is true when the object is missing, so the polarity is inverted.
                testsPresence = !testsPresence;
                return objectIdCall is not null;
            case SqlComparisonOperation comparison when IsNonZeroComparison(comparison):
                // Under SQL three-valued logic, OBJECT_ID('t') <> 0 is NULL rather than false for
                // a missing object, so a negated form would not be true. A negated comparison is
                // therefore kept only when an ISNULL(...,0) wrapper makes it false when absent.
                // NOT (ISNULL(OBJECT_ID('t'),0) <> 0) is accepted with testsPresence false; NOT
                // (OBJECT_ID('t') <> 0) is rejected.
                objectIdCall = ReadNonZeroComparison(comparison, out var falseWhenAbsent);
                if (!testsPresence && !falseWhenAbsent)
                    objectIdCall = null;

                return objectIdCall is not null;
            case SqlExistsPredicate exists:
                // For EXISTS probes, polarity comes from the NOTs alone, and the user-table
                // restriction is ignored here.
                objectIdCall = ReadCatalogProbe(exists, temporaryDatabase, out _);
                return objectIdCall is not null;
            default:
                return false;
        }
    }

    /// <summary>
    /// Accepts only a signed numeric literal whose text parses to zero with invariant float rules,
    /// such as 0, -0, 0.0 or 0e0. Unlike IsZeroValue, it does not strip parentheses.
    /// </summary>
    public static bool IsNumericZero(SqlExpr expression) =>
        expression is SqlSignedNumericLiteral literal &&
        decimal.TryParse(
            literal.Literal.Text,
            NumberStyles.Float,
            CultureInfo.InvariantCulture,
            out var value) &&
        value == 0;

    /// <summary>
    /// Matches a bare scalar subquery such as (SELECT OBJECT_ID('t')). It must select exactly one
    /// column and have no start options, no select body clauses, no ORDER BY, no offset and no
    /// fetch. The single column is returned through column.
    /// </summary>
    public static bool IsSingleValueSelect(SqlSubQuery subquery, out SqlExpr? column)
    {
        column = null;
        if (subquery.QueryExpression is not SqlSelect
            {
                OrderBy.HasValue: false,
                ResultOffset.HasValue: false,
                FetchFirstClause.HasValue: false,
                SelectBody:
                {
                    StartOptions: { Count: 0 },
                    SelectBodyClauses: { Count: 0 },
                    Columns: { Count: 1 }
                } body
            })
            return false;

        column = body.Columns[0];
        return true;
    }

    /// <summary>
    /// Loops so that nested grouping such as ((x)) unwraps fully. A parenthesized list with more
    /// than one expression, such as a row value (a, b), is returned unchanged.
    /// </summary>
    private static SqlExpr RemoveGroupingParentheses(SqlExpr expression)
    {
        while (true)
        {
            switch (expression)
            {
                case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                    expression = parenthesized.Expr[0];
                    continue;
                case SqlParenthesizedBooleanValueExpression parenthesizedBoolean:
                    expression = parenthesizedBoolean.BooleanValueExpression;
                    continue;
                default:
                    return expression;
            }
        }
    }

    /// <summary>
    /// Recurses through scalar subqueries, so (SELECT (OBJECT_ID('t'))) yields the inner call. Only
    /// an unqualified function named OBJECT_ID, in any case, is accepted. The argument count is
    /// checked later, by AsNamedObjectIdCall, for catalog probes only.
    /// </summary>
    private static SqlFunctionExpr? AsObjectIdValue(SqlExpr expression) =>
        RemoveGroupingParentheses(expression) switch
        {
            SqlSubQuery subquery when IsSingleValueSelect(subquery, out var column) =>
                AsObjectIdValue(column!),
            SqlFunctionExpr
            {
                Name: TSqlSingleNameExpr
            } order when FunctionArgumentUtils.CompareFunctionName(
                order,
                "OBJECT_ID",
                StringComparison.OrdinalIgnoreCase) =>
                order,
            _ => null
        };

    /// <summary>
    /// Uses the side opposite the zero; when the right side is zero the left side is taken, even if
    /// both are zero. For 0 &lt;&gt; OBJECT_ID('t') the right side is read.
    /// </summary>
    private static SqlFunctionExpr? ReadNonZeroComparison(
        SqlComparisonOperation comparison,
        out bool falseWhenAbsent)
    {
        falseWhenAbsent = false;
        SqlExpr objectIdValue;
        if (IsZeroValue(comparison.Right))
        {
            objectIdValue = comparison.Left;
        }
        else if (IsZeroValue(comparison.Left))
        {
            objectIdValue = comparison.Right;
        }
        else
        {
            return null;
        }

        objectIdValue = RemoveGroupingParentheses(objectIdValue);
        // Once an ISNULL(x, 0) wrapper is removed, a missing object gives 0 <> 0, which is false
        // rather than NULL. TryRead relies on this to accept a negated comparison.
        if (TryUnwrapIsNullZero(objectIdValue, out var sourceValue))
        {
            objectIdValue = sourceValue!;
            falseWhenAbsent = true;
        }

        return AsObjectIdValue(objectIdValue);
    }

    /// <summary>
    /// Matches ISNULL with exactly two arguments whose second is a zero value, numeric zero or an
    /// empty string, and returns the first argument. ISNULL(OBJECT_ID('t'), '') yields
    /// OBJECT_ID('t').
    /// </summary>
    public static bool TryUnwrapIsNullZero(SqlExpr expression, out SqlExpr? replaced)
    {
        replaced = null;
        if (expression is SqlFunctionExpr
            {
                Name: TSqlSingleNameExpr
            } isNull &&
            FunctionArgumentUtils.CompareFunctionName(
                isNull,
                "ISNULL",
                StringComparison.OrdinalIgnoreCase) &&
            isNull.ArgumentList.Arguments.Count == 2 &&
            isNull.ArgumentList.Arguments[1] is SqlArgument { Expr: var replacement } &&
            IsZeroValue(replacement) &&
            isNull.ArgumentList.Arguments[0] is SqlArgument { Expr: var source })
        {
            replaced = source;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts only the two not-equal node types, without an alias, and with a zero value on at
    /// least one side.
    /// </summary>
    public static bool IsNonZeroComparison(SqlComparisonOperation comparison) =>
        comparison is (SqlDifferent or SqlNotEq) and { Alias.HasValue: false } &&
        (IsZeroValue(comparison.Right) || IsZeroValue(comparison.Left));

    public static bool IsZeroValue(SqlExpr expression)
    {
        var value = RemoveGroupingParentheses(expression);
        // Accepts a numeric zero or an empty string literal once grouping parentheses are removed.
        return IsNumericZero(value) || value is not null && TSqlStringLiteral.TryGetValue(value, out var text) && text.Length == 0;
    }

    /// <summary>
    /// Succeeds only when the EXISTS probe is limited to user tables, either because the catalog is
    /// sys.tables or because the condition ANDs a user-table type filter with the id equality. Any
    /// other probe clears objectIdCall.
    /// </summary>
    public static bool TryReadUserTableCatalogProbe(
        SqlExpr predicate,
        string? temporaryDatabase,
        out SqlFunctionExpr? objectIdCall)
    {
        objectIdCall = null;
        if (RemoveGroupingParentheses(predicate) is not SqlExistsPredicate exists)
            return false;

        objectIdCall = ReadCatalogProbe(exists, temporaryDatabase, out var userTableOnly);
        if (objectIdCall is null || !userTableOnly)
        {
            objectIdCall = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads probes such as EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID('t') AND
    /// OBJECTPROPERTY(object_id, 'IsView') = 1), which yields typeCode "V". sys.tables is rejected
    /// here. The condition must be one AND whose two operands, in either order, are the kind filter
    /// and the id equality.
    /// </summary>
    public static bool TryReadObjectKindCatalogProbe(
        SqlExpr predicate,
        string? temporaryDatabase,
        out SqlFunctionExpr? objectIdCall,
        out string typeCode)
    {
        objectIdCall = null;
        typeCode = string.Empty;
        if (RemoveGroupingParentheses(predicate) is not SqlExistsPredicate exists ||
            !TryReadCatalogFilter(exists, temporaryDatabase, out var condition, out var temporaryCatalog, out var catalogDatabase, out var idColumn, out _, out var listsOnlyUserTables) ||
            listsOnlyUserTables ||
            RemoveGroupingParentheses(condition!) is not SqlAnd conjunction)
        {
            return false;
        }

        SqlExpr? idCondition;
        if (TryReadObjectKindFilter(conjunction.Right, idColumn!, temporaryCatalog, out var leftType))
        {
            idCondition = conjunction.Left;
            typeCode = leftType!;
        }
        else if (TryReadObjectKindFilter(conjunction.Left, idColumn!, temporaryCatalog, out var rightType))
        {
            idCondition = conjunction.Right;
            typeCode = rightType!;
        }
        else
        {
            return false;
        }

        // If the id equality or the name check fails, typeCode is reset so callers never see a
        // code without a call.
        objectIdCall = AsNamedObjectIdCall(ReadIdEquality(idCondition, idColumn!, temporaryCatalog), catalogDatabase!, temporaryDatabase);
        if (objectIdCall is null)
        {
            typeCode = string.Empty;
            return false;
        }

        return true;
    }

    /// <summary>
    /// userTableOnly is reported even when the id or name check later yields null, so callers must
    /// test the returned call first.
    /// </summary>
    private static SqlFunctionExpr? ReadCatalogProbe(
        SqlExistsPredicate exists,
        string? temporaryDatabase,
        out bool userTableOnly)
    {
        if (!TryReadCatalogFilter(exists, temporaryDatabase, out var condition, out var temporaryCatalog, out var catalogDatabase, out var idColumn, out var typeColumns, out var listsOnlyUserTables))
        {
            userTableOnly = false;
            return null;
        }

        var idCall = ReadIdFilter(condition!, idColumn!, typeColumns!, temporaryCatalog, out var typeFiltered);
        userTableOnly = listsOnlyUserTables || typeFiltered;
        return AsNamedObjectIdCall(idCall, catalogDatabase!, temporaryDatabase);
    }

    /// <summary>
    /// Checks the shape EXISTS (SELECT * or a literal FROM one catalog view WHERE condition). The
    /// SELECT may have no start options, ORDER BY, offset or fetch, and exactly two select body
    /// clauses. On success it returns the WHERE condition and the catalog details found by
    /// TryGetCatalog.
    /// </summary>
    private static bool TryReadCatalogFilter(
        SqlExistsPredicate exists,
        string? temporaryDatabase,
        out SqlExpr? condition,
        out SqlTableOrQueryFactor? temporaryCatalog,
        out string? catalogDatabase,
        out string? idColumn,
        out IReadOnlyList<string>? typeColumns,
        out bool listsOnlyUserTables)
    {
        condition = null;
        temporaryCatalog = null;
        catalogDatabase = string.Empty;
        idColumn = string.Empty;
        typeColumns = Array.Empty<string>();
        listsOnlyUserTables = false;
        if (exists.TableSubQuery.QueryExpression is not SqlSelect
            {
                OrderBy.HasValue: false,
                ResultOffset.HasValue: false,
                FetchFirstClause.HasValue: false,
                SelectBody:
                {
                    StartOptions.Count: 0,
                    Columns.Count: 1
                } body
            } ||
            !IsRowIndependentColumn(body.Columns[0]) ||
            body.SelectBodyClauses.Count != 2 ||
            body.FromClause is not { Tables.Count: 1 } from ||
            from.Tables[0] is not SqlTableOrQueryFactor catalog ||
            body.WhereClause is not { } where ||
            !TryGetCatalog(catalog.TableOrQuery, out catalogDatabase, out idColumn, out typeColumns, out listsOnlyUserTables))
        {
            return false;
        }

        condition = where.Condition;
        // catalogDatabase is empty unless the catalog name has three parts, so only a three-part
        // name whose database equals temporaryDatabase marks the catalog as temporary. That in
        // turn allows qualified column references and IN type filters.
        if (!string.IsNullOrEmpty(temporaryDatabase) && SameIdentifier(catalogDatabase, temporaryDatabase))
            temporaryCatalog = catalog;
        return true;
    }

    /// <summary>
    /// The OBJECT_ID call must have exactly one argument, and that argument must be a string
    /// literal. The literal is split into name parts and checked against the catalog's database, so
    /// calls with a second argument or a computed name are rejected.
    /// </summary>
    private static SqlFunctionExpr? AsNamedObjectIdCall(
        SqlFunctionExpr? objectIdCall,
        string catalogDatabase,
        string? temporaryDatabase) =>
        objectIdCall is
        {
            ArgumentList.Arguments.Count: 1
        } &&
        objectIdCall.ArgumentList.Arguments[0] is SqlArgument { Expr: var expression } &&
        TSqlStringLiteral.TryGetValue(expression, out var objectName) &&
        NameIsInCatalogDatabase(TSqlObjectIdNameParts.Split(objectName), catalogDatabase, temporaryDatabase)
            ? objectIdCall
            : null;

    private static bool TryReadObjectKindFilter(
        SqlExpr condition,
        string idColumn,
        SqlTableOrQueryFactor? temporaryCatalog,
        out string? typeCode)
    {
        typeCode = string.Empty;
        if (RemoveGroupingParentheses(condition) is not SqlEql { Alias.HasValue: false } equality)
            return false;

        // The literal 1 may be on either side; the OBJECTPROPERTY call must be on the other side.
        return IsNumericOne(equality.Right)
            ? TryReadObjectKindProperty(equality.Left, idColumn, temporaryCatalog, out typeCode)
            : IsNumericOne(equality.Left) &&
              TryReadObjectKindProperty(equality.Right, idColumn, temporaryCatalog, out typeCode);
    }

    /// <summary>
    /// Matches OBJECTPROPERTY(idColumn, 'Name'), where the first argument is the catalog's id
    /// column and the name is a literal found in ObjectKindProperties.
    /// </summary>
    private static bool TryReadObjectKindProperty(
        SqlExpr expression,
        string idColumn,
        SqlTableOrQueryFactor? temporaryCatalog,
        out string? typeCode)
    {
        typeCode = string.Empty;
        if (RemoveGroupingParentheses(expression) is not SqlFunctionExpr
            {
                Name: TSqlSingleNameExpr,
                ArgumentList:
                {
                    Arguments.Count: 2
                }
            } property ||
            !FunctionArgumentUtils.CompareFunctionName(
                property,
                "OBJECTPROPERTY",
                StringComparison.OrdinalIgnoreCase) ||
            property.ArgumentList.Arguments[0] is not SqlArgument { Expr: var target } ||
            !IsColumn(target, idColumn, temporaryCatalog) ||
            property.ArgumentList.Arguments[1] is not SqlArgument { Expr: var propertyName } ||
            !TSqlStringLiteral.TryGetValue(propertyName, out var name))
        {
            return false;
        }

        return ObjectKindProperties.TryGetValue(name, out typeCode);
    }

    /// <summary>
    /// Like IsNumericZero, but strips parentheses first; 1, 1.0 and (1) all match.
    /// </summary>
    private static bool IsNumericOne(SqlExpr expression) =>
        RemoveGroupingParentheses(expression) is SqlSignedNumericLiteral literal &&
        decimal.TryParse(
            literal.Literal.Text,
            NumberStyles.Float,
            CultureInfo.InvariantCulture,
            out var value) &&
        value == 1;

    /// <summary>
    /// Only SELECT * or SELECT literal (for example SELECT 1) is allowed, so the EXISTS result
    /// depends only on whether a row matches.
    /// </summary>
    private static bool IsRowIndependentColumn(SqlExpr column) =>
        column switch
        {
            TSqlSingleNameExpr { HasAsterisk: true } or SqlLiteralExpr => true,
            _ => false
        };

    /// <summary>
    /// Delimiters are stripped from each of one to three name parts. sysobjects with no schema, dbo
    /// or sys uses id and the type/xtype columns. sys.objects and sys.tables need the sys schema
    /// and use object_id and type; tables also sets listsOnlyUserTables. For db.sys.tables, the
    /// result is catalogDatabase "db", idColumn object_id and listsOnlyUserTables true.
    /// </summary>
    private static bool TryGetCatalog(
        SqlName catalogName,
        out string catalogDatabase,
        out string idColumn,
        out IReadOnlyList<string> typeColumns,
        out bool listsOnlyUserTables)
    {
        catalogDatabase = string.Empty;
        idColumn = string.Empty;
        typeColumns = Array.Empty<string>();
        listsOnlyUserTables = false;
        var parts = catalogName.Names.Select(CommonUtils.StripIdentifierDelimiters).ToList();
        if (parts.Count is < 1 or > 3)
            return false;

        var object_ = parts[^1];
        var schema = parts.Count >= 2 ? parts[^2] : string.Empty;
        if (parts.Count == 3)
        {
            catalogDatabase = parts[0];
            // A three-part name with a blank database part is rejected rather than treated as a
            // catalog in the current database.
            if (string.IsNullOrWhiteSpace(catalogDatabase))
                return false;
        }

        if (SameIdentifier(object_, SysObjectsView) &&
            (schema.Length == 0 || SameIdentifier(schema, DboSchema) || SameIdentifier(schema, SysSchema)))
        {
            idColumn = SysObjectsIdColumn;
            typeColumns = new[] { TypeColumn, SysObjectsTypeColumn };
            return true;
        }

        if ((SameIdentifier(object_, ObjectsView) || SameIdentifier(object_, TablesView)) && SameIdentifier(schema, SysSchema))
        {
            idColumn = ObjectIdColumn;
            typeColumns = new[] { TypeColumn };
            listsOnlyUserTables = SameIdentifier(object_, TablesView);
            return true;
        }

        return false;
    }

    internal static bool SameIdentifier(string left, string right) => Names.Equals(left, right);

    /// <summary>
    /// Accepts either a lone id equality or an AND of an id equality and a user-table type filter,
    /// in either order. Any other AND returns null, so extra conditions reject the probe.
    /// userTableFilter stays true even when the id equality then fails.
    /// </summary>
    private static SqlFunctionExpr? ReadIdFilter(
        SqlExpr condition,
        string idColumn,
        IReadOnlyList<string> typeColumns,
        SqlTableOrQueryFactor? temporaryCatalog,
        out bool userTableFilter)
    {
        userTableFilter = false;
        condition = RemoveGroupingParentheses(condition);
        if (condition is SqlAnd conjunction)
        {
            if (IsUserTableTypeFilter(conjunction.Right, typeColumns, temporaryCatalog))
            {
                userTableFilter = true;
                return ReadIdEquality(conjunction.Left, idColumn, temporaryCatalog);
            }

            if (IsUserTableTypeFilter(conjunction.Left, typeColumns, temporaryCatalog))
            {
                userTableFilter = true;
                return ReadIdEquality(conjunction.Right, idColumn, temporaryCatalog);
            }

            return null;
        }

        return ReadIdEquality(condition, idColumn, temporaryCatalog);
    }

    /// <summary>
    /// The id column may be on either side. The other side goes through AsObjectIdValue, so
    /// object_id = (SELECT OBJECT_ID('t')) is accepted.
    /// </summary>
    private static SqlFunctionExpr? ReadIdEquality(SqlExpr condition, string idColumn, SqlTableOrQueryFactor? temporaryCatalog)
    {
        if (RemoveGroupingParentheses(condition) is not SqlEql { Alias.HasValue: false } equality)
            return null;

        if (IsColumn(equality.Left, idColumn, temporaryCatalog))
            return AsObjectIdValue(equality.Right);
        return IsColumn(equality.Right, idColumn, temporaryCatalog) ? AsObjectIdValue(equality.Left) : null;
    }

    /// <summary>
    /// Equality with a type column is accepted for any catalog. The IN form needs a
    /// temporary-database catalog, must not be negated, needs a non-empty list, and every entry
    /// must be a user-table type code as judged by TSqlObjectIdStatementHelper.IsUserTableTypeText.
    /// </summary>
    private static bool IsUserTableTypeFilter(
        SqlExpr condition,
        IReadOnlyList<string> typeColumns,
        SqlTableOrQueryFactor? temporaryCatalog)
    {
        switch (RemoveGroupingParentheses(condition))
        {
            case SqlEql { Alias.HasValue: false } equality:
                if (IsTypeColumn(equality.Left, typeColumns, temporaryCatalog))
                    return IsUserTableTypeCode(equality.Right);
                return IsTypeColumn(equality.Right, typeColumns, temporaryCatalog) && IsUserTableTypeCode(equality.Left);
            case SqlInPredicate { Not.HasValue: false, InPredicateValue: SqlParenthesizedExpr { Expr: { Count: > 0 } } list } inPredicate:
                return temporaryCatalog is not null &&
                    IsTypeColumn(inPredicate.RowValuePredicand, typeColumns, temporaryCatalog) &&
                    list.Expr.All(IsUserTableTypeCode);
            default:
                return false;
        }
    }

    /// <summary>
    /// Matching any listed type column lets a sysobjects filter use either type or xtype.
    /// </summary>
    private static bool IsTypeColumn(SqlExpr expression, IReadOnlyList<string> typeColumns, SqlTableOrQueryFactor? temporaryCatalog) =>
        typeColumns.Any(typeColumn => IsColumn(expression, typeColumn, temporaryCatalog));

    private static bool IsUserTableTypeCode(SqlExpr? expression) => expression is not null
        && TSqlStringLiteral.TryGetValue(expression, out var typeCode)
        && TSqlObjectIdStatementHelper.IsUserTableTypeText(typeCode);

    /// <summary>
    /// A bare column name matches by name alone. A dotted qualifier.column form is accepted only
    /// for a temporary-database catalog, and only when the qualifier names that catalog.
    /// </summary>
    private static bool IsColumn(SqlExpr expression, string columnName, SqlTableOrQueryFactor? temporaryCatalog)
    {
        switch (RemoveGroupingParentheses(expression))
        {
            case TSqlSingleNameExpr name:
                return IsColumnName(name, columnName);
            case TSqlQualifiedNameExpr { Dot.Text: ".", Left: var qualifier, Right: var name }:
                return temporaryCatalog is not null && IsColumnName(name, columnName) && IsCatalogQualifier(qualifier, temporaryCatalog);
            default:
                return false;
        }
    }

    /// <summary>
    /// Star references never match. Delimiters are stripped first, so [object_id] matches
    /// object_id.
    /// </summary>
    private static bool IsColumnName(TSqlSingleNameExpr name, string columnName) =>
        !name.HasAsterisk &&
        SameIdentifier(Miberia.Snow.Common.CommonUtils.StripIdentifierDelimiters(name.Name.Text), columnName);

    /// <summary>
    /// With an alias, the qualifier parts must equal the alias parts. Without one, a one-part
    /// qualifier must equal the catalog's last name part, and a longer qualifier must equal every
    /// catalog part. For catalog db.sys.objects, objects.object_id and db.sys.objects.object_id
    /// match, but sys.objects.object_id does not.
    /// </summary>
    private static bool IsCatalogQualifier(SqlExprName qualifier, SqlTableOrQueryFactor catalog)
    {
        var parts = qualifier.Names.Select(Miberia.Snow.Common.CommonUtils.StripIdentifierDelimiters).ToList();
        var alias = catalog.GetTableAlias();
        if (alias is not null)
        {
            return parts.SequenceEqual(alias.Names.Select(Miberia.Snow.Common.CommonUtils.StripIdentifierDelimiters), Names);
        }

        var catalogParts = catalog.TableOrQuery.Names.Select(Miberia.Snow.Common.CommonUtils.StripIdentifierDelimiters).ToList();
        if (parts.Count == 0 || catalogParts.Count == 0 || parts.Any(part => part.Length == 0))
            return false;

        return parts.Count == 1
            ? Names.Equals(parts[0], catalogParts[^1])
            : parts.SequenceEqual(catalogParts, Names);
    }

    /// <summary>
    /// With no catalog database, the name must have one or two parts and must not be temporary:
    /// dbo.t passes, but db.dbo.t and #t fail. With a catalog database, the name needs three parts
    /// and the same database. Such a non-temporary catalog rejects temporary names. A
    /// temporary-database catalog accepts only temporary names whose schema part is empty or dbo.
    /// </summary>
    private static bool NameIsInCatalogDatabase(
        IReadOnlyList<string> nameParts,
        string? catalogDatabase,
        string? temporaryDatabase)
    {
        if (nameParts.Count is < 1 or > 3 || string.IsNullOrWhiteSpace(nameParts[^1]))
            return false;

        // Indexing the first character is possible because the whitespace check above ensures the
        // last part is not empty.
        var isTemporaryObject = nameParts[^1][0] == TemporaryNamePrefix;
        if (catalogDatabase!.Length == 0)
            return nameParts.Count < 3 && !isTemporaryObject;
        else if (nameParts.Count != 3 || !SameIdentifier(catalogDatabase, nameParts[0]))
            return false;
        else if (string.IsNullOrEmpty(temporaryDatabase) || !SameIdentifier(catalogDatabase, temporaryDatabase))
            return !isTemporaryObject;

        return isTemporaryObject && (nameParts[1].Length == 0 || SameIdentifier(nameParts[1], DboSchema));
    }
}
