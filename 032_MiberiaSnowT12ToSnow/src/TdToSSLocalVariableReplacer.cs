/*
 * Splits a local variable declaration into one declaration per variable name, hands each to the
 * procedure's declaration tracker, and leaves an empty query in place of the original statement.
 * Only the first item of the declaration list is examined. Every split declaration reuses the same
 * data type and, unless the initial value is a bare name recognised as a date-time function, the
 * same assignment. Source comments are copied onto the first declaration only.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.AST;
using Miberia.T12Data.Sql.Ast;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSLocalVariableReplacer : TdSingleReplaceAstDelegate<SqlDeclareStatement, SqlStat, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(SqlDeclareStatement node, T12ToSnowReplacerContext context)
    {
        if (node.Value.Value is SqlDeclarationItemList declarations)
        {
            return declarations.List.First.Item is SqlLocalVariableDeclare;
        }
        return false;
    }
    protected override bool ReplaceNode(SqlDeclareStatement node, T12ToSnowReplacerContext ctx, out SqlStat result)
    {
        var localVariable = (node.Value.Value as SqlDeclarationItemList).List.First.Item as SqlLocalVariableDeclare;
        SqlDataTypeAttribute typeAttribute = (SqlDataTypeAttribute) localVariable.DataType;
        var nameCount = localVariable.VariablesNames.Names.Count;
        ISqlColumnDefinitionOption defaultOption = null;
        ISqlVariableValue defaultValue = null;
        if (localVariable.AssignExpression.HasValue)
        {
            // A default that is a date-time function name is dropped entirely, so those variables
            // are declared with no initial value.
            if (localVariable.AssignExpression.Value.Value is SqlSingleNameExpr singleNameExpr && TdLocalVariablesDeclarationTransformer.IsDateTimeFunction(singleNameExpr.GetName()))
            {
                defaultOption = null;
                defaultValue = null;
            }
            else
            {
                defaultOption = localVariable.AssignExpression.Value.Assignment;
                defaultValue = localVariable.AssignExpression.Value.Value;
                    
            }
        }
        // For example, two names sharing type INTEGER and default 0 give two tracker entries, each
        // with INTEGER and default 0.
        for (int i = 0; i < nameCount; i++)
        {
            // Only names that receive an initial value are noted with the context.
            if (defaultOption is not null)
            {
                ctx.NoteLiveDynamicSqlWriter(localVariable.VariablesNames.Names[i].GetName());
            }
            var nameList = Sql.NameList(Sequence.Create<SqlName, SqlComma>(localVariable.VariablesNames.Names[i]));
            var sqlTypeAttribute = Sql.DataTypeAttribute(typeAttribute.DataType);
            var assignExpr = defaultOption is not null && defaultValue is not null
                ? Sql.LocalVariableAssignExpression(defaultOption, defaultValue)
                : null;
            var sqlLocalVariableDeclare = Sql.LocalVariableDeclare(nameList, sqlTypeAttribute, assignExpr);
            var sqlDeclarationItemWithSemiColon = Sql.DeclarationItemWithSemiColon(sqlLocalVariableDeclare);
            // Comments go on the first split declaration only, so they are not repeated once per
            // name.
            if (i == 0)
            {
                var commentsMap = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.Starting);
                sqlDeclarationItemWithSemiColon = NodeCommentsUtils.AddOriginalComments(sqlDeclarationItemWithSemiColon, commentsMap, ctx);
            }
            ctx.ProcedureDeclarationItemTracker.AddDeclaration(sqlDeclarationItemWithSemiColon);

        }
        // Returning true with an empty query replaces the original statement, since its
        // declarations now live in the tracker.
        result = Sf.EmptyQuery();
        return true;
    }

}
