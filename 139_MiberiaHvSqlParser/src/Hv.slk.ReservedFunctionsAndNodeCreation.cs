/*
 * Builds this SQL dialect's parser on top of an ANSI SQL parser. Static sets decide which token
 * kinds count as identifiers and which are barred as names, and the instance sets of reserved
 * function names are adjusted once the base constructor has run. IsIdent checks NotIdents first,
 * then idents, and only then asks the base parser. The factory methods turn keyword and punctuator
 * tokens into atoms through ToAtom and comma-separated lists into sequences through ToCommaSeq.
 * Several of them fall back to a plain ANSI node when the dialect-only part, such as a colon or a
 * DISABLE option, is missing.
 */
#pragma warning disable 162
using System;
using System.Collections;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
namespace Miberia.Hv.Sql.Parser
{
    public partial class HvParser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Starts as an empty set because static field initializers run before the static
        /// constructor body, which then assigns the real set.
        /// </summary>
        private static System.Collections.Generic.HashSet<int> NamesValidation = 
                    new System.Collections.Generic.HashSet<int>();
        /// <summary>
        /// IsIdent rejects these kinds before anything else, so a token of any of these six kinds
        /// is never an identifier here, whatever the base parser or idents would say.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<int> NotIdents = 
                    new System.Collections.Generic.HashSet<int>
                {
                    global::Miberia.AnsiSql.Parser.Tokens._NUMERIC, global::Miberia.AnsiSql.Parser.Tokens._DATE, global::Miberia.AnsiSql.Parser.Tokens._INTERVAL, global::Miberia.AnsiSql.Parser.Tokens._TIME, global::Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, global::Miberia.AnsiSql.Parser.Tokens._USER
                };
        /// <summary>
        /// Shared singleton that turns a token into a typed keyword value; both
        /// CreateOverwriteIntoKeywordAST and CreateSemiAntiKeyword use it.
        /// </summary>
        private static HvKeywordMapper mapper = HvKeywordMapper.Instance;
        private static global::Zenletia.Common.Tools.Parser.StartSet StatementStart;
        private static readonly global::Zenletia.Common.Tools.Parser.ExpectedTokenSetup EndExpect;
        private static readonly global::Zenletia.Common.Tools.Parser.ExpectedTokenSetup SemicolonExpect;
        private static global::Zenletia.Common.Tools.Parser.StartSet IfStart;
        private static global::Zenletia.Common.Tools.Parser.RecoverySetup IfStatRecovery;

        /// <summary>
        /// Added: the rules read NamesValidation (the tokens a table name or alias may not be, see
        /// AsCorrelationName and TableOrQueryFactor) and IfStatRecovery (IfStat), but the first commit
        /// assigns neither; written from those callers on the pattern of SqlParser's static constructor:
        /// ON, TO and END are no names (so "JOIN s ON ..." does not read ON as the alias of s), nor are
        /// JOIN and USING, which this dialect otherwise accepts as identifiers (so "FROM t JOIN s" and
        /// "JOIN s USING (id)" do not read them as aliases), nor LIMIT (so "FROM t LIMIT 10" keeps its LIMIT
        /// clause, as SqlParser's AsCorrelationName, which this parser overrides, refuses LIMIT n), and an IF
        /// statement that does not parse is skipped up to the semicolon under this parser's IF code.
        /// </summary>
        static HvParser()
        {
            // This assignment replaces the empty set from the field initializer, so these six
            // kinds are its entire content for every parser instance.
            NamesValidation = new System.Collections.Generic.HashSet<int>
            {
                global::Miberia.AnsiSql.Parser.Tokens._ON,
                global::Miberia.AnsiSql.Parser.Tokens._TO_,
                global::Miberia.AnsiSql.Parser.Tokens._END_,
                global::Miberia.AnsiSql.Parser.Tokens._JOIN,
                global::Miberia.AnsiSql.Parser.Tokens._USING,
                global::Miberia.AnsiSql.Parser.Tokens._LIMIT
            };
            // The start set holds only the IF token, and the recovery setup below is built from
            // it, so this assignment has to run first.
            IfStart = new global::Zenletia.Common.Tools.Parser.StartSet(global::Miberia.AnsiSql.Parser.Tokens._IF_);
            // Uses IfStart as the start set and the inherited SemicolonSet and StandardNesting.
            // The last argument is false.
            IfStatRecovery = new global::Zenletia.Common.Tools.Parser.RecoverySetup(
                RecoveryErrorCodes._IF_STATEMENT, "IF Statement", IfStart, SemicolonSet, StandardNesting, false);
        }
        /// <summary>
        /// Virtual, so a subclass can supply a different set. It is read once, when
        /// SetReservedFunctionNames unions it into ReservedFunctionNames during construction, and
        /// changing it later has no effect on that set.
        /// </summary>
        protected virtual System.Collections.Generic.HashSet<int> HvReservedFunctionNames {get; set;} = 
                    new System.Collections.Generic.HashSet<int>
                {
                     global::Miberia.AnsiSql.Parser.Tokens._IF_
                };

