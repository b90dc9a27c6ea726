/*
 * Represents a DB2 DEFAULT clause node that adds an optional leading WITH keyword to the inherited
 * Default keyword and optional DefaultOption. Instances are immutable and come from Db2Emit, the
 * serializer or the error-node factory. Changes go either through Copy, which rebuilds via Db2Emit
 * with selected members swapped, or through the nested Builder. The Builder records edits, then
 * calls Copy when it started from an existing node and Db2Emit.DefaultOption otherwise. GetSlot,
 * Replace and the serializer all use the same member order: With, Default, DefaultOption.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2DefaultOption : SqlDefaultClause, IDb2Ast
    {
        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders seeded from
        /// an existing node; it is declared new to hide the same-named nested type inherited from
        /// the base clause.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        new private class NodeFactory : Factory<Db2DefaultOption, Db2DefaultOption.Builder>
        {
            protected override Db2DefaultOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DefaultOption(ref location);
            }

            protected override Db2DefaultOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DefaultOption(text);
            }

            public override Db2DefaultOption.Builder CreateBuilder(Db2DefaultOption node)
            {
                return new Db2DefaultOption.Builder(node);
            }
        }

        #region NodeMembers

        /// <summary>
        /// Optional WITH keyword placed before DEFAULT; an empty option means the clause carries no
        /// WITH.
        /// </summary>
        [FirstAttribute()]
        public readonly Option<SqlKeyword> With;
        #endregion NodeMembers

        /// <summary>
        /// Token copied from Db2LanguageServices by the static constructor and read again by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;

        #region Constructors

        /// <summary>
        /// Reading Db2LanguageServices.InitToken here makes the runtime run Db2LanguageServices'
        /// static initialisation before the first Db2DefaultOption is built, because a static
        /// constructor always runs before any instance constructor.
        /// </summary>
        static Db2DefaultOption()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name Default when the keyword is null, and
        /// otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword @default)
        {
            String parameterName = null;

            if (@default == null)
            {
                parameterName = "Default";
            }

            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, "Db2DefaultOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Forwards to the int overload, which passes members to the base without any source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DefaultOption(Option<SqlKeyword> with, SqlKeyword @default, Option<SqlDefaultOption> defaultOption) : this(with, @default, defaultOption, 0) { }

        [ExcludeFromCodeCoverage]
        internal Db2DefaultOption(Option<SqlKeyword> with, SqlKeyword @default, Option<SqlDefaultOption> defaultOption, ref LocationInfo locationInfo) : this(ref locationInfo, with, @default, defaultOption) { }

        /// <summary>
        /// The int argument only gives this overload a distinct signature; the serializer's
        /// CreateObject also creates nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected Db2DefaultOption(Option<SqlKeyword> with, SqlKeyword @default, Option<SqlDefaultOption> defaultOption, int __filler)
            : base(@default, defaultOption, 0)
        {
            InitToken.GetHashCode();
            this.With = with;
        }

        /// <summary>
        /// Location-carrying variant: the base receives the source location together with Default
        /// and DefaultOption, while With is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected Db2DefaultOption(ref LocationInfo locationInfo, Option<SqlKeyword> with, SqlKeyword @default, Option<SqlDefaultOption> defaultOption)
            :
            base(ref locationInfo, @default, defaultOption)
        {
            InitToken.GetHashCode();
            this.With = with;
        }

        /// <summary>
        /// Creates a node from a location and an explicit error flag with no members, so With keeps
        /// its default value.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected Db2DefaultOption(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            InitToken.GetHashCode();
        }

        /// <summary>
        /// Wraps a sequence of raw atoms; NodeFactory uses it for error nodes built from text.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal Db2DefaultOption(Sequence<PlainAtom> text) : base(text)
        {
            InitToken.GetHashCode();
        }

        /// <summary>
        /// Error node for a location alone, with the error flag forced to true; NodeFactory uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal Db2DefaultOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            InitToken.GetHashCode();
        }
        [ExcludeFromCodeCoverage()]
        protected Db2DefaultOption(PlainAtom node) : base(node)
        {
            InitToken.GetHashCode();

        }
        #endregion Constructors

        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return Db2Constants.DefaultOption; }
        }

        /// <summary>
        /// Exposes children by position: 0 is With, 1 is Default, 2 is DefaultOption; any other
        /// index throws, matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.With.Fill(ref slot);

                case 1: return slot.Fill((Atom)this.Default);

                case 2: { var _tmp_0 = this.DefaultOption; return _tmp_0.Fill(ref slot); }

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of indices GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get { return 3; }
        }


        public const string NodeName = "DefaultOption";
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723740094186L;

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<Db2DefaultOption, Db2DefaultOption.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each argument left null keeps the current member; with set to true inserts the WITH
        /// keyword and false removes it, e.g. Copy(with: false) yields the same clause without
        /// WITH. Default cannot be changed here, and the new node is registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new Db2DefaultOption Copy(Nullable<bool> with = null, Nullable<Option<SqlDefaultOption>> defaultOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateDefaultOption(with != null ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : (Option<SqlKeyword>)Option.Empty) : this.With, this.Default, defaultOption != null ? defaultOption.Value : this.DefaultOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the context's replacement of each of the three members, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateDefaultOption(ctx.Apply<SqlKeyword>(this.With), ctx.Apply<SqlKeyword>(this.Default), ctx.Apply<SqlDefaultOption>(this.DefaultOption));
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DefaultOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes With, Default and DefaultOption in exactly the order CreateObject reads them
            /// back; changing one side alone breaks the round trip.
            /// </summary>
            protected override void WriteChildren(Db2DefaultOption node, SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                ctx.Write(node.Default);
                { Option<SqlDefaultOption> _tmp = node.DefaultOption; _tmp.Serialize(ctx); }
            }

            protected override Db2DefaultOption CreateObject(SerializerContext ctx)
            {
                return new Db2DefaultOption(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlDefaultOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2DefaultOption>
        {
            /// <summary>
            /// Null means keep the origin's With; true or false forces WITH on or off when the
            /// builder is built.
            /// </summary>
            private Nullable<bool> with;

            private Zenletia.Common.AST.BaseBuilder.Member<SqlDefaultOption> defaultOption;

            /// <summary>
            /// From an existing node, sets with to true only when the origin has WITH, and copies
            /// the DefaultOption value only when present; Default is never held by the builder.
            /// </summary>
            public Builder(Db2DefaultOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.With.HasValue)
                    {
                        this.with = new Nullable<bool>(origin.With.HasValue);
                    }

                    { Option<SqlDefaultOption> _tmp = origin.DefaultOption; if (_tmp.HasValue) { this.defaultOption.Value = origin.DefaultOption.Value; } }
                }

            }

            public override int TypeId
            {
                get { return Db2Constants.DefaultOption; }
            }

            public Nullable<bool> With
            {
                get { return this.with; }
                set
                {
                    with = value;
                    SetModified();
                }
            }

            public SqlDefaultOption DefaultOption
            {
                get { return this.defaultOption.Value; }
                set
                {
                    defaultOption.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a child builder for DefaultOption created by the given factory and tracked
            /// in the defaultOption member; at build time a child builder's result takes precedence
            /// over a stored value.
            /// </summary>
            public TBuilder GetDefaultOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlDefaultOption
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.defaultOption);
            }

            /// <summary>
            /// Attaches a child builder whose result is used for DefaultOption when this builder is
            /// built.
            /// </summary>
            public void SetDefaultOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDefaultOption
            {
                defaultOption.SetBuilder(builder, this);
            }


            /// <summary>
            /// Gives a proxy that reads and writes the defaultOption member by reference through
            /// the ref-returning lambda.
            /// </summary>
            public MemberProxy<SqlDefaultOption> GetDefaultOptionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Db2DefaultOption.Builder, SqlDefaultOption>(this,
                (x) => ref x.defaultOption);
            }

            /// <summary>
            /// With an origin, edits go through Copy; the child builder's output wins over a plain
            /// value, and the result is always wrapped with Option.New, so DefaultOption is always
            /// passed and replaces the origin's. Without an origin, Db2Emit builds the node with
            /// the comments, and an ArgumentNullException from it is converted into the builder's
            /// missing-member exception.
            /// </summary>
            protected override Db2DefaultOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(with, Option.New<SqlDefaultOption>(this.defaultOption.Builder?.Build() ?? this.defaultOption.Value),
                CopyTrackerToken);
                }
                try
                {

                    return Db2Emit.Instance.DefaultOption(this.with, this.defaultOption.Builder?.Build() ?? this.defaultOption.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
