/*
 * Represents a Transact SQL NonTransactedAccess option as an immutable syntax node with three
 * children: a keyword, an equals operator and a value keyword. Nodes come from four sources:
 * validating constructors, error-node constructors called by the nested factory, the serializer,
 * and the Builder. The Builder exposes only the value keyword and either copies an existing node
 * or asks TSqlEmit to emit a new one. GetSlot and SlotCount expose the children by position 0 to
 * 2, and WriteChildren, CreateObject and Replace all follow that same order.
 */
using System;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// An AST node representing NonTransactedAccess in Transact SQL
    /// </summary>
    public class TSqlNonTransactedAccess: TSqlCompound, ITSqlFilestreamOption
    {

        /// <summary>
        /// The content of the field "Non_Transacted_Access"
        /// </summary>
        public readonly TSqlKeyword Non_Transacted_Access;

        /// <summary>
        /// The content of the field "Equal"
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// The content of the field "Keyword"
        /// </summary>
        public readonly TSqlNonTransactedAccessKeyword Keyword;


        public const string NodeName = "NonTransactedAccess";

        /// <summary>
        /// The factory object to create nodes of type TSqlNonTransactedAccess
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlNonTransactedAccess, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Backing field for Factory; the getter creates the NodeFactory on first access and reuses
        /// it afterwards.
        /// </summary>
        private static NodeFactory factory;

#region "Constructors"

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained call, before any field
        /// is assigned, so a null child throws instead of producing a node. Because it only ever
        /// returns true, the ternary always passes non_Transacted_Access through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal TSqlNonTransactedAccess(TSqlKeyword non_Transacted_Access, SqlOperator equal, TSqlNonTransactedAccessKeyword keyword)
            : this(MemberValidation(non_Transacted_Access, equal, keyword) ? non_Transacted_Access : null, equal, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword non_Transacted_Access, SqlOperator equal, TSqlNonTransactedAccessKeyword keyword)
        {
            // Checks in field order and reports only the first null, e.g. a null equal together
            // with a null keyword raises an exception naming "Equal".
            string nullMemberName = non_Transacted_Access == null ? "Non_Transacted_Access" : equal == null ? "Equal" : keyword == null ? "Keyword" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlNonTransactedAccess must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this unvalidated overload from the
        /// validating one with the same three children; the serializer's CreateObject calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected TSqlNonTransactedAccess(TSqlKeyword non_Transacted_Access, SqlOperator equal, TSqlNonTransactedAccessKeyword keyword, int __filler)
        : base(0)
        {
            this.Non_Transacted_Access = non_Transacted_Access;
            this.Equal = equal;
            this.Keyword = keyword;

        }

        /// <summary>
        /// Uses the same validation trick as the first constructor, but also records the source
        /// location and passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]

        internal TSqlNonTransactedAccess(TSqlKeyword non_Transacted_Access, SqlOperator equal, TSqlNonTransactedAccessKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(non_Transacted_Access, equal, keyword) ? non_Transacted_Access : null, equal, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlNonTransactedAccess(ref LocationInfo locationInfo, TSqlKeyword non_Transacted_Access, SqlOperator equal, TSqlNonTransactedAccessKeyword keyword)
        : base(ref locationInfo, false)
        {
            this.Non_Transacted_Access = non_Transacted_Access;
            this.Equal = equal;
            this.Keyword = keyword;

        }

        /// <summary>
        /// Leaves all three children null; the flag decides whether the base treats the node as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlNonTransactedAccess(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor called by NodeFactory for a run of text; no child is assigned, so
        /// all three stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]

        protected internal TSqlNonTransactedAccess(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor called by NodeFactory: it always passes isError true and assigns
        /// no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlNonTransactedAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]

        protected TSqlNonTransactedAccess(PlainAtom node)
            : base(node)
        {
        }

#endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.NonTransactedAccess;
            }
        }

        /// <summary>
        /// Maps slots 0, 1 and 2 to Non_Transacted_Access, Equal and Keyword; any other index,
        /// negative ones included, throws ArgumentException. This order must agree with SlotCount,
        /// WriteChildren and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Non_Transacted_Access);
                case 1:
                    return slot.Fill(this.Equal);
                case 2:
                    return slot.Fill(this.Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlNonTransactedAccess, Builder>
        {
            protected override TSqlNonTransactedAccess CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlNonTransactedAccess(ref location);
            }

            protected override TSqlNonTransactedAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlNonTransactedAccess(text);
            }

            public override Builder CreateBuilder(TSqlNonTransactedAccess node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Builder class is used to create instances of TSqlNonTransactedAccess
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlNonTransactedAccess>
        {
            /// <summary>
            /// Starting from an existing node preloads its Keyword, so building without changes
            /// copies the same value.
            /// </summary>
            public Builder(TSqlNonTransactedAccess origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId => TSqlConstants.NonTransactedAccess;

            TSqlNonTransactedAccessKeyword keyword;
            public TSqlNonTransactedAccessKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    // Null is rejected only for a fresh builder; with an origin, null is accepted
                    // and makes Copy keep the origin's Keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the other two children are taken from it through Copy. Without one,
            /// TSqlEmit builds the node from keyword and Comments, and an ArgumentNullException,
            /// for example when Keyword was never set, is replaced by the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TSqlNonTransactedAccess BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.NonTransactedAccess(keyword, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlNonTransactedAccess>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in the same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlNonTransactedAccess node, SerializerContext ctx)
            {
                ctx.Write(node.Non_Transacted_Access);
                ctx.Write(node.Equal);
                ctx.Write(node.Keyword);
            }

            protected override TSqlNonTransactedAccess CreateObject(SerializerContext ctx)
            {
                return new TSqlNonTransactedAccess((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (TSqlNonTransactedAccessKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723841952591L;


        /// <summary>
        /// Create a copy of this TSqlNonTransactedAccess, optionally with some modifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNonTransactedAccess Copy(TSqlNonTransactedAccessKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword means keep the current one: Copy() with no arguments gives a node
            // with the same three children, while Copy(k) replaces only Keyword; the copy is then
            // registered through TrackCopy.
            var result = TSqlEmit.Instance.CreateNonTransactedAccess(this.Non_Transacted_Access, this.Equal, keyword == null ? this.Keyword : keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node after passing each child through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateNonTransactedAccess(
                    ctx.Apply<TSqlKeyword>(this.Non_Transacted_Access),
                    ctx.Apply<SqlOperator>(this.Equal),
                    ctx.Apply<TSqlNonTransactedAccessKeyword>(this.Keyword)
                );
        }

    }
}
