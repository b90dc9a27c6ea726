/*
 * Records which databases hold objects that the script defines, changes or references. It picks
 * dotted names of exactly two parts whose direct parent is one of a fixed set of statement or
 * reference nodes, such as DELETE, CREATE TABLE/VIEW/PROCEDURE/FUNCTION/MACRO, INSERT and UPDATE
 * targets, MERGE, DROP, ALTER, RENAME and referenced names. For each match, the first part is
 * taken as the database name and passed to SourceCalculator under
 * "NumberOfDatabasesThatContainObjects".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDatabaseNameVisitor : BaseAssessmentVisitor<SqlDotName, TdPreConversionAssessmentContext>
    {

        #region Overrides of BaseAssessmentVisitor<SqlDotName,TdPreConversionAssessmentContext>

        protected override bool IsApplicable(SqlDotName node, TdPreConversionAssessmentContext ctx)
        {
            // The name must split into exactly two parts: "sales.orders" gives 2 and passes,
            // "orders" gives 1 and "a.b.c" gives 3, and both fail. Only ctx.Parent, the direct
            // parent, is checked against the list.
            if (node.GetName(NameFormat.SimpleQualified).Split('.').Length == 2 &&
                (ctx.Parent is TdDelete ||
                ctx.Parent is TdCreateJoinIndex ||
                ctx.Parent is SqlCreateTable ||
                ctx.Parent is SqlCreateFunction ||
                ctx.Parent is SqlCreateView ||
                ctx.Parent is SqlInsertionTargetName ||
                ctx.Parent is SqlUpdateTargetName ||
                ctx.Parent is TdMergeStatement ||
                ctx.Parent is SqlCreateProcedure ||
                ctx.Parent is TdDropTable ||
                ctx.Parent is TdCreateMacro ||
                ctx.Parent is SqlAlterTableStatement ||
                ctx.Parent is TdAlterOptionsRename ||
                ctx.Parent is TdRenameTable ||
                ctx.Parent is SqlReferencedTableAndColumns ||
                ctx.Parent is SqlReferencedName)
            )
            {
                return true;
            }

            return false;
        }

        protected override void VisitLogic(SqlDotName node, TdPreConversionAssessmentContext ctx)
        {
            // The same simple-qualified name is split again here; for "sales.orders", index 0 is
            // "sales", and that string is what gets recorded.
            var databaseName = node.GetName(NameFormat.SimpleQualified).Split('.')[0];
            SourceCalculator.Add("NumberOfDatabasesThatContainObjects", databaseName);
        }

        #endregion
    }
}
