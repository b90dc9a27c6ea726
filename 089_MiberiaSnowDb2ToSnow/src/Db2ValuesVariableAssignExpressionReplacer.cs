/*
 * Turns a DB2 VALUES ... INTO statement approved by ShouldTransformISqlSelectToAssign into
 * Snowflake assignment statements, one for each INTO target, in target order. It handles two
 * layouts: a single row that holds one expression per target, or one row per target that holds a
 * single expression.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2ValuesVariableAssignExpressionReplacer
        : MultiReplaceAstDelegate<Db2Stat, SfStat, Db2ToSnowContext>
    {
        protected override bool IsApplicable(Db2Stat node, Db2ToSnowContext context)
                => node.Stat is Db2ValuesClause valuesClause
                && valuesClause.ShouldTransformISqlSelectToAssign(context.ItemInstance);
        protected override SfStat[] NewNodes(Db2Stat node, Db2ToSnowContext ctx)
        {
            var valuesNode = (Db2ValuesClause)node.Stat;
            var valueRows = valuesNode.ValuesRow;
            // IntoClause.Value is read without a check, so an applicable statement must have an
            // INTO clause.
            var intoClauseArguments = valuesNode.IntoClause.Value.Arguments;
            var result = new List<SfStat>();
            var nArgs = intoClauseArguments.Count;

            // If the row count differs from the target count, the first row supplies the values by
            // position. VALUES (1, 2) INTO a, b has 1 row and 2 targets, which gives a = 1 and b =
            // 2, so that row needs at least nArgs expressions.
            if (valueRows.Count != nArgs)
            {
                var valuesRow = valueRows.First;
                for (int i = 0; i < nArgs; i++)
                {
                    var exprValue = valuesRow.Exprs[i];
                    var arg = (SqlArgument)intoClauseArguments[i];

                    // The target is written as a simple name taken from its name formatted with
                    // NameFormat.None.
                    var assignNode = Sf.AssignStat(
                    Sql.SimpleName(arg.GetName().GetName(NameFormat.None)),
                    exprValue);

                    result.Add(Sf.Stat(assignNode, true));
                }

                return result.ToArray();
            }

            // If the counts match, target i gets the first expression of row i. VALUES 1, 2 INTO
            // a, b gives a = 1 and b = 2, and VALUES (1, 2) INTO a has 1 row and 1 target, so it
            // gives only a = 1.
            for (int i = 0; i < nArgs; i++)
            {
                var exprValue = valueRows[i].Exprs[0]; // Only one exp for each row for this transformation
                var arg = (SqlArgument)intoClauseArguments[i];

                var assignNode = Sf.AssignStat(
                Sql.SimpleName(arg.GetName().GetName(NameFormat.None)),
                exprValue);

                result.Add(Sf.Stat(assignNode, true));
            }

            return result.ToArray();
        }
    }
}
