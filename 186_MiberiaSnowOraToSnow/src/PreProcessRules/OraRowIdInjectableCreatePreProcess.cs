/*
 * When rowid conversion is enabled, each CREATE TABLE that defines its own element list is
 * resolved to a table symbol and handed to the registry's FlagInjectableCreate. Nodes marked as
 * errors and tables with another kind of contents source are skipped.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Flags eligible Oracle base tables as injectable before DDL nodes are visited.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRowIdInjectableCreatePreProcess : BaseSearchAstDelegate<SqlCreateTable, OraPreprocessContext>
{
    private readonly RowIdLocatorTablesRegistry registry;
    private readonly OraConversionService conversionService;

    [ImportingConstructor]
    public OraRowIdInjectableCreatePreProcess(
        RowIdLocatorTablesRegistry registry,
        OraConversionService conversionService)
    {
        this.registry = registry;
        this.conversionService = conversionService;
    }

    protected override void Visit(SqlCreateTable node, OraPreprocessContext ctx)
    {
        if (!this.conversionService.EnableRowIdConversion)
        {
            return;
        }
        // Error nodes are skipped, as is any table whose contents source value is not an element
        // list.
        if (node.IsError || !(node.TableContentsSource.Value is SqlTableElementList))
        {
            return;
        }

        var tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(node.TableName);
        // Fallback for unqualified names: with implicit schema HR and table EMP the second lookup
        // uses "HR.EMP".
        if (tableSymbol is null && !string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
        {
            tableSymbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(
                ctx.CurrentImplicitSchema + "." + node.TableName.GetName());
        }

        // The symbol may still be null after both lookups and is passed to the registry anyway.
        this.registry.FlagInjectableCreate(tableSymbol);
    }
}
