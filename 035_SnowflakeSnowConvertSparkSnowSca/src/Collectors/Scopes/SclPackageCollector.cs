/*
 * Handles Scala package clauses. On entry it records the package name in the context and opens one
 * resolver scope per dot-separated segment, counting each one in PackageScopesOpened. It closes
 * nothing on exit and leaves those scopes for the unit collector to close. It also adds the
 * package to the packages inventory, tagged with the project id and the current file id.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Scopes
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclPackageCollector : SclCollectorScopeBase<SclPackage>
    {
        // Needs to iterate for each package name segment because not all of them are declared in import packages.
        protected override void OpenScope(SclPackage node, IPySclCollectorContext ctx)
        {
            var packageName = node.GetName();
            ctx.ScalaCurrentPackageName = packageName;
            // For example, com.acme.jobs opens com, then acme, then jobs, and adds 3 to the
            // counter.
            foreach (var packageNameSegment in packageName.Split('.'))
            {
                OpenScope(packageNameSegment, ctx);
                // The counter rises only after an open succeeds, so if a segment fails it counts
                // just the scopes that were really opened.
                ctx.PackageScopesOpened++;
            }
        }

        protected override void CloseScope(SclPackage node, IPySclCollectorContext ctx)
        {
            // Close scope operation intentionally left blank, because package scopes are closed in SclUnitCollector.
        }

        protected override void Collect(SclPackage node, PySclCollectorContext ctx)
        {
            string fullyQualifiedPackageName = node.GetName();
            ctx.ScalaCurrentPackageName = fullyQualifiedPackageName;
            AddPackageToInventory(ctx, fullyQualifiedPackageName);
        }

        private void AddPackageToInventory(IPySclCollectorContext ctx, string fullQualifiedPackageName)
        {
            var packageItem = new PackagesInventoryItem
            {
                Element = fullQualifiedPackageName,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(),
            };
            ctx.PackagesInventoryStorage.AddItem(packageItem);
        }
    }
}
