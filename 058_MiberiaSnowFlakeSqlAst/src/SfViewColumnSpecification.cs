/*
 * An immutable node for one view column. It holds a required column name, five optional clauses
 * and a required sequence of inline constraints. The internal constructors check the two required
 * members and then pass everything to protected constructors that only assign fields. The error
 * constructors build nodes from a location or from raw text and leave the members at their
 * defaults. GetSlot exposes the children by index in the same order used by the constructors and
 * the serializer.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfViewColumnSpecification : SfCompound, ISqlViewSpecification
    {
        public readonly SqlName ColumnName;
        public readonly Option<SfColumnWithProjectionPolicy> ProjectionPolicy;
        public readonly Option<SfColumnWithMaskingPolicy> MaskingPolicy;
        public readonly Option<SfWithTagOption> TagClause;
        public readonly Option<SfWithPrivacyDomain> PrivacyDomain;
        public readonly Option<SfCommentClause> CommentClause;
        public readonly Sequence<SfInlineViewConstraint> InlineConstraints;
        public const string NodeName = "ViewColumnSpecification";

        /// <summary>
        /// Checks the required members and then forwards to the assigning constructor that has no
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfViewColumnSpecification(SqlName columnName, Option<SfColumnWithProjectionPolicy> projectionPolicy, Option<SfColumnWithMaskingPolicy> maskingPolicy, Option<SfWithTagOption> tagClause, Option<SfWithPrivacyDomain> privacyDomain, Option<SfCommentClause> commentClause, Sequence<SfInlineViewConstraint> inlineConstraints)
            : this(MemberValidation(columnName, inlineConstraints) ? columnName : null, projectionPolicy, maskingPolicy, tagClause, privacyDomain, commentClause, inlineConstraints, 0)
        {
        }

        /// <summary>
        /// Only the column name and the constraint sequence are required. The column name is tested
        /// first, so if both are null the exception names ColumnName. Because the method throws
        /// instead of returning false, the columnName : null branch in the callers never runs, and
        /// the call just fits the check into a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, Sequence<SfInlineViewConstraint> inlineConstraints)
        {
            string msg = columnName is null ? nameof(ColumnName)
                : inlineConstraints is null ? nameof(InlineConstraints)
                    : null;

            if (msg != null)
            {
                throw new System.ArgumentNullException(msg, "SfViewColumnSpecification must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only keeps this overload apart from the validating one. The
        /// node is created without a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewColumnSpecification(SqlName columnName, Option<SfColumnWithProjectionPolicy> projectionPolicy, Option<SfColumnWithMaskingPolicy> maskingPolicy, Option<SfWithTagOption> tagClause, Option<SfWithPrivacyDomain> privacyDomain, Option<SfCommentClause> commentClause, Sequence<SfInlineViewConstraint> inlineConstraints, int __filler)
            : base(0)
        {
            this.ColumnName = columnName;
            this.ProjectionPolicy = projectionPolicy;
            this.MaskingPolicy = maskingPolicy;
            this.TagClause = tagClause;
            this.PrivacyDomain = privacyDomain;
            this.CommentClause = commentClause;
            this.InlineConstraints = inlineConstraints;
        }

        /// <summary>
        /// Same check as the constructor without a location, but keeps the source location for the
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfViewColumnSpecification(SqlName columnName, Option<SfColumnWithProjectionPolicy> projectionPolicy, Option<SfColumnWithMaskingPolicy> maskingPolicy, Option<SfWithTagOption> tagClause, Option<SfWithPrivacyDomain> privacyDomain, Option<SfCommentClause> commentClause, Sequence<SfInlineViewConstraint> inlineConstraints, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnName, inlineConstraints) ? columnName : null, projectionPolicy, maskingPolicy, tagClause, privacyDomain, commentClause, inlineConstraints)
        {
        }

        /// <summary>
        /// Assigns the members without checking them and passes false to mark the node as not being
        /// an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewColumnSpecification(ref LocationInfo locationInfo, SqlName columnName, Option<SfColumnWithProjectionPolicy> projectionPolicy, Option<SfColumnWithMaskingPolicy> maskingPolicy, Option<SfWithTagOption> tagClause, Option<SfWithPrivacyDomain> privacyDomain, Option<SfCommentClause> commentClause, Sequence<SfInlineViewConstraint> inlineConstraints)
            : base(ref locationInfo, false)
        {
            this.ColumnName = columnName;
            this.ProjectionPolicy = projectionPolicy;
            this.MaskingPolicy = maskingPolicy;
            this.TagClause = tagClause;
            this.PrivacyDomain = privacyDomain;
            this.CommentClause = commentClause;
            this.InlineConstraints = inlineConstraints;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewColumnSpecification(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node wrapping unparsed text, with every member left at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfViewColumnSpecification(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with every member left at its default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfViewColumnSpecification(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfViewColumnSpecification(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.ViewColumnSpecification;
            }
        }

        /// <summary>
        /// Index 0 is the column name, 1 to 5 are the optional clauses in declaration order, and 6
        /// is the constraint sequence. Any other index throws an ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(ColumnName);
                case 1:
                    return ProjectionPolicy.Fill(ref slot);
                case 2:
                    return MaskingPolicy.Fill(ref slot);
                case 3:
                    return TagClause.Fill(ref slot);
                case 4:
                    return PrivacyDomain.Fill(ref slot);
                case 5:
                    return CommentClause.Fill(ref slot);
                case 6:
                    return InlineConstraints.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled in GetSlot, which are indexes 0 to 6.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 7; 
            }
        }
    }
}
