/*
 * Rebuilds top-level T12 CALL statements for Snowflake SQL. The routine name is renamed through a
 * TdNameProvider configured from the context's custom schema, database and qualification settings.
 * For DROP_IF_EXISTS calls, a second argument that is a literal is mapped through
 * TdVolatileTableNameHelper to its Snowflake name. Every other argument is kept as it was.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCallReplacer : TopLevelUnitReplaceAstDelegate<SqlCall, SqlCall, T12ToSnowReplacerContext>
{
    private const string DropIfExists = "DROP_IF_EXISTS";

    /// <summary>
    /// This always returns true, so every top-level call is replaced by the rebuilt one.
    /// </summary>
    protected override bool ReplaceTopLevel(SqlCall node, T12ToSnowReplacerContext ctx, out SqlCall result)
    {
        TdNameProvider provider = new (ctx.CustomSchemaName, ctx.CustomDatabaseName,
            ctx.CustomSchemaNameFromTag, ctx.UseExistingNameQualification, ctx.DisplaceDatabaseAsSchema);
        result = Sql.Call(Sql.RoutineInvocation(provider.GetNewName(node.RoutineInvocation.RoutineName), GetArgumentList(node, ctx)));
        return true;
    }

    private SqlArgumentList GetArgumentList(SqlCall node, T12ToSnowReplacerContext ctx)
    {
        // A call without parentheses arguments gets an empty list.
        SqlArgumentList argumentList= node.RoutineInvocation.ArgumentList.Value ?? Sql.ArgumentList();
        
        // We only want to act in DROP_IF_EXISTS procedures
        if (!node.RoutineInvocation.RoutineName.GetName().Equals(DropIfExists, StringComparison.OrdinalIgnoreCase))
        {
            return argumentList;
        }

        if (argumentList.Arguments.Count < 2)
        {
            return argumentList;
        }
        
        // Index 1 is the second argument, and it is rewritten only when it is a plain argument
        // wrapping a literal.
        if (argumentList.Arguments[1] is not SqlArgument oldArgument || oldArgument.Expr is not SqlLiteralExpr oldLiteralArgumentName)
        {
            return argumentList;
        }
            
        string newName = TdVolatileTableNameHelper.GetSnowflakeName(oldLiteralArgumentName.GetLiteral(), ctx);
        // Null means the helper has no mapping for this name, so the arguments stay unchanged.
        if (newName is null)
        {
            return argumentList;
        }

        var arguments = argumentList.Arguments.ToList();
        // Copying the argument and the literal keeps their wrappers; only the literal's text
        // becomes newName.
        arguments[1] = oldArgument.Copy(null, oldLiteralArgumentName.Copy(Sql.Literal(newName), ctx), ctx);

        return Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments);
    }
}
