/*
 * Defines the syntax-tree node for a BTEQ PACK statement: the required PACK keyword, an optional
 * pack-factor literal and an optional request-buffer-length setting, after the optional point
 * operator and SET keyword kept by the base class. Validating constructors reject a null keyword,
 * and the unvalidated ones are used by copying and deserialization. The slot accessor, serializer,
 * copy and replace paths all visit the members in one fixed order: point, set, keyword, factor,
 * buffer setting. Nodes are changed only by making new ones, either through Copy or through the
 * nested Builder, whose BuildImpl goes back through Copy or TdsEmit.
 */
#pragma warning disable
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;

    /// <summary>
    /// Marked as a top-level BTEQ script statement; it inherits the optional point operator and SET
    /// keyword from TdsStatWithSet.
    /// </summary>
    [CategoryAttribute("BTEQ", true, false)]
    [GrammarElementAttribute("PACK", true, false)]
    public class TdsPack : TdsStatWithSet, IBteqAst
        , ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// The only member that must not be null; MemberValidation enforces this and Copy always
        /// carries it over unchanged.
        /// </summary>
        public TdsKeyword Pack;

        #region Options
        public Option<TdsLiteral> PackFactor;

        public Option<TdsKeywordWithNumericValue> ReqBufLenConfiguration;

        #endregion
        public const string NodeName = "Pack";

        /// <summary>
        /// Throws ArgumentNullException named after NodeName when the keyword is null, and returns
        /// true otherwise, so it can sit in a constructor-chain expression and run before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
            (TdsKeyword pack)
        {
            string memberName = null;
            if (pack == null)
            {
                memberName = NodeName;
            }
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "TdsPack must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validating entry point: the ternary calls MemberValidation before delegating, so a null
        /// keyword fails before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsPack(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pack, Option<TdsLiteral> packFactor, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration) : this(MemberValidation(pack) ? point : default, set, pack, packFactor, reqBufLenConfiguration, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsPack(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pack, Option<TdsLiteral> packFactor, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pack) ? point : default, set, pack, packFactor, reqBufLenConfiguration) { }

        /// <summary>
        /// The trailing int only gives this unvalidated constructor a signature distinct from the
        /// internal one; the serializer calls it with 0, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPack(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pack, Option<TdsLiteral> packFactor, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, int __filler)
            : base(point, set, 0)
        {
            Pack = pack;
            PackFactor = packFactor;
            ReqBufLenConfiguration = reqBufLenConfiguration;
        }

        /// <summary>
        /// Same as the filler constructor, but also passes source location information down to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPack(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pack, Option<TdsLiteral> packFactor, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration)
            : base(ref locationInfo, point, set)
        {
            Pack = pack;
            PackFactor = packFactor;
            ReqBufLenConfiguration = reqBufLenConfiguration;
        }

        /// <summary>
        /// Base constructor for nodes built from a location with an explicit error flag; no members
        /// are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsPack(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it for unparseable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsPack(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node from a location alone by passing true as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsPack(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsPack(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Pack; } }

        /// <summary>
        /// Maps child indexes to members in declaration order; index 2 is filled directly because
        /// the keyword is not optional, and any index outside 0–4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(Pack);
                case 3:
                    return this.PackFactor.Fill(ref slot);
                case 4:
                    return this.ReqBufLenConfiguration.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        static NodeFactory factory;

        /// <summary>
        /// Creates the factory on first access and caches it in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsPack, TdsPack.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        #region Copy methods

        /// <summary>
        /// Base-class copy hook: forwards to Copy with null option arguments, so the pack factor
        /// and buffer setting are kept as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? @set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, @set, default(Option<TdsLiteral>?), default(Option<TdsKeywordWithNumericValue>?), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, default(bool?), default(Option<TdsLiteral>?), default(Option<TdsKeywordWithNumericValue>?), trackerTokenSource);
        }

        /// <summary>
        /// Each null argument keeps the current member; for point and set, true inserts the shared
        /// token and false removes it. Example: Copy(set: false) gives a node with no SET keyword
        /// and every other member unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsPack Copy
            (bool? point = default(bool?)
            , bool? set = default(bool?)
            , Option<TdsLiteral>? packFactor = default(Option<TdsLiteral>?)
            , Option<TdsKeywordWithNumericValue>? reqBufLenConfiguration = default(Option<TdsKeywordWithNumericValue>?)
            , ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // The PACK keyword is always taken from this node, because Copy has no parameter for
            // it.
            TdsPack result = TdsEmit.Instance.CreatePack
                ( point.HasValue ? point.Value ? Operator.Point : Option<TdsOperator>.Empty : this.Point
                , set.HasValue ? set.Value ? Keyword.Set : Option<TdsKeyword>.Empty : this.Set
                , this.Pack
                , packFactor.HasValue ? packFactor.Value : this.PackFactor
                , reqBufLenConfiguration.HasValue ? reqBufLenConfiguration.Value : this.ReqBufLenConfiguration
                );
            // Records the new node against the token source so the copy stays linked to its
            // original.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replace methods

        /// <summary>
        /// Rebuilds the node with every child passed through the replacer, keeping the member order
        /// of the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreatePack
                ( ctx.Apply(this.Point)
                , ctx.Apply(this.Set)
                , ctx.Apply(this.Pack)
                , ctx.Apply(this.PackFactor)
                , ctx.Apply(this.ReqBufLenConfiguration)
                );
        }

        #endregion

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsPack, TdsPack.Builder>
        {
            protected override TdsPack CreateErrorNode(ref LocationInfo location)
            {
                return new TdsPack(ref location);
            }

            protected override TdsPack CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsPack(text);
            }

            public override TdsPack.Builder CreateBuilder(TdsPack node)
            {
                return new TdsPack.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through composition; Key
        /// identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsPack>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the members in slot order; optional members go through their own Serialize,
            /// while the required keyword is written directly.
            /// </summary>
            protected override void WriteChildren(TdsPack node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.Pack);
                node.PackFactor.Serialize(ctx);
                node.ReqBufLenConfiguration.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in exactly the order WriteChildren wrote them, so the two
            /// methods must change together.
            /// </summary>
            protected override TdsPack CreateObject(SerializerContext ctx)
            {
                TdsPack result;
                result = new TdsPack
                    ( Option<TdsOperator>.Read(ctx)
                    , Option<TdsKeyword>.Read(ctx)
                    , (TdsKeyword)ctx.Read()
                    , Option<TdsLiteral>.Read(ctx)
                    , Option<TdsKeywordWithNumericValue>.Read(ctx)
                    , 0);
                return result;
            }
        }

        const long uniqueKey = 639276723738679305L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsPack>
        {
            /// <summary>
            /// With an origin, each flag becomes true only when the origin has that token;
            /// otherwise it stays null, which BuildImpl's Copy call treats as keeping the origin's
            /// value.
            /// </summary>
            public Builder(TdsPack origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        this.point = origin.Point.HasValue;
                    }
                    if (origin.Set.HasValue)
                    {
                        this.set = origin.Set.HasValue;
                    }
                    // Only a present factor is copied; an absent one leaves the field null.
                    if (origin.PackFactor.HasValue)
                    {
                        this.packFactor = origin.PackFactor.Value;
                    }
                    if (origin.ReqBufLenConfiguration.HasValue)
                    {
                        // Stores the value in the Member slot, which can hold either a finished
                        // node or a nested builder.
                        this.reqBufLenConfiguration.Value = origin.ReqBufLenConfiguration.Value;
                    }
                }
            }

            public override int TypeId { get { return TdsConstants.Pack; } }

            #region Properties

            bool? point;
            public bool? Point
            {
                get
                {
                    return this.point;
                }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            bool? set;
            public bool? Set
            {
                get
                {
                    return this.set;
                }
                set
                {
                    this.set = value;
                    this.SetModified();
                }
            }

            TdsLiteral packFactor;
            public TdsLiteral PackFactor
            {
                get
                {
                    return this.packFactor;
                }
                set
                {
                    this.packFactor = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Holds either a plain node or a nested builder; BuildImpl builds the nested builder
            /// when one is set and otherwise uses the value.
            /// </summary>
            Member<TdsKeywordWithNumericValue> reqBufLenConfiguration;
            public TdsKeywordWithNumericValue ReqBufLenConfiguration
            {
                get
                {
                    return this.reqBufLenConfiguration.Value;
                }
                set
                {
                    this.reqBufLenConfiguration.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets, or creates through the factory, a nested builder for the buffer setting that
            /// stays stored in this member.
            /// </summary>
            public TBuilder GetReqBufLenConfigurationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsKeywordWithNumericValue
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.reqBufLenConfiguration);
            }

            /// <summary>
            /// Installs an outside builder for the buffer setting, to be built when this builder
            /// builds.
            /// </summary>
            public void SetReqBufLenConfigurationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: TdsKeywordWithNumericValue
            {
                this.reqBufLenConfiguration.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's own field, not
            /// a copy of it.
            /// </summary>
            public MemberProxy<TdsKeywordWithNumericValue> GetReqBufLenConfigurationSlot()
            {
                return CreateMemberProxy(this, (TdsPack.Builder builder) => ref builder.reqBufLenConfiguration);
            }

            #endregion

            /// <summary>
            /// With an origin, goes through Copy so the original PACK keyword and copy tracking are
            /// kept. Option.New makes every option argument non-null, so the factor and buffer
            /// setting always come from the builder.
            /// </summary>
            protected override TdsPack BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy
                        ( point
                        , set
                        , Option.New(packFactor)
                        , Option.New(reqBufLenConfiguration.Builder == null ? reqBufLenConfiguration.Value : (TdsKeywordWithNumericValue)reqBufLenConfiguration.Builder.Build())
                        , this.CopyTrackerToken
                        );
                }
                else try
                {
                    // Without an origin, TdsEmit creates a new node and attaches the builder's
                    // comments.
                    return TdsEmit.Instance.Pack
                        ( point
                        , set
                        , packFactor
                        , reqBufLenConfiguration.Builder == null ? reqBufLenConfiguration.Value : (TdsKeywordWithNumericValue)reqBufLenConfiguration.Builder.Build()
                        , Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member surfaces here as ArgumentNullException and is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
