using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Marks a <c>ROWGUIDCOL</c> column option as removable when the context allows removing it,
///     the column list belongs to a table creation or a declaration, the list has no malformed
///     parts, it holds exactly one <c>ROWGUIDCOL</c> option, and that option's column declares
///     <c>UNIQUEIDENTIFIER</c>. No rewrite is performed here.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlRowGuidColPreProcess : BaseSearchAstDelegate<SqlTableElementList, TSqlPreProcessContext>
{
    private const string UniqueIdentifierTypeName = "UNIQUEIDENTIFIER";

    protected override void Visit(SqlTableElementList node, TSqlPreProcessContext ctx)
    {
        // Checked before the scan so lists outside a table creation or declaration are never
        // walked.
        if (!ctx.CanRemoveRowGuidCol || !IsWholeTableColumnList(ctx))
            return;

        TSqlColumnOptionKeyword? removableKeyword = null;
        int ownerOptionCount = 0;
        int rowGuidColCount = 0;
        // Any error node, on the list itself or below it, blocks removal, since the counts may be
        // incomplete.
        bool hasMalformedDescendant = node.IsError;

        foreach (IAst descendant in node.Descendants())
        {
            if (descendant is ICompound { IsError: true })
            {
                hasMalformedDescendant = true;
            }

            switch (descendant)
            {
                // Counts every ROWGUIDCOL keyword anywhere below the list, in addition to the
                // per-column count below.
                case TSqlColumnOptionKeyword keyword when IsRowGuidCol(keyword):
                    rowGuidColCount++;
                    break;
                case SqlColumnDefinition column:
                    foreach (TSqlColumnOptionKeyword option in
                             column.ColumnOptions?.OfType<TSqlColumnOptionKeyword>()
                        ?? Enumerable.Empty<TSqlColumnOptionKeyword>())
                    {
                        if (!IsRowGuidCol(option)) continue;

                        // Counted even when the type is not UNIQUEIDENTIFIER, so a second option
                        // on any column blocks removal.
                        ownerOptionCount++;
                        if (DeclaresUniqueIdentifier(column))
                            removableKeyword = option;
                    }
                    break;
            }
        }

        // Both counts must be exactly 1; for example, one column-owned option plus another stray
        // keyword gives counts 1 and 2 and blocks removal.
        if (hasMalformedDescendant || ownerOptionCount != 1 ||
            rowGuidColCount != 1 || removableKeyword is null)
        {
            return;
        }

        TSqlDecorations.SetRemovableRowGuidCol(removableKeyword,
            ctx.ItemInstance);
    }

    // The complete column set applies only to a table creation's column list and a
    // declaration's column definitions.
    private static bool IsWholeTableColumnList(TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        return AncestorSearchExtensions.HasOfType<SqlCreateTable>(parents, ctx)
            || AncestorSearchExtensions.HasOfType<SqlDeclareStatement>(parents, ctx);
    }

    private static bool IsRowGuidCol(TSqlColumnOptionKeyword keyword)
    {
        return keyword.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Rowguidcol;
    }

    // Contract for removal: the column's data type is <c>UNIQUEIDENTIFIER</c>, whether it parses
    // as a known simple data type or a user-defined type name (optionally in brackets).
    // Every other type fails this test.
    private static bool DeclaresUniqueIdentifier(SqlColumnDefinition column)
    {
        if (!column.ColumnType.HasValue) return false;

        return column.ColumnType.Value switch
        {
            SqlSimpleDataType simple => simple.Value == SqlType.UNIQUEIDENTIFIER,
            SqlUserDefinedType userDefined =>
                IsUniqueIdentifierTypeName(userDefined.TypeName.GetName(NameFormat.WithoutQuotes)),
            _ => false
        };
    }

    private static bool IsUniqueIdentifierTypeName(string declaredName)
    {
        string name = declaredName;
        // "[UNIQUEIDENTIFIER]" becomes "UNIQUEIDENTIFIER"; only one bracket pair is stripped.
        if (name.StartsWith('[') && name.EndsWith(']'))
        {
            name = name[1..^1];
        }

        return name.Equals(UniqueIdentifierTypeName, System.StringComparison.OrdinalIgnoreCase);
    }
}
