/*
 * Shared Ansi binding manager, reachable only through Instance because its constructor is private.
 * It answers false to both checks, so no function call counts as a user-defined function and no
 * name given to the column check counts as a table column.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[ExcludeFromCodeCoverage]
public class AnsiBindingManager : BindingManager
{
    private AnsiBindingManager() {}
    private static AnsiBindingManager instance = new AnsiBindingManager();
    public static AnsiBindingManager Instance => instance;

    public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
    {
        return false;
    }

    protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
    {
        return false;
    }
}
