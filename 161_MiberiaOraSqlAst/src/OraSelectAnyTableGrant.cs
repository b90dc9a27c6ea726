/*
 * Models a grant node of the Ora SQL tree whose only children are three keywords, Select, Any and
 * Table, kept in readonly fields in that fixed order. The internal constructors reject null
 * children and then chain to protected ones that store them. The remaining constructors build
 * error nodes that carry no children. GetSlot, the nested Serializer, Copy and Replace all walk
 * the children in the same order, and the nested Builder either copies an existing node or has
 * OraEmit build a new one.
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
    public class OraSelectAnyTableGrant : OraCompound, ISqlGrant
    {
        public const string NodeName = "SelectAnyTableGrant";
        public readonly SqlKeyword Select;
        public readonly SqlKeyword Any;
        public readonly SqlKeyword Table;
        
        private static NodeFactory factory;
        /// <summary>
        /// Serves as the serializer's Key for this node type; the other node classes in this
        /// document each use a different value.
        /// </summary>
        private const long uniqueKey = 639276723779658177L;

        /// <summary>
        /// MemberValidation runs inside the initializer, before the chained constructor stores
        /// anything. Because it either throws or returns true, the conditional always forwards
        /// select unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSelectAnyTableGrant(SqlKeyword select, SqlKeyword any, SqlKeyword table)
            : this (MemberValidation(select, any, table) ? select : null, any, table, 0)
        { 
        }

        /// <summary>
        /// Reports the first null child, checked in the order Select, Any, Table. For example, with
        /// select set but any and table both null, the exception's parameter name is Any.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword select, SqlKeyword any, SqlKeyword table)
        { 
            string memberName = select == null ? "Select" :
                                any == null ? "Any" :
                                table == null ? "Table" :
                                null;

            if (memberName != null)
              throw new ArgumentNullException(memberName, 
                "OraSelectAnyTableGrant must not contain null members.");
            
            return true;
        }

        /// <summary>
        /// The unused int only keeps this unchecked signature apart from the checked three-keyword
        /// one. The serializer calls it directly, so no null check runs on deserialized children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTableGrant(SqlKeyword select, SqlKeyword any, SqlKeyword table, int __filler) : base(0)
        {
            this.Select = select;
            this.Any = any;
            this.Table = table;
        }
        
        /// <summary>
        /// Runs the same null check as the first constructor, but also records the source location
        /// and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSelectAnyTableGrant(SqlKeyword select, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(select, any, table) ? select : null, any, table)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword select, SqlKeyword any, SqlKeyword table) : base(ref locationInfo, false)
        {
            this.Select = select;
            this.Any = any;
            this.Table = table;
        }

        /// <summary>
        /// This constructor and the next three leave every child null; the one taking only a
        /// LocationInfo always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTableGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraSelectAnyTableGrant(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraSelectAnyTableGrant(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraSelectAnyTableGrant(PlainAtom node) : 
            base(node) { }

   
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.SelectAnyTableGrant; } }
        
        /// <summary>
        /// Indexes 0 to 2 map to Select, Any and Table, matching a SlotCount of 3; any other index,
        /// negative ones included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Select);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Table);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The factory is created on first read and cached in the static field, so later reads
        /// return the same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraSelectAnyTableGrant, Builder> Factory
            { get { return OraSelectAnyTableGrant.factory ?? (OraSelectAnyTableGrant.factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public OraSelectAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateSelectAnyTableGrant(this.Select, this.Any, this.Table);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before OraEmit builds the replacement node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSelectAnyTableGrant(
                ctx.Apply<SqlKeyword>(this.Select),
                ctx.Apply<SqlKeyword>(this.Any),
                ctx.Apply<SqlKeyword>(this.Table));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSelectAnyTableGrant, Builder>
        {
            protected override OraSelectAnyTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSelectAnyTableGrant(ref location);
            }

            protected override OraSelectAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSelectAnyTableGrant(text);
            }

            public override Builder CreateBuilder(OraSelectAnyTableGrant node)
            {
                return new Builder(node);
            }
        }



   
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. CreateObject must read the children in
        /// exactly the order WriteChildren writes them, or keywords land in the wrong fields.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraSelectAnyTableGrant>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraSelectAnyTableGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.Any);
                ctx.Write(node.Table);
            }
            protected override OraSelectAnyTableGrant CreateObject(SerializerContext ctx)
            {
                var select = (SqlKeyword)ctx.Read();
                var any = (SqlKeyword)ctx.Read();
                var table = (SqlKeyword)ctx.Read();
                return new OraSelectAnyTableGrant(select, any, table, 0);
            }
        }
        
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSelectAnyTableGrant>
        {
            public Builder(OraSelectAnyTableGrant origin = null)
                : base(origin)
            { }

            public override int TypeId
            {
                get { return OraConstants.SelectAnyTableGrant; }
            }

            /// <summary>
            /// When an Origin is set, building is simply Origin.Copy with the builder's tracker
            /// token. Otherwise OraEmit builds the node from the comments alone, and any
            /// ArgumentNullException it raises is rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraSelectAnyTableGrant BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try { return OraEmit.Instance.SelectAnyTableGrant(
                    this.Comments                    ); }
                catch (ArgumentNullException ex)
                    { throw base.GetMissingMemberException(ex); }
            }
        }
    }
}
