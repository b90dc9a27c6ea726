using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces read access to an attribute of an object element held by a
    /// collection, such as <c>my_obj(key).ATTR</c>, with a <c>GET(…)</c> call on
    /// the owner keyed by the attribute name.
    ///
    /// <para>
    /// The <c>GET</c> call is wrapped in an explicit cast when the attribute
    /// type can be resolved, and left as-is when it cannot.
    /// </para>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSObjectElementAttributeReadReplacer
        : OraToSSBaseReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext, ObjectElementAttributeReadLocalContext>
    {
        private readonly OraObjectElementAccessResolver objectElementAccessResolver;

        [ImportingConstructor]
        public OraToSSObjectElementAttributeReadReplacer(
            OraObjectElementAccessResolver objectElementAccessResolver)
        {
            this.objectElementAccessResolver = objectElementAccessResolver;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Default;

        protected override object SelectionKey => "FunctionOwnerMemberAccess";

        protected override bool IsApplicable(
            SqlMemberAccessExpr node,
            OraToSnowContext context,
            out ObjectElementAttributeReadLocalContext localCtx)
        {
            // Reset so every early false return leaves no stale context behind.
            localCtx = default;

            // Only rewrite when the enclosing routine is a SnowScript body.
            if (!context.IsSnowScriptTarget()) return false;

            // Skip inside FORALL and DML contexts.
            if (context.ForAllPattern is not null
                || context.InForAllErrorLoggingHandler
                || context.GetParents().HasOfType<OraPlForAllStatement>(context)
                || IsInsideSqlDml(context))
                return false;

            if (OraDecorations.GetDecorationAvoidMemberAccessTransformation(node, context.ItemInstance))
                return false;

            // Skip assignment targets.
            if (IsAssignmentTarget(context)) return false;

            if (!objectElementAccessResolver.TryResolveAttributeRead(
                    node, context, out OraObjectElementAttributeAccess attributeAccess))
            {
                // A failed resolve still claims the node when the subscript was refused, so
                // NewNode can flag it instead of letting another rule handle it.
                if (objectElementAccessResolver.IsRefusedForUnprovenSubscript(node, context))
                {
                    localCtx = new ObjectElementAttributeReadLocalContext { RefusedForUnprovenSubscript = true };
                    return true;
                }

                return false;
            }

            localCtx = new ObjectElementAttributeReadLocalContext
            {
                Resolved = true,
                AttributeKeyLiteral = attributeAccess.AttributeKeyLiterals[attributeAccess.AttributeKeyLiterals.Count - 1],
                AttributeType = attributeAccess.LeafScalarType,
                CollectionName = attributeAccess.CollectionName,
            };

            return true;
        }

        protected override SqlExpr NewNode(
            SqlMemberAccessExpr node,
            OraToSnowContext ctx,
            ref ObjectElementAttributeReadLocalContext localCtx)
        {
            if (localCtx.RefusedForUnprovenSubscript)
            {
                // The subscript could not be proven to address an object element.
                // Leave the access untouched and report it for review.
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ObjectElementAccessNotSupported);
                return node;
            }

            // Defensive: a context that is neither resolved nor refused is returned unchanged.
            if (!localCtx.Resolved) return node;

            // Build GET(collection, 'ATTR') -- text result
            SqlExpr getExpr = OraCollectionExpressionBuilder.BuildGet(
                node.Owner, Sql.LiteralExpr(Sql.Literal(
                    localCtx.AttributeKeyLiteral)));

            // Decode JSON null to SQL NULL only for aggregate bulk-collect targets.
            if (ctx.BulkCollectIntoTargets?.IsAggregateTarget(localCtx.CollectionName) ?? false)
                getExpr = OraCollectionExpressionBuilder.DecodeJsonNullToSqlNull(getExpr);

            // When the attribute type is known, wrap in a cast
            // so SnowFlake gets the correct declared type.
            SqlDataType? attrType = localCtx.AttributeType;
            // Without a resolved type the GET result stays text, so comparisons or arithmetic on
            // it follow text semantics.
            if (attrType is not null)
                return OraToSSObjectElementAttributeReadReplacer.Sql.ExplicitCast(getExpr, attrType);

            // Unknown attribute type — return un-cast GET(...) result.
            return getExpr;
        }

        /// <summary>
        /// Stops at the nearest assignment statement so a read on the right-hand side of an
        /// assignment is not mistaken for its target.
        /// </summary>
        private static bool IsAssignmentTarget(OraToSnowContext ctx)
        {
            // Walk up the parent chain; the nearest OraPlExpressionTarget or
            // OraPlAssignmentStatement decides, and only an expression target
            // counts as an assignment target.
            return ctx.GetParents().FirstOrDefault(ctx, (_, ancestor) =>
                       ancestor is OraPlExpressionTarget
                       || ancestor is OraPlAssignmentStatement)
                   is OraPlExpressionTarget;
        }

        /// <summary>
        /// Stops at an assignment statement so a PL/SQL assignment nested in DML-free code is not
        /// treated as DML; only a nearer ISqlDml ancestor excludes the node.
        /// </summary>
        private static bool IsInsideSqlDml(OraToSnowContext ctx)
        {
            return ctx.GetParents().FirstOrDefault(ctx, (_, ancestor) =>
                       ancestor is ISqlDml
                       || ancestor is OraPlAssignmentStatement)
                   is ISqlDml;
        }
    }
}
