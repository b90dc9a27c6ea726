/*
 * Attaches an EWI comment above the index parameters of Postgres unique constraint definitions,
 * saying they are not supported, for the GP, Nz, Pg and RS conversions. It also marks the original
 * node as transformed. The node is returned as is, and its children are skipped on entry.
 */
using System.ComponentModel.Composition;
using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Atom = Zenletia.Common.AST.Atom;
using NameFormat = Miberia.AnsiSql.AST.NameFormat;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgUniqueConstraintDefinitionReplacer
        : SingleReplaceAstDelegate<Pg.Sql.Ast.PgUniqueConstraintDefinition, Pg.Sql.Ast.PgUniqueConstraintDefinition, PgToSnowContext>
    {
        protected override Pg.Sql.Ast.PgUniqueConstraintDefinition NewNode(Pg.Sql.Ast.PgUniqueConstraintDefinition node, PgToSnowContext ctx)
        {
            var output = node;
            // The untransformed constraint's index parameters come from the context's original
            // node and are passed to AddEwiDecoration along with the output's. The explicit cast
            // throws if OriginalNode is not a PgUniqueConstraintDefinition.
            var originalIndexParameters = ((Pg.Sql.Ast.PgUniqueConstraintDefinition)ctx.OriginalNode).IndexParameter.Value;
            EwiProcessor.AddEwiDecoration(
                output.IndexParameter.Value,
                originalIndexParameters,
                ctx,
                Miberia.Snow.Issues.IssueName.PgUniqueConstraintIndexParametersNotSupported,
                AST.CommentPos.Above,
                output.IndexParameter.Value.GetFriendlyName());
            ctx.OriginalNode.MarkTransformation(ctx);
            return output;
        }

        /// <summary>
        /// Skipping children keeps the visitor out of the constraint's parts, including the index
        /// parameters that carry the decoration.
        /// </summary>
        protected override void EnterNode(Pg.Sql.Ast.PgUniqueConstraintDefinition node, PgToSnowContext ctx) 
            => ctx.Visitor.SkipChildren();
    }
}
