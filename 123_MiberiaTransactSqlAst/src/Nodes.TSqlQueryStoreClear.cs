/*
 * Defines the immutable node for a query store CLEAR option, with a required CLEAR keyword and an
 * optional ALL keyword. Its internal constructors validate Clear before chaining, its protected
 * ones assign directly, and the others build error or text-only nodes. Copy maps a nullable bool
 * onto the ALL keyword, Replace rebuilds the children through a replacer context, and GetSlot
 * exposes both children in order.
 */
namespace Miberia.Transact.Sql.Ast
{
    using global::Zenletia.Common.AST;

    public partial class TSqlQueryStoreClear : TSqlCompound, ITSqlQueryStoreOption
    {
        public const string NodeName = "QueryStoreClear";
        private static TSqlQueryStoreClear.NodeFactory factory;
        private const long uniqueKey = 639276723841958709L;
        public readonly TSqlKeyword Clear;
        public readonly Option<global::Miberia.AnsiSql.AST.SqlKeyword> All;
        /// <summary>
        /// Returns true or throws ArgumentNullException naming Clear, so it can gate the value
        /// inside a constructor initializer.
        /// </summary>
        private static bool MemberValidation(TSqlKeyword clear)
        {
            {
                string argument;
                if (clear == null)
                {
                    argument = "Clear";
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
                    throw new global::System.ArgumentNullException(argument, "TSqlQueryStoreClear must not contain null members.");
                }
            }
        }

        internal TSqlQueryStoreClear(TSqlKeyword clear, Option<global::Miberia.AnsiSql.AST.SqlKeyword> all)
            : this(MemberValidation(clear) ? clear : null, all, 0)
        {
        }

        /// <summary>
        /// Skips validation; the int parameter only selects this overload, which the serializer
        /// uses.
        /// </summary>
        protected TSqlQueryStoreClear(TSqlKeyword clear, Option<global::Miberia.AnsiSql.AST.SqlKeyword> all, int __filler) : base(0)
        {
            Clear = clear;
            All = all;
        }

        internal TSqlQueryStoreClear(TSqlKeyword clear, Option<global::Miberia.AnsiSql.AST.SqlKeyword> all, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(clear) ? clear : null, all)
        {
        }

        protected TSqlQueryStoreClear(ref global::Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword clear, Option<global::Miberia.AnsiSql.AST.SqlKeyword> all) : base(ref locationInfo, isError: false)
        {
            Clear = clear;
            All = all;
        }

        protected TSqlQueryStoreClear(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlQueryStoreClear(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node with a location and no members.
        /// </summary>
        protected internal TSqlQueryStoreClear(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        protected TSqlQueryStoreClear(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return global::Miberia.Transact.Sql.Ast.TSqlConstants.QueryStoreClear;
            }
        }

        /// <summary>
        /// Slot order is Clear then All, giving two slots to match SlotCount; the All option fills
        /// the slot itself, and other indices throw.
        /// </summary>
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Clear);
                case 1: return All.Fill(ref slot);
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

        public static global::Zenletia.Common.AST.Factory<TSqlQueryStoreClear, Builder> Factory
        {
            get
            {
                // Lazily created once and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Clear is always kept, and all maps three ways: null keeps this.All, true emits the ALL
        /// keyword, and false emits an empty option. For example, a node holding ALL loses the
        /// keyword when copied with false, but keeps it when copied with no argument.
        /// </summary>
        public TSqlQueryStoreClear Copy(global::System.Nullable<bool> all = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TSqlEmit.Instance.CreateQueryStoreClear(Clear, all : all.HasValue ? all.Value ? (global::Miberia.AnsiSql.AST.SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.All : Zenletia.Common.AST.Option.Empty : this.All);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children go through the replacer context, and no copy tracking is recorded.
            return TSqlEmit.Instance.CreateQueryStoreClear(clear : ctx.Apply(Clear), all : ctx.Apply(All));
        }

        private class NodeFactory : global::Zenletia.Common.AST.Factory<TSqlQueryStoreClear, Builder>
        {
            protected override TSqlQueryStoreClear CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                // Uses the location-only constructor, which marks the node as an error.
                return new TSqlQueryStoreClear(ref location);
            }

            protected override TSqlQueryStoreClear CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                // Builds a text-only node from the raw atoms.
                return new TSqlQueryStoreClear(text);
            }

            public override Builder CreateBuilder(TSqlQueryStoreClear node)
            {
                return new Builder(node);
            }
        }
    }
}
