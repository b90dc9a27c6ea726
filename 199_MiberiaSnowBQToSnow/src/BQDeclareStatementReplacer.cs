/*
 * Splits a BigQuery DECLARE statement into one Snowflake inline declaration per declared name,
 * each ending with a semicolon. All generated declarations share the same data type and assignment
 * expression. When no type is written and the symbol resolver types the first name as JSON,
 * VARIANT is used. When no DEFAULT is written, an untyped NULL default is supplied.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDeclareStatementReplacer : MultiReplaceAstDelegate<BQStat, SfStat, BQToSnowContext>
{
    /// <summary>
    /// Matches any statement wrapper whose inner statement is a DECLARE; no decoration is checked
    /// here.
    /// </summary>
    protected override bool IsApplicable(BQStat node, BQToSnowContext context)
        => node.Stat is SqlDeclareStatement;

    protected override SfStat[] NewNodes(BQStat node, BQToSnowContext ctx)
    {
        // Only the first item of the declaration list is used.
        var variableDefinition = (SqlLocalVariableDeclare)((SqlDeclarationItemCommaList)((SqlDeclareStatement)node.Stat).Value!).List.First;
        var definitions = new List<SfStat>();

        // DECLARE j with no type, resolved as JSON, becomes VARIANT; in every other case the
        // declared type value is passed through.
        var dataType = !variableDefinition.DataType.HasValue
                       && IsJsonVariable(variableDefinition.VariablesNames.Names.First, ctx)
                           ? Sql.DataTypeAttribute(Sql.VariantType())
                           : variableDefinition.DataType.Value;

        // A declaration without a DEFAULT starts as NULL (LET needs a value), as at script level.
        var assignExpression = variableDefinition.AssignExpression.HasValue
            ? variableDefinition.AssignExpression.Value
            : Sql.LocalVariableAssignExpression(Sql.AssignDefault(), ExpressionUtils.UntypedNullLiteral());

        // Declare variable for each variable name
        foreach (var variableName in variableDefinition.VariablesNames.Names)
            definitions.Add(
                Sf.Stat(Sf.InlineDeclaration(
                    Sql.LocalVariableDeclare(
                        Sql.NameList(new List<SqlName> { variableName }), // Declare one variable for each variable in variableDefinition
                        dataType,
                        assignExpression)), semicolon: true));

        // DECLARE a, b INT64 DEFAULT 0 yields two statements, one for a and one for b, both typed
        // INT64 with default 0.
        return definitions.ToArray();
    }

    private bool IsJsonVariable(SqlName name, BQToSnowContext context)
    {
        // Looks up the simple form of the name; only the JSON type makes this return true.
        var variable = context.SymbolResolver.GetSymbol<ILocalVariableSymbol>(name.GetName(NameFormat.Simple));
        return variable.Type is not null && variable.Type.Value == SqlType.Json;
    }
}
