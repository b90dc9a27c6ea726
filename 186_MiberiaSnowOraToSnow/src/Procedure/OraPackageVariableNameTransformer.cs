/*
 * Rewrites an SQL name that belongs to a package into a JavaScript member access of the form
 * object.member, and it is registered with the OverrideAll priority. Unlike the expression
 * variant, it does not skip children. It chooses the object name by the name's shape: a simple
 * name takes the context's implicit hierarchy name, and a dotted name takes its decorated parent
 * package. Both results pass through FixPackageName before the member access is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Delegates;
using System.ComponentModel.Composition;
using System.Data.Common;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPackageVariableNameTransformer : OraBaseTransformAstDelegate<SqlName, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        [ImportingConstructor]
        public OraPackageVariableNameTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }
        protected override bool IsApplicable(SqlName delegator, OraToJsContext context)
        {
            return !string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(delegator, context.ItemInstance));
        }

        protected override bool Transform(SqlName node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // Starts as an empty identifier, so a name that is neither simple nor dotted still
            // yields a member access, with an empty member and an empty object name.
            JSIdent member = (JSIdent)string.Empty;
            var implictHierachyName = string.Empty;
            if (node is SqlSimpleName)
            {
                member = OraCreatePackageTransformationUtils.GetQualifiedPackageNameWithoutQuotes(node);
                // Only simple names take the object name from the implicit hierarchy; dotted names
                // take it from their decorated parent package.
                implictHierachyName = context.GetImplicitHierarchyName();
            }
            else if(node is SqlDotName dotName)
            {
                // For a dotted name such as pkg.v, only the right part becomes the member; the
                // left part is replaced by the decorated parent package.
                member = JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter,  dotName.Right, context);
                implictHierachyName = OraDecorations.GetDecorationParentPackage(node, context.ItemInstance);
            }

            // Normalized here for both branches.
            implictHierachyName = OraPackageVariablesTransformationUtils.FixPackageName(ProceduralIdentifierConverter, implictHierachyName);

            result = Js.ExprMemberAccess(Js.SingleAccess(implictHierachyName), member);
            return true;
        }
    }
}
