/*
 * Defines an immutable syntax-tree node for a type body: a required keyword, a required data type
 * and an optional not-null clause wrapped in Option. Internal constructors null-check the two
 * required children, and protected constructors just assign. Every constructor reads InitToken,
 * which the static constructor copies from TSqlLanguageServices, so that class's initialization
 * runs before any instance exists. Serialization, Replace and GetSlot all use the order From,
 * Type, NotNullClause. The Builder keeps the data type and the clause as Member slots, each of
 * which can hold a node or a child builder; it rebuilds the node through Copy when it has an
 * origin and through TSqlEmit otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlCreateTypeFromBody : SqlCreateTypeBaseBody
    {
        public readonly SqlKeyword From;
        public readonly SqlDataType Type;
        public readonly Option<SqlNotNullClause> NotNullClause;
        public const string NodeName = "CreateTypeFromBody";
        /// <summary>
        /// Has no use of its own beyond being read in each constructor; the static constructor
        /// assigns it.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        internal TSqlCreateTypeFromBody(SqlKeyword from, SqlDataType type, Option<SqlNotNullClause> notNullClause)
            : this((MemberValidation(from, type) ? from : null), type, notNullClause, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlDataType type)
        {
            // Checks From before Type, so when both are null only "From" is reported.
            var argumentMissingCheckResult =
                from == null ? "From" :
                type == null ? "Type" : null;
            if (argumentMissingCheckResult != null)
                throw new System.ArgumentNullException(argumentMissingCheckResult, $"{nameof(TSqlCreateTypeFromBody)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlCreateTypeFromBody(SqlKeyword from, SqlDataType type, Option<SqlNotNullClause> notNullClause, int __filler) : base(0)
        {
            // A discarded read of InitToken.
            var _ = InitToken;
            this.From = from;
            this.Type = type;
            this.NotNullClause = notNullClause;
        }


        [ExcludeFromCodeCoverage]
        internal TSqlCreateTypeFromBody(SqlKeyword from, SqlDataType type, Option<SqlNotNullClause> notNullClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(from, type) ? from : null), type, notNullClause)
        { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlCreateTypeFromBody(ref LocationInfo locationInfo, SqlKeyword from, SqlDataType type, Option<SqlNotNullClause> notNullClause)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.From = from;
            this.Type = type;
            this.NotNullClause = notNullClause;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlCreateTypeFromBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateTypeFromBody(Sequence<PlainAtom> text)
            : base(text)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlCreateTypeFromBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlCreateTypeFromBody(PlainAtom node)
            : base(node)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CreateTypeFromBody;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(From);
                case 1: return slot.Fill(Type);
                // Slot 2 delegates to the Option itself, so filling the slot for an empty clause
                // is left to Option.Fill.
                case 2: return NotNullClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        private static Factory<TSqlCreateTypeFromBody, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCreateTypeFromBody, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlCreateTypeFromBody>
        {
            private const long uniqueKey = 639276723842239513L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlCreateTypeFromBody node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Type);
                // The Option writes itself at the third position, and CreateObject reads it back
                // with Option<SqlNotNullClause>.Read at that same position.
                node.NotNullClause.Serialize(ctx);
            }

            protected override TSqlCreateTypeFromBody CreateObject(SerializerContext ctx)
            {
                return new TSqlCreateTypeFromBody((SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), Option<SqlNotNullClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlCreateTypeFromBody Copy(SqlDataType type = default, Option<SqlNotNullClause>? notNullClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateCreateTypeFromBody(
                From,
                type ?? Type,
                notNullClause.HasValue ? notNullClause.Value : NotNullClause);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child, including the Option, and emits a new node in
            // slot order.
            return TSqlEmit.Instance.CreateCreateTypeFromBody(
                ctx.Apply(From),
                ctx.Apply(Type),
                ctx.Apply(NotNullClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// The static constructor reads TSqlLanguageServices.InitToken, which makes that class
        /// initialize before this type's constructors can run.
        /// </summary>
        static TSqlCreateTypeFromBody()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCreateTypeFromBody, Builder>
        {
            protected override TSqlCreateTypeFromBody CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCreateTypeFromBody(ref location);
            }

            protected override TSqlCreateTypeFromBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCreateTypeFromBody(text);
            }

            public override Builder CreateBuilder(TSqlCreateTypeFromBody node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCreateTypeFromBody>
        {
            /// <summary>
            /// Each Member field can hold either a finished node or a child builder; BuildImpl
            /// resolves whichever one is present.
            /// </summary>
            private Member<SqlDataType> type;

            private Member<SqlNotNullClause> notNullClause;

            public Builder(TSqlCreateTypeFromBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the origin's Type unconditionally but copies the clause only when the
                    // Option has a value, so an empty clause leaves the slot unset.
                    type.Value = origin.Type;
                    if (origin.NotNullClause.HasValue)
                    {
                        notNullClause.Value = origin.NotNullClause.Value;
                    }
                }
            }

            public override int TypeId => TSqlConstants.CreateTypeFromBody;
            public SqlDataType Type
            {
                get => type.Value;
                set
                {
                    // Type is required, so null is rejected here; the NotNullClause setter below
                    // accepts null because the clause is optional.
                    type.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Type value can't be null."), this);
                }
            }
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlDataType
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so that the child builder created from the factory
                // is stored in this builder's own type slot.
                return ((IBaseBuilder)this).GetBuilder(factory, ref type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                type.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetTypeSlot()
            {
                // The static lambda returns a reference to the field, so the proxy reads and
                // writes the slot directly without capturing this builder.
                return CreateMemberProxy<Builder, SqlDataType>(this,
                    static builder => ref builder.type);
            }
            public SqlNotNullClause NotNullClause
            {
                get => notNullClause.Value;
                set
                {
                    notNullClause.SetValue(value, this);
                }
            }
            public TBuilder GetNotNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlNotNullClause
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref notNullClause);
            }

            public void SetNotNullClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNotNullClause
            {
                notNullClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNotNullClause> GetNotNullClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlNotNullClause>(this,
                    static builder => ref builder.notNullClause);
            }
            protected override TSqlCreateTypeFromBody BuildImpl()
            {
                // The clause comes from its child builder when one is set, otherwise from the
                // stored value, and it is wrapped with Option.New. The nullable Option argument
                // therefore always has a value, so Copy always takes the clause from the builder
                // rather than the origin.
                if (Origin != null)
                {
                    return Origin
                        .Copy(
                            type.GetValue(),
                            Option.New(notNullClause.Builder?.Build() ?? notNullClause.Value),
                            CopyTrackerToken);
                }

                // Without an origin, the node is emitted from the resolved type, the clause and
                // Comments. An ArgumentNullException from that call is rethrown as the exception
                // from GetMissingMemberException.
                try
                {
                    return TSqlEmit.Instance
                        .CreateTypeFromBody(
                            type.GetValue(),
                            notNullClause.Builder?.Build() ?? notNullClause.Value,
                            Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
