using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Carries what IsApplicable found into NewNode, so the resolution and the collision check run
    /// only once per node.
    /// </summary>
    public struct RSQuotedFunctionCallLocalContext
    {
        public RSQuotedFunctionBinding.Match? Binding { get; set; }
        public bool CollidingSpellings { get; set; }
    }

    /// <summary>
    /// A call spelled without quotes that resolves to a function declared with a quoted name is
    /// retargeted to that declared quoted name. When the schema declares distinct quoted
    /// functions whose names differ only by case, the call is kept, an issue is recorded and the
    /// function is marked as requiring a fix.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSQuotedFunctionCallReplacer
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext, RSQuotedFunctionCallLocalContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

        protected override object SelectionKey => null;

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context, out RSQuotedFunctionCallLocalContext localCtx)
        {
            localCtx = default;
            var match = RSQuotedFunctionBinding.Find(node, context);
            // The declared name must equal the call's spelling apart from quotes and case; other
            // resolved calls are left untouched.
            if (match == null || !RSQuotedFunctionBinding.NameMatches(match.Symbol, match.CallName))
                return false;

            localCtx.Binding = match;
            localCtx.CollidingSpellings = RSQuotedFunctionBinding.HasCollidingQuotedSpellings(match.Symbol, context);
            return true;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx, ref RSQuotedFunctionCallLocalContext localCtx)
        {
            // With colliding spellings there is no single target, so only a decoration and a
            // FixRequired status are added.
            if (localCtx.CollidingSpellings)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.AmbiguousQuotedFunctionIdentifier, CommentPos.Right, localCtx.Binding!.CallName);
                // The call is kept as it is; the original function is marked as requiring a fix.
                if (ctx.OriginalNode is SqlFunctionExpr original)
                    AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Pending);
                return node;
            }

            // Rebuild the dotted name so a qualified call keeps its shape (schema."f"(args)),
            // with only the last segment replaced by the declared quoted name.
            var segments = node.GetName()!.Names.ToList();
            // Only the last segment becomes the declared name with its quotes. Any schema
            // qualifier is kept as it was written.
            segments[segments.Count - 1] = RSQuotedFunctionBinding.DeclaredQuotedName(localCtx.Binding!.Symbol);

            // The name is built left to right, so a.b."F" becomes Qualified(Qualified(a, b), "F").
            SqlExprName name = Sql.SingleNameExpr((SqlIdent)segments[0]);
            foreach (string segment in segments.Skip(1))
                name = Sql.QualifiedNameExpr(name, Sql.SingleNameExpr((SqlIdent)segment), default);

            return node.Copy(name, null, ctx);
        }
    }
}
