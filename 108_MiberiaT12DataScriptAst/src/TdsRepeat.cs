using System;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
namespace Miberia.T12Data.Script.Ast
{
    
    /// <summary>The grammar node for the rule Repeat.</summary>
    /// <remarks>As defined here:
    /// Repeat
    ///  : Point "REPEAT" (Literal | Point | [&lt;DOT&gt;] TdsKeyword) !(["PACK"] TdsIntValue) !(Point "REQBUFLEN" TdsIntValue) ScriptTopLevelElements [&lt;SEMI_COLON&gt;]
    ///  ;
    /// </remarks>
    [GrammarElement("REPEAT", true, false)]
    public partial class TdsRepeat : TdsStatWithPoint, IBteqAst, IDynamicCategory
    {
        #region Members

        /// <summary>The Repeat member.</summary>
        public readonly TdsKeyword Repeat;

        /// <summary>The LoopArg member.</summary>
        public readonly Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> LoopArg;

        /// <summary>The PackConfiguration member.</summary>
        public readonly Option<TdsKeywordWithNumericValue> PackConfiguration;

        /// <summary>The ReqBufLenConfiguration member.</summary>
        public readonly Option<TdsKeywordWithNumericValue> ReqBufLenConfiguration;

        /// <summary>The StatementRequest member.</summary>
        public readonly Sequence<IScriptTopLevelElement, TdsSemiColon> StatementRequest;

        /// <summary>The name of this node.</summary>
        public const string NodeName = "Repeat";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type. It must stay stable for stored data and must not be
        /// shared with any other node type.
        /// </summary>
        private const long uniqueKey = 639276723738705013L;
        #endregion Members

        /// <summary>
        /// This node's category comes from the surrounding context each time it is asked for,
        /// rather than from a fixed attribute.
        /// </summary>
        public string GetCategory(IElementsContext elementsContext)
        {
            return ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        }

        #region Constructors

        #region Documentation
        /// <summary>The validation method for this node.</summary>
        /// <param name="repeat">The value for the Repeat member. Must not be null.</param>
        /// <param name="loopArg">The value for the LoopArg member. Must not be null.</param>
        /// <param name="statementRequest">The value for the StatementRequest member. Must not be null.</param>
        /// <returns><c>true</c>.</returns>
        /// <exception cref="System.ArgumentNullException">If any of the passed values is null.</exception>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest)
        {
            // LoopArg is tested on its Value, not on the Choice itself, so a Choice that holds
            // nothing counts as missing. The first null member in member order is the one
            // reported.
            string failedArg =
                repeat == null ? NodeName :
                loopArg.Value == null ? "LoopArg" :
                statementRequest == null ? "StatementRequest" :
                null;

            if (failedArg != null)
                throw new System.ArgumentNullException(failedArg, "TdsRepeat must not contain null members.");
            return true;
        }
        #region Documentation
        /// <summary>Creates a new TdsRepeat instance.</summary>
        /// <param name="point">The value for the Point member. May be null.</param>
        /// <param name="repeat">The value for the Repeat member. Must not be null.</param>
        /// <param name="loopArg">The value for the LoopArg member. Must not be null.</param>
        /// <param name="packConfiguration">The value for the PackConfiguration member.</param>
        /// <param name="reqBufLenConfiguration">The value for the ReqBufLenConfiguration member.</param>
        /// <param name="statementRequest">The value for the StatementRequest member. Must not be null.</param>
        /// <returns>The newly created TdsRepeat instance.</returns>
        /// <exception cref="System.ArgumentNullException">If <paramref name="repeat"/> is <c>null</c>.
        /// <para>-or-</para>
        /// <para>If <paramref name="loopArg"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para>If <paramref name="statementRequest"/> is <c>null</c>.</para></exception>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRepeat(Option<TdsOperator> point, TdsKeyword repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, Option<TdsKeywordWithNumericValue> packConfiguration, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest) : this(MemberValidation(repeat, loopArg, statementRequest) ? point : default, repeat, loopArg, packConfiguration, reqBufLenConfiguration, statementRequest, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRepeat(Option<TdsOperator> point, TdsKeyword repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, Option<TdsKeywordWithNumericValue> packConfiguration, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(repeat, loopArg, statementRequest) ? point : default, repeat, loopArg, packConfiguration, reqBufLenConfiguration, statementRequest) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRepeat(Option<TdsOperator> point, TdsKeyword repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, Option<TdsKeywordWithNumericValue> packConfiguration, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest, int __filler)
            : base(point, 0)
        {
            // No validation here; the serializer reaches this constructor through the trailing
            // int.
            Repeat = repeat;
            LoopArg = loopArg;
            PackConfiguration = packConfiguration;
            ReqBufLenConfiguration = reqBufLenConfiguration;
            StatementRequest = statementRequest;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRepeat(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, Option<TdsKeywordWithNumericValue> packConfiguration, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest)
            : base(ref locationInfo, point)
        {
            Repeat = repeat;
            LoopArg = loopArg;
            PackConfiguration = packConfiguration;
            ReqBufLenConfiguration = reqBufLenConfiguration;
            StatementRequest = statementRequest;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRepeat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRepeat(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRepeat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRepeat(PlainAtom node) : base(node)
        {
        }
        #endregion Constructors

        #region Node properties

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Repeat; } }


        #region Documentation
        /// <summary>Gets the slot with the given index.</summary>
        /// <param name="index">The index of the member to return.</param>
        /// <param name="slot">On return will contain the slot with the requested member.</param>
        /// <returns>-1 or an index for a sub-node of <paramref name="slot"/> if member is an
        /// <see cref="SnowFlake.Common.Script.Ast.AstNode"/> instance and has children, 0 otherwise.</returns>
        /// <exception cref="System.ArgumentException">If index is out of bounds.</exception>
        /// <remarks>This method is primarily intended for internal AST use only, do not use this method directly.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot order is 0 Point, 1 Repeat, 2 LoopArg, 3 PackConfiguration, 4
                // ReqBufLenConfiguration, 5 StatementRequest. SlotCount must match the number of
                // cases.
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Repeat);
                case 2: return LoopArg.Fill(ref slot);
                case 3: return PackConfiguration.Fill(ref slot);
                case 4: return ReqBufLenConfiguration.Fill(ref slot);
                case 5: return StatementRequest.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        #endregion Node properties

