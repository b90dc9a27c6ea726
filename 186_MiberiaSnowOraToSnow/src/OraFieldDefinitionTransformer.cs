/*
 * Converts a PL/SQL field definition into a JavaScript field. The field's property name comes from
 * the first name-access child, and its initializer comes from an optional var-init child. Comments
 * on the source name are copied onto the property name. When an initializer exists, the definition
 * node's own comments are also attached to the field. In both paths the EWI decoration on the name
 * is carried over to the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using static Zenletia.JavaScript.AST.JSEmitExt;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraFieldDefinitionTransformer : OraBaseTransformAstDelegate<OraPlFieldDefinition, OraToJsContext>
    {
        /// <summary>
        /// Supplied by composition through the importing constructor, under the
        /// "ProceduralIdentifierConverter" contract name.
        /// </summary>
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// Placeholder field named "ERRORNAME", used as this delegate's default value.
        /// </summary>
        protected override ICompound DefaultValue => Js.Field(Js.PropertyName("ERRORNAME"));

        [ImportingConstructor]
        public OraFieldDefinitionTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter) => ProceduralIdentifierConverter = proceduralIdentifierConverter;

        protected override bool Transform(OraPlFieldDefinition node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            JSSingleAccess name = null;
            JSVarInit defaultValue = null;
            // Only the first JSSingleAccess child is taken as the name. If several JSVarInit
            // children appear, the last one wins. Every other child is ignored.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                var child = postfixResult[i];
                switch (child)
                {
                    case JSSingleAccess jsName when name is null:
                        name = jsName;
                        break;
                    case JSVarInit jsInit:
                        defaultValue = jsInit;
                        break;
                    default:
                        break;
                }
            }

            // The name is dereferenced here and below without a null check, so at least one
            // JSSingleAccess child must be present.
            var commentsDictName = CommentUtils.CopyNodeComments(name, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

            var sqlName = Js.PropertyName(name.Name.Text).
                AddOriginalComments(commentsDictName);

            // With no initializer, the result is a bare field that carries only the name's
            // comments.
            if(defaultValue is null)
            {
                result = Js.Field(sqlName);
                context.PreserveEwisDecoration(name, result);
                return true;
            }

            // Copies the comments of the whole definition node, which are attached to the
            // initialized field in addition to the name's comments.
            var comments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

            result = Js.Field(sqlName, init: defaultValue).
                AddOriginalComments(comments);
            context.PreserveEwisDecoration(name, result);

            return true;
        }
    }
}
