/*
 * Replaces a string literal compared with sys.tables.type by the Snowflake table-type value. It
 * uses the SqlEql that encloses the literal to find the column on the other side of the
 * comparison. It then confirms, through the symbol resolver and the system catalog mapper, that
 * this column belongs to SYS.TABLES, either directly or through an alias. IsApplicable and NewNode
 * run the same check. When the check passes, the code 'U' is mapped, and any other code gets an
 * unmapped-value issue decoration with the literal left in place.
 */
using System;
using CommentPos = Zenletia.Common.AST.CommentPos;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Rewrites the <c>'U'</c> user-table type code in a comparison against
/// <c>sys.tables.type</c>, including an alias bound to a mapped builtin source,
/// to Snowflake's descriptive <c>'BASE TABLE'</c>. Other codes are kept and flagged;
/// non-comparison uses pass through.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesTypeValueReplacer
    : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// This can be null because the import allows a default. When it is null, no literal is ever
    /// treated as a sys.tables type comparison.
    /// </summary>
    internal readonly ISystemCatalogMapper SystemCatalogMapper;
    /// <summary>
    /// This name is used both to match the resolved parent object and as an argument to the issue
    /// message.
    /// </summary>
    private const string SysTablesQualifiedName = "SYS.TABLES";

    [ImportingConstructor]
    public TSqlSystemTablesTypeValueReplacer([Import(AllowDefault = true)] ISystemCatalogMapper systemCatalogMapper)
    {
        SystemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(SqlLiteralExpr node, TSqlToSnowContext ctx)
        => IsSysTablesTypeComparison(node, ctx);

    protected override SqlExpr NewNode(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        if (!IsSysTablesTypeComparison(node, ctx))
        {
            return node;
        }

        // The literal's text can still be quoted. For example, 'u' trims to u, matches U
        // case-insensitively, and becomes 'BASE TABLE'.
        if (TryMapTypeCode(node.GetValue(), out var mappedType) && mappedType != null)
        {
            return Sql.LiteralExpr(Sql.Literal(mappedType));
        }

        // Unmapped codes such as 'V' are kept as written. A decoration placed to the right of the
        // literal names the value and SYS.TABLES.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SystemTablesTypeUnmappedValue, CommentPos.Right,
            node.GetValue(), SysTablesQualifiedName);
        return node;
    }

    private static bool TryMapTypeCode(string code, out string tableType)
    {
        if (code.Trim('\'').Equals("U", StringComparison.OrdinalIgnoreCase))
        {
            tableType = "BASE TABLE";
            return true;
        }

        tableType = null;
        return false;
    }

    /// <summary>
    /// Only the last name part is returned. For example, t.[type] gives [type], and after its
    /// delimiters are stripped it compares equal to type. Any other operand kind gives an empty
    /// string, which never matches.
    /// </summary>
    private static string GetSimpleColumnName(SqlExpr operand)
    {
        return operand switch
        {
            TSqlQualifiedNameExpr qualified => qualified.Right.GetName(NameFormat.Default),
            TSqlSingleNameExpr simple => simple.GetName(NameFormat.Default),
            _ => string.Empty
        };
    }

    private bool IsSysTablesTypeComparison(SqlLiteralExpr node, TSqlToSnowContext ctx)
    {
        // Only the nearest enclosing equality counts. The literal must be one of its two direct
        // operands, so a literal nested inside a function inside the comparison is rejected.
        var comparison = ctx.GetParents().FirstOfType<SqlEql>(ctx);
        if (comparison == null)
        {
            return false;
        }

        var operand = comparison.Right == node ? comparison.Left : comparison.Left == node ? comparison.Right : null;
        return operand != null && IsSysTablesTypeColumn(operand, ctx);
    }

    private bool IsSysTablesTypeColumn(SqlExpr operand, TSqlToSnowContext ctx)
    {
        if (SystemCatalogMapper == null)
        {
            return false;
        }

        if (!CommonUtils.StripIdentifierDelimiters(GetSimpleColumnName(operand))
                .Equals("type", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The full name, including any qualifier, is what gets resolved. The simple name above was
        // used only as a quick filter.
        var columnName = operand switch
        {
            TSqlQualifiedNameExpr qualified => qualified.GetName(NameFormat.Default),
            TSqlSingleNameExpr simple => simple.GetName(NameFormat.Default),
            _ => null
        };
        if (columnName == null)
        {
            return false;
        }

        var columnSymbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName);
        // Match sys.tables only, so an unrelated column named type keeps its literal.
        if (columnSymbol?.Parent is IDdlSymbol parentDdl
            && SystemCatalogMapper.IsBuiltinViewOrTable(columnSymbol.Parent))
        {
            // Once the column resolves to a builtin object, the answer is decided here. A builtin
            // view other than sys.tables does not go on to the alias path.
            return IsSysTablesSymbol(parentDdl);
        }

        // Alias bound to a mapped builtin source: resolve its binding.
        if (operand is not TSqlQualifiedNameExpr qualifiedColumn)
        {
            return false;
        }

        // The alias is the qualifier part. For example, the alias of st.type is st, which has to
        // be bound to a mapped builtin source for the check to continue.
        var alias = qualifiedColumn.Left.GetName(NameFormat.Default);
        if (!SystemColumnSourceScope.TryGetMappedBuiltinSourceForAlias(ctx, SystemCatalogMapper, alias, out var boundName))
        {
            return false;
        }

        var boundSymbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(boundName);
        return boundSymbol != null && IsSysTablesSymbol(boundSymbol);
    }

    private static bool IsSysTablesSymbol(IDdlSymbol symbol)
    {
        // The check joins the schema and object names and compares them without case, so sys and
        // tables give sys.tables, which matches.
        return $"{symbol.SchemaName}.{symbol.ObjectName}"
            .Equals(SysTablesQualifiedName, StringComparison.OrdinalIgnoreCase);
    }
}