        /// <summary>Gets an instance of the factory for this node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsRepeat, TdsRepeat.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(System.Nullable<bool> point, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the Point choice is forwarded. All other members fall back to this instance's
            // values.
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        #region Documentation
        /// <summary>Creates a copy of this TdsRepeat instance.</summary>
        /// <param name="point">The value for the Point member. May be null. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <param name="loopArg">The value for the LoopArg member. Must not be null. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <param name="packConfiguration">The value for the PackConfiguration member. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <param name="reqBufLenConfiguration">The value for the ReqBufLenConfiguration member. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <param name="statementRequest">The value for the StatementRequest member. Must not be null. This parameter is optional.
        /// <para>Default value: Not specified.</para></param>
        /// <returns>A new instance of TdsRepeat that is a copy of this instance.</returns>
        /// <remarks>Default values for parameters that are not specified are read from the corresponding fields this instance.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsRepeat Copy(System.Nullable<bool> point = default(System.Nullable<bool>), Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg = default(Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue>), System.Nullable<Option<TdsKeywordWithNumericValue>> packConfiguration = default(System.Nullable<Option<TdsKeywordWithNumericValue>>), System.Nullable<Option<TdsKeywordWithNumericValue>> reqBufLenConfiguration = default(System.Nullable<Option<TdsKeywordWithNumericValue>>), Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each optional argument picks between keeping and replacing a member. A loopArg with
            // Kind 0 keeps LoopArg. A null packConfiguration or reqBufLenConfiguration keeps the
            // current option, while a non-null one replaces it, so passing an empty option removes
            // the setting. A null statementRequest keeps StatementRequest.
            TdsRepeat result = TdsEmit.Instance.CreateRepeat(
                point == null ? Point : point.Value ? Operator.Point : Option.Empty,
                Repeat,
                loopArg.Kind == 0 ? LoopArg : loopArg,
                packConfiguration == null ? PackConfiguration : packConfiguration.Value,
                reqBufLenConfiguration == null ? ReqBufLenConfiguration : reqBufLenConfiguration.Value,
                statementRequest ?? StatementRequest);
            // Tracking happens after the copy is built.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Documentation
        /// <summary>Gets a copy of this instance with the supplied values replaced as specified.</summary>
        /// <param name="ctx">An instance of ReplacerContext containing the replacements to make in the node attributes and children.</param>
        /// <returns>A copy of this TdsRepeat instance, with the replacements performed.</returns>
        /// <remarks>If present, the children are processed first, and then the current instance is replaced by the result of
        /// calling the Replace method the replacement is applied on.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Children are replaced in slot order, and the result is re-emitted through TdsEmit.
            return TdsEmit.Instance.CreateRepeat(
                ctx.Apply(Point),
                ctx.Apply(Repeat),
                ctx.Apply(LoopArg),
                ctx.Apply(PackConfiguration),
                ctx.Apply(ReqBufLenConfiguration),
                ctx.Apply(StatementRequest));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsRepeat, TdsRepeat.Builder>
        {
            protected override TdsRepeat CreateErrorNode(ref LocationInfo location)
            {
                return new TdsRepeat(ref location);
            }

            protected override TdsRepeat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsRepeat(text);
            }

