/*
 * Defines the immutable syntax node that pairs a required keyword-equal-number child with an
 * optional retention-period keyword. The internal constructors validate the required child before
 * chaining. The protected ones, taking a filler int or a location, assign fields directly, and the
 * rest build error or text-only nodes. GetSlot and SlotCount expose the two children in a fixed
 * order, and Copy and Replace produce new nodes through TSqlEmit. A lazily created NodeFactory
 * supplies builders and error nodes.
 */
namespace Miberia.Transact.Sql.Ast
{
    using global::Zenletia.Common.AST;

    public partial class TSqlQueryCapturePolicyOptionList : TSqlCompound
    {
        public const string NodeName = "QueryCapturePolicyOptionList";
        private static TSqlQueryCapturePolicyOptionList.NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723841957511L;
        public readonly TSqlKeywordEqualNumber KeywordEqualNumber;
        public readonly Option<TSqlRetentionPeriodKeyword> DaysHours;
        /// <summary>
        /// Returns true or throws, never false, so callers can use it inside a conditional in a
        /// constructor initializer; the exception's parameter name is the member that was null.
        /// </summary>
        private static bool MemberValidation(TSqlKeywordEqualNumber keywordEqualNumber)
        {
            {
                string argument;
                if (keywordEqualNumber == null)
                {
                    argument = "KeywordEqualNumber";
                }
                else
                {
                    argument = null;
                }
                if (argument is null)
                {
                    return true;
                }
                else
                {
                    throw new global::System.ArgumentNullException(argument, "TSqlQueryCapturePolicyOptionList must not contain null members.");
                }
            }
        }

        internal TSqlQueryCapturePolicyOptionList(TSqlKeywordEqualNumber keywordEqualNumber, Option<TSqlRetentionPeriodKeyword> daysHours)
            : this(MemberValidation(keywordEqualNumber) ? keywordEqualNumber : null, daysHours, 0)
        {
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; it assigns
        /// without checks and is the constructor the serializer calls.
        /// </summary>
        protected TSqlQueryCapturePolicyOptionList(TSqlKeywordEqualNumber keywordEqualNumber, Option<TSqlRetentionPeriodKeyword> daysHours, int __filler) : base(0)
        {
            KeywordEqualNumber = keywordEqualNumber;
            DaysHours = daysHours;
        }

        internal TSqlQueryCapturePolicyOptionList(TSqlKeywordEqualNumber keywordEqualNumber, Option<TSqlRetentionPeriodKeyword> daysHours, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keywordEqualNumber) ? keywordEqualNumber : null, daysHours)
        {
        }

        protected TSqlQueryCapturePolicyOptionList(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeywordEqualNumber keywordEqualNumber, Option<TSqlRetentionPeriodKeyword> daysHours) : base(ref locationInfo, isError: false)
        {
            KeywordEqualNumber = keywordEqualNumber;
            DaysHours = daysHours;
        }

        protected TSqlQueryCapturePolicyOptionList(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlQueryCapturePolicyOptionList(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node that has a location but no members set.
        /// </summary>
        protected internal TSqlQueryCapturePolicyOptionList(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        protected TSqlQueryCapturePolicyOptionList(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return global::Miberia.Transact.Sql.Ast.TSqlConstants.QueryCapturePolicyOptionList;
            }
        }

        /// <summary>
        /// Index 0 is the keyword member and index 1 the DaysHours option, which fills the slot
        /// itself; any other index throws, so this switch must agree with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(KeywordEqualNumber);
                case 1: return DaysHours.Fill(ref slot);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        public static global::Zenletia.Common.AST.Factory<TSqlQueryCapturePolicyOptionList, Builder> Factory
        {
            get
            {
                // Created on first access and kept in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep the current members. Because daysHours is a nullable Option, passing
        /// any Option, even an empty one, replaces DaysHours, while omitting it keeps the current
        /// one.
        /// </summary>
        public TSqlQueryCapturePolicyOptionList Copy(TSqlKeywordEqualNumber keywordEqualNumber = null, global::System.Nullable<Option<TSqlRetentionPeriodKeyword>> daysHours = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TSqlEmit.Instance.CreateQueryCapturePolicyOptionList(keywordEqualNumber ?? KeywordEqualNumber, daysHours ?? DaysHours);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each member passes through the replacer context and a new node is emitted; unlike
            // Copy, no copy tracking is done here.
            return TSqlEmit.Instance.CreateQueryCapturePolicyOptionList(keywordEqualNumber : ctx.Apply(KeywordEqualNumber), daysHours : ctx.Apply(DaysHours));
        }

        private class NodeFactory : global::Zenletia.Common.AST.Factory<TSqlQueryCapturePolicyOptionList, Builder>
        {
            protected override TSqlQueryCapturePolicyOptionList CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlQueryCapturePolicyOptionList(ref location);
            }

            protected override TSqlQueryCapturePolicyOptionList CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlQueryCapturePolicyOptionList(text);
            }

            public override Builder CreateBuilder(TSqlQueryCapturePolicyOptionList node)
            {
                return new Builder(node);
            }
        }
    }
}
