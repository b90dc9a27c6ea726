using System;
using System.Collections.Generic;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

/// <summary>
/// holds the base shared behavior for the replacers translating function calls
/// to a declared variable inside a declaration statement
/// </summary>
public abstract class TSqlToSSFunctionInDeclareReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// determines the value the generated variable is assigned with, as a string
    /// </summary>
    protected abstract string ObtainLiteralValue(TSqlToSnowContext ctx);

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Reads the first argument only when the call has at least one argument.
        return context.IsInsideDeclare &&
               node.ArgumentList.Arguments.Count > 0 &&
               node.ArgumentList.Arguments[0].GetEnd().Text.Equals("@@PROCID", StringComparison.OrdinalIgnoreCase) &&
               context.ShouldMigrateToSnowScript;
    }

    /// <summary>
    /// The call is swapped for a reference to a variable named after the function, and the variable
    /// is declared with the procedure's declarations.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // determines the function name in the node
        var funcName = FunctionArgumentUtils.GetFunctionName(node);

        // the function call is translated to a host variable reference
        var hostVarReference = Sql.HostParameterName(Sql.SingleNameExpr(funcName));

        // emits and stores a variable to be loaded
        this.EmitAndSaveLocalVariable(funcName, ctx);

        return hostVarReference;
    }

    /// <summary>
    /// creates the default value for the variable to be declared
    /// </summary>
    protected virtual SqlExpr ObtainDefaultValue(TSqlToSnowContext ctx)
    {
        // The subclass supplies the value as text, and it becomes a literal.
        return Sql.LiteralExpr(this.ObtainLiteralValue(ctx));
    }

    /// <summary>
    /// creates the sql nodes and stores them to be declared
    /// </summary>
    private void EmitAndSaveLocalVariable(string functionName, TSqlToSnowContext ctx)
    {
        var nameList = Sql.NameList(new List<SqlName> { Sql.SimpleName(functionName) });
        // Declared as VARIANT, so any literal value the subclass produces fits.
        var typeAttribute = Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant)));
        var defaultValue = this.ObtainDefaultValue(ctx);

        // discloses the self reference when the value belongs to an enclosing routine
        if (TSqlProcIdSelfReference.TryGetEnclosingFunctionName(ctx, out _))
        {
            TSqlProcIdSelfReference.Disclose(this.EwiProcessor, defaultValue, ctx);
        }

        var localDeclareExpression = Sql.LocalVariableAssignExpression(Sql.AssignDefault(), defaultValue);
        var localVariableDeclaration = Sql.LocalVariableDeclare(nameList, typeAttribute, localDeclareExpression);

        // The declaration list is created on first use and then shared by every later call in this
        // context.
        ctx.SnowScriptProcedureDeclarations ??= [];
        ctx.SnowScriptProcedureDeclarations.Add(Sql.DeclarationItemWithSemiColon(localVariableDeclaration));
    }
}
