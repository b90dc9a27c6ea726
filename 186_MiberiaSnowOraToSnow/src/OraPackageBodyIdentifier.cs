/*
 * Records each package body met in the package split pass. On entering the body it reads the
 * body's unquoted name and puts a new PackageBodyInformation, holding that name and the context's
 * source name, on the shared context. Replace then registers that object with the splitter under
 * the source name and returns the node unchanged. Items collected from the body's declarations are
 * added to the same object through the context.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("OraPackageInputSplit", typeof(IExtensibleAstDelegate))]
    public class OraPackageBodyIdentifier : ReplaceAstDelegate<OraCreatePackageBody, OraCreatePackageBody, OraPackageSplitContext>
    {
        private readonly OraPackageSplitter packageSplitter;

        [ImportingConstructor]
        public OraPackageBodyIdentifier([Import(AllowDefault = true)] OraPackageSplitter packageSplitter)
        {
            this.packageSplitter = packageSplitter;
        }

        public override int Priority => 100;

        protected override bool IsApplicable(OraCreatePackageBody node, OraPackageSplitContext context)
        {
            return true;
        }

        protected override void EnterNode(OraCreatePackageBody node, OraPackageSplitContext ctx)
        {
            var packageName = node.GetName().GetName(NameFormat.Unquoted);
            ctx.PackageBodyInformation = new PackageBodyInformation
            {
                SourceName = ctx.SourceName,
                PackageName = packageName
            };

            base.EnterNode(node, ctx);
        }

        protected override bool Replace(OraCreatePackageBody node, OraPackageSplitContext ctx, out OraCreatePackageBody result)
        {
            // The splitter registers with TryAdd, so a second body with the same source name
            // leaves the first entry in place.
            packageSplitter.AddPackageInformation(ctx.PackageBodyInformation.SourceName, ctx.PackageBodyInformation);

            result = node;
            return true;
        }
    }
}
