/*
 * Extends an ANSI SQL parser with a dialect front end. It swaps in its own scanner, lets extra
 * keyword token kinds act as identifiers, and reshapes the reserved-function-name sets when each
 * parser is built. Factory helpers turn raw tokens into typed AST atoms that carry the token text,
 * a mapped enum value and metadata from CreateAtomMetadata. An absent optional token yields a null
 * atom, so optional grammar parts flow into node constructors as null. Dialect keyword enums are
 * resolved through one static mapper, keyed by the enum type's name.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST.Enums;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.Sql.KeywordMapping;
using System.Collections.Generic;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser : SqlParser
    {
        /// <summary>
        /// Shared by all parser instances. Each keyword helper below passes the target enum type's
        /// name to GetKeyword so the token is resolved within that enum.
        /// </summary>
        static BQKeywordMapper mapper;

        static FollowSet SemicolonSet;
        static StartSet StatementStart;
        static readonly ExpectedTokenSetup EndExpect;
        static readonly ExpectedTokenSetup SemicolonExpect;
        static RecoverySetup CreateTableRecovery;
        static RecoverySetup CreateMaterializedViewRecovery;
        static RecoverySetup CreateFunctionRecovery;
        static RecoverySetup CreateExternalTableRecovery;
        static StartSet IfStart;
        static RecoverySetup IfStatRecovery;


        /// <summary>
        /// Compared against token text (token.val), not token kind, so membership depends on the
        /// exact spelling the scanner produced.
        /// </summary>
        protected static readonly HashSet<string> SqlDataStartTokens;
        static HashSet<int> NamesValidation;

        /// <summary>
        /// Token kinds that IsIdent accepts as identifiers even though the scanner gives them
        /// keyword kinds. Some kinds, such as _IF_ and _OFFSET, also appear in
        /// BQReservedFunctionNames, so one kind can be both an identifier and a reserved function
        /// name.
        /// </summary>
        HashSet<int> idents = new HashSet<int>()
        { 
            Tokens._ABSENT, Tokens._ALL, Tokens._ALTER, Tokens._ALLOCATE, Tokens._ANALYZE, Tokens._APPLY, Tokens._ARE, Tokens._ASYMMETRIC, Tokens._ATOMIC, Tokens._ATTACH, Tokens._ATTRIBUTE,
            Tokens._BIGDECIMAL, Tokens._BIGINT, Tokens._BIGNUMERIC, Tokens._BINARY, Tokens._BLOB, Tokens._BOOLEAN, Tokens._BOTH, Tokens._BREAK, Tokens._BYTEINT, Tokens._BYTES,
            Tokens._CALL, Tokens._CALLED, Tokens._CHAR, Tokens._CHARACTER, Tokens._CHECK, Tokens._CLOB, Tokens._CLONE, Tokens._CLOSE, Tokens._CLUSTER, Tokens._COMMIT, Tokens._COMPUTE, Tokens._CONCAT, Tokens._CONDITION, Tokens._CONNECT, Tokens._CONSTRAINT, Tokens._COPY_, Tokens._CORRESPONDING, Tokens._CUBE, Tokens._CURRENT,
            Tokens._DEALLOCATE, Tokens._DEBUG, Tokens._DEC, Tokens._DECFLOAT, Tokens._DECIMAL, Tokens._DECLARE, Tokens._DELETE, Tokens._DESCRIBE, Tokens._DETACH, Tokens._DETERMINISTIC, Tokens._DISABLE, Tokens._DISCONNECT, Tokens._DO, Tokens._DROP, Tokens._DOUBLE,
            Tokens._EACH, Tokens._ELSEIF, Tokens._EMPTY, Tokens._ENABLE, Tokens._EVERY, Tokens._EXEC, Tokens._EXECUTE, Tokens._EXIT, Tokens._EXTERNAL,
            Tokens._FILE, Tokens._FILTER, Tokens._FIRST_VALUE, Tokens._FLOAT, Tokens._FOREIGN, Tokens._FUNCTION,
            Tokens._GET, Tokens._GLOBAL, Tokens._GOTO, Tokens._GROUP, Tokens._GROUPS,
            Tokens._IF_, Tokens._INCLUDE, Tokens._INDICATOR, Tokens._INLINE, Tokens._INSERT, Tokens._INT, Tokens._INTEGER, Tokens._ITERATE,
            Tokens._JS, Tokens._JSON_TABLE,
            Tokens._LAG, Tokens._LANGUAGE, Tokens._LARGE, Tokens._LAST_VALUE, Tokens._LATEST, Tokens._LEAD, Tokens._LEADING, Tokens._LEAVE, Tokens._LOCAL, Tokens._LONG, Tokens._LOWER,
            Tokens._MANIFEST, Tokens._MATCH, Tokens._METHOD, Tokens._MODIFIES, Tokens._MODIFY, Tokens._MODULE, Tokens._MOVE, Tokens._MULTISET,
            Tokens._NATIONAL, Tokens._NCHAR, Tokens._NCLOB, Tokens._NONE, Tokens._NORELY, Tokens._NUMERIC,
            Tokens._OCTETS, Tokens._OFF, Tokens._OFFSET, Tokens._OLD, Tokens._OMIT, Tokens._ONLY, Tokens._OPEN, Tokens._OPTIONS, Tokens._OUTER, Tokens._OVERLAPS, Tokens._OVERLAY, Tokens._OVERWRITE, Tokens._OWNER,
            Tokens._PARAMETER, Tokens._PARTITIONS, Tokens._PARTITIONDATE, Tokens._PARTITIONTIME, Tokens._PERCENTILE_CONT, Tokens._PERCENTILE_DISC, Tokens._PERCENT_RANK, Tokens._PERIOD, Tokens._PIVOT, Tokens._PLACING, Tokens._PARAMETERS, Tokens._POSITION, Tokens._PRECISION, Tokens._PREPARE, Tokens._PRIMARY, Tokens._PURGE, Tokens._PYTHON,
            Tokens._QUERY, Tokens._RAISE, Tokens._RANGE, Tokens._READS, Tokens._REAL, Tokens._REF, Tokens._REFERENCE, Tokens._REFERENCES, Tokens._REFERENCING, Tokens._RELY,  Tokens._REMOTE, Tokens._RENAME, Tokens._REPEAT, Tokens._REPLACE, Tokens._REPLICA, Tokens._RETURNS, Tokens._REVERSE, Tokens._REVOKE, Tokens._ROLLBACK, Tokens._ROW,
            Tokens._SAFE_CAST, Tokens._SCOPE, Tokens._SCROLL, Tokens._SKIP, Tokens._SMALLINT, Tokens._SNAPSHOT, Tokens._SPECIFIC, Tokens._SPECIFICATION, Tokens._SQL, Tokens._START, Tokens._STATIC, Tokens._STATISTICS, Tokens._SYMMETRIC, Tokens._SYNONYM, Tokens._SYSTEM,
            Tokens._TABLE, Tokens._TABLESPACE, Tokens._TIMEZONE_HOUR, Tokens._TIMEZONE_MINUTE, Tokens._TINYINT, Tokens._TRAILING, Tokens._TRANSLATION, Tokens._TRUNCATE,
            Tokens._UESCAPE, Tokens._UNIQUE, Tokens._UNKNOWN, Tokens._UNTIL, Tokens._UPDATE,
            Tokens._VALUE, Tokens._VALUES, Tokens._VARBINARY, Tokens._VARBYTE, Tokens._VARCHAR, Tokens._VARYING, Tokens._VERSIONING,
            Tokens._WITHOUT,
            Tokens._XMLNAMESPACES, Tokens._XMLQUERY, Tokens._XMLTABLE
        };



        /// <summary>
        /// Merged into the inherited ReservedFunctionNames when the parser is built.
        /// BQReservedFunctionNamesValues holds the matching text forms, and the two sets are merged
        /// side by side, so an entry added here needs its text counterpart there.
        /// </summary>
        protected virtual HashSet<int> BQReservedFunctionNames { get; set; } = new HashSet<int>()
        {Tokens._ARRAY, Tokens._BOOL, Tokens._COLLATE, Tokens._DATETIMETRUNC, Tokens._DATETRUNC, Tokens._EXCEPT, Tokens._FLOAT64,  Tokens._IF_, Tokens._INT64, Tokens._LEFT, Tokens._MERGE,Tokens._NORMALIZE, Tokens._OFFSET, Tokens._RANGEBUCKET,  Tokens._RIGHT, Tokens._ROLLUP, Tokens._TIMESTAMPTRUNC };

        /// <summary>
        /// Text counterparts of BQReservedFunctionNames. They are merged into
        /// ReservedFunctionNamesValues alongside the kind set.
        /// </summary>
        protected virtual HashSet<string> BQReservedFunctionNamesValues { get; set; } = new HashSet<string>()
        { "ARRAY", "BOOL", "COLLATE", "DATETIME_TRUNC", "DATETRUNC", "EXCEPT", "FLOAT64", "IF", "INT64", "LEFT", "MERGE", "NORMALIZE", "OFFSET", "RANGEBUCKET", "RIGHT", "ROLLUP", "TIMESTAMPTRUNC" };

        /// <summary>
        /// The base constructor runs first and receives the dialect enum utilities, so the
        /// inherited reserved-name sets exist before SetReservedFunctionNames edits them.
        /// </summary>
        public BQParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, Sql.Ast.BQEnumValuesUtils.Instance, isDynamicSqlContext)
        {
            SetReservedFunctionNames();
        }
        public override bool IsSqlStart(Token token)
        {
            // A token counts as a SQL start if its text is in the dialect set; otherwise the base
            // rules decide.
            return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
        }
        /// <summary>
        /// Edits the inherited reserved-name sets in place for this instance, keeping the
        /// token-kind set and the text set in step.
        /// </summary>
        void SetReservedFunctionNames()
        {
            // The union must run before the removals. OFFSET is in BQReservedFunctionNames, so the
            // union adds it and the later removal takes it out again; OFFSET ends up not reserved.
            // Reversing the order would leave it reserved.
            this.ReservedFunctionNames.UnionWith(BQReservedFunctionNames);
            this.ReservedFunctionNamesValues.UnionWith(BQReservedFunctionNamesValues);

            // Each removal pairs a token kind with its text so both sets stop treating the name as
            // reserved. Removing a name that is not present has no effect.
            this.ReservedFunctionNames.Remove(Tokens._CUBE);
            this.ReservedFunctionNamesValues.Remove("CUBE");
            this.ReservedFunctionNames.Remove(Tokens._FIRST_VALUE);
            this.ReservedFunctionNamesValues.Remove("FIRST_VALUE");
            this.ReservedFunctionNames.Remove(Tokens._LAG);
            this.ReservedFunctionNamesValues.Remove("LAG");
            this.ReservedFunctionNames.Remove(Tokens._LAST_VALUE);
            this.ReservedFunctionNamesValues.Remove("LAST_VALUE");
            this.ReservedFunctionNames.Remove(Tokens._LEAD);
            this.ReservedFunctionNamesValues.Remove("LEAD");
            this.ReservedFunctionNames.Remove(Tokens._LOWER);
            this.ReservedFunctionNamesValues.Remove("LOWER");
            this.ReservedFunctionNames.Remove(Tokens._OFFSET);
            this.ReservedFunctionNamesValues.Remove("OFFSET");
            this.ReservedFunctionNames.Remove(Tokens._PERCENTILE_CONT);
            this.ReservedFunctionNamesValues.Remove("PERCENTILE_CONT");
            this.ReservedFunctionNames.Remove(Tokens._PERCENTILE_DISC);
            this.ReservedFunctionNamesValues.Remove("PERCENTILE_DISC");
            this.ReservedFunctionNames.Remove(Tokens._PERCENT_RANK);
            this.ReservedFunctionNamesValues.Remove("PERCENT_RANK");
            this.ReservedFunctionNames.Remove(Tokens._PERIOD);
            this.ReservedFunctionNamesValues.Remove("PERIOD");
            this.ReservedFunctionNames.Remove(Tokens._POSITION);
            this.ReservedFunctionNamesValues.Remove("POSITION");
        }
        protected override bool IsIdent(Token token)
        {
            // Checked before the base rules, so this override can only widen what is accepted as
            // an identifier, never narrow it.
            if (idents.Contains(token.kind))
                return true;

            return base.IsIdent(token);
        }

        /// <summary>
        /// Both scanner factories return the same dialect scanner, so whichever path the base
        /// parser uses yields dialect token kinds.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }
        /// <summary>
        /// A plain auto-property that just stores the flag; it stays false until something sets it.
        /// </summary>
        protected override bool EnforceExternalTableColumns
        {
            get;
            set;
        }




        BQStructValueKeyword CreateStructValueKeyword(Token token)
        {
            // A null token yields a null atom so an optional STRUCT keyword can be absent.
            if (token == null)
                return null;
            var name =  typeof(BQStructValue).Name;

            return new BQStructValueKeyword(token.val, mapper.GetKeyword<BQStructValue>(token, name), ref CreateAtomMetadata(token));
        }

        protected BQKeyword ToAtom(Token alias, Sql.Ast.Keyword kind)
        {
            return alias == null ? null : new BQKeyword(alias.val, kind, ref CreateAtomMetadata(alias));
        }
        protected virtual BQOperator ToAtom(Token tk, Sql.Ast.Operator kind)
        {

            return tk == null ? null : new BQOperator(tk.val, kind, ref CreateAtomMetadata(tk));
        }

        protected virtual SqlExpr CreateLikeQuantified(SqlExpr expr1, Token not, Token like, Token quantified, SqlExpr expr2, SqlEscapeSpecifier escapeSpecifier)
        {
            // Without a quantifier token this falls back to the ordinary LIKE expression. With
            // one, it builds the quantified form, reusing the same NOT, LIKE, right-hand
            // expression and escape parts.
            return (quantified == null) ? this.CreateLikeExpression(expr1, not, like, expr2, escapeSpecifier) :
                                          new BQLikeQuantified(expr1, CreateNotKeyword(not), this.ToAtom(like, Operator.Like), ToQuantified(quantified), expr2, escapeSpecifier);

        }

        /// <summary>
        /// Returns null for a missing token; otherwise the token is mapped into the BQPredicates
        /// enum by type name.
        /// </summary>
        protected  BQPredicateKeyword ToPredicateKeyword(Token alias)
        {
            if(alias == null)
                return null;

            var name = typeof(BQPredicates).Name;

            return new BQPredicateKeyword(alias.val, mapper.GetKeyword<BQPredicates>(alias, name), ref CreateAtomMetadata(alias));
        }
       
        /// <summary>
        /// Same pattern as ToPredicateKeyword, mapping into the BQMaxMin enum.
        /// </summary>
        protected BQMaxMinKeyword ToMaxMinKeyword(Token alias)
        {
            if (alias == null)
                return null;
            var name = typeof(BQMaxMin).Name;

            return new BQMaxMinKeyword(alias.val, mapper.GetKeyword<BQMaxMin>(alias, name), ref CreateAtomMetadata(alias));
        }
        //BQinclude predicates
        protected virtual BQPredicate CreatePredicate(SqlExpr expr, Token isTk, Token notTk, Token predicateTk)
        {
            // IS and NOT are optional here; a null token gives a null atom through ToAtom rather
            // than failing.
            return new BQPredicate(expr, this.ToAtom(isTk, Keyword.Is), this.ToAtom(notTk, Keyword.Not), this.ToPredicateKeyword(predicateTk));
        }
        
        protected virtual BQStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            // Wraps a finished statement with its terminating semicolon atom. A missing semicolon
            // gives a null atom.
            return new BQStat(stat, this.ToAtom(semicolon, Punctuator.Semicolon));
        }


        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            // Tries the dialect alias enum first.
            var res = mapper.GetKeyword<BQTypeAlias>(tk, typeof(BQTypeAlias).Name);
            // A result equal to the enum's default value is taken to mean the token is not a
            // dialect alias, so the base handling is used. Any alias that maps to that default
            // member is therefore also handled by the base.
            if (res == default(BQTypeAlias))
                return base.ToSqlTypeAlias(tk);
            return new BQTypeAliasKeyword(tk.val, res, ref CreateAtomMetadata(tk));
        }
        protected virtual BQIntervalExpr CreateIntervalExpression(Token interval, SqlSign sign, SqlExpr expr)
        {
            return new BQIntervalExpr(ToAtom(interval, Keyword.Interval), sign, expr);
        }
        protected virtual SqlStructBody CreateStructBody(SqlName fieldName, SqlDataType dataType, SqlNotNullClause notNull, BQOptions options)
        {

            // Without OPTIONS, the base struct body is built with null in its two extra slots.
            // With OPTIONS, the dialect body is built and fills the two extra slots with
            // Option.Empty instead.
            return options == null ? base.CreateStructBody(fieldName, null, dataType, notNull, null) :
                                     new BQStructBody(fieldName, Option.Empty, dataType, notNull, options, Option.Empty);
        }
        protected virtual BQArrayLiteralExpr CreateArrayLiteralExpr(SqlArrayType arrayType, Token Lbracket, IList<SqlExpr> expr, IList<Token> commas, Token Rbracket)
        {

            // ToCommaSeq pairs the element expressions with their separating commas. For example,
            // [1, 2, 3] gives three expressions and two comma tokens.
            return new BQArrayLiteralExpr(arrayType, ToAtom(Lbracket, Punctuator.Lbracket), ToCommaSeq(expr, commas), ToAtom(Rbracket, Punctuator.Rbracket));
           
        }
        protected virtual BQRangeType CreateRangeType(Token tkrange, Token ltype, SqlDateTimeType type, Token rtype)
        {
            // The tokens around the date-time type are wrapped as Lbrace and Rbrace punctuator
            // atoms.
            return new BQRangeType(ToAtom(tkrange, Keyword.Range), ToAtom(ltype, Punctuator.Lbrace), type, ToAtom(rtype, Punctuator.Rbrace));
        }
        protected virtual BQAnyType CreateAnyType(Token any, Token type)
        {
            return new BQAnyType(ToAtom(any, Keyword.Any), ToAtom(type, Keyword.Type));
        }

        protected virtual BQOptions CreateOptions(Token options, Token Lpar, IList<ISqlDdlOption> optionsList, IList<Token> commas, Token Rpar)
        {
            // Builds OPTIONS(...) from the keyword, both parentheses and the comma-separated
            // option list.
            return new BQOptions(ToAtom(options, Sql.Ast.Keyword.Options), ToAtom(Lpar, Punctuator.Lpar), ToCommaSeq(optionsList, commas), ToAtom(Rpar, Punctuator.Rpar));
        }

        protected virtual BQAddOrDropKeyword ToAddOrDropKeyword(Token tk)
        {
            if (tk == null)
                return null;

            // nameof(BQAddOrDrop) gives the same string as typeof(BQAddOrDrop).Name used by the
            // other helpers, so the mapper receives the same kind of key.
            var res = mapper.GetKeyword<BQAddOrDrop>(tk, nameof(BQAddOrDrop));
            return new BQAddOrDropKeyword(tk.val, res, ref CreateAtomMetadata(tk));            
        }
    }

    
}
