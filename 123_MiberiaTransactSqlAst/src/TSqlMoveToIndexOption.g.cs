using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using A = Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlMoveToIndexOption : TSqlIndexOption
    {
        public readonly TSqlKeyword Move;

        public readonly A.SqlKeyword To;

        public readonly A.SqlExpr Target;

        public const string NodeName = "MoveToIndexOption";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723842183341L;

        [ExcludeFromCodeCoverage]
        internal TSqlMoveToIndexOption(TSqlKeyword move, A.SqlKeyword to, A.SqlExpr target)
            : this(MemberValidation(move, to, target) ? move : null, to, target, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword move, A.SqlKeyword to, A.SqlExpr target)
        {
            var id = move == null ? nameof(Move) : to == null ? nameof(To) : target == null ? nameof(Target) : null;
            if (id != null) throw new System.ArgumentNullException(id, $"{nameof(TSqlMoveToIndexOption)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMoveToIndexOption(TSqlKeyword move, A.SqlKeyword to, A.SqlExpr target, int __filler) : base(0)
        {
            this.Move = move;
            this.To = to;
            this.Target = target;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlMoveToIndexOption(TSqlKeyword move, A.SqlKeyword to, A.SqlExpr target, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(move, to, target) ? move : null, to, target)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMoveToIndexOption(ref LocationInfo locationInfo, TSqlKeyword move, A.SqlKeyword to, A.SqlExpr target) : base(ref locationInfo, false)
        {
            this.Move = move;
            this.To = to;
            this.Target = target;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMoveToIndexOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlMoveToIndexOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlMoveToIndexOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlMoveToIndexOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.MoveToIndexOption;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(this.Move)
                , 1 => slot.Fill(this.To)
                , 2 => slot.Fill(this.Target)
                , _ => throw new System.ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlMoveToIndexOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlMoveToIndexOption Copy(A.SqlExpr target = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = (TSqlMoveToIndexOption)TSqlEmit.Instance.CreateMoveToIndexOption(Move, To, target ?? Target);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateMoveToIndexOption(ctx.Apply(this.Move), ctx.Apply(this.To), ctx.Apply(this.Target));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlMoveToIndexOption, Builder>
        {
            protected override TSqlMoveToIndexOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlMoveToIndexOption(ref location);
            }

            protected override TSqlMoveToIndexOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlMoveToIndexOption(text);
            }

            public override Builder CreateBuilder(TSqlMoveToIndexOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlMoveToIndexOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlMoveToIndexOption node, SerializerContext ctx)
            {
                ctx.Write(node.Move);
                ctx.Write(node.To);
                ctx.Write(node.Target);
            }

            protected override TSqlMoveToIndexOption CreateObject(SerializerContext ctx)
            {
                return new TSqlMoveToIndexOption((TSqlKeyword)ctx.Read(), (A.SqlKeyword)ctx.Read(), (A.SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlMoveToIndexOption>
        {
            private Member<A.SqlExpr> target;

            public Builder(TSqlMoveToIndexOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.target.Value = origin.Target;
                }
            }

            public override int TypeId => TSqlConstants.MoveToIndexOption;
            public A.SqlExpr Target
            {
                get
                {
                    return this.target.Value;
                }
                set
                {
                    this.target.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Target value can't be null."), this);
                }
            }

            public TBuilder GetTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : A.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref this.target);
            }

            public void SetTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : A.SqlExpr
            {
                this.target.SetBuilder(builder, this);
            }

            public MemberProxy<A.SqlExpr> GetTargetSlot()
            {
                return CreateMemberProxy<Builder, A.SqlExpr>(this, a => ref a.target);
            }

            protected override TSqlMoveToIndexOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.target.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.MoveToIndexOption(this.target.GetValue(), this.Comments);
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
