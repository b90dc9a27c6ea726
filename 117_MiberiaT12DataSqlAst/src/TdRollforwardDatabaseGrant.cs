/*
 * Models a grant clause made of a Rollforward keyword and a Database keyword as an immutable
 * syntax tree node. It also supplies the hooks the tree framework calls to walk, copy, rebuild and
 * serialize that node. The internal constructors run MemberValidation to reject null children
 * before the storing constructors run. The location-only and text constructors build error nodes
 * whose children stay null. GetSlot, the serializer and every constructor keep the child order
 * Rollforward, then Database. Copy, Replace and the Builder create new nodes through
 * TdEmit.Instance rather than by calling constructors.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdRollforwardDatabaseGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// Both children are readonly, so changing a grant means emitting a new node; error nodes
        /// never assign them and leave them null.
        /// </summary>
        public readonly TdKeyword Rollforward;
        public readonly SqlKeyword Database;

        public const string NodeName = @"RollforwardDatabaseGrant";

        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private const long uniqueKey = 639276723623707366L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor or any field assignment runs; the ternary exists only to call it,
        /// since it either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRollforwardDatabaseGrant(TdKeyword rollforward, SqlKeyword database)
            : this(MemberValidation(rollforward, database) ? rollforward : null, database, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword rollforward, SqlKeyword database)
        {
            // Children are checked in declaration order and only the first null is named; a
            // non-null rollforward with a null database gives an ArgumentNullException for
            // "Database".
            string missing = rollforward == null ? "Rollforward"
                : database == null ? "Database"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "TdRollforwardDatabaseGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without checks; the unused int only makes this signature differ from
        /// the internal two-keyword constructor. Serializer.CreateObject calls it, so values read
        /// from a stream skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRollforwardDatabaseGrant(TdKeyword rollforward, SqlKeyword database, int __filler) : base(0)
        {
            Rollforward = rollforward;
            Database = database;
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor and also records the source
        /// location, passing it by ref to the constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRollforwardDatabaseGrant(TdKeyword rollforward, SqlKeyword database, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rollforward, database) ? rollforward : null, database)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdRollforwardDatabaseGrant(ref LocationInfo locationInfo, TdKeyword rollforward, SqlKeyword database)
            : base(ref locationInfo, false)
        {
            Rollforward = rollforward;
            Database = database;
        }

        [ExcludeFromCodeCoverage]
        protected TdRollforwardDatabaseGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdRollforwardDatabaseGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base receives isError true and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdRollforwardDatabaseGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdRollforwardDatabaseGrant(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.RollforwardDatabaseGrant;
            }
        }

        /// <summary>
        /// Index 0 gives Rollforward and index 1 gives Database, matching SlotCount of 2; any other
        /// index, negative ones included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Rollforward);
                case 1:
                    return slot.Fill((Atom)Database);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdRollforwardDatabaseGrant, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Emits a fresh node from this node's child references, then TrackCopy links the copy to
        /// this node through trackerTokenSource, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRollforwardDatabaseGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdRollforwardDatabaseGrant copy = TdEmit.Instance.CreateRollforwardDatabaseGrant(Rollforward, Database);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply in slot order and a new node is emitted from the
        /// results, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateRollforwardDatabaseGrant(
                ctx.Apply<TdKeyword>(Rollforward),
                ctx.Apply<SqlKeyword>(Database));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRollforwardDatabaseGrant, Builder>
        {
            protected override TdRollforwardDatabaseGrant CreateErrorNode(ref LocationInfo location)
            {
                return new TdRollforwardDatabaseGrant(ref location);
            }

            protected override TdRollforwardDatabaseGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRollforwardDatabaseGrant(text);
            }

            public override Builder CreateBuilder(TdRollforwardDatabaseGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRollforwardDatabaseGrant>
        {
            public Builder(TdRollforwardDatabaseGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.RollforwardDatabaseGrant;
                }
            }

            /// <summary>
            /// A builder seeded with a node returns a tracked copy of it. Otherwise the node is
            /// emitted from the builder's comments, and an ArgumentNullException from that call is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdRollforwardDatabaseGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.RollforwardDatabaseGrant(
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered; reads are
        /// positional, so WriteChildren and CreateObject must keep the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRollforwardDatabaseGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdRollforwardDatabaseGrant node, SerializerContext ctx)
            {
                ctx.Write<TdKeyword>(node.Rollforward);
                ctx.Write<SqlKeyword>(node.Database);
            }

            protected override TdRollforwardDatabaseGrant CreateObject(SerializerContext ctx)
            {
                // The first value read becomes Rollforward and the second Database; the trailing 0
                // selects the non-validating constructor.
                return new TdRollforwardDatabaseGrant(
                    (TdKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
    }
}
