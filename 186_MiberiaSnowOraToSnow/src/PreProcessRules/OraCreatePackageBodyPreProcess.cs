/*
 * Sets the package name and implicit schema in the context from a package body's header before its
 * children are visited. It clears both on exit, so rules inside the body, such as the built-in
 * view rule, can read the enclosing schema.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCreatePackageBodyPreProcess : BaseSearchAstDelegate<OraCreatePackageBody, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraCreatePackageBody node, OraPreprocessContext ctx)
        {
            // The name is stored without delimiters.
            ctx.CurrentPackageName = node.PackageStart.GetPackageName().GetName(NameFormat.WithoutDelimiters);
            ctx.SetCurrentImplicitSchemaName(node.PackageStart.GetPackageName());
            base.BeforeChildren(node, ctx);
        }

        protected override void ExitNode(OraCreatePackageBody node, OraPreprocessContext ctx)
        {
            // Both values are reset to empty rather than restored to earlier values.
            ctx.CurrentPackageName = string.Empty;
            ctx.CurrentImplicitSchema = string.Empty;
            base.ExitNode(node, ctx);
        }
    }
}
