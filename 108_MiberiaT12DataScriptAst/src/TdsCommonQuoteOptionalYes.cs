using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition; // MEF
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Represents a non-terminal grammar node, generated automatically from a grammar rule.
    /// The main attributes are listed below:
    /// Full name:		CommonQuoteOptionalYes
    /// Source symbol:	CommonQuoteOptionalYes
    /// </summary>
    public class TdsCommonQuoteOptionalYes : TdsCommonQuoteOption
    {
        /// <summary>
        /// Node name that almost corresponds to the grammar rule in which it is defined.
        /// It can be different if the grammar rules was modified to achieve one or various semantic predicates.
        /// </summary>
        public const string NodeName = "CommonQuoteOptionalYes";

        // Grammar nodes composition rule:
        /// <summary>The member that represents the '&lt;TdsOptionalYesKeyword&gt;' element declared on rule 'CommonQuoteOptionalYes'.</summary>
        public readonly TdsOptionalYesKeyword Keyword;
        /// <summary>The member that represents the 'TdsLiteralExpr?' element declared on rule 'CommonQuoteOptionalYes'.</summary>
        public readonly Option<TdsLiteralExpr> FirstLiteral;
        /// <summary>The member that represents the 'TdsLiteralExpr?' element declared on rule 'CommonQuoteOptionalYes'.</summary>
        public readonly Option<TdsLiteralExpr> SecondLiteral;

        /// <summary>
        /// Used to get a node factory able to create new TdsCommonQuoteOptionalYes instances, check errors and
        /// create node builders to check node completion.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// A constant that identifies how this type of node is serialized.
        /// </summary>
        const long uniqueKey = 639276723738863336L;

        /// <summary>
        /// Initialize a non-terminal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonQuoteOptionalYes(TdsOptionalYesKeyword keyword, Option<TdsLiteralExpr> firstLiteral, Option<TdsLiteralExpr> secondLiteral)
            : this(MemberValidation(keyword) ? keyword : null, firstLiteral, secondLiteral, 0)
        {
        }
        
        /// <summary>
        /// Check members are non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsOptionalYesKeyword keyword)
        {
            // Only the keyword is checked here; either literal may be absent, and an absent Option
            // is a legal value rather than a missing member.
            string name = keyword == null ? "Keyword" : null;
            if (name != null)
                throw new ArgumentNullException(name, "TdsCommonQuoteOptionalYes must not contain null members.");

            return true;
        }

        /// <summary>
        /// Initialize a non-terminal node. This constructor must not be invoked directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOptionalYes(TdsOptionalYesKeyword keyword, Option<TdsLiteralExpr> firstLiteral, Option<TdsLiteralExpr> secondLiteral, int __filler)
            : base(0)
        {
            // Three storage steps and no validation: callers such as the public constructor and
            // the serializer decide whether null checks run before this point.
            this.Keyword = keyword;
            this.FirstLiteral = firstLiteral;
            this.SecondLiteral = secondLiteral;
        }

        // Constructor that takes explicit LocationInfo:
        /// <summary>
        /// Initialize a non-terminal node, attaching a location information to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonQuoteOptionalYes(TdsOptionalYesKeyword keyword, Option<TdsLiteralExpr> firstLiteral, Option<TdsLiteralExpr> secondLiteral, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null, firstLiteral, secondLiteral)
        {
        }

        /// <summary>
        /// Initialize a non-terminal node, attaching a location information to it.
        /// This constructor must not be invoked directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOptionalYes(ref LocationInfo locationInfo, TdsOptionalYesKeyword keyword, Option<TdsLiteralExpr> firstLiteral, Option<TdsLiteralExpr> secondLiteral)
            : base(ref locationInfo, false)
        {
            // Same assignments as the filler constructor, but the base keeps the location and is
            // marked as not an error node.
            this.Keyword = keyword;
            this.FirstLiteral = firstLiteral;
            this.SecondLiteral = secondLiteral;
        }

        /// <summary>
        /// Constructor for erroneous nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOptionalYes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructor for error nodes without any context information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonQuoteOptionalYes(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Constructor for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonQuoteOptionalYes(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Constructor for terminal nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOptionalYes(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets a code that identifies the actual type of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // This code must match the TypeId reported by the Builder, so that a builder and the
            // node it produces identify the same kind.
            get { return TdsConstants.CommonQuoteOptionalYes; }
        }

        /// <summary>
        /// Initializes the slot with index 'index'. Its contents will be generic, a <see cref="Leaf"/> or a <see cref="Compound"/> element,
        /// depending on the actual slot contents.
        /// </summary>
        /// <param name="index">Slot index.</param>
        /// <param name="slot">Slot instance to be initialized.</param>
        /// <returns>A bitmask stored where the node is initialized.</returns>
        /// <exception cref="ArgumentException">The slot index is out of bounds.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match SlotCount, the serializer order and the grammar order: keyword
            // at 0, first literal at 1, second literal at 2.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                // An optional member fills the slot through the Option itself, so an absent
                // literal still takes up index 1 instead of moving the second literal down.
                case 1: return FirstLiteral.Fill(ref slot);
                case 2: return SecondLiteral.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Get the number of child slots of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases in GetSlot; any index from 3 up throws
            // ArgumentException.
            get { return 3; }
        }

        #region Factory and Copy & Replace support
        /// <summary>
        /// Used to get a node factory able to create new TdsCommonQuoteOptionalYes instances, check errors and
        /// create node builders to check node completion.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsCommonQuoteOptionalYes, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Initializes a new instance of <see cref="TdsCommonQuoteOptionalYes"/> copying the members of the current instance, but replacing the values of the specific members received.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdsCommonQuoteOptionalYes Copy(TdsOptionalYesKeyword keyword = null, Option<TdsLiteralExpr>? firstLiteral = null, Option<TdsLiteralExpr>? secondLiteral = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword means "keep the current one", so Copy can never clear the keyword. A
            // literal can be cleared by passing an empty Option, because only an argument with no
            // value at all (a null Nullable) keeps the existing literal.
            var node = TdsEmit.Instance.CreateCommonQuoteOptionalYes(keyword == null ? this.Keyword : keyword, firstLiteral.HasValue ? firstLiteral.Value : this.FirstLiteral, secondLiteral.HasValue ? secondLiteral.Value : this.SecondLiteral);
            // The copy is recorded against the original so trackers can follow the node through
            // rewrites; a null token source is passed through unchanged.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Creates a new instance of <see cref="TdsCommonQuoteOptionalYes"/>, replacing the new content applying the <see cref="Replacer{T}"/> received.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member goes through the replacer, including both optional literals, and the
            // result comes from the emitter rather than from this instance.
            return TdsEmit.Instance.CreateCommonQuoteOptionalYes(ctx.Apply(Keyword), ctx.Apply(FirstLiteral), ctx.Apply(SecondLiteral));
        }
        #endregion

        #region Node Factory - Creates new nodes, checks error status and creates a builder

        /// <summary>
        /// Private class that provides all these query operations concerning TdsCommonQuoteOptionalYes nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsCommonQuoteOptionalYes, Builder>
        {
            /// <summary>
            /// Create a new erroneous node. Not intended for regular use.
            /// </summary>
            protected override TdsCommonQuoteOptionalYes CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonQuoteOptionalYes(ref location);
            }

            /// <summary>
            /// Create a new erroneous node. Not intended for regular use.
            /// </summary>
            protected override TdsCommonQuoteOptionalYes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonQuoteOptionalYes(text);
            }

            /// <summary>
            /// Create a new builder instance from the given node. Not intended for regular use.
            /// </summary>
            public override Builder CreateBuilder(TdsCommonQuoteOptionalYes node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer - Manages the node serialization

        /// <summary>
        /// Class that provides all the serialization operations concerning TdsCommonQuoteOptionalYes nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonQuoteOptionalYes>
        {
            /// <summary>
            /// Gets a constant that identifies how this type of node is serialized.
            /// </summary>
            public override long Key
            {
                get { return TdsCommonQuoteOptionalYes.uniqueKey; }
            }

            /// <summary>
            /// Writes the members of the current child nodes, from specific AST node instance (that inherits from the current Serializer)
            /// using the specified <see cref="SerializerContext"/>.
            /// </summary>
            protected override void WriteChildren(TdsCommonQuoteOptionalYes node, SerializerContext ctx)
            {
                // The write order must exactly match the read order in CreateObject: keyword, then
                // first literal, then second literal.
                ctx.Write(node.Keyword);
                // Each Option writes its own presence, so an absent literal still holds its
                // position in the stream.
                node.FirstLiteral.Serialize(ctx);
                node.SecondLiteral.Serialize(ctx);
            }

            /// <summary>
            /// Creates a partially initialized instance, using the specified <see cref="SerializerContext"/>.
            /// </summary>
            protected override TdsCommonQuoteOptionalYes CreateObject(SerializerContext ctx)
            {
                // This uses the filler constructor, so the keyword is not null-checked again when
                // a serialized node is read back.
                return new TdsCommonQuoteOptionalYes((TdsOptionalYesKeyword) ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), Option<TdsLiteralExpr>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder - Allows creating new nodes, or keeping their structure

        /// <summary>
        /// Class used to create and/or complete new nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsCommonQuoteOptionalYes>
        {
            TdsOptionalYesKeyword keyword;
            BaseBuilder.Member<TdsLiteralExpr> firstLiteral;
            BaseBuilder.Member<TdsLiteralExpr> secondLiteral;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class, using the received <see cref="TdsCommonQuoteOptionalYes"/> instance as origin.
            /// </summary>
            /// <param name="origin">Element from where the builder will be initialized. Can be null.</param>
            public Builder(TdsCommonQuoteOptionalYes origin = null)
                : base(origin)
            {
                // With no origin every member starts empty, and Build must then receive a keyword
                // from the setter.
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    // An absent literal is left unset in the builder, so BuildImpl turns it back
                    // into an empty Option.
                    if (origin.FirstLiteral.HasValue)
                        this.firstLiteral.Value = origin.FirstLiteral.Value;
                    if (origin.SecondLiteral.HasValue)
                        this.secondLiteral.Value = origin.SecondLiteral.Value;
                }
            }

            /// <summary>
            /// Gets a constant value that identifies the node built by the current instance.
            /// </summary>
            public override int TypeId
            {
                get { return TdsConstants.CommonQuoteOptionalYes; }
            }

            /// <summary>
            /// Gets or sets the element of the '&lt;TdsOptionalYesKeyword&gt;' rule.
            /// </summary>
            public TdsOptionalYesKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    // Null is accepted only when an origin exists, because Copy treats a null
                    // keyword as "keep the origin's keyword".
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the element of the '&lt;TdsLiteralExpr&gt;' rule.
            /// </summary>
            public TdsLiteralExpr FirstLiteral
            {
                get { return firstLiteral.Value; }
                // Unlike the keyword, no null check is made here, since the literal is optional.
                set { firstLiteral.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a builder instance for the '&lt;TdsLiteralExpr&gt;' member. If the member already exists,
            /// a new builder is created for it. If it doesn't exist yet, sets a new builder instance, using the given factory.
            /// </summary>
            public TBuilder GetFirstLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.firstLiteral);
            }

            /// <summary>
            /// Sets a builder for the '&lt;TdsLiteralExpr&gt;' member. For internal use only.
            /// </summary>
            public void SetFirstLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
            {
                this.firstLiteral.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy&lt;TdsLiteralExpr&gt;"/> that allows keeping the updated element of the '&lt;TdsLiteralExpr&gt;' slot.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetFirstLiteralSlot()
            {
                // The proxy holds a reference to the builder field, so later edits through it
                // update this builder in place.
                return CreateMemberProxy(this, (builder) => ref builder.firstLiteral);
            }

            /// <summary>
            /// Gets or sets the element of the '&lt;TdsLiteralExpr&gt;' rule.
            /// </summary>
            public TdsLiteralExpr SecondLiteral
            {
                get { return secondLiteral.Value; }
                set { secondLiteral.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a builder instance for the '&lt;TdsLiteralExpr&gt;' member. If the member already exists,
            /// a new builder is created for it. If it doesn't exist yet, sets a new builder instance, using the given factory.
            /// </summary>
            public TBuilder GetSecondLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.secondLiteral);
            }

            /// <summary>
            /// Sets a builder for the '&lt;TdsLiteralExpr&gt;' member. For internal use only.
            /// </summary>
            public void SetSecondLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
            {
                this.secondLiteral.SetBuilder(builder, this);
            }

            /// <summary>
            /// Get a <see cref="MemberProxy&lt;TdsLiteralExpr&gt;"/> that allows keeping the updated element of the '&lt;TdsLiteralExpr&gt;' slot.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetSecondLiteralSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.secondLiteral);
            }

            /// <summary>
            /// Builds a new <see cref="TdsCommonQuoteOptionalYes"/> using current builder element values. 
            /// </summary>
            protected override TdsCommonQuoteOptionalYes BuildImpl()
            {
                // An origin routes the build through Copy, which keeps unchanged members and
                // records the copy. Any nested builder's result takes priority over a stored
                // value.
                if (Origin != null)
                {
                    // Option.New wraps the chosen value, so a null literal most likely yields an
                    // empty Option and clears that member in the copy.
                    return Origin.Copy(keyword, Option.New<TdsLiteralExpr>(((IBuilder<TdsLiteralExpr>) this.firstLiteral.Builder)?.Build() ?? firstLiteral.Value), Option.New<TdsLiteralExpr>(((IBuilder<TdsLiteralExpr>) this.secondLiteral.Builder)?.Build() ?? secondLiteral.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin a null keyword reaches the emitter; its
                    // ArgumentNullException is turned into a missing-member error below.
                    return TdsEmit.Instance.CommonQuoteOptionalYes(this.keyword, ((IBuilder<TdsLiteralExpr>) this.firstLiteral.Builder)?.Build() ?? firstLiteral.Value, ((IBuilder<TdsLiteralExpr>) this.secondLiteral.Builder)?.Build() ?? secondLiteral.Value);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
        #endregion
    }
}
