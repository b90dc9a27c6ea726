/*
 * Turns a top-level DB2 VALUES clause into SELECT statements joined as one set operation, unless a
 * decoration says the query should become an assignment instead. Each row's expressions become a
 * SELECT body that holds only those columns, plus the INTO clause when one is present.
 */
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2ValuesClauseReplacer : Db2TopLevelQueryReplaceAstDelegate<Db2ValuesClause, SqlSetOperation>
    {
        protected override bool IsApplicable(Db2ValuesClause node, Db2ToSnowContext context)
        {
            return !Common.Decorations.ShouldTransformISqlSelectToAssign(node, context.ItemInstance);
        }

        protected override SqlSetOperation NewNode(Db2ValuesClause node, Db2ToSnowContext ctx)
        {
            bool first = true;
            SqlSetQuery firstSelect = null;
            List<ISqlQuery> moreSelects = new List<ISqlQuery>();

            // With INTO only the first row is converted, giving a single SELECT with INTO and an
            // empty list of further parts; later rows are not read.
            if (node.IntoClause.HasValue)
            {
                Db2ValuesRow valuesRow = node.ValuesRow.First;
                SqlSelect selectQuery = ConvertValuesRowToSelect(valuesRow, node.IntoClause.Value);
                return Sql.SetOperation(selectQuery, moreSelects);
            }

            // Rows (1, 2) and (3, 4) give SELECT 1, 2 followed by one UNION part holding SELECT 3,
            // 4; with no rows, firstSelect stays null and is passed on as is.
            foreach (Db2ValuesRow valuesRow in node.ValuesRow)
            {
                SqlSelect selectQuery = ConvertValuesRowToSelect(valuesRow);
                if (first)
                {
                    firstSelect = selectQuery;
                    first = false;
                    continue;
                }

                moreSelects.Add(Sql.SetOperationPart(Sql.Union(), selectQuery));
            }

            return Sql.SetOperation(firstSelect, moreSelects);
        }

        private SqlSelect ConvertValuesRowToSelect(Db2ValuesRow valuesRow, SqlInto intoClauseValue)
        {
            List<SqlSelectBodyClause> selectBodyClause = new()
            {
                intoClauseValue
            };
            var selectBody = Sf.SelectBody(columns: valuesRow.Exprs, selectBodyClauses: selectBodyClause);
            return Sql.Select(selectBody);
        }

        private SqlSelect ConvertValuesRowToSelect(Db2ValuesRow valuesRow)
        {
            var selectBody = Sf.SelectBody(columns: valuesRow.Exprs);
            return Sql.Select(selectBody);
        }
    }

}
