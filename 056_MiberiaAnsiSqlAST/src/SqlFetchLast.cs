/*
 * Represents a fetch orientation node that carries exactly one keyword child, created through
 * validated, deserialized, located or error constructors. The static Factory and the nested
 * Builder are the public way to make nodes. The Builder copies its origin if it has one and
 * otherwise builds through SqlEmit.Instance. The Serializer writes the one child and reads it back
 * into the unvalidated constructor, and GetSlot and SlotCount present that child as slot 0.
 * Because Last is readonly, Copy and Replace return a node from SqlEmit.Instance and leave this
 * one as it was.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using SC = System.Collections;

    #pragma warning disable 0108, 1591, 1587

    [ExcludeFromCodeCoverage()]
    public class SqlFetchLast : SqlFetchOrientation
    {
        /// <summary>
        /// Set by the keyword-taking constructors only; stays null for nodes made by the error and
        /// text-based constructors.
        /// </summary>
        public readonly SqlKeyword Last;
        public  const string NodeName = "FetchLast";

        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key; no other node class here shares this value.
        /// </summary>
        private const long uniqueKey = 639276723485808617L;

        /// <summary>
        /// The check runs while evaluating the chained constructor's arguments, so a null keyword
        /// throws before the base runs; otherwise the ternary returns the keyword as given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchLast(SqlKeyword last)
            : this(MemberValidation(last) ? (last)  : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword last)
        {
            // Either the member name to report or null when the keyword is present.
            string badMember =
              (last == null)
                ? "Last"
                : (null);
            if (badMember != null) throw new ArgumentNullException(badMember, "SqlFetchLast must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int is never read and exists only to separate this overload; the Serializer calls
        /// it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchLast(SqlKeyword last, int __filler)
            : base(0)
        {
            this.Last = last;
        }

        /// <summary>
        /// Performs the same null check, then chains to the located constructor, which passes false
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlFetchLast(SqlKeyword last, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(last) ? last  : null)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchLast(ref LocationInfo locationInfo, SqlKeyword last)
            : base(ref locationInfo, false)
        {
            this.Last = last;
        }

        /// <summary>
        /// Leaves Last unassigned regardless of isError.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlFetchLast(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchLast(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error form used by NodeFactory: passes true as the error flag and never sets Last.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlFetchLast(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlFetchLast(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return SqlConstants.FetchLast;
            }
        }

        /// <summary>
        /// Accepts index 0 only, consistent with SlotCount of 1; any other value throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Last);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Lazily creates the NodeFactory on first access and then returns the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<SqlFetchLast, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Makes the copy by building through SqlEmit.Instance from the same keyword, then tracks
        /// it with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlFetchLast Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateFetchLast(this.Last);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Returns a node built from ctx.Apply applied to Last; this instance is not altered.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFetchLast(ctx.Apply(this.Last));
        }

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<SqlFetchLast, Builder>
        {
            protected override SqlFetchLast CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchLast(ref location);
            }

            protected override SqlFetchLast CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchLast(text);
            }

            public override Builder CreateBuilder(SqlFetchLast node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute registers this class with MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlFetchLast>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// CreateObject reads children in this same order; there is just one.
            /// </summary>
            protected override void WriteChildren(SqlFetchLast node, SerializerContext ctx)
            {
                 ctx.Write(node.Last);
            }

            protected override SqlFetchLast CreateObject(SerializerContext ctx)
            {
                // The cast throws InvalidCastException when the read object is not a SqlKeyword.
                return new SqlFetchLast((SqlKeyword) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlFetchLast>
        {
            public Builder(SqlFetchLast origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return SqlConstants.FetchLast; } }

            /// <summary>
            /// A builder with an origin returns a tracked copy of that origin. Otherwise it builds
            /// a new node, and an ArgumentNullException from that path is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlFetchLast BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return (SqlFetchLast) SqlEmit.Instance.FetchLast(this.Comments);
                }
                catch (ArgumentNullException nullException)
                {
                    throw this.GetMissingMemberException(nullException);
                }
            }
        }
    }

    #pragma warning restore 0108, 1591, 1587
}
