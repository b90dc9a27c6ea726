/*
 * Defines the immutable OraUsageQueue node, which keeps a required Usage keyword, an optional
 * Queue keyword and an optional UsageName in readonly fields. The internal constructors check that
 * Usage is not null and then delegate to protected constructors that only assign fields. The
 * error-node constructors set no children. GetSlot and SlotCount expose the children by index, and
 * Copy and Replace build new nodes through OraEmit.Instance rather than changing this one.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public partial class OraUsageQueue : OraCompound
    {
        #region Node
        #region NodeDefinition
        public readonly SqlKeyword Usage;

        public readonly Option<SqlKeyword> Queue;

        public readonly Option<SqlName> UsageName;

        public const string NodeName = "UsageQueue";

        static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723780852986L;
        #endregion
        #region Constructors
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always yields usage.
        /// The conditional makes the null check run before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUsageQueue(SqlKeyword usage, Option<SqlKeyword> queue, Option<SqlName> usageName)
            : this (MemberValidation(usage) ? usage : null, queue, usageName, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword usage)
        {
            var nullMember = usage == null ? "Usage" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "OraUsageQueue must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this overload, which skips validation and is the one the
        /// Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUsageQueue(SqlKeyword usage, Option<SqlKeyword> queue, Option<SqlName> usageName, int __filler)
            : base ( 0 )
        {
            this.Usage = usage;
            this.Queue = queue;
            this.UsageName = usageName;
        }

        [ExcludeFromCodeCoverage]
        internal OraUsageQueue(SqlKeyword usage, Option<SqlKeyword> queue, Option<SqlName> usageName, ref LocationInfo locationInfo)
            : this ( ref locationInfo, MemberValidation(usage) ? usage : null, queue, usageName)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so the result is a normal node that carries a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUsageQueue(ref LocationInfo locationInfo, SqlKeyword usage, Option<SqlKeyword> queue, Option<SqlName> usageName)
            : base (ref locationInfo, false)
        {
            this.Usage = usage;
            this.Queue = queue;
            this.UsageName = usageName;
        }

        [ExcludeFromCodeCoverage]
        protected OraUsageQueue(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraUsageQueue(Sequence<PlainAtom> text)
            : base (text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, and NodeFactory uses this constructor for location-only
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUsageQueue(ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraUsageQueue(PlainAtom node)
            : base (node)
        {
        }
        #endregion

        #region NodeAbstractMembers
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.UsageQueue; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 2 map to Usage, Queue and UsageName and must stay matched with
            // SlotCount; the optional children fill the slot through their own Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(Usage);
                case 1:
                    return Queue.Fill(ref slot);
                case 2:
                    return UsageName.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #region NodeInstanceAccessors
        [ExcludeFromCodeCoverage]
        public static Factory<OraUsageQueue, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get { return OraUsageQueue.factory ?? (OraUsageQueue.factory = new NodeFactory()); }
        }
        #endregion

        #region NodeMethods
        [ExcludeFromCodeCoverage]
        public OraUsageQueue Copy(Nullable<bool> queue = null, Nullable<Option<SqlName>> usageName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A queue of true gives the Queue keyword, false gives an empty option, and null keeps
            // the current Queue. A null usageName keeps UsageName, and Usage is always kept. For
            // example, Copy(false) drops Queue and keeps the other two children.
            var result = OraEmit.Instance.CreateUsageQueue(Usage, queue.HasValue ? queue.Value ? (Option<SqlKeyword>)(SqlKeyword) AnsiSql.AST.Keyword.Queue : (Option<SqlKeyword>)Option.Empty : Queue, usageName.HasValue ? usageName.Value : UsageName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the optional ones, goes through ctx.Apply, and a new node is
            // created from the results.
            return OraEmit.Instance.CreateUsageQueue(ctx.Apply(this.Usage),  ctx.Apply(this.Queue),  ctx.Apply(this.UsageName));
        }
        #endregion
        #endregion
        #endregion
    }
}
