/*
 * Appends NOT NULL to a column definition whose resolved column symbol is NVarchar and named
 * sysname, for both TSql->Snow and Sy->Snow. The symbol is looked up by the column's name through
 * the context's symbol resolver.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, TSqlToSnowContext>
{
    private const string Sysname = "sysname";
    protected override bool IsApplicable(SqlColumnDefinition node, TSqlToSnowContext context)
    {
        var name = node.ColumnName?.GetName() ?? string.Empty;

        var symbol = context.SymbolResolver.GetSymbol<IColumnSymbol>(name);
        // All three must hold. For example, a symbol typed as SYSNAME matches because the name
        // check ignores case.
        return symbol?.Type is { } type
            && type == SqlType.NVarchar
            && type.Name.Equals(Sysname, StringComparison.OrdinalIgnoreCase)
            && !(node.ColumnOptions.Any(static option => option is SqlNullColumnConstraint));
    }

    protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, TSqlToSnowContext ctx)
    {
        // Copied into a new list so the original node's options are not changed; NOT NULL is
        // appended last.
        var definitionOptions = node.ColumnOptions.ToList();
        definitionOptions.Add(Sql.NullColumnConstraint(null, Sql.NotKeyword(), new Comments()));

        return Sql.ColumnDefinition(node.ColumnName, node.ColumnType.GetValueOrDefault(), definitionOptions);
    }
}
