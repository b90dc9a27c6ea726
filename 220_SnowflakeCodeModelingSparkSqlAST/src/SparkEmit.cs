/*
 * Builds Spark SQL syntax-tree nodes from caller-supplied parts. Each public factory method fills
 * in the fixed keyword and punctuator tokens its construct needs, turns null optional arguments
 * into empty Options, empty Sequences or default sub-nodes, and turns nullable bool flags into
 * optional tokens. It then passes the finished parts to an internal Create method, which calls the
 * node constructor. ANSI tokens come from SqlEmit.Instance, while Spark-specific tokens come from
 * the kind factories at the end of the class. The Comments argument of a call is attached to every
 * token that call creates. Nodes built as defaults get no comments, because they are created
 * without that argument.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
    using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
    using AnsiOperator = Miberia.AnsiSql.AST.Operator;
    using SparkKeywordKind = Snowflake.CodeModeling.Spark.Sql.AST.Keyword;
    using SparkPunctuatorKind = Snowflake.CodeModeling.Spark.Sql.AST.Punctuator;
    using SparkOperatorKind = Snowflake.CodeModeling.Spark.Sql.AST.Operator;
    /// <summary>
    /// Factory for the Spark dialect, derived from Emit. The constructor is private, so the only
    /// instance available is the static Instance field. Methods call Instance rather than this when
    /// they build default sub-nodes or Spark tokens, so nested defaults always go through the
    /// shared singleton.
    /// </summary>
    public class SparkEmit : Emit
    {
        /// <summary>
        /// Fallback values for the nullable bool parameters further down. Every one is false, so
        /// leaving a flag null has the same effect as passing false: the optional token is left
        /// out, and only an explicit true adds it.
        /// </summary>
        private static readonly bool initiallyDeferrableInitiallyDefaultValue = false;
        private static readonly bool timeSeriesColumnItemTimeseriesDefaultValue = false;
        private static readonly bool alterColumnDefinitionColumnDefaultValue = false;
        private static readonly bool dropPartitionPurgeDefaultValue = false;
        private static readonly bool addTableElementColumnDefaultValue = false;
        private static readonly bool dropColumnDefinitionColumnDefaultValue = false;
        private static readonly bool forClauseAllDefaultValue = false;
        private static readonly bool describeTableTableDefaultValue = false;
        private static readonly bool describeTableExtendedDefaultValue = false;
        private static readonly bool insertIntoBodyTableDefaultValue = false;
        private static readonly bool insertIntoBodyIntoDefaultValue = false;
        private static readonly bool mergeUpdateSpecificationPointerDefaultValue = false;
        private static readonly bool likeSqlNameOrRegexLikeDefaultValue = false;
        private static readonly bool lateralViewOuterDefaultValue = false;
        private static readonly bool localVariableSetParenLparDefaultValue = false;
        private static readonly bool localVariableSetParenRparDefaultValue = false;
        private static readonly bool localVariableSetParenLpar2DefaultValue = false;
        private static readonly bool localVariableSetParenRpar2DefaultValue = false;
        private static readonly bool refreshTableDefaultValue = false;
        private static readonly bool statementSemicolonDefaultValue = false;
        /// <summary>
        /// Builds an optional INITIALLY, an optional NOT node and a DEFERRABLE keyword, in that
        /// order. For example, InitiallyDeferrable(initially: true) gives INITIALLY and DEFERRABLE
        /// with no NOT, and InitiallyDeferrable() gives DEFERRABLE alone. Both keywords share the
        /// same comments value.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkInitiallyDeferrable InitiallyDeferrable(bool? initially = null, SqlNotKeywordBase not = null, Comments comments = default(Comments))
        {
            // Starts empty, so the INITIALLY token exists only when the flag check below succeeds.
            var createdInitially = Option<SqlKeyword>.Empty;
            // A null initially falls back to the static default, which is false. With no argument
            // the check below fails and INITIALLY is omitted.
            var initiallyOrDefault = initially ?? initiallyDeferrableInitiallyDefaultValue;
            if (initiallyOrDefault != false)
            {
                createdInitially = (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Initially, comments);
            }
            // The caller's NOT node is wrapped through the implicit conversion to Option. When it
            // is null, it is then replaced with Option.Empty, so an absent NOT is always the empty
            // option.
            Option<SqlNotKeywordBase> createdNot = not;
            if (not == null)
            {
                createdNot = Option<SqlNotKeywordBase>.Empty;
            }
            // DEFERRABLE is mandatory and is created on every call, whatever the flags say.
            var createdDeferrable = SqlEmit.Instance.Keyword(AnsiKeyword.Deferrable, comments);
            return CreateInitiallyDeferrable(createdInitially, createdNot, createdDeferrable);
        }
        /// <summary>
        /// Passes the three parts to the SparkInitiallyDeferrable constructor unchanged and does no
        /// defaulting. Callers inside the assembly must supply Options they have already resolved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkInitiallyDeferrable CreateInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable)
        {
            return new SparkInitiallyDeferrable(initially, not, deferrable);
        }
        /// <summary>
        /// Turns the rely or norely enum value into an ANSI keyword token through
        /// SqlEmit.Instance.RelyNorelyKeyword, carrying the given comments. It then wraps that
        /// single token in the constraint node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkNoRelyConstraint NoRelyConstraint(RelyNorelyKeyword relyNorely, Comments comments = default(Comments))
            => CreateNoRelyConstraint(SqlEmit.Instance.RelyNorelyKeyword(relyNorely, comments));
        /// <summary>
        /// Wraps an existing rely or norely token; no token is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkNoRelyConstraint CreateNoRelyConstraint(SqlRelyNorelyKeyword relyNorely)
            => new SparkNoRelyConstraint(relyNorely);
        /// <summary>
        /// Builds a column name followed by an optional TIMESERIES Spark keyword.
        /// TimeSeriesColumnItem(name, timeseries: true) holds name plus TIMESERIES; with timeseries
        /// left null, the node holds only the name and an empty option.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkTimeSeriesColumnItem TimeSeriesColumnItem(SqlName columnName, bool? timeseries = null, Comments comments = default(Comments))
        {
            // The conditional converts the created keyword to Option explicitly, so both branches
            // have the same type. A null flag is resolved to false before the test.
            var createdTimeseries = (timeseries ?? timeSeriesColumnItemTimeseriesDefaultValue) ? (Option<SparkKeyword>)Instance.Keyword(SparkKeywordKind.Timeseries, comments) : Option<SparkKeyword>.Empty;
            return CreateTimeSeriesColumnItem(columnName, createdTimeseries);
        }
        /// <summary>
        /// Internal constructor wrapper; the keyword option must already be resolved by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkTimeSeriesColumnItem CreateTimeSeriesColumnItem(SqlName columnName, Option<SparkKeyword> timeseries)
            => new SparkTimeSeriesColumnItem(columnName, timeseries);
        /// <summary>
        /// Wraps an existing comment clause. It adds no tokens of its own, so the clause supplies
        /// every token of the node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAlterColumnComment AlterColumnComment(SqlCommentClause comment)
            => CreateAlterColumnComment(comment);
        /// <summary>
        /// Forwards the comment clause to the node constructor as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAlterColumnComment CreateAlterColumnComment(SqlCommentClause comment)
            => new SparkAlterColumnComment(comment);
        /// <summary>
        /// Builds the caller's ALTER or CHANGE keyword node, an optional COLUMN keyword, the column
        /// identifier and the alter action, in that order. The first argument is usually made with
        /// AlterChangeKeyword near the end of the class. COLUMN appears only when column is true.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAlterColumnDefinition AlterColumnDefinition(SparkAlterChangeKeyword alter, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction, bool? column = null, Comments comments = default(Comments))
        {
            // A null column flag falls back to false, so COLUMN is emitted only on an explicit
            // true.
            var createdColumn = (column ?? alterColumnDefinitionColumnDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments) : Option<SqlKeyword>.Empty;
            return CreateAlterColumnDefinition(alter, createdColumn, columnIdentifier, alterColumnAction);
        }
        /// <summary>
        /// Keeps the token order alter, column, identifier, action; the public method fills its
        /// arguments in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAlterColumnDefinition CreateAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction)
        {
            return new SparkAlterColumnDefinition(alter, column, columnIdentifier, alterColumnAction);
        }
        /// <summary>
        /// Creates DROP from the ANSI emitter and MASK from the Spark keyword factory, both with
        /// the same comments. The node has no variable parts.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkMaskDrop MaskDrop(Comments comments = default(Comments))
            => CreateMaskDrop(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), Instance.Keyword(SparkKeywordKind.Mask, comments));
        /// <summary>
        /// Wraps the DROP and MASK tokens in a mask-drop node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMaskDrop CreateMaskDrop(SqlKeyword drop, SparkKeyword mask)
            => new SparkMaskDrop(drop, mask);
        /// <summary>
        /// Puts an ANSI SET keyword in front of the caller's mask clause. The comments apply only
        /// to SET, because the clause is already built.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkMaskSet MaskSet(SparkMaskClause mask, Comments comments = default(Comments))
            => CreateMaskSet(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), mask);
        /// <summary>
        /// Wraps SET and the mask clause without changing either.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMaskSet CreateMaskSet(SqlKeyword set, SparkMaskClause mask)
            => new SparkMaskSet(set, mask);
        /// <summary>
        /// Combines a caller-supplied SET or DROP keyword node with a NOT NULL clause. There is no
        /// comments parameter. When notNullClause is null, a default clause from
        /// SqlEmit.Instance.NotNullClause() is created, so the node always has a clause rather than
        /// an empty option.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetDropNotNull SetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause = null)
        {
            var createdSetDrop = setDrop;
            // Despite its name, this variable holds the NOT NULL clause that goes to the node,
            // whether supplied or defaulted below.
            var createdNullIfNull = notNullClause;
            if (notNullClause == null)
            {
                // Default NOT NULL clause built without comments; caller comments cannot reach it,
                // because this method takes none.
                createdNullIfNull = SqlEmit.Instance.NotNullClause();
            }
            return CreateSetDropNotNull(createdSetDrop, createdNullIfNull);
        }
        /// <summary>
        /// Receives a clause that is already non-null and forwards both parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetDropNotNull CreateSetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause)
        {
            return new SparkSetDropNotNull(setDrop, notNullClause);
        }
        /// <summary>
        /// Builds the Spark keywords SYNC and IDENTITY, with the same comments on both. The node
        /// has no variable parts.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSyncIdentity SyncIdentity(Comments comments = default(Comments))
            => CreateSyncIdentity(Instance.Keyword(SparkKeywordKind.Sync, comments), Instance.Keyword(SparkKeywordKind.Identity, comments));
        /// <summary>
        /// Wraps the two Spark keyword tokens in a sync-identity node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSyncIdentity CreateSyncIdentity(SparkKeyword sync, SparkKeyword identity)
            => new SparkSyncIdentity(sync, identity);
        /// <summary>
        /// Builds an ANSI DROP followed by a sequence of drop actions. A null dropActions becomes
        /// an empty sequence, so DropAlterTableAction() yields a node holding DROP and no actions.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropAlterTableAction DropAlterTableAction(Sequence<SparkDropAction> dropActions = null, Comments comments = default(Comments))
            => CreateDropAlterTableAction(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), dropActions ?? Sequence<SparkDropAction>.Empty);
        /// <summary>
        /// Forwards DROP and the action sequence as is; the sequence must not be null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropAlterTableAction CreateDropAlterTableAction(SqlKeyword drop, Sequence<SparkDropAction> dropActions)
            => new SparkDropAlterTableAction(drop, dropActions);
        /// <summary>
        /// Builds CONSTRAINT, an optional if-exists part, the constraint name and an optional
        /// CASCADE or RESTRICT, in that order. It creates no DROP token itself. Null ifExist and
        /// null cascadeOrRestrict both become empty options.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropConstraint DropConstraint(SqlName name, SqlIfNotExists ifExist = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default(Comments))
        {
            var createdConstraint = SqlEmit.Instance.Keyword(AnsiKeyword.Constraint, comments);
            // The ?? operator relies on the implicit conversion from SqlIfNotExists to Option, so
            // a non-null value becomes a filled option and null becomes Option.Empty.
            var createdIfExistEmptyIfNull = ifExist ?? Option<SqlIfNotExists>.Empty;
            var createdName = name;
            // The nullable enum is tested with HasValue. For example,
            // CascadeRestrictKeyword.Cascade becomes a token made by SqlEmit with the shared
            // comments, and null leaves the part empty.
            var createdCascadeEmptyIfNull = cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments) : Option<SqlCascadeRestrictKeyword>.Empty;
            return CreateDropConstraint(createdConstraint, createdIfExistEmptyIfNull, createdName, createdCascadeEmptyIfNull);
        }
        /// <summary>
        /// Keeps the order CONSTRAINT, if-exists, name, cascade or restrict; all optional parts
        /// arrive already resolved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropConstraint CreateDropConstraint(SqlKeyword constraint, Option<SqlIfNotExists> ifExist, SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        {
            return new SparkDropConstraint(constraint, ifExist, name, cascadeOrRestrict);
        }
        /// <summary>
        /// Builds FOREIGN KEY, an optional if-exists part and a parenthesized column list. Unlike
        /// the if-exists part, the column list is never empty-optional. A null columns is replaced
        /// by a default list from SqlEmit.Instance.ParenthesizedNameList(), which is built without
        /// the caller's comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropForeignKey DropForeignKey(SqlIfNotExists ifExist = null, SqlParenthesizedNameList columns = null, Comments comments = default(Comments))
        {
            var foreign = SqlEmit.Instance.Keyword(AnsiKeyword.Foreign, comments);
            var key = SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments);
            // createdColumns carries the if-exists option and becomes the third constructor
            // argument. The column list is held in the next variable.
            var createdColumns = ifExist ?? Option<SqlIfNotExists>.Empty;
            var createdColumns2SimpleColumnsIfNull = columns ?? SqlEmit.Instance.ParenthesizedNameList();
            return CreateDropForeignKey(foreign, key, createdColumns, createdColumns2SimpleColumnsIfNull);
        }
        [ExcludeFromCodeCoverage]
        internal SparkDropForeignKey CreateDropForeignKey(SqlKeyword foreign, SqlKeyword key, Option<SqlIfNotExists> ifExist, SqlParenthesizedNameList columns)
        {
            return new SparkDropForeignKey(foreign, key, ifExist, columns);
        }
        /// <summary>
        /// Builds an optional if-exists part, a comma-separated sequence of partition clauses and
        /// an optional PURGE keyword. With no arguments every part is empty, and
        /// CreateDropPartition then takes its location-carrying path.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropPartition DropPartition(SqlIfNotExists ifExist = null, Sequence<SparkPartitionClause, SqlComma> partitionClauses = null, bool? purge = null, Comments comments = default(Comments))
        {
            var createdIfExists = ifExist ?? Option<SqlIfNotExists>.Empty;
            // A null sequence becomes the empty comma-separated sequence, so later IsEmpty checks
            // never see null.
            var createdPartitionClauses = partitionClauses != null ? partitionClauses : Sequence<SparkPartitionClause, SqlComma>.Empty;
            var createdPurge = Option<SqlKeyword>.Empty;
            var purgeOrDefault = purge ?? dropPartitionPurgeDefaultValue;
            // PURGE is added only when the flag resolves to true; null and false both leave it
            // out.
            if (purgeOrDefault != false)
            {
                createdPurge = (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Purge, comments);
            }
            return CreateDropPartition(createdIfExists, createdPartitionClauses, createdPurge);
        }
        /// <summary>
        /// Picks one of two constructor overloads depending on whether the node would contain
        /// anything at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropPartition CreateDropPartition(Option<SqlIfNotExists> ifExist, Sequence<SparkPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge)
        {
            // When every part is absent, the node would hold no tokens. This branch then uses the
            // overload that takes a LocationInfo, passing a default value by reference. For
            // example, DropPartition(purge: true) fills PURGE and so takes the plain constructor
            // below, while DropPartition() takes this branch.
            if (!ifExist.HasValue && partitionClauses.IsEmpty && partitionClauses.IsEmpty && !purge.HasValue)
            {
                // A local is needed because the overload takes the location by ref, and a
                // default(...) expression cannot be passed by ref directly.
                var location = default(LocationInfo);
                return new SparkDropPartition(ifExist, partitionClauses, purge, ref location);
            }
            return new SparkDropPartition(ifExist, partitionClauses, purge);
        }
        /// <summary>
        /// Builds PRIMARY KEY, an optional if-exists part and an optional CASCADE or RESTRICT. Both
        /// keywords and any cascade token share the caller's comments. Null arguments become empty
        /// options.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropPrimaryKey DropPrimaryKey(SqlIfNotExists ifExist = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default(Comments))
        {
            var primary = SqlEmit.Instance.Keyword(AnsiKeyword.Primary, comments);
            var key = SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments);
            var createdIfExistEmptyIfNull = ifExist ?? Option<SqlIfNotExists>.Empty;
            // Same nullable-enum pattern as in DropConstraint: only a value that is present
            // produces a token.
            var cascadeOrRestrictEmptyIfNull = cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments) : Option<SqlCascadeRestrictKeyword>.Empty;
            return CreateDropPrimaryKey(primary, key, createdIfExistEmptyIfNull, cascadeOrRestrictEmptyIfNull);
        }
        /// <summary>
        /// Forwards PRIMARY, KEY and the two resolved options in their token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropPrimaryKey CreateDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        {
            return new SparkDropPrimaryKey(primary, key, ifExist, cascadeOrRestrict);
        }
        /// <summary>
        /// Combines a row-filter node with an optional if-exists part; there is no comments
        /// parameter. A null rowFilter is replaced by Instance.RowFilter(), which creates ROW
        /// FILTER tokens with default comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropRowFilter DropRowFilter(SparkRowFilter rowFilter = null, SqlIfNotExists ifExist = null)
        {
            // The default row filter comes from the singleton, so a subclass instance that
            // overrides RowFilter would not affect this default.
            var createdRowFilter = rowFilter ?? Instance.RowFilter();
            var createdIfExistEmptyIfNull = ifExist ?? Option<SqlIfNotExists>.Empty;
            return CreateDropRowFilter(createdRowFilter, createdIfExistEmptyIfNull);
        }
        /// <summary>
        /// Note the order here: the row filter comes before the if-exists option, matching the
        /// public method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropRowFilter CreateDropRowFilter(SparkRowFilter rowFilter, Option<SqlIfNotExists> ifExist)
        {
            return new SparkDropRowFilter(rowFilter, ifExist);
        }
        /// <summary>
        /// Builds ADD, an optional if-exists part and a sequence of partition locations. The
        /// sequence has no separator type, so its items sit side by side without commas. A null
        /// sequence becomes empty, so AddPartition() yields ADD alone.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAddPartition AddPartition(SqlIfNotExists ifExists = null, Sequence<SparkPartitionLocation> partitionLocations = null, Comments comments = default(Comments))
        {
            var add = SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments);
            var createdIfExists = ifExists ?? Option<SqlIfNotExists>.Empty;
            var createdPartitionLocations = partitionLocations != null ? partitionLocations : Sequence<SparkPartitionLocation>.Empty;
            return CreateAddPartition(add, createdIfExists, createdPartitionLocations);
        }
        /// <summary>
        /// Forwards the ADD token, the if-exists option and the location sequence unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAddPartition CreateAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations)
        {
            return new SparkAddPartition(add, ifExists, partitionLocations);
        }
        /// <summary>
        /// Builds ADD, an optional COLUMN, a left parenthesis, the comma-separated elements and a
        /// right parenthesis. The parentheses are always created, so AddTableElement() still yields
        /// ADD ( ) with an empty element list. All tokens share the caller's comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAddTableElement AddTableElement(bool? column = null, Sequence<SqlAddColumnElement, SqlComma> elements = null, Comments comments = default(Comments))
        {
            var add = SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments);
            // COLUMN appears only for an explicit true; a null flag falls back to false.
            var createdColumn = (column ?? addTableElementColumnDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments) : Option<SqlKeyword>.Empty;
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            // A null element list becomes the empty comma-separated sequence placed between the
            // parentheses.
            var elements2Sequence = elements ?? Sequence<SqlAddColumnElement, SqlComma>.Empty;
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateAddTableElement(add, createdColumn, lpar, elements2Sequence, rpar);
        }
        /// <summary>
        /// Keeps the token order ADD, COLUMN, (, elements, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAddTableElement CreateAddTableElement(SqlKeyword add, Option<SqlKeyword> column, SqlPunctuator lpar, Sequence<SqlAddColumnElement, SqlComma> elements, SqlPunctuator rpar)
        {
            return new SparkAddTableElement(add, column, lpar, elements, rpar);
        }
        /// <summary>
        /// Builds an optional COLUMN, an optional if-exists part, a comma-separated list of column
        /// names and an optional drop behavior. Every part can be absent. With no arguments,
        /// CreateDropColumnDefinition takes the same empty-node path as CreateDropPartition.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDropColumnDefinition DropColumnDefinition(bool? column = null, SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> columnName = null, SqlDropBehavior dropBehavior = null, Comments comments = default(Comments))
        {
            var createdColumn = Option<SqlKeyword>.Empty;
            var columnOrDefault = column ?? dropColumnDefinitionColumnDefaultValue;
            // COLUMN is created only when the flag resolves to true.
            if (columnOrDefault != false)
            {
                createdColumn = (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments);
            }
            var createdIfExists = ifExists ?? Option<SqlIfNotExists>.Empty;
            // Null names become an empty sequence, which the IsEmpty test in the Create method
            // relies on.
            var createdColumnName = columnName != null ? columnName : Sequence<SqlName, SqlComma>.Empty;
            // A null drop behavior becomes an empty option through the implicit conversion to
            // Option.
            var createdDropBehavior = dropBehavior ?? Option<SqlDropBehavior>.Empty;
            return CreateDropColumnDefinition(createdColumn, createdIfExists, createdColumnName, createdDropBehavior);
        }
        /// <summary>
        /// Chooses between the location-carrying constructor and the plain one, based on whether
        /// any part is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropColumnDefinition CreateDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior)
        {
            // All parts absent means the node holds no tokens, so the overload taking a default
            // LocationInfo by ref is used. DropColumnDefinition(column: true) fills COLUMN and
            // skips this branch.
            if (!column.HasValue && !ifExists.HasValue && columnName.IsEmpty && columnName.IsEmpty && !dropBehavior.HasValue)
            {
                var location = default(LocationInfo);
                return new SparkDropColumnDefinition(column, ifExists, columnName, dropBehavior, ref location);
            }
            return new SparkDropColumnDefinition(column, ifExists, columnName, dropBehavior);
        }
        /// <summary>
        /// Builds a partition clause, SET and a location. The partition clause is required, so null
        /// is replaced by Instance.PartitionClause(), an empty PARTITION ( ) clause without the
        /// caller's comments. Only SET gets the comments passed in.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPartitionSetLocation PartitionSetLocation(SparkLocation location, SparkPartitionClause partition = null, Comments comments = default(Comments))
        {
            // The default clause is created before SET, but the order of the tokens in the node is
            // set by the constructor arguments, not by the creation order.
            var createdPartition = partition ?? Instance.PartitionClause();
            var set = SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments);
            return CreatePartitionSetLocation(createdPartition, set, location);
        }
        /// <summary>
        /// Keeps the token order partition, SET, location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPartitionSetLocation CreatePartitionSetLocation(SparkPartitionClause partition, SqlKeyword set, SparkLocation location)
        {
            return new SparkPartitionSetLocation(partition, set, location);
        }
        /// <summary>
        /// Combines the Spark keyword RECOVER with the ANSI keyword PARTITIONS, both with the same
        /// comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkRecoverPartitions RecoverPartitions(Comments comments = default(Comments))
            => CreateRecoverPartitions(Instance.Keyword(SparkKeywordKind.Recover, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Partitions, comments));
        /// <summary>
        /// Wraps the two keyword tokens, the first from the Spark set and the second from the ANSI
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRecoverPartitions CreateRecoverPartitions(SparkKeyword recover, SqlKeyword partitions)
            => new SparkRecoverPartitions(recover, partitions);
        /// <summary>
        /// Builds a source partition clause, RENAME, TO and a target partition clause. Each null
        /// partition argument is replaced by its own empty PARTITION ( ) clause, so
        /// RenamePartition() yields two separate empty clauses around RENAME TO.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkRenamePartition RenamePartition(SparkPartitionClause fromPartition = null, SparkPartitionClause toPartition = null, Comments comments = default(Comments))
        {
            var createdFromPartition = fromPartition ?? Instance.PartitionClause();
            var rename = SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments);
            var to = SqlEmit.Instance.Keyword(AnsiKeyword.To, comments);
            // The target default is created by a second call, so it is a different node from the
            // source default.
            var createdToPartition = toPartition ?? Instance.PartitionClause();
            return CreateRenamePartition(createdFromPartition, rename, to, createdToPartition);
        }
        /// <summary>
        /// Keeps the order source clause, RENAME, TO, target clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRenamePartition CreateRenamePartition(SparkPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, SparkPartitionClause toPartition)
        {
            return new SparkRenamePartition(fromPartition, rename, to, toPartition);
        }
        /// <summary>
        /// Puts an ANSI SET keyword in front of a location node that is already built.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetLocation SetLocation(SparkLocation location, Comments comments = default(Comments))
            => CreateSetLocation(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), location);
        [ExcludeFromCodeCoverage]
        internal SparkSetLocation CreateSetLocation(SqlKeyword set, SparkLocation location)
            => new SparkSetLocation(set, location);
        /// <summary>
        /// Builds SET, OWNER and TO from the ANSI emitter, all with the same comments, followed by
        /// the new owner name.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetOwnerTo SetOwnerTo(SqlName newOwnerName, Comments comments = default(Comments))
            => CreateSetOwnerTo(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Owner, comments), SqlEmit.Instance.Keyword(AnsiKeyword.To, comments), newOwnerName);
        /// <summary>
        /// Forwards the three keywords and the owner name in their token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetOwnerTo CreateSetOwnerTo(SqlKeyword set, SqlKeyword owner, SqlKeyword to, SqlName newOwnerName)
            => new SparkSetOwnerTo(set, owner, to, newOwnerName);
        /// <summary>
        /// Puts SET in front of a row-filter statement that is already built.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetRowFilter SetRowFilter(SparkRowFilterStatement rowFilterStatement, Comments comments = default(Comments))
            => CreateSetRowFilter(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), rowFilterStatement);
        [ExcludeFromCodeCoverage]
        internal SparkSetRowFilter CreateSetRowFilter(SqlKeyword set, SparkRowFilterStatement rowFilterStatement)
            => new SparkSetRowFilter(set, rowFilterStatement);
        /// <summary>
        /// Builds SET (ANSI), SERDE (Spark), the serde class-name literal and an optional WITH
        /// SERDEPROPERTIES part. A null properties argument becomes an empty option, not a default
        /// node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetSerde SetSerde(SqlLiteralExpr serdeClassName, SparkWithSerdeProperties withSerdeProperties = null, Comments comments = default(Comments))
            => CreateSetSerde(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), Instance.Keyword(SparkKeywordKind.Serde, comments), serdeClassName, withSerdeProperties ?? Option<SparkWithSerdeProperties>.Empty);
        /// <summary>
        /// Forwards all four parts; the properties option must already be resolved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetSerde CreateSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties)
            => new SparkSetSerde(set, serde, serdeClassName, withSerdeProperties);
        /// <summary>
        /// Combines a caller-supplied SET or UNSET keyword node, the Spark keyword TAGS and an
        /// argument list. A null list is replaced by an empty argument list from SqlEmit, so the
        /// node always carries a list.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetUnsetTags SetUnsetTags(SqlSetUnsetKeyword setUnset, SqlArgumentList argumentList = null, Comments comments = default(Comments))
        {
            var setUnsetCreated = setUnset;
            var tags = Instance.Keyword(SparkKeywordKind.Tags, comments);
            var createdArgumentList = argumentList;
            if (argumentList == null)
            {
                // Default argument list created without comments.
                createdArgumentList = SqlEmit.Instance.ArgumentList();
            }
            return CreateSetUnsetTags(setUnsetCreated, tags, createdArgumentList);
        }
        /// <summary>
        /// Keeps the order SET or UNSET, TAGS, argument list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetUnsetTags CreateSetUnsetTags(SqlSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
        {
            return new SparkSetUnsetTags(setUnset, tags, argumentList);
        }
        /// <summary>
        /// Builds WITH (ANSI), SERDEPROPERTIES (Spark) and a parenthesized expression. A null
        /// properties argument becomes the default from SqlEmit.Instance.ParenthesizedExpr(), so
        /// the node always carries a properties part.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkWithSerdeProperties WithSerdeProperties(SqlParenthesizedExpr properties = null, Comments comments = default(Comments))
        {
            var with = SqlEmit.Instance.Keyword(AnsiKeyword.With, comments);
            var serdeproperties = Instance.Keyword(SparkKeywordKind.Serdeproperties, comments);
            var propertiesCreated = properties;
            if (properties == null)
            {
                // Default parenthesized expression built without the caller's comments.
                propertiesCreated = SqlEmit.Instance.ParenthesizedExpr();
            }
            return CreateWithSerdeProperties(with, serdeproperties, propertiesCreated);
        }
        /// <summary>
        /// Forwards the two keywords and the properties part unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkWithSerdeProperties CreateWithSerdeProperties(SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties)
        {
            return new SparkWithSerdeProperties(with, serdeproperties, properties);
        }
        /// <summary>
        /// Wraps an existing OWNER TO node; no tokens are added here.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAlterViewOwnerTo AlterViewOwnerTo(SqlOwnerTo ownerTo)
            => CreateAlterViewOwnerTo(ownerTo);
        [ExcludeFromCodeCoverage]
        internal SparkAlterViewOwnerTo CreateAlterViewOwnerTo(SqlOwnerTo ownerTo)
            => new SparkAlterViewOwnerTo(ownerTo);
        /// <summary>
        /// Builds ANALYZE TABLE, the table name, an optional partition clause and a
        /// compute-statistics part. For example, AnalyzeTable(name) yields ANALYZE TABLE name with
        /// no partition and a default COMPUTE STATISTICS node. A null partition clause becomes
        /// empty, but a null computeStatistics is replaced by a default node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAnalyzeTable AnalyzeTable(SqlName name, SparkPartitionClause partitionClause = null, SparkComputeStatistics computeStatistics = null, Comments comments = default(Comments))
        {
            var analyze = SqlEmit.Instance.Keyword(AnsiKeyword.Analyze, comments);
            var table = SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments);
            var nameCreated = name;
            var partitionClauseEmptyIfNull = partitionClause ?? Option<SparkPartitionClause>.Empty;
            var computeStatisticsCreated = computeStatistics;
            if (computeStatistics == null)
            {
                // Default COMPUTE STATISTICS node built through the singleton with no options and
                // no comments.
                computeStatisticsCreated = Instance.ComputeStatistics();
            }
            return CreateAnalyzeTable(analyze, table, nameCreated, partitionClauseEmptyIfNull, computeStatisticsCreated);
        }
        /// <summary>
        /// Keeps the order ANALYZE, TABLE, name, partition, statistics.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAnalyzeTable CreateAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<SparkPartitionClause> partitionClause, SparkComputeStatistics computeStatistics)
        {
            return new SparkAnalyzeTable(analyze, table, name, partitionClause, computeStatistics);
        }
        /// <summary>
        /// Builds COMPUTE STATISTICS followed by an optional options node. ComputeStatistics()
        /// gives just the two keywords, which is the default AnalyzeTable uses.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkComputeStatistics ComputeStatistics(SparkComputeStatisticsOptions computeStatisticsOption = null, Comments comments = default(Comments))
        {
            var compute = SqlEmit.Instance.Keyword(AnsiKeyword.Compute, comments);
            var statistics = SqlEmit.Instance.Keyword(AnsiKeyword.Statistics, comments);
            var computeStatisticsOptionEmptyIfNull = computeStatisticsOption ?? Option<SparkComputeStatisticsOptions>.Empty;
            return CreateComputeStatistics(compute, statistics, computeStatisticsOptionEmptyIfNull);
        }
        /// <summary>
        /// Forwards both keywords and the resolved options option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkComputeStatistics CreateComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<SparkComputeStatisticsOptions> computeStatisticsOption)
        {
            return new SparkComputeStatistics(compute, statistics, computeStatisticsOption);
        }
        /// <summary>
        /// Wraps a choice that holds either a Spark keyword token or a FOR clause. The caller
        /// decides which branch is filled.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkComputeStatisticsOptions ComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> noscanForClause)
            => CreateComputeStatisticsOptions(noscanForClause);
        [ExcludeFromCodeCoverage]
        internal SparkComputeStatisticsOptions CreateComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> noscanForClause)
            => new SparkComputeStatisticsOptions(noscanForClause);
        /// <summary>
        /// Builds FOR, an optional ALL, COLUMNS and an optional name list. ForClause(all: true)
        /// gives FOR ALL COLUMNS with no names; ForClause(columnNames: list) gives FOR COLUMNS
        /// list.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkForClause ForClause(bool? all = null, SqlNameList columnNames = null, Comments comments = default(Comments))
        {
            var createdFor = SqlEmit.Instance.Keyword(AnsiKeyword.For, comments);
            var createdAll = Option<SqlKeyword>.Empty;
            var allOrDefault = all ?? forClauseAllDefaultValue;
            if (allOrDefault != false)
            {
                createdAll = (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.All, comments);
            }
            // createdFrom holds the COLUMNS keyword, which is always present, whatever the other
            // arguments.
            var createdFrom = SqlEmit.Instance.Keyword(AnsiKeyword.Columns, comments);
            // The implicit conversion wraps the name list; null is then swapped for Option.Empty
            // below, so a missing list is always the empty option.
            Option<SqlNameList> columnNamesCreated = columnNames;
            if (columnNames == null)
            {
                columnNamesCreated = Option<SqlNameList>.Empty;
            }
            return CreateForClause(createdFor, createdAll, createdFrom, columnNamesCreated);
        }
        /// <summary>
        /// Keeps the token order FOR, ALL, COLUMNS, names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkForClause CreateForClause(SqlKeyword for_, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames)
        {
            return new SparkForClause(for_, all, columns, columnNames);
        }
        /// <summary>
        /// Builds PARTITION, a left parenthesis, the comma-separated expressions and a right
        /// parenthesis. With no arguments it yields PARTITION ( ), the default clause used by
        /// several methods above and below.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPartitionClause PartitionClause(Sequence<SqlExpr, SqlComma> expr = null, Comments comments = default(Comments))
        {
            var partition = SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments);
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            // A null expression list becomes the empty sequence, leaving nothing between the
            // parentheses.
            var exprCreated = expr != null ? expr : Sequence<SqlExpr, SqlComma>.Empty;
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreatePartitionClause(partition, lpar, exprCreated, rpar);
        }
        /// <summary>
        /// Forwards the four parts in token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPartitionClause CreatePartitionClause(SqlKeyword partition, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar)
        {
            return new SparkPartitionClause(partition, lpar, expr, rpar);
        }
        /// <summary>
        /// Wraps an existing comment clause for the database or schema options; no tokens are
        /// added.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkCreateDbSchemaComment CreateDbSchemaComment(SqlCommentClause commentClause)
            => CreateCreateDbSchemaComment(commentClause);
        [ExcludeFromCodeCoverage]
        internal SparkCreateDbSchemaComment CreateCreateDbSchemaComment(SqlCommentClause commentClause)
            => new SparkCreateDbSchemaComment(commentClause);
        /// <summary>
        /// Builds WITH followed by a database-properties node. A null argument is replaced by
        /// Instance.DatabaseProperties(), which yields DBPROPERTIES with an empty argument list and
        /// no comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkWithDatabaseProperties WithDatabaseProperties(SparkDatabaseProperties dbProperties = null, Comments comments = default(Comments))
        {
            var with = SqlEmit.Instance.Keyword(AnsiKeyword.With, comments);
            var dbPropertiesCreated = dbProperties;
            if (dbProperties == null)
            {
                dbPropertiesCreated = Instance.DatabaseProperties();
            }
            return CreateWithDatabaseProperties(with, dbPropertiesCreated);
        }
        /// <summary>
        /// Forwards WITH and the properties node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkWithDatabaseProperties CreateWithDatabaseProperties(SqlKeyword with, SparkDatabaseProperties dbProperties)
        {
            return new SparkWithDatabaseProperties(with, dbProperties);
        }
        /// <summary>
        /// Builds CREATE, the caller's DATABASE or SCHEMA keyword node, an optional IF NOT EXISTS,
        /// the name and an option sequence. Note that ifNotExists comes before name in the node
        /// even though name is an earlier parameter. A null option sequence becomes an empty one.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkCreateDatabaseSchema CreateDatabaseSchema(SparkDatabaseSchemaKeyword databaseSchema, SqlName name, SqlIfNotExists ifNotExists = null, Sequence<ISparkCreateDbSchemaOption> options = null, Comments comments = default(Comments))
        {
            var create = SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments);
            var databaseSchemaCreated = databaseSchema;
            var createdIfNotExistsEmptyIfNull = ifNotExists ?? Option<SqlIfNotExists>.Empty;
            var nameCreated = name;
            // The option sequence has no separator type, so its options sit side by side without
            // commas.
            var createdOptions = options != null ? options : Sequence<ISparkCreateDbSchemaOption>.Empty;
            return CreateCreateDatabaseSchema(create, databaseSchemaCreated, createdIfNotExistsEmptyIfNull, nameCreated, createdOptions);
        }
        /// <summary>
        /// Keeps the order CREATE, database or schema, if-not-exists, name, options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkCreateDatabaseSchema CreateCreateDatabaseSchema(SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISparkCreateDbSchemaOption> options)
        {
            return new SparkCreateDatabaseSchema(create, databaseSchema, ifNotExists, name, options);
        }
        /// <summary>
        /// Builds an optional SHALLOW or DEEP node, CLONE and the source table name. The source
        /// table is the first parameter but ends up after CLONE. A null cloneType becomes an empty
        /// option, so TableCloneClause(src) gives CLONE src.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkTableCloneClause TableCloneClause(SqlName sourceTable, SparkShallowDeepKeyword cloneType = null, Comments comments = default(Comments))
        {
            var cloneTypeCreated = cloneType ?? Option<SparkShallowDeepKeyword>.Empty;
            var clone = SqlEmit.Instance.Keyword(AnsiKeyword.Clone, comments);
            var sourceTableCreated = sourceTable;
            return CreateTableCloneClause(cloneTypeCreated, clone, sourceTableCreated);
        }
        /// <summary>
        /// Token order is clone type, CLONE, source table.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkTableCloneClause CreateTableCloneClause(Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable)
        {
            return new SparkTableCloneClause(cloneType, clone, sourceTable);
        }
        /// <summary>
        /// Builds an ANSI LOCATION keyword followed by the path literal.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkLocation Location(SqlLiteralExpr path, Comments comments = default(Comments))
            => CreateLocation(SqlEmit.Instance.Keyword(AnsiKeyword.Location, comments), path);
        /// <summary>
        /// Wraps the LOCATION keyword and the path literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocation CreateLocation(SqlKeyword location, SqlLiteralExpr path)
            => new SparkLocation(location, path);
        /// <summary>
        /// Wraps an existing table-contents source as a Spark option node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkTableContentsSourceOption TableContentsSourceOption(SqlTableContentsSource value)
            => CreateTableContentsSourceOption(value);
        [ExcludeFromCodeCoverage]
        internal SparkTableContentsSourceOption CreateTableContentsSourceOption(SqlTableContentsSource value)
        {
            return new SparkTableContentsSourceOption(value);
        }
        /// <summary>
        /// Combines a USING node with an options node. There is no comments parameter. A null
        /// options argument is replaced by Instance.Options(), which gives OPTIONS with an empty
        /// argument list.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDataSourceOptions DataSourceOptions(SparkUsing using_, SparkOptions options = null)
        {
            var usingCreated = using_;
            var options2SimpleOptionsIfNull = options ?? Instance.Options();
            return CreateDataSourceOptions(usingCreated, options2SimpleOptionsIfNull);
        }
        /// <summary>
        /// Forwards both parts unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDataSourceOptions CreateDataSourceOptions(SparkUsing using_, SparkOptions options)
        {
            return new SparkDataSourceOptions(using_, options);
        }
        /// <summary>
        /// Builds the caller's DESC or DESCRIBE keyword node, an optional TABLE, an optional
        /// EXTENDED, the name, an optional partition clause and an optional column name.
        /// DescribeTable(k, t, extended: true) yields k EXTENDED t with the other optional parts
        /// empty. TABLE is ANSI and EXTENDED is Spark; both carry the caller's comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDescribeTable DescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, SqlName name, bool? table = null, bool? extended = null, SparkPartitionClause partitionClause = null, SqlName colName = null, Comments comments = default(Comments))
        {
            var descOrDescribeKeywordCreated = descOrDescribeKeyword;
            var createdTable = (table ?? describeTableTableDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments) : Option<SqlKeyword>.Empty;
            var createdExtended = (extended ?? describeTableExtendedDefaultValue) ? (Option<SparkKeyword>)Instance.Keyword(SparkKeywordKind.Extended, comments) : Option<SparkKeyword>.Empty;
            var nameCreated = name;
            var partitionClauseEmptyIfNull = partitionClause ?? Option<SparkPartitionClause>.Empty;
            // A null column name becomes an empty option through the implicit conversion.
            var colNameEmptyIfNull = colName ?? Option<SqlName>.Empty;
            return CreateDescribeTable(descOrDescribeKeywordCreated, createdTable, createdExtended, nameCreated, partitionClauseEmptyIfNull, colNameEmptyIfNull);
        }
        /// <summary>
        /// Keeps the order keyword, TABLE, EXTENDED, name, partition, column.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDescribeTable CreateDescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, Option<SqlKeyword> table, Option<SparkKeyword> extended, SqlName name, Option<SparkPartitionClause> partitionClause, Option<SqlName> colName)
        {
            return new SparkDescribeTable(descOrDescribeKeyword, table, extended, name, partitionClause, colName);
        }
        /// <summary>
        /// Pairs a label expression with its argument value. No token is created between them, so
        /// any separator must be part of one of the expressions.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkBinaryArgumentExpr BinaryArgumentExpr(SqlExpr label, SqlExpr argumentValue)
            => CreateBinaryArgumentExpr(label, argumentValue);
        /// <summary>
        /// Forwards both expressions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkBinaryArgumentExpr CreateBinaryArgumentExpr(SqlExpr label, SqlExpr argumentValue)
            => new SparkBinaryArgumentExpr(label, argumentValue);
        /// <summary>
        /// Converts the operator enum value into a Spark operator token through
        /// Instance.BinaryOperator, with the given comments, and places it between the two
        /// operands.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkBinaryExpr BinaryExpr(SqlExpr leftExpr, BinaryOperator operator_, SqlExpr rightExpr, Comments comments = default(Comments))
            => CreateBinaryExpr(leftExpr, Instance.BinaryOperator(operator_, comments), rightExpr);
        /// <summary>
        /// Receives an operator token that is already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkBinaryExpr CreateBinaryExpr(SqlExpr leftExpr, SparkBinaryOperator operator_, SqlExpr rightExpr)
            => new SparkBinaryExpr(leftExpr, operator_, rightExpr);
        /// <summary>
        /// Builds LATERAL followed by the derived table expression and a sequence of table-factor
        /// options. A null sequence becomes an empty one; its items have no separator type.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkLateralTableFactor LateralTableFactor(SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options = null, Comments comments = default(Comments))
        {
            var lateral = SqlEmit.Instance.Keyword(AnsiKeyword.Lateral, comments);
            var derivedTableCreated = derivedTable;
            var optionsCreated = options != null ? options : Sequence<ISqlTableFactorOption>.Empty;
            return CreateLateralTableFactor(lateral, derivedTableCreated, optionsCreated);
        }
        /// <summary>
        /// Forwards LATERAL, the derived table and the options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLateralTableFactor CreateLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options)
        {
            return new SparkLateralTableFactor(lateral, derivedTable, options);
        }
        /// <summary>
        /// Builds the caller's OVERWRITE or INTO keyword node, an optional TABLE, an optional INTO,
        /// the insertion target, an optional partition clause and an optional insert body.
        /// InsertIntoBody(k, target, table: true) yields k TABLE target. Both flags fall back to
        /// false, and a null partition or body becomes empty.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkInsertIntoBody InsertIntoBody(SparkOverwriteIntoKeyword overwriteInto, SqlInsertionTarget insertionTarget, bool? table = null, bool? into = null, SparkPartitionClause partitionClause = null, SqlInsertIntoValues insertBody = null, Comments comments = default(Comments))
        {
            var overwriteIntoCreated = overwriteInto;
            // TABLE and INTO are controlled by separate flags, so both, one or neither may appear.
            var createdTable = (table ?? insertIntoBodyTableDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments) : Option<SqlKeyword>.Empty;
            var createdInto = (into ?? insertIntoBodyIntoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Into, comments) : Option<SqlKeyword>.Empty;
            var insertionTargetCreated = insertionTarget;
            var partitionClause2EmptyIfNull = partitionClause ?? Option<SparkPartitionClause>.Empty;
            var insertIntoValuesEmptyIfNull = insertBody ?? Option<SqlInsertIntoValues>.Empty;
            return CreateInsertIntoBody(overwriteIntoCreated, createdTable, createdInto, insertionTargetCreated, partitionClause2EmptyIfNull, insertIntoValuesEmptyIfNull);
        }
        /// <summary>
        /// Keeps the order keyword, TABLE, INTO, target, partition, body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkInsertIntoBody CreateInsertIntoBody(SparkOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SparkPartitionClause> partitionClause, Option<SqlInsertIntoValues> insertBody)
        {
            return new SparkInsertIntoBody(overwriteInto, table, into, insertionTarget, partitionClause, insertBody);
        }
        /// <summary>
        /// Builds OVERWRITE, the target table name, TABLE and the source table name, in that order.
        /// Every token is fixed and both names are required.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkInsertStatementBody InsertStatementBody(SqlName nameTargetTable, SqlName nameSourceTable, Comments comments = default(Comments))
        {
            var overwrite = SqlEmit.Instance.Keyword(AnsiKeyword.Overwrite, comments);
            var nameTargetTableCreated = nameTargetTable;
            var table = SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments);
            var nameSourceTableCreated = nameSourceTable;
            return CreateInsertStatementBody(overwrite, nameTargetTableCreated, table, nameSourceTableCreated);
        }
        /// <summary>
        /// Forwards the keywords and names in their token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkInsertStatementBody CreateInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable)
        {
            return new SparkInsertStatementBody(overwrite, nameTargetTable, table, nameSourceTable);
        }
        /// <summary>
        /// Builds INSERT followed by the ANSI Pointer punctuator, both with the same comments. The
        /// node has no variable parts.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkMergeInsertSpecification MergeInsertSpecification(Comments comments = default(Comments))
            => CreateMergeInsertSpecification(SqlEmit.Instance.Keyword(AnsiKeyword.Insert, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Pointer, comments));
        /// <summary>
        /// Wraps the INSERT keyword and the punctuator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMergeInsertSpecification CreateMergeInsertSpecification(SqlKeyword insert, SqlPunctuator pointer)
            => new SparkMergeInsertSpecification(insert, pointer);
        /// <summary>
        /// Builds UPDATE, SET, an optional Pointer punctuator and a comma-separated set-clause
        /// list. The punctuator comes after SET and appears only when pointer is true. A null list
        /// becomes empty, so MergeUpdateSpecification() yields just UPDATE SET.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkMergeUpdateSpecification MergeUpdateSpecification(bool? pointer = null, Sequence<SqlExpr, SqlComma> setClauseList = null, Comments comments = default(Comments))
        {
            var update = SqlEmit.Instance.Keyword(AnsiKeyword.Update, comments);
            var set = SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments);
            // The cast to Option matches the empty branch; a null flag resolves to false.
            var pointer2EmptyIfNull = (pointer ?? mergeUpdateSpecificationPointerDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiPunctuator.Pointer, comments) : Option<SqlPunctuator>.Empty;
            var setClauseListCreated = setClauseList != null ? setClauseList : Sequence<SqlExpr, SqlComma>.Empty;
            return CreateMergeUpdateSpecification(update, set, pointer2EmptyIfNull, setClauseListCreated);
        }
        /// <summary>
        /// Keeps the order UPDATE, SET, punctuator, set list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMergeUpdateSpecification CreateMergeUpdateSpecification(SqlKeyword update, SqlKeyword set, Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> setClauseList)
        {
            return new SparkMergeUpdateSpecification(update, set, pointer, setClauseList);
        }
        /// <summary>
        /// Places the Spark IntegerDivision operator token, created with the given comments,
        /// between the two operand expressions.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkIntegerDivision IntegerDivision(SqlExpr left, SqlExpr right, Comments comments = default(Comments))
            => CreateIntegerDivision(left, Instance.Operator(SparkOperatorKind.IntegerDivision, comments), right);
        /// <summary>
        /// Receives the operator token already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkIntegerDivision CreateIntegerDivision(SqlExpr left, SparkOperator integerDivision, SqlExpr right)
            => new SparkIntegerDivision(left, integerDivision, right);
        /// <summary>
        /// Builds PIVOT, (, the aggregate expressions, FOR, the pivot column list, an IN clause and
        /// ). The required column list is the first parameter but sits after FOR. A null aggregate
        /// list becomes empty, and a null IN clause becomes Instance.PivotInClause(), an empty IN (
        /// ) clause. Pivot(cols) gives PIVOT ( FOR cols IN ( ) ).
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPivot Pivot(SparkPivotColumnList pivotColumnList, Sequence<SqlExpr, SqlComma> aggregateExprs = null, SparkPivotInClause pivotInClause = null, Comments comments = default(Comments))
        {
            var pivot = SqlEmit.Instance.Keyword(AnsiKeyword.Pivot, comments);
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            var aggregateExprsCreated = aggregateExprs != null ? aggregateExprs : Sequence<SqlExpr, SqlComma>.Empty;
            var for_ = SqlEmit.Instance.Keyword(AnsiKeyword.For, comments);
            var pivotColumnListCreated = pivotColumnList;
            var pivotInClauseCreated = pivotInClause;
            if (pivotInClause == null)
            {
                // Default IN clause built through the singleton without the caller's comments.
                pivotInClauseCreated = Instance.PivotInClause();
            }
            // The closing parenthesis is created after the inner parts; the constructor argument
            // order, not creation order, decides its place.
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreatePivot(pivot, lpar, aggregateExprsCreated, for_, pivotColumnListCreated, pivotInClauseCreated, rpar);
        }
        /// <summary>
        /// Keeps the order PIVOT, (, aggregates, FOR, columns, IN clause, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPivot CreatePivot(SqlKeyword pivot, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> aggregateExprs, SqlKeyword for_, SparkPivotColumnList pivotColumnList, SparkPivotInClause pivotInClause, SqlPunctuator rpar)
        {
            return new SparkPivot(pivot, lpar, aggregateExprs, for_, pivotColumnList, pivotInClause, rpar);
        }
        /// <summary>
        /// Wraps a single name as a pivot column.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPivotColumnName PivotColumnName(SqlName name)
            => CreatePivotColumnName(name);
        [ExcludeFromCodeCoverage]
        internal SparkPivotColumnName CreatePivotColumnName(SqlName name)
            => new SparkPivotColumnName(name);
        /// <summary>
        /// Wraps a column name list. When null, it uses the default from
        /// SqlEmit.Instance.ColumnNameList(), so the node always holds a list.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPivotColumnNameList PivotColumnNameList(SqlColumnNameList columnNameList = null)
        {
            var columnNameList2NameIfNull = columnNameList ?? SqlEmit.Instance.ColumnNameList();
            return CreatePivotColumnNameList(columnNameList2NameIfNull);
        }
        /// <summary>
        /// Forwards the resolved list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPivotColumnNameList CreatePivotColumnNameList(SqlColumnNameList columnNameList)
        {
            return new SparkPivotColumnNameList(columnNameList);
        }
        /// <summary>
        /// Builds IN, (, the comma-separated expressions and ). The parentheses are always present;
        /// a null list leaves them empty.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPivotInClause PivotInClause(Sequence<SqlExpr, SqlComma> expressionList = null, Comments comments = default(Comments))
        {
            var in_ = SqlEmit.Instance.Keyword(AnsiKeyword.In, comments);
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            var expressionListCreated = expressionList != null ? expressionList : Sequence<SqlExpr, SqlComma>.Empty;
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreatePivotInClause(in_, lpar, expressionListCreated, rpar);
        }
        /// <summary>
        /// Forwards the four parts in token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPivotInClause CreatePivotInClause(SqlKeyword in_, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar)
        {
            return new SparkPivotInClause(in_, lpar, expressionList, rpar);
        }
        /// <summary>
        /// Builds EXCEPT followed by an argument list. A null list is replaced by an empty list
        /// from SqlEmit, so SelectExceptClause() gives EXCEPT with an empty list.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSelectExceptClause SelectExceptClause(SqlArgumentList expressionList = null, Comments comments = default(Comments))
        {
            var except = SqlEmit.Instance.Keyword(AnsiKeyword.Except, comments);
            var expressionListCreated = expressionList;
            if (expressionList == null)
            {
                expressionListCreated = SqlEmit.Instance.ArgumentList();
            }
            return CreateSelectExceptClause(except, expressionListCreated);
        }
        /// <summary>
        /// Forwards EXCEPT and the resolved list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSelectExceptClause CreateSelectExceptClause(SqlKeyword except, SqlArgumentList expressionList)
        {
            return new SparkSelectExceptClause(except, expressionList);
        }
        /// <summary>
        /// Pairs a caller-supplied FROM or IN keyword node with a schema name; no tokens are
        /// created here.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkFromInSchema FromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name)
            => CreateFromInSchema(fromOrInKeyword, name);
        [ExcludeFromCodeCoverage]
        internal SparkFromInSchema CreateFromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name)
            => new SparkFromInSchema(fromOrInKeyword, name);
        /// <summary>
        /// Builds an optional LIKE keyword followed by a choice that holds either a name or a
        /// literal. LIKE appears only when like is true, so LikeSqlNameOrRegex(choice) holds the
        /// choice alone.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkLikeSqlNameOrRegex LikeSqlNameOrRegex(Choice<SqlName, SqlLiteralExpr> name, bool? like = null, Comments comments = default(Comments))
        {
            var createdLike = Option<SqlKeyword>.Empty;
            var likeOrDefault = like ?? likeSqlNameOrRegexLikeDefaultValue;
            if (likeOrDefault != false)
            {
                createdLike = (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Like, comments);
            }
            return CreateLikeSqlNameOrRegex(createdLike, name);
        }
        /// <summary>
        /// Keeps LIKE ahead of the name-or-literal choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLikeSqlNameOrRegex CreateLikeSqlNameOrRegex(Option<SqlKeyword> like, Choice<SqlName, SqlLiteralExpr> name)
        {
            return new SparkLikeSqlNameOrRegex(like, name);
        }
        /// <summary>
        /// Builds SHOW, an optional function-kind node, the Spark keyword FUNCTIONS, an optional
        /// FROM or IN schema part and an optional LIKE part. Each null optional part becomes an
        /// empty option, so ShowFunctions() gives SHOW FUNCTIONS.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkShowFunctions ShowFunctions(SparkFunctionKindKeyword functionKind = null, SparkFromInSchema fromInSchema = null, SparkLikeSqlNameOrRegex sqlNameOrRegex = null, Comments comments = default(Comments))
        {
            var show = SqlEmit.Instance.Keyword(AnsiKeyword.Show, comments);
            var functionKindEmptyIfNull = functionKind ?? Option<SparkFunctionKindKeyword>.Empty;
            var functions = Instance.Keyword(SparkKeywordKind.Functions, comments);
            var fromInSchemaEmptyIfNull = fromInSchema ?? Option<SparkFromInSchema>.Empty;
            var sqlNameOrRegexEmptyIfNull = sqlNameOrRegex ?? Option<SparkLikeSqlNameOrRegex>.Empty;
            return CreateShowFunctions(show, functionKindEmptyIfNull, functions, fromInSchemaEmptyIfNull, sqlNameOrRegexEmptyIfNull);
        }
        /// <summary>
        /// Keeps the order SHOW, kind, FUNCTIONS, schema, pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkShowFunctions CreateShowFunctions(SqlKeyword show, Option<SparkFunctionKindKeyword> functionKind, SparkKeyword functions, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
        {
            return new SparkShowFunctions(show, functionKind, functions, fromInSchema, sqlNameOrRegex);
        }
        /// <summary>
        /// Builds SHOW, the caller's TABLES or VIEWS keyword node, an optional schema part and an
        /// optional pattern part. Nulls become empty options.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkShowTablesViews ShowTablesViews(SparkTablesViewsKeyword tablesView, SparkFromInSchema fromInSchema = null, SparkLikeSqlNameOrRegex sqlNameOrRegex = null, Comments comments = default(Comments))
        {
            var show = SqlEmit.Instance.Keyword(AnsiKeyword.Show, comments);
            var tablesViewCreated = tablesView;
            var fromInSchemaEmptyIfNull = fromInSchema ?? Option<SparkFromInSchema>.Empty;
            var sqlNameOrRegexEmptyIfNull = sqlNameOrRegex ?? Option<SparkLikeSqlNameOrRegex>.Empty;
            return CreateShowTablesViews(show, tablesViewCreated, fromInSchemaEmptyIfNull, sqlNameOrRegexEmptyIfNull);
        }
        /// <summary>
        /// Forwards SHOW, the keyword node and the two options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkShowTablesViews CreateShowTablesViews(SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
        {
            return new SparkShowTablesViews(show, tablesView, fromInSchema, sqlNameOrRegex);
        }
        /// <summary>
        /// Wraps a single identifier as a concat node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkConcatStat ConcatStat(SqlIdent concat)
            => CreateConcatStat(concat);
        [ExcludeFromCodeCoverage]
        internal SparkConcatStat CreateConcatStat(SqlIdent concat)
            => new SparkConcatStat(concat);
        /// <summary>
        /// Builds the Spark keyword DBPROPERTIES followed by an argument list. A null list is
        /// replaced by an empty list from SqlEmit. This is the default WithDatabaseProperties uses.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDatabaseProperties DatabaseProperties(SqlArgumentList argumentList = null, Comments comments = default(Comments))
        {
            var dbProperties = Instance.Keyword(SparkKeywordKind.DbProperties, comments);
            var argumentListCreated = argumentList;
            if (argumentList == null)
            {
                argumentListCreated = SqlEmit.Instance.ArgumentList();
            }
            return CreateDatabaseProperties(dbProperties, argumentListCreated);
        }
        /// <summary>
        /// Forwards the keyword and the resolved list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDatabaseProperties CreateDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList)
        {
            return new SparkDatabaseProperties(dbProperties, argumentList);
        }
        /// <summary>
        /// Builds DELETE followed by an optional FROM clause, WHERE clause, USING part and concat
        /// node. Every null argument becomes an empty option, so DeleteStatement() yields DELETE
        /// alone.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDeleteStatement DeleteStatement(SqlFromClause fromClause = null, SqlWhereClause where = null, SqlUsing using_ = null, SparkConcatStat concat = null, Comments comments = default(Comments))
        {
            var delete = SqlEmit.Instance.Keyword(AnsiKeyword.Delete, comments);
            var fromClauseEmptyIfNull = fromClause ?? Option<SqlFromClause>.Empty;
            var whereEmptyIfNull = where ?? Option<SqlWhereClause>.Empty;
            var using2EmptyIfNull = using_ ?? Option<SqlUsing>.Empty;
            var concat2EmptyIfNull = concat ?? Option<SparkConcatStat>.Empty;
            return CreateDeleteStatement(delete, fromClauseEmptyIfNull, whereEmptyIfNull, using2EmptyIfNull, concat2EmptyIfNull);
        }
        /// <summary>
        /// Keeps the order DELETE, FROM, WHERE, USING, concat.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDeleteStatement CreateDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> using_, Option<SparkConcatStat> concat)
        {
            return new SparkDeleteStatement(delete, fromClause, where, using_, concat);
        }
        /// <summary>
        /// Builds LATERAL, VIEW, an optional OUTER, the generator expression, an optional table
        /// alias and a comma-separated list of AS clauses. LateralView(f, outer: true) gives
        /// LATERAL VIEW OUTER f with no alias and no columns.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkLateralView LateralView(SqlExpr generatorFunction, bool? outer = null, SqlName tableAlias = null, Sequence<SqlAsClause, SqlComma> columns = null, Comments comments = default(Comments))
        {
            var lateral = SqlEmit.Instance.Keyword(AnsiKeyword.Lateral, comments);
            var view = SqlEmit.Instance.Keyword(AnsiKeyword.View, comments);
            var createdOuter = Option<SqlKeyword>.Empty;
            var outerOrDefault = outer ?? lateralViewOuterDefaultValue;
            if (outerOrDefault != false)
            {
                // OUTER is created only when outer resolves to true; a null flag falls back to
                // false.
                createdOuter = (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Outer, comments);
            }
            var generatorFunctionCreated = generatorFunction;
            var tableAliasEmptyIfNull = tableAlias ?? Option<SqlName>.Empty;
            var columnsCreated = columns != null ? columns : Sequence<SqlAsClause, SqlComma>.Empty;
            return CreateLateralView(lateral, view, createdOuter, generatorFunctionCreated, tableAliasEmptyIfNull, columnsCreated);
        }
        /// <summary>
        /// Keeps the order LATERAL, VIEW, OUTER, generator, alias, columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLateralView CreateLateralView(SqlKeyword lateral, SqlKeyword view, Option<SqlKeyword> outer, SqlExpr generatorFunction, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
        {
            return new SparkLateralView(lateral, view, outer, generatorFunction, tableAlias, columns);
        }
        /// <summary>
        /// Places an ANSI Equal operator, created with the given comments, between the variable
        /// name and the expression.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkLocalVariableSet LocalVariableSet(SqlName variableName, SqlExpr expression, Comments comments = default(Comments))
            => CreateLocalVariableSet(variableName, SqlEmit.Instance.Operator(AnsiOperator.Equal, comments), expression);
        /// <summary>
        /// Receives the Equal operator token already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocalVariableSet CreateLocalVariableSet(SqlName variableName, SqlOperator equal, SqlExpr expression)
            => new SparkLocalVariableSet(variableName, equal, expression);
        /// <summary>
        /// Builds an optional (, a name list, an optional ), =, an optional second (, a
        /// comma-separated expression list and an optional second ). Each parenthesis has its own
        /// flag, so a caller can produce unbalanced pairs. LocalVariableSetParen(true, names, true,
        /// true, exprs, true) yields ( names ) = ( exprs ).
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkLocalVariableSetParen LocalVariableSetParen(bool? lpar = null, SqlNameList variablesNames = null, bool? rpar = null, bool? lpar2 = null, Sequence<SqlExpr, SqlComma> variablesExpre = null, bool? rpar2 = null, Comments comments = default(Comments))
        {
            var createdLpar = Option<SqlPunctuator>.Empty;
            var lparOrDefault = lpar ?? localVariableSetParenLparDefaultValue;
            if (lparOrDefault != false)
            {
                // No cast is written here because the target is already typed as Option; the
                // implicit conversion wraps the token.
                createdLpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            }
            // A null name list is replaced by a default from SqlEmit.Instance.NameList(), so the
            // node never holds an empty option for names.
            var variablesNamesCreated = variablesNames ?? SqlEmit.Instance.NameList();
            var createdRpar = Option<SqlPunctuator>.Empty;
            var rparOrDefault = rpar ?? localVariableSetParenRparDefaultValue;
            if (rparOrDefault != false)
            {
                createdRpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            }
            // The Equal operator is mandatory, whatever the parenthesis flags say.
            var equal = SqlEmit.Instance.Operator(AnsiOperator.Equal, comments);
            var createdLpar2 = Option<SqlPunctuator>.Empty;
            var lpar2OrDefault = lpar2 ?? localVariableSetParenLpar2DefaultValue;
            if (lpar2OrDefault != false)
            {
                createdLpar2 = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            }
            // A null expression list becomes the empty comma-separated sequence.
            var variablesExpreCreated = variablesExpre != null ? variablesExpre : Sequence<SqlExpr, SqlComma>.Empty;
            var createdRpar2 = Option<SqlPunctuator>.Empty;
            var rpar2OrDefault = rpar2 ?? localVariableSetParenRpar2DefaultValue;
            if (rpar2OrDefault != false)
            {
                createdRpar2 = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            }
            return CreateLocalVariableSetParen(createdLpar, variablesNamesCreated, createdRpar, equal, createdLpar2, variablesExpreCreated, createdRpar2);
        }
        /// <summary>
        /// Keeps the order (, names, ), =, (, expressions, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLocalVariableSetParen CreateLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator equal, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2)
        {
            return new SparkLocalVariableSetParen(lpar, variablesNames, rpar, equal, lpar2, variablesExpre, rpar2);
        }
        /// <summary>
        /// Builds the Spark keyword MASK, a name and an optional USING COLUMNS part. A null
        /// sparkUsingColumns becomes an empty option, so MaskClause(n) gives MASK n.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkMaskClause MaskClause(SqlName literal, SparkUsingColumns sparkUsingColumns = null, Comments comments = default(Comments))
        {
            var mask = Instance.Keyword(SparkKeywordKind.Mask, comments);
            var literalCreated = literal;
            var sparkUsingColumnsEmptyIfNull = sparkUsingColumns ?? Option<SparkUsingColumns>.Empty;
            return CreateMaskClause(mask, literalCreated, sparkUsingColumnsEmptyIfNull);
        }
        /// <summary>
        /// Forwards MASK, the name and the resolved option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkMaskClause CreateMaskClause(SparkKeyword mask, SqlName literal, Option<SparkUsingColumns> sparkUsingColumns)
        {
            return new SparkMaskClause(mask, literal, sparkUsingColumns);
        }
        /// <summary>
        /// Wraps a Spark identifier as a name node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkName Name(SparkIdent ident)
            => CreateName(ident);
        [ExcludeFromCodeCoverage]
        internal SparkName CreateName(SparkIdent ident)
            => new SparkName(ident);
        /// <summary>
        /// Builds the Spark keyword OPTIMIZE, the table name, an optional WHERE clause and an
        /// optional ZORDER clause. Optimize(t) gives OPTIMIZE t with both optional parts empty.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkOptimize Optimize(SqlName tableName, SqlWhereClause whereClause = null, SparkZOrderClause zOrder = null, Comments comments = default(Comments))
        {
            var optimize = Instance.Keyword(SparkKeywordKind.Optimize, comments);
            var tableNameCreated = tableName;
            // The WHERE clause is wrapped by implicit conversion, and null is then set to
            // Option.Empty explicitly below.
            Option<SqlWhereClause> whereCreated = whereClause;
            if (whereClause == null)
            {
                whereCreated = Option<SqlWhereClause>.Empty;
            }
            var zOrderEmptyIfNull = zOrder ?? Option<SparkZOrderClause>.Empty;
            return CreateOptimize(optimize, tableNameCreated, whereCreated, zOrderEmptyIfNull);
        }
        /// <summary>
        /// Keeps the order OPTIMIZE, table, WHERE, ZORDER.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkOptimize CreateOptimize(SparkKeyword optimize, SqlName tableName, Option<SqlWhereClause> whereClause, Option<SparkZOrderClause> zOrder)
        {
            return new SparkOptimize(optimize, tableName, whereClause, zOrder);
        }
        /// <summary>
        /// Builds the Spark keyword OPTIONS followed by an argument list. A null list is replaced
        /// by an empty one, which is the default DataSourceOptions relies on.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkOptions Options(SqlArgumentList args = null, Comments comments = default(Comments))
        {
            var options = Instance.Keyword(SparkKeywordKind.Options, comments);
            var argsCreated = args;
            if (args == null)
            {
                argsCreated = SqlEmit.Instance.ArgumentList();
            }
            return CreateOptions(options, argsCreated);
        }
        /// <summary>
        /// Forwards OPTIONS and the resolved list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkOptions CreateOptions(SparkKeyword options, SqlArgumentList args)
        {
            return new SparkOptions(options, args);
        }
        /// <summary>
        /// Builds an optional parameter mode, an optional name, the required column type and an
        /// optional default clause. There is no comments parameter and no tokens are created. Note
        /// that the type is the first parameter but comes third in the node.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkParameterDeclarationValue ParameterDeclarationValue(SqlDataType columnType, SqlBaseParameterMode parameterMode = null, SqlName name = null, SqlDefaultClause defaultClause = null)
        {
            var parameterModeEmptyIfNull = parameterMode ?? Option<SqlBaseParameterMode>.Empty;
            var nameEmptyIfNull = name ?? Option<SqlName>.Empty;
            var columnTypeCreated = columnType;
            var defaultClauseEmptyIfNull = defaultClause ?? Option<SqlDefaultClause>.Empty;
            return CreateParameterDeclarationValue(parameterModeEmptyIfNull, nameEmptyIfNull, columnTypeCreated, defaultClauseEmptyIfNull);
        }
        /// <summary>
        /// Keeps the order mode, name, type, default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkParameterDeclarationValue CreateParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause)
        {
            return new SparkParameterDeclarationValue(parameterMode, name, columnType, defaultClause);
        }
        /// <summary>
        /// Combines a partition clause with an optional location. A null partition clause is
        /// replaced by an empty PARTITION ( ) clause, while a null location becomes an empty
        /// option.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPartitionLocation PartitionLocation(SparkPartitionClause partitionClause = null, SparkLocation location = null)
        {
            var partitionClauseCreated = partitionClause;
            if (partitionClause == null)
            {
                partitionClauseCreated = Instance.PartitionClause();
            }
            var locationEmptyIfNull = location ?? Option<SparkLocation>.Empty;
            return CreatePartitionLocation(partitionClauseCreated, locationEmptyIfNull);
        }
        /// <summary>
        /// Forwards the clause and the resolved location option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPartitionLocation CreatePartitionLocation(SparkPartitionClause partitionClause, Option<SparkLocation> location)
        {
            return new SparkPartitionLocation(partitionClause, location);
        }
        /// <summary>
        /// Builds AFTER followed by an optional identifier. PositionIdentifierAfter() yields AFTER
        /// with an empty identifier option.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPositionIdentifierAfter PositionIdentifierAfter(SqlName identifier = null, Comments comments = default(Comments))
        {
            var after = SqlEmit.Instance.Keyword(AnsiKeyword.After, comments);
            var identifierEmptyIfNull = identifier ?? Option<SqlName>.Empty;
            return CreatePositionIdentifierAfter(after, identifierEmptyIfNull);
        }
        /// <summary>
        /// Forwards AFTER and the identifier option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPositionIdentifierAfter CreatePositionIdentifierAfter(SqlKeyword after, Option<SqlName> identifier)
        {
            return new SparkPositionIdentifierAfter(after, identifier);
        }
        /// <summary>
        /// Builds a single ANSI FIRST keyword with the given comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPositionIdentifierFirst PositionIdentifierFirst(Comments comments = default(Comments))
            => CreatePositionIdentifierFirst(SqlEmit.Instance.Keyword(AnsiKeyword.First, comments));
        /// <summary>
        /// Wraps the FIRST token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPositionIdentifierFirst CreatePositionIdentifierFirst(SqlKeyword first)
            => new SparkPositionIdentifierFirst(first);
        /// <summary>
        /// Wraps a literal between the Spark DoubleLBraces and DoubleRBraces punctuators, both
        /// created with the same comments.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkQueryParameter QueryParameter(SqlLiteral literal, Comments comments = default(Comments))
            => CreateQueryParameter(Instance.Punctuator(SparkPunctuatorKind.DoubleLBraces, comments), literal, Instance.Punctuator(SparkPunctuatorKind.DoubleRBraces, comments));
        /// <summary>
        /// Keeps the order opening braces, literal, closing braces.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkQueryParameter CreateQueryParameter(SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces)
            => new SparkQueryParameter(doubleLBraces, literal, doubleRBraces);
        /// <summary>
        /// Builds REFRESH, an optional TABLE and the name. Refresh(n, table: true) gives REFRESH
        /// TABLE n; with the flag null, it gives REFRESH n.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkRefresh Refresh(SqlName name, bool? table = null, Comments comments = default(Comments))
        {
            var refresh = SqlEmit.Instance.Keyword(AnsiKeyword.Refresh, comments);
            var createdTable = (table ?? refreshTableDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments) : Option<SqlKeyword>.Empty;
            var nameCreated = name;
            return CreateRefresh(refresh, createdTable, nameCreated);
        }
        /// <summary>
        /// Forwards REFRESH, the TABLE option and the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRefresh CreateRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name)
        {
            return new SparkRefresh(refresh, table, name);
        }
        /// <summary>
        /// Builds the ANSI keywords ROW and FILTER with the same comments. Called with no
        /// arguments, it supplies the default row filter for DropRowFilter and RowFilterStatement.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkRowFilter RowFilter(Comments comments = default(Comments))
            => CreateRowFilter(SqlEmit.Instance.Keyword(AnsiKeyword.Row, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Filter, comments));
        /// <summary>
        /// Wraps the ROW and FILTER tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRowFilter CreateRowFilter(SqlKeyword row, SqlKeyword filter)
            => new SparkRowFilter(row, filter);
        /// <summary>
        /// Builds a row-filter node, the function name, ON, (, the comma-separated column names and
        /// ). A null rowFilter becomes a default ROW FILTER node without comments, and a null
        /// column list leaves the parentheses empty.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkRowFilterStatement RowFilterStatement(SqlName functionName, SparkRowFilter rowFilter = null, Sequence<SqlName, SqlComma> columnName = null, Comments comments = default(Comments))
        {
            var rowFilterCreated = rowFilter ?? Instance.RowFilter();
            var functionNameCreated = functionName;
            var on = SqlEmit.Instance.Keyword(AnsiKeyword.On, comments);
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            var columnNameCreated = columnName != null ? columnName : Sequence<SqlName, SqlComma>.Empty;
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateRowFilterStatement(rowFilterCreated, functionNameCreated, on, lpar, columnNameCreated, rpar);
        }
        /// <summary>
        /// Keeps the order row filter, function, ON, (, columns, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRowFilterStatement CreateRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
        {
            return new SparkRowFilterStatement(rowFilter, functionName, on, lpar, columnName, rpar);
        }
        /// <summary>
        /// Builds SET followed by a comma-separated list of set items. A null list becomes empty,
        /// so SetStatement() gives SET alone.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetStatement SetStatement(Sequence<SparkSetItem, SqlComma> value = null, Comments comments = default(Comments))
        {
            var set = SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments);
            var valueCreated = value != null ? value : Sequence<SparkSetItem, SqlComma>.Empty;
            return CreateSetStatement(set, valueCreated);
        }
        /// <summary>
        /// Forwards SET and the item sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkSetStatement CreateSetStatement(SqlKeyword set, Sequence<SparkSetItem, SqlComma> value)
        {
            return new SparkSetStatement(set, value);
        }
        /// <summary>
        /// Wraps any statement with an optional trailing semicolon. Statement(s, semicolon: true)
        /// appends the ANSI Semicolon punctuator; with the flag null or false, no semicolon is
        /// added.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkStatement Statement(ISqlStatement stat, bool? semicolon = null, Comments comments = default(Comments))
        {
            var createdSemicolon = Option<SqlPunctuator>.Empty;
            var semicolonOrDefault = semicolon ?? statementSemicolonDefaultValue;
            if (semicolonOrDefault != false)
            {
                // The comments go on the semicolon token only; the wrapped statement keeps its
                // own.
                createdSemicolon = (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiPunctuator.Semicolon, comments);
            }
            return CreateStatement(stat, createdSemicolon);
        }
        /// <summary>
        /// Forwards the statement and the semicolon option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkStatement CreateStatement(ISqlStatement stat, Option<SqlPunctuator> semicolon)
        {
            return new SparkStatement(stat, semicolon);
        }
        /// <summary>
        /// Builds an ANSI USING keyword followed by the data source name.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkUsing Using(SqlName dataSource, Comments comments = default(Comments))
            => CreateUsing(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), dataSource);
        /// <summary>
        /// Wraps USING and the data source name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkUsing CreateUsing(SqlKeyword using_, SqlName dataSource)
            => new SparkUsing(using_, dataSource);
        /// <summary>
        /// Builds USING, COLUMNS, (, the comma-separated column names and ). The parentheses are
        /// always present, so UsingColumns() gives USING COLUMNS ( ).
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkUsingColumns UsingColumns(Sequence<SqlName, SqlComma> columnNames = null, Comments comments = default(Comments))
        {
            var using_ = SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments);
            var columns = SqlEmit.Instance.Keyword(AnsiKeyword.Columns, comments);
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            var columnNamesCreated = columnNames != null ? columnNames : Sequence<SqlName, SqlComma>.Empty;
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateUsingColumns(using_, columns, lpar, columnNamesCreated, rpar);
        }
        /// <summary>
        /// Keeps the order USING, COLUMNS, (, names, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkUsingColumns CreateUsingColumns(SqlKeyword using_, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
        {
            return new SparkUsingColumns(using_, columns, lpar, columnNames, rpar);
        }
        /// <summary>
        /// Builds the Spark keyword ZORDER, the ANSI keyword BY, (, the comma-separated columns and
        /// ). A null column list leaves the parentheses empty.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkZOrderClause ZOrderClause(Sequence<SqlName, SqlComma> columns = null, Comments comments = default(Comments))
        {
            var zOrder = Instance.Keyword(SparkKeywordKind.ZOrder, comments);
            var by = SqlEmit.Instance.Keyword(AnsiKeyword.By, comments);
            var lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            var columnsCreated = columns != null ? columns : Sequence<SqlName, SqlComma>.Empty;
            var rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateZOrderClause(zOrder, by, lpar, columnsCreated, rpar);
        }
        /// <summary>
        /// Keeps the order ZORDER, BY, (, columns, ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkZOrderClause CreateZOrderClause(SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
        {
            return new SparkZOrderClause(zOrder, by, lpar, columns, rpar);
        }
        /// <summary>
        /// Builds CREATE (ANSI), WIDGET (Spark), TEXT (ANSI), the widget name and a default clause.
        /// A null defaultClause is replaced by SqlEmit.Instance.DefaultClause(), so the node always
        /// carries a clause.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkCreateWidget CreateWidget(SqlName name, SqlDefaultClause defaultClause = null, Comments comments = default(Comments))
        {
            var create = SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments);
            var widget = Instance.Keyword(SparkKeywordKind.Widget, comments);
            var text = SqlEmit.Instance.Keyword(AnsiKeyword.Text, comments);
            var nameCreated = name;
            var defaultClauseCreated = defaultClause;
            if (defaultClause == null)
            {
                // Default clause built without the caller's comments.
                defaultClauseCreated = SqlEmit.Instance.DefaultClause();
            }
            return CreateCreateWidget(create, widget, text, nameCreated, defaultClauseCreated);
        }
        /// <summary>
        /// Keeps the order CREATE, WIDGET, TEXT, name, default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkCreateWidget CreateCreateWidget(SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause)
        {
            return new SparkCreateWidget(create, widget, text, name, defaultClause);
        }
        /// <summary>
        /// Builds the Spark keywords REMOVE and WIDGET, with the same comments, followed by the
        /// widget name.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkRemoveWidget RemoveWidget(SqlName name, Comments comments = default(Comments))
            => CreateRemoveWidget(Instance.Keyword(SparkKeywordKind.Remove, comments), Instance.Keyword(SparkKeywordKind.Widget, comments), name);
        /// <summary>
        /// Forwards both keywords and the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkRemoveWidget CreateRemoveWidget(SparkKeyword remove, SparkKeyword widget, SqlName name)
            => new SparkRemoveWidget(remove, widget, name);
        /// <summary>
        /// Creates a new Comments value and adds the four position sequences to it; any of them may
        /// be left null. The result is what the other methods take as their comments argument.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
            => new Comments().Add(above, left, right, below);
        /// <summary>
        /// Same as the overload above, but also passes atomText to Add.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
            => new Comments().Add(atomText, above, left, right, below);
        /// <summary>
        /// The kind-to-token factories from here on share one shape. Each builds emit metadata
        /// through Emit.CreateEmitMetadata from SparkLanguageServices.Instance and the given
        /// comments, and passes it by reference with the kind to the node constructor. The metadata
        /// is created fresh on every call. This one produces the ALTER or CHANGE node that
        /// AlterColumnDefinition takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkAlterChangeKeyword AlterChangeKeyword(SparkAlterChangeKeywords kind, Comments comments = default(Comments))
            => new SparkAlterChangeKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Used by BinaryExpr to turn its operator enum value into a token.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkBinaryOperator BinaryOperator(BinaryOperator kind, Comments comments = default(Comments))
            => new SparkBinaryOperator(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the DATABASE or SCHEMA keyword node that CreateDatabaseSchema takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDatabaseSchemaKeyword DatabaseSchemaKeyword(SparkDatabaseSchemaKeywords kind, Comments comments = default(Comments))
            => new SparkDatabaseSchemaKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the DESC or DESCRIBE keyword node that DescribeTable takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkDescOrDescribeKeyword DescOrDescribeKeyword(SparkDescribeKeywords kind, Comments comments = default(Comments))
            => new SparkDescOrDescribeKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the optional function-kind node that ShowFunctions takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkFunctionKindKeyword FunctionKindKeyword(SparkFunctionKindKeywords kind, Comments comments = default(Comments))
            => new SparkFunctionKindKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// The general Spark keyword factory. The Spark-specific keywords above, such as MASK,
        /// TAGS, OPTIMIZE and ZORDER, are made here through calls that pass SparkKeywordKind
        /// values.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkKeyword Keyword(Keyword kind, Comments comments = default(Comments))
            => new SparkKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// General Spark operator factory; IntegerDivision uses it for its operator token.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkOperator Operator(Operator kind, Comments comments = default(Comments))
            => new SparkOperator(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the OVERWRITE or INTO keyword node that InsertIntoBody takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkOverwriteIntoKeyword OverwriteIntoKeyword(SparkOverwriteIntoKeywords kind, Comments comments = default(Comments))
            => new SparkOverwriteIntoKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// General Spark punctuator factory; QueryParameter uses it for the double-brace tokens.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkPunctuator Punctuator(Punctuator kind, Comments comments = default(Comments))
            => new SparkPunctuator(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the SET or DROP keyword node that SetDropNotNull takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkSetDropKeyword SetDropKeyword(SparkSetDropKeywords kind, Comments comments = default(Comments))
            => new SparkSetDropKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the SHALLOW or DEEP node that TableCloneClause takes as its optional clone
        /// type.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkShallowDeepKeyword ShallowDeepKeyword(SparkShallowDeepKeywords kind, Comments comments = default(Comments))
            => new SparkShallowDeepKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the TABLES or VIEWS keyword node that ShowTablesViews takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkTablesViewsKeyword TablesViewsKeyword(SparkTablesViewsKeywords kind, Comments comments = default(Comments))
            => new SparkTablesViewsKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces a type-alias keyword node from its kind value.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkTypeAliasKeyword TypeAliasKeyword(SparkTypeAlias kind, Comments comments = default(Comments))
            => new SparkTypeAliasKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Produces the FROM or IN keyword node that FromInSchema takes.
        /// </summary>
        [SuppressMessage("Code Analysis", "CA1822:Mark members as static", Justification = "Default EmitMethods are static, but overrides can be not static.")]
        [ExcludeFromCodeCoverage]
        public SparkFromOrInKeyword FromOrInKeyword(FromOrInKeyword kind, Comments comments = default(Comments))
            => new SparkFromOrInKeyword(kind, ref Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, out var error));
        /// <summary>
        /// Initializes a new instance of the <see cref="SparkEmit"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private SparkEmit ()
        {
            // Sets the shared separator factory for comma sequences so that each new separator is
            // a comma from SqlEmit.Instance. This happens when the static Instance field is
            // initialized. The setting is static on SeparatorFactory<SqlComma>, so it affects
            // every comma-separated sequence, not just those built here.
            SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
        }
        /// <summary>
        /// The instance.
        /// </summary>
        public static readonly SparkEmit Instance = new SparkEmit();
    }
}
