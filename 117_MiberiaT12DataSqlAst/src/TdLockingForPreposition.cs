/*
 * Defines the concrete node for one kind of locking preposition. It adds no children of its own
 * and exposes the inherited Keyword, also under the alias For, as its only slot. The internal
 * constructors reject a null keyword before passing it to the base class, while the error and
 * deserialization paths skip that check. Copy can be called directly, returning this derived type,
 * or through the base class, whose Copy calls the CopyLockingPreposition override here. The nested
 * Builder has no editable members, so building either copies its origin or asks TdEmit for a new
 * node with the builder's comments.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdLockingForPreposition Data structure definition.
    /// </summary>
    public class TdLockingForPreposition : TdLockingPreposition
    {
        /// <summary>
        /// Child node: For
        /// </summary>
        public SqlKeyword For
        {
            // Alias for the inherited Keyword; no separate field is stored.
            get { return this.Keyword; }
        }

        /// <summary>
        /// Node Type name.
        /// </summary>
        public new const string NodeName = "LockingForPreposition";

#pragma warning restore CS0108
#pragma warning restore CS0114

        /// <summary>
        /// Created the first time Factory is read and shared afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624106986L;

        /// <summary>
        /// MemberValidation is called in the initializer because no statement can run before :
        /// this(...). It throws or returns true, so default is never passed on.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLockingForPreposition(SqlKeyword keyword)
            : this(
                MemberValidation(keyword) ? keyword : default,
                0)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword keyword)
        {
            // There is only one child to check, so a thrown exception always names Keyword.
            string nullMemberName =
                keyword == null ? "Keyword" :
                null;
            if (nullMemberName != null)
            {
                throw new global::System.ArgumentNullException(nullMemberName, "TdLockingForPreposition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked path; the int only separates this signature from the internal one-argument
        /// constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingForPreposition(SqlKeyword keyword, int __filler) : base(keyword, 0) { }

        /// <summary>
        /// Checks for null like the one-argument constructor, and also records the source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLockingForPreposition(SqlKeyword keyword, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(keyword) ? keyword : default)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingForPreposition(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingForPreposition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLockingForPreposition(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error node for NodeFactory: the error flag is true and Keyword stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLockingForPreposition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingForPreposition(PlainAtom node) : base(node) { }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.LockingForPreposition; } }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // There is a single slot, so SlotCount is 1 and any index other than 0 throws.
            if (index == 0)
            {
                return slot.Fill(this.Keyword);
            }
            else
            {
                throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Factory object to create instances of TdLockingForPreposition.Builder
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<TdLockingForPreposition, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdLockingPreposition CopyLockingPreposition(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets the base Copy, which is not virtual, produce this derived type.
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Hides the base Copy so it returns the derived type. The keyword is reused, and the copy
        /// is registered through TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new TdLockingForPreposition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdLockingForPreposition copy = TdEmit.Instance.CreateLockingForPreposition(
                this.Keyword);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the replaced keyword; this node stays as it was.
            return TdEmit.Instance.CreateLockingForPreposition(
                ctx.Apply(this.Keyword));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLockingForPreposition, Builder>
        {
            protected override TdLockingForPreposition CreateErrorNode(ref LocationInfo location)
            {
                return new TdLockingForPreposition(ref location);
            }

            protected override TdLockingForPreposition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLockingForPreposition(text);
            }

            public override Builder CreateBuilder(TdLockingForPreposition node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLockingForPreposition>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the only child. CreateObject reads exactly one value back, so the two must
            /// stay in step.
            /// </summary>
            protected override void WriteChildren(TdLockingForPreposition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override TdLockingForPreposition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so a null keyword read back is not
                // rejected here.
                return new TdLockingForPreposition(((SqlKeyword)ctx.Read()), 0);
            }
        }

        /// <summary>
        /// No child can be set on this builder; only the origin, the comments and the copy token
        /// affect the result.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdLockingForPreposition>
        {
            public Builder(TdLockingForPreposition origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return TdConstants.LockingForPreposition; } }

            protected override TdLockingForPreposition BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the keyword comes from it, so the result matches the origin
                    // except for copy tracking.
                    return this.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TdEmit is given only the comments. Any
                    // ArgumentNullException it raises is rethrown as the builder's missing-member
                    // exception.
                    return TdEmit.Instance.LockingForPreposition(this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
