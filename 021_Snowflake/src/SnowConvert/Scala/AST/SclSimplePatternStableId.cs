/*
 * Represents a Scala pattern made of a stable identifier alone, as an immutable syntax node
 * holding one SclStableId child. Normal construction runs MemberValidation and rejects a null
 * child; error constructors build placeholder nodes from a location, text or atom and leave the
 * child unset. The nested Builder collects a replacement child, and BuildImpl either copies the
 * origin node or asks SclEmit for a new node. Copy, Replace and the Serializer each rebuild the
 * node from its one child.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <remarks>
    /// BNF:
    /// StableIdPattern = StableId
    ///                 | StableId `(` [Patterns] `)`
    ///                 | StableId `@` [Pattern3]        -- Not implemented
    ///                 | VarId `@` [Pattern3]           -- Not implemented
    ///                 | `-` integerLiteral             -- Not implemented
    ///                 | `-` floatingPointLiteral       -- Not implemented
    ///                 | floatingPointLiteral		 -- Not implemented
    ///                 | BooleanLiteral                -- Not implemented
    ///                 | StringLiteral					 -- Not implemented
    /// </remarks>
    public class SclSimplePatternStableId : SclSimplePattern
    {
        /// <summary>
        /// The only child; GetSlot exposes it as slot 0. It stays null on every error-node
        /// constructor.
        /// </summary>
        public readonly SclStableId StableId;

        public const string NodeName = "SimplePatternStableId";

        /// <summary>
        /// The name comes entirely from the stable identifier, so this throws if StableId is null,
        /// as on an error node.
        /// </summary>
        public override string GetName()
        {
            return this.StableId.GetName();
        }

        /// <summary>
        /// Returns a one-element array holding the same value as GetName.
        /// </summary>
        public override string[] GetNames()
        {
            return new string[] { this.GetName() };
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null throws before any
        /// field is set. Because validation either returns true or throws, the ternary always
        /// passes stableId on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternStableId(SclStableId stableId)
            : this(MemberValidation(stableId)? stableId : default, 0)
        {
        }

        /// <summary>
        /// Returns true or throws ArgumentNullException naming the StableId member. The bool return
        /// lets the check sit inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclStableId stableId)
        {
            string nullMemberName =
                stableId == null? nameof(StableId) :
                null;

            if (nullMemberName != null)
                throw new System.ArgumentNullException(nullMemberName, "SclSimplePatternStableId must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only keeps this overload apart from the validating one. No null check
        /// happens here, so the serializer can pass whatever it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableId(SclStableId stableId, int __filler)
            : base(0)
        {
            this.StableId = stableId;
        }

        /// <summary>
        /// Same as the validating constructor above, but also records source location through the
        /// base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternStableId(SclStableId stableId, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stableId)? stableId : default)
        {
        }

        /// <summary>
        /// Passes false for the base error flag, so this builds a normal node carrying a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableId(ref LocationInfo locationInfo, SclStableId stableId)
            : base(ref locationInfo, false)
        {
            this.StableId = stableId;
        }

        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableId(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; StableId stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternStableId(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location (error flag true); StableId stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternStableId(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableId(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type code reported for this node kind; the Builder's TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SimplePatternStableId;

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.StableId);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Cached in a static field and filled on the first read of the Factory property.
        /// </summary>
        static Factory<SclSimplePatternStableId, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SclSimplePatternStableId, Builder> Factory
        {
            get
            {
                return factory != null ? factory : (factory = new Factory149());
            }
        }

        /// <summary>
        /// Lets shared code make error nodes and builders for this type through the two error
        /// constructors and the Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory149: Factory<SclSimplePatternStableId, Builder>
        {
            protected override SclSimplePatternStableId CreateErrorNode(ref LocationInfo location)
            {
                return new SclSimplePatternStableId(ref location);
            }
            protected override SclSimplePatternStableId CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimplePatternStableId(text);
            }
            public override Builder CreateBuilder(SclSimplePatternStableId node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments gives a new node
        /// with the same StableId. The clone is registered through TrackCopy with the given token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternStableId Copy(
            SclStableId stableId = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = SclEmit.Instance.CreateSimplePatternStableId(
                stableId ?? this.StableId);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Builds a fresh node whose child is the result of applying the replacer context to
        /// StableId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSimplePatternStableId(
                ctx.Apply(this.StableId));
        }

        const long uniqueKey = 637655102438994582L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclSimplePatternStableId>
        {
            /// <summary>
            /// Identifies this serializer; it differs from the key used for
            /// SclSimplePatternStableIdPatterns.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                SclSimplePatternStableId node,
                SerializerContext ctx)
            {
                // Writes the single child. CreateObject must read the same number of items in the
                // same order.
                ctx.Write(node.StableId);
            }

            protected override SclSimplePatternStableId CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating filler constructor, so the node is rebuilt from exactly
                // what was read.
                return new SclSimplePatternStableId((SclStableId)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SclSimplePatternStableId>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's StableId; without one, the
            /// member is empty until it is set.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(SclSimplePatternStableId origin = default): base(origin)
            {
                if (origin != null)
                {
                    this.stableId.Value = origin.StableId;
                }
            }


            /// <summary>
            /// Holds either a finished SclStableId value or a nested builder; BuildImpl prefers the
            /// builder.
            /// </summary>
            Member<SclStableId> stableId;

            [ExcludeFromCodeCoverage]
            public override int TypeId => SclConstants.SimplePatternStableId;

            [ExcludeFromCodeCoverage]
            public SclStableId StableId
            {
                get { return this.stableId.Value; }
                // Rejects null at once with ArgumentNullException, rather than waiting until
                // Build.
                set { this.stableId.SetValue(value ?? throw new System.ArgumentNullException("value", nameof(StableId) + " value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetStableIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclStableId
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.stableId);
            }

            [ExcludeFromCodeCoverage]
            public SclStableId.Builder GetStableIdBuilder()
            {
                // Shortcut that uses SclStableId's own factory to get a nested builder for the
                // stable identifier.
                return this.GetStableIdBuilder<SclStableId, SclStableId.Builder>(SclStableId.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetStableIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SclStableId
            {
                this.stableId.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclStableId> GetStableIdSlot()
            {
                // Wraps a by-ref accessor to the stableId member so outside code can read or
                // replace that slot.
                return BaseBuilder.CreateMemberProxy<Builder, SclStableId>(this, builder => ref builder.stableId);
            }

            [ExcludeFromCodeCoverage]
            protected override SclSimplePatternStableId BuildImpl()
            {
                // With an origin, the node is copied, which keeps copy tracking. A nested
                // builder's output takes priority over a stored value.
                if (this.Origin != null)
                    return this.Origin.Copy(this.stableId.Builder?.Build() ?? this.stableId.Value, CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.SimplePatternStableId(this.stableId.Builder?.Build() ?? this.stableId.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    // A missing child reaches SclEmit as null. The resulting ArgumentNullException
                    // is turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
