/*
 * Represents a trim option node made of a required leading/trailing/both keyword and an optional
 * literal value. It has the same create, inspect, serialize, copy and build support as its sibling
 * nodes. The validating constructors check Keyword for null, while LiteralValue is held in an
 * Option and may be empty. GetSlot, the serializer and Replace all treat the keyword as the first
 * child and the optional literal as the second. The Builder keeps the keyword as a plain field and
 * the literal as a member that can carry its own nested builder, and BuildImpl either copies from
 * an origin node or creates a new node.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.Runtime.CompilerServices;

    public class TdsCommonTrimLeadingTrailingBoth : TdsCommonTrimOption {
        
        /// <summary>Name of the node (<c>CommonTrimLeadingTrailingBoth</c>).</summary>
        public new const string NodeName = "CommonTrimLeadingTrailingBoth";
        
        /// <summary>
        /// Required: the validating constructors throw when it is null. It is slot 0.
        /// </summary>
        public readonly TdsLeadingTrailingBothKeyword Keyword;
        
        /// <summary>
        /// May be empty. GetSlot and serialization hand the value to the Option itself, so the
        /// empty case is encoded there and not in this class.
        /// </summary>
        public readonly Option<TdsLiteralExpr> LiteralValue;
        
        /// <summary>
        /// Validation runs inside the chaining call, so any exception comes before a field is
        /// assigned. Only the keyword is checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsCommonTrimLeadingTrailingBoth(TdsLeadingTrailingBothKeyword keyword, Option<TdsLiteralExpr> literalValue) :
                this(MemberValidation(keyword)? keyword : null, literalValue, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsLeadingTrailingBothKeyword keyword) {
            var nullMember = keyword == null ? "Keyword" : null;
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdsCommonTrimLeadingTrailingBoth must not contain null members.");
            return true;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimLeadingTrailingBoth(TdsLeadingTrailingBothKeyword keyword, Option<TdsLiteralExpr> literalValue, int __filler) : base(0) {
            this.Keyword = keyword;
            this.LiteralValue = literalValue;
        }
        
        /// <summary>
        /// Validates the keyword, records the source location and marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsCommonTrimLeadingTrailingBoth(TdsLeadingTrailingBothKeyword keyword, Option<TdsLiteralExpr> literalValue, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(keyword)? keyword : null, literalValue) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimLeadingTrailingBoth(ref LocationInfo locationInfo, TdsLeadingTrailingBothKeyword keyword, Option<TdsLiteralExpr> literalValue) : 
                base(ref locationInfo, false) {
            this.Keyword = keyword;
            this.LiteralValue = literalValue;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimLeadingTrailingBoth(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Builds an error node from raw text. Keyword stays null and LiteralValue keeps its
        /// default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsCommonTrimLeadingTrailingBoth(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsCommonTrimLeadingTrailingBoth(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        /// <summary>
        /// Default constructor for cloning.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTrimLeadingTrailingBoth(PlainAtom node) : 
                base(node) {
        }
        
        #region Node Implementation details

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.CommonTrimLeadingTrailingBoth; } }

        /// <summary>
        /// Slot 0 is the keyword. For slot 1 the Option fills the slot itself, so an empty literal
        /// value is handled by Option.Fill and not here. Any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(this.Keyword);
                case 1: return LiteralValue.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        #endregion

        /// <summary>
        /// Class <c>TdsCommonTrimLeadingTrailingBoth</c> node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonTrimLeadingTrailingBoth, Builder> {
            protected override TdsCommonTrimLeadingTrailingBoth CreateErrorNode(ref LocationInfo location) => new TdsCommonTrimLeadingTrailingBoth(ref location);
            protected override TdsCommonTrimLeadingTrailingBoth CreateErrorNode(Sequence<PlainAtom> text) => new TdsCommonTrimLeadingTrailingBoth(text);
            public override Builder CreateBuilder(TdsCommonTrimLeadingTrailingBoth node) => new Builder(node);
        }

        // ReSharper disable once MemberHidesStaticFromOuterClass
        private static NodeFactory factory;
        public new static Factory<TdsCommonTrimLeadingTrailingBoth, Builder> Factory => factory ?? (factory = new  NodeFactory());
        
        /// <summary>Unique identifier of the <c>TdsCommonTrimLeadingTrailingBoth</c> class.</summary>
        private const long uniqueKey = 639276723738866914L;

        /// <summary>
        /// Class <c>TdsCommonTrimLeadingTrailingBoth</c> serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonTrimLeadingTrailingBoth> {
            public override long Key => uniqueKey;
            /// <summary>
            /// Order matters: CreateObject reads the keyword first and then lets
            /// Option&lt;TdsLiteralExpr&gt;.Read consume what Serialize wrote.
            /// </summary>
            protected override void WriteChildren(TdsCommonTrimLeadingTrailingBoth node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
                node.LiteralValue.Serialize(ctx);
            }
             protected override TdsCommonTrimLeadingTrailingBoth CreateObject(SerializerContext ctx) => new TdsCommonTrimLeadingTrailingBoth((TdsLeadingTrailingBothKeyword)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
        }
        
        /// <summary>
        /// Gets a copy of the current instance of <c>TdsCommonTrimLeadingTrailingBoth</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsCommonTrimLeadingTrailingBoth Copy(
                TdsLeadingTrailingBothKeyword keyword = null,
                Option<TdsLiteralExpr>? literalValue = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null keyword keeps this node's keyword. The literal value is replaced only when
            // the literalValue argument has a value; otherwise the current LiteralValue is reused.
            var newInstance = TdsEmit.Instance.CreateCommonTrimLeadingTrailingBoth(
                keyword ?? this.Keyword,
                literalValue.HasValue ? literalValue.Value : LiteralValue);
            TrackCopy(newInstance, trackerTokenSource);
            return newInstance;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Passes both children through the replacer context, and the Option is handed to
            // ctx.Apply as a whole.
            return TdsEmit.Instance.CreateCommonTrimLeadingTrailingBoth(
                ctx.Apply(Keyword),
                ctx.Apply(LiteralValue));
        }

        /// <summary>
        /// Class <c>TdsCommonTrimLeadingTrailingBoth</c> builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonTrimLeadingTrailingBoth> {
            #region Member variables
            /// <summary>
            /// A plain field, not a Member, so it cannot carry a nested builder.
            /// </summary>
            private TdsLeadingTrailingBothKeyword keyword;
            private Member<TdsLiteralExpr> literalValue;
            #endregion

            #region Constructors
            /// <summary>
            /// Copies the keyword, and copies the literal only when the origin has one, so an empty
            /// origin value leaves the member unset.
            /// </summary>
            public Builder(TdsCommonTrimLeadingTrailingBoth origin = null) : base(origin) {
                if (origin != null) {
                    keyword = origin.Keyword;
                    if(origin.LiteralValue.HasValue) literalValue.Value = origin.LiteralValue.Value;
                }
            }
            #endregion

            #region Properties
            public override int TypeId => TdsConstants.CommonTrimLeadingTrailingBoth;

            public TdsLeadingTrailingBothKeyword Keyword {
                get { return keyword; }
                set {
                    // Null is refused only when there is no origin. With an origin, a null keyword
                    // reaches Origin.Copy, which then keeps the origin's keyword.
                    if(Origin == null && value == null) throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    // Assigning a plain field records nothing by itself, so the change is flagged
                    // here explicitly.
                    SetModified();
                }
            }
            public TdsLiteralExpr LiteralValue {
                get { return literalValue.Value; }
                set {
                    // No null check here, because the literal value is optional.
                    literalValue.SetValue(value, this);
                }
            }
            #endregion

            #region Builders and slots access
            public TBuilder GetLiteralValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    GetBuilder(factory, ref literalValue);

            public void SetLiteralValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr => literalValue.SetBuilder(builder, this);

            public MemberProxy<TdsLiteralExpr> GetLiteralValueSlot() =>
                    CreateMemberProxy(this, b => ref b.literalValue);

            #endregion

            /// <summary>
            /// When a nested builder exists, its result is used in preference to the stored value.
            /// With an origin, that result is wrapped by Option.New and passed to Copy as the
            /// literalValue argument. Without an origin,
            /// TdsEmit.Instance.CommonTrimLeadingTrailingBoth receives the keyword and the literal
            /// directly.
            /// </summary>
            protected override TdsCommonTrimLeadingTrailingBoth BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                            keyword,
                            Option.New(literalValue.Builder?.Build() ?? literalValue.Value),
                            CopyTrackerToken);
                }
                else {
                    try {
                        return TdsEmit.Instance.CommonTrimLeadingTrailingBoth(
                                keyword,
                                literalValue.Builder?.Build() ?? literalValue.Value );
                    } catch(System.ArgumentNullException ex) {
                        // Any ArgumentNullException raised while creating the node is rethrown as
                        // the builder's missing-member error. The keyword field starts null if it
                        // was never set.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
