/*
 * Turns tokens matched by the parser, and subtrees it has already built, into T12Data syntax
 * nodes. It covers COLLECT STATISTICS USING options, collected column lists, RANGE_N and CASE_N
 * partitioning, PERIOD types, UPPERCASE and case-specific attributes, and COMPRESS phrases. Each
 * helper wraps raw tokens with ToAtom, pairing every token with the keyword or punctuator it
 * stands for, and ToCommaSeq joins repeated items with their separating commas. Where the grammar
 * offers two alternatives, a helper builds a Choice from the first one when it is non-null and
 * otherwise wraps the token for the second. None of the methods reads or writes fields, so the
 * parser can call them in any order as it recognises each construct.
 */
namespace Miberia.T12Data.Sql.Parser {
    using Zenletia.Common.AST;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Sql.Ast;
    using System;
    using System.Collections.Generic;
    using Keyword = Miberia.AnsiSql.AST.Keyword;
    using TdKeyword = Miberia.T12Data.Sql.Ast.Keyword;

    public partial class TdParser : SqlParser {
        /// <summary>
        /// Builds the SYSTEM THRESHOLD form by passing the system token to the shared threshold
        /// builder and leaving its no and number parameters at their defaults.
        /// </summary>
        private TdCollectUsingThresholdOption CreateCollectUsingSystemThreshold(
            Token system,
            Token threshold,
            Token daysOrPercent,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingThresholdOption(
                threshold,
                system: system,
                daysOrPercent: daysOrPercent,
                forCurrent: forCurrent);
            return t;
        }

        /// <summary>
        /// Builds the NO THRESHOLD form the same way, supplying only the no token besides the
        /// shared arguments.
        /// </summary>
        private TdCollectUsingThresholdOption CreateCollectUsingNoThreshold(
            Token no,
            Token threshold,
            Token daysOrPercent,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingThresholdOption(
                threshold,
                no: no,
                daysOrPercent: daysOrPercent,
                forCurrent: forCurrent);
            return t;
        }

        /// <summary>
        /// Builds the THRESHOLD form that carries an explicit number, with neither system nor no
        /// supplied.
        /// </summary>
        private TdCollectUsingThresholdOption CreateCollectUsingThresholdNumber(
            Token threshold,
            Token number,
            Token daysOrPercent,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingThresholdOption(
                threshold,
                number: number,
                daysOrPercent: daysOrPercent,
                forCurrent: forCurrent);
            return t;
        }

        /// <summary>
        /// Shared builder for the MAX INTERVALS option; the two wrappers below differ only in
        /// whether they pass system or number. Number goes through ToLiteral and then ToAtom even
        /// when it is null, so a missing number is shaped by those helpers rather than by this
        /// method.
        /// </summary>
        private TdCollectUsingMaxIntervalsOption CreateCollectUsingMaxIntervalsOption(
            Token maxIntervals,
            Token system = null,
            Token number = null,
            TdForCurrent forCurrent = null)
        {
            var result = new TdCollectUsingMaxIntervalsOption(
                system: ToAtom(system, Keyword.System),
                maxIntervals: ToAtom(maxIntervals, TdKeyword.MaxIntervals),
                number: ToAtom(number, ToLiteral(number)),
                forCurrent: forCurrent);
            return result;
        }

        private TdCollectUsingMaxIntervalsOption CreateCollectUsingSystemMaxIntervals(
            Token system,
            Token maxIntervals,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingMaxIntervalsOption(
                maxIntervals,
                system: system,
                forCurrent: forCurrent);
            return t;
        }

        private TdCollectUsingMaxIntervalsOption CreateCollectUsingMaxIntervalsNumber(
            Token maxIntervals,
            Token number,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingMaxIntervalsOption(
                maxIntervals,
                number: number,
                forCurrent: forCurrent);
            return t;
        }

        private TdCollectUsingMaxValueLengthOption CreateCollectUsingMaxValueLengthOption(
            Token maxValueLength,
            Token system = null,
            Token number = null,
            TdForCurrent forCurrent = null)
        {
            // A missing number becomes a null field directly, so ToLiteral only ever sees a token
            // that is present.
            var result = new TdCollectUsingMaxValueLengthOption(
                system: ToAtom(system, Keyword.System),
                maxValueLength: ToAtom(maxValueLength, TdKeyword.MaxValueLength),
                number: number == null ? null : ToAtom(number, ToLiteral(number)),
                forCurrent: forCurrent);
            return result;
        }

