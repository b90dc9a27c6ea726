/*
 * Converts an Oracle record field, whose type is an attribute reference to a user-defined type
 * with a simple name, into a JavaScript class field. The field is initialised with a new instance
 * of that type. IsApplicable checks this exact shape, and Transform casts along it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraRecordFieldDefinitionTransformer : OraBaseTransformAstDelegate<OraPlFieldDefinition, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// The fallback value is a field whose property name is "ERRORNAME".
        /// </summary>
        protected override ICompound DefaultValue => Js.Field(Zenletia.JavaScript.AST.JSEmitExt.PropertyName(Js, "ERRORNAME"));

        [ImportingConstructor]
        public OraRecordFieldDefinitionTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool IsApplicable(OraPlFieldDefinition delegator, OraToJsContext context)
        {
            // All three pattern checks must pass. A qualified type name, or a referenced type that
            // is not user-defined, means the field is not handled here.
            return
                delegator.DataType is OraPlDataTypeAttributeRef dataType &&
                dataType.DataType is SqlUserDefinedType typeRef &&
                typeRef.TypeName is SqlSimpleName;
        }

        protected override void BeforeChildren(OraPlFieldDefinition node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(OraPlFieldDefinition node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var nodeComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.BlockCommentStyle);

            // The casts follow the same shape that IsApplicable checked. The simple type name is
            // converted to a JS identifier.
            var type = ProceduralIdentifierConverter.TransformNameToJSIdent(((SqlUserDefinedType)((OraPlDataTypeAttributeRef)node.DataType).DataType).TypeName, context);
            var field = ProceduralIdentifierConverter.TransformNameToJSPropertyName(node.Field, context);           

            // For a field f of type T, the result is a field f with no type argument, initialised
            // with new T() and an empty argument list.
            var jsField = Js.Field(field, null, (Js.VarInit(Js.NewObject(Js.SingleAccess(type), Js.ArgList()))));
            result = jsField.AddOriginalComments(nodeComments);
            return true;
        }
    }
}
