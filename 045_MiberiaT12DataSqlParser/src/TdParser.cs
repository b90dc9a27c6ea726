#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Artinsoft.Matchine.Runtime.Collections;
using Artinsoft.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using static Miberia.T12Data.Sql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region variables

        protected static readonly HashSet<string> SqlDataStartTokens;
        protected static readonly HashSet<string> T12TemporalTableSupportTokens;
        private static HashSet<int> idents;
        private static Dictionary<int, int> aliases;
        private static HashSet<int> NamesValidation;
        private static TdKeywordMapper mapper;
        private static Dictionary<int, Operator> operatorMap;

        private static StartSet InsertStart;
        private static StartSet AssignmentStart;
        private static StartSet CallStart;
        private static StartSet MergeStart;
        private static StartSet DeleteStart;
        private static StartSet SelectStart;
        private static StartSet StatementStart;
        private static StartSet UpdateStartSet;
        private static FollowSet SColonFollow;
        private static FollowSet StatementFollow;
        private static FollowSet OptionPrimaryTimeFollow;
        private static FollowSet ProcedureFollow;
        private static FollowSet MacroFollow;
        private static FollowSet StatementFollow2;
        private static FollowSet DDLFollows;
        private static FollowSet StatFollow;
        private static FollowSet TableOptionsFollow;
        private static FollowSet ParameterDeclarationFollow;
        private static RecoverySetup RecoverUntilSColon;
        private static RecoverySetup CreateTableRecovery;
        private static RecoverySetup TableOptionsRecovery;
        private static RecoverySetup CreateProcedureRecovery;
        private static RecoverySetup RoutineBodyRecovery;
        private static RecoverySetup ParameterDeclarationRecovery;
        private static RecoverySetup CreateJoinIndexRecovery;
        private static RecoverySetup MacroRecovery;
        private static RecoverySetup CreateFunctionRecovery;
        private static RecoverySetup TdInsertRecovery;
        private static RecoverySetup TdSelectRecovery;
        private static RecoverySetup AssigmentRecovery;
        private static StartSet IfStart;
        private static StartSet WhileStart;
        private static StartSet LoopStart;
        private static StartSet ForStart;
        private static StartSet RepeatStart;
        private static StartSet CaseStart;
        private static RecoverySetup IfStatRecovery;
        private static RecoverySetup WhileStatRecovery;
        private static RecoverySetup LoopStatRecovery;
        private static RecoverySetup ForStatRecovery;
        private static RecoverySetup RepeatStatRecovery;
        private static RecoverySetup CaseStatRecovery;
        private static RecoverySetup CallRecovery;
        private static RecoverySetup MergeRecovery;
        private static RecoverySetup DeleteRecovery;
        private static RecoverySetup UpdateRecovery;
        private static RecoverySetup QueryRecovery2;
        private static RecoverySetup OptionPrimaryTimeIndexRecovery;

        #endregion

        #region constructor

        public TdParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, T12EnumValuesUtils.Instance, isDynamicSqlContext)
        {
            // Abbreviated statement starters of the dialect, added so that IsSqlStart also
            // recognises them as the start of a statement.
            this.SqlStartTokens.Add("upd");
            this.SqlStartTokens.Add("ins");
            this.SqlStartTokens.Add("del");
            this.SqlStartTokens.Add("sel");

            // Runs after the start tokens are added and changes the base parser's reserved-name
            // sets for this instance.
            SetReservedFunctionNames();
        }

        #endregion

        #region functions

        /// <summary>
        /// Templated names become TdBashTemplatedName nodes so the placeholder text stays one
        /// opaque atom instead of being resolved as an ordinary identifier; all other names fall
        /// through to the base parser unchanged.
        /// </summary>
        protected override SqlName CreateAstName(Token name) => IsTemplated(name)
            ? new TdBashTemplatedName(ToAtom(name))
            : base.CreateAstName(name);

        /// <summary>
        /// Mirrors CreateAstName for simple names, so a templated token gets the same node type
        /// whether the grammar asks for a qualified or a simple name.
        /// </summary>
        protected override SqlSimpleName CreateSimpleName(Token name) => IsTemplated(name)
            ? new TdBashTemplatedName(ToAtom(name))
            : base.CreateSimpleName(name);

        /// <summary>
        /// A name counts as templated when it contains "${" anywhere, or is at least three
        /// characters long and both starts and ends with '@'; the length check keeps a lone "@" or
        /// "@@" from matching, since for "@" the first and last character are the same one.
        /// </summary>
        private static bool IsTemplated(Token name) => name?.val is { } val
        && (val.Contains("${")
        || (val.Length >= 3 && val[0] == '@' && val[^1] == '@'));


        #endregion

        #region Reserved Functions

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
        /// Text counterpart of T12ReservedFunctionNames. It is not an exact mirror: ABORTSESSION
        /// and COLLECT appear only in the kind set.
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

        public HashSet<int> Forbidden { get; } = new()
        {
                _ADD,
        };

        /// <summary>
        /// Order matters: the dialect names are merged in first and the removals run afterwards, so
        /// a name such as LEAD, which T12ReservedFunctionNames itself adds, still ends up not
        /// reserved. Reversing the steps would leave it reserved.
        /// </summary>
        private void SetReservedFunctionNames()
        {
            // The token-kind set and the string set are changed in pairs, so that checks by kind
            // and checks by text give the same answer; any addition or removal should touch both.
            ReservedFunctionNames.UnionWith(T12ReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(T12ReservedFunctionNamesValues);

            //TD inconsistencies

            ReservedFunctionNames.Remove(_CONVERT);
            ReservedFunctionNamesValues.Remove("CONVERT");
            ReservedFunctionNames.Remove(_LAG);
            ReservedFunctionNamesValues.Remove("LAG");
            // LEAD is listed in both dialect sets above, but this removal always wins because it
            // runs after the merge.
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
        /// A token starts a statement when it is a SQL start token, a DDL start token, or a
        /// temporal-table start token; the last two are matched against the token's text, not its
        /// kind.
        /// </summary>
        public bool IsSqlSentenceStart(Token tk) => IsSqlStart(tk) || IsDdlSentence(tk) || isTemporalTableSupportSencence(tk);

        /// <summary>
        /// Any exception thrown while parsing the type is swallowed and reported as null, so
        /// callers must treat null as "not a data type". The cancellation token is not consulted.
        /// </summary>
        public SqlDataType ParseSqlDataType(in Fragment<Token> tokens, CancellationToken cancellationToken)
        {
            try
            {
                return Type(ref tokens);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        protected override bool IsIdent(Token token)
        {
            // REPLACE is never an identifier here, even if the base parser or the idents set would
            // accept it; this check runs first so neither can override it.
            if (token.kind == _REPLACE) return false;
            if (idents.Contains(token.kind))
                return true;

            return base.IsIdent(token);
        }

        /// <summary>
        /// A token also matches an expected kind when the aliases map sends its own kind to that
        /// kind; tokens with no alias get -1, which never equals a real kind.
        /// </summary>
        protected override bool Match(Token tk, int kind) => base.Match(tk, kind) || kind == GetAliasKind(tk);

        private int GetAliasKind(Token tk) => aliases.TryGetValue(tk.kind, out var kind) ? kind : -1;

        /// <summary>
        /// Both scanner factories return the dialect scanner, so whichever path the base classes
        /// use, the dialect's tokens are the ones scanned.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Artinsoft.Parsers.Coco.Buffer buffer) => new Miberia.T12Data.Sql.Parser.Scanner(buffer);

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Artinsoft.Parsers.Coco.Buffer buffer) => new Miberia.T12Data.Sql.Parser.Scanner(buffer);

        private bool IsDdlSentence(Token tk) => SqlDataStartTokens.Contains(tk.val);

        private bool isTemporalTableSupportSencence(Token tk) => T12TemporalTableSupportTokens.Contains(tk.val);

        private bool AreOnDifferentLine(Token semiColon, IList<ISqlStatement> stats)
        {
            // Assumes stats is non-empty because it reads the last element. When that statement's
            // location cannot be resolved, the result is false, the same as "same line".
            return stats[^1].GetLocation(GetLocatorToken(), out var loc) && loc.Line2 != semiColon.line;
        }

        #region Fixed point

        /// <summary>
        /// Accepts only ASCII digits with exactly one dot that is not the last character, for
        /// example "12.5" and ".5". It rejects "12", "12." and "1.2.3", and it also rejects signs
        /// and exponents.
        /// </summary>
        private bool IsFixedPointNumber(Token number)
        {
            if (number is null)
                return false;

            var value = number.val;

            // Must contain exactly one dot (fixed-point number)
            var firstDot = value.IndexOf('.');
            // A missing dot means an integer, and a trailing dot has no fractional digits; both
            // are treated as not fixed point.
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

        protected TdTemporalColumn CreateTemporalColumn(SqlName name, TdPeriodType periodType, TdNotNullAttribute notNullAttribute, Token aas, TdValidOrTransactionTime validOrTransactionTime)
        {
            return new TdTemporalColumn(name, periodType, notNullAttribute, ToAtom(aas, Keyword.AS), validOrTransactionTime);
        }

        protected TdNotNullAttribute CreateNotNull(Token tknot, Token tknull) => new TdNotNullAttribute(ToAtom(tknot, Keyword.NOT), ToAtom(tknull, Keyword.NULL));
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

        protected TdWithSchemaAttribute CreateWithSchemaAttribute(Token tkwith, Token tkschema, SqlName SchemaName) => new TdWithSchemaAttribute(ToAtom(tkwith, Keyword.WITH), ToAtom(tkschema, Keyword.SCHEMA), SchemaName);

        #endregion

        #region Varying clause

        protected virtual TdVaryingClause CreateVaryingClause(Token varying, ITdVaryingClauseOption varyingOption)
            => new TdVaryingClause(
                ToAtom(varying, Keyword.VARYING),
                varyingOption
            );
        protected virtual TdVaryingColumnsOption CreateVaryingColumnsOption(Token columns, SqlParenthesizedExpr columnsNumericParameter)
            => new TdVaryingColumnsOption(
                ToAtom(columns, Keyword.COLUMNS),
                columnsNumericParameter
            );

        protected virtual TdVaryingUsingFunctionOption CreateVaryingUsingFunctionOption(Token usingKeyword, Token functionKeyword, SqlName functionName)
            => new TdVaryingUsingFunctionOption(
                ToAtom(usingKeyword, Keyword.USING),
                ToAtom(functionKeyword, Keyword.FUNCTION),
                functionName
            );

        #endregion

        #region Constraints

        protected TdConstraintNotNull CreateConstraintNotNull(TdNotNullAttribute tknull, Token comma) => new TdConstraintNotNull(tknull, ToAtom(comma, Punctuator.COMMA));

        #endregion

        #region Options

        protected TdValidTime CreateValidTime(Token vt) => new TdValidTime(ToAtom(vt, Keyword.VALIDTIME));

        protected TdTransactionTime CreateTransactionTime(Token tt) => new TdTransactionTime(ToAtom(tt, Keyword.TRANSACTIONTIME));

        private TdSet CreateSet(Token tk) => new TdSet(ToAtom(tk, Keyword.SET));
        private TdMultiSet CreateMultiset(Token tk) => new TdMultiSet(ToAtom(tk, Keyword.MULTISET));
        #endregion

        #region Create Index
        /// <summary>
        /// The index definitions and their separating commas are paired by ToCommaSeq, so commas
        /// normally number one fewer than the definitions.
        /// </summary>
        protected TdCreateIndex CreateIndex(Token create, IList<TdIndex> indexDefinitions, IList<Token> commas, Token on, TdTemporary onTemporary)
        {
            TdCommaSeq<TdIndex> indexCommaSeq = ToCommaSeq(indexDefinitions, commas);
            return new TdCreateIndex(ToAtom(create, Keyword.CREATE), indexCommaSeq, ToAtom(on, Keyword.ON), onTemporary);
        }

        protected TdIndex CreateIndexCreateDefinition(Token unique, Token index, SqlName name, Token all, TdMultipleColumns multipleColumns, TdOrdering ordering, TdLoading loading)
            => new TdIndex(ToAtom(unique, Keyword.UNIQUE), ToAtom(index, Keyword.INDEX), name, ToAtom(all, Keyword.ALL), multipleColumns, ordering, loading, null);
        /// <summary>
        /// Used for a definition after the first one; it keeps the leading comma on the node, and
        /// UNIQUE is always absent.
        /// </summary>
        protected TdIndex CreateIndex(Token comma, Token index, SqlName name, Token all, TdMultipleColumns multipleColumns, TdOrdering ordering, TdLoading loading)
            => new TdIndex(null, ToAtom(index, Keyword.INDEX), name, ToAtom(all, Keyword.ALL), multipleColumns, ordering, loading, ToAtom(comma, Punctuator.COMMA));

        /// <summary>
        /// The comma argument is accepted but not stored, and ALL and ordering are always null in
        /// this form.
        /// </summary>
        private TdIndex CreateUniqueIndex(Token comma, Token unique, Token index, SqlName name, TdMultipleColumns multipleColumns, TdLoading loading)
            => new TdIndex(ToAtom(unique, Keyword.UNIQUE), ToAtom(index, Keyword.INDEX), name, null, multipleColumns, null, loading, null);

        protected TdTemporary CreateTemporary(Token temporary, SqlName name) => new TdTemporary(ToAtom(temporary, Keyword.TEMPORARY), ToReferencedName(name));

        #endregion

        #region Create Hash Index
        private TdCreateHashIndex CreateHashIndex(Token create, Token hash, Token index, SqlName indexName, TdOptions indexOptions, TdMultipleColumns indexColumns, Token on, SqlName tableName, TdByMultipleColumns byColumns, TdOrdering ordering)
        {
            return new TdCreateHashIndex(
                ToAtom(create, Keyword.CREATE),
                ToAtom(hash, Keyword.HASH),
                ToAtom(index, Keyword.INDEX),
                indexName,
                indexOptions,
                indexColumns,
                ToAtom(on, Keyword.ON),
                tableName,
                byColumns,
                ordering
            );
        }

        private TdByMultipleColumns CreateByMultipleColumns(Token by, TdMultipleColumns columns) => new TdByMultipleColumns(ToAtom(by, Keyword.BY), columns);

        private TdOrdering CreateOrdering(Token o, Token b, TdValuesHash vh, TdOrderColumnName ocn) => new TdOrdering(ToAtom(o, Keyword.ORDER), ToAtom(b, Keyword.BY), vh, ocn);

        /// <summary>
        /// The parentheses around the ordering column are stored with the SQBRA and SQKET
        /// punctuator kinds.
        /// </summary>
        private TdOrderColumnName CreateOrderColumnName(Token lp, SqlName id, Token rp) => new TdOrderColumnName(ToAtom(lp, Punctuator.SQBRA), id, ToAtom(rp, Punctuator.SQKET));

        private TdValues CreateValues(Token v) => new TdValues(ToAtom(v, Keyword.VALUES));

        private TdHash CreateHash(Token h) => new TdHash(ToAtom(h, Keyword.HASH));
        #endregion
    }
}