            public override TdsRepeat.Builder CreateBuilder(TdsRepeat node)
            {
                return new TdsRepeat.Builder(node);
            }
        }

        #region Documentation
        /// <summary>The serializer for TdsRepeat.</summary>
        /// <remarks>This class provides the logic for serializing and deserializing TdsRepeat
        /// instances to a data stream.</remarks>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsRepeat>
        {
            #region Documentation
            /// <summary>Gets a unique integer ID that identifies the type serialized by this delegate.</summary>
            /// <remarks>The key is queried at initialization time and repeating key values will cause an exception to be raised.</remarks>
            #endregion Documentation
            public override long Key { get { return uniqueKey; } }

            #region Documentation
            /// <summary>Serializes the members of a <typeparamref name="TdsRepeat"/> instance to a byte stream.</summary>
            /// <param name="node">The node to serialize.</param>
            /// <param name="ctx">The context to use for the serialization.</param>
            #endregion Documentation
            protected override void WriteChildren(TdsRepeat node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match CreateObject exactly: Point, Repeat, LoopArg,
                // PackConfiguration, ReqBufLenConfiguration, StatementRequest. Both optional
                // configurations are written even when empty, so reads stay aligned.
                node.Point.Serialize(ctx);
                ctx.Write<TdsKeyword>(node.Repeat);
                node.LoopArg.Serialize(ctx);
                node.PackConfiguration.Serialize(ctx);
                node.ReqBufLenConfiguration.Serialize(ctx);
                SequenceExt.Serialize(node.StatementRequest, ctx);
            }

            #region Documentation
            /// <summary>Deserializes an instance of <typeparamref name="TdsRepeat"/> from a byte stream.</summary>
            /// <param name="ctx">The context to use for the deserialization.</param>
            /// <returns>The deserialized TdsRepeat instance.</returns>
            #endregion Documentation
            protected override TdsRepeat CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the same order as written; the trailing 0 selects the constructor that
                // skips validation.
                return new TdsRepeat(
                    Option<TdsOperator>.Read(ctx),
                    (TdsKeyword)ctx.Read(),
                    Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue>.Read(ctx),
                    Option<TdsKeywordWithNumericValue>.Read(ctx),
                    Option<TdsKeywordWithNumericValue>.Read(ctx),
                    Sequence<IScriptTopLevelElement, TdsSemiColon>.Read(ctx), 0 );
            }
        }

        #region Documentation
        /// <summary>Provides a builder class that is used to construct new instances of TdsRepeat.</summary>
        #endregion Documentation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsRepeat>
        {
            public Builder(TdsRepeat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // A missing origin Point leaves point null, which Copy reads as "keep the
                    // origin's Point".
                    if (origin.Point.HasValue)
                        point = origin.Point.HasValue;
                    loopArg = origin.LoopArg;
                    // Optional members are copied only when present, so an absent configuration
                    // stays unset in the builder.
                    if (origin.PackConfiguration.HasValue)
                        packConfiguration.Value = origin.PackConfiguration.Value;
                    if (origin.ReqBufLenConfiguration.HasValue)
                        reqBufLenConfiguration.Value = origin.ReqBufLenConfiguration.Value;
                    statementRequest = origin.StatementRequest;
                }
            }

            #region Documentation
            /// <summary>Gets the type ID of this node type.</summary>
            #endregion
            public override int TypeId { get { return TdsConstants.Repeat; } }

            System.Nullable<bool> point;

            public System.Nullable<bool> Point
            {
                get { return point; }
                set { point = value; SetModified(); }
            }

            #region Choice properties

            ChoiceBuilder<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArgBuilder;

            public ChoiceBuilder<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> LoopArgBuilder
            {
                // Created on first use and seeded from the current loopArg. Once it exists,
                // BuildImpl takes its result in place of loopArg.
                get { return loopArgBuilder ?? (loopArgBuilder = CreateChoiceBuilder<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue>(loopArg)); }
            }

            Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg;

            public Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> LoopArg
            {
                get { return loopArg; }
                set
                {
                    // null is refused only without an origin. With an origin, a Choice of Kind 0
                    // means "keep the origin's LoopArg".
                    if (Origin == null && value.Value == null)
                        throw new System.ArgumentNullException("value", "LoopArg value can't be null.");
                    loopArg = value;
                    SetModified();
                    // Drops any choice builder so an older builder cannot override the value just
                    // set.
                    loopArgBuilder = null;
                }
            }
            #endregion Choice properties

            #region Optional properties

            BaseBuilder.Member<TdsKeywordWithNumericValue> packConfiguration;

            public TdsKeywordWithNumericValue PackConfiguration
            {
                get { return packConfiguration.Value; }
                set { packConfiguration.SetValue(value, this); }
            }

            public TBuilder GetPackConfigurationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsKeywordWithNumericValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeywordWithNumericValue, TNode, TBuilder>(factory, ref packConfiguration);
            }

            public void SetPackConfigurationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeywordWithNumericValue
            {
                packConfiguration.SetBuilder((IAstBuilder<TdsKeywordWithNumericValue>)builder, this);
            }

            public MemberProxy<TdsKeywordWithNumericValue> GetPackConfigurationSlot()
            {
                // The proxy gives callers a reference to the builder's own member field, so edits
                // through it change this builder directly.
                return CreateMemberProxy(this, (builder) => ref builder.packConfiguration);
            }

            BaseBuilder.Member<TdsKeywordWithNumericValue> reqBufLenConfiguration;

            public TdsKeywordWithNumericValue ReqBufLenConfiguration
            {
                get { return reqBufLenConfiguration.Value; }
                set { reqBufLenConfiguration.SetValue(value, this); }
            }

            public TBuilder GetReqBufLenConfigurationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsKeywordWithNumericValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsKeywordWithNumericValue, TNode, TBuilder>(factory, ref reqBufLenConfiguration);
            }

            public void SetReqBufLenConfigurationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsKeywordWithNumericValue
            {
                reqBufLenConfiguration.SetBuilder((IAstBuilder<TdsKeywordWithNumericValue>)builder, this);
            }

            public MemberProxy<TdsKeywordWithNumericValue> GetReqBufLenConfigurationSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.reqBufLenConfiguration);
            }
            #endregion Optional properties

            #region Sequence properties

            SequenceBuilder<IScriptTopLevelElement, TdsSemiColon> statementRequestBuilder;

            public SequenceBuilder<IScriptTopLevelElement, TdsSemiColon> StatementRequestBuilder
            {
                // Seeded from the current statementRequest on first access; once it exists, it
                // takes priority in BuildImpl.
                get { return statementRequestBuilder ?? (statementRequestBuilder = CreateSequenceBuilder<IScriptTopLevelElement, TdsSemiColon>(statementRequest)); }
            }

            Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest;

            public Sequence<IScriptTopLevelElement, TdsSemiColon> StatementRequest
            {
                get { return statementRequest; }
                set
                {
                    statementRequest = value;
                    SetModified();
                    // Drops the sequence builder so the value just set is the one used at build
                    // time.
                    statementRequestBuilder = null;
                }
            }
            #endregion Sequence properties

            protected override TdsRepeat BuildImpl()
            {
                // Building from an origin makes a tracked copy. Anything the builder leaves unset
                // keeps the origin's value.
                if (Origin != null)
                    return Origin.Copy(point,
                                       loopArgBuilder != null ? loopArg = loopArgBuilder.Build() : loopArg,
                                       Option.New(((IBuilder<TdsKeywordWithNumericValue>)packConfiguration.Builder)?.Build() ?? packConfiguration.Value),
                                       Option.New(((IBuilder<TdsKeywordWithNumericValue>)reqBufLenConfiguration.Builder)?.Build() ?? reqBufLenConfiguration.Value),
                                       statementRequestBuilder?.Build() ?? statementRequest,
                                       CopyTrackerToken);

                // Without an origin, TdsEmit supplies the REPEAT keyword. A missing LoopArg or
                // other required member surfaces as an ArgumentNullException.
                try
                {
                    // The same write-back of the built choice happens here as in the origin path.
                    return TdsEmit.Instance.Repeat(loopArgBuilder != null ? loopArg = loopArgBuilder.Build() : loopArg,
                                                   point,
                                                   ((IBuilder<TdsKeywordWithNumericValue>)packConfiguration.Builder)?.Build() ?? packConfiguration.Value,
                                                   ((IBuilder<TdsKeywordWithNumericValue>)reqBufLenConfiguration.Builder)?.Build() ?? reqBufLenConfiguration.Value,
                                                   statementRequestBuilder?.Build() ?? statementRequest,
                                                   Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the null-argument failure into the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
