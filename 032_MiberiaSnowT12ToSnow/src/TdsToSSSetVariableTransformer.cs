/*
 * Emits a Snowflake form of a script SET variable. When the target slot collects declaration
 * items, it builds a local variable declare with an "=" assignment. Otherwise it adds an
 * assignment statement. In both paths the value expression writes itself into the new value slot
 * through SetTarget. A STRING type is attached only for concatenated or single-quoted literal
 * values.
 */
namespace Miberia.Snow.T12ToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSSetVariableTransformer :
    TdBaseTransformAstDelegate<TdsSetVariable, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// Returns null when no string type is needed, so the declaration carries no type. For example,
    /// a value of 'abc' yields STRING, while a value of 5 yields null.
    /// </summary>
    private static SqlDataTypeAttribute GetType(TdsExpr expr)
    {
        if (!IsStringTypeRequired(expr))
        {
            return null;
        }
        return Sql.DataTypeAttribute(Sf.StringType());
    }

    /// <summary>
    /// Used to detect and apply specific type to the SET variable.
    /// </summary>
    private static bool IsStringTypeRequired(TdsExpr expr)
    {
        // The && operator binds tighter than ||, so this reads as "concatenation, or a literal
        // whose text starts and ends with single quotes".
        return expr is TdsMLSetVariableConcatenation || expr is TdsLiteralExpr lte && CommonUtils.StartsAndEndsWithSingleQuotes(lte.Literal.Text);
    }

    protected override void Transform(
        TdsSetVariable node,
        Zenletia.Common.AST.IBuilderSlot target,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Declaration path: the variable becomes a declare item with its own semicolon, and the
        // method returns early so no assignment statement is also added.
        if (target is Zenletia.Common.AST.ISequenceBuilder<SqlDeclarationItemWithSemiColon> decList)
        {
            SqlDeclarationItemWithSemiColon.Builder builder = new();
            SqlLocalVariableDeclare.Builder letList = builder.GetItemBuilder<SqlLocalVariableDeclare, SqlLocalVariableDeclare.Builder>(
                SqlLocalVariableDeclare.Factory);

            letList.VariablesNames = Sql.NameList(new() { Sql.SimpleName(Sql.Ident(node.Name.Text)) });
            // A null DataType leaves the declared type unset.
            letList.DataType = GetType(node.Value);

            SqlLocalVariableAssignExpression.Builder assignBuilder = letList.GetAssignExpressionBuilder<SqlLocalVariableAssignExpression, SqlLocalVariableAssignExpression.Builder>(SqlLocalVariableAssignExpression.Factory);
            assignBuilder.Assignment = Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal));

            // The value fills the assign builder's value slot, so it must run after the assignment
            // operator is set on that builder.
            node.Value.SetTarget(
                assignBuilder.GetValueSlot(),
                SqlDefaults.DefaultExpression,
                ctx);

            // The builder is added only after its name, type and value are filled in.
            decList.AddWithBuilder(builder);
            return;
        }

        // Statement path: taken for any target that does not collect declaration items.
        SfAssignStat.Builder assignment = target.AddSqlStatToBuilder<SfAssignStat, SfAssignStat.Builder>(
            SfAssignStat.Factory);

        assignment.Name = Sql.SimpleName(Sql.Ident(node.Name.Text));

        node.Value.SetTarget(
            assignment.GetExprSlot(),
            SqlDefaults.DefaultExpression,
            ctx);
    }
}
