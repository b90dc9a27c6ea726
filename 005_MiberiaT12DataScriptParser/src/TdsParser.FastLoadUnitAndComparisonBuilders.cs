/*
 * Partial parser helpers that turn scanner tokens and already-built child nodes into T12Data
 * script AST nodes, and are called as grammar productions are recognised. Most builders only
 * convert raw tokens through ToKeyword, ToOperator, ToPunctuator, ToIdent, ToLiteral or
 * CreateLiteralExpr and pass the results into a node constructor in source order. The To…Keywords
 * converters share one pattern: a null token gives null, two token kinds map to enum values, and
 * any other kind throws InvalidOperationException. The unit builders wrap a statement list into a
 * sequence under one of several TdsUnit subclasses, and the last group builds comparison and
 * logical expression trees.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using System;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {

        /// <summary>
        /// The keyword kinds are fixed by passing Keyword.End_ and Keyword.Mload to ToKeyword, so
        /// the node records those kinds whatever spelling the tokens carry.
        /// </summary>
        private TdsMLEndMload CreateMLEndMload(Token point, Token end, Token ml)
        {
            return new TdsMLEndMload(ToOperator(point), ToKeyword(end, global::Miberia.T12Data.Script.Ast.Keyword.End_), ToKeyword(ml, global::Miberia.T12Data.Script.Ast.Keyword.Mload));
        }
        private TdsMLQuit CreateMLQuit(Token quit)
        {
            return new TdsMLQuit(ToKeyword(quit, global::Miberia.T12Data.Script.Ast.Keyword.Quit));
        }

        /// <summary>
        /// TdsBTLogOn and TdsFLLogOn both wrap the same shared TdsCommonLogOn node, so each script
        /// kind gets its own node type without duplicating the logon parsing.
        /// </summary>
        private TdsBTLogOn CreateBTLogOn(TdsCommonLogOn logon)
        {
            return new TdsBTLogOn(logon);
        }

        private TdsFLLogOn CreateFLLogOn(TdsCommonLogOn logon)
        {
            return new TdsFLLogOn(logon);
        }

        protected TdsFLLogOffOrQuit CreateFLLogOffOrQuit(Token tk)
        {
            return new TdsFLLogOffOrQuit(ToFLLogOffOrQuitKeywords(tk));
        }

        /// <summary>
        /// A null token returns null, so an optional keyword slot in the grammar becomes an absent
        /// child rather than an error. Only _LOGOFF and _QUIT are accepted; any other kind throws.
        /// </summary>
        protected TdsFLLogOffOrQuitKeyword ToFLLogOffOrQuitKeywords(Token tk)
        {
            if (tk == null)
                return null;

            LogOffOrQuitKeyword lKeyword;
            if (tk.kind == Tokens._LOGOFF)
                lKeyword = LogOffOrQuitKeyword.LogOff;
            else if (tk.kind == Tokens._QUIT)
                lKeyword = LogOffOrQuitKeyword.Quit;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");

            // The local starts as default and CreateAtomMetadata fills it from the token; its
            // result is returned by reference and handed straight to the constructor together with
            // the token's source text tk.val.
            AtomMetadata metadata = default;
            return new TdsFLLogOffOrQuitKeyword(tk.val, lKeyword, ref CreateAtomMetadata(tk, ref metadata, false));
        }


        /// <summary>
        /// The start-number token is optional: when st is null the node gets a null literal instead
        /// of calling CreateLiteralExpr. The THRU/END part en is passed through as built by
        /// CreateFLRecordThruEndNumber.
        /// </summary>
        protected TdsFLRecordStatement CreateFLRecordStatement(Token tk, Token st, TdsFLRecordThruEndNumber en)
        {
            return new TdsFLRecordStatement(ToKeyword(tk), st == null ? null : CreateLiteralExpr(st), en);
        }

        protected TdsFLRecordThruEndNumber CreateFLRecordThruEndNumber(Token tk, Token n)
        {
            return new TdsFLRecordThruEndNumber(ToKeyword(tk), CreateLiteralExpr(n));
        }

        protected TdsFLErrLimit CreateFLoadErrLimit(Token tk, Token n)
        {
            return new TdsFLErrLimit(ToKeyword(tk), CreateLiteralExpr(n));
        }

        /// <summary>
        /// mx must not be null because its kind is read directly. A `*` token becomes an operator
        /// node, while any other token becomes a literal expression, so both a star and a count
        /// such as 4 are accepted as the maximum.
        /// </summary>
        protected TdsFLSessions CreateFLoadSessions(Token tk, Token mx, TdsFLSessionsMin min)
        {
            if (mx.kind == Tokens._STAR)
                return new TdsFLSessions(ToKeyword(tk), ToOperator(mx), min);

            return new TdsFLSessions(ToKeyword(tk), CreateLiteralExpr(mx), min);
        }

        /// <summary>
        /// Same star-or-literal choice as for the maximum: `*` is kept as an operator node and
        /// anything else becomes a literal expression; tk must not be null.
        /// </summary>
        protected TdsFLSessionsMin CreateFLoadSessionsMin(Token tk)
        {
            if (tk.kind == Tokens._STAR)
                return new TdsFLSessionsMin(ToOperator(tk));

            return new TdsFLSessionsMin(CreateLiteralExpr(tk));
        }

        /// <summary>
        /// Parameters follow the statement's token order: BEGIN, LOADING, the target table,
        /// ERRORFILES, the first error table, a comma, the second error table, AND, then the
        /// checkpoint-or-indicators part and the encryption part, each passed through unchanged.
        /// </summary>
        protected TdsFLBeginLoading CreateFLoadBeginLoading(Token bg, Token ld, TdsTableName tableName, Token ef, TdsTableName e1, Token comma, TdsTableName e2, Token nd, TdsFLCheckPointOrIndicators coi, TdsFLDataEncryption de)
        {
            return new TdsFLBeginLoading(ToKeyword(bg, global::Miberia.T12Data.Script.Ast.Keyword.Begin), ToKeyword(ld, global::Miberia.T12Data.Script.Ast.Keyword.Loading), tableName, ToKeyword(ef, global::Miberia.T12Data.Script.Ast.Keyword.ErrorFiles), e1, ToComma(comma), e2, ToKeyword(nd, global::Miberia.T12Data.Script.Ast.Keyword.And), coi, de);
        }

        protected TdsTPumpDataEncryption CreateTPDataEncryption(TdsCommonDataEncryption d)
        {
            return new TdsTPumpDataEncryption(d);
        }

        protected TdsFLDataEncryption CreateFLoadDataEncryption(TdsCommonDataEncryption d)
        {
            return new TdsFLDataEncryption(d);
        }

        /// <summary>
        /// The on/off token goes through ToOnOffKeywords, so a missing token leaves the flag null
        /// and a token other than ON or OFF throws.
        /// </summary>
        protected TdsTPumpSerialize CreateTPSerialize(Token se, Token onoroff)
        {
            return new TdsTPumpSerialize(ToKeyword(se), ToOnOffKeywords(onoroff));
        }

        protected TdsCommonDataEncryption CreateCommonDataEncryption(Token de, Token onoff)
        {
            return new TdsCommonDataEncryption(ToKeyword(de), ToOnOffKeywords(onoff));
        }



        /// <summary>
        /// The checkpoint value is kept with ToLiteral, whereas CreateFLoadCheckPoint wraps its
        /// number with CreateLiteralExpr, so the two checkpoint nodes hold different child types.
        /// </summary>
        protected TdsTPumpCheckpoint CreateTPCheckpoint(Token ch, Token nm)
        {
            return new TdsTPumpCheckpoint(ToKeyword(ch), ToLiteral(nm));
        }

        /// <summary>
        /// Maps _ON to On and _OFF to Off; a null token returns null, and any other kind throws
        /// InvalidOperationException.
        /// </summary>
        protected TdsOnOffKeywords ToOnOffKeywords(Token tk)
        {
            if (tk == null)
                return null;

            OnOffKeywords keyWord;
            if (tk.kind == Tokens._ON)
                keyWord = OnOffKeywords.On;
            else if (tk.kind == Tokens._OFF)
                keyWord = OnOffKeywords.Off;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsOnOffKeywords(tk.val, keyWord, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Accepts _HEADING or _HEAD and keeps which one was written, along with the raw text
        /// tk.val, on the resulting node.
        /// </summary>
        protected TdsHeadingOrHeadKeywords ToHeadingOrHeadKeywords(Token tk)
        {
            if (tk == null)
                return null;

            HeadingOrHeadKeywords keyWord;
            if (tk.kind == Tokens._HEADING)
                keyWord = HeadingOrHeadKeywords.Heading;
            else if (tk.kind == Tokens._HEAD)
                keyWord = HeadingOrHeadKeywords.Head;
            else
                throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsHeadingOrHeadKeywords(tk.val, keyWord, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// dotName is the database-qualifier part built by CreateDBNameDot; the table's own name
        /// comes from the ident token.
        /// </summary>
        protected TdsTableName CreateTableName(TdsDBNameDot dotName, Token ident)
        {
            return new TdsTableName(dotName, ToIdent(ident));
        }

        /// <summary>
        /// The qualifier holds an identifier and two separate dot tokens, each converted with
        /// ToOperator.
        /// </summary>
        protected TdsDBNameDot CreateDBNameDot(Token ident, Token dot, Token dot2)
        {
            return new TdsDBNameDot(ToIdent(ident), ToOperator(dot), ToOperator(dot2));
        }

        /// <summary>
        /// Only one alternative is stored: a non-null checkpoint wins and ind is ignored; otherwise
        /// the node is built from the INDICATORS keyword token.
        /// </summary>
        protected TdsFLCheckPointOrIndicators CreateFLoadCheckPointOrIndicators(TdsFLCheckPoint cp, Token ind)
        {
            if(cp != null)
            {
                return new TdsFLCheckPointOrIndicators(cp);
            }
            return new TdsFLCheckPointOrIndicators(ToKeyword(ind, global::Miberia.T12Data.Script.Ast.Keyword.Indicators));
        }

        protected TdsFLCheckPoint CreateFLoadCheckPoint(Token cp, Token intg)
        {
            return new TdsFLCheckPoint(ToKeyword(cp, global::Miberia.T12Data.Script.Ast.Keyword.Checkpoint), CreateLiteralExpr(intg));
        }

        protected TdsFLEndLoading CreateFLoadEndLoading(Token nd, Token ld)
        {
            return new TdsFLEndLoading(ToKeyword(nd, global::Miberia.T12Data.Script.Ast.Keyword.End_), ToKeyword(ld, global::Miberia.T12Data.Script.Ast.Keyword.Loading));
        }

        /// <summary>
        /// The DEF or DEFINE token goes through ToDefineKeyword, so both spellings are accepted,
        /// and the field list and assignment are attached as given.
        /// </summary>
        protected TdsFLDefineStatement CreateFLoadDefineStatement(Token df, TdsFLFieldNameSequence sq, TdsFLDefineAssign da)
        {
            return new TdsFLDefineStatement(ToDefineKeyword(df), sq, da);
        }

        /// <summary>
        /// ToCommaSeq pairs each field name with the comma tokens that separate them, so the
        /// separators stay in the tree next to the names.
        /// </summary>
        protected TdsFLFieldNameSequence CreateFLoadFieldNameSequence(System.Collections.Generic.IList<TdsFLFieldName> fieldNames, System.Collections.Generic.IList<Token> commas)
        {
            return new TdsFLFieldNameSequence(ToCommaSeq(fieldNames, commas));
        }

        /// <summary>
        /// A field is its name, a parenthesised data type, an optional null-if part cni and the
        /// closing parenthesis.
        /// </summary>
        protected TdsFLFieldName CreateFLoadFieldName(Token fieldName, Token lpar, SqlDataType dt, TdsFLCommaNullIf cni, Token rpar)
        {
            return new TdsFLFieldName(ToIdent(fieldName), ToPunctuator(lpar), dt, cni, ToPunctuator(rpar));
        }

        /// <summary>
        /// Builds the `, NULLIF = value` tail; the value token is stored as an identifier via
        /// ToIdent.
        /// </summary>
        protected TdsFLCommaNullIf CreateFLoadCommaNullIf(Token cm, Token ni, Token eq, Token val)
        {
            return new TdsFLCommaNullIf(ToComma(cm), ToKeyword(ni, global::Miberia.T12Data.Script.Ast.Keyword.NullIf), ToOperator(eq), ToIdent(val));
        }

        protected TdsFLFileDDnameAssign CreateFLoadFileDDnameAssign(Token kw, Token eq, TdsPath fileName)
        {
            return new TdsFLFileDDnameAssign(ToFileDDNameKeyword(kw), ToOperator(eq), fileName);
        }

        /// <summary>
        /// The module-name token is stored as an identifier, and the assignment sign goes through
        /// ToOperator.
        /// </summary>
        protected TdsFLINMODAssign CreateFLoadINMODAssign(Token im, Token eq, Token nm)
        {
            return new TdsFLINMODAssign(ToKeyword(im, global::Miberia.T12Data.Script.Ast.Keyword.Inmod), ToOperator(eq), ToIdent(nm));
        }
        /// <summary>
        /// Maps _FILE to File and _DDNAME to DDname; null gives null and any other kind throws.
        /// </summary>
        private TdsFLFileDDnameKeywords ToFileDDNameKeyword(Token tk)
        {
            if (tk == null)
                return null;

            FileDDnameKeywords keyWord;
            if (tk.kind == Tokens._FILE)
                keyWord = FileDDnameKeywords.File;
            else if (tk.kind == Tokens._DDNAME)
                keyWord = FileDDnameKeywords.DDname;
            else
                throw new InvalidOperationException($"Unknown FileDDnameKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsFLFileDDnameKeywords(tk.val, keyWord, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Maps _OUT_DIR to OutDir and _S_SYSTEM to SSystem, following the same null and throw
        /// rules as the other keyword converters.
        /// </summary>
        private TdsOutDirOrSSystemKeywords ToOutDirOrSSystemKeyword(Token tk)
        {
            if (tk == null)
                return null;

            OutDirOrSSystemKeywords keyWord;
            if (tk.kind == Tokens._OUT_DIR)
                keyWord = OutDirOrSSystemKeywords.OutDir;
            else if (tk.kind == Tokens._S_SYSTEM)
                keyWord = OutDirOrSSystemKeywords.SSystem;
            else
                throw new InvalidOperationException($"Unknown OutDirOrSSystemKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsOutDirOrSSystemKeywords(tk.val, keyWord, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// Both _DEF and _DEFINE are accepted and recorded as distinct enum values, with the source
        /// text tk.val stored on the node.
        /// </summary>
        protected TdsFLDefineKeyword ToDefineKeyword(Token tk)
        {
            if (tk == null)
                return null;

            DefineKeywords keyWord;
            if (tk.kind == Tokens._DEF)
                keyWord = DefineKeywords.Def;
            else if (tk.kind == Tokens._DEFINE)
                keyWord = DefineKeywords.Define;
            else
                throw new InvalidOperationException($"Unknown DefineKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsFLDefineKeyword(tk.val, keyWord, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// The version form is built only when ver is non-null and is VERSION or VERSIONS. A null
        /// ver, or any other kind, falls back to a plain show node and drops ver. The interface
        /// return type lets both node types fit the same slot.
        /// </summary>
        public ITdsScriptTopLevelStatement CreateFLoadShowStatement(Token show, Token ver)
        {
            if (ver != null && (ver.kind == Tokens._VERSION || ver.kind == Tokens._VERSIONS))
            {
                    return new TdsFLShowVersionStatement(ToKeyword(show), ToFLoadShowVersionKeywords(ver));

            }
            else
            {
                return new TdsFLShowStatement(ToKeyword(show));
            }
        }


        /// <summary>
        /// Same converter pattern as the other keyword helpers: _VERSION maps to Version, _VERSIONS
        /// to Versions, and any other kind throws.
        /// </summary>
        public TdsFLShowVersionKeywords ToFLoadShowVersionKeywords(Token tk)
        {
            if (tk == null)
                return null;

            ShowVersionKeywords keyWord;
            if (tk.kind == Tokens._VERSION)
                keyWord = ShowVersionKeywords.Version;
            else if (tk.kind == Tokens._VERSIONS)
                keyWord = ShowVersionKeywords.Versions;
            else
                throw new InvalidOperationException($"Unknown ShowVersionKeyword with kind {tk.kind}.");

            AtomMetadata metadata = default;
            return new TdsFLShowVersionKeywords(tk.val, keyWord, ref CreateAtomMetadata(tk, ref metadata, false));
        }

        /// <summary>
        /// An empty statement is just the leading point token, kept as an operator node, followed
        /// by the semicolon.
        /// </summary>
        private TdsEmptyStat CreateEmptyStat(Token point, Token sc)
        {
            return new TdsEmptyStat(ToOperator(point), ToPunctuator(sc));
        }

        /// <summary>
        /// Any top-level element can be paired with its terminating semicolon this way; the element
        /// itself is not inspected.
        /// </summary>
        protected TdsStatementSColon CreateStatementSColon(IScriptTopLevelElement stat, Token sc)
        {
            return new TdsStatementSColon(stat, ToPunctuator(sc));
        }

        /// <summary>
        /// Each unit builder turns the statement list into a sequence with ToSeq and picks a
        /// concrete TdsUnit subclass. Because all of them return TdsUnit, callers can handle every
        /// script kind the same way.
        /// </summary>
        private TdsUnit CreateUnit(System.Collections.Generic.IList<IScriptStat> stats)
        {
            return new TdsUnit(stats.ToSeq());
        }
        private TdsUnit CreateBTeqUnit(System.Collections.Generic.IList<IScriptStat> stats)
        {
            return new TdsBteqUnit(stats.ToSeq());
        }

        private TdsUnit CreateFLoadUnit(System.Collections.Generic.IList<IScriptStat> stats)
        {
            return new TdsFloadUnit(stats.ToSeq());
        }

        private TdsUnit CreateMLoadUnit(System.Collections.Generic.IList<IScriptStat> stats)
        {
            return new TdsMloadUnit(stats.ToSeq());
        }

        private TdsUnit CreateTptUnit(System.Collections.Generic.IList<IScriptStat> stats)
        {
            return new TdsTptUnit(stats.ToSeq());
        }
    
        private TdsUnit CreateTPumpUnit(System.Collections.Generic.IList<IScriptStat> stats)
        {
            return new TdsTpumpUnit(stats.ToSeq());
        }

        /// <summary>
        /// Dot commands such as this one start with a point token stored as an operator node,
        /// followed by keyword nodes built with ToKeyword without a fixed kind.
        /// </summary>
        private TdsShow CreateShow(Token point, Token show)
        {
            return new TdsShow(ToOperator(point), ToKeyword(show));
        }

        /// <summary>
        /// The wait amount n is kept as a raw literal with ToLiteral, not as an expression.
        /// </summary>
        private TdsHang CreateHang(Token point, Token hang, Token n)
        {
            return new TdsHang(ToOperator(point), ToKeyword(hang), ToLiteral(n));
        }

        private TdsLogmech CreateLogmech(Token point, Token lm)
        {
            return new TdsLogmech(ToOperator(point), ToKeyword(lm));
        }

        private TdsLogdata CreateLogdata(Token point, Token ld)
        {
            return new TdsLogdata(ToOperator(point), ToKeyword(ld));
        }

        /// <summary>
        /// The remark arguments arrive as a single token and are stored as one literal.
        /// </summary>
        private TdsRemark CreateRemark(Token point, Token remark, Token args)
        {
            return new TdsRemark(ToOperator(point), ToKeyword(remark), ToLiteral(args));
        }

        private TdsShowErrorMap CreateShowErrorMap(Token point, Token show, Token errorMap)
        {
            return new TdsShowErrorMap(ToOperator(point), ToKeyword(show), ToKeyword(errorMap));
        }

        private TdsShowVersions CreateShowVersions(Token point, Token show, Token versions)
        {
            return new TdsShowVersions(ToOperator(point), ToKeyword(show), ToKeyword(versions));
        }

        /// <summary>
        /// An if-node holds its condition expression and exactly one nested statement after THEN;
        /// there is no else branch in this node.
        /// </summary>
        private TdsIf CreateIf(Token point, Token @if, TdsExpr expression, Token then, ITdsScriptStatement stat)
        {
            return new TdsIf(ToOperator(point), ToKeyword(@if), expression, ToKeyword(then), stat);
        }

        private TdsExpr CreateBinaryOperation(TdsExpr left, Token op, TdsExpr right)
        {
            return new TdsBinaryOperation(left, ToOperator(op), right);
        }

        /// <summary>
        /// Builds a flat chain: the left operand followed by a list of operator–operand parts. For
        /// example, `a AND b OR c` becomes left a with parts [(AND, b), (OR, c)]; no precedence
        /// grouping is done here.
        /// </summary>
        private TdsExpr CreateLogicalComparison(TdsExpr left, System.Collections.Generic.IList<TdsLogicalOperationPart> expressionSequences)
        {
            return new TdsLogicalOperation(left, Sequence.Create(expressionSequences));
        }

        /// <summary>
        /// Each part pairs one logical operator token with the expression on its right and is
        /// collected by the caller for CreateLogicalComparison.
        /// </summary>
        private TdsLogicalOperationPart CreateLogicalComparisonSequence(Token op, TdsExpr expr)
        {
            return new TdsLogicalOperationPart(ToOperator(op), expr);
        }

        /// <summary>
        /// Keeps a leading not-operator token together with the parentheses and the inner
        /// expression, each bracket stored as a punctuator node.
        /// </summary>
        private TdsExpr CreateParentizedComparison(Token notop, Token leftpar, TdsExpr expr, Token rightpar)
        {
            return new TdsParentizedOperation(ToOperator(notop), ToPunctuator(leftpar), expr, ToPunctuator(rightpar));
        }

    }

}
