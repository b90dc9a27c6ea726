/*
 * Defines two immutable syntax-tree node types for the Pg SQL dialect, each with null-checking
 * constructors, indexed slot access, copy and replace operations, a serializer and a mutable
 * builder. PgForRangeBody holds an optional reverse keyword, a left expression, a double-dot
 * punctuator, a right expression and an optional by-expression; PgForTypeClause holds two keywords
 * and a name. Copy and Replace create new nodes through PgEmit.Instance. A builder either copies
 * its origin node with the changed members or asks PgEmit to make a fresh node. Child order is the
 * same in GetSlot, the serializer's write and read, and the constructors, and these must stay in
 * step.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Node holding an optional reverse keyword, the bounds LeftExpr and RightExpr with the
    /// DoubleDot punctuator between them, and an optional by-expression; Reverse, LeftExpr,
    /// RightExpr and ByExpr are stored by the base class.
    /// </summary>
    public class PgForRangeBody : SqlForRangeBody
    {
        public const string NodeName = "ForRangeBody";

        /// <summary>
        /// The attribute places this member right after LeftExpr in the compound's member order,
        /// which matches its slot index 2 between LeftExpr and RightExpr.
        /// </summary>
        [Compound.After("LeftExpr")]
        public readonly SqlPunctuator DoubleDot;

        /// <summary>
        /// Copied from PgLanguageServices.InitToken by the static constructor, so reading it makes
        /// the Pg language services' static value be read before any node of this type is built.
        /// </summary>
        static readonly Nil InitToken;

        static PgForRangeBody()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr)
        {
            var nullMember =
                leftExpr == null ? "LeftExpr" :
                doubleDot == null ? "DoubleDot" :
                rightExpr == null ? "RightExpr" :
                null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgForRangeBody must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The conditional runs the null check before chaining; since validation either returns
        /// true or throws, reverse is always passed on unchanged and the default branch is never
        /// taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr) : this(MemberValidation(leftExpr, doubleDot, rightExpr) ? reverse : default, leftExpr, doubleDot, rightExpr, byExpr, 0) { }

        [ExcludeFromCodeCoverage]
        internal PgForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(leftExpr, doubleDot, rightExpr) ? reverse : default, leftExpr, doubleDot, rightExpr, byExpr) { }

        /// <summary>
        /// The unused int parameter separates this unchecked constructor from the internal
        /// validating one with the same node arguments; the serializer calls this one, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgForRangeBody(Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr, int __filler)
            : base(reverse, leftExpr, rightExpr, byExpr, 0)
        {
            // Touches the static field on every construction path; the same statement appears in
            // each instance constructor.
            _ = InitToken;

            this.DoubleDot = doubleDot;
        }

        [ExcludeFromCodeCoverage]
        protected PgForRangeBody(ref LocationInfo locationInfo, Option<SqlKeyword> reverse, SqlExpr leftExpr, SqlPunctuator doubleDot, SqlExpr rightExpr, Option<SqlByExpr> byExpr)
            : base(ref locationInfo, reverse, leftExpr, rightExpr, byExpr)
        {
            _ = InitToken;

            this.DoubleDot = doubleDot;
        }

        [ExcludeFromCodeCoverage]
        protected PgForRangeBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal protected PgForRangeBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node at the given location with no children, the same as the
        /// two-argument constructor with isError set to true; the node factory uses it for
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PgForRangeBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgForRangeBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.ForRangeBody; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Reverse.Fill(ref slot);
                case 1: return slot.Fill(this.LeftExpr);
                case 2: return slot.Fill(this.DoubleDot);
                case 3: return slot.Fill(this.RightExpr);
                case 4: return ByExpr.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created lazily on the first read of Factory and then reused for every later read.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PgForRangeBody, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgForRangeBody, Builder>
        {
            protected override PgForRangeBody CreateErrorNode(ref LocationInfo location)
            {
                return new PgForRangeBody(ref location);
            }

            protected override PgForRangeBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgForRangeBody(text);
            }

            public override Builder CreateBuilder(PgForRangeBody node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgForRangeBody Copy(
            bool? reverse = null,
            SqlExpr leftExpr = null,
            SqlExpr rightExpr = null,
            Option<SqlByExpr>? byExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateForRangeBody(reverse.HasValue ? (reverse.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Reverse : (Option<SqlKeyword>)Option.Empty) : Reverse, leftExpr ?? LeftExpr, this.DoubleDot, rightExpr ?? RightExpr, byExpr ?? ByExpr);

            // Links the copy to this node through the tracker token source, if one is given,
            // before it is returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateForRangeBody(ctx.Apply(this.Reverse), ctx.Apply(this.LeftExpr), ctx.Apply(this.DoubleDot), ctx.Apply(this.RightExpr), ctx.Apply(this.ByExpr));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a serializer can find it by
        /// composition; Key returns the type's uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgForRangeBody>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in the same order, and
            /// C# evaluates the constructor arguments left to right, so the two lists must stay
            /// aligned.
            /// </summary>
            protected override void WriteChildren(PgForRangeBody node, SerializerContext ctx)
            {
                (node.Reverse).Serialize(ctx);
                ctx.Write<SqlExpr>(node.LeftExpr);
                ctx.Write<SqlPunctuator>(node.DoubleDot);
                ctx.Write<SqlExpr>(node.RightExpr);
                (node.ByExpr).Serialize(ctx);
            }

            protected override PgForRangeBody CreateObject(SerializerContext ctx)
            {
                return new PgForRangeBody(Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlByExpr>.Read(ctx), /* filler argument */ 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgForRangeBody>
        {
            public Builder(PgForRangeBody origin = null)
                : base(origin)
            {
                // When built from an origin, reverse is set to true only when the origin has the
                // keyword; otherwise it stays null, which BuildImpl passes to Copy as keep the
                // origin's value. ByExpr is copied only when present, leaving the member empty
                // otherwise.
                if (origin != null)
                {
                    if (origin.Reverse.HasValue)
                    {
                        this.reverse = origin.Reverse.HasValue;
                    }

                    this.leftExpr.Value = origin.LeftExpr;
                    this.rightExpr.Value = origin.RightExpr;

                    if (origin.ByExpr.HasValue)
                    {
                        this.byExpr.Value = origin.ByExpr.Value;
                    }
                }
            }

            public override int TypeId { get { return PgConstants.ForRangeBody; } }

            bool? reverse;

            Builder.Member<SqlExpr> leftExpr;

            Builder.Member<SqlExpr> rightExpr;

            Builder.Member<SqlByExpr> byExpr;

            [ExcludeFromCodeCoverage]
            public bool? Reverse
            {
                get
                {
                    return reverse;
                }
                set
                {
                    reverse = value;
                    SetModified();
                }
            }

            [ExcludeFromCodeCoverage]
            public SqlExpr LeftExpr
            {
                get
                {
                    return leftExpr.Value;
                }
                set
                {
                    // LeftExpr is required, so null is refused here instead of at build time.
                    leftExpr.SetValue(value ?? throw new ArgumentNullException("value", "LeftExpr value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref leftExpr);
            }

            [ExcludeFromCodeCoverage]
            public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                // Attaches an external builder to LeftExpr; BuildImpl takes the member's value
                // through GetValue, which is where the attached builder comes into play.
                leftExpr.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetLeftExprSlot()
            {
                // The static lambda returns a reference to the builder's own field, so the proxy
                // reads and writes leftExpr in place instead of a copy.
                return CreateMemberProxy<Builder, SqlExpr>(this, static _ => ref _.leftExpr);
            }

            [ExcludeFromCodeCoverage]
            public SqlExpr RightExpr
            {
                get
                {
                    return rightExpr.Value;
                }
                set
                {
                    rightExpr.SetValue(value ?? throw new ArgumentNullException("value", "RightExpr value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref rightExpr);
            }

            [ExcludeFromCodeCoverage]
            public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                rightExpr.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetRightExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static _ => ref _.rightExpr);
            }

            [ExcludeFromCodeCoverage]
            public SqlByExpr ByExpr
            {
                get
                {
                    return byExpr.Value;
                }
                // Unlike LeftExpr and RightExpr, null is accepted because the by-expression is
                // optional.
                set
                {
                    byExpr.SetValue(value, this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetByExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlByExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlByExpr, TNode, TBuilder>(factory, ref byExpr);
            }

            [ExcludeFromCodeCoverage]
            public void SetByExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlByExpr
            {
                byExpr.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlByExpr> GetByExprSlot()
            {
                return CreateMemberProxy<Builder, SqlByExpr>(this, static _ => ref _.byExpr);
            }

            [ExcludeFromCodeCoverage]
            protected override PgForRangeBody BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(reverse, leftExpr.GetValue(), rightExpr.GetValue(), Option.New<SqlByExpr>(byExpr.Builder?.Build() ?? byExpr.Value), CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.ForRangeBody(leftExpr.GetValue(), rightExpr.GetValue(), reverse, byExpr.Builder?.Build() ?? byExpr.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Value returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723732058931L;
    }
}

namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Node holding the keywords For and Type followed by a name; only Name can change through Copy
    /// or the builder.
    /// </summary>
    public class PgForTypeClause : PgCompound
    {
        public const string NodeName = "ForTypeClause";

        public readonly SqlKeyword For;

        public readonly SqlKeyword Type;

        public readonly SqlName Name;

        [ExcludeFromCodeCoverage]
        internal PgForTypeClause(SqlKeyword @for, SqlKeyword @type, SqlName name)
            : this(MemberValidation(@for, @type, name) ? @for : null, @type, name, /* filler argument */ 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, SqlKeyword @type, SqlName name)
        {
            var nullMember =
                @for == null ? "For" :
                @type == null ? "Type" :
                name == null ? "Name" :
                null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgForTypeClause must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgForTypeClause(SqlKeyword @for, SqlKeyword @type, SqlName name, int __filler)
            : base(0)
        {
            this.For = @for;
            this.Type = @type;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal PgForTypeClause(SqlKeyword @for, SqlKeyword @type, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, @type, name) ? @for : null, @type, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgForTypeClause(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword @type, SqlName name)
            : base(ref locationInfo, false)
        {
            this.For = @for;
            this.Type = @type;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected PgForTypeClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected PgForTypeClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        internal protected PgForTypeClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgForTypeClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.ForTypeClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.For);
                case 1: return slot.Fill(this.Type);
                case 2: return slot.Fill(this.Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PgForTypeClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgForTypeClause, Builder>
        {
            protected override PgForTypeClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgForTypeClause(ref location);
            }

            protected override PgForTypeClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgForTypeClause(text);
            }

            public override Builder CreateBuilder(PgForTypeClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgForTypeClause Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateForTypeClause(this.For, this.Type, name ?? Name);

            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateForTypeClause(ctx.Apply(this.For), ctx.Apply(this.Type), ctx.Apply(this.Name));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgForTypeClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes For, Type and Name in slot order; CreateObject reads three values back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(PgForTypeClause node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.For);
                ctx.Write<SqlKeyword>(node.Type);
                ctx.Write<SqlName>(node.Name);
            }

            protected override PgForTypeClause CreateObject(SerializerContext ctx)
            {
                return new PgForTypeClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), /* filler argument */ 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgForTypeClause>
        {
            public Builder(PgForTypeClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return PgConstants.ForTypeClause; } }

            Builder.Member<SqlName> name;

            [ExcludeFromCodeCoverage]
            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    // Name is required, so null is refused at assignment rather than when
                    // building.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            [ExcludeFromCodeCoverage]
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static _ => ref _.name);
            }

            [ExcludeFromCodeCoverage]
            protected override PgForTypeClause BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return PgEmit.Instance.ForTypeClause(name.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Value returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723732061101L;
    }
}
