using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using A = Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlNotForReplicationOption : TSqlCompound, A.ISqlColumnDefinitionOption, A.ISqlOrderSensitiveOption, A.ISqlTriggerClause
    {
        public readonly A.SqlKeyword Not;

        public readonly A.SqlKeyword For;

        public readonly TSqlKeyword Replication;

        public const string NodeName = "NotForReplicationOption";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723842184514L;

        [ExcludeFromCodeCoverage]
        internal TSqlNotForReplicationOption(A.SqlKeyword not, A.SqlKeyword @for, TSqlKeyword replication)
            : this(MemberValidation(not, @for, replication) ? not : null, @for, replication, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(A.SqlKeyword not, A.SqlKeyword @for, TSqlKeyword replication)
        {
            var id = not == null ? nameof(Not) : @for == null ? nameof(For) : replication == null ? nameof(Replication) : null;
            if (id != null) throw new System.ArgumentNullException(id, $"{nameof(TSqlNotForReplicationOption)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNotForReplicationOption(A.SqlKeyword not, A.SqlKeyword @for, TSqlKeyword replication, int __filler) : base(0)
        {
            this.Not = not;
            this.For = @for;
            this.Replication = replication;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlNotForReplicationOption(A.SqlKeyword not, A.SqlKeyword @for, TSqlKeyword replication, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(not, @for, replication) ? not : null, @for, replication)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNotForReplicationOption(ref LocationInfo locationInfo, A.SqlKeyword not, A.SqlKeyword @for, TSqlKeyword replication) : base(ref locationInfo, false)
        {
            this.Not = not;
            this.For = @for;
            this.Replication = replication;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNotForReplicationOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlNotForReplicationOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlNotForReplicationOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNotForReplicationOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.NotForReplicationOption;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(this.Not)
                , 1 => slot.Fill(this.For)
                , 2 => slot.Fill(this.Replication)
                , _ => throw new System.ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlNotForReplicationOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlNotForReplicationOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = (TSqlNotForReplicationOption)TSqlEmit.Instance.CreateNotForReplicationOption(Not, For, Replication);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateNotForReplicationOption(ctx.Apply(this.Not), ctx.Apply(this.For), ctx.Apply(this.Replication));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNotForReplicationOption, Builder>
        {
            protected override TSqlNotForReplicationOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlNotForReplicationOption(ref location);
            }

            protected override TSqlNotForReplicationOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlNotForReplicationOption(text);
            }

            public override Builder CreateBuilder(TSqlNotForReplicationOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlNotForReplicationOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlNotForReplicationOption node, SerializerContext ctx)
            {
                ctx.Write(node.Not);
                ctx.Write(node.For);
                ctx.Write(node.Replication);
            }

            protected override TSqlNotForReplicationOption CreateObject(SerializerContext ctx)
            {
                return new TSqlNotForReplicationOption((A.SqlKeyword)ctx.Read(), (A.SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlNotForReplicationOption>
        {
            public Builder(TSqlNotForReplicationOption origin = null) : base(origin)
            {
            }

            public override int TypeId => TSqlConstants.NotForReplicationOption;
            protected override TSqlNotForReplicationOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.NotForReplicationOption(this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
