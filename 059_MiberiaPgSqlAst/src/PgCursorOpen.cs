/*
 * Defines a PostgreSQL syntax-tree node for a cursor OPEN statement, with readonly members for
 * scrollability and a required query-or-execute part, while the base SqlOpenStatement receives the
 * keyword, cursor name and optional USING clause. The internal constructors check that the three
 * required members are present, then chain to protected constructors that store the fields.
 * GetSlot exposes the five children by fixed index, and the nested Serializer writes and reads
 * them in that same order. Copy, Replace and the nested Builder never change a node in place; they
 * produce new nodes through PgEmit. NodeFactory supplies error nodes and builders.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public class PgCursorOpen : SqlOpenStatement, IPgAst
    {
        public const string NodeName = "CursorOpen";
        [After("CursorName")]
        public readonly Option<SqlCursorScrollability> Scrollability;
        /// <summary>
        /// Required member: MemberValidation rejects null, and the Builder setter throws on null.
        /// </summary>
        public readonly PgForQueryOrExecute ForQueryOrExecute;

        private static readonly Nil InitToken;

        /// <summary>
        /// An explicit static constructor runs before the first instance is created or any static
        /// member is used. Reading PgLanguageServices.InitToken here starts PgLanguageServices' own
        /// static setup no later than this type's.
        /// </summary>
        static PgCursorOpen()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal PgCursorOpen(SqlKeyword open, SqlName cursorName, Option<SqlCursorScrollability> scrollability,
                            PgForQueryOrExecute forQueryOrExecute, Option<SqlUsing> @using) :
            this(MemberValidation(open, cursorName, forQueryOrExecute) ? open : null, cursorName, scrollability, forQueryOrExecute, @using, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword open, SqlName cursorName, PgForQueryOrExecute forQueryOrExecute)
        {
            // Checks run in this order, and only the first null is reported. If both cursorName
            // and forQueryOrExecute are null, the exception names "CursorName". Scrollability and
            // Using need no check because Option is a value type; it is wrapped in System.Nullable
            // in Copy, which requires a struct.
            var member = open == null ? "Open" : 
                cursorName == null ? "CursorName" : 
                forQueryOrExecute == null ? "ForQueryOrExecute" : null;
            if (member != null)
                throw new System.ArgumentNullException(member, "PgCursorOpen must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgCursorOpen(SqlKeyword open, SqlName cursorName, Option<SqlCursorScrollability> scrollability,
                            PgForQueryOrExecute forQueryOrExecute, Option<SqlUsing> @using, int __filler) :
            base(open, cursorName, @using, 0)
        {
            _ = InitToken;
            Scrollability = scrollability;
            ForQueryOrExecute = forQueryOrExecute;
        }

        [ExcludeFromCodeCoverage]
        internal PgCursorOpen(SqlKeyword open, SqlName cursorName, Option<SqlCursorScrollability> scrollability,
                            PgForQueryOrExecute forQueryOrExecute, Option<SqlUsing> @using, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(open, cursorName, forQueryOrExecute) ? open : null, cursorName, scrollability,
                forQueryOrExecute, @using)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCursorOpen(ref LocationInfo locationInfo, SqlKeyword open, SqlName cursorName, 
                            Option<SqlCursorScrollability> scrollability,
                            PgForQueryOrExecute forQueryOrExecute, Option<SqlUsing> @using) : base(ref locationInfo, open, cursorName, @using)
        {
            _ = InitToken;
            Scrollability = scrollability;
            ForQueryOrExecute = forQueryOrExecute;
        }

        [ExcludeFromCodeCoverage]
        protected PgCursorOpen(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal PgCursorOpen(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal PgCursorOpen(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected PgCursorOpen(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CursorOpen;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot indexes 0 to 4 follow the same child order as the Serializer and Replace.
                // Optional members fill the slot through their own Option.Fill, so an empty Option
                // is handled there.
                case 0: return slot.Fill(Open);
                case 1: return slot.Fill(CursorName);
                case 2: return Scrollability.Fill(ref slot);
                case 3: return slot.Fill(ForQueryOrExecute);
                case 4: return Using.Fill(ref slot);
                // Any index outside 0 to 4 throws, which is consistent with SlotCount being 5.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723731809002L;

        static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<PgCursorOpen, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgCursorOpen Copy(SqlName cursorName = null,
            System.Nullable<Option<SqlCursorScrollability>> scrollability = null,
            PgForQueryOrExecute forQueryOrExecute = null,
            System.Nullable<Option<SqlUsing>> @using = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PgEmit.Instance.CreateCursorOpen(Open, cursorName ?? CursorName,
                scrollability != null ? scrollability.Value : Scrollability,
                forQueryOrExecute ?? ForQueryOrExecute,
                @using != null ? @using.Value : Using);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over all five children in slot order and builds a fresh node from
            // the results.
            return PgEmit.Instance.CreateCursorOpen(ctx.Apply(Open), ctx.Apply(CursorName), ctx.Apply(Scrollability), ctx.Apply(ForQueryOrExecute),
                                           ctx.Apply(Using));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCursorOpen, Builder>
        {
            /// <summary>
            /// Called for a failed parse: one overload takes a location, the other the raw atoms
            /// that were read.
            /// </summary>
            protected override PgCursorOpen CreateErrorNode(ref LocationInfo location)
            {
                return new PgCursorOpen(ref location);
            }

            protected override PgCursorOpen CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCursorOpen(text);
            }
            public override Builder CreateBuilder(PgCursorOpen node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCursorOpen>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgCursorOpen node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject (Open, CursorName,
                // Scrollability, ForQueryOrExecute, Using). Reordering only one side would cast
                // the wrong child on read.
                ctx.Write(node.Open);
                ctx.Write(node.CursorName);
                node.Scrollability.Serialize(ctx);
                ctx.Write(node.ForQueryOrExecute);
                node.Using.Serialize(ctx);
            }
            protected override PgCursorOpen CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated protected constructor.
                return new PgCursorOpen((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(),
                    Option<SqlCursorScrollability>.Read(ctx), (PgForQueryOrExecute)ctx.Read(),
                    Option<SqlUsing>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCursorOpen>
        {
            /// <summary>
            /// Each Member holds either a plain value or a child builder; BuildImpl prefers a child
            /// builder's result when one is set. Open is not a builder member.
            /// </summary>
            Member<SqlName> cursorName;
            Member<SqlCursorScrollability> scrollability;
            Member<PgForQueryOrExecute> forQueryOrExecute;
            Member<SqlUsing> @using;

            public Builder(PgCursorOpen origin = null) : base(origin)
            {
                // Without an origin, every member starts unset, and BuildImpl then creates a new
                // node through PgEmit.CursorOpen instead of copying.
                if(origin != null)
                {
                    this.cursorName.Value = origin.CursorName;
                    if (origin.Scrollability.HasValue)
                        this.scrollability.Value = origin.Scrollability.Value;
                    this.forQueryOrExecute.Value = origin.ForQueryOrExecute;
                    if (origin.Using.HasValue)
                        this.@using.Value = origin.Using.Value;
                }
            }

            public override int TypeId => PgConstants.CursorOpen;

            public SqlName CursorName
            {
                get => this.cursorName.Value;
                // Required members reject null at assignment. The Scrollability and Using setters
                // below accept null.
                set => this.cursorName.SetValue((value ?? throw new System.ArgumentNullException(nameof(value), "CursorName value can't be null.")), this);
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref cursorName);
            }

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.cursorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The proxy reaches the member field by ref, so writes through it change this
                // builder's own member.
                return CreateMemberProxy(this, (PgCursorOpen.Builder builder) => ref builder.cursorName);
            }

            public SqlCursorScrollability Scrollability
            {
                get => this.scrollability.Value;
                set => this.scrollability.SetValue(value, this);
            }

            public TBuilder GetScrollabilityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorScrollability where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref scrollability);
            }

            public void SetScrollabilityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorScrollability
            {
                this.scrollability.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorScrollability> GetScrollabilitySlot()
            {
                return CreateMemberProxy(this, (PgCursorOpen.Builder builder) => ref builder.scrollability);
            }

            public PgForQueryOrExecute ForQueryOrExecute
            {
                get => this.forQueryOrExecute.Value;
                set => this.forQueryOrExecute.SetValue((value ??
                    throw new System.ArgumentNullException(nameof(value), "ForQueryOrExecute value can't be null.")), this);
            }

            public TBuilder GetForQueryOrExecuteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgForQueryOrExecute where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref forQueryOrExecute);
            }

            public void SetForQueryOrExecuteBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgForQueryOrExecute
            {
                this.forQueryOrExecute.SetBuilder(builder, this);
            }

            public MemberProxy<PgForQueryOrExecute> GetForQueryOrExecuteSlot()
            {
                return CreateMemberProxy(this, (PgCursorOpen.Builder builder) => ref builder.forQueryOrExecute);
            }

            public SqlUsing Using
            {
                get => this.@using.Value;
                set => this.@using.SetValue(value, this);
            }

            public TBuilder GetUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref @using);
            }

            /// <summary>
            /// Shortcut for the generic overload using SqlUsing.Factory.
            /// </summary>
            public SqlUsing.Builder GetUsingBuilder()
            {
                return GetUsingBuilder(SqlUsing.Factory);
            }

            public void SetUsingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                this.@using.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUsing> GetUsingSlot()
            {
                return CreateMemberProxy(this, (PgCursorOpen.Builder builder) => ref builder.@using);
            }

            protected override PgCursorOpen BuildImpl()
            {
                // With an origin, the result is a Copy, which keeps the origin's Open keyword.
                // This path lies outside the try, so an exception here is not converted.
                if (Origin != null)
                    return Origin.Copy(cursorName.GetValue(), scrollability: Option.New(scrollability.Builder?.Build() ?? scrollability.Value),
                                        forQueryOrExecute.GetValue(),
                                        @using: Option.New(@using.Builder?.Build() ?? @using.Value), CopyTrackerToken);
                try
                {
                    // With no origin, the node is built from scratch and carries the builder's
                    // Comments. An ArgumentNullException raised here is rethrown through
                    // GetMissingMemberException.
                    return PgEmit.Instance.CursorOpen(this.cursorName.GetValue(), this.forQueryOrExecute.GetValue(), scrollability.Builder?.Build() ?? this.scrollability.Value,
                                                @using: @using.Builder?.Build() ?? this.@using.Value, Comments);
                }
                catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
