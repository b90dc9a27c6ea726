/*
 * TryRecord declares the integer variable once per procedure and flags the context.
 * CaptureStatement then builds the CALL of the helper that writes the variable, and returns null
 * until TryRecord has succeeded. Recording is refused when the context has no UDF manager or a
 * symbol already uses the variable's T-SQL name.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

// Lowers reads of `@@NESTLEVEL` onto a procedure-level variable that a call
// to a helper procedure fills.
public static class TSqlNestLevelRead
{
    public const string VariableName = "SSC_NESTLEVEL";

    public const string HelperName = "SSC_NESTLEVEL_UDP";

    /// <summary>
    /// The T-SQL spelling with `@`, used to look the name up among source symbols.
    /// </summary>
    private const string SourceVariableName = "@" + VariableName;

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    // True outside dynamic SQL blocks, EXECUTE strings and EXEC calls.
    public static bool IsOutsideDynamicSql(TSqlToSnowContext ctx) =>
        ctx is not null &&
        !ctx.IsInsideDynamicSqlBlock &&
        !ctx.IsStringForExecuteStatement &&
        !ctx.IsInsideExec;

    public static bool TryRecord(TSqlToSnowContext ctx)
    {
        // Later reads in the same procedure reuse the first declaration, so it is added only once.
        if (ctx.ProcedureReadsNestLevel)
        {
            return true;
        }

        // Without a UDF manager CaptureStatement could not build the helper call, so nothing is
        // declared.
        if (ctx.UdfManager is null || NameIsTaken(ctx))
        {
            return false;
        }

        Declare(ctx);
        ctx.ProcedureReadsNestLevel = true;
        return true;
    }

    // The statement that calls the helper procedure, passing it the variable.
    public static ISqlStatement? CaptureStatement(TSqlToSnowContext ctx)
    {
        if (!ctx.ProcedureReadsNestLevel || ctx.UdfManager is null)
        {
            return null;
        }

        var arguments = new List<SqlArgumentBase>();
        // The helper gets an empty argument list; the variable is passed separately as a host
        // parameter in the CALL.
        var call = ctx.UdfManager.GetUdpInvocation(
            HelperName,
            Sql.ArgumentList(arguments),
            ctx,
            false);
        List<SqlExpr> parameters = [Sql.HostParameterName(Sql.SingleNameExpr(VariableName))];
        return Sf.Stat(
            Sf.Call(call.RoutineInvocation, parameters),
            true);
    }

    private static void Declare(TSqlToSnowContext ctx)
    {
        var dataType = Sql.DataTypeAttribute(Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Int)));
        List<SqlName> names = [Sql.SimpleName(VariableName)];
        var declaration = Sql.LocalVariableDeclare(
            Sql.NameList(names),
            dataType);

        // The declaration list is created on the first recorded read.
        ctx.SnowScriptProcedureDeclarations ??= [];
        ctx.SnowScriptProcedureDeclarations.Add(Sql.DeclarationItemWithSemiColon(declaration));
    }

    // A symbol that already owns the variable's name blocks the declaration.
    private static bool NameIsTaken(TSqlToSnowContext ctx)
    {
        var factory = ctx.SymbolResolver?.KeyFactory;
        if (factory is null)
        {
            // With no resolver or key factory the name cannot be checked, so it is treated as
            // taken and recording fails.
            return true;
        }

        return ctx.SymbolResolver!.GetSymbol(factory.CreateKey(SourceVariableName), default(ExceptionHandler)) is not null;
    }
}
