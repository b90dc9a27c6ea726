/*
 * Builds syntax-tree nodes for Oracle-style DDL clauses: constraint states, index attributes,
 * storage and segment attributes, parallel settings, logging, tablespace and references clauses.
 * Each node has a public method that takes the meaningful parts, creates the fixed keyword and
 * punctuator tokens itself from the caller's Comments, and turns null or nullable arguments into
 * empty sequences, Option values or defaults. It then hands everything to a matching internal
 * Create method, which calls the node constructor. Keywords come from two sources:
 * Instance.Keyword for the Ora Keyword enum and SqlEmit.Instance.Keyword for the ANSI Keyword
 * enum. Beyond those token factories, the only outside values read are two default flags used by
 * ComputeStatistics and TablespaceClause.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// The using-index clause is optional; when it is omitted, the constructor receives the
        /// result of Instance.UsingIndexClause(null) instead of null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraConstraintStateUsingIndex ConstraintStateUsingIndex(OraUsingIndexClause usingIndexClause = null)
        {
            // The null-coalescing step is the only defaulting here; an explicit clause passes
            // through unchanged to the internal method.
            OraUsingIndexClause newUsingIndexClause = usingIndexClause ?? Instance.UsingIndexClause(null);
            return this.CreateConstraintStateUsingIndex(newUsingIndexClause);
        }

        /// <summary>
        /// The internal Create methods do no defaulting or checking of their own, so whatever
        /// reaches them goes straight to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraConstraintStateUsingIndex CreateConstraintStateUsingIndex(OraUsingIndexClause usingIndexClause)
        {
            return new OraConstraintStateUsingIndex(usingIndexClause);
        }

        /// <summary>
        /// The caller supplies a ready-made keyword node, so no token is created and no Comments
        /// parameter exists. CacheNoCacheClause, MonitoringNoMonitoringClause and
        /// RowNoRowDependenciesClause follow the same pass-through shape.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraConstraintStateValidateNoValidate ConstraintStateValidateNoValidate(OraValidateNoValidateKeyword validateNoValidateKeyword)
        {
            return this.CreateConstraintStateValidateNoValidate(validateNoValidateKeyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraConstraintStateValidateNoValidate CreateConstraintStateValidateNoValidate(OraValidateNoValidateKeyword validateNoValidateKeyword)
        {
            return new OraConstraintStateValidateNoValidate(validateNoValidateKeyword);
        }

        /// <summary>
        /// Takes no clause content, only comments; the Online keyword from the Ora keyword set
        /// becomes the node's single child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIndexAttibuteOnline IndexAttibuteOnline(Comments comments = default)
        {
            return this.CreateIndexAttibuteOnline(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Online, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexAttibuteOnline CreateIndexAttibuteOnline(OraKeyword online)
        {
            return new OraIndexAttibuteOnline(online);
        }

        [ExcludeFromCodeCoverage]
        public OraIndexAttributeReverse IndexAttributeReverse(Comments comments = default)
        {
            // Reverse is taken from the ANSI keyword set through SqlEmit.Instance, so
            // CreateIndexAttributeReverse is typed on SqlKeyword rather than OraKeyword. Changing
            // the keyword source would mean changing that parameter type as well.
            return this.CreateIndexAttributeReverse(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reverse, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeReverse CreateIndexAttributeReverse(SqlKeyword reverse)
        {
            return new OraIndexAttributeReverse(reverse);
        }

        [ExcludeFromCodeCoverage]
        public OraIndexAttributeSortNoSort IndexAttributeSortNoSort(OraSortOrNoSortKeyword sortNoSort)
        {
            return this.CreateIndexAttributeSortNoSort(sortNoSort);
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeSortNoSort CreateIndexAttributeSortNoSort(OraSortOrNoSortKeyword sortNoSort)
        {
            return new OraIndexAttributeSortNoSort(sortNoSort);
        }

        /// <summary>
        /// The caller's Choice holds either a name or a keyword node. The leading Tablespace
        /// keyword is always created here, and the comments go into that created keyword, not into
        /// the caller's Choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIndexAttributeTablespace IndexAttributeTablespace(Choice<SqlKeyword, SqlName> tablespaceNameOrDefault, Comments comments = default)
        {
            return this.CreateIndexAttributeTablespace(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments), tablespaceNameOrDefault);
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeTablespace CreateIndexAttributeTablespace(SqlKeyword tablespace, Choice<SqlKeyword, SqlName> tablespaceNameOrDefault)
        {
            return new OraIndexAttributeTablespace(tablespace, tablespaceNameOrDefault);
        }

        [ExcludeFromCodeCoverage]
        public OraIndexAttributeVisibleInvisible IndexAttributeVisibleInvisible(OraVisibleOrInvisibleKeyword visibleOrInvisible)
        {
            return this.CreateIndexAttributeVisibleInvisible(visibleOrInvisible);
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexAttributeVisibleInvisible CreateIndexAttributeVisibleInvisible(OraVisibleOrInvisibleKeyword visibleOrInvisible)
        {
            return new OraIndexAttributeVisibleInvisible(visibleOrInvisible);
        }

        /// <summary>
        /// A null items argument becomes Sequence&lt;SqlClause&gt;.Empty, so
        /// CreateIndexPropertySequence never receives null and can test IsEmpty directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIndexPropertySequence IndexPropertySequence(Sequence<SqlClause> items = null)
        {
            Sequence<SqlClause> newItems = items ?? (Sequence<SqlClause>.Empty);
            return this.CreateIndexPropertySequence(newItems);
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexPropertySequence CreateIndexPropertySequence(Sequence<SqlClause> items)
        {
            // Empty and non-empty sequences take different constructor overloads. An empty
            // sequence gets an explicit default LocationInfo passed by reference, and a non-empty
            // one uses the single-argument constructor. IndexPropertySequence() with no argument
            // therefore always reaches this branch.
            if (items.IsEmpty)
            {
                // A ref argument must be a variable, so the default LocationInfo is stored in a
                // local before the call.
                global::Zenletia.Common.AST.LocationInfo info = default(LocationInfo);
                return new OraIndexPropertySequence(items, ref info);
            }
            return new OraIndexPropertySequence(items);
        }

        /// <summary>
        /// Creates two fixed tokens ahead of the caller's domain-or-XML choice: Indextype from the
        /// Ora set and Is from the ANSI set. Both tokens are given the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIndexType IndexType(Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause, Comments comments = default)
        {
            return this.CreateIndexType(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Indextype, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments), domainOrXmlClause);
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexType CreateIndexType(OraKeyword indextype, SqlKeyword @is, Choice<OraDomainIndexClause, OraXMLIndexClause> domainOrXmlClause)
        {
            return new OraIndexType(indextype, @is, domainOrXmlClause);
        }

        [ExcludeFromCodeCoverage]
        public OraCacheNoCacheClause CacheNoCacheClause(OraCacheNoCacheKeyword keyword)
        {
            return this.CreateCacheNoCacheClause(keyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraCacheNoCacheClause CreateCacheNoCacheClause(OraCacheNoCacheKeyword keyword)
        {
            return new OraCacheNoCacheClause(keyword);
        }

        /// <summary>
        /// The system flag has three states. Null means the field
        /// computeStatisticsSystemDefaultValue decides, true adds a System keyword, and false
        /// leaves it out. For example, ComputeStatistics(system: false) gives Compute, an empty
        /// Option and Statistics, whatever the field holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraComputeStatistics ComputeStatistics(Nullable<bool> system = default, OraForClause forClause = null, Comments comments = default)
        {
			// The inner conditional picks the effective flag. The outer one wraps a newly created
			// System keyword in Option<SqlKeyword> when that flag is true, and otherwise uses
			// Option<SqlKeyword>.Empty. The cast gives both branches the type Option<SqlKeyword>.
			var systemOption = (!system.HasValue ? computeStatisticsSystemDefaultValue : system.Value) ? (Option<SqlKeyword>)Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments) : Option<SqlKeyword>.Empty;
            // Compute and Statistics are created on every call. The for clause is handed to
            // Option.New as it is, with no null check in this method.
            return this.CreateComputeStatistics(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Compute, comments), systemOption, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Statistics, comments), Option.New(forClause));
        }

        [ExcludeFromCodeCoverage]
        internal OraComputeStatistics CreateComputeStatistics(SqlKeyword compute, Option<SqlKeyword> system, SqlKeyword statistics, Option<OraForClause> forClause)
        {
            return new OraComputeStatistics(compute, system, statistics, forClause);
        }

        /// <summary>
        /// Wraps an existing CREATE INDEX node between an Lpar and an Rpar punctuator, both made
        /// with the caller's comments; the inner node is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateIndexWithParenthesis CreateIndexWithParenthesis(SqlCreateIndex createIndex, Comments comments = default)
        {
            return this.CreateCreateIndexWithParenthesis(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), createIndex, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraCreateIndexWithParenthesis CreateCreateIndexWithParenthesis(SqlPunctuator lpar, SqlCreateIndex createIndex, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            return new OraCreateIndexWithParenthesis(lpar, createIndex, rpar);
        }

        /// <summary>
        /// Segment and Creation are created in that order and followed by the caller's
        /// immediate-or-deferred keyword, which matches the constructor's parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDeferredSegmentCreation DeferredSegmentCreation(OraImmediateOrDeferredKeyword immediateOrDeffered, Comments comments = default)
        {
            return this.CreateDeferredSegmentCreation(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Segment, comments), Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Creation, comments), immediateOrDeffered);
        }

        [ExcludeFromCodeCoverage]
        internal OraDeferredSegmentCreation CreateDeferredSegmentCreation(OraKeyword segment, OraKeyword creation, OraImmediateOrDeferredKeyword immediateOrDeffered)
        {
            return new OraDeferredSegmentCreation(segment, creation, immediateOrDeffered);
        }

        /// <summary>
        /// Builds Exceptions from the Ora set and Into from the ANSI set, followed by the caller's
        /// table name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExceptionsClause ExceptionsClause(SqlName tableName, Comments comments = default)
        {
            return this.CreateExceptionsClause(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Exceptions, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments), tableName);
        }

        [ExcludeFromCodeCoverage]
        internal OraExceptionsClause CreateExceptionsClause(OraKeyword exceptions, SqlKeyword into, SqlName tableName)
        {
            return new OraExceptionsClause(exceptions, into, tableName);
        }

        /// <summary>
        /// Accepts a LoggingClauseKeyword enum value rather than a node. It converts that value
        /// through Instance.LoggingClauseKeyword together with the comments, which is why the
        /// public and internal signatures differ in parameter type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLoggingClause LoggingClause(LoggingClauseKeyword keyword, Comments comments = default)
        {
            return this.CreateLoggingClause(Instance.LoggingClauseKeyword(keyword, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraLoggingClause CreateLoggingClause(OraLoggingClauseKeyword keyword)
        {
            return new OraLoggingClause(keyword);
        }

        /// <summary>
        /// The Maxsize keyword is created here and precedes the caller's choice between a size
        /// clause and a keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraMaxSizeClause MaxSizeClause(Choice<OraSizeClause, OraKeyword> sizeOrKeyword, Comments comments = default)
        {
            return this.CreateMaxSizeClause(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Maxsize, comments), sizeOrKeyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraMaxSizeClause CreateMaxSizeClause(OraKeyword maxsize, Choice<OraSizeClause, OraKeyword> sizeOrKeyword)
        {
            return new OraMaxSizeClause(maxsize, sizeOrKeyword);
        }

        [ExcludeFromCodeCoverage]
        public OraMonitoringNoMonitoringClause MonitoringNoMonitoringClause(OraMonitoringNoMonitoringKeyword keyword)
        {
            return this.CreateMonitoringNoMonitoringClause(keyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraMonitoringNoMonitoringClause CreateMonitoringNoMonitoringClause(OraMonitoringNoMonitoringKeyword keyword)
        {
            return new OraMonitoringNoMonitoringClause(keyword);
        }

        [ExcludeFromCodeCoverage]
        public OraRowNoRowDependenciesClause RowNoRowDependenciesClause(OraRowNoRowDependenciesKeyword keyword)
        {
            return this.CreateRowNoRowDependenciesClause(keyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraRowNoRowDependenciesClause CreateRowNoRowDependenciesClause(OraRowNoRowDependenciesKeyword keyword)
        {
            return new OraRowNoRowDependenciesClause(keyword);
        }

        /// <summary>
        /// The integer literal is required and the keyword enum is optional. SizeClause(lit)
        /// produces an empty keyword Option. SizeClause(lit, value) calls
        /// Instance.SizeClauseKeyword with that value and the comments, so comments are used only
        /// when a keyword is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSizeClause SizeClause(SqlLiteral integer, Nullable<SizeClauseKeyword> keyword = default, Comments comments = default)
        {
			// No default field is read here: a missing keyword always yields
			// Option<OraSizeClauseKeyword>.Empty.
			var keywordOption = !keyword.HasValue ? Option<OraSizeClauseKeyword>.Empty : (Option<OraSizeClauseKeyword>)Instance.SizeClauseKeyword(keyword.Value, comments);
            return this.CreateSizeClause(integer, keywordOption);
        }

        [ExcludeFromCodeCoverage]
        internal OraSizeClause CreateSizeClause(global::Miberia.AnsiSql.AST.SqlLiteral integer, Option<OraSizeClauseKeyword> keyword)
        {
            return new OraSizeClause(integer, keyword);
        }

        /// <summary>
        /// Using and Index keywords are created on every call. The optional index element goes to
        /// Option.New as it is, so UsingIndexClause() carries only the two keywords and an Option
        /// made from null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUsingIndexClause UsingIndexClause(OraUsingIndexElement indexElement = null, Comments comments = default)
        {
            return this.CreateUsingIndexClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(indexElement));
        }

        [ExcludeFromCodeCoverage]
        internal OraUsingIndexClause CreateUsingIndexClause(SqlKeyword @using, SqlKeyword index, Option<OraUsingIndexElement> indexElement)
        {
            return new OraUsingIndexClause(@using, index, indexElement);
        }

        [ExcludeFromCodeCoverage]
        public OraUsingIndexName UsingIndexName(SqlName indexName)
        {
            return this.CreateUsingIndexName(indexName);
        }

        [ExcludeFromCodeCoverage]
        internal OraUsingIndexName CreateUsingIndexName(SqlName indexName)
        {
            return new OraUsingIndexName(indexName);
        }

        /// <summary>
        /// NoParallel holds only its keyword, which comes from the Ora set, while Parallel below
        /// takes its keyword from the ANSI set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNoParallel NoParallel(Comments comments = default)
        {
            return this.CreateNoParallel(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Noparallel, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraNoParallel CreateNoParallel(OraKeyword noparallel)
        {
            return new OraNoParallel(noparallel);
        }

        /// <summary>
        /// Both the degree literal and the options are optional. Parallel() yields the Parallel
        /// keyword plus two Options built by Option.New from null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParallel Parallel(SqlLiteral integer = null, OraParallelOptions parallelOptions = null, Comments comments = default)
        {
            return this.CreateParallel(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parallel, comments), Option.New(integer), Option.New(parallelOptions));
        }

        [ExcludeFromCodeCoverage]
        internal OraParallel CreateParallel(SqlKeyword parallel, Option<SqlLiteral> integer, Option<OraParallelOptions> parallelOptions)
        {
            return new OraParallel(parallel, integer, parallelOptions);
        }

        /// <summary>
        /// The caller provides both parts: the degree-or-instances keyword and a Choice between a
        /// literal and a keyword. No tokens are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParallelOptionItem ParallelOptionItem(OraDegreeOrInstancesKeyword degreeOrInstance, Choice<SqlLiteral, SqlKeyword> integerOrDefault)
        {
            return this.CreateParallelOptionItem(degreeOrInstance, integerOrDefault);
        }

        [ExcludeFromCodeCoverage]
        internal OraParallelOptionItem CreateParallelOptionItem(OraDegreeOrInstancesKeyword degreeOrInstance, Choice<SqlLiteral, SqlKeyword> integerOrDefault)
        {
            return new OraParallelOptionItem(degreeOrInstance, integerOrDefault);
        }

        [ExcludeFromCodeCoverage]
        public OraParallelOptions ParallelOptions(Sequence<OraParallelOptionItem> parallelOptionsSequence = null, Comments comments = default)
        {
            // A null sequence becomes Empty, so ParallelOptions() produces Lpar and Rpar with
            // nothing between them. CreateParallelOptions does not branch on emptiness; the
            // parentheses are created here in every case.
            Sequence<OraParallelOptionItem> newParallelOptionsSequence = parallelOptionsSequence ?? (Sequence<OraParallelOptionItem>.Empty);
            return this.CreateParallelOptions(Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), newParallelOptionsSequence, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraParallelOptions CreateParallelOptions(SqlPunctuator lpar, Sequence<OraParallelOptionItem> parallelOptionsSequence, SqlPunctuator rpar)
        {
            return new OraParallelOptions(lpar, parallelOptionsSequence, rpar);
        }

        /// <summary>
        /// On and Delete keywords precede a Choice between a keyword node and an OraSetNull, and
        /// the SetNull method below can build the second alternative.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnDelete OnDelete(Choice<SqlKeyword, OraSetNull> cascadeOrSetNull, Comments comments = default)
        {
            return this.CreateOnDelete(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments), cascadeOrSetNull);
        }

        [ExcludeFromCodeCoverage]
        internal OraOnDelete CreateOnDelete(SqlKeyword on, SqlKeyword delete, Choice<SqlKeyword, OraSetNull> cascadeOrSetNull)
        {
            return new OraOnDelete(on, delete, cascadeOrSetNull);
        }

        [ExcludeFromCodeCoverage]
        public OraReferencesClause ReferencesClause(SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options = null, OraOnDelete onDelete = null, Comments comments = default)
        {
            // The options default to an empty sequence, and onDelete is wrapped with Option.New.
            // The References keyword is created here, while referencedTableAndColumns is required
            // and passed through.
            Sequence<ISqlColumnDefinitionOption> newOptions = options ?? (Sequence<ISqlColumnDefinitionOption>.Empty);
            return this.CreateReferencesClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.References, comments), referencedTableAndColumns, newOptions, Option.New(onDelete));
        }

        [ExcludeFromCodeCoverage]
        internal OraReferencesClause CreateReferencesClause(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, Option<OraOnDelete> onDelete)
        {
            return new OraReferencesClause(references, referencedTableAndColumns, options, onDelete);
        }

        [ExcludeFromCodeCoverage]
        public OraSetNull SetNull(Comments comments = default)
        {
            // Set is created before Null, both from the ANSI set with the same comments; the
            // resulting node fits the second alternative of OnDelete's Choice.
            return this.CreateSetNull(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSetNull CreateSetNull(SqlKeyword @set, SqlKeyword @null)
        {
            return new OraSetNull(@set, @null);
        }

        /// <summary>
        /// Both the type keyword and the number literal come from the caller, so nothing is created
        /// or defaulted here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPhysicalAttributeWithType PhysicalAttributeWithType(OraPhysicalAttributeTypeKeyword type, SqlLiteral number)
        {
            return this.CreatePhysicalAttributeWithType(type, number);
        }

        [ExcludeFromCodeCoverage]
        internal OraPhysicalAttributeWithType CreatePhysicalAttributeWithType(OraPhysicalAttributeTypeKeyword type, SqlLiteral number)
        {
            return new OraPhysicalAttributeWithType(type, number);
        }

        [ExcludeFromCodeCoverage]
        public OraSegmentAttributesClause SegmentAttributesClause(Sequence<SqlClause> items = null)
        {
            // Uses the same null-to-Empty step as IndexPropertySequence, here for segment
            // attribute items.
            Sequence<SqlClause> newItems = items ?? (Sequence<SqlClause>.Empty);
            return this.CreateSegmentAttributesClause(newItems);
        }

        [ExcludeFromCodeCoverage]
        internal OraSegmentAttributesClause CreateSegmentAttributesClause(Sequence<SqlClause> items)
        {
            // SegmentAttributesClause() reaches the overload that takes a default LocationInfo by
            // reference; one or more items reach the single-argument constructor.
            if (items.IsEmpty)
            {
                global::Zenletia.Common.AST.LocationInfo info = default(LocationInfo);
                return new OraSegmentAttributesClause(items, ref info);
            }
            return new OraSegmentAttributesClause(items);
        }

        /// <summary>
        /// Uses the same three-state scheme as ComputeStatistics, but the default comes from
        /// tablespaceClauseSetDefaultValue and the optional Set keyword sits between Tablespace and
        /// the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablespaceClause TablespaceClause(SqlName tablespaceName, Nullable<bool> @set = default, Comments comments = default)
        {
			// TablespaceClause(name, set: true) gives Tablespace, a Set keyword in the Option and
			// the name, whatever the field holds. A null set reads the field instead.
			var setOption = (!@set.HasValue ? tablespaceClauseSetDefaultValue : @set.Value) ? (Option<SqlKeyword>)Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments) : Option<SqlKeyword>.Empty;
            return this.CreateTablespaceClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments), setOption, tablespaceName);
        }

        [ExcludeFromCodeCoverage]
        internal OraTablespaceClause CreateTablespaceClause(SqlKeyword @tablespace, Option<SqlKeyword> @set, global::Miberia.AnsiSql.AST.SqlName tablespaceName)
        {
            return new OraTablespaceClause(@tablespace, @set, tablespaceName);
        }

        [ExcludeFromCodeCoverage]
        public OraBufferPool BufferPool(OraKeepRecycleDefaultKeyword keyword, Comments comments = default)
        {
            // The Buffer_Pool keyword is created from the Ora set and followed by the caller's
            // OraKeepRecycleDefaultKeyword node.
            return this.CreateBufferPool(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Buffer_Pool, comments), keyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraBufferPool CreateBufferPool(OraKeyword buffer_Pool, OraKeepRecycleDefaultKeyword keyword)
        {
            return new OraBufferPool(buffer_Pool, keyword);
        }

        [ExcludeFromCodeCoverage]
        public OraCellFlashCache CellFlashCache(OraKeepNoneDefaultKeyword @default, Comments comments = default)
        {
            // Cell_Flash_Cache is followed by an OraKeepNoneDefaultKeyword. FlashCache below takes
            // the same keyword type behind a different leading keyword.
            return this.CreateCellFlashCache(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Cell_Flash_Cache, comments), @default);
        }

        [ExcludeFromCodeCoverage]
        internal OraCellFlashCache CreateCellFlashCache(OraKeyword cell_Flash_Cache, OraKeepNoneDefaultKeyword @default)
        {
            return new OraCellFlashCache(cell_Flash_Cache, @default);
        }

        [ExcludeFromCodeCoverage]
        public OraEncrypt Encrypt(Comments comments = default)
        {
            // Encrypt holds a single created keyword, like Online and Noparallel above.
            return this.CreateEncrypt(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Encrypt, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraEncrypt CreateEncrypt(OraKeyword encrypt)
        {
            return new OraEncrypt(encrypt);
        }

        [ExcludeFromCodeCoverage]
        public OraFlashCache FlashCache(OraKeepNoneDefaultKeyword keyword, Comments comments = default)
        {
            return this.CreateFlashCache(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Flash_Cache, comments), keyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraFlashCache CreateFlashCache(OraKeyword flash_Cache, OraKeepNoneDefaultKeyword keyword)
        {
            return new OraFlashCache(flash_Cache, keyword);
        }

        [ExcludeFromCodeCoverage]
        public OraFreeList FreeList(SqlLiteral integer, Comments comments = default)
        {
            // FreeList and FreeLists differ in shape. FreeList puts Freelist from the Ora set and
            // Groups from the ANSI set before the literal, while FreeLists puts only Freelists
            // before it.
            return this.CreateFreeList(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Freelist, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Groups, comments), integer);
        }

        [ExcludeFromCodeCoverage]
        internal OraFreeList CreateFreeList(OraKeyword freelist, SqlKeyword groups, global::Miberia.AnsiSql.AST.SqlLiteral integer)
        {
            return new OraFreeList(freelist, groups, integer);
        }

        [ExcludeFromCodeCoverage]
        public OraFreeLists FreeLists(SqlLiteral integer, Comments comments = default)
        {
            return this.CreateFreeLists(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Freelists, comments), integer);
        }

        [ExcludeFromCodeCoverage]
        internal OraFreeLists CreateFreeLists(OraKeyword freelists, SqlLiteral integer)
        {
            return new OraFreeLists(freelists, integer);
        }

        [ExcludeFromCodeCoverage]
        public OraInitial Initial(OraSizeClause size, Comments comments = default)
        {
            // The Initial keyword is followed by a size clause, which the caller can build with
            // SizeClause above.
            return this.CreateInitial(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Initial, comments), size);
        }

        [ExcludeFromCodeCoverage]
        internal OraInitial CreateInitial(OraKeyword initial, OraSizeClause size)
        {
            return new OraInitial(initial, size);
        }
    }
}
