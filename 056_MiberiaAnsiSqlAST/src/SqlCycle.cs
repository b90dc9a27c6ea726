/*
 * Represents the CYCLE option of a sequence generator as an immutable tree node with an optional
 * No keyword and a required Cycle keyword. Nodes come from the checking internal constructors,
 * from the lazily cached Factory and its error-node overloads, from Copy and Replace through
 * SqlEmit, or from Builder, which only tracks whether No is present. The Serializer writes No and
 * then Cycle, and reads them back in that same order, so those two methods must change together.
 * Tree walkers reach the two children through GetSlot as slots 0 and 1.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlCycle : SqlSequenceGeneratorCycleOption
    {
        /// <summary>
        /// Optional member: an empty Option is allowed, and MemberValidation does not check it,
        /// unlike Cycle.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword Cycle;

        public const string NodeName = "Cycle";

        private static SqlCycle.NodeFactory factory;
        private const long uniqueKey = 639276723485221965L;

        /// <summary>
        /// Runs inside the constructor initializer, so the null check happens before the chained
        /// constructor stores anything. It returns true or throws, so the conditional in the
        /// callers always passes no through unchanged. The exception reports NodeName as its
        /// parameter name, not a member name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword cycle) => cycle == null ? throw new ArgumentNullException(NodeName, "SqlCycle must not contain null members.") : true;

        [ExcludeFromCodeCoverage]
        internal SqlCycle(Option<SqlKeyword> no, SqlKeyword cycle) : this(MemberValidation(cycle) ? no : default, cycle, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlCycle(Option<SqlKeyword> no, SqlKeyword cycle, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cycle) ? no : default, cycle) { }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the internal one
        /// with the same member types. The Serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCycle(Option<SqlKeyword> no, SqlKeyword cycle, int __filler)
          : base(0)
        {
            this.No = no;
            this.Cycle = cycle;
        }

        /// <summary>
        /// Passes isError false to the base, so this builds a valid node with position information.
        /// The error constructors below leave both members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCycle(ref LocationInfo locationInfo, Option<SqlKeyword> no, SqlKeyword cycle)
          : base(ref locationInfo, false)
        {
            this.No = no;
            this.Cycle = cycle;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCycle(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCycle(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true, and No and Cycle stay at their defaults.
        /// NodeFactory.CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCycle(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCycle(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Cycle;

        /// <summary>
        /// Children come out in a fixed order. Index 0 delegates to No.Fill, which handles the
        /// empty Option itself, and index 1 fills Cycle as an Atom. Any index outside 0..1, the
        /// range given by SlotCount, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return this.No.Fill(ref slot);
            if (index == 1)
                return slot.Fill((Atom)this.Cycle);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCycle, SqlCycle.Builder> Factory => SqlCycle.factory ?? (SqlCycle.factory = new SqlCycle.NodeFactory());

        /// <summary>
        /// The no argument picks the new No member: null keeps this.No, true puts in Keyword.No,
        /// and false leaves it empty. Cycle is always carried over, so Copy(false) on a node that
        /// has No yields the same node without it. TrackCopy registers the new node with
        /// trackerTokenSource before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCycle Copy(bool? no = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlCycle node = SqlEmit.Instance.CreateCycle(no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.No : (Option<SqlKeyword>)Option.Empty) : this.No, this.Cycle);
            this.TrackCopy((Compound)node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and builds a fresh node from the
            // results, because the readonly fields cannot be changed in place.
            return (Compound)SqlEmit.Instance.CreateCycle(ctx.Apply<SqlKeyword>(this.No), ctx.Apply<SqlKeyword>(this.Cycle));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCycle, SqlCycle.Builder>
        {
            protected override SqlCycle CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCycle(ref location);
            }

            protected override SqlCycle CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCycle(text);
            }

            public override SqlCycle.Builder CreateBuilder(SqlCycle node)
            {
                return new SqlCycle.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlCycle>
        {
            /// <summary>
            /// Serialization key for this node type, taken from the class constant.
            /// </summary>
            public override long Key => SqlCycle.uniqueKey;

            protected override void WriteChildren(SqlCycle node, SerializerContext ctx)
            {
                // Must match the read order in CreateObject: the optional No is written through
                // its own Serialize, and Cycle follows.
                node.No.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.Cycle);
            }

            protected override SqlCycle CreateObject(SerializerContext ctx)
            {
                // Reads No and then Cycle, and calls the unchecked constructor, so
                // MemberValidation does not run on deserialized data.
                return new SqlCycle((Option<SqlKeyword>)Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCycle>
        {
            /// <summary>
            /// Three states: null leaves No as it is on the origin, or unset when there is no
            /// origin; true means present; false means absent.
            /// </summary>
            private bool? no;

            public Builder(SqlCycle origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                // HasValue is true inside this branch, so no becomes true. An origin without No
                // leaves no null, which Copy treats as keeping the existing empty Option.
                if (origin.No.HasValue)
                    this.no = new bool?(origin.No.HasValue);
            }

            public override int TypeId => SqlConstants.Cycle;

            public bool? No
            {
                get => this.no;
                set
                {
                    this.no = value;
                    this.SetModified();
                }
            }

            protected override SqlCycle BuildImpl()
            {
                // With an origin, builds a copy in which only the No choice can change, tracked
                // with this builder's token. Otherwise SqlEmit builds a new node with the
                // builder's comments, and an ArgumentNullException becomes the builder's
                // missing-member exception.
                if (this.Origin != null)
                    return this.Origin.Copy(this.no, this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.Cycle(this.no, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
