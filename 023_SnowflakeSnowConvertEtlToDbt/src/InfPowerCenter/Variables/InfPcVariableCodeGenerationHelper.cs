using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Helper methods for generating Snowflake script code from InfPc variable definitions.
/// </summary>
public static class InfPcVariableCodeGenerationHelper
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;
    
    /// <summary>
    /// Creates a SQL expression that uses GetControlVariableUDF to retrieve 
    /// a variable value based on the current scope.
    /// Generated code: public.GetControlVariableUDF('variableName', p_scope)
    /// </summary>
    /// <param name="variableName">The name of the variable (without $$ prefix)</param>
    /// <returns>SqlExpr representing the UDF call</returns>
    public static SqlExpr BuildGetControlVariableUdfCallFromPScope(string variableName)
    {
        // The name goes in as a string literal and the scope as the host parameter p_scope, so the
        // generated procedure must declare p_scope.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("public.GetControlVariableUDF"),
            Sql.ArgumentList(
            new[]
            {
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(variableName))),
                Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("p_scope")))
            })
        );
    }

    /// <summary>
    /// Creates a local variable declaration that constructs scope by appending a suffix to p_scope.
    /// Generated code: let scope TEXT = :p_scope || '_[scopeSuffix]'
    /// </summary>
    /// <param name="scopeSuffix">The suffix to append (e.g., "WORKFLOW" or "WF_Controls").</param>
    /// <param name="scopeVariableName">Optional name for the synthesized local variable. Default is "scope".</param>
    /// <returns>SqlLocalVariableDeclare statement</returns>
    public static ISqlStatement CreateScopeLetFromPScopeStatement(string scopeSuffix, string scopeVariableName = null)
    {
        // The colon-prefixed host parameter form is needed so the script reads the procedure
        // argument rather than a column name.
        var pScopeRef = Sql.HostParameterName(Sql.SingleNameExpr("p_scope"));
        // The underscore separator is added here, so callers pass the bare suffix. For example,
        // "WORKFLOW" with p_scope "RUN1" yields "RUN1_WORKFLOW".
        var suffixLiteral = Sql.LiteralExpr(Sql.Literal("_" + scopeSuffix));
        var concatenation = Sql.Concatenation(pScopeRef, suffixLiteral);

        var textType = Sql.DataTypeAttribute(
            Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))
        );

        var declaration = Sql.LocalVariableDeclare(
            Sql.NameList(
                new[] { Sql.SimpleName(scopeVariableName ?? "scope") }),
            textType,
            Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                concatenation)
        );
        // Wrapping the declaration inline emits the let form rather than a block-level declare.
        // The statement is terminated with a semicolon so it can be placed directly in a statement
        // list.
        var inlineDeclaration = Sf.InlineDeclaration(declaration);

        return Sql.StatementWithTermination(inlineDeclaration, true);
    }
}
