/*
 * Defines an immutable syntax-tree node for the view form of a locking configuration, with two
 * children: a keyword and an identifier name. The internal constructors reject null children,
 * while error nodes and deserialized nodes use constructors that skip that check. GetSlot and
 * SlotCount expose the keyword at 0 and the identifier at 1, and Serializer writes and reads the
 * children in that same order. The nested Builder edits only the identifier: building either
 * copies its origin with the new identifier or asks TdEmit for a fresh node.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdLockingViewConfig Data structure definition.
    /// </summary>
    public class TdLockingViewConfig : TdLockingConfig
    {
        /// <summary>
        /// Child node: View
        /// </summary>
        public readonly SqlKeyword View;
        /// <summary>
        /// Child node: ViewIdentifier
        /// </summary>
        public readonly SqlName ViewIdentifier;

        /// <summary>
        /// Node Type name.
        /// </summary>
        public const string NodeName = "LockingViewConfig";

#pragma warning restore CS0108
#pragma warning restore CS0114

        /// <summary>
        /// Created the first time Factory is read, then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; it differs from the constants of the other node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723624104593L;

        /// <summary>
        /// The check runs as an expression in the initializer because no statement may come before
        /// : this(...). MemberValidation throws or returns true, so default is never used.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLockingViewConfig(SqlKeyword view, SqlName viewIdentifier)
            : this(
                MemberValidation(view, viewIdentifier) ? view : default,
                viewIdentifier, 0)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword view, SqlName viewIdentifier)
        {
            // Only the first null child is named, in declaration order: if View and ViewIdentifier
            // are both null, the exception names View.
            string nullMemberName =
                view == null ? "View" :
                viewIdentifier == null ? "ViewIdentifier" :
                null;
            if (nullMemberName != null)
            {
                throw new global::System.ArgumentNullException(nullMemberName, "TdLockingViewConfig must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the int only distinguishes it from the internal two-argument
        /// overload. Serializer calls it directly, and the validated constructor reaches it after
        /// checking.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingViewConfig(SqlKeyword view, SqlName viewIdentifier, int __filler) : base(0)
        {
            this.View = view;
            this.ViewIdentifier = viewIdentifier;
        }

        /// <summary>
        /// Validates like the two-argument form, keeps the source location, and passes false as the
        /// base error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLockingViewConfig(SqlKeyword view, SqlName viewIdentifier, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(view, viewIdentifier) ? view : default,
                viewIdentifier)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingViewConfig(ref LocationInfo locationInfo, SqlKeyword view, SqlName viewIdentifier) : base(ref locationInfo, false)
        {
            this.View = view;
            this.ViewIdentifier = viewIdentifier;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingViewConfig(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text for NodeFactory; both children stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLockingViewConfig(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error node at a location for NodeFactory: the error flag is true and both children stay
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLockingViewConfig(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingViewConfig(PlainAtom node) : base(node) { }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.LockingViewConfig; } }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is View and index 1 is ViewIdentifier. This order must match SlotCount,
            // which is 2, and the order Serializer writes in.
            if (index == 0)
            {
                return slot.Fill(this.View);
            }
            else
            {
                if (index == 1)
                {
                    return slot.Fill(this.ViewIdentifier);
                }
                else
                {
                    throw new global::System.ArgumentException("Index out of bounds");
                }
            }
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Factory object to create instances of TdLockingViewConfig.Builder
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<TdLockingViewConfig, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null viewIdentifier keeps the current one, so Copy() with no arguments gives a node
        /// with the same View and ViewIdentifier. The View keyword is always reused, and TrackCopy
        /// links the copy to this node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdLockingViewConfig Copy(SqlName viewIdentifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdLockingViewConfig copy = TdEmit.Instance.CreateLockingViewConfig(
                this.View,
                viewIdentifier ?? this.ViewIdentifier);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the replacer's result for each child in slot order, leaving
            // this node unchanged.
            return TdEmit.Instance.CreateLockingViewConfig(
                ctx.Apply(this.View),
                ctx.Apply(this.ViewIdentifier));
        }

        /// <summary>
        /// Provides the error nodes and builders returned through the Factory property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLockingViewConfig, Builder>
        {
            protected override TdLockingViewConfig CreateErrorNode(ref LocationInfo location)
            {
                return new TdLockingViewConfig(ref location);
            }

            protected override TdLockingViewConfig CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLockingViewConfig(text);
            }

            public override Builder CreateBuilder(TdLockingViewConfig node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLockingViewConfig>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes View, then ViewIdentifier. CreateObject casts the values it reads back in
            /// that order, so changing one order without the other breaks the casts.
            /// </summary>
            protected override void WriteChildren(TdLockingViewConfig node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.View);
                ctx.Write(node.ViewIdentifier);
            }

            protected override TdLockingViewConfig CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so children read back are not tested for
                // null here.
                return new TdLockingViewConfig(((SqlKeyword)ctx.Read()), ((SqlName)ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Only the identifier is an editable member; the View keyword is not set through this
        /// builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdLockingViewConfig>
        {
            private Member<SqlName> viewIdentifier;

            /// <summary>
            /// With an origin, the identifier starts as the origin's, so building unchanged
            /// reproduces that node's children.
            /// </summary>
            public Builder(TdLockingViewConfig origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.viewIdentifier.Value = origin.ViewIdentifier;
                }
            }

            public override int TypeId { get { return TdConstants.LockingViewConfig; } }

            /// <summary>
            /// Child node: ViewIdentifier
            /// </summary>
            public SqlName ViewIdentifier
            {
                get { return this.viewIdentifier.Value; }
                set
                {
                    // Null is rejected at assignment, so an absent identifier can only mean it was
                    // never set.
                    this.viewIdentifier.SetValue(
                        value ?? throw new global::System.ArgumentNullException("value", "ViewIdentifier value can't be null."),
                        this);
                }
            }

            public TBuilder GetViewIdentifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.viewIdentifier);
            }

            public void SetViewIdentifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                ArgumentNullException.ThrowIfNull(builder);
                this.viewIdentifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetViewIdentifierSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's
                // viewIdentifier field in place.
                return CreateMemberProxy(this, b => ref b.viewIdentifier);
            }

            protected override TdLockingViewConfig BuildImpl()
            {
                // With an origin, the result is a copy of it carrying the current identifier and
                // the builder's copy-tracking token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(viewIdentifier.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TdEmit creates the node from the identifier and the
                    // builder's comments. An ArgumentNullException raised here is rethrown as the
                    // exception GetMissingMemberException builds from it.
                    return TdEmit.Instance.LockingViewConfig(viewIdentifier.GetValue(), this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
