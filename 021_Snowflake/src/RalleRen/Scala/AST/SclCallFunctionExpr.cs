namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// CallFunctionExpr compound.
    /// </summary>
    public class SclCallFunctionExpr : SclSimpleExprBase
    {
        /// <summary>
        /// Head of the call chain; never null on nodes built through the validating constructors,
        /// since MemberValidation rejects null before it is stored.
        /// </summary>
        public readonly Snowflake.SnowConvert.Scala.AST.SclTailCallFunction CallFunction;

        /// <summary>
        /// The name of this node, i.e. "CallFunctionExpr".
        /// </summary>
        public new const string NodeName = "CallFunctionExpr";

        /// <summary>
        /// Identifies this node type to the serializer. Changing it makes previously serialized
        /// trees of this type unreadable by the Serializer below.
        /// </summary>
        private const long uniqueKey = 637927144924473895L;

        /// <summary>
        /// Returns the sub-expressions made of the called function and the tail up to each call.
        /// </summary>
        public override SclSimpleExprBase[] SubExprs()
        {
            // The first entry is the called function alone with an empty tail, so the result is
            // never empty even when TailExpr has no parts.
            var subExprs = new System.Collections.Generic.List<SclSimpleExprBase>
            {
                Copy(CallFunction, Zenletia.Common.AST.Sequence<SclTailExpr>.Empty)
            };
            // Grows one part at a time, so each copy below receives the prefix of TailExpr up to
            // and including the current part.
            var tail = new System.Collections.Generic.List<SclTailExpr>();
            foreach (SclTailExpr part in TailExpr)
            {
                tail.Add(part);
                // Only calls close a sub-expression. For a tail [.a, (x), .b, (y)], the result is
                // head+[], head+[.a,(x)] and head+[.a,(x),.b,(y)], three entries in all.
                if (part is SclTailCallFunction)
                {
                    // ToSeq is called on the list as it stands at this point, and later Add calls
                    // keep extending the same list.
                    subExprs.Add(Copy(CallFunction, Zenletia.Common.AST.SequenceExt.ToSeq(tail)));
                }
            }
            return subExprs.ToArray();
        }

        /// <summary>
        /// Returns the sub-expression that ends with the given tail element, or null if it is not part of this expression.
        /// </summary>
        public override SclSimpleExprBase SubExpr(SclTailExpr expr)
        {
            var tail = new System.Collections.Generic.List<SclTailExpr>();
            // Matching the head itself gives the expression with an empty tail. Equals is called
            // on expr, so a null expr throws here rather than returning null.
            if (expr.Equals(CallFunction))
            {
                // Passing null keeps the current CallFunction, because Copy substitutes this
                // node's value for a null argument.
                return Copy(null, Zenletia.Common.AST.SequenceExt.ToSeq(tail));
            }
            // Parts are compared in order and the first part equal to expr ends the prefix, so a
            // duplicate part later in the chain is never reached.
            foreach (SclTailExpr part in TailExpr)
            {
                tail.Add(part);
                if (expr.Equals(part))
                {
                    // Unlike SubExprs, any kind of tail part can end the result here, not only a
                    // call.
                    return Copy(null, Zenletia.Common.AST.SequenceExt.ToSeq(tail));
                }
            }
            // Reached when expr is neither the head nor any part of TailExpr, including when
            // TailExpr is empty.
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclCallFunctionExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="callFunction">Initial value of the <see cref="CallFunction"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclCallFunctionExpr(
                Snowflake.SnowConvert.Scala.AST.SclTailCallFunction callFunction, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr)
            : this(
                MemberValidation(callFunction, tailExpr) ? callFunction : default,

                tailExpr,
                0
              )
        {
        }

        /// <summary>
        /// Runs inside the constructor chain before the base constructor, so a null member throws
        /// before any field is assigned. It reports CallFunction first when both members are null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
                Snowflake.SnowConvert.Scala.AST.SclTailCallFunction callFunction, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr)
        {
            // Only the first null member is named, so a caller that fixes it may then get a second
            // exception for TailExpr.
            var missingMemberName =
                callFunction == null ? "CallFunction" :
                tailExpr == null ? "TailExpr" :

             null;

            if (missingMemberName != null)
            {
                throw new System.ArgumentNullException(missingMemberName, $"{nameof(SclCallFunctionExpr)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclCallFunctionExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="callFunction">Initial value of the <see cref="CallFunction"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCallFunctionExpr(
                Snowflake.SnowConvert.Scala.AST.SclTailCallFunction callFunction, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr, int __filler) : base(tailExpr, 0)
        {
            // No null check on this path; the public constructors reach it only after
            // MemberValidation, while the serializer calls it directly.
            CallFunction = callFunction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclCallFunctionExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="callFunction">Initial value of the <see cref="CallFunction"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclCallFunctionExpr(
                Snowflake.SnowConvert.Scala.AST.SclTailCallFunction callFunction, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr
                , ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(callFunction, tailExpr) ? callFunction : default,

                tailExpr
              )
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclCallFunctionExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="callFunction">Initial value of the <see cref="CallFunction"/> member.</param>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCallFunctionExpr(
                        ref Zenletia.Common.AST.LocationInfo locationInfo,
                Snowflake.SnowConvert.Scala.AST.SclTailCallFunction callFunction, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr) : base(ref locationInfo, tailExpr)
        {
            // Also unchecked here; the location-based internal constructor validates before
            // delegating.
            CallFunction = callFunction;
        }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCallFunctionExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclCallFunctionExpr"/> class.
        /// Use only for error nodes.
        /// </summary>
        /// <param name="text">Atoms captured while parsing text that is not part of a valid node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclCallFunctionExpr(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SclCallFunctionExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclCallFunctionExpr"/> class.
        /// Temporarily here to work around issue in generated code when no field or list exists.
        /// </summary>
        /// <param name="node"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclCallFunctionExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {

        }

        /// <summary>
        /// Reserved for internal use.
        /// Instance identity of this inner node type.
        /// <para>
        /// Distinguishes inner nodes from different grammar rules when they are collapsed into the same C# type.
        /// </para>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
        	get
        	{
                // Tells apart grammar rules that share this C# type. It must match the TypeId the
                // Builder reports.
                return SclConstants.CallFunctionExpr;
            }
        }

        /// <summary>
        /// Slot 0 is the head and slot 1 the tail. The order has to agree with SlotCount and with
        /// the order used by WriteChildren and CreateObject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(CallFunction);

                case 1: return TailExpr.Fill(ref slot);
            // Only indices 0 and 1 exist; any other index, negative included, throws.
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created lazily on first access without locking, so concurrent first calls may each
        /// create an instance. Each one is a stateless factory.
        /// </summary>
        static Factory166 factory;
        /// <summary>
        /// Factory instance for this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Zenletia.Common.AST.Factory<SclCallFunctionExpr, Builder> Factory => factory ?? (factory = new Factory166());


        /// <summary>
        /// Lets base-class callers copy with only a new tail. The head stays as is, because Copy
        /// receives null for callFunction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SclSimpleExprBase CopySimpleExprBase(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(
                tailExpr: tailExpr, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// Returns a copy of this compound, with new children. null replaces an existing child with null.
        /// </summary>
        /// <param name="callFunction">New value of child member CallFunction.</param>
        /// <param name="tailExpr">New value of child member TailExpr.</param>
        /// <param name="trackerTokenSource">Instance that manages copy tracking scopes.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclCallFunctionExpr Copy(
            Snowflake.SnowConvert.Scala.AST.SclTailCallFunction callFunction = default,
            Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the existing child, so Copy cannot be used to clear a
            // member, even though the summary says otherwise.
            var result = SclEmit.Instance.CreateCallFunctionExpr(
                                callFunction: callFunction ?? CallFunction, tailExpr: tailExpr ?? TailExpr);

            // Records the copy against the tracker token, so copy tracking can relate result to
            // this node.
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Rebuilds the node from replaced children. It goes through the same emitter as Copy but
        /// is not tracked as a copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => SclEmit.Instance.CreateCallFunctionExpr(
                                                    ctx.Apply(CallFunction), ctx.Apply(TailExpr));

        /// <summary>
        /// Supplies error-node construction and builders for this type; both error paths create
        /// nodes with no CallFunction or TailExpr.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        sealed class Factory166 : Zenletia.Common.AST.Factory<SclCallFunctionExpr, Builder>
        {
            protected override SclCallFunctionExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                => new SclCallFunctionExpr(ref location);
            protected override SclCallFunctionExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                => new SclCallFunctionExpr(text);
            public override Builder CreateBuilder(SclCallFunctionExpr node) => new Builder(node);
        }

        /// <summary>
        /// Serializer for objects of this class.
        /// Not for use by user code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclCallFunctionExpr>
        {
            /// <summary>
            /// Unique key of the class to which this serializer corresponds.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order (head, then tail) must match the read order in CreateObject, or
            /// deserialization misreads the stream.
            /// </summary>
            protected override void WriteChildren(SclCallFunctionExpr node, Zenletia.Common.Serialization.SerializerContext
                                              ctx)
            {
                ctx.Write(node.CallFunction);

                node.TailExpr.Serialize(ctx);
            }
            /// <summary>
            /// Uses the unvalidated constructor, so a stream holding a null head yields a node with
            /// a null CallFunction. A stream whose first item is not an SclTailCallFunction throws
            /// InvalidCastException.
            /// </summary>
            protected override SclCallFunctionExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                => new SclCallFunctionExpr(
(Snowflake.SnowConvert.Scala.AST.SclTailCallFunction)ctx.Read(),

Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr>.Read(ctx),

0
);
        }

        /// <summary>
        /// Partial node builder type for <see cref="SclCallFunctionExpr"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Seems to be a false positive.")]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclCallFunctionExpr>
        {
            /// <summary>
            /// Holds either a node value or a child builder for the head. GetValue in BuildImpl
            /// resolves whichever one is set.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclTailCallFunction> callFunction;
            private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr;
            /// <summary>
            /// Created lazily from tailExpr. When present, it takes priority over tailExpr at build
            /// time.
            /// </summary>
            private
                    Zenletia.Common.AST.SequenceBuilder<
                            Snowflake.SnowConvert.Scala.AST.SclTailExpr>
                 tailExprBuilder;
            /// <summary>
            /// Instantiates a builder for a new node, or editor for an existing node.
            /// </summary>
            /// <param name="origin">Node to edit, or null to construct a new one.</param>
            public Builder(SclCallFunctionExpr origin = null) : base(origin)
            {
                // A new node starts with both members unset, so BuildImpl fails unless both are
                // assigned before building.
                if (origin != null)
                {
                    callFunction.Value = origin.CallFunction;

                    tailExpr = origin.TailExpr;

                }
            }

            /// <summary>
            /// Instance identity of this node.
            /// Distinguishes node from different grammar rules when they are collapsed into the same C# type.
            /// </summary>
            public override int TypeId => SclConstants.CallFunctionExpr;
            /// <summary>
            /// Rejects null at assignment time, so a missing head is only possible if it was never
            /// set.
            /// </summary>
            public Snowflake.SnowConvert.Scala.AST.SclTailCallFunction CallFunction
            {
            	get => callFunction.Value;
            	set => callFunction.SetValue(
                    value ?? throw new System.ArgumentNullException(nameof(value), "CallFunction value can't be null."),
                    this);
            }

            /// <summary>
            /// Returns a builder for the member subtree. The returned builder is unaffected
            /// by changes in this builder. Call the member's `set` method to update it.
            /// </summary>
            /// <param name="factory">Specifies the node type to provide a builder for.</param>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder
            GetCallFunctionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclTailCallFunction
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                =>
                    ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Snowflake.SnowConvert.Scala.AST.SclTailCallFunction, TNode, TBuilder>(factory, ref callFunction);

            /// <summary>
            /// Returns a builder for the member subtree. The returned builder is unaffected
            /// by changes in this builder. Call the member's `set` method to update it.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public SclTailCallFunction.Builder
            GetCallFunctionBuilder() => GetCallFunctionBuilder(
                    SclTailCallFunction.Factory);

            /// <summary>
            /// Sets the member subtree to the value of the given builder. Subsequent changes to the builder are not automatically applied.
            /// </summary>
            /// <param name="builder">A builder of the appropriate type for the member.</param>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetCallFunctionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Scala.AST.SclTailCallFunction =>
                    callFunction.SetBuilder(builder, this);

            /// <summary>
            /// Provides direct access to the <see cref="CallFunction"/> member.
            /// Backs not only <see cref="CallFunction"/>, but also <see cref="GetCallFunctionBuilder()"/> and 
            /// its overload, <see cref="SetCallFunctionBuilder{TNode}(Zenletia.Common.AST.IAstBuilder{TNode})"/>,
            /// which avoid changes affecting other builders.
            /// <para>Use this property when repeated updates are needed, to track changes to 
            /// the member.</para>
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<
                    Snowflake.SnowConvert.Scala.AST.SclTailCallFunction>
                GetCallFunctionSlot()
            {
                // The proxy refers to the field by ref, so updates through it land in this
                // builder's own storage.
                return CreateMemberProxy<Builder, Snowflake.SnowConvert.Scala.AST.SclTailCallFunction>(this,
                                 builder => ref builder.callFunction);
            }

            /// <summary>
            /// The first access snapshots the current tailExpr. Later edits through this builder
            /// win over the TailExpr property until that property is set again.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclTailExpr> TailExprBuilder => tailExprBuilder ?? (tailExprBuilder = CreateSequenceBuilder(tailExpr));
            public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> TailExpr
            {
            	get => tailExpr;
            	// Setting the sequence discards any pending sequence builder; otherwise its stale
            	// contents would override the new value in BuildImpl.
            	set
                {
                    tailExpr = value;
                    SetModified();

                    // Drop any existing child builder so that it cannot be built into the item
                    tailExprBuilder = null;
                }
            }
            /// <summary>
            /// Builds an instance of the immutable class associated with this builder class.
            /// </summary>
            protected override SclCallFunctionExpr BuildImpl()
            {
                // For an edited node, members left null fall back to Origin's values through Copy,
                // so unset members are kept rather than reported missing.
                if (Origin != null)
                {
                    return Origin.Copy(
                        callFunction: callFunction.GetValue(),
                        tailExpr: tailExprBuilder?.Build() ?? tailExpr,

                        trackerTokenSource: CopyTrackerToken);
                }
                // For a new node, a missing member surfaces as ArgumentNullException from
                // MemberValidation and is rethrown with builder context.
                try
                {
                    return SclEmit.Instance.CallFunctionExpr(
                        callFunction: callFunction.GetValue(),
                        tailExpr: tailExprBuilder?.Build() ?? tailExpr);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
