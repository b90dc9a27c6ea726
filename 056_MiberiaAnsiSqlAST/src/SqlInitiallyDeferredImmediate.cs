/*
 * Defines an immutable syntax-tree node made of an Initially keyword and a
 * DeferredImmediateKeyword child, along with its factory, serializer and builder. The internal
 * constructors reject null for either child and then chain to protected constructors that store
 * the fields. The serializer path uses a constructor that skips that check. GetSlot exposes the
 * two children in order, and Replace and Copy rebuild the node through SqlEmit. The Builder edits
 * the child only as a DeferredImmediateKeyword enum value, which SqlEmit turns back into a keyword
 * node when building.
 */
using System;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Usable as a constraint characteristic through its interface. Both children are required by
    /// the validated constructors.
    /// </summary>
    public class SqlInitiallyDeferredImmediate : SqlCompound, ISqlConstraintCharacteristics
    {
        /// <summary>Gets the value for the Initially slot.</summary>
        public readonly SqlKeyword Initially;
        /// <summary>Gets the value for the Keyword slot.</summary>
        public readonly SqlDeferredImmediateKeyword Keyword;

        public const string NodeName = "InitiallyDeferredImmediate";
        /// <summary>
        /// Cache behind the Factory property, filled on first access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key returned by the nested Serializer to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486499555L;

        /// <summary>
        /// MemberValidation either throws or yields true, so the ternary only makes the check run
        /// before the chained constructor stores the fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlInitiallyDeferredImmediate(SqlKeyword initially, SqlDeferredImmediateKeyword keyword): 
                this(MemberValidation(initially, keyword) ? initially : null, 
                  keyword, 
                0)
        {
        }

        /// <summary>
        /// Initially is checked before Keyword, so when both are null the exception names
        /// Initially.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword initially, SqlDeferredImmediateKeyword keyword)
        {
            if (initially == null) throw new ArgumentNullException("Initially", "SqlInitiallyDeferredImmediate must not contain null members.");
            if (keyword == null) throw new ArgumentNullException("Keyword", "SqlInitiallyDeferredImmediate must not contain null members.");
            return true;
        }

        /// <summary>Initializes a new <see cref="SqlInitiallyDeferredImmediate"/> instance with the specified tracker token.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlInitiallyDeferredImmediate(SqlKeyword initially, SqlDeferredImmediateKeyword keyword, int __filler)
            : base(0)
        {
            // Stores the members without checks. The int parameter only separates this overload
            // from the internal two-argument constructor.
            this.Initially = initially;
            this.Keyword = keyword;

        }

        /// <summary>
        /// Location-aware form of the validated constructor. It chains to the protected one that
        /// records the source position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlInitiallyDeferredImmediate(SqlKeyword initially, SqlDeferredImmediateKeyword keyword, ref LocationInfo locationInfo) : 
                this(ref locationInfo, 
                MemberValidation(initially, keyword) ? initially : null, 
                keyword)
        {
        }

        /// <summary>
        /// Passing false tells the base this is a regular node, not an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlInitiallyDeferredImmediate"/> instance with location information, member initializers, and a tracker token.</summary>
        protected SqlInitiallyDeferredImmediate(ref LocationInfo locationInfo, SqlKeyword initially, SqlDeferredImmediateKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.Initially = initially;
            this.Keyword = keyword;

        }

        /// <summary>
        /// Leaves both children null, so Initially and Keyword read as null on an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new error node instance of type <see cref="SqlInitiallyDeferredImmediate"/> with the specified location information and an optional tracker token.</summary>
        protected SqlInitiallyDeferredImmediate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Called by NodeFactory when input text could not be matched.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlInitiallyDeferredImmediate"/> instance as an error node from unmatched text.</summary>
        protected internal SqlInitiallyDeferredImmediate(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlInitiallyDeferredImmediate"/> error node instance with source code location.</summary>
        protected internal SqlInitiallyDeferredImmediate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlInitiallyDeferredImmediate"/> instance from an atom.</summary>
        protected SqlInitiallyDeferredImmediate(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report one type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.InitiallyDeferredImmediate;

        /// <summary>
        /// Slot 0 is Initially and slot 1 is Keyword. Other indexes throw, and the handled cases
        /// must match SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Initially);
                case 1: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created on the first read and then reused through the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Gets a <see cref="Factory{TNode,TBuilder}"/> that can produce <see cref="SqlInitiallyDeferredImmediate"/> instances, and is the primary entry point for building new <see cref="SqlInitiallyDeferredImmediate"/> instances that have no associated source code location.</summary>
        public static Factory<SqlInitiallyDeferredImmediate, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the keyword can change. With no argument the existing Keyword node is reused.
        /// Otherwise SqlEmit builds a new keyword node from the enum value, so the copy shares this
        /// Initially but holds a freshly emitted keyword. TrackCopy then links the result to this
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Produces a new <see cref="SqlInitiallyDeferredImmediate"/>, replacing the specified members with new values.</summary>
        public SqlInitiallyDeferredImmediate Copy(System.Nullable<DeferredImmediateKeyword> keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateInitiallyDeferredImmediate(Initially, (
                !keyword.HasValue ? 
                this.Keyword : 
                SqlEmit.Instance.DeferredImmediateKeyword(keyword.Value))
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children pass through the context, which may substitute them, and a new node is
        /// emitted. This one is left unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Reproduces the current node with new children.</summary>
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateInitiallyDeferredImmediate(
            ctx.Apply<SqlKeyword>(Initially),
            ctx.Apply<SqlDeferredImmediateKeyword>(Keyword));

        /// <summary>
        /// Gives the framework error nodes for located or unmatched input, and Builders seeded from
        /// an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlInitiallyDeferredImmediate, Builder>
        {
            protected override SqlInitiallyDeferredImmediate CreateErrorNode(ref LocationInfo location) => new SqlInitiallyDeferredImmediate(ref location);
            protected override SqlInitiallyDeferredImmediate CreateErrorNode(Sequence<PlainAtom> text) => new SqlInitiallyDeferredImmediate(text);

            public override Builder CreateBuilder(SqlInitiallyDeferredImmediate node) => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can find it. The write and read sides
        /// must agree on the order: Initially first, then Keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInitiallyDeferredImmediate>
        {
            public override long Key => SqlInitiallyDeferredImmediate.uniqueKey;

            protected override void WriteChildren(SqlInitiallyDeferredImmediate node, SerializerContext ctx)
            {
                ctx.Write(node.Initially);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Reads the children back in write order, casts them, and uses the filler constructor,
            /// so MemberValidation is not called here.
            /// </summary>
            protected override SqlInitiallyDeferredImmediate CreateObject(SerializerContext ctx)
            {
                return new SqlInitiallyDeferredImmediate((SqlKeyword)ctx.Read(), (SqlDeferredImmediateKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Keeps the keyword as a plain enum value rather than as a child node or child builder.
        /// Initially cannot be edited and comes from the origin or from SqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Represents the builder of the <see cref="SqlInitiallyDeferredImmediate"/> node type.</summary>
        public new class Builder : CompoundBuilder<SqlInitiallyDeferredImmediate>
        {
            /// <summary>
            /// Without an origin, this stays at the enum's default value until Keyword is set.
            /// </summary>
            private DeferredImmediateKeyword keyword;

            /// <summary>
            /// With an origin, the enum value is recovered by casting the existing keyword node's
            /// Kind.
            /// </summary>
            public Builder(SqlInitiallyDeferredImmediate origin = null): base(origin)
            {
                if (origin != null)
                    this.keyword = (DeferredImmediateKeyword)origin.Keyword.Kind;

            }

            public override int TypeId => SqlConstants.InitiallyDeferredImmediate;

            /// <summary>
            /// The setter also calls SetModified, so the builder registers the change.
            /// </summary>
            public DeferredImmediateKeyword Keyword
            {
                get { return this.keyword; }
                set { this.keyword = value; SetModified(); }
            }
                        /// <summary>
                        /// With an origin, keyword reaches Copy as a non-null value, so a new
                        /// keyword node is emitted even if Keyword was never set. Without an
                        /// origin, SqlEmit creates the whole node from the enum value and the
                        /// builder's comments.
                        /// </summary>
                        protected override SqlInitiallyDeferredImmediate BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword, this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.InitiallyDeferredImmediate(this.keyword, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported during emission is rethrown as the framework's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
