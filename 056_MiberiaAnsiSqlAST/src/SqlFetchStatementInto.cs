using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
#if Non_Deterministic_Unit_Test
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
    [SuppressMessage("ReSharper", "RedundantNameQualifierForLocalVariable")]
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [SuppressMessage("ReSharper", "NotResolvedInText")]
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    [SuppressMessage("ReSharper", "ArrangeThisQualifier")]
    [SuppressMessage("ReSharper", "ConvertIfStatementToNullCoalescingExpression")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeEvident")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeNotEvident")]
    [SuppressMessage("ReSharper", "ArrangeNamespaceBody")]
#endif
    public class SqlFetchStatementInto : SqlFetchStatementAction
    {
        public readonly SqlInto Into;

        public const string NodeName = "FetchStatementInto";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723485816331L;

        [ExcludeFromCodeCoverage]
        internal SqlFetchStatementInto(SqlInto into)
            : this(MemberValidation(into) ? into : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlInto into)
        {
            string missingMember = into == null ? "Into" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlFetchStatementInto must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementInto(SqlInto into, int __filler)
            : base(0)
        {
            Into = into;
        }

        [ExcludeFromCodeCoverage]
        internal SqlFetchStatementInto(SqlInto into, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(into) ? into : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementInto(ref LocationInfo locationInfo, SqlInto into)
            : base(ref locationInfo, false)
        {
            Into = into;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementInto(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlFetchStatementInto(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlFetchStatementInto(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatementInto(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FetchStatementInto;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Into);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlFetchStatementInto, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlFetchStatementInto Copy(Sequence<SqlArgumentBase, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlFetchStatementInto copy = SqlEmit.Instance.CreateFetchStatementInto(Into.Copy(arguments, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFetchStatementInto(ctx.Apply<SqlInto>(Into));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFetchStatementInto, Builder>
        {
            protected override SqlFetchStatementInto CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchStatementInto(ref location);
            }

            protected override SqlFetchStatementInto CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchStatementInto(text);
            }

            public override Builder CreateBuilder(SqlFetchStatementInto node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlFetchStatementInto>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlFetchStatementInto node, SerializerContext ctx)
            {
                ctx.Write<SqlInto>(node.Into);
            }

            protected override SqlFetchStatementInto CreateObject(SerializerContext ctx)
            {
                return new SqlFetchStatementInto((SqlInto)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFetchStatementInto>
        {
            private Member<SqlInto> into;

            public Builder(SqlFetchStatementInto origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    into.Value = origin.Into;
                }
            }

            public override int TypeId => SqlConstants.FetchStatementInto;

            public SqlInto Into
            {
                get => into.Value;
                set => into.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Into value can't be null."), this);
            }

            public TBuilder GetIntoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInto
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlInto, TNode, TBuilder>(factory, ref into);
            }

            public SqlInto.Builder GetIntoBuilder()
            {
                return GetIntoBuilder<SqlInto, SqlInto.Builder>(SqlInto.Factory);
            }

            public void SetIntoBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInto
            {
                into.SetBuilder((IAstBuilder<SqlInto>)builder, this);
            }

            public MemberProxy<SqlInto> GetIntoSlot()
            {
                return CreateMemberProxy<Builder, SqlInto>(this, builder => ref builder.into);
            }

            protected override SqlFetchStatementInto BuildImpl()
            {
                try
                {
                    return SqlEmit.Instance.FetchStatementInto(((IBuilder<SqlInto>)into.Builder)?.Build() ?? into.Value);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
