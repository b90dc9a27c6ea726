using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using SparkKeywordKind = Miberia.Spark.Sql.Ast.Keyword;
using SparkPunctuatorKind = Miberia.Spark.Sql.Ast.Punctuator;
using HvTokens = Miberia.Hv.Sql.Parser.Tokens;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Miberia.Spark.Sql.Parser
{
    public partial class SparkParser : HvParser
    {
        /// <summary>
        /// Token kinds merged into the inherited ReservedFunctionNames by SetReservedFunctionNames;
        /// it is paired with SparkReservedFunctionNamesValues, which holds the same names as text,
        /// so an override of one should override the other to keep the two sets in step.
        /// </summary>
        protected virtual HashSet<int> SparkReservedFunctionNames { get; set; } = new HashSet<int>
        {
            Tokens._CONTAINS
        };

        /// <summary>
        /// Text counterpart of SparkReservedFunctionNames; the entry must match the token's name,
        /// as with CONTAINS here.
        /// </summary>
        protected virtual HashSet<string> SparkReservedFunctionNamesValues { get; set; } = new HashSet<string>
        {
            "CONTAINS"
        };

        protected bool IsDataSource = false;
        protected static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>
        {
            "--",
            "/*"
        };
        /// <summary>
        /// Keyword token kinds that IsIdent accepts as plain identifiers, checked by token.kind
        /// before the base rule is consulted; for example, a column named DESC, TAGS or PARQUET is
        /// taken as a name. The set mixes Spark and Hive token kinds.
        /// </summary>
        private HashSet<int> idents = new HashSet<int>
        {
            HvTokens._PARQUET,
            Tokens._ALL,
            Tokens._ALTER,
            Tokens._ARE,
            Tokens._ARRAY,
            Tokens._AT,
            Tokens._BETWEEN,
            Tokens._BIGINT,
            Tokens._BINARY,
            Tokens._BOOLEAN,
            Tokens._BOTH,
            Tokens._CASE,
            Tokens._CAST,
            Tokens._CHANGE,
            Tokens._CHAR,
            Tokens._CHECK,
            Tokens._CLUSTER,
            Tokens._COLLATE,
            Tokens._COMMIT,
            Tokens._CONSTRAINT,
            Tokens._CREATE,
            Tokens._CROSS,
            Tokens._CUBE,
            Tokens._CURRENT,
            Tokens._DBPROPERTIES,
            Tokens._DEC,
            Tokens._DECIMAL,
            Tokens._DEEP,
            Tokens._DEFAULT,
            Tokens._DELETE,
            Tokens._DESC,
            Tokens._DESCRIBE,
            Tokens._DOUBLE,
            Tokens._DROP,
            Tokens._ELSE,
            Tokens._ESCAPE,
            Tokens._EXCEPT,
            Tokens._EXISTS,
            Tokens._EXTERNAL,
            Tokens._FALSE,
            Tokens._FETCH,
            Tokens._FILTER,
            Tokens._FLOAT,
            Tokens._FOR,
            Tokens._FOREIGN,
            Tokens._FULL,
            Tokens._FUNCTION,
            Tokens._FUNCTIONS,
            Tokens._GLOBAL,
            Tokens._GROUP,
            Tokens._HAVING,
            Tokens._IF_,
            Tokens._ILIKE,
            Tokens._IMAGE,
            Tokens._INCLUDE,
            Tokens._INNER,
            Tokens._INSERT,
            Tokens._INT,
            Tokens._INTEGER,
            Tokens._INTERSECT,
            Tokens._INTERVAL,
            Tokens._INTO,
            Tokens._IS,
            Tokens._LATERAL,
            Tokens._LANGUAGE,
            Tokens._LEADING,
            Tokens._LEFT,
            Tokens._LIKE,
            Tokens._LOCAL,
            Tokens._LONG,
            Tokens._MASK,
            Tokens._MERGE,
            Tokens._MINUS,
            Tokens._NATURAL,
            Tokens._NO,
            Tokens._NOT,
            Tokens._NULL,
            Tokens._NUMERIC,
            Tokens._OF,
            Tokens._OFFSET,
            Tokens._ONLY,
            Tokens._OR,
            Tokens._ORDER,
            Tokens._OUTER,
            Tokens._OVER,
            Tokens._OVERLAPS,
            Tokens._OVERLAY,
            Tokens._PERCENTILE_CONT,
            Tokens._PERCENTILE_DISC,
            Tokens._PIVOT,
            Tokens._PLACING,
            Tokens._POSITION,
            Tokens._PRIMARY,
            Tokens._PURGE,
            Tokens._QUERY,
            Tokens._RANGE,
            Tokens._REAL,
            Tokens._RECOVER,
            Tokens._REFERENCE,
            Tokens._REFERENCES,
            Tokens._REMOVE,
            Tokens._RENAME,
            Tokens._REPLACE,
            Tokens._REVOKE,
            Tokens._RIGHT,
            Tokens._ROLLBACK,
            Tokens._ROLLUP,
            Tokens._ROW,
            Tokens._ROWS,
            Tokens._SELECT,
            Tokens._SCOPE,
            Tokens._SET,
            Tokens._SHALLOW,
            Tokens._SMALLINT,
            Tokens._START,
            Tokens._SQL,
            Tokens._SYNC,
            Tokens._TABLE,
            Tokens._TABLESAMPLE,
            Tokens._TAGS,
            HvTokens._TBLPROPERTIES,
            Tokens._THEN,
            Tokens._TIME,
            Tokens._TIMESTAMP,
            Tokens._TINYINT,
            Tokens._TRAILING,
            Tokens._TRUE,
            Tokens._TRUNCATE,
            Tokens._UNION,
            Tokens._UNIQUE,
            Tokens._UNKNOWN,
            HvTokens._UNSET,
            Tokens._UNPIVOT,
            Tokens._UPDATE,
            Tokens._USING,
            Tokens._VALUES,
            Tokens._VARCHAR,
            Tokens._WHEN,
            Tokens._WHERE,
            Tokens._WIDGET,
            Tokens._WINDOW,
            Tokens._WITH,
            Tokens._WITHIN
        };
        private static HashSet<int> NamesValidation = new HashSet<int>();
        /// <summary>
        /// Shared keyword mapper, assigned once in the static constructor and read by every
        /// To*Keyword helper and by ToSqlTypeAlias to map a token to a value of the requested
        /// keyword enum.
        /// </summary>
        private static SparkKeywordMapper mapper;
        private static FollowSet DDLFollows;
        private static FollowSet SemicolonSet;
        /// <summary>
        /// Token kinds that may begin a statement, filled once in the static constructor.
        /// </summary>
        private static StartSet StatementStart;
        private static readonly ExpectedTokenSetup EndExpect;
        /// <summary>
        /// Expectation for the ';' that ends a statement, assigned in the static constructor.
        /// </summary>
        private static readonly ExpectedTokenSetup SemicolonExpect;
        private static RecoverySetup CreateTableRecovery;
        private static RecoverySetup CreateDbSchemaRecovery;

        /// <summary>
        /// Added: the rules read mapper (keyword conversions), StatementStart (statement recovery) and
        /// SemicolonExpect (the statement terminator), but the first commit assigns none of them;
        /// written from those callers on the pattern of SqlParser's static constructor: the ANSI
        /// statement starts plus the Hive/Spark statements, and the semicolon expectation under this
        /// parser's own recovery code.
        /// </summary>
        static SparkParser()
        {
            // The mapper must be set here, before any instance exists, because the keyword helpers
            // call it without checking for null.
            mapper = SparkKeywordMapper.Instance;

            // Kinds are added one at a time to the builder and only turned into the final StartSet
            // once the loop has finished.
            StartSet.Builder start = default(StartSet.Builder);
            // Besides keywords, the list holds Tokens._IDENT and Tokens._LPAR, so a statement may
            // also begin with a bare identifier or an opening parenthesis.
            foreach (int kind in new[]
            {
                Tokens._ALLOCATE, Tokens._ALTER, Tokens._BEGIN, Tokens._CALL, Tokens._CASE, Tokens._CLOSE,
                Tokens._COLLECT, Tokens._CREATE, Tokens._DEALLOCATE, Tokens._DECLARE, Tokens._DELETE,
                Tokens._DROP, Tokens._EXEC, Tokens._EXECUTE, Tokens._FETCH, Tokens._FOR, Tokens._IDENT,
                Tokens._IF_, Tokens._INSERT, Tokens._LOOP, Tokens._MERGE, Tokens._OPEN, Tokens._POSITION,
                Tokens._PREPARE, Tokens._ROLLBACK, Tokens._SELECT, Tokens._LPAR, Tokens._WITH, Tokens._SET,
                Tokens._UPDATE, Tokens._WHILE,
                Tokens._ANALYZE, Tokens._CACHE, Tokens._DESC, Tokens._DESCRIBE, Tokens._LOAD,
                Tokens._OPTIMIZE, Tokens._REFRESH, Tokens._SHOW, Tokens._USE,
            })
            {
                start.Add(kind);
            }
            // Explicit conversion from the filled builder to the StartSet kept in the static
            // field.
            StatementStart = (StartSet)start;

            // Missing-semicolon expectation tied to the SCOLON token with display text ";"; it is
            // given an empty resume set.
            SemicolonExpect = new ExpectedTokenSetup(
                code: RecoveryErrorCodes._SEMICOLON_EXPECT,
                exprKind: "Semicolon",
                token: Tokens._SCOLON,
                tokenText: ";",
                resume: System.Collections.Immutable.ImmutableHashSet<int>.Empty);
        }

        /// <summary>
        /// The base constructor runs first and creates the inherited reserved-function sets, so
        /// they already exist when SetReservedFunctionNames edits them here.
        /// </summary>
        public SparkParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null,
            bool isDynamicSqlContext = false) :
            base(parsingErrorCustomizer, isDynamicSqlContext)
        {
            SetReservedFunctionNames();
        }

        public override bool IsSqlStart(Zenletia.Parsers.Coco.Token token)
        {
            return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
        }

        /// <summary>
        /// Adds the Spark reserved names and then removes ANSI ones that Spark does not treat as
        /// functions. Removal comes after the union, so a removed name stays out even if a Spark
        /// set listed it. Each token kind and its text are edited together to keep the paired sets
        /// parallel. HashSet.Remove on an absent item only returns false and UnionWith adds no
        /// duplicates, so a second call leaves the sets unchanged.
        /// </summary>
        protected void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(SparkReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(SparkReservedFunctionNamesValues);

            //La lista de Spark no contiene un reservado que si esta en la de Ansi SQL por lo cual debe ser removido 
            //Spark no lo trata como una función sino como una palabra reservada.
            ReservedFunctionNames.Remove(Tokens._CUBE);
            ReservedFunctionNamesValues.Remove("CUBE");

            // PERCENTILE_CONT, PERCENTILE_DISC, POSITION, ROLLUP and SET are dropped the same way;
            // all of them, like CUBE, also appear in idents, so they are accepted as identifiers.
            ReservedFunctionNames.Remove(Tokens._PERCENTILE_CONT);
            ReservedFunctionNamesValues.Remove("PERCENTILE_CONT");

            ReservedFunctionNames.Remove(Tokens._PERCENTILE_DISC);
            ReservedFunctionNamesValues.Remove("PERCENTILE_DISC");

            ReservedFunctionNames.Remove(Tokens._POSITION);
            ReservedFunctionNamesValues.Remove("POSITION");

            ReservedFunctionNames.Remove(Tokens._ROLLUP);
            ReservedFunctionNamesValues.Remove("ROLLUP");

            ReservedFunctionNames.Remove(Tokens._SET);
            ReservedFunctionNamesValues.Remove("SET");

        }

        /// <summary>
        /// Returns true at once for any kind in idents; every other token is decided by the
        /// inherited rule.
        /// </summary>
        protected override bool IsIdent(Zenletia.Parsers.Coco.Token token)
        {
            if (idents.Contains(token.kind))
            {
                return true;
            }
            return base.IsIdent(token);
        }

        /// <summary>
        /// Both scanner factories build the same Scanner type over the buffer, so either entry
        /// point scans input with the same rules.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Scanner(buffer);
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(
            Zenletia.Parsers.Coco.Buffer buffer) => new Scanner(buffer);

        /// <summary>
        /// Builds the USING node from the keyword token, wrapped as an ANSI Using atom, and the
        /// name that follows it.
        /// </summary>
        protected SparkUsing CreateUsing(Zenletia.Parsers.Coco.Token tk, SqlName nm) =>
            new SparkUsing(ToAtom(tk, AnsiKeyword.Using), nm);
        /// <summary>
        /// Every To*Keyword helper follows the same pattern: a null token, meaning the optional
        /// keyword was absent, gives null; otherwise the mapper converts the token to a value of
        /// the named enum, and the node keeps the token's original text plus metadata from
        /// CreateAtomMetadata.
        /// </summary>
        protected SparkAlterChangeKeyword ToAlterChangeKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            if (keyword != null)
            {
                const string typeName = nameof(SparkAlterChangeKeywords);
                return new SparkAlterChangeKeyword(keyword.val,
                mapper.GetKeyword<SparkAlterChangeKeywords>(keyword, typeName),
                                   ref CreateAtomMetadata(keyword));
            }
            return null;
        }

        /// <summary>
        /// Same pattern as ToAlterChangeKeyword, mapped to SparkSetDropKeywords.
        /// </summary>
        protected SparkSetDropKeyword ToSetDropKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            if (keyword != null)
            {
                const string typeName = nameof(SparkSetDropKeywords);
                return new SparkSetDropKeyword(keyword.val,
                mapper.GetKeyword<SparkSetDropKeywords>(keyword, typeName),
                                   ref CreateAtomMetadata(keyword));
            }
            return null;
        }

        /// <summary>
        /// Same pattern, mapped to SparkTablesViewsKeywords.
        /// </summary>
        protected SparkTablesViewsKeyword ToTablesViewsKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            if (keyword != null)
            {
                const string typeName = nameof(SparkTablesViewsKeywords);
                return new SparkTablesViewsKeyword(keyword.val,
                mapper.GetKeyword<SparkTablesViewsKeywords>(keyword, typeName),
                                   ref CreateAtomMetadata(keyword));
            }
            return null;
        }

        /// <summary>
        /// Same pattern, mapped to SparkDatabaseSchemaKeywords.
        /// </summary>
        protected SparkDatabaseSchemaKeyword ToDatabaseSchemaKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            if (keyword != null)
            {
                const string typeName = nameof(SparkDatabaseSchemaKeywords);
                return new SparkDatabaseSchemaKeyword(keyword.val,
                mapper.GetKeyword<SparkDatabaseSchemaKeywords>(keyword, typeName),
                                   ref CreateAtomMetadata(keyword));
            }
            return null;
        }

        /// <summary>
        /// Same pattern; the enum looked up is SparkDescribeKeywords while the node built is
        /// SparkDescOrDescribeKeyword, so one node type covers both DESC and DESCRIBE.
        /// </summary>
        protected SparkDescOrDescribeKeyword ToDescribeKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            if (keyword != null)
            {
                const string typeName = nameof(SparkDescribeKeywords);
                return new SparkDescOrDescribeKeyword(keyword.val,
                mapper.GetKeyword<SparkDescribeKeywords>(keyword, typeName),
                                   ref CreateAtomMetadata(keyword));
            }
            return null;
        }

        /// <summary>
        /// Pairs a parsed statement with its terminating semicolon, wrapped as an ANSI Semicolon
        /// punctuator atom.
        /// </summary>
        protected virtual SparkStat CreateLanguageStatement(ISqlStatement stat, Zenletia.Parsers.Coco.Token semicolon) =>
            new SparkStat(stat, ToAtom(semicolon, AnsiPunctuator.Semicolon));

        /// <summary>
        /// Builds the Spark SELECT EXCEPT clause from the EXCEPT token and the argument list it
        /// excludes.
        /// </summary>
        protected SparkSelectExceptClause CreateSelectExceptClause(Zenletia.Parsers.Coco.Token ecTk, SqlArgumentList arguments) =>
            new SparkSelectExceptClause(ToAtom(ecTk, AnsiKeyword.Except), arguments);

        /// <summary>
        /// Tries the Spark alias enum first; a result equal to the enum's default value is read as
        /// "not a Spark alias", and the token then falls through to the inherited mapping.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Zenletia.Parsers.Coco.Token tk)
        {
            const string typeName = nameof(SparkTypeAlias);
            SparkTypeAlias sqlKeyword = mapper.GetKeyword<SparkTypeAlias>(tk, typeName);
            if (sqlKeyword != default(SparkTypeAlias))
                return new SparkTypeAliasKeyword(tk.val, sqlKeyword, ref CreateAtomMetadata(tk));

            return base.ToSqlTypeAlias(tk);
        }

        /// <summary>
        /// Wraps an already-built table contents source as a Spark option node.
        /// </summary>
        protected virtual SparkTableContentsSourceOption CreateTableContentsSourceOption(SqlTableContentsSource tcs) =>
            new SparkTableContentsSourceOption(tcs);
        /// <summary>
        /// Builds SET OWNER TO from its three keyword tokens, each wrapped as an ANSI keyword atom,
        /// plus the new owner's name.
        /// </summary>
        protected virtual SparkSetOwnerTo CreateOwnerTo(Zenletia.Parsers.Coco.Token tkset, Zenletia.Parsers.Coco.Token tkowner, Zenletia.Parsers.Coco.Token tkto,
            SqlName newOwnerName)
        {
            return new SparkSetOwnerTo(ToAtom(tkset, AnsiKeyword.Set), ToAtom(tkowner, AnsiKeyword.Owner), ToAtom(tkto, AnsiKeyword.To), newOwnerName);
        }

        /// <summary>
        /// The WHERE and ZORDER clauses are optional parts of OPTIMIZE, so both are wrapped with
        /// Option.New rather than stored directly.
        /// </summary>
        private SparkOptimize CreateOptimize(Zenletia.Parsers.Coco.Token opt, SqlName name, SqlWhereClause whr, SparkZOrderClause zOrd)
                                => new SparkOptimize(ToAtom(opt, SparkKeywordKind.Optimize),
                                                     name,
                                                     Option.New(whr),
                                                     Option.New(zOrd));

        /// <summary>
        /// ToCommaSeq pairs the column names with their separators; for ZORDER BY (a, b) the list
        /// holds two names and one comma token.
        /// </summary>
        private SparkZOrderClause CreateZOrderClause(Zenletia.Parsers.Coco.Token zOrd,
                                                     Zenletia.Parsers.Coco.Token by,
                                                     Zenletia.Parsers.Coco.Token lp,
                                                     IList<SqlName> columns,
                                                     IList<Zenletia.Parsers.Coco.Token> commas,
                                                     Zenletia.Parsers.Coco.Token rp)
                                => new SparkZOrderClause(ToAtom(zOrd, SparkKeywordKind.ZOrder),
                                                         ToAtom(by, AnsiKeyword.By),
                                                         ToAtom(lp, AnsiPunctuator.Lpar),
                                                         ToCommaSeq(columns, commas),
                                                         ToAtom(rp, AnsiPunctuator.Rpar));

        /// <summary>
        /// Chosen over the inherited ANSI overload when the caller passes a SparkKeywordKind. A
        /// null token yields null; otherwise a fresh default metadata value is passed by ref for
        /// CreateAtomMetadata to fill.
        /// </summary>
        protected SparkKeyword ToAtom(Zenletia.Parsers.Coco.Token alias, SparkKeywordKind kind)
        {
            if (alias == null)
                return null;
            AtomMetadata atomMetadata = default;
            return new SparkKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref atomMetadata));
        }

        /// <summary>
        /// Same as the keyword overload, for Spark punctuator kinds.
        /// </summary>
        protected SparkPunctuator ToAtom(Zenletia.Parsers.Coco.Token tk, SparkPunctuatorKind kind)
        {
            if (tk == null)
                return null;
            AtomMetadata atomMetadata = default;
            return new SparkPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, ref atomMetadata));
        }

        /// <summary>
        /// Quoted multi-line identifiers are routed to ToMultiLineAtom; every other non-null token
        /// becomes a SparkIdent built from its text and metadata.
        /// </summary>
        protected virtual SqlIdent ToAtom(Zenletia.Parsers.Coco.Token tk)
        {
            if (tk == null)
                return null;
            AtomMetadata atomMetadata = default;
            if (tk.kind != Tokens._QUOTEDMULTILINEIDENTIFIER)
                return new SparkIdent(tk.val, ref CreateAtomMetadata(tk, ref atomMetadata));
            return ToMultiLineAtom(tk);
        }
        /// <summary>
        /// Wraps the FOR, ALL and COLUMNS tokens as ANSI keyword atoms and keeps the column name
        /// list as given.
        /// </summary>
        protected virtual SparkForClause CreateForClause(Zenletia.Parsers.Coco.Token tkfor,
                                                         Zenletia.Parsers.Coco.Token tkall,
                                                         Zenletia.Parsers.Coco.Token tkcolumns,
                                                         SqlNameList nameList)
        {
            return new SparkForClause(ToAtom(tkfor , AnsiKeyword.For),
                                      ToAtom(tkall , AnsiKeyword.All),
                                      ToAtom(tkcolumns , AnsiKeyword.Columns),
                                      nameList);
        }

        /// <summary>
        /// NOSCAN keyword atom, one of the two alternatives CreateComputeStatisticsOptions accepts.
        /// </summary>
        protected virtual SparkKeyword CreateNoscanKeyword(Zenletia.Parsers.Coco.Token noscan) => ToAtom(noscan, SparkKeywordKind.Noscan);

        /// <summary>
        /// The Choice holds either a NOSCAN keyword or a FOR clause, so the options node carries
        /// exactly one of the two.
        /// </summary>
        protected virtual SparkComputeStatisticsOptions CreateComputeStatisticsOptions(Choice<SparkKeyword,SparkForClause> computeStatisticsOptions) 
                        => new SparkComputeStatisticsOptions(computeStatisticsOptions);

        /// <summary>
        /// Joins the COMPUTE and STATISTICS keyword atoms with the options built by
        /// CreateComputeStatisticsOptions.
        /// </summary>
        protected virtual SparkComputeStatistics CreateComputeStatistics(Zenletia.Parsers.Coco.Token tkcompute, Zenletia.Parsers.Coco.Token tkstatistics,
                                                  SparkComputeStatisticsOptions computeStatisticsOptions)
                        => new SparkComputeStatistics(ToAtom(tkcompute , AnsiKeyword.Compute),
                                                      ToAtom(tkstatistics , AnsiKeyword.Statistics),
                                                      computeStatisticsOptions);

        /// <summary>
        /// Builds ANALYZE TABLE from its two keyword tokens, the table name, the partition clause
        /// and the COMPUTE STATISTICS node, in source order.
        /// </summary>
        protected virtual SparkAnalyzeTable CreateAnalyzeTable(Zenletia.Parsers.Coco.Token tkanalyze, Zenletia.Parsers.Coco.Token tktable,
                                                               SqlName name, HvPartitionClause partitionClause, SparkComputeStatistics computeStatistics)
                        => new SparkAnalyzeTable(ToAtom(tkanalyze , AnsiKeyword.Analyze),
                                                 ToAtom(tktable , AnsiKeyword.Table),
                                                 name,
                                                 partitionClause,
                                                 computeStatistics);

        /// <summary>
        /// OPTIONS list: the Spark Options keyword, both parentheses as ANSI punctuators, and the
        /// options paired with their comma tokens by ToCommaSeq.
        /// </summary>
        protected virtual SparkOptions CreateOptions(Zenletia.Parsers.Coco.Token options, Zenletia.Parsers.Coco.Token Lpar,
                                                     IList<ISqlDdlOption> optionsList, IList<Zenletia.Parsers.Coco.Token> commas, 
                                                     Zenletia.Parsers.Coco.Token Rpar)
                        => new SparkOptions(ToAtom(options, SparkKeywordKind.Options),
                                            ToAtom(Lpar , AnsiPunctuator.Lpar),
                                            ToCommaSeq(optionsList, commas),
                                            ToAtom(Rpar, AnsiPunctuator.Rpar));

        /// <summary>
        /// Same pattern as the other To*Keyword helpers, mapped to SparkShallowDeepKeywords.
        /// </summary>
        protected SparkShallowDeepKeyword ToShallowDeepKeyword(Zenletia.Parsers.Coco.Token keyword)
        {
            if (keyword != null)
            {
                const string typeName = nameof(SparkShallowDeepKeywords);
                return new SparkShallowDeepKeyword(keyword.val,
                mapper.GetKeyword<SparkShallowDeepKeywords>(keyword, typeName),
                                   ref CreateAtomMetadata(keyword));
            }
            return null;
        }

        /// <summary>
        /// Combines the already-mapped SHALLOW/DEEP keyword, the CLONE atom and the source table
        /// name.
        /// </summary>
        protected SparkTableCloneClause CreateCloneClause(SparkShallowDeepKeyword kwClause, 
            Zenletia.Parsers.Coco.Token tkClone, SqlName sourceTable)
                        => new SparkTableCloneClause(kwClause, ToAtom(tkClone , AnsiKeyword.Clone), sourceTable);

        /// <summary>
        /// Builds the Spark insert body from the OVERWRITE and TABLE tokens and the target and
        /// source table names.
        /// </summary>
        protected virtual SqlInsertStatementBody CreateInsertStatementBody(Zenletia.Parsers.Coco.Token overWrite, SqlName nameTargetTable,
                                 Zenletia.Parsers.Coco.Token table, SqlName nameSourceTable)
                        => new SparkInsertStatementBody(ToAtom(overWrite , AnsiKeyword.Overwrite),
                                                        nameTargetTable,
                                                        ToAtom(table , AnsiKeyword.Table),
                                                        nameSourceTable);

        /// <summary>
        /// The operator token must be non-null, because its text is read directly; the node keeps
        /// that original text along with the caller's operator enum, then joins both operands.
        /// </summary>
        protected SparkExpr CreateBinaryExpr(SqlExpr left, 
                                             Zenletia.Parsers.Coco.Token op, 
                                             SqlExpr right, 
                                             Miberia.Spark.Sql.Ast.BinaryOperator binaryOperator)
        {
            var binOp = new SparkBinaryOperator(op.val, binaryOperator, ref CreateAtomMetadata(op));
            return new SparkBinaryExpr(left, binOp, right);
        }

        /// <summary>
        /// Partition clauses are paired with their separating commas by ToCommaSeq, and the PURGE
        /// token is wrapped as an ANSI keyword atom.
        /// </summary>
        protected virtual SparkDropPartition CreateDropPartition(SqlIfNotExists ifExists, IList<HvPartitionClause> values, 
                                                                IList <Zenletia.Parsers.Coco.Token> commas0, 
                                                                Zenletia.Parsers.Coco.Token tkPurge) 
                        => new SparkDropPartition(ifExists,
                                                  ToCommaSeq(values, commas0),
                                                  ToAtom(tkPurge , AnsiKeyword.Purge));
    }
}
