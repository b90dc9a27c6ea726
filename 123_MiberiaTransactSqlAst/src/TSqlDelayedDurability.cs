/*
 * Holds a T-SQL option of three tokens, a leading keyword, an equals operator and a value keyword,
 * as an immutable tree node. The internal constructor rejects null members before the protected
 * one stores them. The location and text constructors make nodes tied to source positions, or
 * error nodes whose children stay empty. One order, keyword then operator then value, drives
 * GetSlot, Replace, serialization and the TSqlEmit calls, and the nested Builder lets only the
 * value keyword change.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDelayedDurability : TSqlCompound, ITSqlOptionSpec
    {
        /// <summary>
        /// Readonly and assigned only by constructors, so a node never changes once built; any edit
        /// yields a new node through Copy, Replace or Builder. On nodes made by the error or text
        /// constructors all three stay null.
        /// </summary>
        public readonly Miberia.Transact.Sql.Ast.TSqlKeyword Delayed_Durability;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
        public readonly Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword Keyword;
        public const string NodeName = "DelayedDurability";

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so the check happens before
        /// any field is assigned. It either throws or returns true, so the ternary always forwards
        /// delayed_Durability and its null branch is never reached.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDelayedDurability(Miberia.Transact.Sql.Ast.TSqlKeyword delayed_Durability, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword keyword) : this(MemberValidation(delayed_Durability, equal, keyword) ? delayed_Durability : null, equal, keyword, 0) { }

        /// <summary>
        /// Tests the members in declaration order and reports only the first null one: with equal
        /// and keyword both null, the ArgumentNullException names Equal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.Transact.Sql.Ast.TSqlKeyword delayed_Durability, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword keyword) { var nullMember = delayed_Durability == null ? "Delayed_Durability" : equal == null ? "Equal" : keyword == null ? "Keyword" : null; if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TSqlDelayedDurability must not contain null members."); return true; }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating internal one
        /// with the same three node types. It stores the arguments without a null check, and the
        /// serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDelayedDurability(Miberia.Transact.Sql.Ast.TSqlKeyword delayed_Durability, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword keyword, int __filler) : base(0)
        {
            this.Delayed_Durability = delayed_Durability;
            this.Equal = equal;
            this.Keyword = keyword;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDelayedDurability(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Transact.Sql.Ast.TSqlKeyword delayed_Durability, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword keyword) : base(ref locationInfo, false)
        {
            this.Delayed_Durability = delayed_Durability;
            this.Equal = equal;
            this.Keyword = keyword;
                }
        /// <summary>
        /// Leaves all three children null; the flag decides whether the base treats the node as an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDelayedDurability(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDelayedDurability(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDelayedDurability(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDelayedDurability(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.DelayedDurability; } }

        /// <summary>
        /// Maps slot 0 to the leading keyword, 1 to the operator and 2 to the value keyword; any
        /// other index, negatives included, throws ArgumentException. This order must stay in step
        /// with SlotCount, Replace and the serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Delayed_Durability);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.Keyword);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlDelayedDurability, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Only the value keyword can be swapped, and a null argument keeps the current one, so
        /// Copy can never clear it. The keyword token and operator are passed on as the same
        /// instances, and the result goes to TrackCopy with trackerTokenSource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDelayedDurability Copy(Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateDelayedDurability(
                this.Delayed_Durability,
                this.Equal,
                (keyword == null)?this.Keyword: keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TSqlEmit.Instance.CreateDelayedDurability(ctx.Apply(Delayed_Durability), ctx.Apply(Equal), ctx.Apply(Keyword)); }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDelayedDurability, Builder>
        {
            protected override TSqlDelayedDurability CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TSqlDelayedDurability(ref location); }
            protected override TSqlDelayedDurability CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlDelayedDurability(text); }
            public override Builder CreateBuilder(TSqlDelayedDurability node) { return new Builder(node); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlDelayedDurability>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TSqlDelayedDurability node, SerializerContext ctx)
            {
                ctx.Write<TSqlKeyword>(node.Delayed_Durability);
                ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.Equal);
                ctx.Write<Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword>(node.Keyword);
            }
            protected override TSqlDelayedDurability CreateObject(SerializerContext ctx)
            {
                // Anonymous-type members are initialized left to right, so the three reads follow
                // the order WriteChildren wrote them. The member names do not match the fields;
                // only the position counts.
                var children = new { Keyword = ctx.Read(), Expression = ctx.Read(), OptionDecl = ctx.Read() };
                return new TSqlDelayedDurability((TSqlKeyword)children.Keyword, (Miberia.AnsiSql.AST.SqlOperator)children.Expression, (Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword)children.OptionDecl, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDelayedDurability>
        {
            public Builder(TSqlDelayedDurability origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId { get { return TSqlConstants.DelayedDurability; } }
            private Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword keyword;
            /// <summary>
            /// Null is refused only when there is no origin. With an origin, a null keyword makes
            /// BuildImpl keep the origin's keyword, because Copy treats null as unchanged.
            /// </summary>
            public Miberia.Transact.Sql.Ast.TSqlDelayedDurabilityKeyword Keyword { get { return this.keyword; } set { if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "Keyword value can't be null."); this.keyword = value; SetModified(); } }
            /// <summary>
            /// With an origin, the result is a copy of it carrying this builder's keyword.
            /// Otherwise TSqlEmit builds a fresh node from the keyword and Comments, and an
            /// ArgumentNullException from it is rethrown as the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override TSqlDelayedDurability BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Keyword, this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.DelayedDurability(Keyword, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }


        private const long uniqueKey = 639276723841943860L;
    }
}
