/*
 * Represents the BTEQ RETLIMIT setting as an immutable syntax node. Its children are an optional
 * point operator, an optional set keyword, the required RETLIMIT keyword, a required first
 * parameter that is either an atom or a literal, and an optional second parameter node. The
 * internal constructors validate the two required members before chaining into protected
 * constructors that store them, while the base class holds point and set. GetSlot, the serializer,
 * Copy and Replace all walk the five children in one order. The nested Builder holds the first
 * parameter as a value or a lazily created choice builder, and the second as a member slot that
 * can hold a value or a builder. Its BuildImpl settles those into either a copy of the origin or a
 * new node from TdsEmit.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using CategoryAttribute = Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;
using GrammarElementAttribute = Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute;

namespace Miberia.T12Data.Script.Ast
{
    [CategoryAttribute("BTEQ", true)]
    [GrammarElement("RETLIMIT")]
    public class TdsRetLimit : TdsStatWithSet, IBteqAst
    {
        /// <summary>
        /// MemberValidation reports this name when the RetLimit keyword is null.
        /// </summary>
        public const string NodeName = "RetLimit";

        public readonly TdsKeyword RetLimit;
        /// <summary>
        /// A required member: the choice itself must carry a non-null Value.
        /// </summary>
        public readonly Choice<TdsAtom, TdsLiteral> RetLimitParameterN1;
        /// <summary>
        /// The optional second parameter, kept in slot 4.
        /// </summary>
        public readonly Option<TdsRetLimitParameter> RetLimitParameterN2;

        /// <summary>
        /// Checks retLimit first and the choice second, and reports only the first failure. If both
        /// are null, the exception names NodeName. It returns true so the call can sit inside a
        /// constructor-chaining argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword retLimit,Choice<TdsAtom, TdsLiteral> retLimitParameterN1)
        {
            string failMember = null;
            if (retLimit == null)
                failMember = NodeName;
            else if(retLimitParameterN1.Value == null)
                failMember = "RetLimitParameterN1";
            if (failMember != null)
                throw new ArgumentNullException(failMember, "TdsRetLimit must not contain null members.");            
            return true;    
        }

        /// <summary>
        /// The ternary runs validation before chaining. Since the check returns true or throws,
        /// point is passed unchanged, and the trailing 0 picks the unvalidated protected overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRetLimit(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retLimit, Choice<TdsAtom, TdsLiteral> retLimitParameterN1, Option<TdsRetLimitParameter> retLimitParameterN2) : this(MemberValidation(retLimit, retLimitParameterN1) ? point : default, set, retLimit, retLimitParameterN1, retLimitParameterN2, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsRetLimit(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retLimit, Choice<TdsAtom, TdsLiteral> retLimitParameterN1, Option<TdsRetLimitParameter> retLimitParameterN2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(retLimit, retLimitParameterN1) ? point : default, set, retLimit, retLimitParameterN1, retLimitParameterN2) { }

        /// <summary>
        /// The __filler value is ignored. It only separates this signature from the internal
        /// validated one so the serializer can build a node directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetLimit(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retLimit, Choice<TdsAtom, TdsLiteral> retLimitParameterN1, Option<TdsRetLimitParameter> retLimitParameterN2, [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060")] int __filler)
            : base(point, set, 0)
        {
            this.RetLimit = retLimit;
            this.RetLimitParameterN1 = retLimitParameterN1;
            this.RetLimitParameterN2 = retLimitParameterN2;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetLimit(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword retLimit, Choice<TdsAtom, TdsLiteral> retLimitParameterN1, Option<TdsRetLimitParameter> retLimitParameterN2)
            : base(ref locationInfo, point, set)
        {
            this.RetLimit = retLimit;
            this.RetLimitParameterN1 = retLimitParameterN1;
            this.RetLimitParameterN2 = retLimitParameterN2;
        }

        /// <summary>
        /// Error constructors leave all three RetLimit members unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetLimit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRetLimit(Sequence<PlainAtom> text)
            : base(text)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsRetLimit(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsRetLimit(PlainAtom node)
            : base(node)
         {}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.RetLimit;

        /// <summary>
        /// Index order is point, set, keyword, first parameter, second parameter. It must agree
        /// with SlotCount 5 and with the serializer order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(this.RetLimit);
                case 3:
                    return this.RetLimitParameterN1.Fill(ref slot);
                case 4:
                    return this.RetLimitParameterN2.Fill(ref slot);
                // Any index outside 0 to 4 throws.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Point and set are stored as presence flags. The first parameter is kept as a plain value
        /// plus an optional choice builder, and the second goes into a Member that holds either a
        /// value or a nested builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsRetLimit>
        {
            private bool? point;
            private bool? set;
            private Choice<TdsAtom, TdsLiteral> retLimitParameterN1;
            private ChoiceBuilder<TdsAtom, TdsLiteral> retLimitParameterN1Builder;
            private BaseBuilder.Member<TdsRetLimitParameter> retLimitParameterN2;

            /// <summary>
            /// The first parameter is always copied from the origin. The flags and the second
            /// parameter are filled only when the origin has them, so absent parts stay null or
            /// empty.
            /// </summary>
            public Builder(TdsRetLimit origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                        this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue)
                        this.set = origin.Set.HasValue;
                    this.retLimitParameterN1 = origin.RetLimitParameterN1;
                    if (origin.RetLimitParameterN2.HasValue)
                        this.retLimitParameterN2.Value = origin.RetLimitParameterN2.Value;
                }
            }

            public override int TypeId => TdsConstants.RetLimit;

            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }

            public bool? Set
            {
                get { return this.set; }
                set
                {
                    this.set = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Created on first access from the current first-parameter value and cached. Setting
            /// RetLimitParameterN1 discards the cached builder.
            /// </summary>
            public ChoiceBuilder<TdsAtom, TdsLiteral> RetLimitParameterN1Builder => this.retLimitParameterN1Builder ?? (this.retLimitParameterN1Builder = this.CreateChoiceBuilder(this.retLimitParameterN1));

            public Choice<TdsAtom, TdsLiteral> RetLimitParameterN1
            {
                get { return this.retLimitParameterN1; }
                set
                {
                    // A null Value is rejected only when the builder has no origin.
                    if(this.Origin == null && value.Value == null )
                        throw new ArgumentNullException(nameof(value), "RetLimitParameterN1 value can't be null.");
                    this.retLimitParameterN1 = value;
                    this.SetModified();
                    // Clearing the cached builder makes the next RetLimitParameterN1Builder access
                    // start from the value just set. It also stops BuildImpl from preferring a
                    // stale builder's output.
                    this.retLimitParameterN1Builder = null;
                }
            }

            public TdsRetLimitParameter RetLimitParameterN2
            {
                get { return this.retLimitParameterN2.Value; }
                // SetValue receives this builder along with the value.
                set { this.retLimitParameterN2.SetValue(value, this); }
            }

            /// <summary>
            /// Gets a typed builder for the second parameter from the given factory, through the
            /// Member slot passed by reference.
            /// </summary>
            public TBuilder GetRetLimitParameterN2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsRetLimitParameter
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsRetLimitParameter, TNode, TBuilder>(factory, ref this.retLimitParameterN2);
            }

            /// <summary>
            /// Stores a builder instead of a value, so BuildImpl will build the second parameter
            /// from it.
            /// </summary>
            public void SetRetLimitParameterN2Builder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsRetLimitParameter
            {
                this.retLimitParameterN2.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy over the retLimitParameterN2 field itself, reached by a
            /// ref-returning lambda, rather than over a copy of the Member.
            /// </summary>
            public MemberProxy<TdsRetLimitParameter> GetRetLimitParameterN2Slot()
            {
                return CreateMemberProxy<Builder, TdsRetLimitParameter>(this, it => ref it.retLimitParameterN2);
            }

            protected override TdsRetLimit BuildImpl()
            {
                // Output from a pending choice builder takes priority over the stored first
                // parameter and is written back into the field. The second parameter is wrapped in
                // Option.New, so the nullable Copy argument always has a value and replaces the
                // origin's second parameter instead of falling back to it.
                if (this.Origin != null)
                    return this.Origin.Copy(this.point, this.set, (retLimitParameterN1 = this.retLimitParameterN1Builder?.Build() ?? this.retLimitParameterN1), Option.New(this.retLimitParameterN2.Builder?.Build() ?? this.retLimitParameterN2.Value), trackerTokenSource: this.CopyTrackerToken);
                try
                {
                     // TdsEmit.RetLimit takes the first parameter before point and set. As with
                     // the origin path, builder output takes priority over stored values, and an
                     // ArgumentNullException becomes a missing-member exception.
                     return TdsEmit.Instance.RetLimit(retLimitParameterN1 = this.retLimitParameterN1Builder?.Build() ?? this.retLimitParameterN1, this.point, this.set, this.retLimitParameterN2.Builder?.Build() ?? this.retLimitParameterN2.Value, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                    {   throw this.GetMissingMemberException(ex); }
            }
        }

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsRetLimit>
        {
            /// <summary>The unique key for this class.</summary>
            public override Int64 Key => TdsRetLimit.uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdsRetLimit node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.RetLimit);
                node.RetLimitParameterN1.Serialize(ctx);
                node.RetLimitParameterN2.Serialize(ctx);
            }

            protected override TdsRetLimit CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized values are not validated.
                return new TdsRetLimit(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Choice<TdsAtom,TdsLiteral>.Read(ctx), Option<TdsRetLimitParameter>.Read(ctx), 0);
            }
        }

        #endregion

        #region Factory class

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsRetLimit, Builder>
        {
            protected override TdsRetLimit CreateErrorNode(ref LocationInfo location)
            {
                return new TdsRetLimit(ref location);
            }
            
            protected override TdsRetLimit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsRetLimit(text);
            }

            public override Builder CreateBuilder(TdsRetLimit node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsRetLimit, Builder> Factory => TdsRetLimit.factory ?? (TdsRetLimit.factory = new NodeFactory());

        #endregion

        /// <summary>
        /// Serializer.Key returns this constant to identify this node type.
        /// </summary>
        private const Int64 uniqueKey = 639276723738729086L;            

        #region Copy methods
        
        /// <summary>
        /// The base copy hooks forward to Copy. The parameters they omit keep their defaults, which
        /// preserve the existing children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point = null, bool? set = null, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(point, set, trackerTokenSource: trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point = null, ICopyTrackerTokenSource trackerTokenSource = null)
            => Copy(point, trackerTokenSource: trackerTokenSource);

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsRetLimit Copy(bool? point = null, bool? set = null, Choice<TdsAtom, TdsLiteral> retLimitParameterN1 = default, Option<TdsRetLimitParameter>? retLimitParameterN2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The flags work as in RetCancel: null keeps, true inserts the token, false clears. A
            // default first-parameter choice has ChoiceKind.None and keeps the current one. A null
            // second-parameter argument keeps the current one, but any supplied Option, even an
            // empty one, replaces it. For example, Copy(retLimitParameterN2: Option.Empty) removes
            // the second parameter.
            var newNode = TdsEmit.Instance.CreateRetLimit(point.HasValue ? point.Value ? (TdsOperator)Operator.Point : Option.Empty : this.Point, set.HasValue ? set.Value ? (TdsKeyword)Keyword.Set : Option.Empty : this.Set, this.RetLimit, retLimitParameterN1.Kind == ChoiceKind.None ? this.RetLimitParameterN1 : retLimitParameterN1, retLimitParameterN2.HasValue ? retLimitParameterN2.Value : RetLimitParameterN2);
            // Passes the new node and the token source to TrackCopy before returning it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        #endregion

        /// <summary>
        /// Builds a new node from every child mapped through ctx.Apply, passing the children in
        /// slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateRetLimit(ctx.Apply(this.Point), ctx.Apply(this.Set), ctx.Apply(this.RetLimit), ctx.Apply(this.RetLimitParameterN1), ctx.Apply(this.RetLimitParameterN2));
        }
    }
}
