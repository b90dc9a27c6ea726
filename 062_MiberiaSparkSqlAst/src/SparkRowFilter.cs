/*
 * Represents the two-keyword construct ROW FILTER as a syntax tree node, holding only the Row and
 * Filter keywords. The internal constructors reject a null keyword with ArgumentNullException,
 * then chain to protected constructors that assign both fields. Error-node constructors leave them
 * unassigned. GetSlot exposes Row and Filter as two atom children. The Serializer writes and reads
 * them in that order, and Copy and Replace rebuild the node through SparkEmit. The Builder has no
 * settable members, so it either copies its origin or asks SparkEmit for a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    public class SparkRowFilter : SparkCompound
    {
        public readonly SqlKeyword Row;
        public readonly SqlKeyword Filter;
        public const string NodeName = "RowFilter";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723765314918L;

        [ExcludeFromCodeCoverage]
        internal SparkRowFilter(SqlKeyword row, SqlKeyword filter) : this(MemberValidation(row, filter) ? row : null, filter, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword row, SqlKeyword filter)
        {
            // Row is checked before Filter, so when both are null the exception names "Row".
            string member = row is null ? "Row" : filter is null ? "Filter" : null;
            if (member != null)
                throw new ArgumentNullException(member, "SparkRowFilter must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SparkRowFilter(SqlKeyword row, SqlKeyword filter, int __filler) : base(0)
        {
            Row = row;
            Filter = filter;
        }

        [ExcludeFromCodeCoverage]
        internal SparkRowFilter(SqlKeyword row, SqlKeyword filter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(row, filter) ? row : null, filter)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkRowFilter(ref LocationInfo locationInfo, SqlKeyword row, SqlKeyword filter) : base(ref locationInfo, false)
        {
            Row = row;
            Filter = filter;
        }

        [ExcludeFromCodeCoverage]
        protected SparkRowFilter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkRowFilter(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkRowFilter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkRowFilter(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.RowFilter; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Row and slot 1 is Filter, which matches SlotCount of 2. Any other index
            // throws ArgumentException.
            if (index == 0)
                return slot.Fill((Atom)Row);
            if (index == 1)
                return slot.Fill((Atom)Filter);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkRowFilter, SparkRowFilter.Builder> Factory
        {
            // Creates the NodeFactory on first use and caches it in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SparkRowFilter Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the same two keyword objects to the new node, then TrackCopy records the copy
            // relationship.
            SparkRowFilter copy = SparkEmit.Instance.CreateRowFilter(Row, Filter);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through the replacer context separately.
            return SparkEmit.Instance.CreateRowFilter(ctx.Apply<SqlKeyword>(Row), ctx.Apply<SqlKeyword>(Filter));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkRowFilter>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkRowFilter node, SerializerContext ctx)
            {
                ctx.Write(node.Row);
                ctx.Write(node.Filter);
            }
            protected override SparkRowFilter CreateObject(SerializerContext ctx)
            {
                // The first read becomes Row and the second becomes Filter, which mirrors the
                // write order in WriteChildren.
                return new SparkRowFilter((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkRowFilter, SparkRowFilter.Builder>
        {
            protected override SparkRowFilter CreateErrorNode(ref LocationInfo location)
            {
                return new SparkRowFilter(ref location);
            }
            protected override SparkRowFilter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkRowFilter(text);
            }

            public override SparkRowFilter.Builder CreateBuilder(SparkRowFilter node)
            {
                return new SparkRowFilter.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkRowFilter>
        {
            /// <summary>
            /// The builder has no fields of its own, so the origin is only used by BuildImpl.
            /// </summary>
            public Builder(SparkRowFilter origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return SparkConstants.RowFilter; } }

            protected override SparkRowFilter BuildImpl()
            {
                // With an origin, the result is a tracked copy of it, and Comments are not passed
                // on that path.
                if (Origin is not null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    // Without an origin, SparkEmit supplies the keywords, and only Comments come
                    // from the builder. Any ArgumentNullException is rethrown as the builder's
                    // missing-member exception.
                    return SparkEmit.Instance.RowFilter(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
