/*
 * Represents a parsed PostgreSQL LOCK TABLE statement as an immutable syntax-tree node with six
 * children: the LOCK keyword, the optional TABLE and ONLY keywords, the comma-separated table
 * names, an optional lock mode and an optional NOWAIT keyword. GetSlot exposes those children in
 * one fixed order. The nested Serializer writes and reads them in that same order. Copy and
 * Replace rebuild the node through PgEmit. The nested Builder holds keyword presence as nullable
 * flags and the other members as values or sub-builders. It produces its result through Copy when
 * it started from an existing node, and through PgEmit otherwise.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// LOCK TABLE statement.
    /// </summary>
    public class PgLockTable : SqlDataManipulationLanguage, IPgAst, ISqlCodeUnit, IScriptTopLevelElement
    {
        /// <summary>
        /// Lock and TableName are the only members the validating constructors reject when null.
        /// The other four are Option wrappers that may be empty.
        /// </summary>
        public readonly PgKeyword Lock;
        public readonly Option<SqlKeyword> Table;
        public readonly Option<SqlKeyword> Only;
        public readonly Sequence<SqlName, SqlComma> TableName;
        public readonly Option<PgLockMode> LockMode;
        public readonly Option<PgKeyword> Nowait;

        public string CodeUnitCategory { get { return "OTHER"; } }

        public ElementKind GetElementKind()
        {
            return ElementKind.LockTable;
        }

        public const string NodeName = "LockTable";

        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data, so it differs
        /// from the key of every other node type shown.
        /// </summary>
        private const long uniqueKey = 639276723731881279L;

        /// <summary>
        /// Reading PgLanguageServices.InitToken here makes that class's static initialization run
        /// before the first PgLockTable is built. Each constructor then reads InitToken, which
        /// routes every construction through this type initializer.
        /// </summary>
        static PgLockTable()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #region Constructor
        [ExcludeFromCodeCoverage]
        internal PgLockTable(PgKeyword @lock, Option<SqlKeyword> table, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<PgLockMode> lockMode, Option<PgKeyword> nowait) : this(MemberValidation(@lock, tableName) ? @lock : null, table, only, tableName, lockMode, nowait, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword @lock, Sequence<SqlName, SqlComma> tableName)
        {
            // Lock is checked first, so when both members are null the exception names Lock.
            var paramName = @lock == null ? "Lock" : tableName == null ? "TableName" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "PgLockTable must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor does no validation. The int parameter is never read; it only sets the
        /// signature apart from the internal constructor. The Serializer calls this constructor
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLockTable(PgKeyword @lock, Option<SqlKeyword> table, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<PgLockMode> lockMode, Option<PgKeyword> nowait, int __filler) : base(0) 
        { 
        _ = InitToken;
        Lock = @lock;
        Table = table;
        Only = only;
        TableName = tableName;
        LockMode = lockMode;
        Nowait = nowait;
        } 

        /// <summary>
        /// Applies the same null checks as the constructor above, but also keeps the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLockTable(PgKeyword @lock, Option<SqlKeyword> table, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<PgLockMode> lockMode, Option<PgKeyword> nowait, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@lock, tableName) ? @lock : null, table, only, tableName, lockMode, nowait)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgLockTable(ref LocationInfo locationInfo, PgKeyword @lock, Option<SqlKeyword> table, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<PgLockMode> lockMode, Option<PgKeyword> nowait) : base(ref locationInfo, false)
        {
        _ = InitToken;
            Lock = @lock;
            Table = table;
            Only = only;
            TableName = tableName;
            LockMode = lockMode;
            Nowait = nowait;
        }

        /// <summary>
        /// This constructor and the three below set none of the six members. NodeFactory uses the
        /// location-only one, which passes isError as true, and the atom-text one to create error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLockTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgLockTable(Sequence<PlainAtom> text) : base(text)
        {
        _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgLockTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgLockTable(PlainAtom node) : base(node)
        {
        _ = InitToken;
        }
        #endregion Constructor

        #region IAstNodeLN
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.LockTable; } }

        /// <summary>
        /// Lists the children in source order for generic traversal. Valid indices run from 0 to 5
        /// to match SlotCount, and any other index throws. Lock goes to slot.Fill directly, while
        /// the Option and Sequence members fill the slot through their own Fill method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lock);
                case 1: return this.Table.Fill(ref slot);
                case 2: return this.Only.Fill(ref slot);
                case 3: return this.TableName.Fill(ref slot);
                case 4: return this.LockMode.Fill(ref slot);
                case 5: return this.Nowait.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases that GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        #endregion IAstNodeLN

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgLockTable, Builder>
        {
            protected override PgLockTable CreateErrorNode(ref LocationInfo location)
            {
                return new PgLockTable(ref location);
            }

            protected override PgLockTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgLockTable(text);
            }

            public override Builder CreateBuilder(PgLockTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgLockTable, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion Factory

        #region Copy
        /// <summary>
        /// Each nullable argument left null keeps the current member. For the three keyword flags,
        /// true inserts a keyword and false removes it. lockMode is an Option, so passing
        /// Option.Empty explicitly drops the mode. Example: Copy(nowait: false) on LOCK TABLE t
        /// NOWAIT gives LOCK TABLE t, with the same Lock token and the same names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockTable Copy(bool? table = null, bool? only = null, Sequence<SqlName, SqlComma> tableName = null, Option<PgLockMode>? lockMode = null, bool? nowait = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A true flag takes the shared Keyword constant rather than this node's own keyword
            // token. Lock is always carried over unchanged.
            var copy = PgEmit.Instance.CreateLockTable(this.Lock, table.HasValue ? (table.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : Option.Empty) : this.Table, only.HasValue ? (only.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Only : Option.Empty) : this.Only, tableName ?? this.TableName, lockMode.HasValue ? lockMode.Value : this.LockMode, nowait.HasValue ? (nowait.Value ? (Option<PgKeyword>)(PgKeyword)Keyword.Nowait : Option.Empty) : this.Nowait);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, including empty optional ones, through the replacer context. A
            // new node is built through PgEmit even when nothing is replaced.
            return PgEmit.Instance.CreateLockTable(ctx.Apply(Lock), ctx.Apply(Table), ctx.Apply(Only), ctx.Apply(TableName), ctx.Apply(LockMode), ctx.Apply(Nowait));
        }
        #endregion Copy

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        #region Nested Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgLockTable>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in the same order GetSlot lists them. CreateObject must read
            /// them back in exactly this order and with matching types.
            /// </summary>
            protected override void WriteChildren(PgLockTable node, SerializerContext ctx)
            {
                ctx.Write(node.Lock);
                node.Table.Serialize(ctx);
                node.Only.Serialize(ctx);
                node.TableName.Serialize(ctx);
                node.LockMode.Serialize(ctx);
                node.Nowait.Serialize(ctx);
            }

            protected override PgLockTable CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so MemberValidation does not run on
                // deserialized nodes.
                return new PgLockTable((PgKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<PgLockMode>.Read(ctx), Option<PgKeyword>.Read(ctx), 0);
            }
        }
        #endregion Nested Serializer

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgLockTable>
        {
            /// <summary>
            /// Keywords are held only as presence flags. True adds the keyword, false removes it,
            /// and null leaves the Origin's keyword as it was when the node is built through Copy.
            /// </summary>
            private bool? table;
            private bool? only;
            private Sequence<SqlName, SqlComma> tableName;
            /// <summary>
            /// Created lazily from tableName by TableNameBuilder. When it exists, BuildImpl uses
            /// its built sequence instead of tableName.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> tableNameBuilder;
            private Member<PgLockMode> lockMode;
            private bool? nowait;

            private static class Accessors
            {
                public static MemberAccessor<PgLockMode, Builder> lockMode;
            }

            /// <summary>
            /// A flag is set only for a keyword the origin actually has. An absent keyword
            /// therefore leaves its flag null, which Copy treats as keeping the origin's empty
            /// value.
            /// </summary>
            public Builder(PgLockTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Table.HasValue)
                    {
                        this.table = origin.Table.HasValue;
                    }
                    if (origin.Only.HasValue)
                    {
                        this.only = origin.Only.HasValue;
                    }
                    this.tableName = origin.TableName;
                    if (origin.LockMode.HasValue)
                    {
                        this.lockMode.Value = origin.LockMode.Value;
                    }
                    if (origin.Nowait.HasValue)
                    {
                        this.nowait = origin.Nowait.HasValue;
                    }
                }
            }

            public override int TypeId { get { return PgConstants.LockTable; } }

            public bool? Table
            {
                get
                {
                    return table;
                }
                set
                {
                    table = value;
                    SetModified();
                }
            }

            public bool? Only
            {
                get
                {
                    return only;
                }
                set
                {
                    only = value;
                    SetModified();
                }
            }

            public SequenceBuilder<SqlName, SqlComma> TableNameBuilder
            {
                get
                {
                    return (tableNameBuilder ?? (tableNameBuilder = CreateSequenceBuilder(tableName)));
                }
            }

            public Sequence<SqlName, SqlComma> TableName
            {
                get
                {
                    return tableName;
                }
                set
                {
                    // Assigning a new sequence discards any pending sequence builder. Otherwise
                    // BuildImpl would prefer that builder's output over this value.
                    tableName = value;
                    SetModified();
                    tableNameBuilder = null;
                }
            }

            public PgLockMode LockMode
            {
                get { return this.lockMode.Value; }
                set { this.lockMode.SetValue(value, this); }
            }

            public TBuilder GetLockModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PgLockMode where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PgLockMode, TNode, TBuilder>(factory, ref this.lockMode);
            }

            public void SetLockModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgLockMode
            {
                this.lockMode.SetBuilder((IAstBuilder<PgLockMode>) builder, this);
            }

            public MemberProxy<PgLockMode> GetLockModeSlot()
            {
                // The accessor is cached in a static field on first use and shared by every
                // Builder.
                return CreateMemberProxy(this, Accessors.lockMode ?? (Accessors.lockMode = new MemberAccessor<PgLockMode, Builder>(b => ref b.lockMode)));
            }

            public bool? Nowait
            {
                get
                {
                    return nowait;
                }
                set
                {
                    nowait = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an Origin, the edits go through Origin.Copy, so unset flags and an unchanged
            /// table list keep the origin's values. The lock mode is always passed, wrapped by
            /// Option.New, and a lock-mode sub-builder's result takes precedence over a directly
            /// set value. Without an Origin, PgEmit.LockTable receives the flags, the members and
            /// the collected comments. An ArgumentNullException for a missing member is rethrown as
            /// the builder's missing-member exception.
            /// </summary>
            protected override PgLockTable BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(table, only, (tableNameBuilder != null ? tableNameBuilder.Build() : null) ?? tableName, Option.New((lockMode.Builder != null ? lockMode.Builder.Build() : null) ?? lockMode.Value), nowait, CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.LockTable(table, only, (tableNameBuilder != null ? tableNameBuilder.Build() : null) ?? tableName, (lockMode.Builder != null ? lockMode.Builder.Build() : null) ?? lockMode.Value, nowait, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
