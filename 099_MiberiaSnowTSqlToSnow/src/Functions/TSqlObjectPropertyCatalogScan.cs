/*
 * Decides whether a select body is a catalog probe such as SELECT OBJECTPROPERTY(o.object_id,
 * 'IsTable') FROM sys.objects o WHERE o.name = 'Orders', and yields ORDERS as the object name.
 * TryRecognize checks the clause shape and reads the table qualifier from FROM. It then uses that
 * qualifier to match the name equality in WHERE and the first argument of each column.
 * TryReadProperty is public and also reads each column's property literal for the replacer.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Recognizes a T-SQL catalog probe over <c>sys.objects</c> that selects
/// <c>OBJECTPROPERTY</c> values for one object restricted by name.
/// </summary>
public static class TSqlObjectPropertyCatalogScan
{
    private const string SysSchema = "sys";
    private const string ObjectsView = "objects";
    private const string NameColumn = "name";
    private const string ObjectIdColumn = "object_id";

    /// <summary>
    /// Recognizes the query shape:
    /// no start options, exactly <c>FROM</c> followed by <c>WHERE</c>,
    /// one source relation, one exact <c>name</c> restriction, and a
    /// non-empty list of mapped <c>OBJECTPROPERTY</c> result columns.
    /// </summary>
    public static bool TryRecognize(SqlSelectBody body, out string objectName)
    {
        objectName = string.Empty;
        // Requiring exactly two clauses, with FROM and WHERE both present, rules out any other
        // clause such as GROUP BY; a body without columns also fails.
        if (body.StartOptions.Count > 0 ||
            body.SelectBodyClauses.Count != 2 ||
            body.FromClause == null ||
            body.WhereClause == null ||
            body.Columns.Count == 0)
        {
            return false;
        }

        if (!TryReadCatalogQualifier(
            body.FromClause,
            out var qualifier))
        {
            return false;
        }

        if (!TryReadNameRestriction(
            body.WhereClause,
            qualifier,
            out objectName))
        {
            return false;
        }

        // Every column must be a mapped OBJECTPROPERTY call, so a single plain column such as
        // o.type makes the whole probe unrecognized.
        return body.Columns.All(
            column => IsMappedProperty(column, qualifier));
    }

    /// <summary>
    /// Reads the second OBJECTPROPERTY argument as unquoted literal text; for
    /// OBJECTPROPERTY(o.object_id, 'IsTable') the result is IsTable, and a blank literal yields
    /// false.
    /// </summary>
    public static bool TryReadProperty(
        SqlExpr column,
        out string propertyName)
    {
        propertyName = string.Empty;
        if (!TryReadCall(column, out var metadataCall) ||
            FunctionArgumentUtils.GetExpression(metadataCall.ArgumentList.Arguments[1]) is not
                ISqlLiteral propertyArgument)
        {
            return false;
        }

        propertyName = propertyArgument.GetLiteral(LiteralFormat.Unquoted);
        return !string.IsNullOrEmpty(propertyName);
    }

    private static bool TryReadCatalogQualifier(
        SqlFromClause from,
        out string qualifier)
    {
        qualifier = string.Empty;
        // Joins and several comma-separated sources are refused because the probe must read
        // sys.objects alone.
        if (from.IsError || from.Tables.Count != 1 ||
            from.Tables[0] is not SqlTableOrQueryFactor table)
        {
            return false;
        }

        var written = table.GetName()
            ?.GetName(NameFormat.Source);
        if (written == null || !IsSysObjects(written))
        {
            return false;
        }

        var alias = table.GetTableAlias()
            ?.GetName(NameFormat.Signature);
        // Without an alias, columns may be qualified by the view name itself, as in objects.name.
        if (string.IsNullOrEmpty(alias))
        {
            qualifier = ObjectsView;
            return true;
        }

        qualifier =
            CommonUtils.StripIdentifierDelimiters(alias);
        return true;
    }

    private static bool IsSysObjects(string written)
    {
        // Only a two-part name counts: sys.objects or [sys].[objects] match, while a bare objects
        // or a three-part master.sys.objects is rejected.
        var parts = written.Split('.');
        return parts.Length == 2 &&
            IsName(parts[0], SysSchema) &&
            IsName(parts[1], ObjectsView);
    }

    private static bool TryReadNameRestriction(
        SqlWhereClause whereClause,
        string qualifier,
        out string objectName)
    {
        objectName = string.Empty;
        // Only a single equality is accepted, so a condition joined with AND or OR, or any other
        // comparison, fails.
        if (whereClause.Condition.GetExpr() is not SqlEql equality)
        {
            return false;
        }

        // The name column may stand on either side, so both o.name = 'Orders' and 'Orders' =
        // o.name match; the left side is tried first.
        if (IsColumn(equality.Left, qualifier, NameColumn))
        {
            return TryReadObjectName(equality.Right, out objectName);
        }

        return IsColumn(equality.Right, qualifier, NameColumn) &&
            TryReadObjectName(equality.Left, out objectName);
    }

    private static bool TryReadObjectName(
        SqlExpr expression,
        out string objectName)
    {
        objectName = string.Empty;
        if (expression.GetExpr() is not ISqlLiteral literal)
        {
            return false;
        }

        var text = literal.GetLiteral(LiteralFormat.Unquoted);
        // Names containing brackets, double quotes or a dot are refused, so a qualified literal
        // such as 'dbo.Orders' does not match.
        if (string.IsNullOrWhiteSpace(text) ||
            text.IndexOfAny(new[] { '[', ']', '"', '.' }) >= 0)
        {
            return false;
        }

        // Trimming and upper-casing turn ' Orders ' into ORDERS.
        objectName = text.Trim().ToUpperInvariant();
        return true;
    }

    private static bool IsMappedProperty(
        SqlExpr column,
        string qualifier)
    {
        if (!TryReadCall(column, out var metadataCall))
        {
            return false;
        }

        // The first argument must be the qualifier's object_id column, which ties the property to
        // the row picked by the name restriction, and the property must be one that
        // TSqlObjectPropertyMetadataSql.Maps accepts.
        return IsColumn(
            FunctionArgumentUtils.GetExpression(metadataCall.ArgumentList.Arguments[0]),
            qualifier,
            ObjectIdColumn) &&
            TryReadProperty(column, out var propertyName) &&
            TSqlObjectPropertyMetadataSql.Maps(
                propertyName);
    }

    private static bool TryReadCall(
        SqlExpr column,
        out SqlFunctionExpr call)
    {
        call = null;
        var expression = column;
        // An aliased column such as OBJECTPROPERTY(...) AS IsTbl is unwrapped so that the call
        // underneath is inspected.
        if (column is SqlExprAliasBase aliased)
        {
            expression = aliased.GetExpression();
        }

        // A missing argument list makes the null-conditional count differ from two, so such a call
        // is rejected just like one with the wrong number of arguments.
        if (expression.GetExpr() is not SqlFunctionExpr function ||
            !FunctionArgumentUtils.CompareFunctionName(
                function,
                "OBJECTPROPERTY",
                StringComparison.OrdinalIgnoreCase) ||
            function.ArgumentList?.Arguments.Count != 2)
        {
            return false;
        }

        call = function;
        return true;
    }

    private static bool IsColumn(
        SqlExpr expression,
        string qualifier,
        string columnName)
    {
        var inner = expression?.GetExpr();
        if (inner == null)
        {
            return false;
        }

        // A qualified reference must match both the qualifier and the column name, so x.name fails
        // when the FROM alias is o; an unqualified name is accepted whatever the qualifier is.
        if (inner is SqlQualifiedNameExprBase qualified)
        {
            return IsName(
                qualified.GetLeftPart()?.GetName(NameFormat.Signature),
                qualifier) &&
                IsName(
                    qualified.GetRightPart()?.GetName(NameFormat.Signature),
                    columnName);
        }

        return inner is ISqlName name &&
            IsName(name.GetName(NameFormat.Signature), columnName);
    }

    private static bool IsName(string written, string expected)
    {
        // Null or empty text never matches; otherwise the comparison ignores case after delimiters
        // are stripped.
        return !string.IsNullOrEmpty(written) &&
            CommonUtils.StripIdentifierDelimiters(written)
                .Equals(expected, StringComparison.OrdinalIgnoreCase);
    }
}
