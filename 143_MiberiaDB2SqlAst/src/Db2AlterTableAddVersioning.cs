/*
 * Represents a DB2 ALTER TABLE action that adds versioning. It holds six children: ADD,
 * VERSIONING, USE, HISTORY and TABLE keywords followed by the history table name. All six are
 * readonly fields, exposed in that order through GetSlot. The internal constructors check every
 * child for null before assigning, while the protected and error constructors skip the check. The
 * Serializer writes all six children and reads them back by position. The Builder only lets
 * callers change the history table name, and it builds either by copying its origin or through
 * Db2Emit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2AlterTableAddVersioning : SqlAlterTableAction, IDb2Ast
    {
        /// <summary>
        /// Declaration order here equals the slot order in GetSlot (0 to 5) and the write/read
        /// order in the Serializer; changing one without the others breaks slot lookups or
        /// deserialization.
        /// </summary>
        public readonly SqlKeyword Add;
        public readonly SqlKeyword Versioning;
        public readonly SqlKeyword Use;
        public readonly Db2Keyword HISTORY;
        public readonly SqlKeyword Table;
        public readonly SqlName HistoryTableName;

        public const string NodeName = "AlterTableAddVersioning";

        /// <summary>
        /// Set once in the static constructor from Db2LanguageServices.InitToken; each instance
        /// constructor reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723739977026L;

        /// <summary>
        /// MemberValidation is called inside the constructor-initializer argument, since no
        /// statements may run before chaining; it throws on a null child or returns true, so add
        /// passes through and the final 0 routes to the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAddVersioning(SqlKeyword add, SqlKeyword versioning, SqlKeyword use, Db2Keyword hISTORY, SqlKeyword table, SqlName historyTableName)
            : this(MemberValidation(add, versioning, use, hISTORY, table, historyTableName) ? add : null
               , versioning
               , use
               , hISTORY
               , table
               , historyTableName
               , 0
               )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, SqlKeyword versioning, SqlKeyword use, Db2Keyword hISTORY, SqlKeyword table, SqlName historyTableName)
        {
            // Members are tested in declaration order and only the first null one is named: with
            // versioning and table both null, the ArgumentNullException names "Versioning".
            var missingMember = add == null ? "Add"
                   : versioning == null ? "Versioning"
                   : use == null ? "Use"
                   : hISTORY == null ? "HISTORY"
                   : table == null ? "Table"
                   : historyTableName == null ? "HistoryTableName"

                               : null
                               ;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "Db2AlterTableAddVersioning must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only separates this signature from the validating internal one; it
        /// assigns all six fields without checks and is the overload used by CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddVersioning(SqlKeyword add, SqlKeyword versioning, SqlKeyword use, Db2Keyword hISTORY, SqlKeyword table, SqlName historyTableName, int __filler)
            : base(0)
        {
            _ = InitToken;
            Add = add;
            Versioning = versioning;
            Use = use;
            HISTORY = hISTORY;
            Table = table;
            HistoryTableName = historyTableName;
        }

        /// <summary>
        /// Validates like the plain constructor, then forwards the location to the base with the
        /// error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAddVersioning(SqlKeyword add, SqlKeyword versioning, SqlKeyword use, Db2Keyword hISTORY, SqlKeyword table, SqlName historyTableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(add, versioning, use, hISTORY, table, historyTableName) ? add : null, versioning, use, hISTORY, table, historyTableName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddVersioning(ref LocationInfo locationInfo, SqlKeyword add, SqlKeyword versioning, SqlKeyword use, Db2Keyword hISTORY, SqlKeyword table, SqlName historyTableName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Add = add;
            Versioning = versioning;
            Use = use;
            HISTORY = hISTORY;
            Table = table;
            HistoryTableName = historyTableName;
        }

        /// <summary>
        /// All six children stay null; the caller supplies the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddVersioning(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Text-based error node, created by NodeFactory, with no children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddVersioning(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-based error node with isError forced to true, created by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddVersioning(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a PlainAtom through the base constructor and leaves the six children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddVersioning(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.AlterTableAddVersioning; } }

        /// <summary>
        /// Indexes 0 to 5 map to Add, Versioning, Use, HISTORY, Table and HistoryTableName; index 6
        /// or a negative value throws ArgumentException, which keeps callers within SlotCount of 6.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return slot.Fill(Versioning);
                case 2:
                    return slot.Fill(Use);
                case 3:
                    return slot.Fill(HISTORY);
                case 4:
                    return slot.Fill(Table);
                case 5:
                    return slot.Fill(HistoryTableName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Filled on the first read of Factory and then reused.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterTableAddVersioning, Db2AlterTableAddVersioning.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableAddVersioning, Db2AlterTableAddVersioning.Builder>
        {
            protected override Db2AlterTableAddVersioning CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableAddVersioning(ref location);
            }

            protected override Db2AlterTableAddVersioning CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableAddVersioning(text);
            }

            public override Db2AlterTableAddVersioning.Builder CreateBuilder(Db2AlterTableAddVersioning node)
            {
                return new Db2AlterTableAddVersioning.Builder(node);
            }
        }

        /// <summary>
        /// The five keywords are always reused; only the history table name can change, and a null
        /// argument keeps the existing name. For example, Copy() yields a node equal in children to
        /// this one, and TrackCopy records it against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterTableAddVersioning Copy(SqlName historyTableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateAlterTableAddVersioning(Add
                    , Versioning
                    , Use
                    , HISTORY
                    , Table
                    , historyTableName ?? HistoryTableName
                    );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, keywords included, is run through the replacer context in slot order before
        /// Db2Emit assembles the replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAlterTableAddVersioning(
                  ctx.Apply(Add)
                , ctx.Apply(Versioning)
                , ctx.Apply(Use)
                , ctx.Apply(HISTORY)
                , ctx.Apply(Table)
                , ctx.Apply(HistoryTableName)
                );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        { get { return Db2LanguageServices.Instance; } }

        static Db2AlterTableAddVersioning()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// The MEF Export attribute lets a composition container find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2AlterTableAddVersioning>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject, which casts
            /// each value by its position.
            /// </summary>
            protected override void WriteChildren(Db2AlterTableAddVersioning node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.Versioning);
                ctx.Write(node.Use);
                ctx.Write(node.HISTORY);
                ctx.Write(node.Table);
                ctx.Write(node.HistoryTableName);
            }

            /// <summary>
            /// The six reads are cast by position to the declared child types, and the
            /// non-validating constructor is used, so null children are accepted as they come.
            /// </summary>
            protected override Db2AlterTableAddVersioning CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableAddVersioning(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0
                    );
            }
        }

        /// <summary>
        /// Only HistoryTableName is tracked as a builder member; the five keywords cannot be set
        /// through the builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableAddVersioning>
        {
            private static MemberAccessor<SqlName, Builder> historyTableNameAccessor;

            private BaseBuilder.Member<SqlName> historyTableName;

            /// <summary>
            /// Seeding from the origin lets BuildImpl copy the origin with only the name replaced.
            /// </summary>
            public Builder(Db2AlterTableAddVersioning origin = null) : base(origin)
            {
                if (origin != null)
                {
                    historyTableName.Value = origin.HistoryTableName;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.AlterTableAddVersioning; }
            }

            public SqlName HistoryTableName
            {
                get { return historyTableName.Value; }
                set
                {
                    // Null is refused immediately with an ArgumentNullException named "value",
                    // rather than failing later in BuildImpl.
                    historyTableName.SetValue(value ?? throw new ArgumentNullException("value", "HistoryTableName value can't be null."), this);
                }
            }
            /// <summary>
            /// Delegates to GetBuilder with a reference to the member, so a nested builder is
            /// stored in the same slot that the setter uses.
            /// </summary>
            public TBuilder GetHistoryTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref historyTableName);
            }

            public void SetHistoryTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                historyTableName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetHistoryTableNameSlot()
            {
                // The accessor is cached in a static field and shared by all builders; it returns
                // a reference to the historyTableName member of the given builder.
                return CreateMemberProxy(this, historyTableNameAccessor ?? (historyTableNameAccessor = new MemberAccessor<SqlName, Builder>(builder => ref builder.historyTableName)));
            }
            /// <summary>
            /// If an origin exists, the result comes from Origin.Copy with the current name and the
            /// copy tracker token. Otherwise Db2Emit creates the node from the name and the
            /// builder's Comments, and an ArgumentNullException from that call is turned into the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override Db2AlterTableAddVersioning BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(historyTableName.GetValue(), CopyTrackerToken
                    );
                }
                try
                {
                    return Db2Emit.Instance.AlterTableAddVersioning(historyTableName.GetValue()
                    , Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
