/*
 * Extends the base SQL parser for a PostgreSQL dialect. The constructor adjusts the inherited
 * reserved-function sets: it adds the Pg entries, then strips a fixed list of names that stay
 * usable as functions. It then copies the resulting reserved set into the invalid variable names
 * and builds an update-specific name-validation set. Identifier and statement-start checks look at
 * Pg-specific token sets before falling back to the base parser. The remaining methods are
 * factories: they turn tokens into atoms through the ToAtom overloads and build Pg AST nodes, or
 * return the plain base node when no Pg-only part is present.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.KeywordMapping;
using System;
using System.Collections.Generic;
using System.Linq;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using PgKeywordKind = Miberia.Pg.Sql.Ast.Keyword;
using PgOperatorKind = Miberia.Pg.Sql.Ast.Operator;
using PgPunctuatorKind = Miberia.Pg.Sql.Ast.Punctuator;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Matched against the token's text (token.val), not its kind, by IsSqlStart.
        /// </summary>
        protected static readonly HashSet<string> SqlDataStartTokens;
        /// <summary>
        /// Token kinds that IsIdent accepts as identifiers, in addition to whatever the base parser
        /// accepts, unless NotIdents excludes them.
        /// </summary>
        private static readonly HashSet<int> Idents;
        /// <summary>
        /// Shared seed for the per-instance NamesValidation copy and for NamesValidationUpdate; it
        /// is never modified here.
        /// </summary>
        private static readonly HashSet<int> NamesValidationList;
        /// <summary>
        /// Token kinds that IsIdent rejects outright, before Idents or the base check are
        /// consulted.
        /// </summary>
        private static readonly HashSet<int> NotIdents;
        private static readonly HashSet<int> InvalidQualifiedNameAtStart;

        /// <summary>
        /// Paired with PgReservedFunctionNamesValues: one holds token kinds, the other the matching
        /// texts, and both are merged into the base sets together.
        /// </summary>
        protected virtual HashSet<int> PgReservedFunctionNames { get; set; } = new HashSet<int> { AnsiTokens._LEFT, AnsiTokens._REPLACE };
        /// <summary>
        /// Filled in the constructor as NamesValidationList plus SET, so it is a superset of
        /// NamesValidation that also contains SET.
        /// </summary>
        private readonly HashSet<int> NamesValidationUpdate = new HashSet<int>();
        protected HashSet<int> InvalidUserDefinedTypes = new HashSet<int> { AnsiTokens._ORDER, AnsiTokens._BY };
        /// <summary>
        /// Built with new HashSet over the static list, so each parser gets its own copy and
        /// changing it does not touch NamesValidationList.
        /// </summary>
        protected HashSet<int> NamesValidation { get; } = new HashSet<int>(NamesValidationList);
        /// <summary>
        /// REPLACE is listed here but is also in the non-reserved list in SetReservedFunctionNames.
        /// The removal runs after the union, so by default only LEFT stays reserved.
        /// </summary>
        protected virtual HashSet<string> PgReservedFunctionNamesValues { get; set; } = new HashSet<string> { "LEFT", "REPLACE" };
        protected virtual HashSet<int> InvalidVariablesNames { get; set; } = new HashSet<int> { AnsiTokens._BEGIN };
        protected virtual HashSet<int> InvalidTablesNames { get; set; } = new HashSet<int> { AnsiTokens._ORDER, AnsiTokens._WITH };

        /// <summary>
        /// The call order matters. SetInvalidVariablesNames copies ReservedFunctionNames, so it
        /// must run after SetReservedFunctionNames, or it would capture the set before the Pg
        /// additions and removals.
        /// </summary>
        public PgParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, null, isDynamicSqlContext)
        {
            SetReservedFunctionNames();
            SetInvalidVariablesNames();
            SetNameValidationUpdate();
        }

        private void SetNameValidationUpdate()
        {
            // Copies the static list first and then adds SET, so SET is validated in this set but
            // not in NamesValidation.
            NamesValidationUpdate.UnionWith(NamesValidationList);
            NamesValidationUpdate.Add(AnsiTokens._SET);
        }

        public override bool IsSqlStart(Token token)
        {
            // Checked first by text; only tokens not in SqlDataStartTokens reach the base parser's
            // own check.
            return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
        }

        protected virtual void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(PgReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(PgReservedFunctionNamesValues);

            // Each entry pairs a token kind with its text, so both reserved sets can be trimmed in
            // step.
            var nonReservedFunctions = new[]
            {
                (AnsiTokens._AT, "AT"),
                (AnsiTokens._CUBE, "CUBE"),
                (AnsiTokens._LAG, "LAG"),
                (AnsiTokens._LOWER, "LOWER"),
                (AnsiTokens._PERIOD, "PERIOD"),
                (AnsiTokens._POSITION, "POSITION"),
                (AnsiTokens._REPLACE, "REPLACE"),
                (AnsiTokens._RIGHT, "RIGHT"),
                (AnsiTokens._ROLLUP, "ROLLUP"),
                (AnsiTokens._SET, "SET"),
                (AnsiTokens._CONVERT, "CONVERT"),
                (AnsiTokens._FIRST_VALUE, "FIRST_VALUE"),
                (AnsiTokens._LEAD, "LEAD"),
                (AnsiTokens._LISTAGG, "LISTAGG"),
                (AnsiTokens._OCTET_LENGTH, "OCTET_LENGTH"),
                (AnsiTokens._STDDEV_POP, "STDDEV_POP"),
                (AnsiTokens._STDDEV_SAMP, "STDDEV_SAMP"),
                (AnsiTokens._LAST_VALUE, "LAST_VALUE"),
                (AnsiTokens._PERCENT_RANK, "PERCENT_RANK"),
                (AnsiTokens._VAR_POP, "VAR_POP"),
                (AnsiTokens._VAR_SAMP, "VAR_SAMP"),
                (AnsiTokens._SYSTEM_TIME, "SYSTEM_TIME"),
                (AnsiTokens._TRANSLATE, "TRANSLATE"),
                (AnsiTokens._UNNEST, "UNNEST"),
                (AnsiTokens._PERCENTILE_CONT, "PERCENTILE_CONT"),
                (AnsiTokens._PERCENTILE_DISC, "PERCENTILE_DISC"),
                (AnsiTokens._TRIM, "TRIM"),
                (AnsiTokens._TREAT, "TREAT"),
                (AnsiTokens._SUBSTRING, "SUBSTRING"),
            };

            // Remove on a missing element is a no-op, so entries the base never reserved are
            // harmless. For example, REPLACE, added by the union above, is taken out again here.
            foreach (var (token, name) in nonReservedFunctions)
            {
                ReservedFunctionNames.Remove(token);
                ReservedFunctionNamesValues.Remove(name);
            }
        }

        private void SetInvalidVariablesNames()
        {
            // A one-time union at construction: later changes to ReservedFunctionNames are not
            // reflected. BEGIN from the initializer stays, and reserved names such as LEFT become
            // invalid as variable names.
            InvalidVariablesNames.UnionWith(ReservedFunctionNames);
        }

        protected override bool IsIdent(Token token)
        {
            // NotIdents wins over both Idents and the base check, so a kind listed in both sets is
            // never an identifier.
            if (NotIdents.Contains(token.kind))
            {
                return false;
            }
            // Kinds in Idents are accepted without consulting the base parser.
            return Idents.Contains(token.kind) || base.IsIdent(token);
        }

        /// <summary>
        /// Builds the same Scanner type as CreateScanner but without setting any flags.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            // Unlike GetScanner, this scanner is created with the IsPlSqlScanner flag set.
            return new Scanner(buffer)
            { Flags = Miberia.AnsiSql.Parser.Scanner.Flag.IsPlSqlScanner };
        }

        /// <summary>
        /// Wraps a parsed statement together with its terminating semicolon atom.
        /// </summary>
        protected virtual PgStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            return new PgStat(stat,
                ToAtom(semicolon, Punctuator.Semicolon)
                );
        }

        /// <summary>
        /// A null token produces a null keyword atom, because the ToAtom overloads return null for
        /// missing tokens.
        /// </summary>
        protected virtual ISqlReturnValue CreateReturnNextExpression(Token next, SqlExpr expression)
        {
            return new PgReturnNextExpression(ToAtom(next, Keyword.Next), expression);
        }

        protected virtual ISqlReturnValue CreateReturnQuery(Token query, SqlSubQuery subQuery)
        {
            return new PgReturnQuery(ToAtom(query, Keyword.Query), subQuery);
        }

        /// <summary>
        /// Parameters and commas are zipped into one comma sequence by ToCommaSeq, so the comma
        /// list is expected to separate the parameter list.
        /// </summary>
        protected virtual ISqlReturnValue CreateReturnExecuteCommand(Token query, Token execute, SqlLiteralExpr command, Token @using, IList<SqlExpr> parameters, IList<Token> commas)
        {
            return new PgReturnExecuteCommand(ToAtom(query, Keyword.Query), ToAtom(execute, Keyword.Execute), command,
                ToAtom(@using, Keyword.Using), ToCommaSeq(parameters, commas)
            );
        }

        protected virtual Token GetBracketToken(IList<Token> ident)
        {
            // Delegates to CommentsFilter.Concat starting at index 0, returning a single token
            // built from the whole identifier token list.
            return Zenletia.Common.Tools.Parser.CommentsFilter.Concat(ident, 0);
        }

        protected virtual PgMaterializedStatement CreateMaterializedStatement(Token not, Token materialized)
        {
            return new PgMaterializedStatement(ToAtom(not, PgKeywordKind.Not), ToAtom(materialized, Keyword.Materialized));
        }

        protected virtual PgValuesQuery CreateValuesQuery(Token values, IList<SqlExpr> exprL, IList<Token> commas, SqlOrderBy or, SqlLimitClause li, SqlResultOffsetClause ro, SqlFetchFirstClause ft)
        {
            return new PgValuesQuery(ToAtom(values, Keyword.Values), ToCommaSeq(exprL, commas), or, li, ro, ft);
        }

        protected virtual SqlCommonTableExpression CreateCTE(Token recursive, SqlName queryname, SqlColumnNameList columnList, Token aas, PgMaterializedStatement materialized, Token lpar, ISqlDml query, Token rpar, SqlSearchClause sc, SqlCycleClause cc)
        {
            // Without a MATERIALIZED clause the plain base CTE node is produced, so Pg nodes
            // appear only when that clause was parsed.
            if (materialized == null)
            {
                return base.CreateCTE(recursive, queryname, columnList, aas, lpar, query, rpar, sc, cc);
            }
            return new PgCommonTableExpression(ToAtom(recursive, Keyword.Recursive), queryname,
                columnList, ToAtom(aas, Keyword.Recursive), materialized,
                ToAtom(lpar, Punctuator.Lpar), query, ToAtom(rpar, Punctuator.Rpar), sc, cc
            );
        }

        /// <summary>
        /// Create a <see cref="PgKeyword"/> from keyword known ones
        /// </summary>
        protected PgKeyword ToAtom(Token alias, PgKeywordKind kind, bool isError = false)
        {
            // The error branch is checked before the null check, so a keyword with the warning
            // text is returned even when alias is null.
            AtomMetadata errorMetadata = default;
            if (isError)
            {
                return new PgKeyword("⚠", kind, ref CreateAtomMetadata(alias, ref errorMetadata, false));
            }
            if (alias == null)
            {
                return null;
            }
            AtomMetadata metadata = default;
            return new PgKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref metadata, false));
        }

        /// <summary>
        /// Create a PgPunctuator from known punctuators.
        /// </summary>
        protected virtual PgPunctuator ToAtom(Token tk, PgPunctuatorKind kind)
        {
            // Returns null for a missing token so optional punctuation simply leaves that part of
            // the node empty.
            if (tk == null)
            {
                return null;
            }

            AtomMetadata metadata = default;
            return new PgPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual PgOperator ToAtom(Token tk, PgOperatorKind kind)
        {
            if (tk == null)
            {
                return null;
            }

            AtomMetadata userDefinedMetadata = default;
            // A user-defined operator token ignores the requested kind and becomes a
            // PgUserDefinedOperator carrying the token's own text.
            if (tk.kind == Tokens._USER_DEFINED_OPERATOR)
            {
                return new PgUserDefinedOperator(tk.val, ref CreateAtomMetadata(tk, ref userDefinedMetadata, false));
            }
            AtomMetadata metadata = default;
            return new PgOperator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        protected virtual PgLanguageKeyword CreateLanguageKeyword(Token language)
        {
            // Converts the language token with ToLanguageNameKeyword before wrapping it.
            return new PgLanguageKeyword(ToLanguageNameKeyword(language));
        }

        protected virtual PgLanguageLiteral CreateLanguageLiteral(SqlLiteralExpr expr)
        {
            return new PgLanguageLiteral(expr);
        }

        protected virtual SqlTableOrQueryFactor CreateTableOrQueryFactor(Token only, SqlName name, Token asterisk, IList<ISqlTableFactorOption> options)
        {
            // With neither ONLY nor the trailing asterisk present, the plain base factor is built.
            // Otherwise a Pg node is built in which the absent one of the two is a null atom.
            if (only == null && asterisk == null)
            {
                return base.CreateTableOrQueryFactor(name, options);
            }
            return new PgTableOrQueryFactor(
                ToAtom(only, Keyword.Only),
                name,
                ToAtom(asterisk, Operator.Multiply),
                options.ToSeq()
                );
        }

        /// <summary>
        /// The op token must be non-null, since its kind is read immediately. Only the six
        /// comparison kinds below are accepted.
        /// </summary>
        protected virtual PgUsingOperatorProcessor CreateOperator(Token op)
        {
            UsingOperator ope;
            // Maps comparison token kinds to UsingOperator values, for example a _GTEQ token
            // becomes GtEquals. The token's own text is kept as the atom value.
            if (op.kind == AnsiTokens._EQ)
            {
                ope = UsingOperator.Equal;
            }
            else if (op.kind == AnsiTokens._GT)
            {
                ope = UsingOperator.GreaterThan;
            }
            else if (op.kind == AnsiTokens._GTEQ)
            {
                ope = UsingOperator.GtEquals;
            }
            else if (op.kind == AnsiTokens._LT)
            {
                ope = UsingOperator.LessThan;
            }
            else if (op.kind == AnsiTokens._LTEQ)
            {
                ope = UsingOperator.LtEquals;
            }
            else if (op.kind == AnsiTokens._DIF)
            {
                ope = UsingOperator.Different;
            }
            else
            {
                // Any other token kind aborts with InvalidOperationException naming the token
                // text.
                throw new InvalidOperationException($"Unknown For Argument Option: {op.val}");
            }

            AtomMetadata metadata = default;
            return new PgUsingOperatorProcessor(op.val, ope, ref CreateAtomMetadata(op, ref metadata, false));
        }

        protected virtual SqlDirection CreateDirection(Token us, PgUsingOperatorProcessor literal)
        {
            // Combines the USING keyword with an operator built by CreateOperator into a sort
            // direction.
            return new PgUsingOperator(ToAtom(us, Keyword.Using), literal);
        }

        protected virtual PgRowsFromStatement CreatePgRowsFromStatement(Token lat, Token rows, Token from, Token lpar, SqlTableValuedFunctionCall functionCall, Token rpar, IList<ISqlTableFactorOption> options)
        {
            // LATERAL, ROWS, FROM and the parentheses become atoms; absent tokens become null
            // parts.
            return new PgRowsFromStatement(ToAtom(lat, Keyword.Lateral), ToAtom(rows, Keyword.Rows), ToAtom(from, Keyword.From), ToAtom(lpar, Punctuator.Lpar)
                ,functionCall , ToAtom(rpar, Punctuator.Rpar), options.ToSeq());
        }

        protected virtual PgDelete CreateDelete(Token delete, SqlFromClause fromClause, SqlUsing us, SqlWhereClause whereClause, PgReturningClause returning)
        {
            // The two trailing parts of the Pg delete node are always passed as Option.Empty by
            // this factory.
            return new PgDelete(ToAtom(delete, Keyword.Delete), fromClause, us, whereClause, returning, Option.Empty, Option.Empty);
        }

        protected virtual PgReturningClause CreateReturningClause(Token returning, Choice<SqlOperator, PgOutputExpression> outputExpr, SqlInto intoClause)
        {
            // The output expression is either a plain SqlOperator or a PgOutputExpression, passed
            // through unchanged with the optional INTO clause.
            return new PgReturningClause(ToAtom(returning, Keyword.Returning), outputExpr, intoClause);
        }

        protected virtual PgUpdateTargetOnly CreateUpdateTargetOnly(Token tkonly, SqlName name, SqlAsCorrelationName alias)
        {
            // Wraps the ONLY keyword with the update target's name and optional alias.
            return new PgUpdateTargetOnly(ToAtom(tkonly, Keyword.Only), name, alias);
        }
    }
}
