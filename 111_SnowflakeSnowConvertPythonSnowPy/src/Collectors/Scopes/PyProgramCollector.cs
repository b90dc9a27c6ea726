/*
 * Collects a whole Python program. It runs the scope base's collection, which uses the OpenScope
 * and CloseScope overrides to open and close one scope for each scoped package name of the current
 * package. After that, and only for a full IPySclCollectorContext, it records the code file's
 * information and adds the package to the packages inventory. PackagesProcessed is shared across
 * programs, so each package name is added once.
 */
using Snowflake.SnowConvert.Python.AST;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Scopes
{
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyProgramCollector : PyCollectorScopeBase<PyProgram>
    {
        public override void Collect(PyProgram node, IPySclCollectorContextBase ctx)
        {
            base.Collect(node, ctx);

            // A base-type context still gets its scopes opened and closed, but file info and the
            // package entry need the full context.
            if(ctx is not IPySclCollectorContext pyContext)
            {
                return;
            }

            CodeFileInfoCollectorUtils.CollectCodeFileInfo(pyContext);
            CollectPackage(pyContext);
        }
        protected override void OpenScope(PyProgram node, IPySclCollectorContextBase ctx)
        {
            // The names come from the current package name; CloseScope walks the same list.
            foreach (var scopedPackageName in NamesHelper.GetScopedPackageNames(ctx.PythonCurrentPackageName))
            {
                ctx.OpenScope(scopedPackageName);
            }
        }
        protected override void CloseScope(PyProgram node, IPySclCollectorContextBase ctx)
        {
            foreach (var scopedPackageName in NamesHelper.GetScopedPackageNames(ctx.PythonCurrentPackageName))
            {
                ctx.CloseScope(scopedPackageName);
            }
            // Resets the embedded-line counter so its value does not carry into the next program
            // handled with this context.
            ctx.LineForEmbedded = 0;
        }
        private void CollectPackage(IPySclCollectorContext ctx)
        {
            var packageName = ctx.PythonCurrentPackageName;
            // Files of an already recorded package add nothing more, so the package inventory
            // holds one item per package name.
            if (ctx.PackagesProcessed.Contains(packageName))
            {
                return;
            }
            ctx.PackagesProcessed.Add(packageName);
            var packageInventoryItem = new PackagesInventoryItem
            {
                Element = packageName,
                ProjectId = ctx.ProjectId,
                FileId = ctx.GetCurrentFileId(false),
                Technology = Technology.Python.ToString()
            };

            ctx.PackagesInventoryStorage.AddItem(packageInventoryItem);
        }
    }
}
