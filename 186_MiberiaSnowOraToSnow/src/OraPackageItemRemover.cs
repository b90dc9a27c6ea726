/*
 * Pulls function and procedure definitions out of a package body during the split pass. Only
 * declaration items that hold such a definition and are not marked as errors qualify. On entry the
 * visitor is told not to descend into the item. Replace renders the item and records its lowercase
 * qualified name and its kind under the current package body information. It then sets a null
 * replacement, and the splitter later writes these recorded items as separate files.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("OraPackageInputSplit", typeof(IExtensibleAstDelegate))]
    public class OraPackageItemRemover : ReplaceAstDelegate<SqlDeclarationItemWithSemiColon, SqlDeclarationItemWithSemiColon, OraPackageSplitContext>
    {
        private readonly OraPackageSplitter packageSplitter;

        [ImportingConstructor]
        public OraPackageItemRemover([Import(AllowDefault = true)] OraPackageSplitter packageSplitter)
        {
            this.packageSplitter = packageSplitter;
        }

        public override int Priority => 100;

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraPackageSplitContext context)
        {
            var topLevelStatement = node.Item;
            return (topLevelStatement is OraPlFunctionDefinition or OraPlProcedureDefinition) && !node.IsError;
        }

        protected override void EnterNode(SqlDeclarationItemWithSemiColon node, OraPackageSplitContext ctx)
        {
            // Skipping children keeps declarations inside this definition from being matched and
            // recorded as separate items.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override bool Replace(SqlDeclarationItemWithSemiColon node, OraPackageSplitContext ctx, out SqlDeclarationItemWithSemiColon result)
        {
            // The cast relies on IsApplicable having admitted only function or procedure
            // definitions.
            var sqlProcedure = (ISqlNodeWithSignatureDefinition)node.Item;
            var item = new PackageItemInformation
            {
                Source = packageSplitter.RenderForSplit(node), // the definition with its semicolon
                ItemName = sqlProcedure.GetName().GetName(NameFormat.Qualified).ToLower(),
                ItemType = sqlProcedure is OraPlFunctionDefinition ? "Function" : "Procedure"
            };

            // The key is the hash of the original node's Item, not of the node being replaced. The
            // splitter's IsSourceStored and AddPackageItemTransformation must be given this same
            // id to find the entry.
            var hash = ((SqlDeclarationItemWithSemiColon)ctx.OriginalNode).Item.GetHashCode();
            ctx.PackageBodyInformation.Items.Add(hash, item);
            result = null;
            return true;
        }
    }
}
