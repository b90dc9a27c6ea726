/*
 * Flags PL variable declarations whose declared type is a URI type or a user-defined type not
 * otherwise excluded. The declaration itself stays in place, and a CustomDataTypeNotSupported
 * issue is attached before it. CustomIsApplicable picks the candidates. BeforeChildren stops the
 * visitor from going into a matched declaration. NewNode returns that same node with the issue
 * added, so the output has the same shape as the input.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSVarWithCustomDataTypeReplacer : OraToSSSingleReplaceAstDelegate<
        OraPlVariableDeclaration, 
        OraPlVariableDeclaration,
        OraToSnowContext
  >
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Custom type kinds that this replacer refuses even when the type is user-defined. The
        /// property builds a new set on each access.
        /// </summary>
        private HashSet<OraCustomTypeUsageTransformationUtils.CustomTypeKind> NotApplicableElements => [
            OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE,
            OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE,
            OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYDATA,
            OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_GEOMETRY_TYPE
          ];

        protected override void BeforeChildren(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Skipping children means the declaration's nested nodes, such as its initializer, are
            // not visited through this path.
            ctx.Visitor.SkipChildren();
        }
        protected override bool CustomIsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
        {
            // Only types written in the attribute-reference form qualify; any other data type form
            // yields false.
            if (node.DataType.Value is not OraPlDataTypeAttributeRef oraPlDataTypeAttributeRef)
            {
                return false;
            }

            if (oraPlDataTypeAttributeRef.DataType is OraUriType)
            {
                return true;
            }

            if (oraPlDataTypeAttributeRef.DataType is SqlUserDefinedType oraUserDefinedType)
            {
                // A name that resolves as a hoisted package scalar subtype is not treated as a
                // custom type. Only the success flag is used; both out values are discarded.
                if (Miberia.Snow.OraToSnow.OraPackages.TypeHoisting.OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
                    oraUserDefinedType.TypeName.GetName(),
                    context,
                    out _,
                    out _))
                {
                    return false;
                }

                // The kind comes from a decoration stored on the type node for the current item
                // instance, not from the type name.
                var customTypeKind = (OraCustomTypeUsageTransformationUtils.CustomTypeKind)Decorations.GetDecorationCustomTypeKind(oraUserDefinedType, context.ItemInstance);

                if (NotApplicableElements.Contains(customTypeKind))
                {
                    return false;
                }

                var typeName = oraUserDefinedType.TypeName.GetName();

                // Collection types are excluded by a symbol lookup on the type's name.
                if (OraCollectionHelper.IsCollection(context.SymbolResolver, typeName))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        protected override OraPlVariableDeclaration NewNode(OraPlVariableDeclaration node, OraToSnowContext ctx)
        {
            // No copy is made, so the issue decoration lands on the incoming node itself.
            var newNode = node;

            // The issue message uses the type name in upper case; for example, a declared type
            // my_obj_t is reported as MY_OBJ_T.
            var customTypeName = node.DataType.Value.GetTypeName().ToUpper();

            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.CustomDataTypeNotSupported, CommentPos.Before, customTypeName);

            return newNode;
        }
    }
}
