/*
 * Qualifies bare column names with the DELETE target table while a FORALL uses the Default
 * transformation. Only single names whose parent is not a member access are touched, and only when
 * a delete target table is set in the context. NewNode maps the target table through
 * OraNameProvider, using the custom schema and database and the existing-qualification setting,
 * and then builds TABLE.COLUMN from simple, case-insensitive names. For example, column ID under a
 * delete from EMP becomes the mapped EMP name followed by .ID.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSForAllDeleteColumnReplacer : OraToSSSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, OraForAllToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;
        protected override bool CustomIsApplicable(SqlSingleNameExpr node, OraForAllToSnowContext context)
        {
            return context.ForAllPattern != null &&
                context.ForAllPattern.ForAllTransformation == ForAllTransformation.Default &&
                context.Parent is not SqlMemberAccessExpr &&
                context.DeleteTargetTable != null;
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, OraForAllToSnowContext ctx)
        {
            var nameProvider = new OraNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName, string.Empty, ctx.UseExistingNameQualification, SourceCalculator);
            var targetName = nameProvider.GetNewName(ctx.DeleteTargetTable!, false);
            return Sql.MemberAccessExpr(
                Sql.SingleNameExpr(targetName.GetName(NameFormat.SimpleNameCaseInSensitive)),
                Sql.SimpleName(node.GetName(NameFormat.SimpleNameCaseInSensitive)));
        }
    }
}
