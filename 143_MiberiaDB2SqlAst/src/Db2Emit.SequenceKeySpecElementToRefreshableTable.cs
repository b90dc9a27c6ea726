/*
 * Builds DB2 SQL syntax-tree nodes for table and sequence definition clauses, such as
 * STARTING/ENDING options, tablespace, volatile, check constraint, period and materialized-query
 * parts. Most node kinds come as a pair: a public method takes the caller-facing arguments, and an
 * internal Create method receives the finished parts and calls the node constructor. The public
 * methods make every fixed keyword and punctuator token themselves. They take ANSI tokens from
 * SqlEmit.Instance and DB2-only tokens from Instance, and pass one comments value to every token
 * made in a call. Optional pieces arrive as nullable flags, nullable nodes or null sequences and
 * are handed to Create as Option or Sequence values. Every method carries ExcludeFromCodeCoverage,
 * so coverage tools leave them out of reports.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    public partial class Db2Emit : Emit
    {
        /// <summary>
        /// Plain pass-through to the constructor, with no argument checked or replaced. The
        /// parameter types carry the shape: the first constant is an Option and the second a plain
        /// literal, so only the constant after the starting clause may be absent.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal Db2SequenceKeySpecElement CreateSequenceKeySpecElement(SqlName columnName, Db2StartingClause sequenceStarting, Option<SqlLiteralExpr> constant, Db2EndingClause sequenceEnding, SqlLiteralExpr constant2)
        {
            return new Db2SequenceKeySpecElement(columnName, sequenceStarting, constant, sequenceEnding, constant2);
        }
        
        /// <summary>
        /// Always makes a DB2 STARTING token, and adds FROM only when the flag resolves to true. A
        /// null flag falls back to startingClauseFromDefaultValue, so StartingClause() follows that
        /// field, while StartingClause(false) leaves FROM out whatever the field holds.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2StartingClause StartingClause(bool? from = default, Comments comments = default)
        {
            // STARTING comes from Instance with the DB2 keyword enum, and FROM comes from
            // SqlEmit.Instance with the ANSI enum; both tokens get the same comments.
            return CreateStartingClause(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.STARTING, comments), (from ?? this.startingClauseFromDefaultValue)?SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments):Option<SqlKeyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2StartingClause CreateStartingClause(Db2Keyword sTARTING, Option<SqlKeyword> from)
        {
            return new Db2StartingClause(sTARTING, from);
        }
        
        /// <summary>
        /// Wraps a choice between a Db2MinValueMaxValueKeyword and a literal. Nothing is checked;
        /// the value goes straight through Create to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2StartingEndingClauseElement StartingEndingClauseElement(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value)
        {
            return CreateStartingEndingClauseElement(value);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2StartingEndingClauseElement CreateStartingEndingClauseElement(Choice<Db2MinValueMaxValueKeyword, SqlLiteralExpr> value)
        {
            return new Db2StartingEndingClauseElement(value);
        }
        
        /// <summary>
        /// Each parenthesis flag falls back to its own default field when null, so lpar and rpar
        /// are resolved separately and one can be emitted without the other. A null elements
        /// sequence becomes the empty sequence, and hashSpace and inclusiveExclusiveKeyword are
        /// wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2StartingEndingOptions StartingEndingOptions(bool? lpar = default, Sequence<Db2StartingEndingClauseElement, SqlComma> elements = default(Sequence<Db2StartingEndingClauseElement, SqlComma>), bool? rpar = default, Db2PartitionHashSpace hashSpace = default, Db2InclusiveExclusiveKeyword inclusiveExclusiveKeyword = default, Comments comments = default)
        {
            return CreateStartingEndingOptions((lpar ?? this.startingEndingOptionsLparDefaultValue)?SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments):Option<SqlPunctuator>.Empty, (elements == null)?Sequence<Db2StartingEndingClauseElement, SqlComma>.Empty:elements, (rpar ?? this.startingEndingOptionsRparDefaultValue)?SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments):Option<SqlPunctuator>.Empty, Option.New(hashSpace), Option.New(inclusiveExclusiveKeyword));
        }
        
        /// <summary>
        /// Chooses between two constructor overloads. When every part is absent (no parentheses, no
        /// elements, no hash space and no inclusive/exclusive keyword), it calls the overload
        /// taking a ref LocationInfo. Any single present part, for example just an rpar, sends the
        /// call to the plain overload instead.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal Db2StartingEndingOptions CreateStartingEndingOptions(Option<SqlPunctuator> lpar, Sequence<Db2StartingEndingClauseElement, SqlComma> elements, Option<SqlPunctuator> rpar, Option<Db2PartitionHashSpace> hashSpace, Option<Db2InclusiveExclusiveKeyword> inclusiveExclusiveKeyword)
        {
            if ((!lpar.HasValue && elements.IsEmpty && elements.IsEmpty && !rpar.HasValue && !hashSpace.HasValue && !inclusiveExclusiveKeyword.HasValue))
            {
                // The location is a local set to default before it is passed by ref, because C#
                // requires a ref argument to be a definitely assigned variable.
                LocationInfo __traceMetadata__;
                __traceMetadata__ = default(LocationInfo);
                return new Db2StartingEndingOptions(lpar, elements, rpar, hashSpace, inclusiveExclusiveKeyword, ref __traceMetadata__);
            }
            return new Db2StartingEndingOptions(lpar, elements, rpar, hashSpace, inclusiveExclusiveKeyword);
        }
        
        /// <summary>
        /// IN is always emitted, and the leading keyword node is optional through Option.New. NO
        /// and CYCLE each appear only when their flag is true, or, if the flag is null, when its
        /// default field is true. A null tablespaceDefinition becomes an empty comma-separated
        /// sequence, so the clause's definition list is never null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2TablespaceClause TablespaceClause(Db2IndexLongKeyword keyword = default, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition = default(Sequence<Db2TablespaceDefinition, SqlComma>), bool? no = default, bool? cycle = default, Comments comments = default)
        {
            return CreateTablespaceClause(Option.New(keyword), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), (tablespaceDefinition == null)?Sequence<Db2TablespaceDefinition, SqlComma>.Empty:tablespaceDefinition, (no ?? this.tablespaceClauseNoDefaultValue)?SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments):Option<SqlKeyword>.Empty, (cycle ?? this.tablespaceClauseCycleDefaultValue)?SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cycle, comments):Option<SqlKeyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2TablespaceClause CreateTablespaceClause(Option<Db2IndexLongKeyword> keyword, SqlKeyword @in, Sequence<Db2TablespaceDefinition, SqlComma> tablespaceDefinition, Option<SqlKeyword> no, Option<SqlKeyword> cycle)
        {
            return new Db2TablespaceClause(keyword, @in, tablespaceDefinition, no, cycle);
        }
        
        /// <summary>
        /// The DATABASE token is made here; only the database name comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2TablespaceDatabaseOption TablespaceDatabaseOption(SqlName databaseName, Comments comments = default)
        {
            return CreateTablespaceDatabaseOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), databaseName);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2TablespaceDatabaseOption CreateTablespaceDatabaseOption(SqlKeyword database, SqlName databaseName)
        {
            return new Db2TablespaceDatabaseOption(database, databaseName);
        }
        
        /// <summary>
        /// The caller names the tablespace first, while Create and the constructor take the
        /// optional database option first. Option.New wraps the option, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2TablespaceDefinition TablespaceDefinition(SqlName tablespaceName, Db2TablespaceDatabaseOption databaseOption = default)
        {
            return CreateTablespaceDefinition(Option.New(databaseOption), tablespaceName);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2TablespaceDefinition CreateTablespaceDefinition(Option<Db2TablespaceDatabaseOption> databaseOption, SqlName tablespaceName)
        {
            return new Db2TablespaceDefinition(databaseOption, tablespaceName);
        }
        
        /// <summary>
        /// VALUE and COMPRESSION are fixed ANSI keywords that share the caller's comments; the node
        /// has no variable parts.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2ValueCompression ValueCompression(Comments comments = default)
        {
            return CreateValueCompression(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Value, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Compression, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2ValueCompression CreateValueCompression(SqlKeyword value, SqlKeyword compression)
        {
            return new Db2ValueCompression(value, compression);
        }
        
        /// <summary>
        /// Single-keyword node holding the ANSI VALUES token.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2Values Values(Comments comments = default)
        {
            return CreateValues(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2Values CreateValues(SqlKeyword values)
        {
            return new Db2Values(values);
        }
        
        /// <summary>
        /// VOLATILE is always present, while NOT and the DB2 CARDINALITY keyword are each optional.
        /// For example, VolatileOption(not: true, cARDINALITY: false) yields NOT VOLATILE with an
        /// empty CARDINALITY option. Null flags read volatileOptionNotDefaultValue and
        /// volatileOptionCARDINALITYDefaultValue instead.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2VolatileOption VolatileOption(bool? not = default, bool? cARDINALITY = default, Comments comments = default)
        {
            return CreateVolatileOption((not ?? this.volatileOptionNotDefaultValue)?SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments):Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Volatile, comments), (cARDINALITY ?? this.volatileOptionCARDINALITYDefaultValue)?Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CARDINALITY, comments):Option<Db2Keyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2VolatileOption CreateVolatileOption(Option<SqlKeyword> not, SqlKeyword @volatile, Option<Db2Keyword> cARDINALITY)
        {
            return new Db2VolatileOption(not, @volatile, cARDINALITY);
        }
        
        /// <summary>
        /// Four fixed ANSI keywords, WITH, RESTRICT, ON and DROP, are passed to Create in that
        /// order with the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2WithRestrictOnDrop WithRestrictOnDrop(Comments comments = default)
        {
            return CreateWithRestrictOnDrop(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Restrict, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2WithRestrictOnDrop CreateWithRestrictOnDrop(SqlKeyword with, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
        {
            return new Db2WithRestrictOnDrop(with, restrict, on, drop);
        }
        
        /// <summary>
        /// A null copyOptions becomes the empty sequence. This sequence has no separator type,
        /// unlike the comma-separated sequences used elsewhere here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2AsResultTable AsResultTable(SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions = default(Sequence<SqlTableLikeClauseOption>))
        {
            return CreateAsResultTable(asSubqueryClause, (copyOptions == null)?Sequence<SqlTableLikeClauseOption>.Empty:copyOptions);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2AsResultTable CreateAsResultTable(SqlAsSubqueryClause asSubqueryClause, Sequence<SqlTableLikeClauseOption> copyOptions)
        {
            return new Db2AsResultTable(asSubqueryClause, copyOptions);
        }
        
        /// <summary>
        /// Builds an optional leading comma, then BUSINESS_TIME from the DB2 keyword set, then
        /// WITHOUT and OVERLAPS from the ANSI set. Only the comma depends on a flag, which falls
        /// back to businessTimeWithoutOverlapsCommaDefaultValue when null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2BusinessTimeWithoutOverlaps BusinessTimeWithoutOverlaps(bool? comma = default, Comments comments = default)
        {
            return CreateBusinessTimeWithoutOverlaps((comma ?? this.businessTimeWithoutOverlapsCommaDefaultValue)?SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments):Option<SqlPunctuator>.Empty, Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.BUSINESS_TIME, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Without, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overlaps, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2BusinessTimeWithoutOverlaps CreateBusinessTimeWithoutOverlaps(Option<SqlPunctuator> comma, Db2Keyword bUSINESS_TIME, SqlKeyword without, SqlKeyword overlaps)
        {
            return new Db2BusinessTimeWithoutOverlaps(comma, bUSINESS_TIME, without, overlaps);
        }
        
        /// <summary>
        /// The CCSID token is made here. The parameter named keyword is the value part, either a
        /// Db2CcsiClauseKeywordValue or a signed numeric literal, and is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2CcsiClause CcsiClause(Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword, Comments comments = default)
        {
            return CreateCcsiClause(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CCSID, comments), keyword);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2CcsiClause CreateCcsiClause(Db2Keyword cCSID, Choice<Db2CcsiClauseKeywordValue, SqlSignedNumericLiteral> keyword)
        {
            return new Db2CcsiClause(cCSID, keyword);
        }
        
        /// <summary>
        /// CHECK and both parentheses are always emitted, while the search condition and the
        /// functional dependency are each optional through Option.New. Nothing here requires
        /// exactly one of them, so both or neither may be given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2CheckConstraintDefinition CheckConstraintDefinition(SqlSearchCondition searchCondition = default, Db2FunctionalDependency functionalDependency = default, Comments comments = default)
        {
            return CreateCheckConstraintDefinition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Option.New(searchCondition), Option.New(functionalDependency), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2CheckConstraintDefinition CreateCheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, Option<Db2FunctionalDependency> functionalDependency, SqlPunctuator rpar)
        {
            return new Db2CheckConstraintDefinition(check, lpar, searchCondition, functionalDependency, rpar);
        }
        
        /// <summary>
        /// Three fixed ANSI keywords, DATA, INITIALLY and DEFERRED, are passed to Create in that
        /// order; there are no variable parts.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2DataInitiallyDeferred DataInitiallyDeferred(Comments comments = default)
        {
            return CreateDataInitiallyDeferred(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Initially, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Deferred, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2DataInitiallyDeferred CreateDataInitiallyDeferred(SqlKeyword data, SqlKeyword initially, SqlKeyword deferred)
        {
            return new Db2DataInitiallyDeferred(data, initially, deferred);
        }
        
        /// <summary>
        /// Two fixed ANSI keywords, DEFINITION and ONLY, with no variable parts.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2DefinitionOnly DefinitionOnly(Comments comments = default)
        {
            return CreateDefinitionOnly(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Definition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2DefinitionOnly CreateDefinitionOnly(SqlKeyword definition, SqlKeyword only)
        {
            return new Db2DefinitionOnly(definition, only);
        }
        
        /// <summary>
        /// The caller's string subtype node is placed between the FOR and DATA tokens made here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2ForStringSubtypeData ForStringSubtypeData(Db2StringSubtypeKeyword stringSubtype, Comments comments = default)
        {
            return CreateForStringSubtypeData(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), stringSubtype, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2ForStringSubtypeData CreateForStringSubtypeData(SqlKeyword @for, Db2StringSubtypeKeyword stringSubtype, SqlKeyword data)
        {
            return new Db2ForStringSubtypeData(@for, stringSubtype, data);
        }
        
        /// <summary>
        /// Pairs an ANSI HIERARCHY token with the caller's hierarchy name.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2Hierarchy Hierarchy(SqlName hierarchyName, Comments comments = default)
        {
            return CreateHierarchy(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hierarchy, comments), hierarchyName);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2Hierarchy CreateHierarchy(SqlKeyword hierarchy, SqlName hierarchyName)
        {
            return new Db2Hierarchy(hierarchy, hierarchyName);
        }
        
        /// <summary>
        /// MAINTAINED comes from the DB2 keyword set and BY from the ANSI set. Before being passed
        /// on, the MaintainedByKeyword value is turned into a Db2MaintainedByKeyword node by
        /// Instance.MaintainedByKeyword, using the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2MaintainedBy MaintainedBy(MaintainedByKeyword keyword, Comments comments = default)
        {
            return CreateMaintainedBy(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MAINTAINED, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), Instance.MaintainedByKeyword(keyword, comments));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2MaintainedBy CreateMaintainedBy(Db2Keyword mAINTAINED, SqlKeyword by, Db2MaintainedByKeyword keyword)
        {
            return new Db2MaintainedBy(mAINTAINED, by, keyword);
        }
        
        /// <summary>
        /// A null refreshableTable is replaced by RefreshableTable called with default options,
        /// which that method turns into an empty option sequence. The definition therefore always
        /// gets a refreshable-table node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2MaterializedQueryDefinition MaterializedQueryDefinition(SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable = default)
        {
            return CreateMaterializedQueryDefinition(asSubquery, refreshableTable ?? (Instance.RefreshableTable(options: default(Sequence<Db2RefreshableTableOption>))));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2MaterializedQueryDefinition CreateMaterializedQueryDefinition(SqlAsSubqueryClause asSubquery, Db2RefreshableTable refreshableTable)
        {
            return new Db2MaterializedQueryDefinition(asSubquery, refreshableTable);
        }
        
        /// <summary>
        /// Makes the OF token and takes the caller's type name; the typed-table option is optional
        /// through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2OfTypeName OfTypeName(SqlName userDefinedTypeName, Db2TypedTableOption typedTableOption = default, Comments comments = default)
        {
            return CreateOfTypeName(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), userDefinedTypeName, Option.New(typedTableOption));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2OfTypeName CreateOfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<Db2TypedTableOption> typedTableOption)
        {
            return new Db2OfTypeName(of, userDefinedTypeName, typedTableOption);
        }
        
        /// <summary>
        /// REF, IS, the column name, USER and GENERATED are always emitted in that order. The
        /// parentheses and the DB2 UNCHECKED keyword each depend on a flag or its default field.
        /// The two parenthesis flags are resolved separately, so lpar: true with rpar: false emits
        /// only the opening parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2OIDColumnDefinition OIDColumnDefinition(SqlName columnName, bool? lpar = default, bool? uNCHECKED = default, bool? rpar = default, Comments comments = default)
        {
            return CreateOIDColumnDefinition((lpar ?? this.oIDColumnDefinitionLparDefaultValue)?SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments):Option<SqlPunctuator>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ref, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments), columnName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Generated, comments), (uNCHECKED ?? this.oIDColumnDefinitionUNCHECKEDDefaultValue)?Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.UNCHECKED, comments):Option<Db2Keyword>.Empty, (rpar ?? this.oIDColumnDefinitionRparDefaultValue)?SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments):Option<SqlPunctuator>.Empty);
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2OIDColumnDefinition CreateOIDColumnDefinition(Option<SqlPunctuator> lpar, SqlKeyword @ref, SqlKeyword @is, SqlName columnName, SqlKeyword user, SqlKeyword generated, Option<Db2Keyword> uNCHECKED, Option<SqlPunctuator> rpar)
        {
            return new Db2OIDColumnDefinition(lpar, @ref, @is, columnName, user, generated, uNCHECKED, rpar);
        }
        
        /// <summary>
        /// PERIOD comes from Instance's DB2 keyword set, and the time keyword is converted by
        /// SqlEmit.Instance.SystemBusinessTimeKeyword. A null column list is replaced by an empty
        /// argument list, built with a default sequence and default comments rather than the
        /// caller's comments.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2PeriodDefinition PeriodDefinition(SystemBusinessTimeKeyword timeDefinition, SqlArgumentList beginEndColumnNames = default, Comments comments = default)
        {
            return CreatePeriodDefinition(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.Period, comments), SqlEmit.Instance.SystemBusinessTimeKeyword(timeDefinition, comments), beginEndColumnNames ?? (SqlEmit.Instance.ArgumentList(default(Sequence<SqlArgumentBase, SqlComma>), default(Comments))));
        }
        
        [ExcludeFromCodeCoverage()]
        internal Db2PeriodDefinition CreatePeriodDefinition(Db2Keyword period, SqlSystemBusinessTimeKeyword timeDefinition, SqlArgumentList beginEndColumnNames)
        {
            return new Db2PeriodDefinition(period, timeDefinition, beginEndColumnNames);
        }
        
        /// <summary>
        /// Null options become the empty sequence before Create is called;
        /// MaterializedQueryDefinition relies on this when it builds its fallback refreshable
        /// table.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public Db2RefreshableTable RefreshableTable(Sequence<Db2RefreshableTableOption> options = default)
        {
            return CreateRefreshableTable((options == null)?Sequence<Db2RefreshableTableOption>.Empty:options);
        }
    }
}
