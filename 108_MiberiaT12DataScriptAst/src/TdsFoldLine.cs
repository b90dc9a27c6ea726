/*
 * Defines the AST node for the BTEQ FOLDLINE statement and its builder. The node carries an
 * optional point operator, an optional SET keyword, a required FOLDLINE keyword, an optional
 * on/off keyword and an optional parameters child. Nodes are created through TdsEmit, Copy,
 * Replace, the serializer, or Builder.BuildImpl. Each of these keeps the same five-slot order that
 * GetSlot reports. The builder stores the optional keywords only as presence flags and rebuilds
 * them through Copy or TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Grammar element &quot;FOLDLINE&quot;
    /// </summary>
    [CategoryAttribute("BTEQ", true, false)]
    [GrammarElementAttribute("FOLDLINE", true, false)]
    public class TdsFoldLine : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement
    {
        /// <summary>Slot &quot;FoldLine&quot;</summary>
        [AfterAttribute("Set")]
        public TdsKeyword FoldLine;
        /// <summary>Slot &quot;Parameters&quot;</summary>
        [LastAttribute]
        public Option<TdsFoldLineParameters> Parameters;
        /// <summary>Node name</summary>
        public const string NodeName = "FoldLine";

        /// <summary>Node validation code</summary>
        [ExcludeFromCodeCoverage()]
        static bool MemberValidation(TdsKeyword foldLine)
        {
            // Only FoldLine is checked, because every other member is an Option that may be empty.
            // A null keyword throws with NodeName as the parameter name.
            string __missingMember = (foldLine == null) ? NodeName : null;
            if (__missingMember != null)
            {
                throw new ArgumentNullException(__missingMember, $"{nameof(TdsFoldLine)} must not contain null members.");
            }

            // The method returns true or throws, so the ternary in the constructor initializers
            // always passes point through. The check therefore runs before the chained constructor
            // assigns any field.
            return true;
        }

        /// <summary>
        /// This constructor validates first and then delegates to the overload marked by the
        /// trailing 0, which itself performs no check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFoldLine(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword foldLine, Option<TdsKeyword> onOrOff, Option<TdsFoldLineParameters> parameters) : this(MemberValidation(foldLine) ? point : default, @set, foldLine, onOrOff, parameters, 0) { }

        /// <summary>
        /// This is the same validation step, but it delegates to the location-aware constructor so
        /// source position is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFoldLine(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword foldLine, Option<TdsKeyword> onOrOff, Option<TdsFoldLineParameters> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foldLine) ? point : default, @set, foldLine, onOrOff, parameters) { }

        /// <summary>
        /// This constructor skips MemberValidation. The serializer's CreateObject reaches it
        /// directly, so deserialized nodes are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdsFoldLine(Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword foldLine, Option<TdsKeyword> onOrOff, Option<TdsFoldLineParameters> parameters, Int32 __filler)
            : base(point, @set, onOrOff, 0)
        {
            FoldLine = foldLine;
            Parameters = parameters;
        }

        /// <summary>Builds node of <see cref="TdsFoldLine"/> type</summary>
        [ExcludeFromCodeCoverage()]
        protected TdsFoldLine(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> @set, TdsKeyword foldLine, Option<TdsKeyword> onOrOff, Option<TdsFoldLineParameters> parameters)
            : base(ref locationInfo, point, @set, onOrOff)
        {
            FoldLine = foldLine;
            Parameters = parameters;
        }

        /// <summary>
        /// Error-node constructors. The NodeFactory uses the location-only and text-only forms when
        /// parsing fails.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdsFoldLine(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]
        protected internal TdsFoldLine(Sequence<PlainAtom> text)
                    : base(text)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected internal TdsFoldLine(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage()]
        protected TdsFoldLine(PlainAtom node)
            : base(node) { }

        /// <summary>Returns node type id</summary>
        [ExcludeFromCodeCoverage()]
        protected override Int32 AstType => TdsConstants.FoldLine;

        [ExcludeFromCodeCoverage()]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            // Slot indexes follow source order: point, SET, FOLDLINE, on/off, parameters.
            // WriteChildren and Replace rely on that same order.
            switch (index)
            {
                case 0:
                    return Point.Fill(ref slot);
                case 1:
                    return Set.Fill(ref slot);
                case 2:
                    // FoldLine is a plain keyword rather than an Option, so the slot fills it
                    // directly instead of asking an Option to fill itself.
                    return slot.Fill(FoldLine);
                case 3:
                    return OnOrOff.Fill(ref slot);
                case 4:
                    return Parameters.Fill(ref slot);
                default:
                    // Any index outside 0–4 throws, matching SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must stay equal to the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Int32 SlotCount => 5;

        /// <summary>
        /// The factory builds error nodes from a location or from raw text, and wraps existing
        /// nodes in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdsFoldLine, Builder>
        {
            protected override TdsFoldLine CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFoldLine(ref location);
            }

            protected override TdsFoldLine CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFoldLine(text);
            }

            public override Builder CreateBuilder(TdsFoldLine node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The NodeFactory is created on first access and then reused. It hides the base class
        /// Factory so that callers get a TdsFoldLine builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static new Factory<TdsFoldLine, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory;

        /// <summary>
        /// These base-level copy hooks forward to Copy. They pass null for members the base level
        /// does not know about, which keeps those members' current values.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(Boolean? point, Boolean? set, Boolean? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, onOrOff, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage()]
        protected override TdsStatWithSet CopyStatWithSet(Boolean? point, Boolean? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, set, null, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage()]
        protected override TdsStatWithPoint CopyStatWithPoint(Boolean? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, null, null, null, trackerTokenSource);
        }

        /// <summary>Create a copy of <see cref="TdsFoldLine"/> allowing modification of any children</summary>
        [ExcludeFromCodeCoverage()]
        public TdsFoldLine Copy(Boolean? point = null, Boolean? @set = null, Boolean? onOrOff = null, Option<TdsFoldLineParameters>? parameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each Boolean? follows three rules: null keeps the existing member, true inserts the
            // standard operator or keyword, and false empties the slot. For example, Copy(point:
            // false) yields a node without Point but with the same Set, OnOrOff and Parameters.
            // FoldLine is always carried over unchanged. A non-null parameters Option replaces the
            // child, even when that Option is empty.
            var node = TdsEmit.Instance.CreateFoldLine((point != null) ? (point.Value ? Operator.Point : Option.Empty) : Point, (@set != null) ? (@set.Value ? Keyword.Set : Option.Empty) : Set, FoldLine, (onOrOff != null) ? (onOrOff.Value ? Keyword.OnOrOff : Option.Empty) : OnOrOff, parameters ?? Parameters);
            // The new node is registered with the tracker token source so that the copy can be
            // related back to this node.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to every child in slot order, and the node is
            // rebuilt through TdsEmit.
            return TdsEmit.Instance.CreateFoldLine(ctx.Apply(Point), ctx.Apply(Set), ctx.Apply(FoldLine), ctx.Apply(OnOrOff), ctx.Apply(Parameters));
        }

        /// <summary>
        /// The class is exported as an ISerializerDelegate so that MEF composition can pick it up.
        /// Its Key ties serialized data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFoldLine>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdsFoldLine node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject below: point, SET,
                // FOLDLINE, on/off, parameters.
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.FoldLine);
                node.OnOrOff.Serialize(ctx);
                node.Parameters.Serialize(ctx);
            }

            protected override TdsFoldLine CreateObject(SerializerContext ctx)
            {
                // The FoldLine keyword is read untyped and cast, so data of another type fails
                // with an InvalidCastException.
                return new TdsFoldLine(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsFoldLineParameters>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723738577839L;
        /// <summary>Builder type for <see cref="TdsFoldLine"/> nodes</summary>
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<TdsFoldLine>
        {
            /// <summary>
            /// Only members that are present are recorded, and they are recorded as true. Absent
            /// members stay null, which Copy treats as "keep the origin's value". That has the same
            /// effect because the origin's member is empty.
            /// </summary>
            public Builder(TdsFoldLine origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        point = origin.Point.HasValue;
                    }

                    if (origin.Set.HasValue)
                    {
                        @set = origin.Set.HasValue;
                    }

                    if (origin.OnOrOff.HasValue)
                    {
                        onOrOff = origin.OnOrOff.HasValue;
                    }

                    if (origin.Parameters.HasValue)
                    {
                        parameters.Value = origin.Parameters.Value;
                    }
                }
            }

            public override Int32 TypeId => TdsConstants.FoldLine;

            /// <summary>
            /// A null flag means unspecified, true means present, and false means remove.
            /// </summary>
            private Boolean? point;
            private Boolean? @set;
            private Boolean? onOrOff;
            /// <summary>Node &quot;Point&quot;</summary>
            public Boolean? Point
            {
                get { return point; }
                set
                {
                    point = value;
                    // Every assignment marks the builder modified, even when the value does not
                    // change.
                    SetModified();
                }
            }

            /// <summary>Node &quot;Set&quot;</summary>
            public Boolean? Set
            {
                get { return @set; }
                set
                {
                    @set = value;
                    SetModified();
                }
            }

            /// <summary>Node &quot;OnOrOff&quot;</summary>
            public Boolean? OnOrOff
            {
                get { return onOrOff; }
                set
                {
                    onOrOff = value;
                    SetModified();
                }
            }

            /// <summary>
            /// This Member can hold either a finished parameters node or a child builder. BuildImpl
            /// prefers the child builder.
            /// </summary>
            private Member<TdsFoldLineParameters> parameters;
            public TdsFoldLineParameters Parameters { get => parameters.Value; set => parameters.SetValue(value, this); }
            public TBuilder GetParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsFoldLineParameters
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The child builder comes from the given factory through the base builder and is
                // stored in the parameters member, so later edits to it affect BuildImpl.
                return (this as IBaseBuilder).GetBuilder(factory, ref this.parameters);
            }

            public TdsFoldLineParameters.Builder GetParametersBuilder()
            {
                return GetParametersBuilder(TdsFoldLineParameters.Factory);
            }

            public void SetParametersBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFoldLineParameters
            {
                parameters.SetBuilder(builder, this);
            }
            public MemberProxy<TdsFoldLineParameters> GetParametersSlot()
            {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member directly.
                return CreateMemberProxy<Builder, TdsFoldLineParameters>(this, builder => ref builder.parameters);
            }
            protected override TdsFoldLine BuildImpl()
            {

                var __origin = Origin;
                if (__origin != null)
                {
                    // With an origin, the result is a Copy. The parameters are always wrapped in
                    // Option.New, so the origin's parameters are replaced by the builder's current
                    // value or child build result.
                    return __origin.Copy(Point, Set, OnOrOff, Option.New(((IBuilder<TdsFoldLineParameters>)parameters.Builder)?.Build() ?? parameters.Value), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a fresh node is emitted from the flags and the current
                    // comments are attached.
                    return TdsEmit.Instance.FoldLine(Point, Set, OnOrOff, ((IBuilder<TdsFoldLineParameters>)parameters.Builder)?.Build() ?? parameters.Value, Comments);
                }
                catch (ArgumentNullException __ex)
                {
                    // A null member reported by TdsEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(__ex);
                }
            }
        }
    }
}
