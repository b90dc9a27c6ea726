/*
 * Rewrites the name of a procedure in CREATE PROCEDURE, DROP PROCEDURE or a routine invocation
 * when the injected sanitizer reports any segment as not already valid. IsApplicable sanitizes
 * every segment. Analyze then walks the name tree with TryRewrite, which consumes one segment per
 * simple name from left to right. The outcome reaches NewNode through
 * RSProcedureNameSanitizationStruct. NewNode returns the rewritten name, or the original node if
 * none was built, and adds EWIs for a changed full name, a changed qualifier and a segment that
 * cannot be rendered.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Sanitizes the name of a procedure declared, dropped or invoked, that the Snowflake grammar
    /// rejects. <see cref="RSProcedureNameSanitizer"/> decides, segment by segment, whether a name
    /// must be rewritten.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSProcedureNameSanitizationReplacer : SingleReplaceAstDelegate<SqlName, SqlName, RSToSnowContext, RSProcedureNameSanitizationStruct>
    {
        private readonly IRSProcedureNameSanitizer sanitizer;

        [ImportingConstructor]
        public RSProcedureNameSanitizationReplacer(IRSProcedureNameSanitizer sanitizer)
        {
            this.sanitizer = sanitizer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlName node, RSToSnowContext context, out RSProcedureNameSanitizationStruct localCtx)
        {
            localCtx = default;
            if (!IsProcedureNamePosition(context.Parent))
            {
                return false;
            }

            // Analyze assumes node.Names lists the segments in the same order in which TryRewrite
            // visits the simple names.
            var segments = node.Names.Select(sanitizer.Sanitize).ToList();
            // Only an all-valid name is skipped; a NotRenderable segment still makes the name
            // applicable, so it can be reported.
            if (segments.All(segment => segment.Status == RSProcedureNameSegmentStatus.AlreadyValid))
            {
                return false;
            }

            localCtx = Analyze(node, segments, context);
            return true;
        }

        protected override SqlName NewNode(SqlName node, RSToSnowContext ctx, ref RSProcedureNameSanitizationStruct localCtx)
        {
            // When Analyze refused the whole name, Rewritten is null; the original node is kept
            // and carries only the refusal EWI.
            var result = localCtx.Rewritten ?? node;
            if (localCtx.OriginalName is { } naming && localCtx.SanitizedName is { } sanitized)
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RSProcedureNameSanitizedEwi, CommentPos.Above, naming, sanitized);
            }
            // Set only when at least one qualifier segment, meaning any segment before the last,
            // was Sanitized.
            if (localCtx.OriginalQualifier is { } qualifier && localCtx.SanitizedQualifier is { } sanitizedQualifier)
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RSProcedureNameQualifierSanitizedEwi, CommentPos.Above, qualifier, sanitizedQualifier);
            }
            if (localCtx.RefusedSegment is { } refused)
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RSProcedureNameRewriteCollisionEwi, CommentPos.Above, refused);
            }

            return result;
        }

        private static bool IsProcedureNamePosition(ICompound parent)
        {
            // A procedure's declaration or drop name, or the callee of a routine invocation.
            return parent is SqlCreateProcedure or SqlDropProcedure or SqlRoutineInvocation;
        }

        private static RSProcedureNameSanitizationStruct Analyze(SqlName node, List<RSProcedureNameSegment> segments, RSToSnowContext context)
        {
            var index = 0;
            // index counts consumed segments. With fewer simple names than segments it ends short.
            // With more, TryRewrite returns null.
            var rewritten = TryRewrite(node, segments, context, ref index);
            if (rewritten is null || index != segments.Count)
            {
                // Any mismatch refuses the whole name: nothing is rewritten and the full name text
                // is reported.
                return new RSProcedureNameSanitizationStruct { RefusedSegment = node.GetName(NameFormat.SimpleQualified) };
            }

            var result = new RSProcedureNameSanitizationStruct { Rewritten = rewritten };
            // With no NotRenderable segment, FirstOrDefault yields a default struct whose Text is
            // null, and the Text check detects that. The refused segment itself stays as written
            // in the rewritten name.
            var refused = segments.FirstOrDefault(segment => segment.Status == RSProcedureNameSegmentStatus.NotRenderable);
            if (refused.Text is not null)
            {
                result.RefusedSegment = refused.Text;
            }

            if (segments.Any(segment => segment.Status == RSProcedureNameSegmentStatus.Sanitized))
            {
                result.OriginalName = node.GetName(NameFormat.SimpleQualified);
                result.SanitizedName = rewritten.GetName(NameFormat.SimpleQualified);
            }

            // Example: for segments db, my-schema, proc, qualifierCount is 2. If my-schema came
            // back Sanitized as my_schema, the qualifier goes from db.my-schema to db.my_schema.
            var qualifierCount = segments.Count - 1;
            if (qualifierCount > 0 && segments.Take(qualifierCount).Any(segment => segment.Status == RSProcedureNameSegmentStatus.Sanitized))
            {
                result.OriginalQualifier = string.Join('.', node.Names.Take(qualifierCount));
                result.SanitizedQualifier = string.Join('.', segments.Take(qualifierCount).Select(segment => segment.Text));
            }

            return result;
        }

        private static SqlName TryRewrite(SqlName node, List<RSProcedureNameSegment> segments, RSToSnowContext context, ref int index)
        {
            // Left is visited before right, so segments are consumed in written order, and every
            // branch shares the same index.
            switch (node)
            {
                case SqlDotName dotName:
                {
                    var left = TryRewrite(dotName.Left, segments, context, ref index);
                    if (left is null)
                        return null;
                    var right = TryRewrite(dotName.Right, segments, context, ref index);
                    if (right is null)
                        return null;
                    // If neither side changed, the original node is reused; otherwise the dotted
                    // node is copied around the new parts.
                    return ReferenceEquals(left, dotName.Left) && ReferenceEquals(right, dotName.Right)
                        ? dotName
                        : dotName.Copy(left, right, context);
                }
                case SqlSimpleName simpleName:
                {
                    // More simple names than segments: fail instead of reading past the list.
                    if (index >= segments.Count)
                        return null;
                    var segment = segments[index];
                    index++;
                    // AlreadyValid and NotRenderable segments keep their simple name; only
                    // Sanitized ones get a new identifier built from the segment text.
                    return segment.Status != RSProcedureNameSegmentStatus.Sanitized
                        ? simpleName
                        : simpleName.Copy(Sql.Ident(segment.Text), context);
                }
                default:
                    // Any other name shape cannot be walked; the null makes Analyze refuse the
                    // whole name.
                    return null;
            }
        }
    }

    /// <summary>The context threaded from <c>IsApplicable</c> to <c>NewNode</c>.</summary>
    public struct RSProcedureNameSanitizationStruct
    {
        /// <summary>
        /// Null when the name was refused; NewNode then keeps the original node.
        /// </summary>
        public SqlName Rewritten { get; set; }
        public string OriginalName { get; set; }
        public string SanitizedName { get; set; }
        public string OriginalQualifier { get; set; }
        public string SanitizedQualifier { get; set; }
        /// <summary>
        /// Holds the full name when the segment walk failed, otherwise the text of the first
        /// NotRenderable segment.
        /// </summary>
        public string RefusedSegment { get; set; }
    }
}
