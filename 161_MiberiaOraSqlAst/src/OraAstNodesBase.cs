/*
 * Defines two immutable syntax tree nodes, OraInmemoryClause and OraInmemoryClauseChild, each
 * paired with a NodeFactory, a Serializer and a mutable Builder. The outer node holds a Choice
 * between OraNoInmemory and the child node. The child holds a required OraInmemoryAttributes and
 * an optional OraInmemoryText. Public construction validates members, then hands them to
 * unvalidated protected constructors that also serve deserialization. Copy and Replace create new
 * nodes through OraEmit.Instance rather than mutating. Builders produce nodes by copying their
 * Origin when one exists, or by emitting a fresh node otherwise.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Numerics;

#nullable enable
namespace Miberia.Ora.Sql.Ast
{
    public class OraInmemoryClause : OraClause
    {
        /// <summary>
        /// Holds exactly one of the two alternatives; Copy treats a Choice whose Kind is 0 as "not
        /// supplied" and keeps this value.
        /// </summary>
        public readonly Choice<OraNoInmemory, OraInmemoryClauseChild> Item;
        public const string NodeName = "InmemoryClause";
        /// <summary>
        /// Returned as the serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778787588L;
        /// <summary>
        /// MemberValidation runs inside the chaining expression, so a bad item throws before any
        /// base constructor runs; the ternary always yields item because validation either returns
        /// true or throws. The int parameter only separates the unvalidated overload's signature
        /// from this one.
        /// </summary>
        internal OraInmemoryClause(Choice<OraNoInmemory, OraInmemoryClauseChild> item): this(MemberValidation(item) ? item : default, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraNoInmemory, OraInmemoryClauseChild> item)
        {
            // The Choice's Value is tested, not the Choice itself; the exception names the public
            // Item field so callers see the member name.
            if (item.Value is null) throw new ArgumentNullException(nameof(Item), $"{nameof(OraInmemoryClause)} must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraInmemoryClause(Choice<OraNoInmemory, OraInmemoryClauseChild> item, int __filler) : base(0)
        {
            Item = item;
        }
        /// <summary>
        /// Same validation as the location-less constructor, but the node also records the source
        /// location.
        /// </summary>
        internal OraInmemoryClause(Choice<OraNoInmemory, OraInmemoryClauseChild> item, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(item) ? item : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryClause(ref LocationInfo locationInfo, Choice<OraNoInmemory, OraInmemoryClauseChild> item) : base(ref locationInfo, false)
        {
            Item = item;
        }

        /// <summary>
        /// Leaves Item at its default, so any node built this way has no chosen alternative.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for text-based nodes; Item stays default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryClause(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for location-based nodes; always flags the node as
        /// an error and leaves Item unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryClause(ref LocationInfo locationInfo) 
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.InmemoryClause;
#pragma warning restore

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1; any other index throws.
            switch (index)
            {
                // The Choice writes whichever alternative it holds into the slot and returns
                // Fill's result.
                case 0: return Item.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first read of Factory and reused for later reads.
        /// </summary>
        private static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraInmemoryClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies InmemoryClause
        /// </summary>
        /// <param name="item"> Option to replace the compound value of 'item' in the copy </param>
        /// <param name="trackerTokenSource">Token used for output tracking.</param>
        [ExcludeFromCodeCoverage]
        public OraInmemoryClause Copy(Choice<OraNoInmemory, OraInmemoryClauseChild> item = default(Choice<OraNoInmemory, OraInmemoryClauseChild>), ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Example: Copy() passes a default Choice (Kind 0), so the copy reuses Item;
            // Copy(item: other) puts other in the copy. Creation goes through OraEmit.Instance, so
            // validation applies to the copy.
            var copy = OraEmit.Instance.CreateInmemoryClause(item: (item.Kind == 0 ? Item : item));
            // Records the new node as a copy of this one for the given tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each replacement the context knows for Item is applied, and a new node is always
            // emitted rather than this one being changed.
            return OraEmit.Instance.CreateInmemoryClause(
                item: ctx.Apply<OraNoInmemory, OraInmemoryClauseChild>(Item)
            );
        }

        /// <summary>
        /// Gives the generic Factory its error-node constructors and a way to start a Builder from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInmemoryClause, Builder>
        {
            protected override OraInmemoryClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraInmemoryClause(ref location);
            }
            protected override OraInmemoryClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInmemoryClause(text);
            }
            public override Builder CreateBuilder(OraInmemoryClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInmemoryClause>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(OraInmemoryClause node, SerializerContext ctx)
            {
                // Writes a single child; CreateObject must read the same sequence back.
                node.Item.Serialize(ctx);
            }
            /// <inheritdoc/>
            protected override OraInmemoryClause CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a deserialized Choice is not checked for a
                // null Value.
                return new OraInmemoryClause(Choice<OraNoInmemory, OraInmemoryClauseChild>.Read(ctx), default(int));
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInmemoryClause>
        {
            /// <summary>
            /// Starts as the origin's Item when built from a node, otherwise default.
            /// </summary>
            private Choice<OraNoInmemory, OraInmemoryClauseChild> item;

            public Builder(OraInmemoryClause? origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    item = origin.Item;
                }
            }

            public override int TypeId => OraConstants.InmemoryClause;

            private ChoiceBuilder<OraNoInmemory, OraInmemoryClauseChild>? itemBuilder;
            /// <summary>
            /// Created lazily from the current item; once it exists, BuildImpl builds from it
            /// instead of from item.
            /// </summary>
            public ChoiceBuilder<OraNoInmemory, OraInmemoryClauseChild> ItemBuilder => itemBuilder ?? (itemBuilder = CreateChoiceBuilder(item));
            public Choice<OraNoInmemory, OraInmemoryClauseChild> Item
            {
                get => item;
                set
                {
                    // The null check applies only to builders without an Origin; with an origin, a
                    // null-valued Choice is accepted here.
                    if (Origin is null && value.Value is null) throw new ArgumentNullException(nameof(value), "Item value can't be null.");

                    item = value;
                    SetModified();
                    // Drops any earlier ItemBuilder so the value just assigned is what BuildImpl
                    // uses.
                    itemBuilder = null;
                }
            }
#pragma warning restore

            protected override OraInmemoryClause BuildImpl()
            {
                if(!(Origin is null))
                {
                    // With an origin the node comes from Copy, so the copy is tracked with
                    // CopyTrackerToken. The built choice is also stored back into item. If item is
                    // still a Kind 0 default, Copy keeps the origin's Item.
                    return Origin.Copy(item: (itemBuilder != null ? (item = itemBuilder.Build()) : item), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin a fresh node is emitted, and validation throws
                    // ArgumentNullException when no item was set.
                    return OraEmit.Instance.InmemoryClause(
                        item: (itemBuilder != null ? (item = itemBuilder.Build()) : item)
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public class OraInmemoryClauseChild : OraCompound
    {
        /// <summary>
        /// Required member; every validated constructor rejects null here.
        /// </summary>
        public readonly OraInmemoryAttributes Attributes;
        /// <summary>
        /// Optional member wrapped in Option, so it is never validated for presence.
        /// </summary>
        public readonly Option<OraInmemoryText> InmemoryText;
        public const string NodeName = "InmemoryClauseChild";
        private const long uniqueKey = 639276723778789962L;
        [ExcludeFromCodeCoverage]
        internal OraInmemoryClauseChild(OraInmemoryAttributes attributes, Option<OraInmemoryText> inmemoryText): this(MemberValidation(attributes) ? attributes : null!, inmemoryText, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraInmemoryAttributes attributes)
        {
            // Only Attributes is checked; InmemoryText may be empty.
            if (attributes is null) throw new ArgumentNullException(nameof(Attributes), $"{nameof(OraInmemoryClauseChild)} must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraInmemoryClauseChild(OraInmemoryAttributes attributes, Option<OraInmemoryText> inmemoryText, int __filler) : base(0)
        {
            // Unvalidated assignment, shared by the serializer and the validated constructor.
            Attributes = attributes;
            InmemoryText = inmemoryText;
        }
        [ExcludeFromCodeCoverage]
        internal OraInmemoryClauseChild(OraInmemoryAttributes attributes, Option<OraInmemoryText> inmemoryText, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(attributes) ? attributes : null!, inmemoryText)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryClauseChild(ref LocationInfo locationInfo, OraInmemoryAttributes attributes, Option<OraInmemoryText> inmemoryText) : base(ref locationInfo, false)
        {
            Attributes = attributes;
            InmemoryText = inmemoryText;
        }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryClauseChild(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryClauseChild(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryClauseChild(ref LocationInfo locationInfo) 
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryClauseChild(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.InmemoryClauseChild;
#pragma warning restore

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Attributes at 0, InmemoryText at 1, matching SlotCount of 2.
            switch (index)
            {
                case 0: return slot.Fill(Attributes);
                // The Option fills the slot itself, covering the case where no text is present.
                case 1: return InmemoryText.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory? factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<OraInmemoryClauseChild, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies InmemoryClauseChild
        /// </summary>
        /// <param name="attributes"> Replacement for the compound member in the copy </param>        /// <param name="inmemoryText"> Replacement for the option member in the copy </param>
        /// <param name="trackerTokenSource">Token used for output tracking.</param>
        [ExcludeFromCodeCoverage]
        public OraInmemoryClauseChild Copy(OraInmemoryAttributes? attributes = default(OraInmemoryAttributes), Option<OraInmemoryText>? inmemoryText = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Example: Copy(attributes: a2) yields a2 with the current InmemoryText; a null
            // attributes argument keeps Attributes, and a null inmemoryText keeps InmemoryText,
            // since only a supplied value replaces it.
            var copy = OraEmit.Instance.CreateInmemoryClauseChild(attributes: attributes ?? Attributes, inmemoryText: inmemoryText.HasValue ? inmemoryText.Value : InmemoryText);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to both members independently before a new node is emitted.
            return OraEmit.Instance.CreateInmemoryClauseChild(
                attributes: ctx.Apply<OraInmemoryAttributes>(Attributes),
                inmemoryText: ctx.Apply<OraInmemoryText>(InmemoryText)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraInmemoryClauseChild, Builder>
        {
            protected override OraInmemoryClauseChild CreateErrorNode(ref LocationInfo location)
            {
                return new OraInmemoryClauseChild(ref location);
            }
            protected override OraInmemoryClauseChild CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInmemoryClauseChild(text);
            }
            public override Builder CreateBuilder(OraInmemoryClauseChild node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInmemoryClauseChild>
        {
            /// <inheritdoc/>
            public override long Key => uniqueKey;

            /// <inheritdoc/>
            protected override void WriteChildren(OraInmemoryClauseChild node, SerializerContext ctx)
            {
                // Attributes is written before InmemoryText; CreateObject reads them back in this
                // order.
                ctx.Write(node.Attributes);
                node.InmemoryText.Serialize(ctx);
            }
            /// <inheritdoc/>
            protected override OraInmemoryClauseChild CreateObject(SerializerContext ctx)
            {
                // The read object is cast to OraInmemoryAttributes, and the result bypasses member
                // validation.
                return new OraInmemoryClauseChild((OraInmemoryAttributes)ctx.Read(), Option<OraInmemoryText>.Read(ctx), default(int));
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInmemoryClauseChild>
        {
            /// <summary>
            /// Each Member can hold either a value or a builder for that node; BuildImpl prefers
            /// the builder.
            /// </summary>
            private Member<OraInmemoryAttributes> attributes;
            private Member<OraInmemoryText> inmemoryText;

            public Builder(OraInmemoryClauseChild? origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    attributes.Value = origin.Attributes;
                    // Text is only carried over when present, so the member stays unset for an
                    // origin without text.
                    if (origin.InmemoryText.HasValue)
                    {
                        inmemoryText.Value = origin.InmemoryText.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.InmemoryClauseChild;

            public OraInmemoryAttributes Attributes
            {
                get => attributes.Value;
                // A null assignment throws through the throw expression before SetValue runs;
                // passing this ties the change to this builder.
                set => attributes.SetValue(value is null ? throw new ArgumentNullException(nameof(value), "Attributes value can't be null.") : value, this);
            }
            /// <summary>
            /// Returns the builder for the 'Attributes' node. If the node was already built by a builder TBuilder will be its builder type.        
            /// </summary>
            public TBuilder GetAttributesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraInmemoryAttributes where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<OraInmemoryAttributes, TNode, TBuilder>(factory, ref attributes);
            /// <summary>
            /// Sets the builder for the 'Attributes' node.        
            /// </summary>
            public void SetAttributesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraInmemoryAttributes
                => attributes.SetBuilder(builder, this);
            /// <summary>
            /// Gets or sets the current value of the 'Attributes' node.
            /// Setter may trigger selective replay if the node was created with a builder.
            /// When the setter is used the 'Attributes' node value can't be null.        
            /// </summary>
            public MemberProxy<OraInmemoryAttributes> GetAttributesSlot()
                => CreateMemberProxy(this, static builder => ref builder.attributes);
            public OraInmemoryText InmemoryText
            {
                get => inmemoryText.Value;
                // No null check here, since InmemoryText is optional.
                set => inmemoryText.SetValue((value), this);
            }
            /// <summary>
            /// Returns the builder for the 'InmemoryText' node. If the node was already built by a builder TBuilder will be its builder type.        
            /// </summary>
            public TBuilder GetInmemoryTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraInmemoryText where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<OraInmemoryText, TNode, TBuilder>(factory, ref inmemoryText);
            /// <summary>
            /// Returns the builder for the 'InmemoryText' node. If the node was already built by a builder a new builder will be created and its ComesFrom will be set to the built node.
            /// </summary>
            public OraInmemoryText.Builder GetInmemoryTextBuilder()
                => GetInmemoryTextBuilder<OraInmemoryText, OraInmemoryText.Builder>(OraInmemoryText.Factory);
            /// <summary>
            /// Sets the builder for the 'InmemoryText' node.        
            /// </summary>
            public void SetInmemoryTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraInmemoryText
                => inmemoryText.SetBuilder(builder, this);
            /// <summary>
            /// Gets or sets the current value of the 'InmemoryText' node.
            /// Setter may trigger selective replay if the node was created with a builder.        
            /// </summary>
            public MemberProxy<OraInmemoryText> GetInmemoryTextSlot()
                => CreateMemberProxy(this, static builder => ref builder.inmemoryText);
#pragma warning restore

            protected override OraInmemoryClauseChild BuildImpl()
            {
                if(!(Origin is null))
                {
                    // Each member takes its builder's output when a builder exists, otherwise the
                    // stored value; the text is rewrapped with Option.New before Copy.
                    return Origin.Copy(attributes: attributes.Builder?.Build() ?? attributes.Value, inmemoryText: Option.New(inmemoryText.Builder?.Build() ?? inmemoryText.Value), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin an unset Attributes reaches validation as null, and the
                    // resulting exception is rethrown as a missing-member error.
                    return OraEmit.Instance.InmemoryClauseChild(
                        attributes: attributes.Builder?.Build() ?? attributes.Value,
                        inmemoryText: inmemoryText.Builder?.Build() ?? inmemoryText.Value
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
