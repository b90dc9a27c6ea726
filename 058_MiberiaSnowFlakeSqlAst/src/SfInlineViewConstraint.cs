/*
 * An abstract base for inline view constraint nodes that holds an optional CONSTRAINT keyword and
 * an optional constraint name. The constructors follow the usual node pattern: value constructors
 * that store both members, and error constructors from a location or raw text that leave them at
 * their defaults. The public Copy only forwards to CopyInlineViewConstraint, which each subclass
 * implements.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract class SfInlineViewConstraint : SfCompound
    {
        public readonly Option<SqlKeyword> Constraint;
        public readonly Option<SqlName> ConstraintName;

        public new const string NodeName = "InlineViewConstraint";

        /// <summary>
        /// The constraint argument is a nullable bool rather than the keyword node, so each
        /// subclass decides how it maps onto Constraint. A null argument for either member means
        /// the caller did not supply that value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SfInlineViewConstraint CopyInlineViewConstraint(bool? constraint, Option<SqlName>? constraintName, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected SfInlineViewConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, int __filler) : base(0)
        {
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
        }

        [ExcludeFromCodeCoverage]
        protected SfInlineViewConstraint(ref LocationInfo locationInfo, Option<SqlKeyword> constraint, Option<SqlName> constraintName) : base(ref 
            locationInfo, false)
        {
            this.Constraint = constraint;
            this.ConstraintName = constraintName;
        }

        /// <summary>
        /// Error constructors store no members, so both options keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfInlineViewConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfInlineViewConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfInlineViewConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfInlineViewConstraint(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        public SfInlineViewConstraint Copy(bool? constraint = default, Option<SqlName>? constraintName = default, ICopyTrackerTokenSource trackerTokenSource = default) => 
            CopyInlineViewConstraint(constraint, constraintName, trackerTokenSource);
    }
}
