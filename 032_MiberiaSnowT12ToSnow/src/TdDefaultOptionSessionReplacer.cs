/*
 * Replaces a column default whose option is the session default with a default constraint that
 * calls CURRENT_SESSION(). It also reads the unqualified type name of the enclosing column. If
 * that name is in a fixed set of character type names, plus BOOLEAN, it sets ColumnTypeToVarchar
 * on the shared context. In that case it also attaches a ConvertingCharacterDatatypeToVarchar
 * issue to the new constraint, passing the upper-cased type name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionSessionReplacer : TdSingleReplaceAstDelegate<TdDefaultClauseAttribute, ISqlColumnDefinitionOption, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdDefaultClauseAttribute node, T12ToSnowReplacerContext context)
    {
        // Both conditions must hold: a column-definition parent and a session default option.
        // Other default options are left to other replacers.
        return context.Parent is SqlColumnDefinition && node.DefaultClause.DefaultOption.Value is TdDefaultOptionSession;
    }

    protected override ISqlColumnDefinitionOption NewNode(TdDefaultClauseAttribute node, T12ToSnowReplacerContext ctx)
    {
        var parentColumnDefinition = ctx.Parent as SqlColumnDefinition;
        // The null-conditional access leaves columnType null when the parent is not a column
        // definition.
        var columnType = parentColumnDefinition?.ColumnType.Value.GetName(NameFormat.Unqualified);

        var constraint = Sql.DefaultColumnConstraint(
            null,
            Sql.DefaultClause(
                Sql.DefaultOptionExpression(Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_SESSION"), null))
            )
        );

        // HashSet<string> here uses the default ordinal, case-sensitive comparer. So a name such
        // as "varchar" matches only if GetName returns it in upper case; the ToUpper below applies
        // only to the issue argument.
        var isCharacterStringTypeColumnType =
            parentColumnDefinition is not null
            && columnType != null
            && characterStringTypes.Contains(columnType);

        if (isCharacterStringTypeColumnType)
        {
            // This replacer only sets the flag to true and never clears it. Other code reads it
            // from the context.
            ctx.ColumnTypeToVarchar = true;
            this.EwiProcessor.AddEwiDecoration(
                constraint, 
                ctx, 
                IssueName.ConvertingCharacterDatatypeToVarchar, 
                CommentPos.NewLineAfter,
                parentColumnDefinition.ColumnType.Value.GetName(NameFormat.Unqualified).ToUpper());
        }

        return constraint;
    }

    /// <summary>
    /// Unqualified type names that trigger the varchar note; BOOLEAN is listed with the character
    /// types.
    /// </summary>
    private static readonly HashSet<string> characterStringTypes = new()
    {
        "CHARACTER",
        "CHAR",
        "CHARACTER VARYING",
        "CHAR VARYING",
        "VARCHAR",
        "CHARACTER LARGE OBJECT",
        "CHAR LARGE OBJECT",
        "CLOB",
        "BOOLEAN",
    };
}
