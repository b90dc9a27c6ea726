/*
 * Immutable syntax node made of two required keywords around an optional system keyword, followed
 * by an optional for-clause. The public constructors check the required keywords, while a
 * protected overload taking a filler int skips that check for the serializer. GetSlot, the
 * serializer and the OraEmit calls in Copy and Replace all use the four members in the same order.
 * A lazily built factory supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraComputeStatistics : OraPhysicalAttributesItem    {
        public readonly SqlKeyword Compute;
        public readonly Option<SqlKeyword> System;
        public readonly SqlKeyword Statistics;
        public readonly Option<OraForClause> ForClause;
        public const string NodeName = "ComputeStatistics";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723778360298L;
        internal OraComputeStatistics(
            SqlKeyword compute, 
            Option<SqlKeyword> system, 
            SqlKeyword statistics, 
            Option<OraForClause> forClause)
            : this(
            (MemberValidation(compute, statistics) ? compute : null), 
            system, 
            statistics, 
            forClause, 
            0)
        {
        }

        /// <summary>
        /// Compute is checked first, so when both are null the exception names Compute; the method
        /// returns true only so it can sit inside constructor-initializer expressions.
        /// </summary>
        private static bool MemberValidation(SqlKeyword compute, SqlKeyword statistics)
        {
            var missed = compute == null ? "Compute" : statistics == null ? "Statistics" : null;
            if (missed != null)
                throw new ArgumentNullException(missed, "OraComputeStatistics must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The filler argument only selects this unchecked overload; system and forClause are
        /// optional and never checked.
        /// </summary>
        protected OraComputeStatistics(
            SqlKeyword compute, 
            Option<SqlKeyword> system, 
            SqlKeyword statistics, 
            Option<OraForClause> forClause, 
            int __filler)
            : base(0)
        {
            this.Compute = compute;
            this.System = system;
            this.Statistics = statistics;
            this.ForClause = forClause;
        }

        /// <summary>
        /// Location-carrying form: same check, then the protected location constructor with isError
        /// false.
        /// </summary>
        internal OraComputeStatistics(
            SqlKeyword compute, 
            Option<SqlKeyword> system, 
            SqlKeyword statistics, 
            Option<OraForClause> forClause, 
            ref LocationInfo locationInfo)
            : this(
            ref locationInfo, 
            (MemberValidation(compute, statistics) ? compute : null), 
            system, 
            statistics, 
            forClause)
        {
        }

        protected OraComputeStatistics(
            ref LocationInfo locationInfo, 
            SqlKeyword compute, 
            Option<SqlKeyword> system, 
            SqlKeyword statistics, 
            Option<OraForClause> forClause)
            : base(ref locationInfo, false)
        {
            this.Compute = compute;
            this.System = system;
            this.Statistics = statistics;
            this.ForClause = forClause;
        }

        protected OraComputeStatistics(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        protected internal OraComputeStatistics(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error-node constructor used by the factory: a location and no members.
        /// </summary>
        protected internal OraComputeStatistics(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected OraComputeStatistics(PlainAtom node) : base(node) { }
        protected override int AstType { get { return OraConstants.ComputeStatistics; } }
        /// <summary>
        /// Slots 0 to 3 are Compute, System, Statistics and ForClause in that order; the optional
        /// members fill their slot themselves, and any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Compute);
            case 1: return this.System.Fill(ref slot);
            case 2: return slot.Fill(this.Statistics);
            case 3: return this.ForClause.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 4; } }
        public static Zenletia.Common.AST.Factory<OraComputeStatistics, OraComputeStatistics.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Each null argument keeps the current member, and Compute and Statistics are always
        /// reused from this node; because forClause is a nullable Option, an empty Option clears
        /// the for-clause while null keeps it.
        /// </summary>
        public OraComputeStatistics Copy(
            bool? system = null, 
            Option<OraForClause>? forClause = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(system: true) puts in the System keyword, Copy(system: false) leaves
            // it empty, and Copy() keeps this.System as it is.
            OraComputeStatistics result = OraEmit.Instance.CreateComputeStatistics(
                this.Compute, 
                system == null ? this.System : (system.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.System : (Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty), 
                this.Statistics, 
                forClause == null ? this.ForClause : forClause.Value);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every member, optional ones included, goes through the context before the node is
        /// emitted again.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateComputeStatistics(
                ctx.Apply(this.Compute), 
                ctx.Apply(this.System), 
                ctx.Apply(this.Statistics), 
                ctx.Apply(this.ForClause));
        }

        private sealed class NodeFactory : Zenletia.Common.AST.Factory<OraComputeStatistics, OraComputeStatistics.Builder>
        {
            protected override OraComputeStatistics CreateErrorNode(ref LocationInfo location)
            {
                return new OraComputeStatistics(ref location);
            }
            
            protected override OraComputeStatistics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraComputeStatistics(text);
            }

            public override OraComputeStatistics.Builder CreateBuilder(OraComputeStatistics node)
            {
                return new OraComputeStatistics.Builder(node);
            }
        }


        /// <summary>
        /// The export attribute lets composition find this serializer as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<OraComputeStatistics>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the four members in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraComputeStatistics node, SerializerContext ctx)
            {
                 ctx.Write(node.Compute);
                 node.System.Serialize(ctx);
                 ctx.Write(node.Statistics);
                 node.ForClause.Serialize(ctx);
            }
            protected override OraComputeStatistics CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked overload, so the keywords read back are not null-checked.
                return new OraComputeStatistics(
                    (SqlKeyword)ctx.Read(), 
                    Option<SqlKeyword>.Read(ctx), 
                    (SqlKeyword)ctx.Read(), 
                    Option<OraForClause>.Read(ctx), 
                    0);
            }
        }
    }
}
