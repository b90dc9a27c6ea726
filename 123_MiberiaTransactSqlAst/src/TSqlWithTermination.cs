/*
 * Models a WITH keyword followed by a termination option as an immutable tree node with two
 * children. Nodes come from validating constructors, from error constructors that hold only a
 * location or raw text, from the serializer, or from the nested builder. Children are exposed
 * through two numbered slots, and the serializer writes and reads them in that same order. Copy
 * and the builder can change only the termination, while Replace runs both children through its
 * context.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class TSqlWithTermination : TSqlCompound
    {
        public readonly SqlKeyword With;
        public readonly ITSqlTermination Termination;

        public const string NodeName = "WithTermination";

        /// <summary>
        /// Serializer key for this node type, returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723842002698L;

        /// <summary>
        /// MemberValidation runs in the chained call's arguments, so it throws before any field is
        /// set; it only returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithTermination(SqlKeyword with, ITSqlTermination termination)
            : this(MemberValidation(with, termination) ? with : null, termination, 0)
        { }
        /// <summary>
        /// Checks With before Termination and names only the first null one; with both null the
        /// exception reports "With".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, ITSqlTermination termination)
        {
            string __missingMember__ = null;
            if (with is null)
            {
                __missingMember__ = "With";
            } else
            if (termination is null)
            {
                __missingMember__ = "Termination";
            }
            return __missingMember__ is null ? true : throw new System.ArgumentNullException(__missingMember__, "TSqlWithTermination must not contain null members.");
        }
        /// <summary>
        /// The int parameter only tells this non-validating overload apart from the validating
        /// two-argument one; the serializer passes 0 to reach it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTermination(SqlKeyword with, ITSqlTermination termination, int __filler = default)
            : base(0)
        {
            With = with;
            Termination = termination;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlWithTermination(SqlKeyword with, ITSqlTermination termination, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, termination) ? with : null, termination)
        {
        }

        /// <summary>
        /// False error flag: a well-formed node that carries a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTermination(ref LocationInfo locationInfo, SqlKeyword with, ITSqlTermination termination)
            : base(ref locationInfo, false)
        {
            With = with;
            Termination = termination;
        }
        /// <summary>
        /// Lets a subclass choose the error flag itself; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithTermination(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTermination(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: error flag true, With and Termination left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithTermination(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlWithTermination(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.WithTermination;} }

        /// <summary>
        /// Index 0 is With and 1 is Termination, matching SlotCount of 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(With);
                // Termination has an interface type, so it is cast to ICompound; the result is
                // null if the object does not implement it.
                case 1: return slot.Fill(Termination as ICompound);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithTermination, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory());}
        }

        /// <summary>
        /// A null termination keeps the current one, and With is always reused; TrackCopy links the
        /// new node to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWithTermination Copy(ITSqlTermination termination = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TSqlEmit.Instance.CreateWithTermination(With, termination ?? Termination);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        
        /// <summary>
        /// Unlike Copy, both children go through the context before a new node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithTermination(ctx.Apply<SqlKeyword>(With), ctx.Apply<ITSqlTermination>(Termination));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithTermination, Builder>
        {
            protected override TSqlWithTermination CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithTermination(ref location);
            }
            protected override TSqlWithTermination CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithTermination(text);
            }

            public override Builder CreateBuilder(TSqlWithTermination node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// The Export attribute registers this class as an ISerializerDelegate for composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlWithTermination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlWithTermination node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Termination);
            }

            protected override TSqlWithTermination CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads match the WriteChildren
                // order; the trailing 0 selects the non-validating constructor.
                return new TSqlWithTermination((SqlKeyword)ctx.Read(), (ITSqlTermination)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithTermination>
        {
            /// <summary>
            /// Only termination is seeded from the origin; the builder has no With member.
            /// </summary>
            public Builder(TSqlWithTermination origin = null)
                : base(origin)
            { if (origin is not null) { this.termination.Value = origin.Termination; } }
            public override int TypeId { get { return TSqlConstants.WithTermination; } }


            /// <summary>
            /// The setter rejects null whether or not an origin exists.
            /// </summary>
            public ITSqlTermination Termination { get => termination.Value; set { termination.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Termination value can't be null."), this); } }
            private BaseBuilder.Member<ITSqlTermination> termination;
            public TBuilder GetTerminationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlTermination where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<ITSqlTermination, TNode, TBuilder>(factory, ref termination);
            }
            public void SetTerminationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITSqlTermination
            {
                termination.SetBuilder(builder, this);
            }

            public MemberProxy<ITSqlTermination> GetTerminationSlot()
            {
                return CreateMemberProxy(this, b => ref b.termination);
            }


            /// <summary>
            /// With an origin, Copy reuses the origin's With and falls back to its termination if
            /// GetValue returns null; otherwise calls the emitter with the termination and
            /// Comments, turning a null-argument failure into the builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlWithTermination BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(termination.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.WithTermination(
                        termination.GetValue(), Comments);
                }
                catch (System.ArgumentNullException nex)
                {
                    throw GetMissingMemberException(nex);
                }
            }
        }
    }
}
