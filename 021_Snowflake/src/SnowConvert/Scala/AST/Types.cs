/*
 * Defines Scala syntax-tree nodes for patterns: a patterns list followed by a comma, a literal
 * used as a pattern, and a parenthesized group whose inner patterns may be absent, plus their
 * abstract base. Each concrete node keeps its children in readonly fields and exposes them by slot
 * index. Its nested serializer writes and reads those children in the same order as the slots. New
 * nodes come from Copy, Replace or a mutable Builder, and all three go through SclEmit.Instance.
 * Constructors that take members check them for null before chaining to a constructor that only
 * assigns fields, while error and text constructors leave the children null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPatternsComma : SclCompound
    {
        [ExcludeFromCodeCoverage]
        internal SclPatternsComma(SclPatterns patterns, SclPunctuator comma) : this(MemberValidation(patterns, comma) ? patterns : null, comma, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPatterns patterns, SclPunctuator comma) { var __placeholder__ = patterns == null ? "Patterns" : comma == null ? "Comma" : null; if (__placeholder__ != null) { throw new System.ArgumentNullException(__placeholder__, "SclPatternsComma must not contain null members."); } return true; }
        [ExcludeFromCodeCoverage]
        protected SclPatternsComma(SclPatterns patterns, SclPunctuator comma, int __filler) : base(0) { this.Patterns = patterns; this.Comma = comma; }




        [ExcludeFromCodeCoverage]
        internal SclPatternsComma(SclPatterns patterns, SclPunctuator comma, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(patterns, comma) ? patterns : null, comma) { }



        [ExcludeFromCodeCoverage]
        protected SclPatternsComma(ref LocationInfo locationInfo, SclPatterns patterns, SclPunctuator comma) : base(ref locationInfo, false) { this.Patterns = patterns; this.Comma = comma; }


        [ExcludeFromCodeCoverage]
        protected SclPatternsComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclPatternsComma(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclPatternsComma(ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclPatternsComma(PlainAtom node) : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.PatternsComma; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Slot 0 is Patterns and slot 1 is Comma. This order matches SlotCount and the
            // serializer's write order.
            if (index == 0) { return slot.Fill(Patterns); }
            if (index == 1) { return slot.Fill(Comma); }
            // Any index other than 0 or 1, including a negative one, throws.
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        public const string NodeName = "PatternsComma";

        /// <summary>
        /// The factory is created on first access through the Factory property and cached in this
        /// field from then on.
        /// </summary>
        private static Factory146 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclPatternsComma, Builder> Factory { get { return factory ?? (factory = new Factory146()); } }
        [ExcludeFromCodeCoverage]
        private class Factory146 : Factory<SclPatternsComma, Builder>
        {

            protected override SclPatternsComma CreateErrorNode(ref LocationInfo location) { return new SclPatternsComma(ref location); }
            protected override SclPatternsComma CreateErrorNode(Sequence<PlainAtom> text) { return new SclPatternsComma(text); }

            public override Builder CreateBuilder(SclPatternsComma node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclPatternsComma>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The children are written as Patterns, then Comma. CreateObject reads them back in
            /// exactly that order, so reordering either side breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(SclPatternsComma node, SerializerContext ctx)
            {
                ctx.Write(node.Patterns);
                ctx.Write(node.Comma);
            }

            /// <summary>
            /// Uses the filler constructor, which skips MemberValidation, and casts each read value
            /// to the expected child type.
            /// </summary>
            protected override SclPatternsComma CreateObject(SerializerContext ctx) { return new SclPatternsComma((SclPatterns)ctx.Read(), (SclPunctuator)ctx.Read(), 0); }

        }

        private const long uniqueKey = 637655102438954723;


        /// <summary>
        /// A null patterns argument, which is also the default, keeps the current Patterns. Comma
        /// is always reused from this node. TrackCopy then links the new node to this one through
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPatternsComma Copy(SclPatterns patterns = default, ICopyTrackerTokenSource trackerTokenSource = null) { var ret_val = SclEmit.Instance.CreatePatternsComma(patterns ?? Patterns, Comma); TrackCopy(ret_val, trackerTokenSource); return ret_val; }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context first, and a fresh node is then
            // built from the results instead of mutating this immutable node.
            return SclEmit.Instance.CreatePatternsComma(ctx.Apply(this.Patterns), ctx.Apply(this.Comma));
        }

        public readonly SclPatterns Patterns;
        public readonly SclPunctuator Comma;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPatternsComma>
        {
            /// <summary>
            /// Only Patterns is editable here; the builder has no member for Comma. When building
            /// from an origin, the origin's Comma is kept.
            /// </summary>
            private Member<SclPatterns> patterns;

            public Builder(SclPatternsComma origin = default(SclPatternsComma)) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin so that unchanged builds reproduce it.
                    this.patterns.Value = origin.Patterns;
                }
            }

            public override int TypeId { get { return SclConstants.PatternsComma; } }
            
            /// <summary>
            /// Rejects null at assignment time, so a missing Patterns is caught when it is set
            /// rather than only at build time.
            /// </summary>
            public SclPatterns Patterns { get { return this.patterns.Value; } set { this.patterns.SetValue(value ?? throw new System.ArgumentNullException("value", "Patterns value can't be null."), this); } }
            
            /// <summary>
            /// Returns a nested builder for the Patterns member. The factory supplies the concrete
            /// node and builder types, and the member is passed by ref so the nested builder is
            /// attached to this field.
            /// </summary>
            public TBuilder GetPatternsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPatterns where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SclPatterns, TNode, TBuilder>(factory, ref this.patterns); }
            public void SetPatternsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPatterns { this.patterns.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy can read and write the
            /// member without capturing this builder.
            /// </summary>
            public MemberProxy<SclPatterns> GetPatternsSlot() { return CreateMemberProxy(this, static builder => ref builder.patterns); }

            /// <summary>
            /// If there is an origin, the node is copied so that Comma and copy tracking carry
            /// over. Otherwise a new node is emitted together with the builder's Comments. Only the
            /// second path converts ArgumentNullException into the builder's missing-member
            /// exception.
            /// </summary>
            protected override SclPatternsComma BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.patterns.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.PatternsComma(this.patterns.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public abstract class SclSimplePattern : SclCompound
    {

        /// <summary>
        /// The base returns an empty array. SclSimplePatternPatterns overrides this and
        /// SclSimplePatternLiteral does not, so a literal pattern reports no names.
        /// </summary>
        public virtual string[] GetNames()
        {
            return new string[] { };
        }
        [ExcludeFromCodeCoverage]
        protected SclSimplePattern(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SclSimplePattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected SclSimplePattern(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected SclSimplePattern(ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclSimplePattern(PlainAtom node) : base(node) { }
        public const string NodeName = "SimplePattern";
    }

    public class SclSimplePatternLiteral : SclSimplePattern
    {
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternLiteral(SclSingleExprLiteral literal) : this(MemberValidation(literal) ? literal : null, 0) { }

        /// <summary>
        /// Throws with the parameter name "Literal" when literal is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclSingleExprLiteral literal) { var __placeholder__ = literal == null ? "Literal" : null; if (__placeholder__ != null) { throw new System.ArgumentNullException(__placeholder__, "SclSimplePatternLiteral must not contain null members."); } return true; }
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternLiteral(SclSingleExprLiteral literal, int __filler) : base(0) { this.Literal = literal; }



        [ExcludeFromCodeCoverage]
        internal SclSimplePatternLiteral(SclSingleExprLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : null) { }


        [ExcludeFromCodeCoverage]
        protected SclSimplePatternLiteral(ref LocationInfo locationInfo, SclSingleExprLiteral literal) : base(ref locationInfo, false) { this.Literal = literal; }

        [ExcludeFromCodeCoverage]
        protected SclSimplePatternLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternLiteral(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternLiteral(ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternLiteral(PlainAtom node) : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.SimplePatternLiteral; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            // Slot 0 is the only slot, which matches SlotCount 1. Every other index throws.
            if (index == 0) { return slot.Fill(Literal); }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        public const string NodeName = "SimplePatternLiteral";

        /// <summary>
        /// Created on first access through Factory and cached here.
        /// </summary>
        private static Factory147 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclSimplePatternLiteral, Builder> Factory { get { return factory ?? (factory = new Factory147()); } }
        [ExcludeFromCodeCoverage]
        private class Factory147 : Factory<SclSimplePatternLiteral, Builder>
        {

            protected override SclSimplePatternLiteral CreateErrorNode(ref LocationInfo location) { return new SclSimplePatternLiteral(ref location); }
            protected override SclSimplePatternLiteral CreateErrorNode(Sequence<PlainAtom> text) { return new SclSimplePatternLiteral(text); }

            public override Builder CreateBuilder(SclSimplePatternLiteral node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclSimplePatternLiteral>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes only the literal child. CreateObject reads a single value back and casts it
            /// to SclSingleExprLiteral.
            /// </summary>
            protected override void WriteChildren(SclSimplePatternLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.Literal);
            }

            protected override SclSimplePatternLiteral CreateObject(SerializerContext ctx) { return new SclSimplePatternLiteral((SclSingleExprLiteral)ctx.Read(), 0); }

        }

        private const long uniqueKey = 637655102438974649;


        /// <summary>
        /// Unlike the other Copy methods, this one takes a literal value rather than a child node.
        /// It delegates to Literal.Copy with that value and the token source, then wraps the result
        /// in a new node. The same token source is then used to track the outer copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternLiteral Copy(SclLiteralValue value = default, ICopyTrackerTokenSource trackerTokenSource = null) { var ret_val = SclEmit.Instance.CreateSimplePatternLiteral(Literal.Copy(value, trackerTokenSource)); TrackCopy(ret_val, trackerTokenSource); return ret_val; }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from the replaced literal.
            return SclEmit.Instance.CreateSimplePatternLiteral(ctx.Apply(this.Literal));
        }

        public readonly SclSingleExprLiteral Literal;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSimplePatternLiteral>
        {
            /// <summary>
            /// Holds the literal while the builder is being edited.
            /// </summary>
            private Member<SclSingleExprLiteral> literal;

            public Builder(SclSimplePatternLiteral origin = default(SclSimplePatternLiteral)) : base(origin)
            {
                if (origin != null)
                {
                    this.literal.Value = origin.Literal;
                }
            }

            public override int TypeId { get { return SclConstants.SimplePatternLiteral; } }
            
            /// <summary>
            /// The setter throws on null, so Literal can't be cleared through this property.
            /// </summary>
            public SclSingleExprLiteral Literal { get { return this.literal.Value; } set { this.literal.SetValue(value ?? throw new System.ArgumentNullException("value", "Literal value can't be null."), this); } }
            
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclSingleExprLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SclSingleExprLiteral, TNode, TBuilder>(factory, ref this.literal); }
            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSingleExprLiteral { this.literal.SetBuilder(builder, this); }
            public MemberProxy<SclSingleExprLiteral> GetLiteralSlot() { return CreateMemberProxy(this, static builder => ref builder.literal); }

            /// <summary>
            /// There is no Origin branch here, so even a builder seeded from an existing node emits
            /// a brand-new node rather than a tracked copy. Only the emit call sits inside the try,
            /// so only its ArgumentNullException is converted.
            /// </summary>
            protected override SclSimplePatternLiteral BuildImpl()
            {
                try
                {
                    return SclEmit.Instance.SimplePatternLiteral(this.literal.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public class SclSimplePatternPatterns : SclSimplePattern
    {
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternPatterns(SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar) : this(MemberValidation(lpar, rpar) ? lpar : null, patterns, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator lpar, SclPunctuator rpar) { var __placeholder__ = lpar == null ? "Lpar" : rpar == null ? "Rpar" : null; if (__placeholder__ != null) { throw new System.ArgumentNullException(__placeholder__, "SclSimplePatternPatterns must not contain null members."); } return true; }
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternPatterns(SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar, int __filler) : base(0) { this.Lpar = lpar; this.Patterns = patterns; this.Rpar = rpar; }




        [ExcludeFromCodeCoverage]
        internal SclSimplePatternPatterns(SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, patterns, rpar) { }



        [ExcludeFromCodeCoverage]
        protected SclSimplePatternPatterns(ref LocationInfo locationInfo, SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar) : base(ref locationInfo, false) { this.Lpar = lpar; this.Patterns = patterns; this.Rpar = rpar; }


        [ExcludeFromCodeCoverage]
        protected SclSimplePatternPatterns(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternPatterns(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternPatterns(ref LocationInfo locationInfo) : base( ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternPatterns(PlainAtom node) : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.SimplePatternPatterns; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch (index)
            {
            case 0: return slot.Fill(Lpar);
            // The Option fills the slot itself, so slot 1 is still counted when no patterns are
            // present, and SlotCount stays 3.
            case 1: return Patterns.Fill(ref slot);
            case 2: return slot.Fill(Rpar);
            // Any index outside 0 to 2 throws.
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        public override string[] GetNames()
        {
            // An empty group such as "()" yields no names. Otherwise the inner patterns supply
            // them.
            return !Patterns.HasValue ? new string[] { }: Patterns.Value.GetNames();
        }
        public const string NodeName = "SimplePatternPatterns";

        /// <summary>
        /// Created on first access through Factory and cached here.
        /// </summary>
        private static Factory148 factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SclSimplePatternPatterns, Builder> Factory { get { return factory ?? (factory = new Factory148()); } }
        [ExcludeFromCodeCoverage]
        private class Factory148 : Factory<SclSimplePatternPatterns, Builder>
        {

            protected override SclSimplePatternPatterns CreateErrorNode(ref LocationInfo location) { return new SclSimplePatternPatterns(ref location); }
            protected override SclSimplePatternPatterns CreateErrorNode(Sequence<PlainAtom> text) { return new SclSimplePatternPatterns(text); }

            public override Builder CreateBuilder(SclSimplePatternPatterns node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclSimplePatternPatterns>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SclSimplePatternPatterns node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                // The Option writes itself between the two parentheses. CreateObject reads lpar,
                // then Option<SclPatterns>.Read, then rpar, which mirrors this order.
                node.Patterns.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SclSimplePatternPatterns CreateObject(SerializerContext ctx) { return new SclSimplePatternPatterns((SclPunctuator)ctx.Read(), Option<SclPatterns>.Read(ctx), (SclPunctuator)ctx.Read(), 0); }

        }

        private const long uniqueKey = 637655102438984616;


        /// <summary>
        /// The parameter is a nullable Option, so null (the default) keeps the current Patterns. A
        /// supplied Option replaces it, even one with no value, which removes the inner patterns.
        /// Lpar and Rpar are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternPatterns Copy(Option<SclPatterns>? patterns = default, ICopyTrackerTokenSource trackerTokenSource = null) { var ret_val = SclEmit.Instance.CreateSimplePatternPatterns(Lpar, patterns.HasValue ? patterns.Value : Patterns, Rpar); TrackCopy(ret_val, trackerTokenSource); return ret_val; }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all three children, including the Option, and rebuilds the
            // node from the results.
            return SclEmit.Instance.CreateSimplePatternPatterns(ctx.Apply(this.Lpar), ctx.Apply(this.Patterns), ctx.Apply(this.Rpar));
        }

        public readonly SclPunctuator Lpar;
        public readonly Option<SclPatterns> Patterns;
        public readonly SclPunctuator Rpar;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSimplePatternPatterns>
        {
            /// <summary>
            /// An unset member stands for an absent Patterns.
            /// </summary>
            private Member<SclPatterns> patterns;

            public Builder(SclSimplePatternPatterns origin = default(SclSimplePatternPatterns)) : base(origin)
            {
                if (origin != null)
                {
                    // The member is set only when the origin has patterns, so an empty group stays
                    // unset.
                    if (origin.Patterns.HasValue) { this.patterns.Value = origin.Patterns.Value; }
                }
            }

            public override int TypeId { get { return SclConstants.SimplePatternPatterns; } }
            
            /// <summary>
            /// Unlike the other builders, this setter accepts null, because Patterns is optional on
            /// this node.
            /// </summary>
            public SclPatterns Patterns { get { return this.patterns.Value; } set { this.patterns.SetValue(value, this); } }
            
            public TBuilder GetPatternsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPatterns where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<SclPatterns, TNode, TBuilder>(factory, ref this.patterns); }
            public void SetPatternsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPatterns { this.patterns.SetBuilder(builder, this); }
            public MemberProxy<SclPatterns> GetPatternsSlot() { return CreateMemberProxy(this, static builder => ref builder.patterns); }

            /// <summary>
            /// A nested builder attached through GetPatternsBuilder or SetPatternsBuilder is built
            /// first and takes precedence over a plain value. With an origin, the result is a
            /// tracked copy that keeps the origin's parentheses. Without one, a fresh node is
            /// emitted along with Comments.
            /// </summary>
            protected override SclSimplePatternPatterns BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.patterns.Builder?.Build() ?? this.patterns.Value, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.SimplePatternPatterns(this.patterns.Builder?.Build() ?? this.patterns.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