        /// <summary>
        /// Token kinds that IsIdent accepts as identifiers without asking the base parser. Each of
        /// the seven kinds that SetReservedFunctionNames removes from the reserved function names
        /// (CONVERT, JOIN, ON, SET, PERIOD, POSITION, LEAD) is also listed here.
        /// </summary>
        private System.Collections.Generic.HashSet<int> idents = 
                    new System.Collections.Generic.HashSet<int>
                {
                    global::Miberia.AnsiSql.Parser.Tokens._ARRAY, global::Miberia.AnsiSql.Parser.Tokens._BIGINT, global::Miberia.AnsiSql.Parser.Tokens._BINARY, global::Miberia.AnsiSql.Parser.Tokens._BOOLEAN, global::Miberia.AnsiSql.Parser.Tokens._CAST, global::Miberia.AnsiSql.Parser.Tokens._CHAR, global::Miberia.AnsiSql.Parser.Tokens._CONTAINS, global::Miberia.AnsiSql.Parser.Tokens._DECIMAL, global::Miberia.AnsiSql.Parser.Tokens._EXISTS, global::Miberia.AnsiSql.Parser.Tokens._FILTER, global::Miberia.AnsiSql.Parser.Tokens._FLOAT, global::Miberia.AnsiSql.Parser.Tokens._INT, global::Miberia.AnsiSql.Parser.Tokens._LEFT, global::Miberia.AnsiSql.Parser.Tokens._RANGE, global::Miberia.AnsiSql.Parser.Tokens._RIGHT, global::Miberia.AnsiSql.Parser.Tokens._SMALLINT, global::Miberia.Hv.Sql.Parser.Tokens._ANTI, global::Miberia.AnsiSql.Parser.Tokens._AVRO, global::Miberia.AnsiSql.Parser.Tokens._ANALYZE, global::Miberia.Hv.Sql.Parser.Tokens._BUCKETS, global::Miberia.AnsiSql.Parser.Tokens._CHECK, global::Miberia.AnsiSql.Parser.Tokens._CLUSTER, global::Miberia.Hv.Sql.Parser.Tokens._CLUSTERED, global::Miberia.Hv.Sql.Parser.Tokens._COLLECTION, global::Miberia.AnsiSql.Parser.Tokens._COMPUTE, global::Miberia.AnsiSql.Parser.Tokens._CONDITION, global::Miberia.AnsiSql.Parser.Tokens._CONVERT, global::Miberia.AnsiSql.Parser.Tokens._DEFAULT, global::Miberia.Hv.Sql.Parser.Tokens._DEFINED, global::Miberia.Hv.Sql.Parser.Tokens._DELIMITED, global::Miberia.Hv.Sql.Parser.Tokens._DIRECTORIES, global::Miberia.AnsiSql.Parser.Tokens._DISABLE, global::Miberia.Hv.Sql.Parser.Tokens._DISTRIBUTE, global::Miberia.AnsiSql.Parser.Tokens._DO, global::Miberia.AnsiSql.Parser.Tokens._DOUBLE, global::Miberia.AnsiSql.Parser.Tokens._ENABLE, global::Miberia.Hv.Sql.Parser.Tokens._ESCAPED, global::Miberia.AnsiSql.Parser.Tokens._EXEC, global::Miberia.Hv.Sql.Parser.Tokens._EXTENDED, global::Miberia.AnsiSql.Parser.Tokens._FETCH, global::Miberia.Hv.Sql.Parser.Tokens._FIELDS, global::Miberia.AnsiSql.Parser.Tokens._FILE, global::Miberia.Hv.Sql.Parser.Tokens._FORMATTED, global::Miberia.AnsiSql.Parser.Tokens._FULL, global::Miberia.AnsiSql.Parser.Tokens._IF_, global::Miberia.Hv.Sql.Parser.Tokens._INPUTFORMAT, global::Miberia.Hv.Sql.Parser.Tokens._ITEMS, global::Miberia.AnsiSql.Parser.Tokens._JOIN, global::Miberia.Hv.Sql.Parser.Tokens._JSONFILE, global::Miberia.AnsiSql.Parser.Tokens._KEYS, global::Miberia.Hv.Sql.Parser.Tokens._LINES, global::Miberia.Hv.Sql.Parser.Tokens._LITERAL, global::Miberia.AnsiSql.Parser.Tokens._LOCATION, global::Miberia.AnsiSql.Parser.Tokens._LONG, global::Miberia.AnsiSql.Parser.Tokens._MAP, global::Miberia.AnsiSql.Parser.Tokens._MERGE, global::Miberia.Hv.Sql.Parser.Tokens._METADATA, global::Miberia.AnsiSql.Parser.Tokens._MINUSSET, global::Miberia.AnsiSql.Parser.Tokens._NO, global::Miberia.AnsiSql.Parser.Tokens._NONE, global::Miberia.AnsiSql.Parser.Tokens._NORELY, global::Miberia.Hv.Sql.Parser.Tokens._NOVALIDATE, global::Miberia.AnsiSql.Parser.Tokens._OFFSET, global::Miberia.AnsiSql.Parser.Tokens._ON, global::Miberia.AnsiSql.Parser.Tokens._ORC, global::Miberia.Hv.Sql.Parser.Tokens._OUTPUTFORMAT, global::Miberia.AnsiSql.Parser.Tokens._OVERWRITE, global::Miberia.AnsiSql.Parser.Tokens._OWNER, global::Miberia.AnsiSql.Parser.Tokens._PARQUET, global::Miberia.AnsiSql.Parser.Tokens._PARTITIONS, global::Miberia.Hv.Sql.Parser.Tokens._PARTITIONED, global::Miberia.AnsiSql.Parser.Tokens._PERIOD, global::Miberia.AnsiSql.Parser.Tokens._POSITION, global::Miberia.Hv.Sql.Parser.Tokens._PROTECTION, global::Miberia.AnsiSql.Parser.Tokens._PURGE, global::Miberia.AnsiSql.Parser.Tokens._QUERY, global::Miberia.Hv.Sql.Parser.Tokens._RCFILE, global::Miberia.Hv.Sql.Parser.Tokens._RECORDREADER, global::Miberia.Hv.Sql.Parser.Tokens._RECORDWRITER, global::Miberia.AnsiSql.Parser.Tokens._REFERENCE, global::Miberia.AnsiSql.Parser.Tokens._RELY, global::Miberia.AnsiSql.Parser.Tokens._RENAME, global::Miberia.AnsiSql.Parser.Tokens._REPLACE, global::Miberia.AnsiSql.Parser.Tokens._REVERSE, global::Miberia.Hv.Sql.Parser.Tokens._SEMI, global::Miberia.Hv.Sql.Parser.Tokens._SEQUENCEFILE, global::Miberia.Hv.Sql.Parser.Tokens._SERDE, global::Miberia.Hv.Sql.Parser.Tokens._SERDEPROPERTIES, global::Miberia.AnsiSql.Parser.Tokens._SET, global::Miberia.Hv.Sql.Parser.Tokens._SKEWED, global::Miberia.Hv.Sql.Parser.Tokens._SORT, global::Miberia.Hv.Sql.Parser.Tokens._SORTED, global::Miberia.AnsiSql.Parser.Tokens._STATISTICS, global::Miberia.Hv.Sql.Parser.Tokens._STATS, global::Miberia.Hv.Sql.Parser.Tokens._STORED, global::Miberia.AnsiSql.Parser.Tokens._STRING, global::Miberia.Hv.Sql.Parser.Tokens._STRUCT, global::Miberia.Hv.Sql.Parser.Tokens._TBLPROPERTIES, global::Miberia.Hv.Sql.Parser.Tokens._TERMINATED, global::Miberia.Hv.Sql.Parser.Tokens._TEXTFILE, global::Miberia.AnsiSql.Parser.Tokens._TINYINT, global::Miberia.Hv.Sql.Parser.Tokens._UNIONTYPE, global::Miberia.AnsiSql.Parser.Tokens._USE, global::Miberia.AnsiSql.Parser.Tokens._USING, global::Miberia.AnsiSql.Parser.Tokens._EVERY, global::Miberia.AnsiSql.Parser.Tokens._GET, global::Miberia.AnsiSql.Parser.Tokens._INLINE, global::Miberia.AnsiSql.Parser.Tokens._OVERLAY, global::Miberia.AnsiSql.Parser.Tokens._REPEAT, global::Miberia.Hv.Sql.Parser.Tokens._UNSET, global::Miberia.AnsiSql.Parser.Tokens._NEW, global::Miberia.AnsiSql.Parser.Tokens._LANGUAGE, global::Miberia.Hv.Sql.Parser.Tokens._LOAD, global::Miberia.Hv.Sql.Parser.Tokens._INPATH, global::Miberia.AnsiSql.Parser.Tokens._LATEST, global::Miberia.AnsiSql.Parser.Tokens._BREAK, global::Miberia.AnsiSql.Parser.Tokens._SYSTEM, global::Miberia.AnsiSql.Parser.Tokens._MODULE, global::Miberia.AnsiSql.Parser.Tokens._METHOD, global::Miberia.AnsiSql.Parser.Tokens._REF, global::Miberia.AnsiSql.Parser.Tokens._TRUNCATE, global::Miberia.AnsiSql.Parser.Tokens._PARAMETER, global::Miberia.AnsiSql.Parser.Tokens._OLD, global::Miberia.AnsiSql.Parser.Tokens._LEAD, global::Miberia.AnsiSql.Parser.Tokens._OPEN
                };
        /// <summary>
        /// Empty by default, so the constructor adds IF to the reserved token kinds but adds no
        /// "IF" string to ReservedFunctionNamesValues. A subclass that wants the two in step has to
        /// override both properties.
        /// </summary>
        protected virtual System.Collections.Generic.HashSet<string> HvReservedFunctionNamesValues {get; set;} = 
                    new System.Collections.Generic.HashSet<string>
                {
                    
                };