        /// <summary>
        /// SYSTEM MAX VALUE LENGTH form: system is set and number stays null.
        /// </summary>
        private TdCollectUsingMaxValueLengthOption CreateCollectUsingSystemMaxValueLength(
            Token system,
            Token maxValueLength,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingMaxValueLengthOption(
                maxValueLength,
                system: system,
                forCurrent: forCurrent);
            return t;
        }

        /// <summary>
        /// MAX VALUE LENGTH with an explicit number: system stays null and number becomes a literal
        /// atom.
        /// </summary>
        private TdCollectUsingMaxValueLengthOption CreateCollectUsingMaxValueLengthNumber(
            Token maxValueLength,
            Token number,
            TdForCurrent forCurrent)
        {
            var t = CreateCollectUsingMaxValueLengthOption(
                maxValueLength,
                number: number,
                forCurrent: forCurrent);
            return t;
        }

        private TdDaysOrPercent CreateDaysOrPercentKeyword(
            Token daysOrPercent)
        {
            // Maps a token kind to the node it produces; the map is rebuilt on every call. For
            // example, a _PERCENT token yields a TdPercentKeyword that wraps the Percent keyword.
            var dictionary = new Dictionary<Int32, Func<Token, TdDaysOrPercent>>() {
            { Miberia.AnsiSql.Parser.Tokens._DAYS, (days) => new TdDaysKeyword(ToAtom(days, TdKeyword.Days)) },
            { Miberia.AnsiSql.Parser.Tokens._PERCENT, (percent) => new TdPercentKeyword(ToAtom(percent, Keyword.Percent))}
        };
            // An absent DAYS/PERCENT clause gives null before any lookup is tried.
            if (daysOrPercent == null) {
                return null;
            }
            // Any other token kind also gives null instead of throwing from the indexer.
            if (!dictionary.ContainsKey(daysOrPercent.kind)) {
                return null;
            }
            return dictionary[daysOrPercent.kind](daysOrPercent);
        }

        /// <summary>
        /// Parenthesised list of collected column entries, with their commas kept between items and
        /// an optional AS statistics name after the closing parenthesis.
        /// </summary>
        private TdCollectColumnMultipleData CreateCollectColumnMultipleData(Token lp, IList<TdCollectColumnSequenceData> cd, IList<Token> commas, Token rp, TdCollectColumnAsStatistics cas) {
            return new TdCollectColumnMultipleData(
                ToAtom(lp, Punctuator.Lpar),
                ToCommaSeq(cd, commas),
                ToAtom(rp, Punctuator.Rpar),
                cas);
        }

        private TdCollectColumnSequenceData CreateCollectColumnSequenceData(TdCollectColumnSingleData csd, Token pt) {
            // A non-null csd wins even if pt is also set; only when csd is null does the entry
            // become the PARTITION keyword built from pt.
            return new TdCollectColumnSequenceData(csd != null ? (Choice<TdCollectColumnSingleData, SqlKeyword>)csd : ToAtom(pt, Keyword.Partition));
        }

        private TdCollectColumnSingleData CreateCollectColumnSingleData(SqlExpr expr, SqlName n, TdCollectColumnAsStatistics cas) {
            // The expression is preferred; the name is used only when expr is null.
            return new TdCollectColumnSingleData(expr != null ? (Choice<SqlExpr, SqlName>)expr : n, cas);
        }

        private TdCollectColumnPartition CreateCollectColumnPartition(Token pt) {
            return new TdCollectColumnPartition(ToAtom(pt, Keyword.Partition));
        }

        private TdCollectColumnStatistics CreateCollectColumnStatistics(SqlName id) {
            return new TdCollectColumnStatistics(id);
        }

        private TdStatKeyword CreateStatKeyword(Token st) {
            return new TdStatKeyword(ToAtom(st, TdKeyword.Stat));
        }

        private TdStatKeyword CreateStatsKeyword(Token st) {
            return new TdStatKeyword(ToAtom(st, TdKeyword.Stats));
        }

        /// <summary>
        /// Keeps the four keywords of the loading clause in source order: WITH, NO, LOAD, IDENTITY.
        /// </summary>
        private TdLoading CreateLoading(Token with, Token no, Token load, Token identity) {
            return new TdLoading(
                ToAtom(with, Keyword.With),
                ToAtom(no, Keyword.No),
                ToAtom(load, TdKeyword.Load),
                ToAtom(identity, Keyword.Identity));
        }

        private TdMultipleColumns CreateMultipleColumns(Token lp, IList<SqlName> cid, IList<Token> comma, Token rp) {
            return new TdMultipleColumns(
                ToAtom(lp, Punctuator.Lpar),
                ToCommaSeq(cid, comma),
                ToAtom(rp, Punctuator.Rpar));
        }

