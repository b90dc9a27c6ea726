/*
 * Represents one Python class pattern from a match statement as a syntax node that is not changed
 * after construction. It holds a required attribute reference and two required parentheses. It
 * also holds optional positional patterns, optional keyword patterns and an optional comma after
 * each. The internal constructors check the three required members, then pass everything to
 * protected constructors that only store fields. Other constructors build placeholder error nodes.
 * Tree walkers read children through GetSlot in a fixed order of seven slots, and the Serializer
 * writes and reads them in that same order. Copy, Replace and the nested Builder never change this
 * node; each one produces a new node through PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyClassPattern : PyClosedPattern
    {
        public readonly PyAttr Attr;
        public readonly PyPunctuator Lpar;
        /// <summary>
        /// Each Option field is empty when its part is absent from the source, but GetSlot and the
        /// serializer still visit it at its fixed position.
        /// </summary>
        public readonly Option<PyPositionalPatterns> PositionalPatterns;
        public readonly Option<PyComma> Comma;
        public readonly Option<PyKeywordPatterns> KeywordPatterns;
        public readonly Option<PyComma> Comma2;
        public readonly PyPunctuator Rpar;

        public const string NodeName = "ClassPattern";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static PyClassPattern.Factory390 factory;
        /// <summary>
        /// Serializer.Key reports this constant to identify the serialized records of this node
        /// type.
        /// </summary>
        private const long uniqueKey = 638309936253256720L;

        public override string GetName()
        {
            // The pattern's name is the name of its class reference, so two patterns on the same
            // class report the same name whatever their arguments are.
            return this.Attr.GetName();
        }
        /// <summary>
        ///Initializes a new instance of the <see cref="PyClassPattern"/> class.
        ///</summary>
        ///<remarks>
        ///This constructor does not preserve the parent information of the provided children.
        ///</remarks>
        [ExcludeFromCodeCoverage]
        internal PyClassPattern(PyAttr attr, PyPunctuator lpar, Option<PyPositionalPatterns> positionalPatterns, Option<PyComma> comma, Option<PyKeywordPatterns> keywordPatterns, Option<PyComma> comma2, PyPunctuator rpar)
            : this(MemberValidation(attr, lpar, rpar) ? attr : null, lpar, positionalPatterns, comma, keywordPatterns, comma2, rpar, 0)
        {}
        /// <summary>
        /// Checks the required members in the order Attr, Lpar, Rpar and throws
        /// ArgumentNullException naming only the first null one. For example, with attr set but
        /// both parentheses null, the exception names Lpar. It returns true only so it can sit
        /// inside a constructor chain's argument list, which makes the check run before any field
        /// is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyAttr attr, PyPunctuator lpar, PyPunctuator rpar)
        {
            var memberName =
                attr == null ? "Attr" :
                lpar == null? "Lpar":
                rpar == null? "Rpar": default;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, $"{nameof(PyClassPattern)} must not contain null members.");
            }
            return true;
        }
        /// <summary>
        ///Initializes a new instance of the <see cref="PyClassPattern"/> class.
        ///</summary>
        [ExcludeFromCodeCoverage]
        protected PyClassPattern(PyAttr attr, PyPunctuator lpar, Option<PyPositionalPatterns> positionalPatterns, Option<PyComma> comma, Option<PyKeywordPatterns> keywordPatterns, Option<PyComma> comma2, PyPunctuator rpar, int __filler)
            : base(0)
        {
            // This constructor does no null checks, so direct callers such as
            // Serializer.CreateObject get no ArgumentNullException for a missing member.
            this.Attr = attr;
            this.Lpar = lpar;
            this.PositionalPatterns = positionalPatterns;
            this.Comma = comma;
            this.KeywordPatterns = keywordPatterns;
            this.Comma2 = comma2;
            this.Rpar = rpar;
        }
        /// <summary>
        ///Initializes a new instance of the <see cref="PyClassPattern"/> class.
        ///</summary>
        ///<remarks>
        ///This constructor does not preserve the parent information of the provided children.
        ///</remarks>
        [ExcludeFromCodeCoverage]
        internal PyClassPattern(PyAttr attr, PyPunctuator lpar, Option<PyPositionalPatterns> positionalPatterns, Option<PyComma> comma, Option<PyKeywordPatterns> keywordPatterns, Option<PyComma> comma2, PyPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(attr, lpar, rpar) ? attr : null, lpar, positionalPatterns, comma, keywordPatterns, comma2, rpar)
        {}

        /// <summary>
        ///Initializes a new instance of the <see cref="PyClassPattern"/> class.
        ///</summary>
        [ExcludeFromCodeCoverage]
        protected PyClassPattern(ref Zenletia.Common.AST.LocationInfo locationInfo, PyAttr attr, PyPunctuator lpar, Option<PyPositionalPatterns> positionalPatterns, Option<PyComma> comma, Option<PyKeywordPatterns> keywordPatterns, Option<PyComma> comma2, PyPunctuator rpar)
            : base(ref locationInfo, isError: false)
        {
            // Stores the same members as the filler constructor, but also keeps the given source
            // location and marks the node as not an error.
            this.Attr = attr;
            this.Lpar = lpar;
            this.PositionalPatterns = positionalPatterns;
            this.Comma = comma;
            this.KeywordPatterns = keywordPatterns;
            this.Comma2 = comma2;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Error-node constructor that keeps a location and lets the caller choose the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyClassPattern(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds a node from raw text atoms; Factory390 uses it to create error nodes from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyClassPattern(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Taking only a location always flags the node as an error; Factory390 uses it to create
        /// error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyClassPattern(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyClassPattern(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Same constant as Builder.TypeId, which ties the builder to the node type it
            // produces.
            get { return PyConstants.ClassPattern; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order: class reference, open parenthesis, positional patterns,
            // comma, keyword patterns, second comma, close parenthesis. Required members fill the
            // slot directly, while each Option member fills it through its own Fill, which handles
            // the empty case.
            switch (index)
            {
                case 0: return slot.Fill(Attr);
                case 1: return slot.Fill(Lpar);
                case 2: return PositionalPatterns.Fill(ref slot);
                case 3: return Comma.Fill(ref slot);
                case 4: return KeywordPatterns.Fill(ref slot);
                case 5: return Comma2.Fill(ref slot);
                case 6: return slot.Fill(Rpar);
                // Any index outside 0 to 6 throws, which matches a SlotCount of 7.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot, or walkers would skip children or hit the
            // out-of-bounds exception.
            get { return 7; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<PyClassPattern, PyClassPattern.Builder> Factory
        {
            // The null-coalescing assignment creates the factory on first use; later reads return
            // the cached instance.
            get { return PyClassPattern.factory ?? (PyClassPattern.factory = new Factory390()); }
        }
        /// <summary>
        /// Copies this instance and applies changes to new values.
        /// </summary>
        /// <param name="attr">new Attr value? </param>
        /// <param name="positionalPatterns">new PositionalPatterns value? </param>
        /// <param name="comma">new Comma value? </param>
        /// <param name="keywordPatterns">new KeywordPatterns value? </param>
        /// <param name="comma2">new Comma2 value? </param>
        [ExcludeFromCodeCoverage]
        public PyClassPattern Copy(PyAttr attr=null, Nullable<Option<PyPositionalPatterns>> positionalPatterns=null, Nullable<bool> comma=null, Nullable<Option<PyKeywordPatterns>> keywordPatterns=null, Nullable<bool> comma2=null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
        {
            // A null argument keeps the current value, so Attr cannot be cleared through Copy.
            // Comma arguments are flags, not tokens: true makes a new comma, false removes it, and
            // null keeps the existing one. For example, Copy(comma: false) on a pattern that has a
            // Comma yields the same pattern with Comma empty. Lpar and Rpar are always reused from
            // this node.
            PyClassPattern newNode = PyEmit.Instance.CreateClassPattern(attr ?? this.Attr, this.Lpar, positionalPatterns.HasValue ? positionalPatterns.Value : this.PositionalPatterns, comma.HasValue ? comma.Value ? PyEmit.Instance.Comma(null) : Zenletia.Common.AST.Option.Empty : this.Comma, keywordPatterns.HasValue ? keywordPatterns.Value : this.KeywordPatterns, comma2.HasValue ? comma2.Value ? PyEmit.Instance.Comma(null) : Zenletia.Common.AST.Option.Empty : this.Comma2, this.Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the parentheses, passes through the replacer context before
            // the node is rebuilt, so a replacement anywhere below shows up in the new node.
            return PyEmit.Instance.CreateClassPattern(ctx.Apply(this.Attr), ctx.Apply(this.Lpar), ctx.Apply(this.PositionalPatterns), ctx.Apply(this.Comma), ctx.Apply(this.KeywordPatterns), ctx.Apply(this.Comma2), ctx.Apply(this.Rpar));
        }
        [ExcludeFromCodeCoverage]
        private class Factory390 : Factory<PyClassPattern, PyClassPattern.Builder>
        {
            protected override PyClassPattern CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyClassPattern(ref location);
            }
            protected override PyClassPattern CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyClassPattern(text);
            }
            public override PyClassPattern.Builder CreateBuilder(PyClassPattern node)
            {
                return new PyClassPattern.Builder(node);
            }
        }
        /// <summary>
        /// The MEF Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyClassPattern>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(PyClassPattern node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes children in GetSlot order. CreateObject must read them back in exactly
                // this order, because each Read consumes the next value in the stream.
                ctx.Write(node.Attr); ctx.Write(node.Lpar); node.PositionalPatterns.Serialize(ctx); node.Comma.Serialize(ctx); node.KeywordPatterns.Serialize(ctx); node.Comma2.Serialize(ctx); ctx.Write(node.Rpar);
            }
            protected override PyClassPattern CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads in the order WriteChildren wrote and calls the filler constructor, which
                // skips MemberValidation.
                return new PyClassPattern((PyAttr)ctx.Read(), (PyPunctuator)ctx.Read(), Zenletia.Common.AST.Option<PyPositionalPatterns>.Read(ctx), Zenletia.Common.AST.Option<PyComma>.Read(ctx), Zenletia.Common.AST.Option<PyKeywordPatterns>.Read(ctx), Zenletia.Common.AST.Option<PyComma>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Mutable staging area for a PyClassPattern. Members can be set directly or through child
        /// builders, and BuildImpl produces a new node, copying from Origin when one was given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyClassPattern>
        {
            private BaseBuilder.Member<PyAttr> attr;
            private BaseBuilder.Member<PyPositionalPatterns> positionalPatterns;
            /// <summary>
            /// Commas are tracked as presence flags rather than tokens. Null means unspecified,
            /// which keeps the origin's comma when building from an origin.
            /// </summary>
            private Nullable<bool> comma;
            private BaseBuilder.Member<PyKeywordPatterns> keywordPatterns;
            private Nullable<bool> comma2;
            public Builder(PyClassPattern origin = null)
                : base(origin)
            {
                // Only optional members present on the origin are copied, so absent ones stay
                // unset. A comma flag becomes true only when the origin has that comma; otherwise
                // it stays null.
                if (origin != null)
                {
                    this.attr.Value = origin.Attr;
                    if (origin.PositionalPatterns.HasValue)
                    {
                        this.positionalPatterns.Value = origin.PositionalPatterns.Value;
                    }
                    if (origin.Comma.HasValue)
                    {
                        this.comma = origin.Comma.HasValue;
                    }
                    if (origin.KeywordPatterns.HasValue)
                    {
                        this.keywordPatterns.Value = origin.KeywordPatterns.Value;
                    }
                    if (origin.Comma2.HasValue)
                    {
                        this.comma2 = origin.Comma2.HasValue;
                    }
                }
            }
            public override int TypeId
            {
                get { return PyConstants.ClassPattern; }
            }
            public PyAttr Attr
            {
                get { return this.attr.Value; }
                // Null is rejected when it is set, while the PositionalPatterns and
                // KeywordPatterns setters accept null.
                set { this.attr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(this.Attr)} value can't be null."), this); }
            }
            /// <summary>
            /// Returns a builder for Attr made by the given factory and kept in the member. At
            /// build time, that builder's result takes precedence over any plain Attr value.
            /// </summary>
            public TBuilder GetAttrBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAttr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.attr);
            }
            public PyAttr.Builder GetAttrBuilder()
            {
                return this.GetAttrBuilder<PyAttr, PyAttr.Builder>(PyAttr.Factory);
            }
            public void SetAttrBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyAttr
            {
                this.attr.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<PyAttr> GetAttrSlot()
            {
                // The lambda returns the attr member by reference, so the proxy works on this
                // builder's stored member, not on a copy.
                return BaseBuilder.CreateMemberProxy<PyClassPattern.Builder, PyAttr>(this, builder => ref builder.attr);
            }
            public PyPositionalPatterns PositionalPatterns
            {
                get { return this.positionalPatterns.Value; }
                set { this.positionalPatterns.SetValue(value, this); }
            }
            public TBuilder GetPositionalPatternsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyPositionalPatterns where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.positionalPatterns);
            }
            public PyPositionalPatterns.Builder GetPositionalPatternsBuilder()
            {
                return this.GetPositionalPatternsBuilder<PyPositionalPatterns, PyPositionalPatterns.Builder>(PyPositionalPatterns.Factory);
            }
            public void SetPositionalPatternsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyPositionalPatterns
            {
                this.positionalPatterns.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<PyPositionalPatterns> GetPositionalPatternsSlot()
            {
                return BaseBuilder.CreateMemberProxy<PyClassPattern.Builder, PyPositionalPatterns>(this, builder => ref builder.positionalPatterns);
            }
            public Nullable<bool> Comma
            {
                get { return this.comma; }
                // Setting either comma flag marks the builder as modified.
                set { this.comma = value; SetModified(); }
            }
            public PyKeywordPatterns KeywordPatterns
            {
                get { return this.keywordPatterns.Value; }
                set { this.keywordPatterns.SetValue(value, this); }
            }
            public TBuilder GetKeywordPatternsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKeywordPatterns where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.keywordPatterns);
            }
            public PyKeywordPatterns.Builder GetKeywordPatternsBuilder()
            {
                return this.GetKeywordPatternsBuilder<PyKeywordPatterns, PyKeywordPatterns.Builder>(PyKeywordPatterns.Factory);
            }
            public void SetKeywordPatternsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : PyKeywordPatterns
            {
                this.keywordPatterns.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<PyKeywordPatterns> GetKeywordPatternsSlot()
            {
                return BaseBuilder.CreateMemberProxy<PyClassPattern.Builder, PyKeywordPatterns>(this, builder => ref builder.keywordPatterns);
            }
            public Nullable<bool> Comma2
            {
                get { return this.comma2; }
                set { this.comma2 = value; SetModified(); }
            }
            protected override PyClassPattern BuildImpl()
            {
                // With an origin, the node is built through Copy. Copy keeps the origin's
                // parentheses, receives the copy tracker token, and keeps the origin's comma
                // whenever a comma flag is null.
                if (Origin != null)
                {
                    return Origin.Copy(((IBuilder<PyAttr>)this.attr.Builder)?.Build() ?? this.attr.Value, (Zenletia.Common.AST.Option<PyPositionalPatterns>)(((IBuilder<PyPositionalPatterns>)this.positionalPatterns.Builder)?.Build() ?? this.positionalPatterns.Value), this.comma, (Zenletia.Common.AST.Option<PyKeywordPatterns>)(((IBuilder<PyKeywordPatterns>)this.keywordPatterns.Builder)?.Build() ?? this.keywordPatterns.Value), this.comma2, this.CopyTrackerToken);
                }
                // Without an origin, there is nothing to fall back on for required members. An
                // ArgumentNullException raised while creating the node, for example when Attr was
                // never set, is converted by GetMissingMemberException. Builder comments are
                // passed only on this path.
                try
                {
                    return PyEmit.Instance.ClassPattern(((IBuilder<PyAttr>)this.attr.Builder)?.Build() ?? this.attr.Value, ((IBuilder<PyPositionalPatterns>)this.positionalPatterns.Builder)?.Build() ?? this.positionalPatterns.Value, this.comma, ((IBuilder<PyKeywordPatterns>)this.keywordPatterns.Builder)?.Build() ?? this.keywordPatterns.Value, this.comma2, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
