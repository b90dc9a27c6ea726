/*
 * Extends the ANSI SQL parser for Spark SQL by plugging in a Spark scanner, widening which tokens
 * start a statement or count as identifiers, and adjusting the reserved function name sets once
 * during construction. The rest of the class is factories that turn scanner tokens and
 * already-built sub-nodes into Spark AST nodes. Each token is wrapped as an atom with its metadata
 * through a ToAtom overload. Keyword tokens that belong to a Spark keyword family are resolved
 * through one static SparkKeywordMapper shared by every instance, keyed by the target enum's type
 * name.
 */
#nullable enable

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;
using Keyword = Snowflake.CodeModeling.Spark.Sql.AST.Keyword;
using Punctuator = Snowflake.CodeModeling.Spark.Sql.AST.Punctuator;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : SqlParser
    {
        protected bool IsDataSource;
        /// <summary>
        /// Compared against the token's text, not its kind, using the default ordinal comparer, so
        /// the match is case-sensitive: "SELECT" hits this set while "select" does not and is left
        /// to the base check in IsSqlStart.
        /// </summary>
        protected static readonly HashSet<string> SqlDataStartTokens = new()
        {
            "ADD",
            "ALTER",
            "ANALYZE",
            "CACHE",
            "CLEAR",
            "COMMENT",
            "CREATE",
            "DESC",
            "DESCRIBE",
            "DROP",
            "EXPLAIN",
            "FUNCTION",
            "LIST",
            "RECOVER",
            "REFRESH",
            "REMOVE",
            "REPLACE",
            "SET",
            "SHOW",
            "START",
            "TRUNCATE",
            "UNCACHE",
            "WITH",
            "MERGE",
            "INSERT",
            "SELECT",
            "UPDATE"
        };

        /// <summary>
        /// Token kinds merged into the base ReservedFunctionNames by SetReservedFunctionNames. It
        /// is virtual and read from the constructor, so a subclass override takes effect there. The
        /// override should stay in step with SparkReservedFunctionNamesValues.
        /// </summary>
        protected virtual HashSet<int> SparkReservedFunctionNames { get; set; } = new()
        {
            Tokens._CONTAINS
        };

        /// <summary>
        /// Text counterpart of SparkReservedFunctionNames, merged into ReservedFunctionNamesValues.
        /// Each kind added there has its upper-case spelling here, so the kind set and the text set
        /// describe the same names.
        /// </summary>
        protected virtual HashSet<string> SparkReservedFunctionNamesValues { get; set; } = new()
        {
            "CONTAINS"
        };

        private static HashSet<int> NamesValidation = new HashSet<int>()
            {
                Tokens._ALL,
                Tokens._ALTER,
                Tokens._ARE,
                Tokens._ARRAY,
                Tokens._AS,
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
                Tokens._SET,
                Tokens._SHALLOW,
                Tokens._SMALLINT,
                Tokens._START,
                Tokens._SQL,
                Tokens._SYNC,
                Tokens._TABLE,
                Tokens._TABLESAMPLE,
                Tokens._TAGS,
                Tokens._TBLPROPERTIES,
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
                Tokens._UNSET,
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
                Tokens._WITHIN,
            };

        /// <summary>
        /// Static and shared by all parser instances, so every keyword conversion below, including
        /// ToSqlTypeAlias, goes through the same mapping.
        /// </summary>
        private static SparkKeywordMapper mapper = new();

        private static FollowSet DDLFollows;
        private static FollowSet SemicolonSet;
        private static StartSet StatementStart;
        private static readonly ExpectedTokenSetup EndExpect;
        private static readonly ExpectedTokenSetup SemicolonExpect;
        private static RecoverySetup CreateTableRecovery;
        private static RecoverySetup CreateDbSchemaRecovery;

        /// <summary>
        /// Per-instance set of keyword token kinds that IsIdent accepts as identifiers before
        /// asking the base rule. Adding a kind here lets that keyword appear wherever the grammar
        /// asks IsIdent for a name.
        /// </summary>
        private HashSet<int> idents = new HashSet<int>()
            {
                Tokens._ALL,
                Tokens._ALTER,
                Tokens._ARE,
                Tokens._ARRAY,
                Tokens._AS,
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
                Tokens._SET,
                Tokens._SHALLOW,
                Tokens._SMALLINT,
                Tokens._START,
                Tokens._SQL,
                Tokens._SYNC,
                Tokens._TABLE,
                Tokens._TABLESAMPLE,
                Tokens._TAGS,
                Tokens._TBLPROPERTIES,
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
                Tokens._UNSET,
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
                Tokens._WITHIN,
            };

        /// <summary>
        /// The optional customizer goes straight to the base parser. The only Spark-specific step
        /// is the reserved-name adjustment.
        /// </summary>
        public SparkParser(ISqlParsingErrorMessageCustomizer? parsingErrorCustomizer = null) : base(parsingErrorCustomizer)
        {
            // Runs after the base constructor has finished, so the Spark additions and removals
            // are applied on top of whatever the base sets hold at that moment.
            SetReservedFunctionNames();
        }

        /// <summary>
        /// True when the token text is one of the Spark statement openers, otherwise the base
        /// decides. For example, a token with text "SHOW" returns true without consulting the base.
        /// "OPTIMIZE" is not in the set, so the base check gives the answer for it.
        /// </summary>
        public override bool IsSqlStart(Token token) => SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);

        /// <summary>
        /// Unions the Spark names into both base sets first, then removes a fixed group of names.
        /// Because the removals come after the union, a removed name stays out even if a subclass's
        /// Spark sets list it. Each removal is done on both the kind set and the text set, so they
        /// stay consistent. Removing a name that is not present is a no-op.
        /// </summary>
        protected void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(SparkReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(SparkReservedFunctionNamesValues);
            //These methods should be removed from ReservedFunctionNames to not interfere non special methods when parsing 
            ReservedFunctionNames.Remove(Tokens._CUBE);
            ReservedFunctionNamesValues.Remove("CUBE");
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
        /// Can only widen the base notion of an identifier, never narrow it. A token whose kind is
        /// in idents, such as a TABLE keyword, returns true immediately. Every other token falls
        /// through to the base rule unchanged.
        /// </summary>
        protected override bool IsIdent(Token token)
        {            
            if (idents.Contains(token.kind))
            {
                return true;
            }           
            return base.IsIdent(token);
        }

        /// <summary>
        /// Both scanner factories build the same Spark Scanner over the given buffer, each call
        /// creating a fresh instance. Two overrides are needed because the two base hierarchies
        /// declare their scanner with different types.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer) => new Scanner(buffer);

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer) => new Scanner(buffer);

        /// <summary>
        /// The USING token becomes an ANSI Using keyword atom. The name node is passed through
        /// unchanged.
        /// </summary>
        protected SparkUsing CreateUsing(Token tk, Miberia.AnsiSql.AST.SqlName nm) => new SparkUsing(ToAtom(tk, AnsiKeyword.Using), nm);

        /// <summary>
        /// A null token yields null; the null-forgiving operator only silences the nullable
        /// warning, so callers must expect null for an absent optional keyword. Otherwise the
        /// mapper resolves the token into the SparkAlterChangeKeywords enum, looked up by the
        /// enum's type name. The original token text is kept alongside the resolved value.
        /// </summary>
        protected SparkAlterChangeKeyword ToAlterChangeKeyword(Token keyword)
        {
            if (keyword != null)
            {
                var rkName = typeof(SparkAlterChangeKeywords).Name;

                return new SparkAlterChangeKeyword(keyword.val, mapper.GetKeyword<SparkAlterChangeKeywords>(keyword, rkName),
                                                  ref CreateAtomMetadata(keyword, out _));
            }
            return null!;
        }

        /// <summary>
        /// Same null-in, null-out conversion, resolving against SparkSetDropKeywords.
        /// </summary>
        protected SparkSetDropKeyword ToSetDropKeyword(Token keyword)
        {
            if (keyword != null)
            {
                var rkName = typeof(SparkSetDropKeywords).Name;

                return new SparkSetDropKeyword(keyword.val, mapper.GetKeyword<SparkSetDropKeywords>(keyword, rkName),
                                               ref CreateAtomMetadata(keyword, out _));
            }
            return null!;
        }

        /// <summary>
        /// Same pattern, resolving against SparkTablesViewsKeywords.
        /// </summary>
        protected SparkTablesViewsKeyword ToTablesViewsKeyword(Token keyword)
        {
            if (keyword != null)
            {
                var rkName = typeof(SparkTablesViewsKeywords).Name;

                return new SparkTablesViewsKeyword(keyword.val, mapper.GetKeyword<SparkTablesViewsKeywords>(keyword, rkName),
                                                   ref CreateAtomMetadata(keyword, out _));
            }
            return null!;
        }

        /// <summary>
        /// Same pattern, resolving against SparkDatabaseSchemaKeywords.
        /// </summary>
        protected SparkDatabaseSchemaKeyword ToDatabaseSchemaKeyword(Token keyword)
        {
            if (keyword != null)
            {
                var rkName = typeof(SparkDatabaseSchemaKeywords).Name;

                return new SparkDatabaseSchemaKeyword(keyword.val, mapper.GetKeyword<SparkDatabaseSchemaKeywords>(keyword, rkName),
                                                      ref CreateAtomMetadata(keyword, out _));
            }
            return null!;
        }

        /// <summary>
        /// Resolves against the SparkDescribeKeywords enum but produces a
        /// SparkDescOrDescribeKeyword node. Both DESC and DESCRIBE spellings therefore share one
        /// node type, with the token text preserved.
        /// </summary>
        protected SparkDescOrDescribeKeyword ToDescribeKeyword(Token keyword)
        {
            if (keyword != null)
            {
                var rkName = typeof(SparkDescribeKeywords).Name;

                return new SparkDescOrDescribeKeyword(keyword.val, mapper.GetKeyword<SparkDescribeKeywords>(keyword, rkName),
                                                      ref CreateAtomMetadata(keyword, out _));
            }
            return null!;
        }
        /// <summary>
        /// Pairs a parsed statement with its terminating semicolon atom. Virtual, so a subclass can
        /// produce a different statement wrapper.
        /// </summary>
        protected virtual SparkStat CreateLanguageStatement(ISqlStatement stat, Token semicolon) => new SparkStatement(stat, ToAtom(semicolon, AnsiPunctuator.Semicolon));

        /// <summary>
        /// The pivot expressions and their separating commas arrive as two parallel lists and are
        /// combined by ToCommaSeq. The FOR column list and the IN clause are nodes that were
        /// already built.
        /// </summary>
        protected SparkPivot CreatePivot(Token pv, Token lp, IList<SqlExpr> items, IList<Token> commas,
                                         Token fr, SparkPivotColumnList cls, SparkPivotInClause inCl, Token rp)
            => new(ToAtom(pv, AnsiKeyword.Pivot), ToAtom(lp, AnsiPunctuator.Lpar), ToCommaSeq(items, commas), ToAtom(fr, AnsiKeyword.For), cls, inCl, ToAtom(rp, AnsiPunctuator.Rpar));

        /// <summary>
        /// Builds the IN (...) part of a pivot, combining values and commas the same way as
        /// CreatePivot.
        /// </summary>
        protected SparkPivotInClause CreatePivotInClause(Token inTk, Token lp, IList<SqlExpr> items, IList<Token> commas, Token rp)
            => new(ToAtom(inTk, AnsiKeyword.In), ToAtom(lp, AnsiPunctuator.Lpar), ToCommaSeq(items, commas), ToAtom(rp, AnsiPunctuator.Rpar));

        /// <summary>
        /// Wraps the EXCEPT token and the already-parsed argument list of excluded select items.
        /// </summary>
        protected SparkSelectExceptClause CreateSelectExceptClause(Token ecTk, Miberia.AnsiSql.AST.SqlArgumentList arguments)
            => new(ToAtom(ecTk, AnsiKeyword.Except), arguments);

        protected SparkPivotColumnName CreatePivotColumnName(Miberia.AnsiSql.AST.SqlName nm) => new(nm);

        protected SparkPivotColumnNameList CreatePivotColumnNameList(Miberia.AnsiSql.AST.SqlColumnNameList cls) => new(cls);

        /// <summary>
        /// Every token given here becomes a delimited identifier, whatever its kind.
        /// </summary>
        private SparkName CreateName(Token id) => new SparkName(ToDelimitedIdent(id));

        /// <summary>
        /// Unlike the ToAtom overloads, there is no null check: id.val is read directly, so callers
        /// must pass a real token.
        /// </summary>
        private SparkIdent ToDelimitedIdent(Token id) => new SparkDelimitedIdent(id.val, ref CreateAtomMetadata(id, out _));

        /// <summary>
        /// Uses the literal enum name "SparkTypeAlias" as the mapper key. When the mapper yields
        /// Undefined, the token is not a Spark-specific alias and the base type alias conversion
        /// handles it. Otherwise a Spark alias node is built with the token text.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            var t = mapper.GetKeyword<SparkTypeAlias>(tk, "SparkTypeAlias");

            return t == SparkTypeAlias.Undefined ? base.ToSqlTypeAlias(tk) : new SparkTypeAliasKeyword(tk.val, t, ref CreateAtomMetadata(tk, out _));
        }

        protected virtual SparkTableContentsSourceOption CreateTableContentsSourceOption(Miberia.AnsiSql.AST.SqlTableContentsSource tcs) => new(tcs);

        /// <summary>
        /// Builds the SET OWNER TO clause from its three keyword tokens and the new owner's name.
        /// </summary>
        protected virtual SparkSetOwnerTo CreateOwnerTo(Token tkset, Token tkowner, Token tkto, Miberia.AnsiSql.AST.SqlName newOwnerName) =>
            new(ToAtom(tkset, AnsiKeyword.Set), ToAtom(tkowner, AnsiKeyword.Owner), ToAtom(tkto, AnsiKeyword.To), newOwnerName);

        /// <summary>
        /// Builds the OPTIMIZE statement. The WHERE and ZORDER BY parts go through Option.New
        /// because the node stores them as optional values rather than bare references.
        /// </summary>
        private SparkStat CreateOptimize(Token opt, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlWhereClause whr, SparkZOrderClause zOrd) =>
            new SparkOptimize(ToAtom(opt, Keyword.Optimize),
                              name,
                              Option.New(whr),
                              Option.New(zOrd));

        /// <summary>
        /// Builds the ZORDER BY clause: the column names and their commas arrive as parallel lists
        /// and are combined by ToCommaSeq, then wrapped in the parenthesis atoms.
        /// </summary>
        private SparkZOrderClause CreateZOrderClause(Token zOrd, Token by, Token lp, IList<Miberia.AnsiSql.AST.SqlName> columns, IList<Token> commas, Token rp) =>
            new SparkZOrderClause(ToAtom(zOrd, Keyword.ZOrder), ToAtom(by, AnsiKeyword.By), ToAtom(lp, AnsiPunctuator.Lpar),
                                  ToCommaSeq(columns, commas), ToAtom(rp, AnsiPunctuator.Rpar));

        /// <summary>
        /// Spark-specific keyword atom. It keeps the token's own text together with the given kind,
        /// and returns null for a missing token so optional keywords can be passed straight
        /// through.
        /// </summary>
        protected SparkKeyword ToAtom(Token? alias, Keyword kind) => alias != null ?
                                                                    new SparkKeyword(alias.val, kind, ref CreateAtomMetadata(alias, out _)) :
                                                                    null!;

        /// <summary>
        /// Punctuator counterpart of the keyword overload. It null-checks the token even though the
        /// parameter is not declared nullable.
        /// </summary>
        protected SparkPunctuator ToAtom(Token tk, Punctuator kind) => tk != null ?
                                                                        new SparkPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, out _)) :
                                                                        null!;

        /// <summary>
        /// A quoted multi-line identifier is handed to ToMultiLineAtom. Any other token becomes a
        /// plain SparkIdent with its text. A null token returns default, which is null for this
        /// reference type.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlIdent ToAtom(Token tk)
        {
            if (tk != null)
            {
                return tk.kind == Tokens._QUOTEDMULTILINEIDENTIFIER
                    ? ToMultiLineAtom(tk)
                    : new SparkIdent(tk.val, ref CreateAtomMetadata(tk, out _));
            }
            return default!;
        }

        /// <summary>
        /// Combines the PARTITION keyword, the parentheses and the comma-separated partition
        /// expressions into one clause.
        /// </summary>
        protected virtual SparkPartitionClause CreatePartitionClause(Token partition, Token lpar, IList<SqlExpr> expr, IList<Token> commas, Token rpar) =>
            new(ToAtom(partition, AnsiKeyword.Partition), ToAtom(lpar, AnsiPunctuator.Lpar), ToCommaSeq(expr, commas), ToAtom(rpar, AnsiPunctuator.Rpar));

        /// <summary>
        /// The node keeps the FOR, ALL and COLUMNS tokens and a name list side by side. Which of
        /// them are present depends on the form of the clause that was parsed.
        /// </summary>
        protected virtual SparkForClause CreateForClause(Token tkfor, Token tkall, Token tkcolumns, Miberia.AnsiSql.AST.SqlNameList nameList) =>
            new(ToAtom(tkfor, AnsiKeyword.For), ToAtom(tkall, AnsiKeyword.All), ToAtom(tkcolumns, AnsiKeyword.Columns), nameList);

        /// <summary>
        /// Uses the Spark keyword overload, so a null token yields a null keyword.
        /// </summary>
        protected virtual SparkKeyword CreateNoscanKeyword(Token noscan) => ToAtom(noscan, Keyword.Noscan);

        /// <summary>
        /// The options hold exactly one of two alternatives: the NOSCAN keyword or a FOR clause.
        /// </summary>
        protected virtual SparkComputeStatisticsOptions CreateComputeStatisticsOptions(Choice<SparkKeyword, SparkForClause> computeStatisticsOptions) =>
            new(computeStatisticsOptions);

        /// <summary>
        /// Combines COMPUTE and STATISTICS with the options node built by
        /// CreateComputeStatisticsOptions.
        /// </summary>
        protected virtual SparkComputeStatistics CreateComputeStatistics(Token tkcompute, Token tkstatistics, SparkComputeStatisticsOptions computeStatisticsOptions) =>
            new(ToAtom(tkcompute, AnsiKeyword.Compute), ToAtom(tkstatistics, AnsiKeyword.Statistics), computeStatisticsOptions);
    }
}
