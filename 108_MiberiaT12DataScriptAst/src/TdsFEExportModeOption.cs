/*
 * Defines an export-option syntax node with two keyword children, Mode and Record, plus the
 * constructors, slot access, copying, replacement, binary serialization and builder that the node
 * framework works with. The public construction paths check both children for null before storing
 * them, while the serializer and the copy path use overloads that skip that check. GetSlot and
 * SlotCount expose the two children by position, and the serializer writes and reads them in that
 * same order. The builder either copies an existing node or asks TdsEmit for a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFEExportModeOption : TdsFEExportOption, IAst
    {
        public readonly TdsKeyword Mode;
        public readonly TdsKeyword Record;

        /// <summary>
        /// MemberValidation throws ArgumentNullException when either keyword is null and otherwise
        /// returns true, so the conditional always passes mode on; it only makes the check run
        /// before the chained constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFEExportModeOption(TdsKeyword mode, TdsKeyword record) : this(MemberValidation(mode, record) ? mode : default(TdsKeyword), record, default(int)) { }
        
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdsKeyword mode, TdsKeyword record)
        {
            // Mode is tested first, so when both are null the exception names Mode.
            String paramName = (mode==null ? "Mode" : record==null ? "Record" : default(string));
            if(paramName != null)
                throw new ArgumentNullException(paramName, "TdsFEExportModeOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this overload from the validating one; it stores
        /// the children as given, with no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFEExportModeOption(TdsKeyword mode, TdsKeyword record, int __filler) : base(default(int))
        {
            this.Mode = mode;
            this.Record = record;
        }

        /// <summary>
        /// Validates the same way, then stores the children with the given location and the error
        /// flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFEExportModeOption(TdsKeyword mode, TdsKeyword record, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(mode, record) ? mode : default(TdsKeyword), record) { }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportModeOption(ref LocationInfo locationInfo, TdsKeyword mode, TdsKeyword record) : base (ref locationInfo, false)
        {
            this.Mode = mode;
            this.Record = record;
        }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportModeOption(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsFEExportModeOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsFEExportModeOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportModeOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.FEExportModeOption;

        public const string NodeName = "FEExportModeOption";

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index){
                // Index 0 is Mode and 1 is Record; any other index throws, so these cases must
                // stay in step with SlotCount.
                case 0: return slot.Fill(Mode);
                case 1: return slot.Fill(Record);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFEExportModeOption, Builder>
        {
            protected override TdsFEExportModeOption CreateErrorNode(ref LocationInfo location) {
                return new TdsFEExportModeOption(ref location);
            }

            protected override TdsFEExportModeOption CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsFEExportModeOption(text);
            }

            public override Builder CreateBuilder(TdsFEExportModeOption node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage] 
        public static Factory<TdsFEExportModeOption, Builder> Factory
        {
            get{ return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public TdsFEExportModeOption Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            // The new node comes from TdsEmit with the same Mode and Record, then goes to
            // TrackCopy along with the optional token source.
            TdsFEExportModeOption node = TdsEmit.Instance.CreateFEExportModeOption(Mode, Record);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TdsEmit.Instance.CreateFEExportModeOption(ctx.Apply(this.Mode), ctx.Apply(this.Record));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFEExportModeOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsFEExportModeOption node, SerializerContext ctx)
            {
                // Mode is written before Record, and CreateObject reads them back in that order.
                ctx.Write(node.Mode);
                ctx.Write(node.Record);
            }

            protected override TdsFEExportModeOption CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read supplies Mode; the int
                // overload stores both without the null check.
                return new TdsFEExportModeOption((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), default(int));
            }
        }

        [ExcludeFromCodeCoverage]
        
        public class Builder : CompoundBuilder<TdsFEExportModeOption> {
            
            public Builder(TdsFEExportModeOption origin = null) : base (origin) { }

            public override int TypeId => TdsConstants.FEExportModeOption;

            /// <summary>
            /// With an origin the result is a copy of it; otherwise TdsEmit builds the node, and a
            /// null-argument failure is rethrown as the exception from GetMissingMemberException.
            /// </summary>
            protected override TdsFEExportModeOption BuildImpl() {
                if (this.Origin != null) return this.Origin.Copy(CopyTrackerToken);
                try {
                    return TdsEmit.Instance.FEExportModeOption(this.Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        private const long uniqueKey = 639276723738900597L;
    }

}
