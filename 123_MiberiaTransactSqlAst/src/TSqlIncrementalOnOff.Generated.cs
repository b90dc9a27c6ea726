using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The partial node implementation for 'IncrementalOnOff'.
    /// </summary>
    public partial class TSqlIncrementalOnOff : TSqlCompound
    {

        /// <summary>
        /// Member 'Lpar'.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Member 'Incremental'.
        /// </summary>
        public readonly TSqlKeyword Incremental;

        /// <summary>
        /// Member 'Equal'.
        /// </summary>
        public readonly SqlOperator Equal;

        /// <summary>
        /// Member 'OnOff'.
        /// </summary>
        public readonly SqlOnOffKeyword OnOff;

        /// <summary>
        /// Member 'Rpar'.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// The node name.
        /// </summary>
        public const string NodeName = "IncrementalOnOff";

        /// <summary>
        /// The node factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique key.
        /// </summary>
		private const long uniqueKey = 639276723841948941L;

        /// <summary>
        /// Creates a new TSqlIncrementalOnOff node instance.
        /// </summary>
		[ExcludeFromCodeCoverage]
        internal TSqlIncrementalOnOff(SqlPunctuator lpar, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword onOff, SqlPunctuator rpar)
            : this(
                  MemberValidation(lpar, incremental, equal, onOff, rpar) ? lpar : null, incremental, equal, onOff, rpar, 0)
        { }

        /// <summary>
        /// Validates TSqlIncrementalOnOff members.
        /// </summary>
		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword onOff, SqlPunctuator rpar)
        {
            // Checks run in declaration order, so the first null member is the one named in the
            // exception, e.g. Lpar before OnOff.
            string paramName =
                lpar is null ? "Lpar" :
                incremental is null ? "Incremental" :
                equal is null ? "Equal" :
                onOff is null ? "OnOff" :
                rpar is null ? "Rpar" : null;

            // Any null member rejects the whole node, so a validated node has all five children.
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "TSqlIncrementalOnOff must not contain null members.");
            }

            // Only gates the ternary in the caller; failure throws, so false never comes back.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIncrementalOnOff"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlIncrementalOnOff(SqlPunctuator lpar, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword onOff, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            // Unvalidated path, used by the serializer's CreateObject.
            this.Lpar = lpar;
            this.Incremental = incremental;
            this.Equal = equal;
            this.OnOff = onOff;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Creates a new TSqlIncrementalOnOff node instance.
        /// </summary>
		[ExcludeFromCodeCoverage]
        internal TSqlIncrementalOnOff(SqlPunctuator lpar, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword onOff, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                  MemberValidation(lpar, incremental, equal, onOff, rpar) ? lpar : null, incremental, equal, onOff, rpar)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIncrementalOnOff"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlIncrementalOnOff(ref LocationInfo locationInfo, SqlPunctuator lpar, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword onOff, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Incremental = incremental;
            this.Equal = equal;
            this.OnOff = onOff;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIncrementalOnOff"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlIncrementalOnOff(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIncrementalOnOff"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlIncrementalOnOff(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIncrementalOnOff"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected internal TSqlIncrementalOnOff(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlIncrementalOnOff"/> class.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected TSqlIncrementalOnOff(PlainAtom node)
            : base(node)
        { }

        /// <summary>
        /// The unique numeric identifier for this compound node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.IncrementalOnOff; }
        }

        /// <summary>
        /// Gets the numbered slot from this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order follows the clause text "(", INCREMENTAL, "=", ON/OFF, ")" and must agree
            // with the serializer and Replace.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return slot.Fill(this.Incremental);
                case 2:
                    return slot.Fill(this.Equal);
                case 3:
                    return slot.Fill(this.OnOff);
                case 4:
                    return slot.Fill(this.Rpar);
                default:
                    // Valid indexes are 0 to 4, matching SlotCount.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of slots used for this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled by GetSlot.
            get { return 5; }
        }

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIncrementalOnOff, Builder> Factory
        {
            get {
                // Lazy initialization without locking; a race may build more than one factory.
                return factory ??
                    (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Gets a copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIncrementalOnOff Copy(
            OnOffKeyword? onOff = default,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Only the ON/OFF value can change, and it is given as an enum value, so a fresh
            // keyword token is emitted from it. A null argument keeps the existing token with its
            // original text.
            var result = TSqlEmit.Instance.CreateIncrementalOnOff(
                this.Lpar,
                this.Incremental,
                this.Equal,
                onOff == null ? this.OnOff : SqlEmit.Instance.OnOffKeyword(onOff.Value, default),
                this.Rpar);

            ((Compound)this).TrackCopy(result, trackerTokenSource);

            // The copy is tracked against this node before it is returned.
            return result;
        }

        /// <summary>
        /// Replaces this node with a copy but with the specified members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Here all five children pass through the replacer, unlike Copy, which can change only
            // OnOff.
            return TSqlEmit.Instance.CreateIncrementalOnOff(
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Incremental),
                ctx.Apply(this.Equal),
                ctx.Apply(this.OnOff),
                ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Specializes node factory for TSqlIncrementalOnOff.
        /// </summary>
		[ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<TSqlIncrementalOnOff, Builder>
        {
            protected override TSqlIncrementalOnOff CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes leave all members null.
                return new TSqlIncrementalOnOff(ref location);
            }

            protected override TSqlIncrementalOnOff CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIncrementalOnOff(text);
            }

            public override Builder CreateBuilder(TSqlIncrementalOnOff node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIncrementalOnOff>
        {
            public override long Key
            {
                // Identifies this type in serialized data; it must stay stable and distinct from
                // other node keys.
                get { return TSqlIncrementalOnOff.uniqueKey; }
            }

            protected override void WriteChildren(TSqlIncrementalOnOff node, SerializerContext ctx)
            {
                // Order must mirror the reads in CreateObject, which rebuild the node
                // positionally.
                ctx.Write(node.Lpar);
                ctx.Write(node.Incremental);
                ctx.Write(node.Equal);
                ctx.Write(node.OnOff);
                ctx.Write(node.Rpar);
            }

            protected override TSqlIncrementalOnOff CreateObject(SerializerContext ctx)
            {
                // Bypasses validation, so null children read from the stream are stored as they
                // are.
                return new TSqlIncrementalOnOff(
                (SqlPunctuator)ctx.Read(),
                (TSqlKeyword)ctx.Read(),
                (SqlOperator)ctx.Read(),
                (SqlOnOffKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(), 0);
            }
        }
    }
}