        /// <summary>
        /// A built NO RANGE node takes priority; otherwise the item after the comma is the UNKNOWN
        /// keyword from u.
        /// </summary>
        private TdNoRangeUnknown CreateNoRangeUnknown(Token comma, TdNoRange nr, Token u) {
            return new TdNoRangeUnknown(
                ToAtom(comma, Punctuator.Comma),
                nr != null ? (Choice<TdNoRange, SqlKeyword>)nr : ToAtom(u, Keyword.Unknown));
        }

        private TdRangeN CreateRangeN(
            Token r,
            Token lp,
            SqlExpr te,
            Token b,
            IList<TdRangeNExpression> rne,
            IList<Token> commas,
            TdNoRangeUnknown nru,
            Token rp) {
            // Fields follow the source order: RANGE_N, (, test expression, BETWEEN, comma-joined
            // ranges, optional NO RANGE/UNKNOWN tail, ).
            return new TdRangeN(
                ToAtom(r, TdKeyword.Range_N),
                ToAtom(lp, Punctuator.Lpar),
                te,
                ToAtom(b, Keyword.Between),
                ToCommaSeq(rne, commas),
                nru,
                ToAtom(rp, Punctuator.Rpar));
        }

        protected TdAndEndExpression CreateAndEndExpression(
            Token tkand,
            Token tka,
            SqlExpr expr) {
            // When tka is present it is wrapped as the Multiply operator atom and expr is ignored;
            // expr becomes the end value only when tka is null.
            return new TdAndEndExpression(
                ToAtom(tkand, Keyword.And),
                tka != null ? (Choice<SqlOperator, SqlExpr>)ToAtom(tka, global::Miberia.AnsiSql.AST.Operator.Multiply) : expr);
        }

        protected TdRangeNExpression CreateRangeNExpression(
            Token tka,
            SqlExpr expr,
            TdAndEndExpression aee,
            TdEachRangeSize ers) {
            // The range start follows the same rule as the AND end: the tka operator atom if
            // present, otherwise the expression.
            return new TdRangeNExpression(
                tka != null ? (Choice<SqlOperator, SqlExpr>)ToAtom(tka, global::Miberia.AnsiSql.AST.Operator.Multiply) : expr,
                aee,
                ers);
        }

        private TdCaseN CreateCaseN(
            Token tkn,
            Token lpar,
            IList<SqlExpr> ce,
            IList<Token> commas,
            TdNoCaseUnknown ncu,
            Token rpar) {
            // CASE_N node: keyword, parentheses, comma-joined condition expressions and an
            // optional NO CASE/UNKNOWN tail before the closing parenthesis.
            return new TdCaseN(
                ToAtom(tkn, TdKeyword.Case_N),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(ce, commas),
                ncu,
                ToAtom(rpar, Punctuator.Rpar));
        }

        private TdNoCaseUnknown CreateNoCaseUnknown(
            Token comma,
            TdNoCase nc,
            Token u) {
            // A built NO CASE node is preferred over the bare UNKNOWN keyword.
            return new TdNoCaseUnknown(
                ToAtom(comma, Punctuator.Comma),
                nc != null ? (Choice<TdNoCase, SqlKeyword>)nc : ToAtom(u, Keyword.Unknown));
        }

        private TdNoCase CreateNoCase(Token n, Token c, TdOrUnknownCommaUnknown o) {
            // NO CASE with an optional OR UNKNOWN or comma-UNKNOWN continuation in o.
            return new TdNoCase(ToAtom(n, Keyword.No), ToAtom(c, Keyword.Case), o);
        }

        private TdPartitionBy CreatePartitionBy(
            Token comma,
            Token partition,
            Token by,
            Token lpar,
            IList<TdPartitioningLevel> partitioningLevels,
            IList<Token> commas,
            Token rpar) {
            // The leading comma parameter is passed last, after the closing parenthesis atom, so
            // the constructor's argument order differs from this method's parameter order.
            return new TdPartitionBy(
                ToAtom(partition, Keyword.Partition),
                ToAtom(by, Keyword.By),
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(partitioningLevels, commas),
                ToAtom(rpar, Punctuator.Rpar),
                ToAtom(comma, Punctuator.Comma));
        }

        private TdOrUnknown CreateOrUnknown(Token r, Token uk) {
            return new TdOrUnknown(ToAtom(r, Keyword.Or), ToAtom(uk, Keyword.Unknown));
        }

        /// <summary>
        /// NO RANGE mirrors NO CASE: two keywords plus the optional continuation o.
        /// </summary>
        private TdNoRange CreateNoRange(Token n, Token r, TdOrUnknownCommaUnknown o) {
            return new TdNoRange(ToAtom(n, Keyword.No), ToAtom(r, Keyword.Range), o);
        }

