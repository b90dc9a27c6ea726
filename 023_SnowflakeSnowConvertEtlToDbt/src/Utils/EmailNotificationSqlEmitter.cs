/*
 * Emits Snowflake Scripting statements as syntax trees. One wraps DDL text in a block that stores
 * it in a STRING variable and runs it with EXECUTE IMMEDIATE. The other wraps caller-built
 * arguments in a terminated CALL SYSTEM$SEND_EMAIL statement.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class EmailNotificationSqlEmitter
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>Builds a block that declares a STRING variable holding the DDL text and runs it with
    /// EXECUTE IMMEDIATE :variable.</summary>
    public static ISqlStatement ExecuteImmediateDdl(string sqlVariableName, string ddlSql)
    {
        var sqlValue = Sql.LiteralExpr(Sql.NlString(ddlSql));
        var sqlAssignment = Sql.LocalVariableAssignExpression(Sql.AssignEqual(
            Sql.AssignOperator(AssignOperators.ColonAssign)), sqlValue);
        var valueDeclaration = Sql.StatementWithTermination(Sf.InlineDeclaration(
            Sql.LocalVariableDeclare(Sql.NameList(new SqlName[] { Sql.SimpleName(sqlVariableName) }),
                Sql.DataTypeAttribute(Sf.StringType()),
                sqlAssignment)), true);
        // The colon prefix turns the variable into a bind reference for EXECUTE IMMEDIATE. The
        // name is used exactly as given.
        var statement = Sql.Execute(Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(Sql.SingleNameExpr(':' + sqlVariableName)));
        // The declaration and the execution share one compound block, with the declaration placed
        // first so the variable exists before it is referenced.
        return Sf.Stat(Sf.CompoundStat(null, false, new ISqlStatement[] { valueDeclaration, Sf.Stat(statement, true) }), true);
    }

    /// <summary>Builds CALL SYSTEM$SEND_EMAIL(...) with the given arguments.</summary>
    public static ISqlStatement CallSystemSendEmail(params SqlArgument[] arguments) =>
        Sql.StatementWithTermination(Sql.Call(Sql.RoutineInvocation(Sql.SimpleName("SYSTEM$SEND_EMAIL"),
            Sql.ArgumentList(arguments))), true);
}
