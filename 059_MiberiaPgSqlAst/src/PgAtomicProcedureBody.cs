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
    /// BEGIN ATOMIC ... END routine body.
    /// </summary>
    public class PgAtomicProcedureBody : SqlRoutineBody, IPgAst
    {
        /// <summary>
        /// The single child of this node. The validating constructors reject null. The filler,
        /// error and text constructors do not check it, so error nodes and deserialized nodes can
        /// hold null here.
        /// </summary>
        public readonly SqlCompoundStat AtomicProcedure;

        public const string NodeName = "AtomicProcedureBody";

        /// <summary>
        /// The static constructor fills this from PgLanguageServices.InitToken, which makes
        /// PgLanguageServices run its static initialization before any node of this type exists.
        /// Each instance constructor reads it again.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723786747649L;
        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;

        static PgAtomicProcedureBody()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// The conditional lets the null check run inside the constructor initializer, before the
        /// base constructor. MemberValidation either returns true or throws, so the default branch
        /// is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAtomicProcedureBody(SqlCompoundStat atomicProcedure)
            : this(MemberValidation(atomicProcedure) ? atomicProcedure : default, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException carrying the name of the first null member in declaration
        /// order. With one member here, a null atomicProcedure is reported as "AtomicProcedure".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCompoundStat atomicProcedure)
        {
            string fieldName =
                atomicProcedure == null ? "AtomicProcedure" :
                null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "PgAtomicProcedureBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload from the validating one with the same first
        /// parameter. It assigns without a null check, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAtomicProcedureBody(SqlCompoundStat atomicProcedure, int __filler)
            : base(0)
        {
            _ = InitToken;
            AtomicProcedure = atomicProcedure;
        }

        /// <summary>
        /// Validates as the location-free constructor does. It then chains to the protected
        /// overload, whose parameters come in the opposite order so that the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAtomicProcedureBody(SqlCompoundStat atomicProcedure, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(atomicProcedure) ? atomicProcedure : default)
        {
        }

        /// <summary>
        /// Passing false marks the node as a regular node at the given location, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAtomicProcedureBody(ref LocationInfo locationInfo, SqlCompoundStat atomicProcedure)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            AtomicProcedure = atomicProcedure;
        }

        /// <summary>
        /// Leaves AtomicProcedure null. The caller decides whether the node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAtomicProcedureBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node kept as raw text; NodeFactory uses it, and AtomicProcedure stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAtomicProcedureBody(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: the flag passed is true and AtomicProcedure stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAtomicProcedureBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAtomicProcedureBody(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The same id that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.AtomicProcedureBody;

        /// <summary>
        /// Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws
        /// ArgumentException. A new child would need both members changed together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(AtomicProcedure);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAtomicProcedureBody, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current child, so Copy cannot yield a node without one. The
        /// node is made by PgEmit.Instance and then passed to TrackCopy with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAtomicProcedureBody Copy(SqlCompoundStat atomicProcedure = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateAtomicProcedureBody(atomicProcedure ?? AtomicProcedure);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from whatever ctx.Apply returns for the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAtomicProcedureBody(ctx.Apply(AtomicProcedure));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Error nodes come from the location and text constructors. CreateBuilder seeds a Builder
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgAtomicProcedureBody, Builder>
        {
            protected override PgAtomicProcedureBody CreateErrorNode(ref LocationInfo location) => new PgAtomicProcedureBody(ref location);

            protected override PgAtomicProcedureBody CreateErrorNode(Sequence<PlainAtom> text) => new PgAtomicProcedureBody(text);

            public override Builder CreateBuilder(PgAtomicProcedureBody node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAtomicProcedureBody>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAtomicProcedureBody node, SerializerContext ctx)
            {
                ctx.Write(node.AtomicProcedure);
            }

            /// <summary>
            /// Reads the one child that WriteChildren wrote and passes it to the unchecked
            /// constructor, so a null read back is kept. A value of another type makes the cast
            /// throw InvalidCastException.
            /// </summary>
            protected override PgAtomicProcedureBody CreateObject(SerializerContext ctx)
            {
                return new PgAtomicProcedureBody((SqlCompoundStat)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAtomicProcedureBody>
        {
            /// <summary>
            /// Holds either a finished child node or a builder for one.
            /// </summary>
            private Member<SqlCompoundStat> atomicProcedure;

            public Builder(PgAtomicProcedureBody origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    atomicProcedure.Value = origin.AtomicProcedure;
                }
            }

            public override int TypeId => PgConstants.AtomicProcedureBody;

            public SqlCompoundStat AtomicProcedure
            {
                get => this.atomicProcedure.Value;
                // Null is rejected at the setter, so a child that was never set only shows up when
                // BuildImpl runs.
                set => this.atomicProcedure.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AtomicProcedure value can't be null."), this);
            }

            /// <summary>
            /// Passes the member by reference to GetBuilder, so the builder obtained from factory
            /// is kept in this builder's member.
            /// </summary>
            public TBuilder GetAtomicProcedureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCompoundStat
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.atomicProcedure);
            }

            public void SetAtomicProcedureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCompoundStat
            {
                this.atomicProcedure.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's member in place.
            /// </summary>
            public MemberProxy<SqlCompoundStat> GetAtomicProcedureSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.atomicProcedure);
            }

            /// <summary>
            /// With an origin, the result is a copy of it; a null from GetValue keeps the origin's
            /// child through Copy's null fallback. Without an origin, PgEmit makes a new node, and
            /// an ArgumentNullException for an absent child is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override PgAtomicProcedureBody BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(atomicProcedure.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.AtomicProcedureBody(atomicProcedure.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
