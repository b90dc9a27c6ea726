/*
 * Parses one SQL dialect on top of the generic SqlParser by adjusting its defaults and building
 * dialect-specific syntax tree nodes. The constructor adds abbreviated statement start words and
 * merges the dialect's reserved function names into the base sets, then takes a few names back
 * out. Names whose text looks like a template are turned into TdBashTemplatedName nodes instead of
 * ordinary names. Token handling is widened through an identifier set and a kind alias table, and
 * both scanner factories return the dialect scanner. The remaining factory methods wrap raw tokens
 * with ToAtom, tagging each one with its keyword or punctuator so the tree keeps the exact source
 * tokens.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.T12Data.Sql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region constructor

        /// <summary>
        /// Hands the dialect's enum helper to the base parser. It then registers the extra start
        /// words and the reserved function names, so every instance starts with the same adjusted
        /// sets.
        /// </summary>
        public TdParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, T12EnumValuesUtils.Instance, isDynamicSqlContext)
        {
            // Adds the lowercase short forms to the statement start words, so a statement that
            // opens with one of them counts as a start, just like the full keyword.
            this.SqlStartTokens.Add("upd");
            this.SqlStartTokens.Add("ins");
            this.SqlStartTokens.Add("del");
            this.SqlStartTokens.Add("sel");

            // Runs once per instance, after the start words are added. It changes the inherited
            // reserved-name sets in place.
            SetReservedFunctionNames();
        }

        #endregion

        #region functions

        /// <summary>
        /// Templated text such as "${db}.t" becomes a TdBashTemplatedName atom; any other token
        /// falls back to the base name construction.
        /// </summary>
        protected override SqlName CreateAstName(Token name) => IsTemplated(name)
            ? new TdBashTemplatedName(ToAtom(name))
            : base.CreateAstName(name);

        protected override SqlSimpleName CreateSimpleName(Token name) => IsTemplated(name)
            ? new TdBashTemplatedName(ToAtom(name))
            : base.CreateSimpleName(name);

        private static bool IsTemplated(Token name) => name?.val is { } val
        && (val.Contains("${")
        || (val.Length >= 3 && val[0] == '@' && val[^1] == '@'));


        #endregion

        #region Reserved Functions

        /// <summary>
        /// Lists token kinds for the dialect's reserved function names. _LEAD appears here but
        /// SetReservedFunctionNames removes it afterwards, so it does not end up reserved.
        /// </summary>
        protected virtual HashSet<int> T12ReservedFunctionNames { get; set; } = new()
        {
            _ABORTSESSION,
            _AVE,
            _AVERAGE,
            _COLLECT,
            _CHARACTER,
            _CSUM,
            _FIRST_VALUE,
            _HASHAMP,
            _HASHBAKAMP,
            _INDEX,
            _INTERVAL,
            _JSONGETVALUE,
            _JSON_PUBLISH,
            _JSON_SHRED_BATCH,
            _JSON_SHRED_BATCH_U,
            _KURTOSIS,
            _LAST_VALUE,
            _LEAD,
            _LEFT,
            _MAVG,
            _MAXIMUM,
            _MDIFF,
            _MINIMUM,
            _MLINREG,
            _MSUM,
            _QUANTILE,
            _RIGHT,
            _SKEW,
            _SUBSTR,
            _TRANSLATE,
            _TRANSLATE_CHK,
            _TRYCAST,
            _XMLCOMMENT,
            _XMLCONCAT,
            _XMLDOCUMENT,
            _XMLELEMENT,
            _XMLFOREST,
            _XMLPARSE,
            _XMLPI,
            _XMLQUERY,
            _XMLSERIALIZE,
            _XMLTABLE,
            _XMLTEXT,
            _XMLVALIDATE
        };
        /// <summary>
        /// Holds the uppercase text of the reserved names. It is merged into the base text set
        /// alongside the kind set above.
        /// </summary>
        protected virtual HashSet<string> T12ReservedFunctionNamesValues { get; set; } = new()
        {
            "AVE",
            "AVERAGE",
            "CHARACTER",
            "CSUM",
            "FIRST_VALUE",
            "HASHAMP",
            "HASHBAKAMP",
            "INDEX",
            "INTERVAL",
            "JSONGETVALUE",
            "JSON_PUBLISH",
            "JSON_SHRED_BATCH",
            "JSON_SHRED_BATCH_U",
            "KURTOSIS",
            "LAST_VALUE",
            "LEAD",
            "LEFT",
            "MAVG",
            "MAXIMUM",
            "MDIFF",
            "MINIMUM",
            "MLINREG",
            "MSUM",
            "QUANTILE",
            "RIGHT",
            "SKEW",
            "SUBSTR",
            "TRANSLATE",
            "TRANSLATE_CHK",
            "TRYCAST",
            "XMLCOMMENT",
            "XMLCONCAT",
            "XMLDOCUMENT",
            "XMLELEMENT",
            "XMLFOREST",
            "XMLPARSE",
            "XMLPI",
            "XMLQUERY",
            "XMLSERIALIZE",
            "XMLTABLE",
            "XMLTEXT",
            "XMLVALIDATE",
        };

        /// <summary>
        /// Holds the single token kind _ADD. Callers can change its contents, but they cannot
        /// replace the set itself.
        /// </summary>
        public HashSet<int> Forbidden { get; } = new()
        {
                _ADD,
        };

        /// <summary>
        /// The merge has to come before the removals. Otherwise a name such as LEAD, which the
        /// dialect list adds back, would survive. Removing a name that is absent does nothing.
        /// </summary>
        private void SetReservedFunctionNames()
        {
            ReservedFunctionNames.UnionWith(T12ReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(T12ReservedFunctionNamesValues);

            //TD inconsistencies

            ReservedFunctionNames.Remove(_CONVERT);
            // Each removal touches both the kind set and the text set, so the two stay in step for
            // the same function.
            ReservedFunctionNamesValues.Remove("CONVERT");
            ReservedFunctionNames.Remove(_LAG);
            ReservedFunctionNamesValues.Remove("LAG");
            ReservedFunctionNames.Remove(_LEAD);
            ReservedFunctionNamesValues.Remove("LEAD");
            ReservedFunctionNames.Remove(_PERIOD);
            ReservedFunctionNamesValues.Remove("PERIOD");
            ReservedFunctionNames.Remove(_POSITION);
            ReservedFunctionNamesValues.Remove("POSITION");
            ReservedFunctionNames.Remove(_SYSTEM_TIME);
            ReservedFunctionNamesValues.Remove("SYSTEM_TIME");
            ReservedFunctionNames.Remove(_TREAT);
            ReservedFunctionNamesValues.Remove("TREAT");
        }

        #endregion

        #region Methods

        /// <summary>
        /// A token starts a statement if it is a base start word (including the short forms added
        /// above), a DDL start word, or a temporal-table start word. The last two are matched on
        /// the token's text, not its kind.
        /// </summary>
        public bool IsSqlSentenceStart(Token tk) => IsSqlStart(tk) || IsDdlSentence(tk) || isTemporalTableSupportSencence(tk);

        /// <summary>
        /// Any exception raised while parsing the type is turned into null. Callers must therefore
        /// treat null as "not a data type" rather than expect an error.
        /// </summary>
        public SqlDataType ParseSqlDataType(in Fragment<Token> tokens, CancellationToken cancellationToken)
        {
            try
            {
                return Type(in tokens);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// _REPLACE is rejected before anything else, so neither the dialect identifier set nor the
        /// base rules can accept it as a name. Next the dialect set is checked, and only then the
        /// base rules.
        /// </summary>
        protected override bool IsIdent(Token token)
        {
            if (token.kind == _REPLACE) return false;
            if (idents.Contains(token.kind))
                return true;

            return base.IsIdent(token);
        }

        /// <summary>
        /// A token also matches if the alias table maps its own kind to the requested kind. This
        /// lets one token kind stand in for another.
        /// </summary>
        public override bool MatchToken(Token tk, int kind) => base.MatchToken(tk, kind) || kind == GetAliasKind(tk);

        /// <summary>
        /// Returns -1 when the kind has no alias, so the alias check in MatchToken fails unless -1
        /// itself is requested.
        /// </summary>
        private int GetAliasKind(Token tk) => aliases.TryGetValue(tk.kind, out var kind) ? kind : -1;

        /// <summary>
        /// Both scanner factories return the dialect scanner, so whichever path the base parser
        /// takes, the same tokens are produced.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Miberia.T12Data.Sql.Parser.Scanner(buffer);

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Miberia.T12Data.Sql.Parser.Scanner(buffer);

        private bool IsDdlSentence(Token tk) => SqlDataStartTokens.Contains(tk.val);

        private bool isTemporalTableSupportSencence(Token tk) => T12TemporalTableSupportTokens.Contains(tk.val);

        /// <summary>
        /// The list must be non-empty, because [^1] reads its last statement. The result is true
        /// only when that statement's location can be found and its last line differs from the
        /// semicolon's line. If the location cannot be found, the result is false.
        /// </summary>
        private bool AreOnDifferentLine(Token semiColon, IList<ISqlStatement> stats)
        {
            return stats[^1].GetLocation(GetLocatorToken(), out FullLocation loc) && loc.Line2 != semiColon.line;
        }

        #region Fixed point

        /// <summary>
        /// "12.5" and ".5" give true. "12." is false because the dot is last, "1.2.3" is false
        /// because it has two dots, "12" and "" are false because they have no dot, and "1e.5" is
        /// false because 'e' is not a digit.
        /// </summary>
        private bool IsFixedPointNumber(Token number)
        {
            if (number is null)
                return false;

            var value = number.val;

            // Must contain exactly one dot (fixed-point number)
            var firstDot = value.IndexOf('.');
            if (firstDot < 0 || firstDot == value.Length - 1)
                return false;

            if (value.IndexOf('.', firstDot + 1) >= 0)
                return false; // more than one dot, not fixed point

            // All chars must be digits or dot
            foreach (char c in value)
            {
                if (!char.IsAsciiDigit(c) && c != '.')
                    return false;
            }
            return true;
        }
        #endregion

        #endregion

        #region Temporal table support

        /// <summary>
        /// Wraps the AS token as a Keyword.Aas atom. The name, period type, NOT NULL attribute and
        /// time kind are stored as given.
        /// </summary>
        protected TdTemporalColumn CreateTemporalColumn(SqlName name, TdPeriodType periodType, TdNotNullAttribute notNullAttribute, Token aas, TdValidOrTransactionTime validOrTransactionTime)
        {
            return new TdTemporalColumn(name, periodType, notNullAttribute, ToAtom(aas, global::Miberia.AnsiSql.AST.Keyword.Aas), validOrTransactionTime);
        }

        /// <summary>
        /// Pairs the NOT and NULL tokens into one attribute node, each tagged with its own keyword.
        /// </summary>
        protected TdNotNullAttribute CreateNotNull(Token tknot, Token tknull) => new TdNotNullAttribute(ToAtom(tknot, global::Miberia.AnsiSql.AST.Keyword.Not), ToAtom(tknull, global::Miberia.AnsiSql.AST.Keyword.Null));
        /// <summary>
        /// The object-type token is turned into a keyword node by CreateTdObjectNameKeyword, which
        /// a derived parser can override along with this method.
        /// </summary>
        protected virtual TdObjectName CreateTdObjectName(Token objectType, SqlName objectName)
        {
            return new TdObjectName(
                CreateTdObjectNameKeyword(objectType),
                objectName
                );
        }
        protected virtual TdCommentOnObjectNameOnly CreateCommentOnObjectNameOnly(SqlName objectName)
        {
            return new TdCommentOnObjectNameOnly(
                objectName
            );
        }

        /// <summary>
        /// Keeps the WITH and SCHEMA tokens as separate atoms next to the schema name.
        /// </summary>
        protected TdWithSchemaAttribute CreateWithSchemaAttribute(Token tkwith, Token tkschema, SqlName SchemaName) => new TdWithSchemaAttribute(ToAtom(tkwith, global::Miberia.AnsiSql.AST.Keyword.With), ToAtom(tkschema, global::Miberia.AnsiSql.AST.Keyword.Schema), SchemaName);

        #endregion

        #region Varying clause

        /// <summary>
        /// Wraps the VARYING keyword together with whichever option follows it: columns or a
        /// using-function option.
        /// </summary>
        protected virtual TdVaryingClause CreateVaryingClause(Token varying, ITdVaryingClauseOption varyingOption)
            => new TdVaryingClause(
                ToAtom(varying, global::Miberia.AnsiSql.AST.Keyword.Varying),
                varyingOption
            );
        protected virtual TdVaryingColumnsOption CreateVaryingColumnsOption(Token columns, SqlParenthesizedExpr columnsNumericParameter)
            => new TdVaryingColumnsOption(
                ToAtom(columns, global::Miberia.AnsiSql.AST.Keyword.Columns),
                columnsNumericParameter
            );

        /// <summary>
        /// Keeps the USING and FUNCTION keywords as separate atoms ahead of the function name.
        /// </summary>
        protected virtual TdVaryingUsingFunctionOption CreateVaryingUsingFunctionOption(Token usingKeyword, Token functionKeyword, SqlName functionName)
            => new TdVaryingUsingFunctionOption(
                ToAtom(usingKeyword, global::Miberia.AnsiSql.AST.Keyword.Using),
                ToAtom(functionKeyword, global::Miberia.AnsiSql.AST.Keyword.Function),
                functionName
            );

        #endregion

        #region Constraints

        /// <summary>
        /// The comma is kept as a punctuator atom, so a constraint that ends a list keeps its
        /// separator.
        /// </summary>
        protected TdConstraintNotNull CreateConstraintNotNull(TdNotNullAttribute tknull, Token comma) => new TdConstraintNotNull(tknull, ToAtom(comma, Punctuator.Comma));

        #endregion

        #region Options

        /// <summary>
        /// Uses the dialect's own Keyword enum rather than the ANSI one; the global:: qualifier
        /// tells the two Keyword types apart.
        /// </summary>
        protected TdValidTime CreateValidTime(Token vt) => new TdValidTime(ToAtom(vt, global::Miberia.T12Data.Sql.Ast.Keyword.ValidTime));

        protected TdTransactionTime CreateTransactionTime(Token tt) => new TdTransactionTime(ToAtom(tt, global::Miberia.T12Data.Sql.Ast.Keyword.Transactiontime));

        /// <summary>
        /// SET and MULTISET each become a single-keyword node.
        /// </summary>
        private TdSet CreateSet(Token tk) => new TdSet(ToAtom(tk, global::Miberia.AnsiSql.AST.Keyword.Set));
        private TdMultiSet CreateMultiset(Token tk) => new TdMultiSet(ToAtom(tk, global::Miberia.AnsiSql.AST.Keyword.Multiset));
        #endregion

        #region Create Index
        /// <summary>
        /// ToCommaSeq pairs the index definitions with the comma tokens between them, and the ON
        /// token and temporary target are attached after the list.
        /// </summary>
        protected TdCreateIndex CreateIndex(Token create, IList<TdIndex> indexDefinitions, IList<Token> commas, Token on, TdTemporary onTemporary)
        {
            var indexCommaSeq = ToCommaSeq(indexDefinitions, commas);
            return new TdCreateIndex(ToAtom(create, global::Miberia.AnsiSql.AST.Keyword.Create), indexCommaSeq, ToAtom(on, global::Miberia.AnsiSql.AST.Keyword.On), onTemporary);
        }

        /// <summary>
        /// Builds the first index in a list. It may carry UNIQUE, and its comma slot is left empty.
        /// </summary>
        protected TdIndex CreateIndexCreateDefinition(Token unique, Token index, SqlName name, Token all, TdMultipleColumns multipleColumns, TdOrdering ordering, TdLoading loading)
            => new TdIndex(ToAtom(unique, global::Miberia.AnsiSql.AST.Keyword.Unique), ToAtom(index, global::Miberia.AnsiSql.AST.Keyword.Index), name, ToAtom(all, global::Miberia.AnsiSql.AST.Keyword.All), multipleColumns, ordering, loading, default);
        /// <summary>
        /// Builds a following index. Its leading comma is stored, and its UNIQUE slot is left
        /// empty.
        /// </summary>
        protected TdIndex CreateIndex(Token comma, Token index, SqlName name, Token all, TdMultipleColumns multipleColumns, TdOrdering ordering, TdLoading loading)
            => new TdIndex(default, ToAtom(index, global::Miberia.AnsiSql.AST.Keyword.Index), name, ToAtom(all, global::Miberia.AnsiSql.AST.Keyword.All), multipleColumns, ordering, loading, ToAtom(comma, Punctuator.Comma));

        /// <summary>
        /// Stores UNIQUE and INDEX but leaves the ALL, ordering and comma slots empty.
        /// </summary>
        private TdIndex CreateUniqueIndex(Token comma, Token unique, Token index, SqlName name, TdMultipleColumns multipleColumns, TdLoading loading)
            => new TdIndex(ToAtom(unique, global::Miberia.AnsiSql.AST.Keyword.Unique), ToAtom(index, global::Miberia.AnsiSql.AST.Keyword.Index), name, default, multipleColumns, default, loading, default);

        /// <summary>
        /// The name is converted with ToReferencedName, so the temporary target is recorded as a
        /// reference to an existing object.
        /// </summary>
        protected TdTemporary CreateTemporary(Token temporary, SqlName name) => new TdTemporary(ToAtom(temporary, global::Miberia.AnsiSql.AST.Keyword.Temporary), ToReferencedName(name));

        #endregion

        #region Create Hash Index
        /// <summary>
        /// Keeps each keyword as its own atom, in source order: CREATE, HASH, INDEX, then ON before
        /// the table name.
        /// </summary>
        private TdCreateHashIndex CreateHashIndex(Token create, Token hash, Token index, SqlName indexName, TdOptions indexOptions, TdMultipleColumns indexColumns, Token on, SqlName tableName, TdByMultipleColumns byColumns, TdOrdering ordering)
        {
            return new TdCreateHashIndex(
                ToAtom(create, global::Miberia.AnsiSql.AST.Keyword.Create),
                ToAtom(hash, global::Miberia.AnsiSql.AST.Keyword.Hash),
                ToAtom(index, global::Miberia.AnsiSql.AST.Keyword.Index),
                indexName,
                indexOptions,
                indexColumns,
                ToAtom(on, global::Miberia.AnsiSql.AST.Keyword.On),
                tableName,
                byColumns,
                ordering
            );
        }

        private TdByMultipleColumns CreateByMultipleColumns(Token by, TdMultipleColumns columns) => new TdByMultipleColumns(ToAtom(by, global::Miberia.AnsiSql.AST.Keyword.By), columns);

        /// <summary>
        /// Combines ORDER BY with an optional values-or-hash choice and a parenthesized column
        /// name.
        /// </summary>
        private TdOrdering CreateOrdering(Token o, Token b, TdValuesHash vh, TdOrderColumnName ocn) => new TdOrdering(ToAtom(o, global::Miberia.AnsiSql.AST.Keyword.Order), ToAtom(b, global::Miberia.AnsiSql.AST.Keyword.By), vh, ocn);

        /// <summary>
        /// Keeps both parentheses around the column name as punctuator atoms.
        /// </summary>
        private TdOrderColumnName CreateOrderColumnName(Token lp, SqlName id, Token rp) => new TdOrderColumnName(ToAtom(lp, Punctuator.Lpar), id, ToAtom(rp, Punctuator.Rpar));

        private TdValues CreateValues(Token v) => new TdValues(ToAtom(v, global::Miberia.AnsiSql.AST.Keyword.Values));

        private TdHash CreateHash(Token h) => new TdHash(ToAtom(h, global::Miberia.AnsiSql.AST.Keyword.Hash));
        #endregion
    }
}
