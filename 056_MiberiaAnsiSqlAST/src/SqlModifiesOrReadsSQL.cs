/*
 * Defines a data-access node with three children: a ModifiesOrReads keyword, the Sql keyword
 * inherited from SqlSQLDataAccessIndication, and a Data keyword. GetSlot and the serializer expose
 * them in that order. Sql is handed to the base constructors, while the other two are stored here.
 * The internal constructors reject any null member, but the filler constructor used during
 * deserialization does not. Copy can swap in a different ModifiesOrReads keyword, and the nested
 * Builder holds that one member so it can be changed before building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public class SqlModifiesOrReadsSQL : SqlSQLDataAccessIndication
    {
        /// <summary>
        /// Marked First; GetSlot also returns it at index 0, ahead of the inherited Sql.
        /// </summary>
        [Compound.First]
        public readonly SqlModifiesOrReadsKeyword ModifiesOrReads;
        /// <summary>
        /// Marked as coming after the inherited Sql. It is slot 2 and the last child the serializer
        /// writes.
        /// </summary>
        [Compound.After(nameof(SqlSQLDataAccessIndication.Sql))]
        public readonly SqlKeyword Data;

        public const string NodeName = "ModifiesOrReadsSQL";

        static NodeFactory factory;

        const long uniqueKey = 639276723486308098L;

        /// <summary>
        /// Validation runs inside the initializer. Since MemberValidation returns true or throws,
        /// modifiesOrReads always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlModifiesOrReadsSQL(
            SqlModifiesOrReadsKeyword modifiesOrReads
            ,SqlKeyword sql
            ,SqlKeyword data
        ) : this(MemberValidation(
            modifiesOrReads
            ,sql
            ,data
        ) ? modifiesOrReads : null
            , sql
            , data
            , 0
        ) { }

        /// <summary>
        /// Tests the members in the order ModifiesOrReads, Sql, Data and names only the first null
        /// one. For example, if both Sql and Data are null, the exception names Sql.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlModifiesOrReadsKeyword modifiesOrReads
            ,SqlKeyword sql
            ,SqlKeyword data
        )
        {
            var errorPropertyName = modifiesOrReads == null ? nameof(ModifiesOrReads)
                : sql == null ? nameof(Sql)
                : data == null ? nameof(Data)
                : default;
            if (errorPropertyName != default)
                throw new System.ArgumentNullException(errorPropertyName, $"{nameof(SqlModifiesOrReadsSQL)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler parameter only separates this unchecked overload from the validating one. Sql
        /// goes to the base constructor, and the other two members are stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlModifiesOrReadsSQL(
            SqlModifiesOrReadsKeyword modifiesOrReads
            ,SqlKeyword sql
            ,SqlKeyword data
            , int __filler
        ) : base(sql, 0)
        {
            ModifiesOrReads = modifiesOrReads;
            Data = data;
        }

        /// <summary>
        /// A validating constructor that also carries a source location, which is forwarded by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlModifiesOrReadsSQL(
            SqlModifiesOrReadsKeyword modifiesOrReads
            ,SqlKeyword sql
            ,SqlKeyword data
            , ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
       MemberValidation(
            modifiesOrReads
            ,sql
            ,data
        ) ? modifiesOrReads : null
            , sql
            , data
        )
        { }

        /// <summary>
        /// Sql and the location go to the base constructor; the remaining two members are stored on
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlModifiesOrReadsSQL(
            ref LocationInfo locationInfo
            , SqlModifiesOrReadsKeyword modifiesOrReads
            , SqlKeyword sql
            , SqlKeyword data
        ) : base(ref locationInfo, sql)
        {
            ModifiesOrReads = modifiesOrReads;
            Data = data;
        }

        [ExcludeFromCodeCoverage]
        protected SqlModifiesOrReadsSQL(
            ref LocationInfo locationInfo
            , bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlModifiesOrReadsSQL(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at the given location, since the base receives true for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlModifiesOrReadsSQL(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlModifiesOrReadsSQL(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.ModifiesOrReadsSQL;
            }
        }

        /// <summary>
        /// Indices 0, 1 and 2 map to ModifiesOrReads, Sql and Data. Any other value throws, so
        /// SlotCount must stay at 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
			    case 0:
                     return slot.Fill(ModifiesOrReads);
			    case 1:
                     return slot.Fill(Sql);
			    case 2:
                     return slot.Fill(Data);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Returns a single NodeFactory, created the first time this property is read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlModifiesOrReadsSQL, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Lets code holding the base type copy this node. It keeps the current ModifiesOrReads by
        /// passing no override.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlSQLDataAccessIndication CopySQLDataAccessIndication(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null modifiesOrReads keeps the current keyword. So Copy() reproduces all three
        /// children, while Copy(k) yields k, Sql and Data. The result is then registered with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlModifiesOrReadsSQL Copy(SqlModifiesOrReadsKeyword modifiesOrReads = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateModifiesOrReadsSQL(modifiesOrReads == null ? ModifiesOrReads : modifiesOrReads, Sql, Data);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Sends each child through the context, so the new node keeps the slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateModifiesOrReadsSQL
                (ctx.Apply(ModifiesOrReads), ctx.Apply(Sql), ctx.Apply(Data));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlModifiesOrReadsSQL, Builder>
        {
            protected override SqlModifiesOrReadsSQL CreateErrorNode(
                    ref LocationInfo location
                ) => new SqlModifiesOrReadsSQL(ref location);

            protected override SqlModifiesOrReadsSQL CreateErrorNode(
                    Sequence<PlainAtom> text)
                => new SqlModifiesOrReadsSQL(text);

            public override Builder CreateBuilder(SqlModifiesOrReadsSQL node)
                => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate; Key identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlModifiesOrReadsSQL>
        {
            public override long Key
            {
                get { 
                    return uniqueKey; 
                }
            }
 
            /// <summary>
            /// Writes ModifiesOrReads, Sql and Data in that order, and CreateObject must read them
            /// back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlModifiesOrReadsSQL node, SerializerContext ctx)
            {
                ctx.Write(node.ModifiesOrReads);
                ctx.Write(node.Sql);
                ctx.Write(node.Data);
            }

            /// <summary>
            /// Casts each value read to the expected keyword type and uses the filler constructor,
            /// so no null check runs on deserialized members.
            /// </summary>
            protected override SqlModifiesOrReadsSQL CreateObject(SerializerContext ctx)
            {
                return new SqlModifiesOrReadsSQL(
                    (SqlModifiesOrReadsKeyword)ctx.Read()
                    ,(SqlKeyword)ctx.Read()
                    ,(SqlKeyword)ctx.Read()
                , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlModifiesOrReadsSQL>
        {
            /// <summary>
            /// Holds the only member the builder can change. It is seeded from the origin node when
            /// one is given.
            /// </summary>
            SqlModifiesOrReadsKeyword modifiesOrReads;

            public Builder(SqlModifiesOrReadsSQL origin = default) : base(origin) { if(origin != null) { modifiesOrReads = origin.ModifiesOrReads; } }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.ModifiesOrReadsSQL;
                }
            }

            /// <summary>
            /// Null is rejected only when there is no Origin. With an Origin, null is accepted and
            /// makes BuildImpl keep the origin's keyword, because Copy treats null as no override.
            /// Every accepted value calls SetModified.
            /// </summary>
            public SqlModifiesOrReadsKeyword ModifiesOrReads { get => modifiesOrReads; 
			    set
                {
                    if (Origin == null && value == null) {
                        throw new System.ArgumentNullException(nameof(value), $"ModifiesOrReads value can't be null.");
                    }
                    modifiesOrReads = value; SetModified(); }
                }

            /// <summary>
            /// With an Origin, this returns a tracked copy that uses the builder's keyword.
            /// Otherwise SqlEmit builds the node from that keyword and the comments, and an
            /// ArgumentNullException becomes the exception from GetMissingMemberException.
            /// </summary>
            protected override SqlModifiesOrReadsSQL BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(modifiesOrReads, CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.ModifiesOrReadsSQL
	(modifiesOrReads, Comments)
                    ;
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
