/*
 * Represents a Scala enumerator clause written inside braces as a syntax-tree node with three
 * children in a fixed order: opening brace, the enumerators, closing brace. The public
 * constructors check all three for null before storing them, while the serializer rebuilds nodes
 * through a constructor without that check. GetSlot, Replace and the serializer's write and read
 * all use the same three-slot order, so reordering one of them would put it out of step with the
 * others. A nested Builder edits only the enumerators and produces the node either by copying an
 * origin node, which keeps its braces, or through SclEmit.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Snowflake.SnowConvert.Scala;

    /// <summary>
    /// SclEnumeratorClauseBrace.
    /// </summary>
    public class SclEnumeratorClauseBrace : SclEnumeratorClause
    {
        /// <summary>
        /// Node for ast.
        /// </summary>
        [FirstAttribute()]
        public readonly SclPunctuator Lbrace;
        /// <summary>
        /// Node for ast.
        /// </summary>
        [LastAttribute()]
        public readonly SclPunctuator Rbrace;
        public const string NodeName = "EnumeratorClauseBrace";

        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property and returned
        /// on every later read.
        /// </summary>
        private static Factory104 factory;

        /// <summary>
        /// Returned as Serializer.Key, which ties the serialized form of this node type to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 637650539470544509L;

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null child throws before any
        /// field is set; because the check returns true when it does not throw, lbrace is always
        /// the value passed on.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SclEnumeratorClauseBrace(SclPunctuator lbrace, SclEnumerators enumerators, SclPunctuator rbrace)
            : this(MemberValidation(lbrace, enumerators, rbrace) ? lbrace : null, enumerators, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(SclPunctuator lbrace, SclEnumerators enumerators, SclPunctuator rbrace)
        {
            // Checks in slot order and reports only the first null member; for example, with
            // lbrace present and both enumerators and rbrace null, the exception names
            // "Enumerators".
            string missingMemberName =
                lbrace == null ? "Lbrace" :
                enumerators == null ? "Enumerators" :
                rbrace == null ? "Rbrace" :
                null;
            if (missingMemberName != null)
                throw new System.ArgumentNullException(missingMemberName, "SclEnumeratorClauseBrace must not contain null members.");

            // Returning true lets the call sit in a conditional expression inside the constructor
            // initializer, where statements are not allowed.
            return true;
        }

        /// <summary>
        /// Stores the children without null checks; the int parameter only tells this overload
        /// apart from the validating one, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClauseBrace(SclPunctuator lbrace, SclEnumerators enumerators, SclPunctuator rbrace, int __filler)
            : base(enumerators, 0)
        {
            this.Lbrace = lbrace;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Applies the same validation as the three-argument constructor, and also hands the source
        /// location, passed by reference, to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SclEnumeratorClauseBrace(SclPunctuator lbrace, SclEnumerators enumerators, SclPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbrace, enumerators, rbrace) ? lbrace : null, enumerators, rbrace)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClauseBrace(ref LocationInfo locationInfo, SclPunctuator lbrace, SclEnumerators enumerators, SclPunctuator rbrace)
            : base(ref locationInfo, enumerators)
        {
            this.Lbrace = lbrace;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// The error-node constructors below assign neither Lbrace nor Rbrace, so both stay null on
        /// such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClauseBrace(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SclEnumeratorClauseBrace(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true; Factory104 uses it for errors
        /// reported at a location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SclEnumeratorClauseBrace(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SclEnumeratorClauseBrace(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return SclConstants.EnumeratorClauseBrace;
            }
        }

        /// <summary>
        /// Maps child index 0, 1, 2 to Lbrace, Enumerators, Rbrace; any index outside 0 to 2
        /// throws, in line with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lbrace);
                case 1: return slot.Fill(this.Enumerators);
                case 2: return slot.Fill(this.Rbrace);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage()]
        public static Factory<SclEnumeratorClauseBrace, SclEnumeratorClauseBrace.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory104());
            }
        }

        /// <summary>
        /// Delegates to Copy with no replacement enumerators, so the copy keeps the current
        /// Enumerators.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override SclEnumeratorClause CopyEnumeratorClause(Sequence<SclGenerator, SclSemi> generators, ICopyTrackerTokenSource trackerTokenSource)
        {
            var copy = Copy(null, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        public SclEnumeratorClauseBrace Copy(SclEnumerators enumerators = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null enumerators argument keeps this node's own Enumerators; the braces passed to
            // SclEmit are always this node's Lbrace and Rbrace.
            SclEnumeratorClauseBrace copy = SclEmit.Instance.CreateEnumeratorClauseBrace(this.Lbrace, enumerators ?? Enumerators, this.Rbrace);
            // Registers the new node as a copy of this one through the tracker token source, which
            // may be null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replacer's result for each child in slot order, going
            // through SclEmit as Copy does.
            return SclEmit.Instance.CreateEnumeratorClauseBrace(
                ctx.Apply(this.Lbrace),
                ctx.Apply(this.Enumerators),
                ctx.Apply(this.Rbrace));
        }

        /// <summary>
        /// Supplies error nodes, built either from a location or from raw text, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class Factory104 : Factory<SclEnumeratorClauseBrace, SclEnumeratorClauseBrace.Builder>
        {
            protected override SclEnumeratorClauseBrace CreateErrorNode(ref LocationInfo location)
            {
                return new SclEnumeratorClauseBrace(ref location);
            }

            protected override SclEnumeratorClauseBrace CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclEnumeratorClauseBrace(text);
            }

            public override SclEnumeratorClauseBrace.Builder CreateBuilder(SclEnumeratorClauseBrace node)
            {
                return new SclEnumeratorClauseBrace.Builder(node);
            }
        }

        /// <summary>
        /// CompoundSerializer for SclEnumeratorClauseBrace.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclEnumeratorClauseBrace>
        {
            public override long Key
            {
                get
                {
                    return SclEnumeratorClauseBrace.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(SclEnumeratorClauseBrace node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.Enumerators);
                ctx.Write(node.Rbrace);
            }

            protected override SclEnumeratorClauseBrace CreateObject(SerializerContext ctx)
            {
                // Reads the three children in the order they were written and uses the constructor
                // with the int parameter, which skips MemberValidation.
                return new SclEnumeratorClauseBrace((SclPunctuator)ctx.Read(), (SclEnumerators)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for SclEnumeratorClauseBrace.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SclEnumeratorClauseBrace>
        {
            /// <summary>
            /// Holds either a plain Enumerators value or a child builder; only enumerators are
            /// tracked, because the braces come from the origin or from SclEmit.
            /// </summary>
            Member<SclEnumerators> enumerators;

            public Builder(SclEnumeratorClauseBrace origin = null)
                : base(origin)
            {
                // With an origin, the builder starts from that node's Enumerators, so building
                // without changes copies the origin with the same children.
                if (origin != null)
                {
                    this.enumerators.Value = origin.Enumerators;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.EnumeratorClauseBrace; }
            }

            /// <summary>
            /// Member for Enumerators.
            /// </summary>
            public SclEnumerators Enumerators
            {
                get
                {
                    return this.enumerators.Value;
                }

                set
                {
                    // Null is refused here with an ArgumentNullException naming "value".
                    this.enumerators.SetValue(value ?? throw new System.ArgumentNullException("value", "Enumerators value can't be null."), this);
                }
            }

            /// <summary>
            /// Method to support building child Enumerators.
            /// </summary>
            /// <param name="factory">Factory method to create builder if required.</param>
            /// <returns>The child Enumerators builder.</returns>
            public TBuilder GetEnumeratorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclEnumerators
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a child builder through the factory and stores it in the
                // enumerators member, where BuildImpl later prefers its result over the plain
                // value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclEnumerators, TNode, TBuilder>(factory, ref this.enumerators);
            }

            /// <summary>
            /// Method to support building child Enumerators.
            /// </summary>
            /// <returns>The child Enumerators builder.</returns>
            public SclEnumerators.Builder GetEnumeratorsBuilder()
            {
                // Uses the default SclEnumerators factory.
                return this.GetEnumeratorsBuilder(SclEnumerators.Factory);
            }

            public void SetEnumeratorsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclEnumerators
            {
                // An attached builder takes precedence over the stored value when BuildImpl runs.
                this.enumerators.SetBuilder(builder, this);
            }

            /// <summary>
            /// Method to create accessors for the member Enumerators.
            /// </summary>
            /// <returns>The accessors.</returns>
            public MemberProxy<SclEnumerators> GetEnumeratorsSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's enumerators
                // field directly.
                return CreateMemberProxy(this, (SclEnumeratorClauseBrace.Builder builder) => ref builder.enumerators);
            }

            protected override SclEnumeratorClauseBrace BuildImpl()
            {
                // With an origin, only Enumerators can change; Copy reuses the origin's braces.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.enumerators.Builder?.Build() ?? this.enumerators.Value, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, SclEmit creates the node from the enumerators and the
                    // builder's comments; a child builder's result wins over the stored value.
                    return SclEmit.Instance.EnumeratorClauseBrace(
                    this.enumerators.Builder?.Build() ?? this.enumerators.Value,
                    this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A missing member shows up as an ArgumentNullException from SclEmit and is
                    // converted through GetMissingMemberException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
