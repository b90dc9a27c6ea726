namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;

    /// <summary>
    /// Syntax node holding exactly one of two alternatives, an as-subquery clause or a for-exchange
    /// clause, kept in a single Choice member that fills the node's only child slot.
    /// </summary>
    public class OraForExchangeOrSubquery : OraCompound
    {
        /// <summary>
        /// The name of this construct.
        /// </summary>
        public const string NodeName = "ForExchangeOrSubquery";

        /// <summary>
        /// The class factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The key that identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778426500L;

        /// <summary>
        /// <see cref="OraAsSubquery" />, <see cref="OraForExchange" />
        /// </summary>
        public readonly Choice<OraAsSubquery, OraForExchange> Item;

        /// <summary>
        /// Constructs <see cref="OraForExchangeOrSubquery"/> objects and initializes its component members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraForExchangeOrSubquery, Builder>
        {
            /// <summary>
            /// Error nodes built here carry a location but leave Item at its default, so code
            /// reading Item on an error node must not expect a set alternative.
            /// </summary>
            protected override OraForExchangeOrSubquery CreateErrorNode(ref LocationInfo location)
            {
                return new OraForExchangeOrSubquery(ref location);
            }

            /// <summary>
            /// This error node keeps the raw tokens instead of a parsed choice, so Item stays at
            /// its default here as well.
            /// </summary>
            protected override OraForExchangeOrSubquery CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraForExchangeOrSubquery(text);
            }

            public override Builder CreateBuilder(OraForExchangeOrSubquery node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Determines whether all members of this constuct are not null.
        /// </summary>
        /// <param name="item">An <see cref="Choice{OraAsSubquery,OraForExchange}"/>, specifying the member to set.</param>
        /// <returns>
        /// true if construct is valid; otherwise, it throws ArgumentNullException.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraAsSubquery, OraForExchange> item)
        {
            // A Choice whose Value is null holds neither alternative; the node needs one of the
            // two to be valid.
            if (item.Value == null)
            {
                throw new System.ArgumentNullException("Item", "OraForExchangeOrSubquery must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Initializes a OraForExchangeOrSubquery, specifying some object members.
        /// </summary>
        /// <param name="item">An <see cref="Choice{OraAsSubquery,OraForExchange}"/>, specifying the Item member.</param>
        /// <param name="__filler">An <see langword="int"/> that will be ignored. This argument is required due to an issue in the c# compiler.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraForExchangeOrSubquery(Choice<OraAsSubquery, OraForExchange> item) : this(item, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraForExchangeOrSubquery(Choice<OraAsSubquery, OraForExchange> item, ref LocationInfo locationInfo) : this(ref locationInfo, item) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraForExchangeOrSubquery(
            Choice<OraAsSubquery, OraForExchange> item,
            int __filler)
        : base(0)
        { 
            // The serializer uses this constructor, and it does not run MemberValidation, so a
            // deserialized node takes whatever choice was read, null included.
            this.Item = item;
        }

        /// <summary>
        /// Initializes a new OraForExchangeOrSubquery, specifying some object members.
        /// </summary>
        /// <param name="locationInfo">A <see cref="LocationInfo" />, specifying location of the new node.</param>
        /// <param name="item">An <see cref="Choice{OraAsSubquery,OraForExchange}"/>, specifying the Item member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraForExchangeOrSubquery(
            ref LocationInfo locationInfo,
            Choice<OraAsSubquery, OraForExchange> item)
        : base(ref locationInfo, false)
        { 
            this.Item = item;
        }

        /// <summary>
        /// Initializes a new OraForExchangeOrSubquery, specifying whether it is a specific error node.
        /// </summary>
        /// <param name="locationInfo">A <see cref="LocationInfo" />, specifying location of the new node.</param>
        /// <param name="isError">Specifies if this is an error node (to be taken <see langword="true"/>).</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraForExchangeOrSubquery(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new OraForExchangeOrSubquery, specifying some text tokens.
        /// </summary>
        /// <param name="text">A <see cref="Sequence{PlainAtom}" />, contains the original tokens that were converted into AST elements.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraForExchangeOrSubquery(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Initializes a new error OraForExchangeOrSubquery.
        /// </summary>
        /// <param name="locationInfo">A <see cref="LocationInfo" />, specifying location of the new node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraForExchangeOrSubquery(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new OraForExchangeOrSubquery, its just needed for the serializer.
        /// </summary>
        /// <param name="node"><see cref="PlainAtom"/>, containing node info.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraForExchangeOrSubquery(PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Specifies the type of Ast.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType =>
                OraConstants.ForExchangeOrSubquery;

        /// <summary>
        /// Returns children of this node.
        /// </summary>
        /// <param name="index">Index of children to retrieve.</param>
        /// <param name="slot">Slot to initialize with children.</param>
        /// <returns>A new order starting at.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes must match SlotCount; the only valid index is 0, and any other value
            // throws.
            switch(index)
            {
                case 0: 
                    return this.Item.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Specifies how many children this elements has.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Gets an instance of <see cref="OraForExchangeOrSubquery" /> factory. This Factory creates new instances
        ///  of <see cref="OraForExchangeOrSubquery" />  nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraForExchangeOrSubquery, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Copy methods
        /// <summary>
        /// Makes a copy of this <see cref="OraForExchangeOrSubquery" /> but using the specified parameters.
        /// This should be faster than construct useing the normal builder, since each iteracion will not copy intermediate values.
        /// </summary>
        /// <param name="item">An <see cref="Choice{OraAsSubquery,OraForExchange}"/>, that if specified, will replace the original Item member.</param>
        /// <param name="trackerTokenSource">A copy tracker token source to assign to the copied node.</param>
        /// <returns>A new instance of <see cref="OraForExchangeOrSubquery" />, containing the specified changes.</returns>
        /// <exception cref="ArgumentNullException">Is thrown if any of the specified object members are null.</exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraForExchangeOrSubquery Copy(
            Choice<OraAsSubquery, OraForExchange> item = default(Choice<OraAsSubquery, OraForExchange>),
            Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A Kind of 0 marks a default Choice, meaning the caller passed no replacement, so the
            // current Item is kept; any set choice replaces it.
            OraForExchangeOrSubquery copy = OraEmit.Instance.CreateForExchangeOrSubquery(item.Kind == 0 ? this.Item : item);
            // The copy is handed to the tracker so it stays linked to this node when a token
            // source is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        /// <summary>
        /// Replace rebuilds the node from the replacer's result for Item, so a replacement choice
        /// ends up in a new node and this one is left unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateForExchangeOrSubquery(
                ctx.Apply(Item));
        }
        
        /// <summary>
        /// Class to serialize
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<OraForExchangeOrSubquery>
        {
            /// <summary>
            /// This key marks the node type in serialized data, so changing it stops data already
            /// written from being read back as this type.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes children of given node.
            /// </summary>
            protected override void WriteChildren(OraForExchangeOrSubquery node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Only the choice is written; CreateObject must read back in the same order and
                // count.
                node.Item.Serialize(ctx);
            }

            protected override OraForExchangeOrSubquery CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The trailing 0 picks the constructor that does not need a location, which
                // serialized data lacks.
                return new OraForExchangeOrSubquery(
                    Choice<OraAsSubquery, OraForExchange>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Builder class for node <see cref="OraForExchangeOrSubquery" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraForExchangeOrSubquery>
        {
            /// <summary>
            /// The plain value and the lazily created builder are two sources for the same member;
            /// the builder wins when it exists.
            /// </summary>
            private Choice<OraAsSubquery, OraForExchange> item;
            private Zenletia.Common.AST.ChoiceBuilder<OraAsSubquery, OraForExchange> itemBuilder;

            /// <summary>
            /// Initializes a new builder.
            /// </summary>
            /// <param name="origin">The node that the builder will use as origin. <see langword="null"/>, if the builder will be empty.</param>
            public Builder(OraForExchangeOrSubquery? origin = null)
            : base(origin)
            {
                // With no origin, item stays default until set, and BuildImpl then reports the
                // missing member.
                if (origin != null)
                {
                    this.item = origin.Item;
                }
            }

            /// <summary>
            /// Gets a value that represents the type of node that this builder creates.
            /// </summary>
            public override int TypeId =>
                OraConstants.ForExchangeOrSubquery;

            /// <summary>
            /// Gets the value being built for the Item member.
            /// </summary>
            /// <returns>An AST builder for the Item member.</returns>
            public Zenletia.Common.AST.ChoiceBuilder<OraAsSubquery, OraForExchange> ItemBuilder
            {
                get
                {
                    // The choice builder is created on first access from the current value and
                    // kept until Item is set again.
                    return this.itemBuilder ?? (this.itemBuilder = this.CreateChoiceBuilder<OraAsSubquery, OraForExchange>(item));
                }
            }

            /// <summary>
            /// Gets or set the value for the Item member.
            /// </summary>
            /// <value>An AST for the Item member.</value>
            /// <exception cref="ArgumentNullException">Value for Item member can not be null.</exception>
            public Zenletia.Common.AST.Choice<OraAsSubquery, OraForExchange> Item
            {
                get
                {
                    return this.item;
                }
                set
                {
                    // A null choice is refused only for a fresh builder; a builder made from an
                    // origin accepts it as it stands.
                    if (this.Origin == null && value.Value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Item value can't be null.");
                    }

                    this.item = value;
                    this.SetModified();
                    // Setting Item drops the cached builder so a stale builder cannot override the
                    // new value at build time.
                    this.itemBuilder = null;
                }
            }

            /// <summary>
            /// Builds an actual <see cref="OraForExchangeOrSubquery" /> node with the stablished values in the Builder.
            /// </summary>
            /// <returns>The actual <see cref="OraForExchangeOrSubquery" /> AST node.</returns>
            /// <exception cref="MissingMemberException">A member haven't been initialized.</exception>
            /// <exception cref="InvalidOperationException">
            /// The type of this builder is already sealed. This can only be triggered if this builder
            /// it's constructed from another node.
            /// </exception>
            protected override OraForExchangeOrSubquery BuildImpl()
            {
                if (this.Origin != null)
                {
                    // When a child builder exists its result is stored back into item before
                    // copying, so later builds reuse it without rebuilding the child.
                    return this.Origin.Copy(this.itemBuilder != null ? this.item = this.itemBuilder.Build() : this.item, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        OraEmit result = OraEmit.Instance;
                        // With no origin the node is made through the emitter, whose null check
                        // surfaces as ArgumentNullException.
                        return result.ForExchangeOrSubquery(this.itemBuilder != null ? this.item = this.itemBuilder.Build() : this.item);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null member from the emitter is turned into the builder's
                        // missing-member exception so callers see which member was never set.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
