/*
 * Rewrites a column DEFAULT of the form TRUNC(...) on a character-typed column so that the same
 * call is wrapped in TO_VARCHAR. IsApplicable first checks the type of the enclosing column
 * definition, then the default expression. NewNode runs only after that check passes, rebuilds the
 * clause around the original call and attaches a warning about TO_VARCHAR behaving differently.
 * For example, a VARCHAR2 column with DEFAULT TRUNC(SYSDATE) ends up with DEFAULT
 * TO_VARCHAR(TRUNC(SYSDATE)).
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraColumnDefaultTruncCurrentDateReplacer : OraSingleReplaceAstDelegate<OraDefaultClause, SqlDefaultClause, OraToSnowContext>
    {
        /// <summary>
        /// Type names are matched without regard to case, so "varchar2" and "VARCHAR2" both
        /// qualify; any type not listed, such as DATE, leaves the default untouched.
        /// </summary>
        private static readonly HashSet<string> stringTypes = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "CHARACTER",
            "CHAR",
            "CHARACTER VARYING",
            "CHAR VARYING",
            "NATIONAL CHAR",
            "NATIONAL CHARACTER",
            "NCHAR",
            "NVARCHAR2",
            "VARCHAR",
            "VARCHAR2",
            "CHARACTER LARGE OBJECT",
            "CHAR LARGE OBJECT"
        };
        protected override bool IsApplicable(OraDefaultClause node, OraToSnowContext context)
        {
            SqlDataType colType = OraToSnowTableUtils.GetParentColumnDefinitionType(context);
            // A null type, for example when no parent column definition is found, makes the node
            // not applicable.
            if (colType != null && stringTypes.Contains(colType.GetName(NameFormat.WithoutSchemaAndWithoutBrackets)))
            {
                var defaultOptionExpr = node.DefaultOption.Value as SqlDefaultOptionExpression;
                if (defaultOptionExpr != null && defaultOptionExpr.ValueExpression is SqlFunctionExpr sqlFunctionExpr)
                {
                    // Only the function name is compared; the arguments of TRUNC are not
                    // inspected.
                    return FunctionArgumentUtils.GetFunctionName(sqlFunctionExpr).Equals("TRUNC", System.StringComparison.OrdinalIgnoreCase);
                }
            }
            return false;
        }

        protected override SqlDefaultClause NewNode(OraDefaultClause node, OraToSnowContext ctx)
        {
            List<SqlArgumentBase> defaultValues = new List<SqlArgumentBase>();
            // These unchecked casts rely on IsApplicable having already confirmed both shapes;
            // calling NewNode on any other default would throw InvalidCastException.
            var truncDateCall = (SqlFunctionExpr)((SqlDefaultOptionExpression)node.DefaultOption.Value).ValueExpression;
            // The original TRUNC expression is reused as the one and only argument of the new
            // call.
            defaultValues.Add(Sql.Argument(truncDateCall));

            var toVarcharExpr = Ora.DefaultClause(
                null,
                Sql.DefaultOptionExpression(
                    Sql.FunctionExpr(
                        Sql.SingleNameExpr(
                            Sql.Ident("TO_VARCHAR")
                        ),
                        Sql.ArgumentList(defaultValues)
                    )
                )
            );

            // The warning is placed to the right of the new clause, so the output carries a note
            // about the changed behaviour.
            this.EwiProcessor.AddEwiDecoration(toVarcharExpr, ctx, Miberia.Snow.Issues.IssueName.WarningToCharDifferentBehavior, CommentPos.Right);
            return toVarcharExpr;
        }
    }
}
