/*
 * Defines the syntax-tree node for an optional NOT followed by the INCLUDING TABLE DATA keywords,
 * together with its factory, serializer and builder. Readers walk the node's four children by
 * index through GetSlot and SlotCount. Copy and Replace never change a node in place; they ask
 * OraEmit for a new one. The Builder collects changes and then calls Copy when it has an origin
 * node, or OraEmit when it does not. The static constructor reads OraLanguageServices.InitToken,
 * so that type is initialized before any of these nodes exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Its child fields are readonly, so the only way to change a node is to build a replacement.
    /// </summary>
    public class OraAlterTypeIncludingTableData : SqlCompound
    {
        
        /// <summary>
        /// Not is an Option that is empty when the NOT keyword is absent; Copy and the Builder
        /// record only whether it is present.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        
        public readonly SqlKeyword Including;
        
        public readonly SqlKeyword Table;
        
        public readonly SqlKeyword Data;
        
        public const string NodeName = "AlterTypeIncludingTableData";
        
        /// <summary>
        /// Copied from OraLanguageServices in the static constructor; the value is only read, never
        /// used.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Stays null until the Factory property first creates it, and is reused after that.
        /// </summary>
        private static OraAlterTypeIncludingTableData.NodeFactory factory;
        
        /// <summary>
        /// The serializer reports this constant as its Key.
        /// </summary>
        private const long uniqueKey = 639276723778318460L;
        
        [ExcludeFromCodeCoverage()]
        private static Boolean MemberValidation(SqlKeyword including, SqlKeyword table, SqlKeyword data)
        {
            String memberName =
                including == null ? "Including" :
                table == null ? "Table" :
                data == null ? "Data" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraAlterTypeIncludingTableData must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraAlterTypeIncludingTableData(Option<SqlKeyword> not, SqlKeyword including, SqlKeyword table, SqlKeyword data) : this(not, including, table, data, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeIncludingTableData(Option<SqlKeyword> not, SqlKeyword including, SqlKeyword table, SqlKeyword data, ref LocationInfo locationInfo) : this(ref locationInfo, not, including, table, data) { }

        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeIncludingTableData(Option<SqlKeyword> not, SqlKeyword including, SqlKeyword table, SqlKeyword data, Int32 __filler) : 
                base(0)
        {
            // Reading the static field makes sure static initialization has run; the value is
            // thrown away.
            _ = InitToken;
            Not = not;
            Including = including;
            Table = table;
            Data = data;
        }
        
        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeIncludingTableData(ref LocationInfo locationInfo, Option<SqlKeyword> not, SqlKeyword including, SqlKeyword table, SqlKeyword data) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            Not = not;
            Including = including;
            Table = table;
            Data = data;
        }
        
        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeIncludingTableData(ref LocationInfo locationInfo, Boolean isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal OraAlterTypeIncludingTableData(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal OraAlterTypeIncludingTableData(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeIncludingTableData(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }

        
        [ExcludeFromCodeCoverage()]
        protected override Int32 AstType
        {
            get
            {
                return OraConstants.AlterTypeIncludingTableData;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Not.Fill(ref slot);
                case 1:
                    return slot.Fill(Including);
                case 2:
                    return slot.Fill(Table);
                case 3:
                    return slot.Fill(Data);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Int32 SlotCount
        {
            get
            {
                // This count must stay equal to the number of cases in GetSlot.
                return 4;
            }
        }

        [ExcludeFromCodeCoverage()]
        new public static Factory<OraAlterTypeIncludingTableData, OraAlterTypeIncludingTableData.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new OraAlterTypeIncludingTableData.NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage()]
        public OraAlterTypeIncludingTableData Copy(Boolean? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAlterTypeIncludingTableData result = OraEmit.Instance.CreateAlterTypeIncludingTableData(
                not != null ? not.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Not : Zenletia.Common.AST.Option.Empty : Not,
                Including,
                Table,
                Data);
            // Records result as a copy of this node, using the token source given by the caller.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through ctx.Apply, and OraEmit builds a fresh node from what comes
            // back.
            return OraEmit.Instance.CreateAlterTypeIncludingTableData(
                ctx.Apply(Not),
                ctx.Apply(Including),
                ctx.Apply(Table),
                ctx.Apply(Data)
            );
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
        
        static OraAlterTypeIncludingTableData()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraAlterTypeIncludingTableData, OraAlterTypeIncludingTableData.Builder>
        {
            
            protected override OraAlterTypeIncludingTableData CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTypeIncludingTableData(ref location);
            }
            
            protected override OraAlterTypeIncludingTableData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTypeIncludingTableData(text);
            }
            
            public override OraAlterTypeIncludingTableData.Builder CreateBuilder(OraAlterTypeIncludingTableData node)
            {
                return new OraAlterTypeIncludingTableData.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterTypeIncludingTableData>
        {
            
            public override Int64 Key
            {
                get
                {
                    return OraAlterTypeIncludingTableData.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject: the optional Not first,
            /// then the three keywords.
            /// </summary>
            protected override void WriteChildren(OraAlterTypeIncludingTableData node, SerializerContext ctx)
			{
                node.Not.Serialize(ctx);
                ctx.Write(node.Including);
                ctx.Write(node.Table);
                ctx.Write(node.Data);
			}
            
            protected override OraAlterTypeIncludingTableData CreateObject(SerializerContext ctx)
			{
                // Reads the children back in the order WriteChildren wrote them, and passes filler
                // 0 to reach the plain protected constructor.
                return new OraAlterTypeIncludingTableData(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
			}
        }
        
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<OraAlterTypeIncludingTableData>
        {
            
            /// <summary>
            /// Null means no choice has been made, and Copy then keeps the origin's Not. The
            /// constructor sets true only when the origin has NOT.
            /// </summary>
            private Boolean? not;
            
            public Builder(OraAlterTypeIncludingTableData origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    if (origin.Not.HasValue)
                    {
                        this.@not = origin.Not.HasValue;
                    }
                }
            }
            
            public override Int32 TypeId
            {
                get
                {
                    return OraConstants.AlterTypeIncludingTableData;
                }
            }
            
            public Boolean? Not
            {
                get
                {
                    return this.@not;
                }
                set
                {
                    this.@not = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, the build becomes Copy with the pending not choice. Without one,
            /// OraEmit builds the node from the not choice and the collected comments.
            /// </summary>
            protected override OraAlterTypeIncludingTableData BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        @not,
                        CopyTrackerToken
                    );
                try
                {
                    return OraEmit.Instance.AlterTypeIncludingTableData(
                        @not,
                        Comments
                    );
                }
                catch (ArgumentNullException nullException)
                {
                    // Turns a null-member failure from node creation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(nullException);
                }
            }
        }
    }
}
