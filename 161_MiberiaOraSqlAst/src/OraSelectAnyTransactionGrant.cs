/*
 * Holds a grant node built from the keywords Select, Any and Transaction, which are stored once at
 * construction and never reassigned. Nodes made from keywords pass a null check, while nodes made
 * from a location, raw text or a PlainAtom are error nodes with no children. Slot access by index,
 * copying, replacement and serialization all use the order Select, Any, Transaction. The nested
 * NodeFactory hands out error nodes and builders, and the builder turns a missing member reported
 * by OraEmit into its own exception type.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSelectAnyTransactionGrant : OraCompound, ISqlGrant
    {
        public const string NodeName = "SelectAnyTransactionGrant";
        public readonly SqlKeyword Select;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Transaction;
        
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723779661048L;

        /// <summary>
        /// Entry point for validated construction without a location. A null child throws before
        /// the protected constructor is reached, so a node built this way always has all three
        /// keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSelectAnyTransactionGrant(SqlKeyword select, SqlKeyword any, SqlKeyword transaction)
            : this (MemberValidation(select, any, transaction) ? select : null, any, transaction, 0)
        { 
        }

        /// <summary>
        /// Returns a bool only so it can be used inside constructor initializers. For example, a
        /// call with a null transaction and the other two set throws with parameter name
        /// Transaction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword select, SqlKeyword any, SqlKeyword transaction)
        { 
            string memberName = select == null ? "Select" :
                                any == null ? "Any" :
                                transaction == null ? "Transaction" :
                                null;

            if (memberName != null)
              throw new ArgumentNullException(memberName, 
                "OraSelectAnyTransactionGrant must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The trailing int is a signature separator and is ignored. base(0) is called here rather
        /// than a location-based base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTransactionGrant(SqlKeyword select, SqlKeyword any, SqlKeyword transaction, int __filler) : base(0)
        {
            this.Select = select;
            this.Any = any;
            this.Transaction = transaction;
        }
        
        /// <summary>
        /// Validates first, then chains to the location-aware constructor, which passes false for
        /// the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSelectAnyTransactionGrant(SqlKeyword select, SqlKeyword any, SqlKeyword transaction, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(select, any, transaction) ? select : null, any, transaction)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTransactionGrant(ref LocationInfo locationInfo, SqlKeyword select, SqlKeyword any, SqlKeyword transaction) : base(ref locationInfo, false)
        {
            this.Select = select;
            this.Any = any;
            this.Transaction = transaction;
        }

        /// <summary>
        /// Error-node constructors set no children, so Select, Any and Transaction read as null on
        /// such nodes; callers walking an error node should expect that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTransactionGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSelectAnyTransactionGrant(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraSelectAnyTransactionGrant(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTransactionGrant(PlainAtom node) : 
            base(node) { }

   
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.SelectAnyTransactionGrant; } }
        
        /// <summary>
        /// Slot 2 holds Transaction and SlotCount reports 3. A new child needs a case here, a
        /// higher SlotCount, and matching changes in the serializer, Copy and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Select);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Transaction);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lazily creates and caches the NodeFactory on the first read of this property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraSelectAnyTransactionGrant, Builder> Factory
            { get { return OraSelectAnyTransactionGrant.factory ?? (OraSelectAnyTransactionGrant.factory = new NodeFactory()); } }

        /// <summary>
        /// Hands the current keywords to OraEmit and then registers the result with TrackCopy,
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSelectAnyTransactionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateSelectAnyTransactionGrant(this.Select, this.Any, this.Transaction);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from whatever ctx.Apply returns for each of the three keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSelectAnyTransactionGrant(
                ctx.Apply<SqlKeyword>(this.Select),
                ctx.Apply<SqlKeyword>(this.Any),
                ctx.Apply<SqlKeyword>(this.Transaction));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSelectAnyTransactionGrant, Builder>
        {
            protected override OraSelectAnyTransactionGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSelectAnyTransactionGrant(ref location);
            }

            protected override OraSelectAnyTransactionGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSelectAnyTransactionGrant(text);
            }

            public override Builder CreateBuilder(OraSelectAnyTransactionGrant node)
            {
                return new Builder(node);
            }
        }



   
        /// <summary>
        /// Exported so a MEF composition container can discover it as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraSelectAnyTransactionGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraSelectAnyTransactionGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.Any);
                ctx.Write(node.Transaction);
            }
            /// <summary>
            /// Reads the three keywords in write order and constructs through the filler
            /// constructor, which skips MemberValidation.
            /// </summary>
            protected override OraSelectAnyTransactionGrant CreateObject(SerializerContext ctx)
            {
                var select = (SqlKeyword)ctx.Read();
                var any = (SqlKeyword)ctx.Read();
                var transaction = (SqlKeyword)ctx.Read();
                return new OraSelectAnyTransactionGrant(select, any, transaction, 0);
            }
        }
        
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSelectAnyTransactionGrant>
        {
            public Builder(OraSelectAnyTransactionGrant origin = null)
                : base(origin)
            { }

            public override int TypeId
            {
                get { return OraConstants.SelectAnyTransactionGrant; }
            }

            /// <summary>
            /// A builder created from a node returns that node's copy and ignores everything else
            /// it holds. A builder with no Origin asks OraEmit for a node built from its comments,
            /// and turns an ArgumentNullException into the base's missing-member exception.
            /// </summary>
            protected override OraSelectAnyTransactionGrant BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try { return OraEmit.Instance.SelectAnyTransactionGrant(
                    this.Comments                    ); }
                catch (ArgumentNullException ex)
                    { throw base.GetMissingMemberException(ex); }
            }
        }
    }
}