        /// <summary>
        /// EACH followed by a literal that gives the range size.
        /// </summary>
        private TdEachRangeSize CreateEachRangeSize(Token e, SqlLiteralExpr l) {
            return new TdEachRangeSize(ToAtom(e, Keyword.Each), l);
        }

        private TdCommaUnknown CreateCommaUnknown(Token comma, Token uk) {
            return new TdCommaUnknown(ToAtom(comma, Punctuator.Comma), ToAtom(uk, Keyword.Unknown));
        }

        private TdPeriodType CreatePeriodType(
            Token period,
            Token leftParenthesis,
            SqlDateTimeType dateTime,
            Token rightParenthesis) {
            // PERIOD(datetime type), keeping both parentheses as punctuator atoms.
            return new TdPeriodType(
                ToAtom(period, Keyword.Period),
                ToAtom(leftParenthesis, Punctuator.Lpar),
                dateTime,
                ToAtom(rightParenthesis, Punctuator.Rpar));
        }

        /// <summary>
        /// Being protected virtual, this lets a derived parser change how the attribute wraps the
        /// phrase.
        /// </summary>
        protected virtual TdUpperCaseAttribute CreateUpperCaseAttribute(TdUppercasePhrase uc) {
            return new TdUpperCaseAttribute(uc);
        }
        private TdUppercasePhrase CreateUppercasePhrase(Token ucs, Token uc) {
            // The full UPPERCASE spelling is checked first, then UC; when both tokens are null the
            // result is null.
            if (ucs != null) {
                return new TdUppercasePhrase(new TdUppercaseKeyword(ToAtom(ucs, TdKeyword.Uppercase)));
            } else if (uc != null) {
                return new TdUppercasePhrase(new TdUcKeyword(ToAtom(uc, TdKeyword.Uc)));
            } else {
                return null;
            }
        }

        private TdCaseSpecificColumnConstraintBase CreateCaseSpecificColumnConstraint(
            SqlConstraintNameDefinition constraintNameDefinition,
            TdCaseSpecificPhrase cs) {
            // cs must not be null because its Not is read at once. An empty Not gives the
            // case-specific constraint and a present one gives the not-case-specific constraint;
            // both keep the same phrase.
            var not = cs.Not;
            if (!not.HasValue) {
                return new TdCaseSpecificColumnConstraint(constraintNameDefinition, cs);
            } else {
                return new TdNotCaseSpecificColumnConstraint(constraintNameDefinition, cs);
            }
        }

        private TdCaseSpecificPhrase CreateCaseSpecificPhrase(Token notKeyword, Token caseSpecificKeyword) {
            return new TdCaseSpecificPhrase(CreateNotKeyword(notKeyword), ToCaseSpecificKeyword(caseSpecificKeyword));
        }

        /// <summary>
        /// cs must not be null, since its kind is read with no check.
        /// </summary>
        private TdCaseSpecificKeywordAbstract ToCaseSpecificKeyword(Token cs) {
            TdCaseSpecificKeywordAbstract result;
            // Only a _CS token gives the short keyword; any other kind is treated as the full
            // CASESPECIFIC spelling.
            if (cs.kind == Tokens._CS) {
                result = new TdCSKeyword(ToAtom(cs, TdKeyword.Cs));
            } else {
                result = new TdCaseSpecificKeyword(ToAtom(cs, TdKeyword.CaseSpecific));
            }
            return result;
        }

        /// <summary>
        /// Parenthesised, comma-separated list of constant values for COMPRESS.
        /// </summary>
        private TdCompressConstantSequence CreateCompressConstantSequence(Token lpar, IList<TdCompressConstant> constants, IList<Token> commas, Token rpar) {
            return new TdCompressConstantSequence(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(constants, commas),
                ToAtom(rpar, Punctuator.Rpar));
        }

        /// <summary>
        /// COMPRESS keyword followed by its body, which is passed through unchanged.
        /// </summary>
        private TdCompressPhrase CreateCompressPhrase(Token compress, TdCompressBody body) {
            return new TdCompressPhrase(ToAtom(compress, TdKeyword.Compress), body);
        }

        private TdCompressConstant CreateCompressConstant(
            Token nullKeyword,
            SqlLiteralExpr le) {
            // A present NULL token wins and becomes the Null keyword atom; the literal le is used
            // only when nullKeyword is null.
            return new TdCompressConstant(nullKeyword != null ? (Choice<SqlLiteralExpr, SqlKeyword>)ToAtom(nullKeyword, Keyword.Null) : le);
        }
    }
}
