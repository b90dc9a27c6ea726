/*
 * Models the row-archival clause of an Ora ALTER TABLE as an immutable node: an optional NO
 * keyword followed by the required ROW and ARCHIVAL keywords. Nodes come from the internal
 * constructors, from Copy and Replace through OraEmit.Instance, or from the nested Builder, which
 * keeps only a tri-state flag for NO. The three children are exposed by slot index and serialized
 * in the fixed order No, Row, Archival.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast {
    public class OraRowArchivalAlterTable : OraAlterTableProperties {
        /// <summary>
        /// Empty when the clause has no NO keyword.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword Row;
        public readonly OraKeyword Archival;
        public const String NodeName = "RowArchivalAlterTable";
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type in serialized data.
        /// </summary>
        private const Int64 uniqueKey = 639276723778292242;
        
        /// <summary>
        /// Row is checked before Archival, and only the first null one is reported. The optional No
        /// is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword row, OraKeyword archival) {
            string memberName = (row == null ? "Row" : (archival == null ? "Archival" : null));
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraRowArchivalAlterTable must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Chains to the filler overload with 0; that Int32 only makes the overload's signature
        /// distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRowArchivalAlterTable(Option<SqlKeyword> no, SqlKeyword row, OraKeyword archival) : this(no, row, archival, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraRowArchivalAlterTable(Option<SqlKeyword> no, SqlKeyword row, OraKeyword archival, ref LocationInfo locationInfo) : this(ref locationInfo, no, row, archival) { }

        [ExcludeFromCodeCoverage]
        protected OraRowArchivalAlterTable(Option<SqlKeyword> no, SqlKeyword row, OraKeyword archival, Int32 __filler)
                : base(0) {
            this.No = no;
            this.Row = row;
            this.Archival = archival;
        }

        /// <summary>
        /// Stores the location and passes isError false, marking a well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRowArchivalAlterTable(ref LocationInfo locationInfo, Option<SqlKeyword> no, SqlKeyword row, OraKeyword archival)
                : base(ref locationInfo, false) {
            this.No = no;
            this.Row = row;
            this.Archival = archival;
        }
        
        /// <summary>
        /// Members are not assigned here, so No stays at its default and Row and Archival stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRowArchivalAlterTable(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraRowArchivalAlterTable(Sequence<PlainAtom> text)
                : base(text) {
        }
        
        /// <summary>
        /// Error node from a location: isError true is passed to the base, and the members stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraRowArchivalAlterTable(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraRowArchivalAlterTable(PlainAtom node)
                : base(node) {
        }
        
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType {
            get {
                return OraConstants.RowArchivalAlterTable;
            }
        }
        
        /// <summary>
        /// Slot 0 is the optional No, filled through Option.Fill so the option handles the empty
        /// case itself. Slots 1 and 2 hold the keywords, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            switch (index) {
                case 0:
                    return this.No.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Row);
                case 2:
                    return slot.Fill(this.Archival);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount {
            get {
                return 3;
            }
	    }
      
        [ExcludeFromCodeCoverage]
        public static Factory<OraRowArchivalAlterTable, OraRowArchivalAlterTable.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The no argument is tri-state: null keeps this.No, true inserts the NO keyword and false
        /// leaves it out. For example, Copy(false) on NO ROW ARCHIVAL gives ROW ARCHIVAL with the
        /// same Row and Archival.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowArchivalAlterTable Copy(System.Nullable<bool> no = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = OraEmit.Instance.CreateRowArchivalAlterTable(no.HasValue ? (no.Value ? (Option<SqlKeyword>) (SqlKeyword) (Miberia.AnsiSql.AST.Keyword.No) : Option.Empty) : this.No, this.Row, this.Archival);
            TrackCopy(result, trackerTokenSource);
          	return result;
        }

        /// <summary>
        /// Applies ctx to each child in slot order, including the optional No, and builds a new
        /// node through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateRowArchivalAlterTable(ctx.Apply(this.No), ctx.Apply(this.Row), ctx.Apply(this.Archival));
        }

        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRowArchivalAlterTable, OraRowArchivalAlterTable.Builder> {

            protected override OraRowArchivalAlterTable CreateErrorNode(ref LocationInfo location) {
                return new OraRowArchivalAlterTable(ref location);
            }

            protected override OraRowArchivalAlterTable CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraRowArchivalAlterTable(text);
            }

            public override OraRowArchivalAlterTable.Builder CreateBuilder(OraRowArchivalAlterTable node) {
                return new OraRowArchivalAlterTable.Builder(node);
            }
        }
      
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate)) ]
        internal class Serializer : CompoundSerializer<OraRowArchivalAlterTable> {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// No is written with the option's own Serialize, so an empty value is recorded too.
            /// CreateObject reads it back first with Option&lt;SqlKeyword&gt;.Read, then reads the
            /// two keywords.
            /// </summary>
            protected override void WriteChildren(OraRowArchivalAlterTable node, SerializerContext ctx) {
                node.No.Serialize(ctx);
                ctx.Write(node.Row);
                ctx.Write(node.Archival);
            }
            protected override OraRowArchivalAlterTable CreateObject(SerializerContext ctx) {
                return new OraRowArchivalAlterTable(Option<SqlKeyword>.Read(ctx), (SqlKeyword)(ctx.Read()), (OraKeyword)(ctx.Read()), 0);
            }
        }       

        /// <summary>
        /// <para>RowArchivalAlterTable: Builder </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraRowArchivalAlterTable> {
            
            /// <summary>
            /// Null means "not set": on a copy it keeps the origin's No, while true or false forces
            /// NO on or off.
            /// </summary>
            private System.Nullable<bool> no;
            
            /// <summary>
            /// <para>RowArchivalAlterTable.</para>
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(OraRowArchivalAlterTable origin = null)
                        : base(origin) {
                // A NO that is present becomes true. An origin without NO leaves the flag null
                // rather than false, and Copy treats null as "keep", so the empty value survives
                // either way.
                if (origin != null) {
                    if (origin.No.HasValue) {
                        this.no = origin.No.HasValue;
                    }
                }
            }
            
            public override Int32 TypeId {
                get {
                    return OraConstants.RowArchivalAlterTable;
                }
            }
            /// <value>
            /// <para>No</para>
            /// </value>
            public System.Nullable<bool> No { 
                get {
                    return this.no;
                }
                
                // SetModified flags the change. Setting null again restores the keep-origin
                // behaviour for copies.
                set {
                    this.no = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, the flag goes to Copy. Otherwise OraEmit builds from the flag and
            /// Comments, and an ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraRowArchivalAlterTable BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.no, this.CopyTrackerToken);
                }
                try {
                	return OraEmit.Instance.RowArchivalAlterTable(this.no, this.Comments);
                } catch (ArgumentNullException exc) {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
