/*
 * Adds an unsupported-package issue to Oracle builtin package calls during Ora->Snow conversion,
 * as a high-priority call replacer exported for composition. IsApplicable and ReplaceTopLevel both
 * rely on TryGetBuiltInPackageMember, so they accept the same calls. A removed no-op member gets
 * its own removed issue and is commented out. Any other accepted member gets the
 * unsupported-package EWI. A no-op member without a removed issue is not accepted at all, so it
 * gets neither treatment.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;
    /// <summary>
    /// Adds an unsupported builtin package issue to Oracle builtin package calls,
    /// and comments out removed no-op builtin package calls together with their issue.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraUnsupportedBuiltInPackageCallStatementReplacer : OraCallReplacer
    {
        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
        private readonly IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils;

        [ImportingConstructor]
        public OraUnsupportedBuiltInPackageCallStatementReplacer(
            IOraBuiltInPackageUtils oraBuiltInPackageUtils,
            IOraBuiltInPackageTransformationUtils oraBuiltInPackageTransformationUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
            this.oraBuiltInPackageTransformationUtils = oraBuiltInPackageTransformationUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlCall node, OraToSnowContext ctx)
        {
            return TryGetBuiltInPackageMember(node, ctx, out _);
        }
        protected override bool ReplaceTopLevel(
            SqlCall node,
            OraToSnowContext ctx,
            out SqlCall result)
        {

            // The base replacement runs first, so the decorations below land on the result it
            // produced. Its return value is what this method returns on every path.
            var defaultReplacement = base.ReplaceTopLevel(node, ctx, out result);

            // The member name is resolved again here because IsApplicable discards it.
            if (TryGetBuiltInPackageMember(node, ctx, out var memberName))
            {
                var formattedName = oraBuiltInPackageUtils.FormatBuiltInPackageName(memberName);

                // The early return keeps the unsupported EWI from also being added to a call that
                // was commented out as removed.
                if (oraBuiltInPackageUtils.TryGetRemovedNoOpBuiltInPackageIssue(formattedName, out var removedIssue))
                {
                    EwiProcessor.AddEwiDecoration(result, ctx, removedIssue);
                    Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
                    return defaultReplacement;
                }

                oraBuiltInPackageTransformationUtils.AddUnsupportedBuiltInPackageEwi(result, memberName, ctx);
            }

            return defaultReplacement;
        }

        private bool TryGetBuiltInPackageMember(
            SqlCall node,
            OraToSnowContext ctx,
            out string memberName)
        {
            memberName = string.Empty;

            // A call with no routine name cannot be tied to a package and is skipped.
            var name = node.RoutineInvocation?.RoutineName;
            if (name is null)
                return false;

            var location = LocationService.GetLocation(name, ctx);

            // Calls without a positive source line are not treated as builtin package calls.
            if (location.Line <= 0)
                return false;

            // The package part of the name is mapped to a builtin package name. An empty result
            // means it is not a builtin package.
            var builtInPackage = oraBuiltInPackageUtils.GetBuiltInPackageName(
                oraBuiltInPackageUtils.GetPackageName(name));

            if (builtInPackage.Length == 0 || !oraBuiltInPackageUtils.IsBuiltInPkg(builtInPackage, ctx))
                return false;

            var sourceName = name.GetName(NameFormat.Source);
            var formattedName = oraBuiltInPackageUtils.FormatBuiltInPackageName(sourceName);

            // No-op members qualify only when they carry a removed issue, which ReplaceTopLevel
            // then applies.
            if (oraBuiltInPackageUtils.IsNoOpBuiltInPackage(formattedName)
                && !oraBuiltInPackageUtils.TryGetRemovedNoOpBuiltInPackageIssue(formattedName, out _))
            {
                return false;
            }

            memberName = sourceName;
            return true;

        }
    }
