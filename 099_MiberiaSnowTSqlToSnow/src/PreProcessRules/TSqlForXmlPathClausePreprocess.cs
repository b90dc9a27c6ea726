/*
 * Attaches FOR XML PATH metadata to the SELECT body that owns the FOR clause: the row element
 * name, optionally an element-document description with encoded value renderings and an expanded
 * star column list, and the ROOT element name. Applicability admits only XML clauses whose first
 * call option is PATH and that are not on a set-operation arm. Value renderings come from
 * TSqlForXmlFlatVariantMatcher when possible. Otherwise they are built column by column from the
 * resolved table symbol behind a lone unfiltered `*` or `t.*`. An ORDER BY on a character-typed or
 * untyped key blocks renderings altogether.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Adds the PATH projection metadata (row element, root element and, for element documents,
/// the value renderings) of a FOR XML PATH query.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlPathClausePreprocess : BaseSearchAstDelegate<TSqlForClause, TSqlPreProcessContext>
{
    private static readonly string XML = "XML";

    protected override bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        // The mode word is compared to XML case-insensitively, so `FOR xml PATH` passes.
        if (!node.Arguments.Browse.Text.Equals(XML, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Only the first TSqlForArgumentsCallsOptions argument is examined, so PATH must be the
        // mode of that first option.
        TSqlForArgumentsCallsOptions xmlOption = node.Arguments.Arguments.FirstOrDefault(
            argument => argument is TSqlForArgumentsCallsOptions) as TSqlForArgumentsCallsOptions;

        return xmlOption is not null &&
            xmlOption.Auto.HasValue &&
            xmlOption.Auto.Value.Text.Equals("PATH", StringComparison.OrdinalIgnoreCase) &&
            !IsOnSetOperationArm(ctx);
    }

    protected override void EnterNodeLogic(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        // The defaults include their quotes, so the decoration receives 'row' when PATH has no
        // name or its name is not a literal.
        const string DefaultRowTagLiteral = "'row'";

        TSqlSelectBody parent = (TSqlSelectBody)ctx.Parent;

        TSqlForArgumentsCallsOptions xmlOption = (TSqlForArgumentsCallsOptions)node.Arguments.Arguments
            .FirstOrDefault(argument => argument is TSqlForArgumentsCallsOptions);

        // For `FOR XML PATH(N'item')` the name is read through GetLiteralText; a variable used as
        // the name falls back to the default.
        string elementName = xmlOption.Name.HasValue
            ? GetLiteralText((SqlExpr)xmlOption.Name, DefaultRowTagLiteral)
            : DefaultRowTagLiteral;
        // The row element is recorded whether or not the element-document recognition below
        // succeeds.
        TSqlDecorations.SetElementForXMLClause(parent, ctx.ItemInstance, elementName);
        // Element-document decorations are written only when the matcher recognizes the shape and
        // renderings are available. Asterisk columns are set only when the star-expansion path
        // built the renderings.
        if (TSqlForXmlPathElementsMatcher.TryReadElementDocument(
            parent, out string payloadName, out string payloadType))
        {
            string valueRenderings = TryReadValueRenderings(parent, ctx, out string asteriskColumns);
            if (valueRenderings is not null)
            {
                TSqlDecorations.SetForXmlPathElementDocument(parent, ctx.ItemInstance, payloadName, payloadType);
                TSqlDecorations.SetForXmlValueRenderings(parent, ctx.ItemInstance, valueRenderings);
                if (!string.IsNullOrEmpty(asteriskColumns))
                {
                    TSqlDecorations.SetForXmlPathAsteriskColumns(parent, ctx.ItemInstance, asteriskColumns);
                }
            }
        }

        const string DefaultRootTagLiteral = "'root'";

        // This checks Auto.HasValue before reading Auto.Value, like the PATH lookup above.
        var rootOption = node.Arguments.Arguments.FirstOrDefault(argument =>
        {
            if (argument is TSqlForArgumentsCallsOptions callOption)
            {
                Option<TSqlForOptionsModesKeyword> auto = callOption.Auto;
                return auto.HasValue && auto.Value.Text.Equals("ROOT", StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }) as TSqlForArgumentsCallsOptions;

        // Without a ROOT option no root decoration is written. `ROOT` without a name gets 'root'.
        if (rootOption is not null)
        {
            string rootName = rootOption.Name.HasValue
                ? GetLiteralText((SqlExpr)rootOption.Name, DefaultRootTagLiteral)
                : DefaultRootTagLiteral;
            TSqlDecorations.SetElementForXMLWithRootClause(parent, ctx.ItemInstance, rootName);
        }
    }

    /// <summary>
    /// Returns encoded renderings or null. asteriskColumns stays empty unless the renderings came
    /// from expanding a star over a table symbol.
    /// </summary>
    private static string TryReadValueRenderings(
        TSqlSelectBody body,
        TSqlPreProcessContext ctx,
        out string asteriskColumns)
    {
        asteriskColumns = string.Empty;
        System.Func<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlType?> typeOf =
            TSqlForXmlPreprocessHelper.CreateTypeResolver(ctx);
        // The ORDER BY check runs first, so an unsupported order rejects both the matcher path and
        // the star path.
        if (!IsSourceOrderSupported(body, typeOf))
        {
            return null;
        }

        string renderings = TSqlForXmlFlatVariantMatcher.TryReadRenderings(body, typeOf);
        if (renderings is not null)
        {
            return renderings;
        }

        // The fallback handles only a select list of exactly one column.
        if (body.Columns.Count != 1)
        {
            return null;
        }

        SqlExpr column = body.Columns.First;
        // Accepts a qualified `t.*` or an unqualified `*` with its asterisk set. A non-empty
        // ignored-columns list rejects the column.
        if (!(column is SqlQualifiedAsterisk ||
              (column is ISqlSelectAllColumns unqualified && unqualified.HasAsterisk)) ||
            (column is ISqlSelectAllColumns allColumns &&
             allColumns.IgnoredColumns is not null && allColumns.IgnoredColumns.Count > 0))
        {
            return null;
        }

        var fromTables = body.FromClause?.Tables;
        // The FROM clause must hold exactly one single-table reference; joins, lists of tables and
        // a missing FROM give null.
        if (fromTables is null || fromTables.Count != 1 ||
            fromTables.First is not ISqlSingleTableReference source)
        {
            return null;
        }

        ITableSymbol table = TSqlTopRewriteUtils.ResolveTableSymbol(
            source.GetBaseTableName(),
            ctx.SymbolResolver);
        // A table that is unresolved, or that has no known columns, yields null rather than an
        // empty rendering list.
        if (table is null || table.TypeElementNameList.Count == 0)
        {
            return null;
        }

        var renderingsList = new List<TSqlForXmlValueRendering>(table.TypeElementNameList.Count);
        var validatedColumns = new List<string>(table.TypeElementNameList.Count);
        // Every column must yield an element name and must not contain U+001F, the separator used
        // to join the names below. One failing column rejects the whole table rather than
        // producing a partial list.
        foreach (string element in table.TypeElementNameList)
        {
            if (!TSqlForXmlPathElementsMatcher.TryGetElementName(element, out string elementName) ||
                element.Contains("\u001F", StringComparison.Ordinal))
            {
                return null;
            }

            // Builds a name expression `ObjectName.element`, for example T.Id for table T and
            // column Id, so the type resolver can type that column.
            TSqlSingleNameExpr columnExpr = TSqlEmit.Instance.SingleNameExpr(
                (SqlIdent)(table.ObjectName + "." + element));
            if (!TSqlForXmlValueText.TryGetRendering(typeOf(columnExpr), out var rendering))
            {
                return null;
            }

            renderingsList.Add(rendering);
            validatedColumns.Add(element);
        }

        // Names and renderings share the order of TypeElementNameList, so for columns A and B the
        // list is A, U+001F, B, matching rendering positions 0 and 1.
        asteriskColumns = string.Join(
            "\u001F",
            validatedColumns);
        return TSqlForXmlValueText.Encode(renderingsList);
    }

    /// <summary>
    /// No ORDER BY means true. Otherwise every item must be a SqlOrderDirection whose key has a
    /// resolved, non-character type; a single untyped or text key returns false.
    /// </summary>
    private static bool IsSourceOrderSupported(
        TSqlSelectBody body,
        System.Func<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlType?> typeOf)
    {
        SqlOrderBy order = body.OrderByClause;
        if (order is null)
        {
            return true;
        }

        foreach (SqlOrderByValue value in order.Columns)
        {
            if (value is not SqlOrderDirection direction)
            {
                return false;
            }

            Miberia.AnsiSql.AST.SqlType? type = GetOrderType(body, direction.Expr, typeOf);
            if (!type.HasValue || IsCharacterOrderType(type.Value))
            {
                return false;
            }
        }

        return true;
    }

    private static Miberia.AnsiSql.AST.SqlType? GetOrderType(
        TSqlSelectBody body,
        Miberia.AnsiSql.AST.SqlExpr expression,
        System.Func<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlType?> typeOf)
    {
        // A one-part name is first matched case-insensitively against the select-list aliases, and
        // the first match is typed by its aliased expression, so `ORDER BY total` with `SUM(x) AS
        // total` gets the SUM type. Anything else is typed directly.
        if (expression is SqlExprName name && name.Names.Count() == 1)
        {
            string targetName = TSqlForXmlDocumentTextMatcher.WrittenName(
                name.GetName(NameFormat.Unescaped));
            foreach (SqlExpr column in body.Columns)
            {
                if (column is SqlExprAliasBase alias &&
                    string.Equals(
                        TSqlForXmlDocumentTextMatcher.WrittenName(alias.GetAliasName()),
                        targetName,
                        StringComparison.OrdinalIgnoreCase))
                {
                    return typeOf(alias.GetExpression());
                }
            }
        }

        return typeOf(expression);
    }

    private static bool IsCharacterOrderType(Miberia.AnsiSql.AST.SqlType type)
    {
        // Covers fixed, varying, national, large-object and SysName character types; every other
        // type returns false.
        return type switch
        {
            Miberia.AnsiSql.AST.SqlType.Character => true,
            Miberia.AnsiSql.AST.SqlType.Char => true,
            Miberia.AnsiSql.AST.SqlType.NationalCharacter => true,
            Miberia.AnsiSql.AST.SqlType.NChar => true,
            Miberia.AnsiSql.AST.SqlType.Varchar => true,
            Miberia.AnsiSql.AST.SqlType.LongVarchar => true,
            Miberia.AnsiSql.AST.SqlType.Clob => true,
            Miberia.AnsiSql.AST.SqlType.String => true,
            Miberia.AnsiSql.AST.SqlType.NVarchar => true,
            Miberia.AnsiSql.AST.SqlType.Text => true,
            Miberia.AnsiSql.AST.SqlType.NText => true,
            Miberia.AnsiSql.AST.SqlType.CharacterVarying => true,
            Miberia.AnsiSql.AST.SqlType.NationalCharacterVarying => true,
            Miberia.AnsiSql.AST.SqlType.SysName => true,
            Miberia.AnsiSql.AST.SqlType.NClob => true,
            _ => false,
        };
    }

    /// <summary>
    /// Returns true when a set-operation node is reached before any parent other than a select
    /// body, select or parenthesized select.
    /// </summary>
    private static bool IsOnSetOperationArm(TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        for (int i = 0; i < parents.Count; i++)
        {
            var parent = parents[i];
            if (parent is SqlSetOperation || parent is SqlSetOperationPart)
            {
                return true;
            }

            if (parent is TSqlSelectBody || parent is SqlSelect || parent is TSqlParenthesizedSelect)
            {
                continue;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// An N-prefixed literal is read from LiteralValue and a plain literal from Literal; any other
    /// expression, such as a variable, returns the default.
    /// </summary>
    private string GetLiteralText(SqlExpr expr, string defaultValue)
    {
        switch (expr)
        {
            case SqlNLiteralExpr nLiteral:
                return nLiteral.LiteralValue.Text;
            case SqlLiteralExpr literal:
                return literal.Literal.Text;
            default:
                return defaultValue;
        }
    }
}
