///////////////////////////////////////////////////////////////////////////////////////////////////
// This AST uses the Artinsoft.Common.AST library
// This node is equivalent to: 
//  <create table grant>  ::=
//      CREATE TABLE grant
///////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTableGrant : SqlCompound, ISqlGrant
    {
        public const string NodeName = "CreateTableGrant";
        /// <summary>
        /// Slot 0 holds the CREATE keyword and slot 1 holds the TABLE keyword. GetSlot, the
        /// serializer and Replace all use this order.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Table;
        /// <summary>
        /// Internal constructor for a complete node. Validation runs in the initializer before the
        /// fields are assigned, so either keyword being null raises ArgumentNullException. The
        /// conditional always passes create through, because MemberValidation returns true whenever
        /// it returns at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTableGrant(
            SqlKeyword create,
            SqlKeyword table)
             :
                this(MemberValidation(create, table) ? create : null, table, 0)
        {
        }

        /// <summary>
        /// Tests Create first and Table second, so with both null the exception names "Create"; the
        /// bool result exists only so it can be used as an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword create,
            SqlKeyword table)
        {
            var nullMember =  create == null ? "Create" : table == null ? "Table" : null;
            if (nullMember != null) { throw new System.ArgumentNullException(nullMember, "SqlCreateTableGrant must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Assigns without checking. The ignored int only separates this overload from the
        /// two-keyword one. Deserialization uses it, so stored nulls are not rejected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTableGrant(SqlKeyword create, SqlKeyword table, int __filler) : base(0)
        {
            Create = create;
            Table = table;
        }
        /// <summary>
        /// Same null check as the plain constructor, followed by recording the location with the
        /// base error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTableGrant(
            SqlKeyword create,
            SqlKeyword table,
            ref LocationInfo locationInfo)
            : 
                this(
                    ref locationInfo,
                    MemberValidation(create, table) ? create : null,
                    table)
        {
        }

        /// <summary>
        /// Only assigns the keywords; its validating caller has already rejected nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTableGrant(
            ref LocationInfo locationInfo,
            SqlKeyword create,
            SqlKeyword table) : base(ref locationInfo, false)
        {
            Create = create;
            Table = table;
        }
        /// <summary>
        /// The error flag goes straight to the base, and no keyword is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTableGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, without keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTableGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: isError is true and Create and Table remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTableGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableGrant(PlainAtom node):base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTableGrant;
        /// <summary>
        /// Index 0 returns the Create slot and 1 the Table slot; anything else, for example -1 or
        /// 2, throws ArgumentException. SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Table);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// MEF export under ISerializerDelegate; the serializer is identified by its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTableGrant>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Write order is Create then Table. CreateObject depends on C# evaluating its two Read
            /// calls left to right to get them back in the same order.
            /// </summary>
            protected override void WriteChildren(SqlCreateTableGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Table);
            }

            protected override SqlCreateTableGrant CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so no null check is applied to the keywords read
                // back.
                return new SqlCreateTableGrant(
                                (SqlKeyword) ctx.Read(),
                                (SqlKeyword) ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Reported as Key by the serializer above; altering it changes how this node kind is keyed
        /// in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485891246L;
        private static NodeFactory factory;
        /// <summary>
        /// Instantiated lazily on first read of the property, then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTableGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTableGrant, Builder>
        {
            protected override SqlCreateTableGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateTableGrant(ref location);
            }

            protected override SqlCreateTableGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateTableGrant(text);
            }


            public override Builder CreateBuilder(SqlCreateTableGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTableGrant>
        {
            public Builder(SqlCreateTableGrant origin = default) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.CreateTableGrant;
            

            protected override SqlCreateTableGrant BuildImpl()
            {
                // With an origin node, the builder returns a tracked copy of it and skips
                // emission; without one, it emits a node from Comments.
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try 
                {
                    return SqlEmit.Instance.CreateTableGrant(Comments);
                }
                catch(ArgumentNullException missingFields)
                {
                    // A missing required field surfaces from emission as ArgumentNullException and
                    // is converted by GetMissingMemberException before being thrown.
                    throw GetMissingMemberException(missingFields);
                }
            }
        }

        /// <summary>
        /// Emits a fresh node that refers to the same Create and Table keywords, then records the
        /// copy with TrackCopy using the optional token source, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var copy = SqlEmit.Instance.CreateCreateTableGrant(Create, Table);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Applies ctx to Create and then to Table and emits a new node from the two results
        /// instead of mutating this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateTableGrant(
                ctx.Apply(Create),
                ctx.Apply(Table)
                ); 
        }
    }
}
