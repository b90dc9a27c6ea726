/*
 * Holds a T-SQL option of a leading keyword, an equals operator and an on/off keyword as an
 * immutable tree node. Construction, validation, slots and serialization follow one order, keyword
 * then operator then value. The internal constructor rejects null members before the protected one
 * stores them. Edits differ from the node's own shape: Copy and the Builder work with an
 * OnOffKeyword enum value and turn it into a new SqlOnOffKeyword node through SqlEmit when a value
 * is supplied.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlFederatedService : TSqlCompound, ITSqlRemoveDataArchiveServerValue
    {
        public readonly Miberia.Transact.Sql.Ast.TSqlKeyword Federated_Service_Account;
        public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
        public readonly Miberia.AnsiSql.AST.SqlOnOffKeyword OnOff;
        public const string NodeName = "FederatedService";

        /// <summary>
        /// MemberValidation runs inside the this(...) arguments, before any field is set. It either
        /// throws or returns true, so federated_Service_Account is always forwarded.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlFederatedService(Miberia.Transact.Sql.Ast.TSqlKeyword federated_Service_Account, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff) : this(MemberValidation(federated_Service_Account, equal, onOff) ? federated_Service_Account : null, equal, onOff, 0) { }

        /// <summary>
        /// Names only the first null member in declaration order, so federated_Service_Account and
        /// onOff both null reports Federated_Service_Account.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.Transact.Sql.Ast.TSqlKeyword federated_Service_Account, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff) { var nullMember = federated_Service_Account == null ? "Federated_Service_Account" : equal == null ? "Equal" : onOff == null ? "OnOff" : null; if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TSqlFederatedService must not contain null members."); return true; }
        /// <summary>
        /// The int parameter only distinguishes this overload from the validating one. It stores
        /// the arguments unchecked and is what the serializer calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFederatedService(Miberia.Transact.Sql.Ast.TSqlKeyword federated_Service_Account, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, int __filler) : base(0)
        {
            this.Federated_Service_Account = federated_Service_Account;
            this.Equal = equal;
            this.OnOff = onOff;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFederatedService(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.Transact.Sql.Ast.TSqlKeyword federated_Service_Account, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlOnOffKeyword onOff) : base(ref locationInfo, false)
        {
            this.Federated_Service_Account = federated_Service_Account;
            this.Equal = equal;
            this.OnOff = onOff;
                }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFederatedService(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlFederatedService(Sequence<PlainAtom> text) : base(text) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlFederatedService(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlFederatedService(Zenletia.Common.AST.PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.FederatedService; } }

        /// <summary>
        /// Slot 0 is the leading keyword, 1 the operator and 2 the on/off keyword; any other index
        /// throws. SlotCount, Replace and the serializer depend on this order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Federated_Service_Account);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.OnOff);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlFederatedService, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Takes the value as a nullable enum, not a node. Null keeps the existing OnOff node. Any
        /// value builds a new one through SqlEmit with default Comments, so even passing the
        /// current value replaces the node, and the old node's comments are not carried over.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlFederatedService Copy(Miberia.AnsiSql.AST.OnOffKeyword? onOff = default(Miberia.AnsiSql.AST.OnOffKeyword?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateFederatedService(
                this.Federated_Service_Account,
                this.Equal,
                onOff == null? this.OnOff: AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOff.Value, default(Zenletia.Common.AST.Comments)));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes every child through the context, so unlike Copy the keyword and operator can be
        /// replaced as well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TSqlEmit.Instance.CreateFederatedService(ctx.Apply(Federated_Service_Account), ctx.Apply(Equal), ctx.Apply(OnOff)); }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlFederatedService, Builder>
        {
            protected override TSqlFederatedService CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TSqlFederatedService(ref location); }
            protected override TSqlFederatedService CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlFederatedService(text); }
            public override Builder CreateBuilder(TSqlFederatedService node) { return new Builder(node); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlFederatedService>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TSqlFederatedService node, SerializerContext ctx)
            {
                ctx.Write<TSqlKeyword>(node.Federated_Service_Account);
                ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.Equal);
                ctx.Write<Miberia.AnsiSql.AST.SqlOnOffKeyword>(node.OnOff);
            }
            protected override TSqlFederatedService CreateObject(SerializerContext ctx)
            {
                // The reads run left to right in the anonymous-type initializer, matching
                // WriteChildren's order of keyword, operator, on/off keyword. The name Delimiter
                // is only a label; position decides which child is which.
                var children = new { Keyword = ctx.Read(), Delimiter = ctx.Read(), OnOff = ctx.Read() };
                return new TSqlFederatedService((TSqlKeyword)children.Keyword, (Miberia.AnsiSql.AST.SqlOperator)children.Delimiter, (Miberia.AnsiSql.AST.SqlOnOffKeyword)children.OnOff, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlFederatedService>
        {
            /// <summary>
            /// Reads the enum from the origin's OnOff.Kind with a cast, so the builder keeps the
            /// value but not the original keyword node.
            /// </summary>
            public Builder(TSqlFederatedService origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.onOff = (Miberia.AnsiSql.AST.OnOffKeyword)origin.OnOff.Kind;
                }
            }
            public override int TypeId { get { return TSqlConstants.FederatedService; } }
            /// <summary>
            /// A non-nullable enum. With no origin and no assignment it holds the enum's default
            /// value, and the setter has no null case to reject.
            /// </summary>
            private Miberia.AnsiSql.AST.OnOffKeyword onOff;
            public Miberia.AnsiSql.AST.OnOffKeyword OnOff { get { return this.onOff; } set { this.onOff = value; SetModified(); } }
            /// <summary>
            /// OnOff converts to a nullable that always has a value, so a build from an origin
            /// always takes Copy's rebuild branch and creates a fresh keyword node, even when the
            /// value did not change. Without an origin, TSqlEmit builds from OnOff and Comments,
            /// and an ArgumentNullException is rethrown as GetMissingMemberException's result.
            /// </summary>
            protected override TSqlFederatedService BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(OnOff, this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.FederatedService(OnOff, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }


        private const long uniqueKey = 639276723841946172L;
    }
}
