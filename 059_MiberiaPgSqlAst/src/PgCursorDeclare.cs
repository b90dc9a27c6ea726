// Added: the first commit uses this node class (PgEmit, the delegate provider, the parser and the
// matchers take it) but does not hold it; written from its callers, in the form of the other
// node classes of this part.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// PL/pgSQL cursor declaration: name [[NO] SCROLL] CURSOR [(arguments)] FOR | IS query.
    /// </summary>
    public class PgCursorDeclare : SqlCursorDeclare, IPgAst
    {
        /// <summary>
        /// PostgreSQL argument list for the cursor. The base SqlCursorDeclare has no parameter for
        /// it, so it is stored here and exposed as slot 3, between CursorProperties and For.
        /// </summary>
        public readonly Option<SqlParameterList> Arguments;
        public readonly Option<SqlKeyword> Is;

        /// <summary>
        /// Hides the base NodeName with the same string, so lookups through either type give
        /// "CursorDeclare".
        /// </summary>
        public new const string NodeName = "CursorDeclare";

        /// <summary>
        /// Copied from PgLanguageServices in the static constructor, so reading that field makes
        /// PgLanguageServices initialise before any PgCursorDeclare is built. Each instance
        /// constructor reads InitToken for the same reason.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key. Serialized data for this node type is tied to this value
        /// rather than to the class name.
        /// </summary>
        private const long uniqueKey = 639276723759385970L;
        /// <summary>
        /// Created lazily by the Factory property on first read, and reused after that.
        /// </summary>
        private static NodeFactory factory;

        static PgCursorDeclare()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Validating entry point. MemberValidation either returns true or throws, so the
        /// conditional always passes declare on. Its only job is to run the null check inside the
        /// constructor initializer, before any base constructor runs. The trailing 0 selects the
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlKeyword> @is, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause)
            : this(MemberValidation(cursorName) ? declare : default, cursorName, cursorProperties, arguments, @for, @is, setQueryOrName, updatabilityClause, 0)
        {
        }

        /// <summary>
        /// The fieldName chain gives the name of the first null required member. A null cursorName
        /// gives "CursorName", which becomes the ArgumentNullException's parameter name. The other
        /// members are Options and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName cursorName)
        {
            string fieldName =
                cursorName == null ? "CursorName" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgCursorDeclare must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Overload without checks. The __filler argument only gives it a signature distinct from
        /// the internal constructor. Serializer.CreateObject and the validating overload both end
        /// here. Arguments and Is are assigned after base construction because the base does not
        /// take them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlKeyword> @is, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, int __filler)
            : base(declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause, 0)
        {
            _ = InitToken;
            Arguments = arguments;
            Is = @is;
        }

        /// <summary>
        /// Same as the first internal constructor, but it carries source location. The null check
        /// still runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlKeyword> @is, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cursorName) ? declare : default, cursorName, cursorProperties, arguments, @for, @is, setQueryOrName, updatabilityClause)
        {
        }

        /// <summary>
        /// Location-carrying overload without checks, reached from the validating overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCursorDeclare(ref LocationInfo locationInfo, Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> @for, Option<SqlKeyword> @is, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause)
            : base(ref locationInfo, declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause)
        {
            _ = InitToken;
            Arguments = arguments;
            Is = @is;
        }

        /// <summary>
        /// Error-node constructor. Arguments and Is are not assigned, so they keep their default
        /// Option values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCursorDeclare(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for nodes built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCursorDeclare(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes isError as true. NodeFactory.CreateErrorNode uses it when only a location
        /// is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCursorDeclare(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgCursorDeclare(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same id as Builder.TypeId, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CursorDeclare;

        /// <summary>
        /// Slot order follows the written syntax: DECLARE, name, properties, arguments, FOR, IS,
        /// query, updatability. It must match SlotCount, the Serializer write and read order, and
        /// the constructor parameter order. An index above 7, or a negative one, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Declare.Fill(ref slot);
                // CursorName is a required node rather than an Option, so the slot fills it
                // directly.
                case 1: return slot.Fill(CursorName);
                case 2: return CursorProperties.Fill(ref slot);
                case 3: return Arguments.Fill(ref slot);
                case 4: return For.Fill(ref slot);
                case 5: return Is.Fill(ref slot);
                case 6: return SetQueryOrName.Fill(ref slot);
                case 7: return UpdatabilityClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// Hides the base Factory, so callers on this type get nodes and builders typed as
        /// PgCursorDeclare.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgCursorDeclare, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public new PgCursorDeclare Copy(bool? declare = null, SqlName cursorName = null, Option<SqlCursorProperties>? cursorProperties = null, Option<SqlParameterList>? arguments = null, bool? @for = null, bool? @is = null, Option<SqlCursorSetQueryOrName>? setQueryOrName = null, Option<SqlUpdatabilityClause>? updatabilityClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateCursorDeclare(declare == null ? Declare : declare.Value ? (Declare.HasValue ? Declare : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Declare)) : Option<SqlKeyword>.Empty, cursorName ?? CursorName, cursorProperties ?? CursorProperties, arguments ?? Arguments, @for == null ? For : @for.Value ? (For.HasValue ? For : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For)) : Option<SqlKeyword>.Empty, @is == null ? Is : @is.Value ? (Is.HasValue ? Is : (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is)) : Option<SqlKeyword>.Empty, setQueryOrName ?? SetQueryOrName, updatabilityClause ?? UpdatabilityClause);
            // Registers the new node against trackerTokenSource before it is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies ctx to each of the eight members in slot order and rebuilds the node through
        /// PgEmit from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCursorDeclare(ctx.Apply(Declare), ctx.Apply(CursorName), ctx.Apply(CursorProperties), ctx.Apply(Arguments), ctx.Apply(For), ctx.Apply(Is), ctx.Apply(SetQueryOrName), ctx.Apply(UpdatabilityClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Both error paths give error nodes: the location path passes isError as true, and the
        /// text path uses the text-based base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgCursorDeclare, Builder>
        {
            protected override PgCursorDeclare CreateErrorNode(ref LocationInfo location) => new PgCursorDeclare(ref location);

            protected override PgCursorDeclare CreateErrorNode(Sequence<PlainAtom> text) => new PgCursorDeclare(text);

            public override Builder CreateBuilder(PgCursorDeclare node) => new Builder(node);
        }

        /// <summary>
        /// Exported as ISerializerDelegate, so MEF composition finds this serializer without
        /// explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCursorDeclare>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must stay identical to the read order in CreateObject, because the reads
            /// are positional. CursorName uses ctx.Write because it is not an Option.
            /// </summary>
            protected override void WriteChildren(PgCursorDeclare node, SerializerContext ctx)
            {
                node.Declare.Serialize(ctx);
                ctx.Write(node.CursorName);
                node.CursorProperties.Serialize(ctx);
                node.Arguments.Serialize(ctx);
                node.For.Serialize(ctx);
                node.Is.Serialize(ctx);
                node.SetQueryOrName.Serialize(ctx);
                node.UpdatabilityClause.Serialize(ctx);
            }

            protected override PgCursorDeclare CreateObject(SerializerContext ctx)
            {
                // Reads the eight members in the order WriteChildren wrote them and passes them
                // through the filler-constructor overload.
                return new PgCursorDeclare(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), Option<SqlCursorProperties>.Read(ctx), Option<SqlParameterList>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlCursorSetQueryOrName>.Read(ctx), Option<SqlUpdatabilityClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgCursorDeclare>
        {
            /// <summary>
            /// Node members are Member&lt;T&gt; fields, which hold either a value or a nested
            /// builder.
            /// </summary>
            private Member<SqlName> cursorName;
            /// <summary>
            /// Keywords are kept only as presence flags. The bool? values go unchanged to Copy or
            /// PgEmit.CursorDeclare.
            /// </summary>
            private bool? declare;
            private Member<SqlCursorProperties> cursorProperties;
            private Member<SqlParameterList> arguments;
            private bool? @for;
            private bool? @is;
            private Member<SqlCursorSetQueryOrName> setQueryOrName;
            private Member<SqlUpdatabilityClause> updatabilityClause;

            /// <summary>
            /// With an origin, keyword flags become true or false, never null, and Options are
            /// copied only when present. Building unchanged therefore reaches Copy with true for
            /// each present keyword, so the original tokens are kept.
            /// </summary>
            public Builder(PgCursorDeclare origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    cursorName.Value = origin.CursorName;
                    declare = origin.Declare.HasValue;
                    if (origin.CursorProperties.HasValue) cursorProperties.Value = origin.CursorProperties.Value;
                    if (origin.Arguments.HasValue) arguments.Value = origin.Arguments.Value;
                    @for = origin.For.HasValue;
                    @is = origin.Is.HasValue;
                    if (origin.SetQueryOrName.HasValue) setQueryOrName.Value = origin.SetQueryOrName.Value;
                    if (origin.UpdatabilityClause.HasValue) updatabilityClause.Value = origin.UpdatabilityClause.Value;
                }
            }

            public override int TypeId => PgConstants.CursorDeclare;

            public SqlName CursorName
            {
                get => this.cursorName.Value;
                // CursorName is the one required member, so null is rejected here rather than at
                // build time.
                set => this.cursorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorName value can't be null."), this);
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.cursorName);
            }

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.cursorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.cursorName);
            }

            public bool? Declare
            {
                get => this.declare;
                // Raw bool? fields have no Member tracking, so SetModified is called by hand. The
                // same applies to For and Is.
                set { this.declare = value; SetModified(); }
            }

            public SqlCursorProperties CursorProperties
            {
                get => this.cursorProperties.Value;
                set => this.cursorProperties.SetValue(value, this);
            }

            public TBuilder GetCursorPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.cursorProperties);
            }

            public void SetCursorPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorProperties
            {
                this.cursorProperties.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorProperties> GetCursorPropertiesSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.cursorProperties);
            }

            public SqlParameterList Arguments
            {
                get => this.arguments.Value;
                set => this.arguments.SetValue(value, this);
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParameterList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.arguments);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
            {
                this.arguments.SetBuilder(builder, this);
            }

            public MemberProxy<SqlParameterList> GetArgumentsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.arguments);
            }

            public bool? For
            {
                get => this.@for;
                set { this.@for = value; SetModified(); }
            }

            public bool? Is
            {
                get => this.@is;
                set { this.@is = value; SetModified(); }
            }

            public SqlCursorSetQueryOrName SetQueryOrName
            {
                get => this.setQueryOrName.Value;
                set => this.setQueryOrName.SetValue(value, this);
            }

            public TBuilder GetSetQueryOrNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorSetQueryOrName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.setQueryOrName);
            }

            public void SetSetQueryOrNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorSetQueryOrName
            {
                this.setQueryOrName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorSetQueryOrName> GetSetQueryOrNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.setQueryOrName);
            }

            public SqlUpdatabilityClause UpdatabilityClause
            {
                get => this.updatabilityClause.Value;
                set => this.updatabilityClause.SetValue(value, this);
            }

            public TBuilder GetUpdatabilityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUpdatabilityClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.updatabilityClause);
            }

            public void SetUpdatabilityClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdatabilityClause
            {
                this.updatabilityClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUpdatabilityClause> GetUpdatabilityClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.updatabilityClause);
            }

            /// <summary>
            /// Each node member resolves to its nested builder's Build() result if a builder was
            /// set, otherwise to the stored value. With an origin, the result goes through Copy,
            /// which keeps existing keyword tokens and links the copy through CopyTrackerToken.
            /// </summary>
            protected override PgCursorDeclare BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(declare, cursorName.GetValue(), Option.New<SqlCursorProperties>(((cursorProperties.Builder as IBuilder<SqlCursorProperties>)?.Build() ?? cursorProperties.Value)), Option.New<SqlParameterList>(((arguments.Builder as IBuilder<SqlParameterList>)?.Build() ?? arguments.Value)), @for, @is, Option.New<SqlCursorSetQueryOrName>(((setQueryOrName.Builder as IBuilder<SqlCursorSetQueryOrName>)?.Build() ?? setQueryOrName.Value)), Option.New<SqlUpdatabilityClause>(((updatabilityClause.Builder as IBuilder<SqlUpdatabilityClause>)?.Build() ?? updatabilityClause.Value)), CopyTrackerToken);
                }
                // Without an origin, the node is made fresh through PgEmit.CursorDeclare, which
                // takes cursorName before declare and also receives Comments.
                try
                {
                    return PgEmit.Instance.CursorDeclare(cursorName.GetValue(), declare, ((cursorProperties.Builder as IBuilder<SqlCursorProperties>)?.Build() ?? cursorProperties.Value), ((arguments.Builder as IBuilder<SqlParameterList>)?.Build() ?? arguments.Value), @for, @is, ((setQueryOrName.Builder as IBuilder<SqlCursorSetQueryOrName>)?.Build() ?? setQueryOrName.Value), ((updatabilityClause.Builder as IBuilder<SqlUpdatabilityClause>)?.Build() ?? updatabilityClause.Value), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Turns a null-argument failure from PgEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
