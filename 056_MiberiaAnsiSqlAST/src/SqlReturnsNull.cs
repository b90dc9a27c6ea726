/*
 * Represents a node whose two keyword children are held in Returns and Null. The internal
 * constructors validate both keywords and throw ArgumentNullException before any field is set. The
 * remaining constructors create error nodes from a location or from raw text. Tree walkers read
 * the children through GetSlot in slot order 0 then 1, and the serializer writes and reads them in
 * that same order. Copy, Replace and the Builder never mutate this node; each produces a new one
 * through SqlEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlReturnsNull : SqlCompound
    {
        public readonly SqlKeyword Returns;
        public readonly SqlKeyword Null;
        /// <summary>
        /// Declared with new so it hides any inherited NodeName.
        /// </summary>
        public new const string NodeName = "ReturnsNull";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static SqlReturnsNull.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723486377531;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor runs. The check either returns true or throws, so the conditional
        /// always passes returns through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReturnsNull(SqlKeyword returns, SqlKeyword @null)
          : this(MemberValidation(returns, @null) ? returns : (SqlKeyword) null, @null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          SqlKeyword returns,
          SqlKeyword @null)
        {
            // Finds the first null member by field name, checking Returns before Null. For
            // example, a set returns with a null @null yields "Null", and two set keywords yield
            // null, meaning there is nothing to report.
            string argumentName = returns == null ? nameof (Returns) : (@null == null ? nameof (Null) : (string) null);
            if (argumentName != null)
            throw new ArgumentNullException(argumentName, "SqlReturnsNull must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the fields without checking them. The unused int only separates this overload
        /// from the two-keyword internal constructor. Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReturnsNull(SqlKeyword returns, SqlKeyword @null, int __filler)
          : base(0)
        {
            this.Returns = returns;
            this.Null = @null;
        }

        /// <summary>
        /// Validates like the plain constructor, but also records the given source location and
        /// passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlReturnsNull(SqlKeyword returns, SqlKeyword @null, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(returns, @null) ? returns : (SqlKeyword) null, @null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnsNull(ref LocationInfo locationInfo, SqlKeyword returns, SqlKeyword @null)
          : base(ref locationInfo, false)
        {
            this.Returns = returns;
            this.Null = @null;
        }

        /// <summary>
        /// Used for error nodes: only the location and the error flag reach the base, so both
        /// keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReturnsNull(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text with the keyword fields left null. NodeFactory uses
        /// this for its text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReturnsNull(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, so this is the location-only error node that NodeFactory
        /// creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlReturnsNull(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnsNull(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ReturnsNull;

        /// <summary>
        /// Index 0 is Returns and index 1 is Null, matching a SlotCount of 2. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill((Atom) this.Returns);
            case 1:
                return slot.Fill((Atom) this.Null);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Builds the NodeFactory on first access and caches it in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlReturnsNull, Builder> Factory => SqlReturnsNull.factory ?? (SqlReturnsNull.factory = (SqlReturnsNull.NodeFactory) new SqlReturnsNull.NodeFactory());

        /// <summary>
        /// Creates a new node with the same two keywords through SqlEmit, then records the copy
        /// with TrackCopy against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlReturnsNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlReturnsNull node = SqlEmit.Instance.CreateReturnsNull(this.Returns, this.Null);
            this.TrackCopy((Compound) node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer context to each keyword and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => (Compound) SqlEmit.Instance.CreateReturnsNull(ctx.Apply<SqlKeyword>(this.Returns), ctx.Apply<SqlKeyword>(this.Null));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlReturnsNull, Builder>
        {
            protected override SqlReturnsNull CreateErrorNode(ref LocationInfo location) => new SqlReturnsNull(ref location);

            protected override SqlReturnsNull CreateErrorNode(Sequence<PlainAtom> text) => new SqlReturnsNull(text);

            public override Builder CreateBuilder(SqlReturnsNull node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlReturnsNull>
        {
            public override long Key => SqlReturnsNull.uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlReturnsNull node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Returns);
                ctx.Write<SqlKeyword>(node.Null);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read yields Returns and the
            /// second yields Null. The filler overload is used here, so no null check runs.
            /// </summary>
            protected override SqlReturnsNull CreateObject(SerializerContext ctx) => new SqlReturnsNull((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlReturnsNull>
        {
            public Builder(SqlReturnsNull origin = null)
              : base(origin)
            {
            }

            public override int TypeId => SqlConstants.ReturnsNull;

            /// <summary>
            /// With an origin, the result is a tracked copy of that origin. Otherwise SqlEmit
            /// builds a new node from the comments alone, and any ArgumentNullException from that
            /// call becomes the builder's missing-member exception.
            /// </summary>
            protected override SqlReturnsNull BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ReturnsNull(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
