/*
 * Handles Oracle DBMS_STATS procedure calls that have no Snowflake counterpart by keeping the call
 * but commenting it out. A call matches when its simple name equals the configured member, its
 * owner resolves to the configured built-in package, and IsRemovableCall accepts it. The matched
 * call gets an issue marker carrying the statistics operation label, then a comment-out marker.
 * Subclasses pass a "PACKAGE.MEMBER" name and the label, and can narrow matching by overriding
 * IsRemovableCall.
 */
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    /// <summary>
    /// Base AST instruction delegate replacer for Oracle DBMS_STATS operations with no direct Snowflake equivalent.
    /// </summary>
    public abstract class OraDbmsStatsNoOpReplacerBase : SingleReplaceAstDelegate<OraPlProcedureCall, OraPlProcedureCall, OraToSnowContext>
    {
        protected const string GatherStatisticsOperation = "GATHER";
        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
        private readonly string targetPackage;
        private readonly string targetMember;
        private readonly string statisticsOperation;

        protected OraDbmsStatsNoOpReplacerBase(IOraBuiltInPackageUtils oraBuiltInPackageUtils, string targetQualifiedName, string statisticsOperation)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
            // The qualified name must contain a dot: "DBMS_STATS.UNLOCK_TABLE_STATS" yields
            // package DBMS_STATS and member UNLOCK_TABLE_STATS, and any further parts are ignored.
            var targetNameParts = targetQualifiedName.Split('.');
            targetPackage = targetNameParts[0];
            targetMember = targetNameParts[1];
            this.statisticsOperation = statisticsOperation;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // The member name is checked first, so owner resolution runs only for calls with the
            // right simple name.
            if (!node.Name.GetName(NameFormat.SimpleName).Equals(targetMember, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // The call's owner is resolved through the package utilities, then compared without
            // regard to case and confirmed as built-in for this context.
            var builtInPackageName = oraBuiltInPackageUtils.GetBuiltInPackageName(
                oraBuiltInPackageUtils.GetPackageName(node.Name));
            return targetPackage.Equals(builtInPackageName, StringComparison.OrdinalIgnoreCase)
                   && oraBuiltInPackageUtils.IsBuiltInPkg(builtInPackageName, ctx)
                   && IsRemovableCall(node);
        }

        /// <summary>
        /// Default accepts every matching call; overrides can leave some calls unchanged, for
        /// example based on their arguments.
        /// </summary>
        protected virtual bool IsRemovableCall(OraPlProcedureCall node)
        {
            return true;
        }

        protected override void BeforeChildren(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Arguments are not visited, so nothing inside a call that is about to be commented
            // out gets rewritten.
            ctx.Visitor.SkipChildren();
        }

        protected override OraPlProcedureCall NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            base.EwiProcessor.AddEwiDecoration(node, ctx,
                IssueName.MSCEWI_OraDbmsStatsOperationNoSnowflakeEquivalent, default, statisticsOperation);
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);
            // The original node is returned; the rewrite is only the added decorations.
            return node;
        }
    }
}
