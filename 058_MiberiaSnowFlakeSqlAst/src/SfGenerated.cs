/*
 * Defines two SQL syntax tree node types: an option node that holds one keyword, and a call node
 * that adds an INTO keyword and a comma-separated target list to the inherited call keyword and
 * routine invocation. Each type checks its members for null in internal constructors. Each exposes
 * its children through numbered slots in a fixed order, and can be copied, rewritten by a replacer
 * context, serialized and rebuilt through a nested Builder. Copy, Replace and the builders create
 * nodes through SfEmit.Instance, while the serializers and error-node factories call the
 * constructors directly. Each static constructor reads SfLanguageServices.InitToken, so that type
 * is initialized before any node of these types exists.
 */
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    //
    // SfAggregateOption
    //
    #region SfAggregateOption
    public class SfAggregateOption : global::Miberia.AnsiSql.AST.SqlStartOption
    {
        /// <summary>
        /// The only child, and the value of slot 0. Nodes made by the error, text or PlainAtom
        /// constructors leave it null.
        /// </summary>
        public readonly SfKeyword Aggregate;
        #region NodeName, AstIds, NodeCopy
        public const string NodeName = "AggregateOption";
        #endregion NodeName, AstIds, NodeCopy
        // static member initialization guard
        private static readonly global::Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Reading SfLanguageServices.InitToken here makes that class initialize before this type
        /// is first used. Every instance constructor reads InitToken, which ties node creation to
        /// this static constructor.
        /// </summary>
        static SfAggregateOption()
        {
            InitToken = SfLanguageServices.InitToken;
        }
        /// <summary>
        /// Validating entry point. MemberValidation throws before any chaining if aggregate is
        /// null; otherwise it returns true, so the conditional passes aggregate through unchanged.
        /// The trailing 0 selects the protected overload that skips validation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAggregateOption(SfKeyword aggregate) : this(MemberValidation(aggregate) ? aggregate : null, 0)
        {
        }
        /// <summary>
        /// Returns bool only so it can run inside a constructor initializer. A null aggregate
        /// raises ArgumentNullException with the parameter name "Aggregate".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword aggregate)
        {
            string argumentName = null;
            if (aggregate is null)
                argumentName = "Aggregate";
            if (argumentName is not null)
                throw new global::System.ArgumentNullException(argumentName, "SfAggregateOption must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated overload. The dummy int parameter keeps its signature apart from the
        /// internal one. Serializer.CreateObject calls it directly, so deserialized nodes skip the
        /// null check.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAggregateOption(SfKeyword aggregate, int __filler) : base(0)
        {
            _ = InitToken;
            Aggregate = aggregate;
        }
        /// <summary>
        /// Same check as the overload above, but it keeps the source location. It chains to the
        /// protected overload that takes the location first, which keeps the two signatures
        /// distinct.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAggregateOption(SfKeyword aggregate, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aggregate) ? aggregate : null)
        {
        }
        /// <summary>
        /// Passes false as the base isError flag, so this builds a normal, non-error node at the
        /// given location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAggregateOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, SfKeyword aggregate) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Aggregate = aggregate;
        }
        /// <summary>
        /// Builds a node whose error state is chosen by the caller. Aggregate is left null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAggregateOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node built from raw text, used by NodeFactory. Aggregate stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAggregateOption(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node at a location: true is passed as isError. NodeFactory uses this when it needs
        /// an error node with no text.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAggregateOption(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a PlainAtom through the base. Aggregate stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAggregateOption(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.AggregateOption;
        /// <summary>
        /// Slot 0 is Aggregate and there are no others, matching SlotCount of 1. Any other index,
        /// negative ones included, throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
                return slot.Fill(Aggregate);
            throw new global::System.ArgumentException("Index out of bounds");
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        #region Factory, Copy, Replace
        /// <summary>
        /// Supplies the shared Factory entry point with error nodes of this exact type and with
        /// builders seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAggregateOption, Builder>
        {
            protected override SfAggregateOption CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SfAggregateOption(ref location);
            }
            protected override SfAggregateOption CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfAggregateOption(text);
            }
            public override Builder CreateBuilder(SfAggregateOption node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// The NodeFactory is created on first access and the stored instance is returned
        /// afterwards.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfAggregateOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Makes a fresh node through SfEmit from the same child, then hands the new node and the
        /// optional token source (null by default) to TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAggregateOption Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SfEmit.Instance.CreateAggregateOption(Aggregate);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Runs the replacer context over the child first, then emits a new node from the result.
        /// The original node is not modified.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAggregateOption(ctx.Apply(Aggregate));
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;
        #endregion Factory, Copy, Replace
        #region Serializer
        /// <summary>
        /// Exported for composition under ISerializerDelegate, so it can be found by interface
        /// rather than by type.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SfAggregateOption>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the single child. CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(SfAggregateOption node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Aggregate);
            }
            /// <summary>
            /// Uses the unvalidated overload, so a null read from the stream is kept rather than
            /// rejected. A child of another type fails the cast.
            /// </summary>
            protected override SfAggregateOption CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfAggregateOption((SfKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// The constant returned by Key for this serializer. SfCall's serializer returns a
        /// different constant.
        /// </summary>
        private const long uniqueKey = 639276724022702991L;
        #endregion Serializer
        #region Builder
        /// <summary>
        /// Builds a node either as a tracked copy of an existing node or from scratch through
        /// SfEmit.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfAggregateOption>
        {
            public Builder(SfAggregateOption origin = null) : base(origin)
            {
            }
            public override int TypeId => SfConstants.AggregateOption;
            protected override SfAggregateOption BuildImpl()
            {
                // With an origin, the result is always a copy of it made with the builder's copy
                // tracker token.
                if (Origin is not null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    // The from-scratch path passes only the collected comments to SfEmit.
                    return SfEmit.Instance.AggregateOption(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
    #endregion SfAggregateOption
    //
    // SfCall
    //
    #region SfCall
    public class SfCall : global::Miberia.AnsiSql.AST.SqlCall
    {
        /// <summary>
        /// Placed after the inherited RoutineInvocation in member order. It is slot 2 and the third
        /// value serialized.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.After("RoutineInvocation")]
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Into;
        /// <summary>
        /// Slot 3 and the last value serialized. The Sequence fills its slot itself rather than
        /// through slot.Fill.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.After("Into")]
        public readonly Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> IntoTargets;
        #region NodeName, AstIds, NodeCopy
        public const string NodeName = "Call";
        #endregion NodeName, AstIds, NodeCopy
        // static member initialization guard
        private static readonly global::Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Same initialization link to SfLanguageServices as in SfAggregateOption.
        /// </summary>
        static SfCall()
        {
            InitToken = SfLanguageServices.InitToken;
        }
        /// <summary>
        /// Checks all four members, then chains to the unvalidated overload with the dummy 0.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCall(AnsiSql.AST.SqlKeyword call, AnsiSql.AST.SqlRoutineInvocation routineInvocation, AnsiSql.AST.SqlKeyword into, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> intoTargets) : this(MemberValidation(call, routineInvocation, into, intoTargets) ? call : null, routineInvocation, into, intoTargets, 0)
        {
        }
        /// <summary>
        /// Checks in slot order and reports only the first null. For example, with into and
        /// intoTargets both null, the exception names "Into".
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(AnsiSql.AST.SqlKeyword call, AnsiSql.AST.SqlRoutineInvocation routineInvocation, AnsiSql.AST.SqlKeyword into, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> intoTargets)
        {
            string argumentName = null;
            // A null call keyword is reported with the NodeName constant, "Call", which is also
            // the inherited member's name.
            if (call is null)
                argumentName = NodeName;
            else if (routineInvocation is null)
                argumentName = "RoutineInvocation";
            else if (into is null)
                argumentName = "Into";
            else if (intoTargets is null)
                argumentName = "IntoTargets";
            if (argumentName is not null)
                throw new global::System.ArgumentNullException(argumentName, "SfCall must not contain null members.");
            return true;
        }
        /// <summary>
        /// The inherited call and routine invocation go to the base overload, which also takes a
        /// dummy int. Only Into and IntoTargets are stored here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCall(AnsiSql.AST.SqlKeyword call, AnsiSql.AST.SqlRoutineInvocation routineInvocation, AnsiSql.AST.SqlKeyword into, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> intoTargets, int __filler) : base(call, routineInvocation, 0)
        {
            _ = InitToken;
            Into = into;
            IntoTargets = intoTargets;
        }
        /// <summary>
        /// Validating overload that keeps the source location. It chains to the protected overload
        /// that takes the location first.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCall(AnsiSql.AST.SqlKeyword call, AnsiSql.AST.SqlRoutineInvocation routineInvocation, AnsiSql.AST.SqlKeyword into, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> intoTargets, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(call, routineInvocation, into, intoTargets) ? call : null, routineInvocation, into, intoTargets)
        {
        }
        /// <summary>
        /// Non-error node at a location. The base stores call and routineInvocation, and this
        /// constructor stores the rest.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCall(ref global::Zenletia.Common.AST.LocationInfo locationInfo, AnsiSql.AST.SqlKeyword call, AnsiSql.AST.SqlRoutineInvocation routineInvocation, AnsiSql.AST.SqlKeyword into, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> intoTargets) : base(ref locationInfo, call, routineInvocation)
        {
            _ = InitToken;
            Into = into;
            IntoTargets = intoTargets;
        }
        /// <summary>
        /// Caller chooses the error flag. Into and IntoTargets stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCall(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node built from raw text, used by NodeFactory. All four members are left as set by
        /// the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfCall(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node at a location: true is passed as isError.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfCall(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Wraps a PlainAtom through the base. Into and IntoTargets stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCall(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.Call;
        /// <summary>
        /// The slot order is Call, RoutineInvocation, Into, IntoTargets, the same order the
        /// serializer writes. Any index outside 0 to 3 throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot) => index switch
        {
            0 => slot.Fill(Call),
            1 => slot.Fill(RoutineInvocation),
            2 => slot.Fill(Into),
            3 => IntoTargets.Fill(ref slot),
            _ => throw new global::System.ArgumentException("Index out of bounds"),
        };
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #region Factory, Copy, Replace
        /// <summary>
        /// Supplies error nodes of this exact type and builders seeded from an existing node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCall, Builder>
        {
            protected override SfCall CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new SfCall(ref location);
            }
            protected override SfCall CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfCall(text);
            }
            public override Builder CreateBuilder(SfCall node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// The NodeFactory is created on first access and the stored instance is returned
        /// afterwards.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfCall, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null routineInvocation or intoTargets means keep this node's value, so Copy cannot
        /// clear them. Call and Into always come from this node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfCall Copy(AnsiSql.AST.SqlRoutineInvocation routineInvocation = null, Sequence<AnsiSql.AST.SqlExpr, AnsiSql.AST.SqlComma> intoTargets = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SfEmit.Instance.CreateCall(Call, routineInvocation ?? RoutineInvocation, Into, intoTargets ?? IntoTargets);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Applies the replacer context to all four children, then emits a new node. The inherited
        /// members are replaced too.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCall(ctx.Apply(Call), ctx.Apply(RoutineInvocation), ctx.Apply(Into), ctx.Apply(IntoTargets));
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override global::Zenletia.Common.AST.LanguageServices Services => SfLanguageServices.Instance;
        #endregion Factory, Copy, Replace
        #region Serializer
        /// <summary>
        /// Exported for composition under ISerializerDelegate, like the other serializer in this
        /// file.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SfCall>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match CreateObject's read order exactly.
            /// </summary>
            protected override void WriteChildren(SfCall node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Call);
                ctx.Write(node.RoutineInvocation);
                ctx.Write(node.Into);
                // The sequence writes itself, so it is read back with Sequence.Read rather than
                // ctx.Read.
                node.IntoTargets.Serialize(ctx);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the three ctx.Read calls and Sequence.Read
            /// consume values in the order they were written. The unvalidated overload is used, so
            /// null members are not rejected here.
            /// </summary>
            protected override SfCall CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfCall((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlRoutineInvocation)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// The constant returned by Key for this serializer. It differs from SfAggregateOption's.
        /// </summary>
        private const long uniqueKey = 639276724022704597L;
        #endregion Serializer
        #region Builder
        /// <summary>
        /// Only RoutineInvocation and IntoTargets are editable here. Call and Into come from the
        /// origin when one exists.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfCall>
        {
            /// <summary>
            /// Holds either a value or a child builder for the routine invocation. The Get, Set and
            /// Slot methods below reach it by reference.
            /// </summary>
            private Member<global::Miberia.AnsiSql.AST.SqlRoutineInvocation> routineInvocation;
            /// <summary>
            /// Holds the last target list that was assigned or copied from the origin. It is used
            /// only when no sequence builder exists.
            /// </summary>
            private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> intoTargets;
            /// <summary>
            /// Created lazily from intoTargets. When present, its Build result takes precedence
            /// over intoTargets in BuildImpl.
            /// </summary>
            private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> intoTargetsBuilder;
            public Builder(SfCall origin = null) : base(origin)
            {
                // Seeds both editable members from the origin, so an unedited builder rebuilds the
                // same values.
                if (origin is not null)
                {
                    routineInvocation.Value = origin.RoutineInvocation;
                    intoTargets = origin.IntoTargets;
                }
            }
            public override int TypeId => SfConstants.Call;
            public Miberia.AnsiSql.AST.SqlRoutineInvocation RoutineInvocation {
                get => routineInvocation.Value;
                // Null is rejected here with ArgumentNullException. The builder is passed along
                // with the value.
                set => routineInvocation.SetValue(value ?? throw new System.ArgumentNullException("value", "RoutineInvocation value can't be null."), this);
            }
            /// <summary>
            /// Returns a child builder for the routine invocation from the given factory, working
            /// on the member field by reference.
            /// </summary>
            public TBuilder GetRoutineInvocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlRoutineInvocation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref routineInvocation);
            }
            /// <summary>
            /// Puts a child builder in the member in place of a fixed value.
            /// </summary>
            public void SetRoutineInvocationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlRoutineInvocation
            {
                routineInvocation.SetBuilder(builder, this);
            }
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlRoutineInvocation> GetRoutineInvocationSlot()
            {
                // A static lambda hands the proxy a ref to this builder's field without capturing
                // any state.
                return CreateMemberProxy(this, static builder => ref builder.routineInvocation);
            }
            /// <summary>
            /// Built from whatever intoTargets holds at first access. Later edits go through this
            /// builder.
            /// </summary>
            public SequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> IntoTargetsBuilder => intoTargetsBuilder ?? (intoTargetsBuilder = CreateSequenceBuilder(intoTargets));
            public Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> IntoTargets {
                get => intoTargets;
                // Assigning a list marks the builder modified and drops any sequence builder.
                // Otherwise BuildImpl would still prefer that builder's output over the new value.
                set {
                    intoTargets = value;
                    SetModified();
                    intoTargetsBuilder = null;
                }
            }
            /// <summary>
            /// Both paths resolve the routine invocation through GetValue and prefer the sequence
            /// builder's output over the stored list.
            /// </summary>
            protected override SfCall BuildImpl()
            {
                // With an origin, Copy keeps the origin's values for any member that resolves to
                // null.
                if (Origin is not null)
                    return Origin.Copy(routineInvocation.GetValue(), intoTargetsBuilder?.Build() ?? intoTargets, CopyTrackerToken);
                try
                {
                    // The from-scratch path passes no Call or Into keyword to SfEmit, only the two
                    // editable members and the comments.
                    return SfEmit.Instance.Call(routineInvocation.GetValue(), intoTargetsBuilder?.Build() ?? intoTargets, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
    #endregion SfCall
}