        /// <summary>
        /// The base constructor receives the dialect's enum-values helper and must have created the
        /// inherited reserved-name sets before SetReservedFunctionNames edits them.
        /// </summary>
        public HvParser(Miberia.AnsiSql.Parser.ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false) : base(parsingErrorCustomizer, Ast.HvEnumValuesUtils.Instance, isDynamicSqlContext)
        {
            this.SetReservedFunctionNames();
        }

        /// <summary>
        /// Keeps the inherited token-kind set and string set in step by removing each keyword from
        /// both, then adds this dialect's entries.
        /// </summary>
        private void SetReservedFunctionNames()
        {
            // HashSet.Remove returns false rather than throwing when the entry is missing, so each
            // removal is harmless if the base set never held that keyword.
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._CONVERT);
            this.ReservedFunctionNamesValues.Remove("CONVERT");
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._JOIN);
            this.ReservedFunctionNamesValues.Remove("JOIN");
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._ON);
            this.ReservedFunctionNamesValues.Remove("ON");
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._SET);
            this.ReservedFunctionNamesValues.Remove("SET");
            //PERIOD
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._PERIOD);
            this.ReservedFunctionNamesValues.Remove("PERIOD");
            //POSITION
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._POSITION);
            this.ReservedFunctionNamesValues.Remove("POSITION");
            //LEAD
            this.ReservedFunctionNames.Remove(global::Miberia.AnsiSql.Parser.Tokens._LEAD);
            this.ReservedFunctionNamesValues.Remove("LEAD");
            // The unions come after the removals, so a subclass whose HvReservedFunctionNames
            // lists one of the removed kinds, for example _LEAD, ends up with it reserved again.
            this.ReservedFunctionNames.UnionWith(HvReservedFunctionNames);
            this.ReservedFunctionNamesValues.UnionWith(HvReservedFunctionNamesValues);
        }
        /// <summary>
        /// Answers whether a token may stand as an identifier, using the first rule that applies
        /// out of three.
        /// </summary>
        protected override bool IsIdent(global::Zenletia.Parsers.Coco.Token token)
        {
            // NotIdents wins over everything: a _DATE token returns false here even if the base
            // parser would accept it.
            if (NotIdents.Contains(token.kind))
            {
                return false;
            }
            // A kind in idents, such as _BUCKETS or _JOIN, returns true immediately, overriding a
            // negative answer from the base parser.
            if (this.idents.Contains(token.kind))
            {
                return true;
            }
            // Only token kinds found in neither set reach the base parser's rule.
            return base.IsIdent(token);
        }
        //END OF TEMPLATE PARSER STANDARD METHODS -- DO NOT DELETE.

        protected override global::Miberia.AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            // Both scanner factories build the same Scanner type over the given buffer, so the
            // base parser gets the same scanner whichever entry point it uses.
            return new Scanner(buffer);
        }

        protected override global::Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// Overridden as a plain auto-property, so for this parser it starts out false until
        /// something assigns it.
        /// </summary>
        protected override bool EnforceExternalTableColumns { get; set; }

        /// <summary>
        /// A null token gives a null atom, which lets optional keywords reach the node constructors
        /// as absent parts. The atom keeps the token's raw text, so the source spelling and case
        /// are kept. This overload takes the dialect's keyword enum; calls that pass ANSI keywords
        /// or punctuators go to other ToAtom overloads.
        /// </summary>
        protected global::Miberia.Hv.Sql.Ast.HvKeyword ToAtom(Token alias, Ast.Keyword kind)
        {
            if (alias == null) return null;
            return new global::Miberia.Hv.Sql.Ast.HvKeyword(alias.val, kind, ref CreateAtomMetadata(alias));
        }

        /// <summary>
        /// Same null rule as the keyword overload: no token means no operator atom, otherwise the
        /// token text and its metadata are wrapped.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvOperator ToAtom(Token tk, Ast.Operator kind)
        {
            if (tk == null) return null;
            return new global::Miberia.Hv.Sql.Ast.HvOperator(tk.val, kind, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Wraps a parsed statement with its terminating semicolon. A missing semicolon becomes a
        /// null atom through ToAtom, not an error.
        /// </summary>
        protected virtual Miberia.Hv.Sql.Ast.HvStat CreateLanguageStatement(Miberia.AnsiSql.AST.ISqlStatement stat, global::Zenletia.Parsers.Coco.Token semicolon)
        {
            return new Miberia.Hv.Sql.Ast.HvStat(stat, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));
        }

        protected virtual Miberia.Hv.Sql.Ast.HvViewComment CreateViewComment(Miberia.Hv.Sql.Ast.HvComment comment)
        {
            // Gives an already built comment node the role of a view comment without changing it.
            return new Ast.HvViewComment(comment);
        }

        //<statement_list> ::= <statement_list> TBLPROPERTIES '(' <sql_dd_option_list> <extra_commas>')'
        protected virtual Ast.HvViewTableProperties CreateViewTableProperties(Ast.HvTableProperties tblproperties)
        {
            // Reuses the same table-properties node for views, so views and tables share one
            // TBLPROPERTIES layout.
            return new global::Miberia.Hv.Sql.Ast.HvViewTableProperties(tblproperties);
        }

        // <statement_list> ::= <statement_list> TBLPROPERTIES '(' <sql_dd_option_list> <extra_commas>')'
        protected virtual Ast.HvTableProperties CreateTableProperties(Token tk, global::Zenletia.Parsers.Coco.Token lpar, global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlDdlOption> options, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas, global::Zenletia.Parsers.Coco.Token rpar)
        {
            // ToCommaSeq pairs the options with their separating commas. For TBLPROPERTIES
            // ('a'='1','b'='2') there are two options and one comma; each paren token becomes a
            // punctuator atom.
            return new Ast.HvTableProperties(ToAtom(tk, Ast.Keyword.TblProperties), this.ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(options, commas), this.ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar));
        }

        protected virtual Ast.HvColumnName CreateColumnName(global::Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlCommentClause comment)
        {
            // Pairs the column's name with its optional comment clause.
            return new Ast.HvColumnName(name, comment);
        }

        protected virtual Ast.HvComment CreateComment(global::Zenletia.Parsers.Coco.Token comment, global::Miberia.AnsiSql.AST.SqlLiteralExpr literal)
        {
            // The COMMENT token becomes an atom of the ANSI Comment keyword, and the string
            // literal is kept as parsed.
            return new Ast.HvComment(this.ToAtom(comment, global::Miberia.AnsiSql.AST.Keyword.Comment), literal);

        }

        /// <summary>
        /// Returns null when there is no OVERWRITE or INTO token, so CreateInsertIntoBody can pass
        /// a missing token straight through.
        /// </summary>
        protected virtual Ast.HvOverwriteIntoKeyword CreateOverwriteIntoKeywordAST(global::Zenletia.Parsers.Coco.Token token)
        {
            if (token != null)
            {
                // The enum's type name comes from typeof rather than a string literal and is
                // handed to the mapper together with the token; CreateSemiAntiKeyword passes its
                // name as a literal instead.
                var name = typeof(global::Miberia.Hv.Sql.Ast.OverwriteInto).Name;
                return new global::Miberia.Hv.Sql.Ast.HvOverwriteIntoKeyword(token.val, mapper.GetKeyword<Ast.OverwriteInto>(token, name), ref CreateAtomMetadata(token));
            }
            return null;
        }

        protected virtual Ast.HvPartitionClause CreatePartitionClause(global::Zenletia.Parsers.Coco.Token partition, global::Zenletia.Parsers.Coco.Token lpar, global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> expr, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas, global::Zenletia.Parsers.Coco.Token rpar, Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists)
        {
            // The IF NOT EXISTS part is stored after the closing paren. The partition values and
            // their commas are merged by ToCommaSeq, just as in the other list clauses.
            return new Ast.HvPartitionClause(this.ToAtom(partition, global::Miberia.AnsiSql.AST.Keyword.Partition), this.ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(expr, commas), this.ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar), ifNotExists);
        }

        protected virtual Ast.HvInsertFromClause CreateInsertFromClause(Miberia.AnsiSql.AST.SqlFromClause fromClause, global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlInsertStatement> insertStatement)
        {
            // One FROM clause followed by several insert statements; the list of inserts becomes a
            // sequence in the order it was parsed.
            return new Ast.HvInsertFromClause(fromClause, insertStatement.ToSeq());
        }

        protected virtual Ast.HvExecuteBodyArgumentList CreateExecuteBodyArgumentList(global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlArgumentBase> args, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas)
        {
            // The argument list is stored as arguments interleaved with their commas, without its
            // own parens.
            return new global::Miberia.Hv.Sql.Ast.HvExecuteBodyArgumentList(this.ToCommaSeq(args, commas));
        }

        //<insert_into_body> ::= OVERWRITE <opt_overwrite_into> TABLE <sql_schema_qualified_name> <insertion_target> <opt_partition_clause>
        protected virtual Ast.HvInsertIntoBody CreateInsertIntoBody(global::Zenletia.Parsers.Coco.Token overwriteInto, global::Zenletia.Parsers.Coco.Token table, Miberia.AnsiSql.AST.SqlInsertionTarget insertionTarget, Ast.HvPartitionClause partitionClause, Miberia.AnsiSql.AST.SqlInsertIntoValues intoValues)
        {
            // The overwrite or into token may be null and then yields a null keyword. The slot
            // between the TABLE atom and the insertion target always gets Option.Empty, because no
            // token for it is passed in.
            return new Ast.HvInsertIntoBody(CreateOverwriteIntoKeywordAST(overwriteInto), this.ToAtom(table, global::Miberia.AnsiSql.AST.Keyword.Table), Zenletia.Common.AST.Option.Empty, insertionTarget, partitionClause, intoValues);
        }

        // <from_join> | ::= <joined_table> * LEFT SEMI JOIN
        protected virtual Ast.HvLeftSemiOrAntiJoin CreateLeftSemiOrAntiJoin(Token leftKey, Ast.HvSemiAntiKeyword typeKey)
        {
            // Expects a semi or anti keyword already built by CreateSemiAntiKeyword. Only the LEFT
            // token is turned into an atom here.
            return new Ast.HvLeftSemiOrAntiJoin(this.ToAtom(leftKey, Miberia.AnsiSql.AST.Keyword.Left), typeKey);
        }

        // <from_join> | ::= <joined_table> * LEFT SEMI JOIN
        protected virtual Ast.HvSemiAntiKeyword CreateSemiAntiKeyword(Token keyword)
        {
            // Unlike CreateOverwriteIntoKeywordAST there is no null check: the token's text is
            // read straight away, so callers must always pass a token.
            return new global::Miberia.Hv.Sql.Ast.HvSemiAntiKeyword(keyword.val, mapper.GetKeyword<Ast.HvSemiAnti>(keyword, "HvSemiAnti"), ref CreateAtomMetadata(keyword));
        }

        // <from_clause> ::= <from_clause> * <HV_CLUSTER> BY <hv_sorting_specification_list>
        protected virtual Ast.HvSelectClusterBy CreateSelectClusterBy(Token cluster, Token by, global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlOrderByValue> values, global::System.Collections.Generic.IList<Token> commas0)
        {
            // CLUSTER uses the ANSI Cluster keyword, while DISTRIBUTE and SORT below use the
            // dialect's keywords. All three BY clauses store the sort values with their commas.
            return new Ast.HvSelectClusterBy(
                this.ToAtom(cluster,Miberia.AnsiSql.AST.Keyword.Cluster), 
                this.ToAtom(by, Miberia.AnsiSql.AST.Keyword.By), 
                this.ToCommaSeq(values, commas0));
        }

        // <from_clause> ::= <from_clause> * <HV_CLUSTERED>
        protected virtual Ast.HvClustered CreateClusteredOption(Token clustered)
        {
            // Wraps the CLUSTERED token as a dialect keyword atom inside the option node.
            return new Ast.HvClustered(this.ToAtom(clustered, Ast.Keyword.Clustered));
        }

        // <from_clause> ::= <from_clause> * <HV_DISTRIBUTE> BY <hv_sorting_specification_list>
        protected virtual Ast.HvDistributeBy CreateDistributeBy(Token tko, Token tkb, global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlOrderByValue> values, global::System.Collections.Generic.IList<Token> commas0)
        {
            // Same shape as CLUSTER BY and SORT BY: keyword atom, BY atom, then the comma sequence
            // of sort values.
            return new Ast.HvDistributeBy(
                this.ToAtom(tko, Ast.Keyword.Distribute),
                this.ToAtom(tkb, Miberia.AnsiSql.AST.Keyword.By),
                this.ToCommaSeq(values, commas0));
        }

        // <from_clause> ::= <from_clause> * <HV_SORT> BY <hv_sorting_specification_list>
        protected virtual Ast.HvSortBy CreateSortBy(Token sort, Token by, global::System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlOrderByValue> values, global::System.Collections.Generic.IList<Token> commas0)
        {
            // The SORT keyword comes from the dialect's enum and BY from the ANSI one, matching
            // DISTRIBUTE BY.
            return new global::Miberia.Hv.Sql.Ast.HvSortBy(
                this.ToAtom(sort, Ast.Keyword.Sort),
                this.ToAtom(by, Miberia.AnsiSql.AST.Keyword.By),
                this.ToCommaSeq(values, commas0));
        }

        /// <summary>
        /// The colon decides which kind of node is built. With no colon the call goes to the
        /// three-argument CreateColumnDefinition and yields its node; with a colon the dialect node
        /// keeps the colon atom and turns the option list into a sequence.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlColumnDefinition CreateColumnDefinition(global::Miberia.AnsiSql.AST.SqlName id, global::Zenletia.Parsers.Coco.Token colon, Miberia.AnsiSql.AST.SqlDataType tp, System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> co)
        {
            if (colon == null)
            {
                return this.CreateColumnDefinition(id, tp, co);
            }

            return new Ast.HvColumnDefinition(id, this.ToAtom(colon, global::Miberia.AnsiSql.AST.Punctuator.Colon), tp, co.ToSeq());
        }

        protected virtual Ast.HvEnableOption CreateEnableOption(global::Zenletia.Parsers.Coco.Token enable)
        {
            // Wraps the ENABLE token as a dialect keyword atom.
            return new global::Miberia.Hv.Sql.Ast.HvEnableOption(this.ToAtom(enable, Ast.Keyword.Enable));
        }

        // <hv_constraint_specification> ::=<sql_unique_specification> 
        //                        LPAREN <sql_column_name_list> <opt_sql_unique_constraint_option_group> RPAREN<sql_constraint_attributes_list>
        // *DISABLE NOVALIDATE RELY
        protected virtual Ast.HvDisableOption CreateDisableOption(global::Zenletia.Parsers.Coco.Token disable, global::Zenletia.Parsers.Coco.Token novalidate, Token relyOrNorely)
        {
            // DISABLE and NOVALIDATE become dialect keyword atoms, while the RELY or NORELY token
            // is handed to the base parser's own keyword factory.
            return new Ast.HvDisableOption(this.ToAtom(disable, Ast.Keyword.Disable), this.ToAtom(novalidate, Ast.Keyword.Novalidate), base.CreateRelyOrNorelyKeyword(relyOrNorely));
        }

        //<hv_unique_constraint_clause> ::= <hv_constraint_specification> *
        protected virtual global::Miberia.AnsiSql.AST.SqlUniqueConstraintDefinition CreateUniqueConstraintDefinitionDisableOption(Miberia.AnsiSql.AST.SqlUniqueSpecification unique, global::Zenletia.Parsers.Coco.Token lpar, global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlColumnNameElement> ele, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas, global::Miberia.AnsiSql.AST.SqlWithoutOverlapSpecification withoutOverlap, global::Zenletia.Parsers.Coco.Token rpar, Ast.HvDisableOption disableOption)
        {
            // The dialect node is built only when both parens and the disable option are all
            // present. If any of them is null, for example UNIQUE (a, b) with no DISABLE, the
            // plain ANSI unique constraint is built from the same parts instead.
            if (lpar == null || rpar == null || disableOption == null)
            {
                return this.CreateUniqueConstraintDefinition(unique, lpar, ele, commas, withoutOverlap, rpar);
            }

            return new Ast.HvUniqueConstraintDefinition(unique, this.ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(ele, commas), withoutOverlap, this.ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar), disableOption);
        }

        // <hv_references_constraint_clause> ::= <sql_referential_constraint_definition> *
        protected virtual global::Miberia.AnsiSql.AST.SqlReferentialConstraintDefinition CreateReferentialConstraintDefinitionDisableOption(global::Zenletia.Parsers.Coco.Token foreign, global::Zenletia.Parsers.Coco.Token key, global::Zenletia.Parsers.Coco.Token lpar, global::Miberia.AnsiSql.AST.SqlNameList columns, global::Zenletia.Parsers.Coco.Token comma, global::Miberia.AnsiSql.AST.SqlReferencePeriodSpecification referencesPeriod, global::Zenletia.Parsers.Coco.Token rpar, global::Miberia.AnsiSql.AST.SqlReferencesSpecification referencesSpecification, Ast.HvDisableOption disableOption)
        {
            // Only the disable option is checked: without it the base parser builds the ordinary
            // referential constraint from the same tokens.
            if (disableOption == null)
            {
                return base.CreateReferentialConstraintDefinition(foreign, key, lpar, columns, comma, referencesPeriod, rpar, referencesSpecification);
            }

            return new Ast.HvReferentialConstraintDefinition(this.ToAtom(foreign, Miberia.AnsiSql.AST.Keyword.Foreign), this.ToAtom(key, Miberia.AnsiSql.AST.Keyword.Key), this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), columns, this.ToAtom(comma, Miberia.AnsiSql.AST.Punctuator.Comma), referencesPeriod, this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), referencesSpecification, disableOption);
        }

        

        protected virtual global::Miberia.AnsiSql.AST.SqlCheckConstraintDefinition CreateHvCheckConstraintDefinition(global::Zenletia.Parsers.Coco.Token check, global::Zenletia.Parsers.Coco.Token lpar, global::Miberia.AnsiSql.AST.SqlSearchCondition searchCond, global::Zenletia.Parsers.Coco.Token rpar, Ast.HvEnableOrDisable enableOrDisable)
        {
            // With no ENABLE or DISABLE the plain ANSI check constraint is built. Otherwise the
            // dialect node adds that option after the closing paren.
            if (enableOrDisable == null)
            {
                return base.CreateCheckConstraintDefinition(check, lpar, searchCond, rpar);
            }

            return new Ast.HvCheckConstraintDefinition(this.ToAtom(check, Miberia.AnsiSql.AST.Keyword.Check), this.ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar), searchCond, this.ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), enableOrDisable);
        }

        //<table_element>      ::=  <table_element> COMMENT <string>
        protected virtual global::Miberia.Hv.Sql.Ast.HvTableComment CreateTableComment(global::Miberia.Hv.Sql.Ast.HvComment comment)
        {
            // Gives an already built comment node the role of a table comment.
            return new global::Miberia.Hv.Sql.Ast.HvTableComment(comment);
        }

        //<table_element>      ::=  <table_element> PARTITIONED BY '(' <table_element_list> ')'
        protected virtual global::Miberia.Hv.Sql.Ast.HvPartitionedBy CreatePartitionedBy(global::Zenletia.Parsers.Coco.Token partitionedToken, global::Zenletia.Parsers.Coco.Token byToken, global::Zenletia.Parsers.Coco.Token lparToken, global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlColumnDefinition> columns, global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas, global::Zenletia.Parsers.Coco.Token rparToken)
        {
            // The partition columns are full column definitions, each with name and type, stored
            // with their commas between the PARTITIONED BY atoms and the parens.
            return new Ast.HvPartitionedBy(this.ToAtom(partitionedToken, Ast.Keyword.Partitioned), this.ToAtom(byToken, Miberia.AnsiSql.AST.Keyword.By), this.ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq(columns, commas), this.ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
    }
}
