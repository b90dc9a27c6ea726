/*
 * Builds Spark SQL syntax-tree nodes from plain arguments through one shared object, the static
 * Instance field. Each public builder first converts its inputs into parts. A bool? flag becomes a
 * keyword or punctuator token, or an empty Option. A nullable node is wrapped with Option.New. A
 * missing list becomes the matching empty Sequence, and a missing required sub-node is built by
 * another builder here or in the ANSI or Hv emitters. The builder then passes these parts to an
 * internal Create method, which calls the node constructor. ANSI tokens come from
 * SqlEmit.Instance, while Spark-only tokens come from the factories at the end of this class,
 * which attach EmitMetadata made from SparkLanguageServices.Instance and the caller's Comments.
 * Creating Instance runs the private constructor, which installs a static comma factory, so that
 * step always precedes any builder call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
    /// <summary>
    /// Only one instance can exist because the constructor is private, so callers reach every
    /// builder through Instance. Several builders also call Instance themselves to make nested
    /// parts, such as RowFilter, ComputeStatistics, Options and DatabaseProperties. Spark enum
    /// members are written with full namespaces because both the ANSI and the Spark namespaces
    /// define a Keyword type, and this class also has a method named Keyword.
    /// </summary>
    public class SparkEmit : Emit
    {
    /// <summary>
    /// Each flag below is the fallback for one bool? parameter of a builder, read through ?? when
    /// the caller passes null. None has an initializer and none is assigned anywhere in this class,
    /// so each holds false. A null argument therefore leaves out the matching optional keyword or
    /// punctuator.
    /// </summary>
    private bool initiallyDeferrableInitiallyDefaultValue;
    /// <summary>
    /// Fallback for the timeseries flag of TimeSeriesColumnItem; while false, a null flag produces
    /// an empty Option&lt;SparkKeyword&gt; instead of a TIMESERIES token.
    /// </summary>
    private bool timeSeriesColumnItemTimeseriesDefaultValue;
    private bool alterColumnDefinitionColumnDefaultValue;
    private bool dropPartitionPurgeDefaultValue;
    private bool dropColumnDefinitionColumnDefaultValue;
    /// <summary>
    /// Fallback for ForClause. FOR and COLUMNS are emitted regardless; only ALL between them
    /// depends on this value or on the caller's flag.
    /// </summary>
    private bool forClauseAllDefaultValue;
    /// <summary>
    /// DescribeTable reads this field and the next one separately, so TABLE and EXTENDED are
    /// included or left out independently of each other.
    /// </summary>
    private bool describeTableTableDefaultValue;
    private bool describeTableExtendedDefaultValue;
    /// <summary>
    /// InsertIntoBody reads this field and the next one separately, so TABLE and INTO are included
    /// or left out independently of each other.
    /// </summary>
    private bool insertIntoBodyTableDefaultValue;
    private bool insertIntoBodyIntoDefaultValue;
    /// <summary>
    /// Fallback for MergeUpdateSpecification. When false, no Pointer punctuator is placed between
    /// SET and the set-clause list unless the caller passes pointer: true.
    /// </summary>
    private bool mergeUpdateSpecificationPointerDefaultValue;
    private bool likeSqlNameOrRegexLikeDefaultValue;
    /// <summary>
    /// The four LocalVariableSetParen fallbacks are read independently. Nothing pairs an opening
    /// flag with its closing one, so a caller who wants balanced parentheses sets both flags of a
    /// pair.
    /// </summary>
    private bool localVariableSetParenLparDefaultValue;
    private bool localVariableSetParenRparDefaultValue;
    private bool localVariableSetParenLpar2DefaultValue;
    private bool localVariableSetParenRpar2DefaultValue;
    private bool refreshTableDefaultValue;
    /// <summary>
    /// Fallback for Stat. While false, a statement wrapped without an explicit semicolon argument
    /// carries no trailing semicolon token.
    /// </summary>
    private bool statSemicolonDefaultValue;
    /// <summary>
    /// Builds the deferrable constraint clause. INITIALLY is added only when the initially flag
    /// resolves to true, the NOT node is wrapped with Option.New, and DEFERRABLE is always present.
    /// Example: InitiallyDeferrable(initially: true) yields the INITIALLY keyword, an Option made
    /// from a null NOT node, and the DEFERRABLE keyword, and both keywords get the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkInitiallyDeferrable InitiallyDeferrable(bool? initially = null, SqlNotKeywordBase not = null, Comments comments = default)
    {
            // The explicit cast gives both branches of the conditional the Option<SqlKeyword>
            // type. Both keywords are ANSI keywords, so SqlEmit creates them instead of this
            // class's Spark Keyword factory.
            return CreateInitiallyDeferrable(
                (initially ?? initiallyDeferrableInitiallyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Initially, comments) : Option<SqlKeyword>.Empty, 
                Option.New(not), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Deferrable, comments));
    }
    
    /// <summary>
    /// Like every internal Create method below, this one receives parts its public builder has
    /// already resolved and only forwards them to the node constructor. Default filling and flag
    /// handling therefore live in the public method, and code that calls Create directly must
    /// supply finished Options and sequences itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkInitiallyDeferrable CreateInitiallyDeferrable(Option<SqlKeyword> initially, Option<SqlNotKeywordBase> not, SqlKeyword deferrable)
    {
        return new SparkInitiallyDeferrable(initially, not, deferrable);
    }
    /// <summary>
    /// Turns the RelyNorelyKeyword enum value into its token through SqlEmit and attaches the
    /// comments to that token. The node has no optional parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkNoRelyConstraint NoRelyConstraint(RelyNorelyKeyword relyNorely, Comments comments = default)
    {
            return CreateNoRelyConstraint(
                SqlEmit.Instance.RelyNorelyKeyword(relyNorely, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkNoRelyConstraint CreateNoRelyConstraint(SqlRelyNorelyKeyword relyNorely)
    {
        return new SparkNoRelyConstraint(relyNorely);
    }
    /// <summary>
    /// The column name is stored as given. TIMESERIES is a Spark keyword, so it is made by this
    /// class's Keyword factory and gets Spark metadata. It is made only when timeseries, or its
    /// false fallback, resolves to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkTimeSeriesColumnItem TimeSeriesColumnItem(SqlName columnName, bool? timeseries = null, Comments comments = default)
    {
            return CreateTimeSeriesColumnItem(
                columnName, 
                (timeseries ?? timeSeriesColumnItemTimeseriesDefaultValue) ? (Option<SparkKeyword>)Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Timeseries, comments) : Option<SparkKeyword>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkTimeSeriesColumnItem CreateTimeSeriesColumnItem(SqlName columnName, Option<SparkKeyword> timeseries)
    {
        return new SparkTimeSeriesColumnItem(columnName, timeseries);
    }
    /// <summary>
    /// Wraps an existing comment clause as a Spark alter-column action without adding any tokens,
    /// so any comments must already be attached to the clause passed in.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAlterColumnComment AlterColumnComment(SqlCommentClause comment)
    {
            return CreateAlterColumnComment(
                comment);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkAlterColumnComment CreateAlterColumnComment(SqlCommentClause comment)
    {
        return new SparkAlterColumnComment(comment);
    }
    /// <summary>
    /// The optional COLUMN keyword is passed second to Create, between the alter keyword and the
    /// column identifier, although it is the fourth public parameter. The alter keyword, identifier
    /// and action pass through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAlterColumnDefinition AlterColumnDefinition(SparkAlterChangeKeyword alter, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction, bool? column = null, Comments comments = default)
    {
            return CreateAlterColumnDefinition(
                alter, 
                (column ?? alterColumnDefinitionColumnDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty, 
                columnIdentifier, 
                alterColumnAction);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkAlterColumnDefinition CreateAlterColumnDefinition(SparkAlterChangeKeyword alter, Option<SqlKeyword> column, SqlName columnIdentifier, SqlAlterColumnAction alterColumnAction)
    {
        return new SparkAlterColumnDefinition(alter, column, columnIdentifier, alterColumnAction);
    }
    /// <summary>
    /// Both tokens are fixed: DROP comes from SqlEmit and MASK from this class's Spark Keyword
    /// factory, and both carry the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMaskDrop MaskDrop(Comments comments = default)
    {
            return CreateMaskDrop(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Mask, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkMaskDrop CreateMaskDrop(SqlKeyword drop, SparkKeyword mask)
    {
        return new SparkMaskDrop(drop, mask);
    }
    /// <summary>
    /// SET is an ANSI keyword from SqlEmit. The mask clause is passed on as given, with no null
    /// check or default here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMaskSet MaskSet(SparkMaskClause mask, Comments comments = default)
    {
            return CreateMaskSet(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                mask);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkMaskSet CreateMaskSet(SqlKeyword @set, SparkMaskClause mask)
    {
        return new SparkMaskSet(@set, mask);
    }
    /// <summary>
    /// When notNullClause is null, a new clause is built by SqlEmit.NotNullClause() with its own
    /// defaults, so the node always receives a clause object. The set-or-drop keyword node is
    /// passed through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetDropNotNull SetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause = null)
    {
            return CreateSetDropNotNull(
                setDrop, 
                notNullClause ?? Miberia.AnsiSql.AST.SqlEmit.Instance.NotNullClause());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetDropNotNull CreateSetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause)
    {
        return new SparkSetDropNotNull(setDrop, notNullClause);
    }
    /// <summary>
    /// Both SYNC and IDENTITY are Spark keywords made by this class, each carrying the same
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSyncIdentity SyncIdentity(Comments comments = default)
    {
            return CreateSyncIdentity(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Sync, comments), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Identity, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSyncIdentity CreateSyncIdentity(SparkKeyword sync, SparkKeyword identity)
    {
        return new SparkSyncIdentity(sync, identity);
    }
    /// <summary>
    /// A null dropActions becomes Sequence&lt;SparkDropAction&gt;.Empty, so the node always holds a
    /// sequence object after the DROP keyword, possibly with no actions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropAlterTableAction DropAlterTableAction(Sequence<SparkDropAction> dropActions = null, Comments comments = default)
    {
            return CreateDropAlterTableAction(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), 
                dropActions ?? Sequence<SparkDropAction>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDropAlterTableAction CreateDropAlterTableAction(SqlKeyword drop, Sequence<SparkDropAction> dropActions)
    {
        return new SparkDropAlterTableAction(drop, dropActions);
    }
    /// <summary>
    /// cascadeOrRestrict is a nullable enum, so HasValue decides whether a cascade-or-restrict
    /// token is made from its Value; otherwise an empty Option is passed. Create receives
    /// CONSTRAINT first, then the if-exists part, then the name, which differs from the public
    /// order where the name comes first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropConstraint DropConstraint(SqlName name, SqlIfNotExists ifExist = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default)
    {
            return CreateDropConstraint(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments), 
                Option.New(ifExist), 
                name, 
                cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments) : Option<SqlCascadeRestrictKeyword>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDropConstraint CreateDropConstraint(SqlKeyword constraint, Option<SqlIfNotExists> ifExist, SqlName name, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
    {
        return new SparkDropConstraint(constraint, ifExist, name, cascadeOrRestrict);
    }
    /// <summary>
    /// FOREIGN and KEY are two separate ANSI tokens with identical comments. A null column list is
    /// replaced by a ParenthesizedNameList that SqlEmit builds with no arguments, so the columns
    /// part is always an object and never an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropForeignKey DropForeignKey(SqlIfNotExists ifExist = null, SqlParenthesizedNameList columns = null, Comments comments = default)
    {
            return CreateDropForeignKey(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments), 
                Option.New(ifExist), 
                columns ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ParenthesizedNameList());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDropForeignKey CreateDropForeignKey(SqlKeyword foreign, SqlKeyword key, Option<SqlIfNotExists> ifExist, SqlParenthesizedNameList columns)
    {
        return new SparkDropForeignKey(foreign, key, ifExist, columns);
    }
    /// <summary>
    /// Resolves purge through its fallback into an optional PURGE keyword and replaces a null
    /// partition list with the empty comma-separated sequence. CreateDropPartition then chooses
    /// which constructor to call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropPartition DropPartition(SqlIfNotExists ifExist = null, Sequence<Miberia.Hv.Sql.Ast.HvPartitionClause, SqlComma> partitionClauses = null, bool? purge = null, Comments comments = default)
    {
            return CreateDropPartition(
                Option.New(ifExist), 
                partitionClauses ?? Sequence<Miberia.Hv.Sql.Ast.HvPartitionClause, SqlComma>.Empty, 
                (purge ?? dropPartitionPurgeDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Purge, comments) : Option<SqlKeyword>.Empty);
    }
    
    /// <summary>
    /// Chooses between two constructors. When the if-exists option has no value, the partition list
    /// is empty and purge has no value, it uses the overload that takes a LocationInfo by
    /// reference. In every other case it uses the overload without a location. Example:
    /// DropPartition(purge: true) puts a PURGE keyword in purge, so the second constructor is used
    /// even with no partition clauses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkDropPartition CreateDropPartition(Option<SqlIfNotExists> ifExist, Sequence<Miberia.Hv.Sql.Ast.HvPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge)
    {
            if(!ifExist.HasValue && 
                partitionClauses.IsEmpty && 
                partitionClauses.IsEmpty && 
                !purge.HasValue)
            {
                // This branch is reached only when every optional part is absent, and the location
                // handed to the constructor here is a default LocationInfo.
                LocationInfo location = default;
                return new SparkDropPartition(ifExist, partitionClauses, purge, ref location);
            }
            return new SparkDropPartition(ifExist, partitionClauses, purge);
    }
    /// <summary>
    /// Mirrors DropConstraint, but with a fixed PRIMARY KEY token pair and no name. The
    /// cascade-or-restrict token is made only when the nullable enum has a value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropPrimaryKey DropPrimaryKey(SqlIfNotExists ifExist = null, CascadeRestrictKeyword? cascadeOrRestrict = null, Comments comments = default)
    {
            return CreateDropPrimaryKey(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments), 
                Option.New(ifExist), 
                cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments) : Option<SqlCascadeRestrictKeyword>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDropPrimaryKey CreateDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
    {
        return new SparkDropPrimaryKey(primary, key, ifExist, cascadeOrRestrict);
    }
    /// <summary>
    /// A null rowFilter is replaced by Instance.RowFilter(), which builds ROW and FILTER with
    /// default comments because this method has no comments parameter. The if-exists node is
    /// wrapped with Option.New and placed after the filter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropRowFilter DropRowFilter(SparkRowFilter rowFilter = null, SqlIfNotExists ifExist = null)
    {
            return CreateDropRowFilter(
                rowFilter ?? Instance.RowFilter(), 
                Option.New(ifExist));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDropRowFilter CreateDropRowFilter(SparkRowFilter rowFilter, Option<SqlIfNotExists> ifExist)
    {
        return new SparkDropRowFilter(rowFilter, ifExist);
    }
    /// <summary>
    /// ADD is always emitted. The if-exists node is wrapped with Option.New, and a null list of
    /// partition locations becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAddPartition AddPartition(SqlIfNotExists ifExists = null, Sequence<SparkPartitionLocation> partitionLocations = null, Comments comments = default)
    {
            return CreateAddPartition(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), 
                Option.New(ifExists), 
                partitionLocations ?? Sequence<SparkPartitionLocation>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkAddPartition CreateAddPartition(SqlKeyword @add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations)
    {
        return new SparkAddPartition(@add, ifExists, partitionLocations);
    }
    /// <summary>
    /// Every part is optional here. COLUMN depends on the flag and its false fallback, the
    /// if-exists node and drop behavior are wrapped with Option.New, and a null name list becomes
    /// the empty comma-separated sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDropColumnDefinition DropColumnDefinition(bool? column = null, SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> columnName = null, SqlDropBehavior dropBehavior = null, Comments comments = default)
    {
            return CreateDropColumnDefinition(
                (column ?? dropColumnDefinitionColumnDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments) : Option<SqlKeyword>.Empty, 
                Option.New(ifExists), 
                columnName ?? Sequence<SqlName, SqlComma>.Empty, 
                Option.New(dropBehavior));
    }
    
    /// <summary>
    /// Uses the same two-constructor choice as CreateDropPartition. With no COLUMN keyword, no
    /// if-exists part, no names and no drop behavior, it calls the overload taking a default
    /// LocationInfo by reference. Example: DropColumnDefinition(column: true) has a COLUMN keyword,
    /// so it takes the second constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkDropColumnDefinition CreateDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior)
    {
            if(!column.HasValue && 
                !ifExists.HasValue && 
                columnName.IsEmpty && 
                columnName.IsEmpty && 
                !dropBehavior.HasValue)
            {
                // Reached only when all four parts are absent, and the location handed to the
                // constructor is a default LocationInfo.
                LocationInfo location = default;
                return new SparkDropColumnDefinition(column, ifExists, columnName, dropBehavior, ref location);
            }
            return new SparkDropColumnDefinition(column, ifExists, columnName, dropBehavior);
    }
    /// <summary>
    /// Create receives the partition first, then SET, then the location, while the public method
    /// takes the location first because it is required. A null partition becomes a new Hv partition
    /// clause from HvEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPartitionSetLocation PartitionSetLocation(Miberia.Hv.Sql.Ast.HvLocation location, Miberia.Hv.Sql.Ast.HvPartitionClause partition = null, Comments comments = default)
    {
            return CreatePartitionSetLocation(
                partition ?? Miberia.Hv.Sql.Ast.HvEmit.Instance.PartitionClause(), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                location);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkPartitionSetLocation CreatePartitionSetLocation(Miberia.Hv.Sql.Ast.HvPartitionClause partition, SqlKeyword set, Miberia.Hv.Sql.Ast.HvLocation location)
    {
        return new SparkPartitionSetLocation(partition, set, location);
    }
    /// <summary>
    /// Mixes sources: RECOVER is a Spark keyword made by this class, and PARTITIONS is an ANSI
    /// keyword made by SqlEmit. Both get the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkRecoverPartitions RecoverPartitions(Comments comments = default)
    {
            return CreateRecoverPartitions(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Recover, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partitions, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkRecoverPartitions CreateRecoverPartitions(SparkKeyword recover, SqlKeyword partitions)
    {
        return new SparkRecoverPartitions(recover, partitions);
    }
    /// <summary>
    /// Each partition clause defaults independently to a new Hv partition clause when null. Create
    /// takes the source partition, then RENAME, then TO, then the target partition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkRenamePartition RenamePartition(Miberia.Hv.Sql.Ast.HvPartitionClause fromPartition = null, Miberia.Hv.Sql.Ast.HvPartitionClause toPartition = null, Comments comments = default)
    {
            return CreateRenamePartition(
                fromPartition ?? Miberia.Hv.Sql.Ast.HvEmit.Instance.PartitionClause(), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), 
                toPartition ?? Miberia.Hv.Sql.Ast.HvEmit.Instance.PartitionClause());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkRenamePartition CreateRenamePartition(Miberia.Hv.Sql.Ast.HvPartitionClause fromPartition, SqlKeyword rename, SqlKeyword to, Miberia.Hv.Sql.Ast.HvPartitionClause toPartition)
    {
        return new SparkRenamePartition(fromPartition, rename, to, toPartition);
    }
    /// <summary>
    /// SET is the only token made here; the Hv location node is passed through as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetLocation SetLocation(Miberia.Hv.Sql.Ast.HvLocation location, Comments comments = default)
    {
            return CreateSetLocation(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                location);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetLocation CreateSetLocation(SqlKeyword set, Miberia.Hv.Sql.Ast.HvLocation location)
    {
        return new SparkSetLocation(set, location);
    }
    /// <summary>
    /// Three ANSI tokens, SET, OWNER and TO, share the comments value, and the new owner name
    /// follows them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetOwnerTo SetOwnerTo(SqlName newOwnerName, Comments comments = default)
    {
            return CreateSetOwnerTo(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Owner, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), 
                newOwnerName);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetOwnerTo CreateSetOwnerTo(SqlKeyword set, SqlKeyword owner, SqlKeyword to, SqlName newOwnerName)
    {
        return new SparkSetOwnerTo(set, owner, to, newOwnerName);
    }
    /// <summary>
    /// SET comes from SqlEmit; the row-filter statement is passed through with no default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetRowFilter SetRowFilter(SparkRowFilterStatement rowFilterStatement, Comments comments = default)
    {
            return CreateSetRowFilter(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                rowFilterStatement);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetRowFilter CreateSetRowFilter(SqlKeyword set, SparkRowFilterStatement rowFilterStatement)
    {
        return new SparkSetRowFilter(set, rowFilterStatement);
    }
    /// <summary>
    /// SET and SERDE come from different factories, SqlEmit and this class. The class-name literal
    /// is required, and the serde-properties clause is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetSerde SetSerde(SqlLiteralExpr serdeClassName, SparkWithSerdeProperties withSerdeProperties = null, Comments comments = default)
    {
            return CreateSetSerde(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Serde, comments), 
                serdeClassName, 
                Option.New(withSerdeProperties));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetSerde CreateSetSerde(SqlKeyword set, SparkKeyword serde, SqlLiteralExpr serdeClassName, Option<SparkWithSerdeProperties> withSerdeProperties)
    {
        return new SparkSetSerde(set, serde, serdeClassName, withSerdeProperties);
    }
    /// <summary>
    /// The set-or-unset keyword node is the caller's and TAGS comes from this class. A null
    /// argument list is replaced by SqlEmit.Instance.ArgumentList() called with no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetUnsetTags SetUnsetTags(Miberia.Hv.Sql.Ast.HvSetUnsetKeyword setUnset, SqlArgumentList argumentList = null, Comments comments = default)
    {
            return CreateSetUnsetTags(
                setUnset, 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Tags, comments), 
                argumentList ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetUnsetTags CreateSetUnsetTags(Miberia.Hv.Sql.Ast.HvSetUnsetKeyword setUnset, SparkKeyword tags, SqlArgumentList argumentList)
    {
        return new SparkSetUnsetTags(setUnset, tags, argumentList);
    }
    /// <summary>
    /// WITH and SERDEPROPERTIES are fixed tokens. A null properties node is replaced by
    /// SqlEmit.Instance.ParenthesizedExpr() called with no arguments, so the properties part is
    /// never an Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkWithSerdeProperties WithSerdeProperties(SqlParenthesizedExpr properties = null, Comments comments = default)
    {
            return CreateWithSerdeProperties(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Serdeproperties, comments), 
                properties ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ParenthesizedExpr());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkWithSerdeProperties CreateWithSerdeProperties(SqlKeyword with, SparkKeyword serdeproperties, SqlParenthesizedExpr properties)
    {
        return new SparkWithSerdeProperties(with, serdeproperties, properties);
    }
    /// <summary>
    /// Wraps an existing owner-to node as the Spark view action without adding tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAlterViewOwnerTo AlterViewOwnerTo(SqlOwnerTo ownerTo)
    {
            return CreateAlterViewOwnerTo(
                ownerTo);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkAlterViewOwnerTo CreateAlterViewOwnerTo(SqlOwnerTo ownerTo)
    {
        return new SparkAlterViewOwnerTo(ownerTo);
    }
    /// <summary>
    /// ANALYZE and TABLE are always emitted and the partition is optional. The compute-statistics
    /// clause is required, so a null one is built by Instance.ComputeStatistics(), which uses
    /// default comments rather than the comments passed here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAnalyzeTable AnalyzeTable(SqlName name, Miberia.Hv.Sql.Ast.HvPartitionClause partitionClause = null, SparkComputeStatistics computeStatistics = null, Comments comments = default)
    {
            return CreateAnalyzeTable(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Analyze, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), 
                name, 
                Option.New(partitionClause), 
                computeStatistics ?? Instance.ComputeStatistics());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkAnalyzeTable CreateAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<Miberia.Hv.Sql.Ast.HvPartitionClause> partitionClause, SparkComputeStatistics computeStatistics)
    {
        return new SparkAnalyzeTable(analyze, table, name, partitionClause, computeStatistics);
    }
    /// <summary>
    /// COMPUTE and STATISTICS are fixed ANSI tokens; the options node is wrapped with Option.New,
    /// so a call with no arguments yields just the two keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkComputeStatistics ComputeStatistics(SparkComputeStatisticsOptions computeStatisticsOption = null, Comments comments = default)
    {
            return CreateComputeStatistics(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Compute, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statistics, comments), 
                Option.New(computeStatisticsOption));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkComputeStatistics CreateComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<SparkComputeStatisticsOptions> computeStatisticsOption)
    {
        return new SparkComputeStatistics(compute, statistics, computeStatisticsOption);
    }
    /// <summary>
    /// The Choice holds either a SparkKeyword or a SparkForClause and is passed through unchanged;
    /// the caller decides which alternative it holds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkComputeStatisticsOptions ComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> noscanForClause)
    {
            return CreateComputeStatisticsOptions(
                noscanForClause);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkComputeStatisticsOptions CreateComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> noscanForClause)
    {
        return new SparkComputeStatisticsOptions(noscanForClause);
    }
    /// <summary>
    /// FOR and COLUMNS are always emitted, and ALL goes between them only when the all flag
    /// resolves to true. Example: ForClause(all: true) yields FOR, ALL, COLUMNS and an Option made
    /// from a null name list, with all three keywords carrying the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkForClause ForClause(bool? all = null, SqlNameList columnNames = null, Comments comments = default)
    {
            return CreateForClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), 
                (all ?? forClauseAllDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Option<SqlKeyword>.Empty, 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments), 
                Option.New(columnNames));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkForClause CreateForClause(SqlKeyword @for, Option<SqlKeyword> all, SqlKeyword columns, Option<SqlNameList> columnNames)
    {
        return new SparkForClause(@for, all, columns, columnNames);
    }
    /// <summary>
    /// Because the public builder is named CreateDbSchemaComment, its internal counterpart is
    /// CreateCreateDbSchemaComment. It only wraps the comment clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkCreateDbSchemaComment CreateDbSchemaComment(SqlCommentClause commentClause)
    {
            return CreateCreateDbSchemaComment(
                commentClause);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkCreateDbSchemaComment CreateCreateDbSchemaComment(SqlCommentClause commentClause)
    {
        return new SparkCreateDbSchemaComment(commentClause);
    }
    /// <summary>
    /// WITH comes from SqlEmit. A null properties node is replaced by
    /// Instance.DatabaseProperties(), which builds a DBPROPERTIES keyword and an argument list with
    /// default comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkWithDatabaseProperties WithDatabaseProperties(SparkDatabaseProperties dbProperties = null, Comments comments = default)
    {
            return CreateWithDatabaseProperties(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), 
                dbProperties ?? Instance.DatabaseProperties());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkWithDatabaseProperties CreateWithDatabaseProperties(SqlKeyword with, SparkDatabaseProperties dbProperties)
    {
        return new SparkWithDatabaseProperties(with, dbProperties);
    }
    /// <summary>
    /// The public builder is named CreateDatabaseSchema, so its internal counterpart is
    /// CreateCreateDatabaseSchema. CREATE comes from SqlEmit and the database-or-schema keyword
    /// node comes from the caller. Create receives the if-exists part before the name, and a null
    /// option list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkCreateDatabaseSchema CreateDatabaseSchema(SparkDatabaseSchemaKeyword databaseSchema, SqlName name, SqlIfNotExists ifNotExists = null, Sequence<ISparkCreateDbSchemaOption> options = null, Comments comments = default)
    {
            return CreateCreateDatabaseSchema(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), 
                databaseSchema, 
                Option.New(ifNotExists), 
                name, 
                options ?? Sequence<ISparkCreateDbSchemaOption>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkCreateDatabaseSchema CreateCreateDatabaseSchema(SqlKeyword create, SparkDatabaseSchemaKeyword databaseSchema, Option<SqlIfNotExists> ifNotExists, SqlName name, Sequence<ISparkCreateDbSchemaOption> options)
    {
        return new SparkCreateDatabaseSchema(create, databaseSchema, ifNotExists, name, options);
    }
    /// <summary>
    /// The shallow-or-deep keyword is optional and placed first in the Create call, before CLONE
    /// and the source table, although it is the second public parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkTableCloneClause TableCloneClause(SqlName sourceTable, SparkShallowDeepKeyword cloneType = null, Comments comments = default)
    {
            return CreateTableCloneClause(
                Option.New(cloneType), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Clone, comments), 
                sourceTable);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkTableCloneClause CreateTableCloneClause(Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable)
    {
        return new SparkTableCloneClause(cloneType, clone, sourceTable);
    }
    /// <summary>
    /// Wraps an ANSI table-contents source as a Spark option without adding tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkTableContentsSourceOption TableContentsSourceOption(SqlTableContentsSource value)
    {
            return CreateTableContentsSourceOption(
                value);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkTableContentsSourceOption CreateTableContentsSourceOption(SqlTableContentsSource value)
    {
        return new SparkTableContentsSourceOption(value);
    }
    /// <summary>
    /// The using node is required and passed through. A null options node is replaced by
    /// Instance.Options(), which makes OPTIONS with both parentheses around an empty option list,
    /// all with default comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDataSourceOptions DataSourceOptions(SparkUsing @using, SparkOptions options = null)
    {
            return CreateDataSourceOptions(
                @using, 
                options ?? Instance.Options());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDataSourceOptions CreateDataSourceOptions(SparkUsing @using, SparkOptions options)
    {
        return new SparkDataSourceOptions(@using, options);
    }
    /// <summary>
    /// TABLE and EXTENDED come from separate flags and separate factories: TABLE from SqlEmit and
    /// EXTENDED from this class. Example: DescribeTable(kw, name, extended: true) passes an empty
    /// TABLE Option, an EXTENDED token, the name, and Options made from null partition and column
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDescribeTable DescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, SqlName name, bool? table = null, bool? extended = null, Miberia.Hv.Sql.Ast.HvPartitionClause partitionClause = null, SqlName colName = null, Comments comments = default)
    {
            return CreateDescribeTable(
                descOrDescribeKeyword, 
                (table ?? describeTableTableDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty, 
                (extended ?? describeTableExtendedDefaultValue) ? (Option<SparkKeyword>)Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Extended, comments) : Option<SparkKeyword>.Empty, 
                name, 
                Option.New(partitionClause), 
                Option.New(colName));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDescribeTable CreateDescribeTable(SparkDescOrDescribeKeyword descOrDescribeKeyword, Option<SqlKeyword> table, Option<SparkKeyword> extended, SqlName name, Option<Miberia.Hv.Sql.Ast.HvPartitionClause> partitionClause, Option<SqlName> colName)
    {
        return new SparkDescribeTable(descOrDescribeKeyword, table, extended, name, partitionClause, colName);
    }
    /// <summary>
    /// Pairs a label expression with its value expression. There are no tokens, so nothing carries
    /// comments here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkBinaryArgumentExpr BinaryArgumentExpr(SqlExpr label, SqlExpr argumentValue)
    {
            return CreateBinaryArgumentExpr(
                label, 
                argumentValue);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkBinaryArgumentExpr CreateBinaryArgumentExpr(SqlExpr label, SqlExpr argumentValue)
    {
        return new SparkBinaryArgumentExpr(label, argumentValue);
    }
    /// <summary>
    /// The BinaryOperator enum value is turned into a SparkBinaryOperator token by this class's
    /// factory, so the operator carries Spark metadata and the given comments. Both operands are
    /// passed through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkBinaryExpr BinaryExpr(SqlExpr leftExpr, BinaryOperator @operator, SqlExpr rightExpr, Comments comments = default)
    {
            return CreateBinaryExpr(
                leftExpr, 
                Instance.BinaryOperator(@operator, comments), 
                rightExpr);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkBinaryExpr CreateBinaryExpr(SqlExpr leftExpr, SparkBinaryOperator @operator, SqlExpr rightExpr)
    {
        return new SparkBinaryExpr(leftExpr, @operator, rightExpr);
    }
    /// <summary>
    /// The sign is optional and passed first to Create, before the value and the unit, although it
    /// is the last public parameter. There is no comments parameter, since no token is made here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkIntervalUnitValue IntervalUnitValue(SqlLiteral value, SqlDateTimeKeyword unit, SqlSign sign = null)
    {
            return CreateIntervalUnitValue(
                Option.New(sign), 
                value, 
                unit);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkIntervalUnitValue CreateIntervalUnitValue(Option<SqlSign> sign, SqlLiteral value, SqlDateTimeKeyword unit)
    {
        return new SparkIntervalUnitValue(sign, value, unit);
    }
    /// <summary>
    /// INTERVAL comes from SqlEmit. A null unit list becomes an empty sequence, so the node can
    /// hold the keyword with no units.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMultiUnitsIntervalExpr MultiUnitsIntervalExpr(Sequence<SparkIntervalUnitValue> units = null, Comments comments = default)
    {
            return CreateMultiUnitsIntervalExpr(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Interval, comments), 
                units ?? Sequence<SparkIntervalUnitValue>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkMultiUnitsIntervalExpr CreateMultiUnitsIntervalExpr(SqlKeyword interval, Sequence<SparkIntervalUnitValue> units)
    {
        return new SparkMultiUnitsIntervalExpr(interval, units);
    }
    /// <summary>
    /// A dot operator from SqlEmit is inserted between the file-format keyword and the path, so
    /// callers supply only the two ends, and the dot carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkFileFromElement FileFromElement(SparkFileFormatKeyword fileFormat, SqlLiteral filePath, Comments comments = default)
    {
            return CreateFileFromElement(
                fileFormat, 
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments), 
                filePath);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkFileFromElement CreateFileFromElement(SparkFileFormatKeyword fileFormat, SqlOperator dot, SqlLiteral filePath)
    {
        return new SparkFileFromElement(fileFormat, dot, filePath);
    }
    /// <summary>
    /// LATERAL is fixed. The derived-table expression is required, and a null option list becomes
    /// an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkLateralTableFactor LateralTableFactor(SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options = null, Comments comments = default)
    {
            return CreateLateralTableFactor(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Lateral, comments), 
                derivedTable, 
                options ?? Sequence<ISqlTableFactorOption>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkLateralTableFactor CreateLateralTableFactor(SqlKeyword lateral, SqlExpr derivedTable, Sequence<ISqlTableFactorOption> options)
    {
        return new SparkLateralTableFactor(lateral, derivedTable, options);
    }
    /// <summary>
    /// Builds an insert body in which most parts are optional. TABLE and INTO each depend on their
    /// own flag, the insertion target is required, and the partition, by-expression, replace-where
    /// clause and values are each wrapped with Option.New. In the Create call TABLE and INTO come
    /// before the target, although both flags follow it among the public parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkInsertIntoBody InsertIntoBody(Miberia.Hv.Sql.Ast.HvOverwriteIntoKeyword overwriteInto, SqlInsertionTarget insertionTarget, bool? table = null, bool? into = null, Miberia.Hv.Sql.Ast.HvPartitionClause partitionClause = null, SqlByExpr byExpr = null, SparkReplaceWhereClause replaceWhereClause = null, SqlInsertIntoValues insertBody = null, Comments comments = default)
    {
            return CreateInsertIntoBody(
                overwriteInto, 
                (table ?? insertIntoBodyTableDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty, 
                (into ?? insertIntoBodyIntoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments) : Option<SqlKeyword>.Empty, 
                insertionTarget, 
                Option.New(partitionClause), 
                Option.New(byExpr), 
                Option.New(replaceWhereClause), 
                Option.New(insertBody));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkInsertIntoBody CreateInsertIntoBody(Miberia.Hv.Sql.Ast.HvOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<Miberia.Hv.Sql.Ast.HvPartitionClause> partitionClause, Option<SqlByExpr> byExpr, Option<SparkReplaceWhereClause> replaceWhereClause, Option<SqlInsertIntoValues> insertBody)
    {
        return new SparkInsertIntoBody(overwriteInto, table, into, insertionTarget, partitionClause, byExpr, replaceWhereClause, insertBody);
    }
    /// <summary>
    /// OVERWRITE and TABLE are fixed tokens. Create puts the target name between them and the
    /// source name after TABLE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkInsertStatementBody InsertStatementBody(SqlName nameTargetTable, SqlName nameSourceTable, Comments comments = default)
    {
            return CreateInsertStatementBody(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overwrite, comments), 
                nameTargetTable, 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), 
                nameSourceTable);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkInsertStatementBody CreateInsertStatementBody(SqlKeyword overwrite, SqlName nameTargetTable, SqlKeyword table, SqlName nameSourceTable)
    {
        return new SparkInsertStatementBody(overwrite, nameTargetTable, table, nameSourceTable);
    }
    /// <summary>
    /// Uses Keyword.REPLACE as written for the leading token, followed by the caller's where
    /// clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkReplaceWhereClause ReplaceWhereClause(SqlWhereClause whereClause, Comments comments = default)
    {
            return CreateReplaceWhereClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE, comments), 
                whereClause);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkReplaceWhereClause CreateReplaceWhereClause(SqlKeyword rEPLACE, SqlWhereClause whereClause)
    {
        return new SparkReplaceWhereClause(rEPLACE, whereClause);
    }
    /// <summary>
    /// Both tokens are fixed: INSERT and the Pointer punctuator, both from SqlEmit with the same
    /// comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMergeInsertSpecification MergeInsertSpecification(Comments comments = default)
    {
            return CreateMergeInsertSpecification(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Insert, comments), 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Pointer, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkMergeInsertSpecification CreateMergeInsertSpecification(SqlKeyword insert, SqlPunctuator pointer)
    {
        return new SparkMergeInsertSpecification(insert, pointer);
    }
    /// <summary>
    /// UPDATE and SET are always present. The Pointer punctuator between SET and the list is
    /// optional and controlled by its flag, and a null set-clause list becomes an empty
    /// comma-separated sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMergeUpdateSpecification MergeUpdateSpecification(bool? pointer = null, Sequence<SqlExpr, SqlComma> setClauseList = null, Comments comments = default)
    {
            return CreateMergeUpdateSpecification(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                (pointer ?? mergeUpdateSpecificationPointerDefaultValue) ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Pointer, comments) : Option<SqlPunctuator>.Empty, 
                setClauseList ?? Sequence<SqlExpr, SqlComma>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkMergeUpdateSpecification CreateMergeUpdateSpecification(SqlKeyword update, SqlKeyword @set, Option<SqlPunctuator> pointer, Sequence<SqlExpr, SqlComma> setClauseList)
    {
        return new SparkMergeUpdateSpecification(update, @set, pointer, setClauseList);
    }
    /// <summary>
    /// EXCEPT is fixed. A null expression list is replaced by SqlEmit.Instance.ArgumentList()
    /// called with no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSelectExceptClause SelectExceptClause(SqlArgumentList expressionList = null, Comments comments = default)
    {
            return CreateSelectExceptClause(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Except, comments), 
                expressionList ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSelectExceptClause CreateSelectExceptClause(SqlKeyword except, SqlArgumentList expressionList)
    {
        return new SparkSelectExceptClause(except, expressionList);
    }
    /// <summary>
    /// Pairs the caller's from-or-in keyword node with a schema name; no tokens are built here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkFromInSchema FromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name)
    {
            return CreateFromInSchema(
                fromOrInKeyword, 
                name);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkFromInSchema CreateFromInSchema(SparkFromOrInKeyword fromOrInKeyword, SqlName name)
    {
        return new SparkFromInSchema(fromOrInKeyword, name);
    }
    /// <summary>
    /// LIKE is optional and placed before the name. The Choice holds either a SqlName or a literal
    /// expression and is passed through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkLikeSqlNameOrRegex LikeSqlNameOrRegex(Choice<SqlName, SqlLiteralExpr> name, bool? like = null, Comments comments = default)
    {
            return CreateLikeSqlNameOrRegex(
                (like ?? likeSqlNameOrRegexLikeDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Like, comments) : Option<SqlKeyword>.Empty, 
                name);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkLikeSqlNameOrRegex CreateLikeSqlNameOrRegex(Option<SqlKeyword> like, Choice<SqlName, SqlLiteralExpr> name)
    {
        return new SparkLikeSqlNameOrRegex(like, name);
    }
    /// <summary>
    /// SHOW and FUNCTIONS are fixed, with FUNCTIONS coming from this class. The function-kind
    /// keyword sits between them and the schema and pattern parts follow; all three are wrapped
    /// with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkShowFunctions ShowFunctions(SparkFunctionKindKeyword functionKind = null, SparkFromInSchema fromInSchema = null, SparkLikeSqlNameOrRegex sqlNameOrRegex = null, Comments comments = default)
    {
            return CreateShowFunctions(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), 
                Option.New(functionKind), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Functions, comments), 
                Option.New(fromInSchema), 
                Option.New(sqlNameOrRegex));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkShowFunctions CreateShowFunctions(SqlKeyword show, Option<SparkFunctionKindKeyword> functionKind, SparkKeyword functions, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
    {
        return new SparkShowFunctions(show, functionKind, functions, fromInSchema, sqlNameOrRegex);
    }
    /// <summary>
    /// SHOW is fixed and the tables-or-views keyword node is required. The schema and
    /// name-or-pattern parts are wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkShowTablesViews ShowTablesViews(SparkTablesViewsKeyword tablesView, SparkFromInSchema fromInSchema = null, SparkLikeSqlNameOrRegex sqlNameOrRegex = null, Comments comments = default)
    {
            return CreateShowTablesViews(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments), 
                tablesView, 
                Option.New(fromInSchema), 
                Option.New(sqlNameOrRegex));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkShowTablesViews CreateShowTablesViews(SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
    {
        return new SparkShowTablesViews(show, tablesView, fromInSchema, sqlNameOrRegex);
    }
    /// <summary>
    /// Uses Keyword.Aas as written for the leading keyword, then adds parentheses around the column
    /// list. The parentheses are emitted even when columns is null and the list is empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAsColumnNameTypes AsColumnNameTypes(Sequence<SqlColumnNameDataType, SqlComma> columns = null, Comments comments = default)
    {
            return CreateAsColumnNameTypes(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                columns ?? Sequence<SqlColumnNameDataType, SqlComma>.Empty, 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkAsColumnNameTypes CreateAsColumnNameTypes(SqlKeyword aas, SqlPunctuator lpar, Sequence<SqlColumnNameDataType, SqlComma> columns, SqlPunctuator rpar)
    {
        return new SparkAsColumnNameTypes(aas, lpar, columns, rpar);
    }
    /// <summary>
    /// COMMENT comes from SqlEmit and the literal follows it unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkComment Comment(SqlLiteralExpr literal, Comments comments = default)
    {
            return CreateComment(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Comment, comments), 
                literal);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkComment CreateComment(SqlKeyword comment, SqlLiteralExpr literal)
    {
        return new SparkComment(comment, literal);
    }
    /// <summary>
    /// Wraps the given identifier as a node with no tokens added.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkConcatStat ConcatStat(SqlIdent concat)
    {
            return CreateConcatStat(
                concat);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkConcatStat CreateConcatStat(SqlIdent concat)
    {
        return new SparkConcatStat(concat);
    }
    /// <summary>
    /// DBPROPERTIES is a Spark keyword from this class. A null argument list is replaced by
    /// SqlEmit.Instance.ArgumentList() called with no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDatabaseProperties DatabaseProperties(SqlArgumentList argumentList = null, Comments comments = default)
    {
            return CreateDatabaseProperties(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.DbProperties, comments), 
                argumentList ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDatabaseProperties CreateDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList)
    {
        return new SparkDatabaseProperties(dbProperties, argumentList);
    }
    /// <summary>
    /// DELETE is the only fixed token. The from, where, using and concat parts are each wrapped
    /// with Option.New and passed in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkDeleteStatement DeleteStatement(SqlFromClause fromClause = null, SqlWhereClause where = null, SqlUsing @using = null, SparkConcatStat concat = null, Comments comments = default)
    {
            return CreateDeleteStatement(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments), 
                Option.New(fromClause), 
                Option.New(where), 
                Option.New(@using), 
                Option.New(concat));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkDeleteStatement CreateDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlWhereClause> where, Option<SqlUsing> @using, Option<SparkConcatStat> concat)
    {
        return new SparkDeleteStatement(delete, fromClause, where, @using, concat);
    }
    /// <summary>
    /// LATERAL, VIEW and OUTER are all supplied here, and no parameter controls OUTER. The
    /// expression is required, the table alias is wrapped with Option.New, and a null column list
    /// becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkLateralView LateralView(SqlExpr expr, SqlName tableAlias = null, Sequence<SqlAsClause, SqlComma> columns = null, Comments comments = default)
    {
            return CreateLateralView(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Lateral, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Outer, comments), 
                expr, 
                Option.New(tableAlias), 
                columns ?? Sequence<SqlAsClause, SqlComma>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkLateralView CreateLateralView(SqlKeyword lateral, SqlKeyword view, SqlKeyword outer, SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
    {
        return new SparkLateralView(lateral, view, outer, expr, tableAlias, columns);
    }
    /// <summary>
    /// Places an Assign operator from SqlEmit between the variable name and the expression, with
    /// the comments attached to that operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkLocalVariableSet LocalVariableSet(SqlName variableName, SqlExpr expression, Comments comments = default)
    {
            return CreateLocalVariableSet(
                variableName, 
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), 
                expression);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkLocalVariableSet CreateLocalVariableSet(SqlName variableName, SqlOperator equal, SqlExpr expression)
    {
        return new SparkLocalVariableSet(variableName, equal, expression);
    }
    /// <summary>
    /// The Assign operator is always present, and each of the four parentheses depends only on its
    /// own flag. Example: LocalVariableSetParen(lpar: true, rpar: true) yields parentheses around
    /// the names, the operator, and no parentheses around the expression list. A null name list is
    /// replaced by SqlEmit.NameList(), and null expressions become an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkLocalVariableSetParen LocalVariableSetParen(bool? lpar = null, SqlNameList variablesNames = null, bool? rpar = null, bool? lpar2 = null, Sequence<SqlExpr, SqlComma> variablesExpre = null, bool? rpar2 = null, Comments comments = default)
    {
            return CreateLocalVariableSetParen(
                (lpar ?? localVariableSetParenLparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, 
                variablesNames ?? Miberia.AnsiSql.AST.SqlEmit.Instance.NameList(), 
                (rpar ?? localVariableSetParenRparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, 
                Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), 
                (lpar2 ?? localVariableSetParenLpar2DefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, 
                variablesExpre ?? Sequence<SqlExpr, SqlComma>.Empty, 
                (rpar2 ?? localVariableSetParenRpar2DefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkLocalVariableSetParen CreateLocalVariableSetParen(Option<SqlPunctuator> lpar, SqlNameList variablesNames, Option<SqlPunctuator> rpar, SqlOperator equal, Option<SqlPunctuator> lpar2, Sequence<SqlExpr, SqlComma> variablesExpre, Option<SqlPunctuator> rpar2)
    {
        return new SparkLocalVariableSetParen(lpar, variablesNames, rpar, equal, lpar2, variablesExpre, rpar2);
    }
    /// <summary>
    /// MASK is a Spark keyword, the name follows it, and the using-columns part is wrapped with
    /// Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMaskClause MaskClause(SqlName literal, SparkUsingColumns sparkUsingColumns = null, Comments comments = default)
    {
            return CreateMaskClause(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Mask, comments), 
                literal, 
                Option.New(sparkUsingColumns));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkMaskClause CreateMaskClause(SparkKeyword mask, SqlName literal, Option<SparkUsingColumns> sparkUsingColumns)
    {
        return new SparkMaskClause(mask, literal, sparkUsingColumns);
    }
    /// <summary>
    /// Wraps a Spark identifier as a Spark name node without adding tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkName Name(SparkIdent ident)
    {
            return CreateName(
                ident);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkName CreateName(SparkIdent ident)
    {
        return new SparkName(ident);
    }
    /// <summary>
    /// OPTIMIZE comes from this class. The where clause and z-order clause are each wrapped with
    /// Option.New after the table name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkOptimize Optimize(SqlName tableName, SqlWhereClause whereClause = null, SparkZOrderClause zOrder = null, Comments comments = default)
    {
            return CreateOptimize(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Optimize, comments), 
                tableName, 
                Option.New(whereClause), 
                Option.New(zOrder));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkOptimize CreateOptimize(SparkKeyword optimize, SqlName tableName, Option<SqlWhereClause> whereClause, Option<SparkZOrderClause> zOrder)
    {
        return new SparkOptimize(optimize, tableName, whereClause, zOrder);
    }
    /// <summary>
    /// OPTIONS and both parentheses are always emitted, and a null option list becomes an empty
    /// comma-separated sequence. DataSourceOptions relies on this to build its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkOptions Options(Sequence<ISqlDdlOption, SqlComma> optionsList = null, Comments comments = default)
    {
            return CreateOptions(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Options, comments), 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                optionsList ?? Sequence<ISqlDdlOption, SqlComma>.Empty, 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkOptions CreateOptions(SparkKeyword options, SqlPunctuator lpar, Sequence<ISqlDdlOption, SqlComma> optionsList, SqlPunctuator rpar)
    {
        return new SparkOptions(options, lpar, optionsList, rpar);
    }
    /// <summary>
    /// Only the column type is required. Create receives the parameter mode, then the name, then
    /// the type, then the default clause, and the three optional parts are wrapped with Option.New.
    /// There are no tokens, so there is no comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkParameterDeclarationValue ParameterDeclarationValue(SqlDataType columnType, SqlBaseParameterMode parameterMode = null, SqlName name = null, SqlDefaultClause defaultClause = null)
    {
            return CreateParameterDeclarationValue(
                Option.New(parameterMode), 
                Option.New(name), 
                columnType, 
                Option.New(defaultClause));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkParameterDeclarationValue CreateParameterDeclarationValue(Option<SqlBaseParameterMode> parameterMode, Option<SqlName> name, SqlDataType columnType, Option<SqlDefaultClause> defaultClause)
    {
        return new SparkParameterDeclarationValue(parameterMode, name, columnType, defaultClause);
    }
    /// <summary>
    /// A null partition clause becomes a new Hv partition clause, so only the location part is
    /// optional. AddPartition collects these nodes in its list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPartitionLocation PartitionLocation(Miberia.Hv.Sql.Ast.HvPartitionClause partitionClause = null, Miberia.Hv.Sql.Ast.HvLocation location = null)
    {
            return CreatePartitionLocation(
                partitionClause ?? Miberia.Hv.Sql.Ast.HvEmit.Instance.PartitionClause(), 
                Option.New(location));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkPartitionLocation CreatePartitionLocation(Miberia.Hv.Sql.Ast.HvPartitionClause partitionClause, Option<Miberia.Hv.Sql.Ast.HvLocation> location)
    {
        return new SparkPartitionLocation(partitionClause, location);
    }
    /// <summary>
    /// AFTER is fixed and the identifier following it is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPositionIdentifierAfter PositionIdentifierAfter(SqlName identifier = null, Comments comments = default)
    {
            return CreatePositionIdentifierAfter(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.After, comments), 
                Option.New(identifier));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkPositionIdentifierAfter CreatePositionIdentifierAfter(SqlKeyword after, Option<SqlName> identifier)
    {
        return new SparkPositionIdentifierAfter(after, identifier);
    }
    /// <summary>
    /// Builds the single FIRST keyword from SqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPositionIdentifierFirst PositionIdentifierFirst(Comments comments = default)
    {
            return CreatePositionIdentifierFirst(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.First, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkPositionIdentifierFirst CreatePositionIdentifierFirst(SqlKeyword first)
    {
        return new SparkPositionIdentifierFirst(first);
    }
    /// <summary>
    /// Both brace tokens are Spark punctuators from this class and surround the literal. Both carry
    /// the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkQueryParameter QueryParameter(SqlLiteral literal, Comments comments = default)
    {
            return CreateQueryParameter(
                Instance.Punctuator(Miberia.Spark.Sql.Ast.Punctuator.DoubleLBraces, comments), 
                literal, 
                Instance.Punctuator(Miberia.Spark.Sql.Ast.Punctuator.DoubleRBraces, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkQueryParameter CreateQueryParameter(SparkPunctuator doubleLBraces, SqlLiteral literal, SparkPunctuator doubleRBraces)
    {
        return new SparkQueryParameter(doubleLBraces, literal, doubleRBraces);
    }
    /// <summary>
    /// Wraps the same kind of query-parameter node as the next builder, but as a different node
    /// type, so callers pick whichever type the place in the tree needs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkQueryParameterName QueryParameterName(SparkQueryParameter name)
    {
            return CreateQueryParameterName(
                name);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkQueryParameterName CreateQueryParameterName(SparkQueryParameter name)
    {
        return new SparkQueryParameterName(name);
    }
    /// <summary>
    /// Expression-typed wrapper around a query parameter; it adds no tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkQueryParameterNameExpr QueryParameterNameExpr(SparkQueryParameter name)
    {
            return CreateQueryParameterNameExpr(
                name);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkQueryParameterNameExpr CreateQueryParameterNameExpr(SparkQueryParameter name)
    {
        return new SparkQueryParameterNameExpr(name);
    }
    /// <summary>
    /// REFRESH is fixed, and TABLE depends on the table flag and its false fallback. Example:
    /// Refresh(name) with no flag yields REFRESH, an empty Option and the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkRefresh Refresh(SqlName name, bool? table = null, Comments comments = default)
    {
            return CreateRefresh(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh, comments), 
                (table ?? refreshTableDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty, 
                name);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkRefresh CreateRefresh(SqlKeyword refresh, Option<SqlKeyword> table, SqlName name)
    {
        return new SparkRefresh(refresh, table, name);
    }
    /// <summary>
    /// Builds the fixed ROW FILTER keyword pair. DropRowFilter and RowFilterStatement call it with
    /// default comments when the caller gives no filter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkRowFilter RowFilter(Comments comments = default)
    {
            return CreateRowFilter(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Filter, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkRowFilter CreateRowFilter(SqlKeyword row, SqlKeyword filter)
    {
        return new SparkRowFilter(row, filter);
    }
    /// <summary>
    /// A null rowFilter is replaced by Instance.RowFilter() with default comments, while ON and
    /// both parentheses get the given comments. A null column list becomes an empty sequence
    /// between the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkRowFilterStatement RowFilterStatement(SqlName functionName, SparkRowFilter rowFilter = null, Sequence<SqlName, SqlComma> columnName = null, Comments comments = default)
    {
            return CreateRowFilterStatement(
                rowFilter ?? Instance.RowFilter(), 
                functionName, 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                columnName ?? Sequence<SqlName, SqlComma>.Empty, 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkRowFilterStatement CreateRowFilterStatement(SparkRowFilter rowFilter, SqlName functionName, SqlKeyword on, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnName, SqlPunctuator rpar)
    {
        return new SparkRowFilterStatement(rowFilter, functionName, on, lpar, columnName, rpar);
    }
    /// <summary>
    /// SET is fixed. A null item list becomes an empty comma-separated sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkSetStatement SetStatement(Sequence<SparkSetItem, SqlComma> value = null, Comments comments = default)
    {
            return CreateSetStatement(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), 
                value ?? Sequence<SparkSetItem, SqlComma>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkSetStatement CreateSetStatement(SqlKeyword @set, Sequence<SparkSetItem, SqlComma> value)
    {
        return new SparkSetStatement(@set, value);
    }
    /// <summary>
    /// Wraps any statement with an optional trailing semicolon. The semicolon is made only when the
    /// semicolon flag, or its false fallback, resolves to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkStat Stat(ISqlStatement stat, bool? semicolon = null, Comments comments = default)
    {
            return CreateStat(
                stat, 
                (semicolon ?? statSemicolonDefaultValue) ? (Option<SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkStat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
    {
        return new SparkStat(stat, semicolon);
    }
    /// <summary>
    /// The name and the using-command node are required. A null argument list is replaced by
    /// SqlEmit.ArgumentList(). The two row formats and the record writer and reader are wrapped
    /// with Option.New. Create places the using command between the writer and the second row
    /// format.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkTransformFunctionExpr TransformFunctionExpr(SqlExpr name, SparkUsingCommandOrScript usingCommand, SqlArgumentList argumentList = null, Miberia.Hv.Sql.Ast.HvRowFormat firstRowFormat = null, Miberia.Hv.Sql.Ast.HvRecordReaderWriterClass recordWriter = null, Miberia.Hv.Sql.Ast.HvRowFormat secondRowFormat = null, Miberia.Hv.Sql.Ast.HvRecordReaderWriterClass recordReader = null)
    {
            return CreateTransformFunctionExpr(
                name, 
                argumentList ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(), 
                Option.New(firstRowFormat), 
                Option.New(recordWriter), 
                usingCommand, 
                Option.New(secondRowFormat), 
                Option.New(recordReader));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkTransformFunctionExpr CreateTransformFunctionExpr(SqlExpr name, SqlArgumentList argumentList, Option<Miberia.Hv.Sql.Ast.HvRowFormat> firstRowFormat, Option<Miberia.Hv.Sql.Ast.HvRecordReaderWriterClass> recordWriter, SparkUsingCommandOrScript usingCommand, Option<Miberia.Hv.Sql.Ast.HvRowFormat> secondRowFormat, Option<Miberia.Hv.Sql.Ast.HvRecordReaderWriterClass> recordReader)
    {
        return new SparkTransformFunctionExpr(name, argumentList, firstRowFormat, recordWriter, usingCommand, secondRowFormat, recordReader);
    }
    /// <summary>
    /// USING is fixed and the data-source name follows it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkUsing Using(SqlName dataSource, Comments comments = default)
    {
            return CreateUsing(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), 
                dataSource);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkUsing CreateUsing(SqlKeyword @using, SqlName dataSource)
    {
        return new SparkUsing(@using, dataSource);
    }
    /// <summary>
    /// USING, COLUMNS and both parentheses are always emitted. A null name list becomes an empty
    /// sequence between the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkUsingColumns UsingColumns(Sequence<SqlName, SqlComma> columnNames = null, Comments comments = default)
    {
            return CreateUsingColumns(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments), 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                columnNames ?? Sequence<SqlName, SqlComma>.Empty, 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkUsingColumns CreateUsingColumns(SqlKeyword @using, SqlKeyword columns, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columnNames, SqlPunctuator rpar)
    {
        return new SparkUsingColumns(@using, columns, lpar, columnNames, rpar);
    }
    /// <summary>
    /// USING is fixed, the command or script path literal is required, and the column-types clause
    /// is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkUsingCommandOrScript UsingCommandOrScript(SqlLiteral commandOrScriptPath, SparkAsColumnNameTypes asColumns = null, Comments comments = default)
    {
            return CreateUsingCommandOrScript(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), 
                commandOrScriptPath, 
                Option.New(asColumns));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkUsingCommandOrScript CreateUsingCommandOrScript(SqlKeyword @using, SqlLiteral commandOrScriptPath, Option<SparkAsColumnNameTypes> asColumns)
    {
        return new SparkUsingCommandOrScript(@using, commandOrScriptPath, asColumns);
    }
    /// <summary>
    /// ZORDER comes from this class and BY and the parentheses come from SqlEmit. A null column
    /// list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkZOrderClause ZOrderClause(Sequence<SqlName, SqlComma> columns = null, Comments comments = default)
    {
            return CreateZOrderClause(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.ZOrder, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), 
                columns ?? Sequence<SqlName, SqlComma>.Empty, 
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkZOrderClause CreateZOrderClause(SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
    {
        return new SparkZOrderClause(zOrder, by, lpar, columns, rpar);
    }
    /// <summary>
    /// CREATE, WIDGET and TEXT are fixed tokens from two factories. A null default clause is
    /// replaced by SqlEmit.DefaultClause() called with no arguments, so the default part is always
    /// an object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkCreateWidget CreateWidget(SqlName name, SqlDefaultClause defaultClause = null, Comments comments = default)
    {
            return CreateCreateWidget(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Widget, comments), 
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Text, comments), 
                name, 
                defaultClause ?? Miberia.AnsiSql.AST.SqlEmit.Instance.DefaultClause());
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkCreateWidget CreateCreateWidget(SqlKeyword create, SparkKeyword widget, SqlKeyword text, SqlName name, SqlDefaultClause defaultClause)
    {
        return new SparkCreateWidget(create, widget, text, name, defaultClause);
    }
    /// <summary>
    /// REMOVE and WIDGET are both Spark keywords from this class, followed by the widget name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkRemoveWidget RemoveWidget(SqlName name, Comments comments = default)
    {
            return CreateRemoveWidget(
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Remove, comments), 
                Instance.Keyword(Miberia.Spark.Sql.Ast.Keyword.Widget, comments), 
                name);
    }
    
    [ExcludeFromCodeCoverage]
    internal SparkRemoveWidget CreateRemoveWidget(SparkKeyword remove, SparkKeyword widget, SqlName name)
    {
        return new SparkRemoveWidget(remove, widget, name);
    }
    /// <summary>
    /// Starts from a default Comments value and returns the result of Add with the four position
    /// sequences. Callers can pass the result as the comments argument of the builders above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
        Comments comments = default; return  comments.Add(above, left, right, below);
    }
    /// <summary>
    /// Same as the overload above, but it also passes atomText to Add.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(string atomText, Sequence<IComment> above = null, Sequence<IComment> left = null, Sequence<IComment> right = null, Sequence<IComment> below = null)
    {
        Comments comments = default; return  comments.Add(atomText, above, left, right, below);
    }
    /// <summary>
    /// The token factories from here on share one pattern. The metadata starts as default, is
    /// filled by reference by Emit.CreateEmitMetadata from the Spark language services and the
    /// comments, and is then passed by reference to the token constructor along with the kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkAlterChangeKeyword AlterChangeKeyword(SparkAlterChangeKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkAlterChangeKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkBinaryOperator BinaryOperator(BinaryOperator kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkBinaryOperator(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkDatabaseSchemaKeyword DatabaseSchemaKeyword(SparkDatabaseSchemaKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkDatabaseSchemaKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkDescOrDescribeKeyword DescOrDescribeKeyword(SparkDescribeKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkDescOrDescribeKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkFileFormatKeyword FileFormatKeyword(SparkFileFormat kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkFileFormatKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkFunctionKindKeyword FunctionKindKeyword(SparkFunctionKindKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkFunctionKindKeyword(kind, ref metadata);
    }
    /// <summary>
    /// The Spark keyword factory that the builders above call as Instance.Keyword whenever a
    /// keyword belongs to the Spark enum and not the ANSI one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkKeyword Keyword(Keyword kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkOperator Operator(Operator kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkOperator(kind, ref metadata);
    }
    /// <summary>
    /// Makes Spark punctuators such as the double braces in QueryParameter; ANSI punctuators come
    /// from SqlEmit instead.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkPunctuator Punctuator(Punctuator kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkPunctuator(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkSetDropKeyword SetDropKeyword(SparkSetDropKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkSetDropKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkShallowDeepKeyword ShallowDeepKeyword(SparkShallowDeepKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkShallowDeepKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkTablesViewsKeyword TablesViewsKeyword(SparkTablesViewsKeywords kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkTablesViewsKeyword(kind, ref metadata);
    }
    [ExcludeFromCodeCoverage]
    public SparkTypeAliasKeyword TypeAliasKeyword(SparkTypeAlias kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkTypeAliasKeyword(kind, ref metadata);
    }
    /// <summary>
    /// Takes the ANSI FromOrInKeyword enum, written with its full namespace, but produces a Spark
    /// token with Spark metadata.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkFromOrInKeyword FromOrInKeyword(Miberia.AnsiSql.AST.FromOrInKeyword kind, Comments comments = default)
    {
            EmitMetadata metadata = default; Emit.CreateEmitMetadata(SparkLanguageServices.Instance, comments, ref metadata); return new SparkFromOrInKeyword(kind, ref metadata);
    }
    /// <summary>
    /// Static initialization runs the private constructor for this single instance, and that also
    /// installs the comma separator factory.
    /// </summary>
    public static readonly SparkEmit Instance = new SparkEmit();

    /// <summary>
    /// The constructor is private, so it runs only when the Instance field is initialized.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private SparkEmit()
    {
        // After this assignment, any code that reads SeparatorFactory<SqlComma>.NewSeparator gets
        // a lambda that makes a comma through SqlEmit.Instance.Comma(). Because the field is
        // static, the factory is shared, and this assignment replaces any factory set earlier.
        SeparatorFactory<SqlComma>.NewSeparator = () => SqlEmit.Instance.Comma();
    }
    }
}
