/*
 * Holds a tree node made of a required Nulls keyword, an optional Not keyword and a required
 * Distinct keyword, and exposes them as three ordered child slots. Nodes come from the validating
 * internal constructors or from the serializer. Copy, Replace and the Builder make new nodes
 * through PgEmit, and NodeFactory makes error nodes. The slot order, the serializer's write order
 * and its read order are the same, so all three must change together. The Builder tracks only
 * whether Not is present, then either copies its origin or asks PgEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#region 'PgNullsDistinctOption' Node System

namespace Miberia.Pg.Sql.Ast
{
    #region Node Definition
    public partial class PgNullsDistinctOption
        : PgCompound, ISqlCreateIndexOption
    {
        public const string NodeName = "NullsDistinctOption";

        public readonly SqlKeyword Nulls;
        public readonly Option<SqlKeyword> Not;
        public readonly SqlKeyword Distinct;

        /// <summary>
        /// The conditional runs MemberValidation before chaining, so a null Nulls or Distinct
        /// throws before any field is set. Validation never returns false, so nulls is always what
        /// gets passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNullsDistinctOption(SqlKeyword nulls, Option<SqlKeyword> not, SqlKeyword distinct)
            : this(MemberValidation(nulls, distinct) ? nulls : default, not, distinct, default) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword nulls, SqlKeyword distinct)
        {
            // Nulls is checked first, so when both are null the exception names Nulls. Not is an
            // Option and is never checked here.
            var argName = default(string);
            if (nulls == null) { argName = "Nulls"; }
            else if (distinct == null) { argName = "Distinct"; }
            if (argName != null) throw new ArgumentNullException(argName, "PgNullsDistinctOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this constructor a signature apart from the validating one;
        /// it stores the members without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNullsDistinctOption(SqlKeyword nulls, Option<SqlKeyword> not, SqlKeyword distinct, int __filler)
            : base(0)
        {
            Nulls = nulls;
            Not = not;
            Distinct = distinct;
        }

        /// <summary>
        /// Same validation as the location-free overload, but the source location also goes to the
        /// base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNullsDistinctOption(SqlKeyword nulls, Option<SqlKeyword> not, SqlKeyword distinct, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nulls, distinct) ? nulls : default, not, distinct) { }

        [ExcludeFromCodeCoverage]
        protected PgNullsDistinctOption(ref LocationInfo locationInfo, SqlKeyword nulls, Option<SqlKeyword> not, SqlKeyword distinct)
            : base(ref locationInfo, false)
        {
            Nulls = nulls;
            Not = not;
            Distinct = distinct;
        }

        [ExcludeFromCodeCoverage]
        protected PgNullsDistinctOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PgNullsDistinctOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This and the text-based constructor are used by NodeFactory for error nodes; both leave
        /// the three members unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNullsDistinctOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PgNullsDistinctOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.NullsDistinctOption;
            }
        }

        /// <summary>
        /// Slot 0 is Nulls, 1 is Not and 2 is Distinct, matching SlotCount 3 and the serializer's
        /// order; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Nulls);
                case 1: return Not.Fill(ref slot);
                case 2: return slot.Fill(Distinct);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and makes builders over existing
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgNullsDistinctOption, Builder>
        {
            protected override PgNullsDistinctOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgNullsDistinctOption(ref location);
            }

            protected override PgNullsDistinctOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNullsDistinctOption(text);
            }

            public override Builder CreateBuilder(PgNullsDistinctOption node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgNullsDistinctOption, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
    }
    #endregion

    #region Serialization
    partial class PgNullsDistinctOption
    {
        private const long uniqueKey = 639_276_723_731_706_413L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<PgNullsDistinctOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PgNullsDistinctOption node, SerializerContext ctx)
            {
                ctx.Write(node.Nulls);
                node.Not.Serialize(ctx);
                ctx.Write(node.Distinct);
            }

            /// <summary>
            /// Reads the members in the order WriteChildren wrote them. The trailing default
            /// selects the int-filler constructor, so read data skips MemberValidation.
            /// </summary>
            protected override PgNullsDistinctOption CreateObject(SerializerContext ctx)
            {
                return new PgNullsDistinctOption(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlKeyword>
                        .Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    default);
            }
        }
    }
    #endregion

    #region Operations
    partial class PgNullsDistinctOption
    {
        [ExcludeFromCodeCoverage]
        public PgNullsDistinctOption Copy(bool? not = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null not keeps the current Not, true supplies a fresh Not keyword and false
            // empties it. For example, Copy(false) on a node with Not yields one without it. Nulls
            // and Distinct are always taken from this node.
            var ret = PgEmit.Instance.CreateNullsDistinctOption(
                this.Nulls,
                not.HasValue ? not.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Not) : Option.Empty : this.Not,
                this.Distinct
            );
            // Registers the new node against the optional tracker source.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
    }
    #endregion

    #region Replacing
    partial class PgNullsDistinctOption
    {
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each member through the replacer context in slot order and builds a new node
            // from the results.
            return PgEmit.Instance.CreateNullsDistinctOption(
                ctx.Apply(Nulls),
                ctx.Apply(Not),
                ctx.Apply(Distinct)
            );
        }
    }
    #endregion

    #region Builder
    partial class PgNullsDistinctOption
    {
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PgNullsDistinctOption>
        {
            /// <summary>
            /// Null when there is no origin or the origin has no Not keyword, and true when the
            /// origin has one.
            /// </summary>
            private Nullable<bool> not;

            public Builder(PgNullsDistinctOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Not.HasValue) { not = origin.Not.HasValue; }
                }
            }

            public override int TypeId { get { return PgConstants.NullsDistinctOption; } }

            public Nullable<bool> Not
            {
                get { return not; }
                // Marks the builder modified on every set, even when the value is unchanged.
                set { not = value; SetModified(); }
            }

            protected override PgNullsDistinctOption BuildImpl()
            {
                if (Origin != null)
                {
                    // The nullable flag goes straight into Copy, so a flag still null keeps the
                    // origin's Not, and setting it to false removes it.
                    return Origin.Copy(
                    not,
                    CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // Without an origin, only the flag and the collected comments reach
                        // PgEmit. An ArgumentNullException from that call is rethrown through
                        // GetMissingMemberException.
                        return PgEmit.Instance.NullsDistinctOption(
                            not,
                            Comments
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
    #endregion

}
#endregion
