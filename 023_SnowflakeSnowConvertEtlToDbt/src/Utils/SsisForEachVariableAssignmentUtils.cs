using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Utilities for emitting ForEach row-value-binding statements.
/// </summary>
public static class SsisForEachVariableAssignmentUtils
{
    public const string FlattenValueColumn = "VALUE";
    public const string FlattenFunctionName = "FLATTEN";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Emits a DECLARE statement that reads a column from a flattened table reference.
    /// e.g. DECLARE <paramref name="variableName"/> = <paramref name="rowVariableName"/>.COLUMN_NAME;
    /// </summary>
    public static ISqlStatement EmitVariableAssignment(string variableName, string rowVariableName, string columnName)
    {
        var varNameRef = Sql.SingleNameExpr(rowVariableName);
        var valueColumnRef = Sql.SingleNameExpr(columnName);
        // The result has the form row.column, for example ROW.VALUE when columnName is
        // FlattenValueColumn.
        var qualifiedRef = Sql.QualifiedNameExpr(varNameRef, valueColumnRef);

        var assignEqual = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));
        var valueAssignment = Sql.LocalVariableAssignExpression(assignEqual, qualifiedRef);

        // The declaration gives no type, so the value assignment alone sets the initial value.
        var declare = Sql.LocalVariableDeclare(
            Sql.NameList(new[] { Sql.SimpleName(variableName) }),
            null,
            valueAssignment);

        // The statement is emitted with its terminator, so it can be added straight into a
        // statement list.
        return Sql.StatementWithTermination(declare, true);
    }

    /// <summary>
    /// Builds the UPDATE_CONTROL_VARIABLE statement that syncs the control table and
    /// in-scope runtime table with the variable assignment.
    /// </summary>
    public static ISqlStatement EmitControlTableUpdate(string variableConstantReference, string scope)
    {
        return EtlToDbt.Variables.VariableCodeGenerationHelper.CreateUpdateControlVariableCall(variableConstantReference, scope);
    }

    /// <summary>
    /// Returns the control-table update statement for the named variable, or <c>null</c>
    /// if the variable is not registered in <see cref="IOrchestrationConversionContext"/> or
    /// if it has an expression.
    /// </summary>
    public static ISqlStatement? TryEmitControlTableUpdate(
        string variableConstantReference,
        IOrchestratorTaskTranslationContext context)
    {
        // When OrchestrationContext is null, the ?. makes registeredVar null, so the method
        // returns null instead of throwing. When several variables share the reference, the first
        // one wins.
        var registeredVar = context.OrchestrationContext?.Variables
            .FirstOrDefault(v => v.ConstantReference == variableConstantReference);

        // A variable with an expression gets its value from that expression, so it is never synced
        // from the row value.
        if (registeredVar == null || registeredVar.HasExpression)
        {
            return null;
        }

        return EmitControlTableUpdate(variableConstantReference, registeredVar.Scope);
    }

    /// <summary>
    /// Convenience method that emits the local variable declaration and, if applicable,
    /// appends the corresponding control-table update statement to the collection.
    /// </summary>
    public static void AddVariableAssignmentWithControlTableSync(
        List<ISqlStatement> statements,
        string variableConstantReference,
        string rowVariableName,
        string columnName,
        IOrchestratorTaskTranslationContext context)
    {
        // The declaration is added before the control-table update, so the update can refer to the
        // variable that was just declared.
        statements.Add(EmitVariableAssignment(variableConstantReference, rowVariableName, columnName));

        var controlTableStatement = TryEmitControlTableUpdate(variableConstantReference, context);
        if (controlTableStatement is not null)
        {
            statements.Add(controlTableStatement);
        }
    }
}
