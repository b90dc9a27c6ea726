/*
 * Holds one parsed BACKUP statement as an immutable syntax-tree node with nine children: a
 * keyword, the database/log keyword, the database name, an optional read-write-filegroups keyword,
 * an optional comma, a comma-separated file/filegroup list, an optional backup device, a
 * comma-separated mirror-to list and an optional WITH clause. Public constructors null-check the
 * required children, then hand off to protected constructors that only store them. GetSlot,
 * Serializer and Replace all visit the children in the same fixed order. Copy and the nested
 * Builder produce changed nodes through TSqlEmit, and the Builder falls back to emitting a fresh
 * node when it has no origin.
 */
namespace Miberia.Transact.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;

    using SnowFlake.Common.Script.Ast;

    using Miberia.Assessment.AssessmentMode.Attributes;
    
    [GrammarElement(@"BACKUP", true, false)]
    [Category(@"Statement", true, false)]
    public class TSqlBackupDatabase : SqlStat, ISqlTopLevelStatement, IStatement, ITSqlAst, IScriptTopLevelElement
    {
        /// <summary>
        /// Required keyword token; Copy always passes this.Backup through, so neither Copy nor
        /// Builder can replace it.
        /// </summary>
        public readonly SqlKeyword Backup;
        public readonly TSqlDatabaseLogKeyword Database;
        public readonly SqlName DatabaseName;
        /// <summary>
        /// Option members are structs (Copy takes them as Nullable), so they can be empty but never
        /// null; the two Sequence members below are reference values that MemberValidation rejects
        /// when null.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TSqlKeyword> Read_Write_Filegroups;
        public readonly Zenletia.Common.AST.Option<SqlPunctuator> Comma;
        public readonly Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> FileOrFilegroups;
        public readonly Zenletia.Common.AST.Option<TSqlToBackupDevice> ToBackupDevice;
        public readonly Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> MirrorToClause;
        public readonly Zenletia.Common.AST.Option<TSqlBackupWithClause> BackupWithClause;

        public const string NodeName = "BackupDatabase";
        /// <summary>
        /// Set in the static constructor from TSqlLanguageServices.InitToken; every instance
        /// constructor reads it.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Created on first use by the Factory getter and then reused.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723842092574L;

        /// <summary>
        /// Validation runs inside the chained call, so a null required member throws before the
        /// base constructor runs. The conditional always yields backup, because MemberValidation
        /// either returns true or throws. The trailing 0 selects the storing overload, which would
        /// otherwise have the same parameter list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBackupDatabase(SqlKeyword backup, TSqlDatabaseLogKeyword database, SqlName databaseName, Zenletia.Common.AST.Option<TSqlKeyword> read_Write_Filegroups, Zenletia.Common.AST.Option<SqlPunctuator> comma, Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Zenletia.Common.AST.Option<TSqlToBackupDevice> toBackupDevice, Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause, Zenletia.Common.AST.Option<TSqlBackupWithClause> backupWithClause)
            : this(MemberValidation(backup, database, databaseName, fileOrFilegroups, mirrorToClause) ? backup : null, database, databaseName, read_Write_Filegroups, comma, fileOrFilegroups, toBackupDevice, mirrorToClause, backupWithClause, 0)
        {
        }

        /// <summary>
        /// Checks the five reference-typed required members in declaration order and reports only
        /// the first null one. For example, with backup set and both database and databaseName
        /// null, the exception names "Database". Option members are never checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword backup, TSqlDatabaseLogKeyword database, SqlName databaseName, Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause)
        {
            string member =
                #pragma warning disable
                backup == null ? "Backup" :
                database == null ? "Database" :
                databaseName == null ? "DatabaseName" :
                fileOrFilegroups == null ? "FileOrFilegroups" :
                mirrorToClause == null ? "MirrorToClause" :
                null;
                #pragma warning restore
            // The offending member's name becomes the ParamName of the exception.
            if (member != null) throw new ArgumentNullException(member, "TSqlBackupDatabase must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without validation. Serializer.CreateObject calls this overload
        /// directly, so deserialized nodes skip the null check; __filler only distinguishes the
        /// signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBackupDatabase(SqlKeyword backup, TSqlDatabaseLogKeyword database, SqlName databaseName, Zenletia.Common.AST.Option<TSqlKeyword> read_Write_Filegroups, Zenletia.Common.AST.Option<SqlPunctuator> comma, Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Zenletia.Common.AST.Option<TSqlToBackupDevice> toBackupDevice, Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause, Zenletia.Common.AST.Option<TSqlBackupWithClause> backupWithClause, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Backup = backup;
            this.Database = database;
            this.DatabaseName = databaseName;
            this.Read_Write_Filegroups = read_Write_Filegroups;
            this.Comma = comma;
            this.FileOrFilegroups = fileOrFilegroups;
            this.ToBackupDevice = toBackupDevice;
            this.MirrorToClause = mirrorToClause;
            this.BackupWithClause = backupWithClause;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is passed on to the
        /// base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlBackupDatabase(SqlKeyword backup, TSqlDatabaseLogKeyword database, SqlName databaseName, Zenletia.Common.AST.Option<TSqlKeyword> read_Write_Filegroups, Zenletia.Common.AST.Option<SqlPunctuator> comma, Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Zenletia.Common.AST.Option<TSqlToBackupDevice> toBackupDevice, Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause, Zenletia.Common.AST.Option<TSqlBackupWithClause> backupWithClause, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(backup, database, databaseName, fileOrFilegroups, mirrorToClause) ? backup : null, database, databaseName, read_Write_Filegroups, comma, fileOrFilegroups, toBackupDevice, mirrorToClause, backupWithClause)
        {
        }

        /// <summary>
        /// The false argument matches the isError parameter of the constructor below, so nodes
        /// created here are regular, non-error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBackupDatabase(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword backup, TSqlDatabaseLogKeyword database, SqlName databaseName, Zenletia.Common.AST.Option<TSqlKeyword> read_Write_Filegroups, Zenletia.Common.AST.Option<SqlPunctuator> comma, Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Zenletia.Common.AST.Option<TSqlToBackupDevice> toBackupDevice, Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause, Zenletia.Common.AST.Option<TSqlBackupWithClause> backupWithClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Backup = backup;
            this.Database = database;
            this.DatabaseName = databaseName;
            this.Read_Write_Filegroups = read_Write_Filegroups;
            this.Comma = comma;
            this.FileOrFilegroups = fileOrFilegroups;
            this.ToBackupDevice = toBackupDevice;
            this.MirrorToClause = mirrorToClause;
            this.BackupWithClause = backupWithClause;
        }

        /// <summary>
        /// Creates a node with a location but no children; isError is forwarded to the base class
        /// as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBackupDatabase(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text; all child fields keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBackupDatabase(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this for error nodes that have only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBackupDatabase(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a single atom; child fields stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBackupDatabase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.BackupDatabase;
            }
        }

        [ExcludeFromCodeCoverage]
        #pragma warning disable
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow field declaration order and the Serializer's write order, and
            // SlotCount must stay at 9 to match. Required members fill the slot directly, while
            // Option and Sequence members fill it through their own Fill. Any index outside 0 to 8
            // throws.
            switch (index) {
                case 0: return slot.Fill(this.Backup);
                case 1: return slot.Fill(this.Database);
                case 2: return slot.Fill(this.DatabaseName);
                case 3: return this.Read_Write_Filegroups.Fill(ref slot);
                case 4: return this.Comma.Fill(ref slot);
                case 5: return this.FileOrFilegroups.Fill(ref slot);
                case 6: return this.ToBackupDevice.Fill(ref slot);
                case 7: return this.MirrorToClause.Fill(ref slot);
                case 8: return this.BackupWithClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #pragma warning restore

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 9;
            }
        }

        /// <summary>
        /// The factory creates error nodes and builders for this node type; see NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlBackupDatabase, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child. The two bool? arguments work as three states:
        /// true inserts a fresh keyword or comma token, false empties the option, and null keeps
        /// the present value. For example, Copy(comma: false) on a node with a comma returns a node
        /// whose Comma is empty. The Option arguments are nullable, so passing an empty Option
        /// clears the child while passing null keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlBackupDatabase Copy(TSqlDatabaseLogKeyword database = null, SqlName databaseName = null, bool? read_Write_Filegroups = null, bool? comma = null, Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups = null, Zenletia.Common.AST.Option<TSqlToBackupDevice>? toBackupDevice = null, Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause = null, Zenletia.Common.AST.Option<TSqlBackupWithClause>? backupWithClause = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateBackupDatabase(this.Backup, database == null ? this.Database : database, databaseName ?? this.DatabaseName, read_Write_Filegroups == true ? Zenletia.Common.AST.Option.New<TSqlKeyword>((TSqlKeyword)Keyword.Read_Write_Filegroups) : read_Write_Filegroups == false ? Zenletia.Common.AST.Option.Empty : this.Read_Write_Filegroups, comma == true ? Zenletia.Common.AST.Option.New<SqlPunctuator>((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma) : comma == false ? Zenletia.Common.AST.Option.Empty : this.Comma, fileOrFilegroups ?? this.FileOrFilegroups, toBackupDevice == null ? this.ToBackupDevice : toBackupDevice.Value, mirrorToClause ?? this.MirrorToClause, backupWithClause == null ? this.BackupWithClause : backupWithClause.Value);
            // Links the new node to this one using the optional tracker token source; BuildImpl
            // passes the builder's CopyTrackerToken here.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Lets the replacer context substitute each of the nine children in slot order, then
        /// assembles a new node from the results. Backup can change here, unlike in Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateBackupDatabase(ctx.Apply(this.Backup), ctx.Apply(this.Database), ctx.Apply(this.DatabaseName), ctx.Apply(this.Read_Write_Filegroups), ctx.Apply(this.Comma), ctx.Apply(this.FileOrFilegroups), ctx.Apply(this.ToBackupDevice), ctx.Apply(this.MirrorToClause), ctx.Apply(this.BackupWithClause));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }

        /// <summary>
        /// An explicit static constructor, so InitToken is assigned before the first instance or
        /// static member is used.
        /// </summary>
        static TSqlBackupDatabase()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes are built through the constructors that leave every child unset; builders
        /// wrap an existing node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Zenletia.Common.AST.Factory<TSqlBackupDatabase, Builder>
        {
            protected override TSqlBackupDatabase CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlBackupDatabase(ref location);
            }

            protected override TSqlBackupDatabase CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlBackupDatabase(text);
            }

            public override Builder CreateBuilder(TSqlBackupDatabase node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate for
        /// composition-based discovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<TSqlBackupDatabase>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly. Required children
            /// go through ctx.Write, while options and sequences serialize themselves.
            /// </summary>
            protected override void WriteChildren(TSqlBackupDatabase node, SerializerContext ctx)
            {
                ctx.Write(node.Backup);
                ctx.Write(node.Database);
                ctx.Write(node.DatabaseName);
                node.Read_Write_Filegroups.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.FileOrFilegroups.Serialize(ctx);
                node.ToBackupDevice.Serialize(ctx);
                node.MirrorToClause.Serialize(ctx);
                node.BackupWithClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children back in write order and casts each required one. The trailing 0
            /// selects the non-validating constructor.
            /// </summary>
            protected override TSqlBackupDatabase CreateObject(SerializerContext ctx)
            {
                return new TSqlBackupDatabase((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.Transact.Sql.Ast.TSqlDatabaseLogKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlFileOrFilegroups, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlToBackupDevice>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.Transact.Sql.Ast.TSqlMirrorToClause, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Option<Miberia.Transact.Sql.Ast.TSqlBackupWithClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder has no member for Backup. When built from an origin, the origin's Backup is kept
        /// through Copy. Without an origin, TSqlEmit.BackupDatabase gets no keyword argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlBackupDatabase>
        {
            /// <summary>
            /// Member&lt;T&gt; fields can hold either a value or a child builder. Each Sequence
            /// field is paired with a lazily created SequenceBuilder, whose built result takes
            /// priority in BuildImpl.
            /// </summary>
            TSqlDatabaseLogKeyword database;
            Zenletia.Common.AST.BaseBuilder.Member<SqlName> databaseName;
            bool? read_Write_Filegroups;
            bool? comma;
            Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups;
            Zenletia.Common.AST.SequenceBuilder<TSqlFileOrFilegroups, SqlComma> fileOrFilegroupsBuilder;
            Zenletia.Common.AST.BaseBuilder.Member<TSqlToBackupDevice> toBackupDevice;
            Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> mirrorToClause;
            Zenletia.Common.AST.SequenceBuilder<TSqlMirrorToClause, SqlComma> mirrorToClauseBuilder;
            Zenletia.Common.AST.BaseBuilder.Member<TSqlBackupWithClause> backupWithClause;

            /// <summary>
            /// Seeds the builder from the origin. The two flags are set only to true when the
            /// origin has the token, so they stay null (meaning keep) otherwise. The optional
            /// device and WITH clause are copied only when present.
            /// </summary>
            public Builder(TSqlBackupDatabase origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.database = origin.Database;
                    this.databaseName.Value = origin.DatabaseName;
                    if (origin.Read_Write_Filegroups.HasValue)
                    this.read_Write_Filegroups = origin.Read_Write_Filegroups.HasValue;
                    if (origin.Comma.HasValue)
                    this.comma = origin.Comma.HasValue;
                    this.fileOrFilegroups = origin.FileOrFilegroups;
                    if (origin.ToBackupDevice.HasValue)
                    this.toBackupDevice.Value = origin.ToBackupDevice.Value;
                    this.mirrorToClause = origin.MirrorToClause;
                    if (origin.BackupWithClause.HasValue)
                    this.backupWithClause.Value = origin.BackupWithClause.Value;
                }
            }

            /// <summary>
            /// Matches the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.BackupDatabase;
                }
            }

            public TSqlDatabaseLogKeyword Database
            {
                get
                {
                    return this.database;
                }
                set
                {
                    // With an origin, null is allowed because Copy treats a null database as keep
                    // the origin's value. Without an origin there is nothing to fall back on, so
                    // null is rejected.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Database value can't be null.");
                    this.database = value;
                    // Marks the builder as changed after every assignment, including assigning the
                    // same value.
                    this.SetModified();
                }
            }

            public SqlName DatabaseName
            {
                get
                {
                    return this.databaseName.Value;
                }
                set
                {
                    // Null is always rejected here, even when an origin exists.
                    this.databaseName.SetValue(value ?? throw new ArgumentNullException("value", "DatabaseName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates a child builder for the name through the given factory. It is stored
            /// in the databaseName slot by reference, so BuildImpl's GetValue sees it.
            /// </summary>
            public TBuilder GetDatabaseNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.databaseName);
            }

            public void SetDatabaseNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.databaseName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetDatabaseNameSlot()
            {
                #pragma warning disable
                // The ref-returning lambda hands the proxy direct access to the builder's own
                // slot, so writes through the proxy land in this builder.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (@this) => ref @this.databaseName);
                #pragma warning restore
            }

            /// <summary>
            /// Has the same three states as Copy's argument: true adds the keyword, false removes
            /// it, null keeps the origin's state. Without an origin, the value goes straight to
            /// TSqlEmit.BackupDatabase.
            /// </summary>
            public bool? Read_Write_Filegroups
            {
                get
                {
                    return this.read_Write_Filegroups;
                }
                set
                {
                    this.read_Write_Filegroups = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Same three-state meaning as Read_Write_Filegroups, applied to the optional comma.
            /// </summary>
            public bool? Comma
            {
                get
                {
                    return this.comma;
                }
                set
                {
                    this.comma = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Created on first access from the current sequence. From then on, BuildImpl uses this
            /// builder's output rather than the stored sequence.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<TSqlFileOrFilegroups, SqlComma> FileOrFilegroupsBuilder
            {
                get
                {
                    return this.fileOrFilegroupsBuilder ?? (this.fileOrFilegroupsBuilder = this.CreateSequenceBuilder<TSqlFileOrFilegroups, SqlComma>(this.fileOrFilegroups));
                }
            }

            public Zenletia.Common.AST.Sequence<TSqlFileOrFilegroups, SqlComma> FileOrFilegroups
            {
                get
                {
                    return this.fileOrFilegroups;
                }
                set
                {
                    this.fileOrFilegroups = value;
                    this.SetModified();
                    // Discards any sequence builder, so earlier builder edits do not override the
                    // sequence just assigned.
                    this.fileOrFilegroupsBuilder = null;
                }
            }

            /// <summary>
            /// Unlike DatabaseName, the setter does no null check.
            /// </summary>
            public TSqlToBackupDevice ToBackupDevice
            {
                get
                {
                    return this.toBackupDevice.Value;
                }
                set
                {
                    this.toBackupDevice.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetDatabaseNameBuilder, but for the optional device slot.
            /// </summary>
            public TBuilder GetToBackupDeviceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Transact.Sql.Ast.TSqlToBackupDevice where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlToBackupDevice, TNode, TBuilder>(factory, ref this.toBackupDevice);
            }

            /// <summary>
            /// Uses the device type's own Factory as the default builder factory.
            /// </summary>
            public TSqlToBackupDevice.Builder GetToBackupDeviceBuilder()
            {
                return this.GetToBackupDeviceBuilder<TSqlToBackupDevice, TSqlToBackupDevice.Builder>(Miberia.Transact.Sql.Ast.TSqlToBackupDevice.Factory);
            }

            public void SetToBackupDeviceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.Transact.Sql.Ast.TSqlToBackupDevice
            {
                this.toBackupDevice.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlToBackupDevice> GetToBackupDeviceSlot()
            {
                #pragma warning disable
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlToBackupDevice>(this, (@this) => ref @this.toBackupDevice);
                #pragma warning restore
            }

            /// <summary>
            /// Lazily created from the current mirror-to sequence, in the same way as
            /// FileOrFilegroupsBuilder.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<TSqlMirrorToClause, SqlComma> MirrorToClauseBuilder
            {
                get
                {
                    return this.mirrorToClauseBuilder ?? (this.mirrorToClauseBuilder = this.CreateSequenceBuilder<TSqlMirrorToClause, SqlComma>(this.mirrorToClause));
                }
            }

            public Zenletia.Common.AST.Sequence<TSqlMirrorToClause, SqlComma> MirrorToClause
            {
                get
                {
                    return this.mirrorToClause;
                }
                set
                {
                    this.mirrorToClause = value;
                    this.SetModified();
                    // Drops the sequence builder so the newly assigned value is the one that gets
                    // built.
                    this.mirrorToClauseBuilder = null;
                }
            }

            /// <summary>
            /// Like ToBackupDevice, the setter does no null check.
            /// </summary>
            public TSqlBackupWithClause BackupWithClause
            {
                get
                {
                    return this.backupWithClause.Value;
                }
                set
                {
                    this.backupWithClause.SetValue(value, this);
                }
            }

            public TBuilder GetBackupWithClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Transact.Sql.Ast.TSqlBackupWithClause where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TSqlBackupWithClause, TNode, TBuilder>(factory, ref this.backupWithClause);
            }

            /// <summary>
            /// Uses the WITH clause type's own Factory as the default builder factory.
            /// </summary>
            public TSqlBackupWithClause.Builder GetBackupWithClauseBuilder()
            {
                return this.GetBackupWithClauseBuilder<TSqlBackupWithClause, TSqlBackupWithClause.Builder>(Miberia.Transact.Sql.Ast.TSqlBackupWithClause.Factory);
            }

            public void SetBackupWithClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.Transact.Sql.Ast.TSqlBackupWithClause
            {
                this.backupWithClause.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlBackupWithClause> GetBackupWithClauseSlot()
            {
                #pragma warning disable
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, TSqlBackupWithClause>(this, (@this) => ref @this.backupWithClause);
                #pragma warning restore
            }

            /// <summary>
            /// Child builders take priority over stored values for each member. With an origin, the
            /// result comes from Copy, which keeps Backup, treats null members as unchanged and
            /// links the copy through CopyTrackerToken. The device and WITH clause are always
            /// wrapped in Option.New, so their values come from this builder's slots, which were
            /// seeded from the origin.
            /// </summary>
            protected override Miberia.Transact.Sql.Ast.TSqlBackupDatabase BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.database, this.databaseName.GetValue(), this.read_Write_Filegroups, this.comma, this.fileOrFilegroupsBuilder?.Build() ?? this.fileOrFilegroups, Zenletia.Common.AST.Option.New<Miberia.Transact.Sql.Ast.TSqlToBackupDevice>(this.toBackupDevice.Builder?.Build() ?? this.toBackupDevice.Value), this.mirrorToClauseBuilder?.Build() ?? this.mirrorToClause, Zenletia.Common.AST.Option.New<Miberia.Transact.Sql.Ast.TSqlBackupWithClause>(this.backupWithClause.Builder?.Build() ?? this.backupWithClause.Value), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, every member comes from this builder, and the builder's
                    // Comments are passed along too.
                    return TSqlEmit.Instance.BackupDatabase(this.database, this.databaseName.GetValue(), this.read_Write_Filegroups, this.comma, this.fileOrFilegroupsBuilder?.Build() ?? this.fileOrFilegroups, this.toBackupDevice.Builder?.Build() ?? this.toBackupDevice.Value, this.mirrorToClauseBuilder?.Build() ?? this.mirrorToClause, this.backupWithClause.Builder?.Build() ?? this.backupWithClause.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure from TSqlEmit into the builder's
                    // missing-member exception, so the report names the builder member that was
                    // never set.
                    throw this.GetMissingMemberException(ex);
                }

            }
        }
    }
}
