/*
 * Builds syntax-tree nodes for a SQL parser out of tokens and sub-nodes that grammar rules have
 * already matched. It covers IF/ELSE, CASE statements, WHILE and LOOP bodies, table sampling,
 * UPDATE parts, DROP statements, savepoints, LIKE-clause options, START WITH/CONNECT BY and CREATE
 * TYPE. Each factory wraps raw tokens with ToAtom and the keyword or punctuator expected there,
 * turns lists into sequences with ToSeq, Sequence.Create or ToCommaSeq, and passes sub-nodes
 * through unchanged. The ToXxxKeyword helpers turn one token into a typed keyword node: they
 * return null for a null token and throw for an unexpected token kind. Most methods are virtual,
 * so a derived parser can change how any single node is built.
 */
#pragma warning disable
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using SnowFlake.Common.Script.Ast;
namespace Miberia.AnsiSql.Parser {
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser {
        /// <summary>
        /// Both if_ and if2 are tagged with Keyword.If: the first is the opening IF and the second
        /// is the IF that closes END IF. The statement list and the ELSEIF list become sequences.
        /// else_ is passed through exactly as the caller built it, and the node is returned typed
        /// as the SqlBaseIf base.
        /// </summary>
        protected virtual SqlBaseIf CreateIfStatement(Token if_, SqlExpr ce, Token then, IList<ISqlStatement> stats, IList<SqlElseIf> elseIf, SqlElse else_, Token end, Token if2) {
            return new SqlIfStatement( /*pos*/ ToAtom(if_, Keyword.If) /*if_*/
            , /*exp*/ ce /*ce*/
            , /*tok*/ ToAtom(then, Keyword.Then) /*then*/
            , /*seq*/ stats.ToSeq() /*stats*/
            , /*seq*/ elseIf.ToSeq() /*elseIf*/
            , /*exp*/ else_ /*else_*/
            , /*pos*/ ToAtom(end, Keyword.End_) /*end*/
            , /*pos*/ ToAtom(if2, Keyword.If) /*if2*/
            );
        }
        /// <summary>
        /// The list form of ELSE: every statement in the branch is kept in order as a sequence.
        /// </summary>
        protected virtual SqlElse CreateElse(Token else_, IList<ISqlStatement> stats) {
            return new SqlElse( /*pos*/ ToAtom(else_, Keyword.Else) /*else_*/
            , /*seq*/ stats.ToSeq() /*stats*/
            );
        }
        /// <summary>
        /// A single statement is wrapped in a one-element list so the result has the same shape as
        /// the list overload's. Callers never need to tell the two forms apart.
        /// </summary>
        protected virtual SqlElse CreateElse(Token else_, ISqlStatement stat) {
            var stats = new List<ISqlStatement>() { /*exp*/ stat /*stat*/ };
            return new SqlElse( /*pos*/ ToAtom(else_, Keyword.Else) /*else_*/
            , /*seq*/ stats.ToSeq() /*stats*/
            );
        }
        /// <summary>
        /// Maps an optional CONTINUE/RESTART token to a typed keyword node. A null token gives
        /// null, so a missing keyword stays absent in the tree. Only kind 116 (Continue) and kind
        /// 458 (Restart) are accepted, and any other kind throws with the token text.
        /// </summary>
        protected virtual SqlContinueRestartKeyword ToContinueRestartKeyword(Token keyw) {
            if (keyw == null)
                return null;
            ContinueRestartKeyword value;
            switch (keyw.kind) {
                case 116:
                    value = ContinueRestartKeyword.Continue;
                    break;
                case 458:
                    value = ContinueRestartKeyword.Restart;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + keyw.val);
            }
            // Starts as default and is filled through the ref parameter of CreateAtomMetadata. The
            // ref result goes straight into the constructor, and only this one keyword token is
            // used as the source.
            AtomMetadata metadata = default;
            return new SqlContinueRestartKeyword( /*get*/ keyw.val /*str*/
            , value /*enu*/
            , ref CreateAtomMetadata( /*sta*/ keyw /*end*/, ref metadata, false) /*mdt*/
            );
        }
        protected virtual SqlColumnNameElement CreateColumnNameElement(SqlName n) {
            return new SqlColumnNameElement( /*exp*/ n /*n*/
            );
        }
        /// <summary>
        /// Builds REPEATABLE ( expr ), keeping the keyword and both parentheses as positioned
        /// atoms.
        /// </summary>
        protected virtual SqlRepeatableClause CreateRepeatableClause(Token tkr, Token lpar, SqlExpr expr, Token rpar) {
            return new SqlRepeatableClause( /*pos*/ ToAtom(tkr, Keyword.Repeatable) /*tkr*/
            , /*pos*/ ToAtom(lpar, Punctuator.Lpar) /*lpar*/
            , /*exp*/ expr /*expr*/
            , /*pos*/ ToAtom(rpar, Punctuator.Rpar) /*rpar*/
            );
        }
        /// <summary>
        /// The sampling-method token goes through ToBernoulliSystemKeyword, so a null token gives a
        /// null method slot. A token of any kind other than 47 or 536 throws there.
        /// </summary>
        protected virtual SqlTableSampleClause CreateTableSampleClause(Token tkts, Token tk, SqlArgumentList argList, SqlRepeatableClause rc) {
            return new SqlTableSampleClause( /*pos*/ ToAtom(tkts, Keyword.Tablesample) /*tkts*/
            , /*exp*/ ToBernoulliSystemKeyword(tk) /*tk*/
            , /*exp*/ argList /*argList*/
            , /*exp*/ rc /*rc*/
            );
        }
        /// <summary>
        /// Same pattern as the other switch helpers: null gives null, kind 47 maps to Bernoulli,
        /// kind 536 maps to System, and any other kind throws InvalidOperationException.
        /// </summary>
        protected virtual SqlBernoulliSystemKeyword ToBernoulliSystemKeyword(Token keyw) {
            if (keyw == null)
                return null;
            BernoulliSystemKeyword value;
            switch (keyw.kind) {
                case 47:
                    value = BernoulliSystemKeyword.Bernoulli;
                    break;
                case 536:
                    value = BernoulliSystemKeyword.System;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + keyw.val);
            }
            AtomMetadata metadata = default;
            return new SqlBernoulliSystemKeyword( /*get*/ keyw.val /*str*/
            , value /*enu*/
            , ref CreateAtomMetadata( /*sta*/ keyw /*end*/, ref metadata, false) /*mdt*/
            );
        }
        protected virtual SqlTableValuedFunctionCall CreateTableValuedFunctionCall(SqlName name, SqlArgumentList argumentList, IList<ISqlTableFactorOption> options) {
            return new SqlTableValuedFunctionCall( /*exp*/ name /*name*/
            , /*exp*/ argumentList /*argumentList*/
            , /*seq*/ options.ToSeq() /*options*/
            );
        }
        /// <summary>
        /// The body is typed as the SqlBaseLoopBody base, so either a DO ... END WHILE body or a
        /// BEGIN ... END body, built below, can be used here.
        /// </summary>
        protected virtual SqlWhile CreateWhile(Token tkWhile, SqlExpr expr, SqlBaseLoopBody body) {
            return new SqlWhile( /*pos*/ ToAtom(tkWhile, Keyword.While) /*tkWhile*/
            , /*exp*/ expr /*expr*/
            , /*exp*/ body /*body*/
            );
        }
        /// <summary>
        /// endLabelName goes into an optional slot, so a WHILE loop without a trailing label still
        /// builds.
        /// </summary>
        protected virtual SqlWhileDoBody CreateWhileDoBody(Token tkDo, IList<ISqlStatement> stats, Token tkEnd, Token tkWhile, SqlName endLabelName) {
            return new SqlWhileDoBody( /*pos*/ ToAtom(tkDo, Keyword.Do) /*tkDo*/
            , /*seq*/ stats.ToSeq() /*stats*/
            , /*pos*/ ToAtom(tkEnd, Keyword.End_) /*tkEnd*/
            , /*pos*/ ToAtom(tkWhile, Keyword.While) /*tkWhile*/
            , /*one*/ endLabelName /*endLabelName*/
            );
        }
        /// <summary>
        /// A BEGIN ... END body has no label argument, so its end-label slot is always filled with
        /// Option.Empty.
        /// </summary>
        protected virtual SqlWhileBeginEndBody CreateWhileBeginEndBody(Token tkBegin, IList<ISqlStatement> stats, Token tkEnd) {
            return new SqlWhileBeginEndBody( /*pos*/ ToAtom(tkBegin, Keyword.Begin) /*tkBegin*/
            , /*seq*/ stats.ToSeq() /*stats*/
            , /*pos*/ ToAtom(tkEnd, Keyword.End_) /*tkEnd*/
            , /*one*/ Option.Empty /*endLabelName*/
            );
        }
        protected virtual SqlLoop CreateLoop(SqlLoopBody body) {
            return new SqlLoop( /*exp*/ body /*body*/
            );
        }
        /// <summary>
        /// tkloop and tkloop2 are both tagged Keyword.Loop: one opens the loop and the other closes
        /// END LOOP. The trailing label is optional.
        /// </summary>
        protected virtual SqlLoopBody CreateLoopBody(Token tkloop, IList<ISqlStatement> stats, Token tkend, Token tkloop2, SqlName endLabelName) {
            return new SqlLoopBody( /*pos*/ ToAtom(tkloop, Keyword.Loop) /*tkloop*/
            , /*seq*/ stats.ToSeq() /*stats*/
            , /*pos*/ ToAtom(tkend, Keyword.End_) /*tkend*/
            , /*pos*/ ToAtom(tkloop2, Keyword.Loop) /*tkloop2*/
            , /*one*/ endLabelName /*endLabelName*/
            );
        }
        /// <summary>
        /// Never returns normally; it always throws NotImplementedException. The SqlStat return
        /// type only lets a call stand where a statement value is expected.
        /// </summary>
        private SqlStat StatementException() {
            throw new NotImplementedException(NoImplementationMessage);
        }
        protected virtual SqlUpdateKeywordStart CreateUpdateKeywordStart(Token tkupdate) {
            return new SqlUpdateKeywordStart( /*pos*/ ToAtom(tkupdate, Keyword.Update) /*tkupdate*/
            );
        }
        /// <summary>
        /// Builds a SqlUpdateTargetName and returns it typed as the SqlUpdateTarget base. The alias
        /// goes into an optional slot.
        /// </summary>
        protected virtual SqlUpdateTarget CreateUpdateTargetName(SqlName t, SqlAsCorrelationName alias) {
            return new SqlUpdateTargetName( /*exp*/ t /*t*/
            , /*one*/ alias /*alias*/
            );
        }
        /// <summary>
        /// ToCommaSeq pairs each element with its separating comma. For example, SET a = 1, b = 2
        /// gives two elements and one comma.
        /// </summary>
        protected virtual SqlUpdateSetClause CreateUpdateSetClause(Token setTk, IList<SqlUpdateSetElement> updateSetElements, IList<Token> commas) {
            return new SqlUpdateSetClause( /*pos*/ ToAtom(setTk, Keyword.Set) /*setTk*/
            , /*seq*/ ToCommaSeq(updateSetElements, commas) /*updateSetElements*/
            );
        }
        protected virtual SqlUpdateSetExprElement CreateUpdateSetExprElement(SqlExpr expr) {
            return new SqlUpdateSetExprElement( /*exp*/ expr /*expr*/
            );
        }
        /// <summary>
        /// Each procedure name first goes through ToReferencedName, and ToList materializes the
        /// result before it is paired with commas. The leading DROP PROCEDURE part comes from the
        /// virtual CreateDropProcedureStart, so overriding that method also changes this node.
        /// </summary>
        protected virtual SqlDropProcedure CreateDropProcedure(Token drop, Token procedureToken, SqlIfNotExists ifNotExists, IList<SqlName> procedureNames, IList<Token> commas) {
            return new SqlDropProcedure( /*exp*/ CreateDropProcedureStart(drop, procedureToken) /*dropStart*/
            , /*one*/ ifNotExists /*ifNotExists*/
            , /*seq*/ ToCommaSeq(procedureNames.Select(ToReferencedName).ToList(), commas) /*procedureNames*/
            );
        }
        protected virtual SqlProcedureStart CreateDropProcedureStart(Token drop, Token procedureToken) {
            return new SqlDropProcedureStart( /*pos*/ ToAtom(drop, Keyword.Drop) /*drop*/
            , /*pos*/ ToAtom(procedureToken, Keyword.Procedure) /*procedureToken*/
            );
        }
        /// <summary>
        /// Unlike the procedure form, DROP and FUNCTION are placed directly on the node and not in
        /// a separate start node. The names are still converted with ToReferencedName.
        /// </summary>
        protected virtual SqlDropFunction CreateDropFunction(Token drop, Token functionToken, SqlIfNotExists ifNotExists, IList<SqlName> functionNames, IList<Token> commas) {
            return new SqlDropFunction( /*pos*/ ToAtom(drop, Keyword.Drop) /*drop*/
            , /*pos*/ ToAtom(functionToken, Keyword.Function) /*functionToken*/
            , /*one*/ ifNotExists /*ifNotExists*/
            , /*seq*/ ToCommaSeq(functionNames.Select(ToReferencedName).ToList(), commas) /*functionNames*/
            );
        }
        /// <summary>
        /// Trigger names get the same ToReferencedName conversion and comma pairing as procedures
        /// and functions.
        /// </summary>
        protected virtual SqlDropTrigger CreateDropTrigger(Token drop, Token triggerToken, IList<SqlName> triggerNames, IList<Token> commas) {
            return new SqlDropTrigger( /*pos*/ ToAtom(drop, Keyword.Drop) /*drop*/
            , /*pos*/ ToAtom(triggerToken, Keyword.Trigger) /*triggerToken*/
            , /*seq*/ ToCommaSeq(triggerNames.Select(ToReferencedName).ToList(), commas) /*triggerNames*/
            );
        }
        /// <summary>
        /// The index entries arrive already built by CreateIndexOnObject, which applies
        /// ToReferencedName to each index name, so they are only paired with commas here.
        /// </summary>
        protected virtual SqlDropIndex CreateDropIndex(Token drop, Token indexToken, IList<SqlIndexOnObject> indexNames, IList<Token> commas) {
            return new SqlDropIndex( /*pos*/ ToAtom(drop, Keyword.Drop) /*drop*/
            , /*pos*/ ToAtom(indexToken, Keyword.Index) /*indexToken*/
            , /*seq*/ ToCommaSeq(indexNames, commas) /*indexNames*/
            );
        }
        /// <summary>
        /// Only the index name is converted to a referenced name. The ON token and the object name
        /// go into optional slots, so a bare index name is valid.
        /// </summary>
        protected virtual SqlIndexOnObject CreateIndexOnObject(SqlName indexName, Token onToken, SqlName objectName) {
            return new SqlIndexOnObject( /*exp*/ ToReferencedName(indexName) /*indexName*/
            , /*one*/ ToAtom(onToken, Keyword.On) /*onToken*/
            , /*one*/ objectName /*objectName*/
            );
        }
        /// <summary>
        /// The TO keyword is required, but the SAVEPOINT keyword is optional, so both TO name and
        /// TO SAVEPOINT name are accepted.
        /// </summary>
        protected virtual SqlSavepointClause CreateSavepointClause(Token to, Token savepoint, SqlName savepointName) {
            return new SqlSavepointClause( /*pos*/ ToAtom(to, Keyword.To) /*to*/
            , /*one*/ ToAtom(savepoint, Keyword.Savepoint) /*savepoint*/
            , /*exp*/ savepointName /*savepointName*/
            );
        }
        protected virtual SqlTransactionControlLanguage CreateSavepointStatement(Token savepoint, SqlName savepointSpecifier) {
            return new SqlSavepointStatement( /*pos*/ ToAtom(savepoint, Keyword.Savepoint) /*savepoint*/
            , /*exp*/ savepointSpecifier /*savepointSpecifier*/
            );
        }
        /// <summary>
        /// Filters out bare names that clash with reserved function names. If expr is a single name
        /// that matches an entry in ReservedFunctionNamesValues, ignoring case (for example abc
        /// when the set holds ABC), the result is null. Any other expression, including qualified
        /// names and calls, is returned unchanged.
        /// </summary>
        protected virtual SqlExpr ValidateExpression(SqlExpr expr) {
            if (expr is SqlSingleNameExpr name && ReservedFunctionNamesValues.Contains(name.GetName(NameFormat.Simple), StringComparer.OrdinalIgnoreCase))
                return null;
            return expr;
        }
        /// <summary>
        /// Sequence.Create takes the option list as given; the options have no separating commas.
        /// </summary>
        protected virtual SqlTableLikeClause CreateLikeClause(Token like, SqlName tablename, IList<SqlTableLikeClauseOption> items) {
            return new SqlTableLikeClause( /*pos*/ ToAtom(like, Keyword.Like) /*like*/
            , /*exp*/ tablename /*tablename*/
            , /*seq*/ Sequence.Create(items) /*items*/
            );
        }
        /// <summary>
        /// Pairs INCLUDING or EXCLUDING with IDENTITY. The direction keyword comes from
        /// ToIncludingOrExcludingKeyword, which throws on any other token kind.
        /// </summary>
        protected virtual SqlLikeClauseIdentityOption CreateIdentityOption(Token incexc, Token identity) {
            return new SqlLikeClauseIdentityOption( /*exp*/ ToIncludingOrExcludingKeyword(incexc) /*incexc*/
            , /*pos*/ ToAtom(identity, Keyword.Identity) /*identity*/
            );
        }
        /// <summary>
        /// Same pairing for the DEFAULTS option.
        /// </summary>
        protected virtual SqlLikeClauseColumnDefaultOption CreateDefaultsOption(Token incexc, Token defaults) {
            return new SqlLikeClauseColumnDefaultOption( /*exp*/ ToIncludingOrExcludingKeyword(incexc) /*incexc*/
            , /*pos*/ ToAtom(defaults, Keyword.Defaults) /*defaults*/
            );
        }
        /// <summary>
        /// Same pairing for the GENERATED option.
        /// </summary>
        protected virtual SqlLikeClauseGenerationOption CreateGeneratedOption(Token incexc, Token generated) {
            return new SqlLikeClauseGenerationOption( /*exp*/ ToIncludingOrExcludingKeyword(incexc) /*incexc*/
            , /*pos*/ ToAtom(generated, Keyword.Generated) /*generated*/
            );
        }
        /// <summary>
        /// The metadata local is declared before the null check here, but the result is the same as
        /// in the other helpers. Kind 195 maps to Excluding, kind 252 maps to Including, and a null
        /// token gives null.
        /// </summary>
        protected virtual SqlIncludingOrExcludingKeyword ToIncludingOrExcludingKeyword(Token keyw) {
            AtomMetadata metadata = default;
            if (keyw == null)
                return null;
            IncludingExcluding value;
            switch (keyw.kind) {
                case 195:
                    value = IncludingExcluding.Excluding;
                    break;
                case 252:
                    value = IncludingExcluding.Including;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + keyw.val);
            }
            return new SqlIncludingOrExcludingKeyword( /*get*/ keyw.val /*str*/
            , value /*enu*/
            , ref CreateAtomMetadata( /*sta*/ keyw /*end*/, ref metadata, false) /*mdt*/
            );
        }
        /// <summary>
        /// Kind 150 maps to Declare and kind 193 maps to Exception. A null token gives null and any
        /// other kind throws.
        /// </summary>
        protected virtual SqlDeclareOrExceptionKeyword ToDeclareOrExceptionKeyword(Token keyw) {
            if (keyw == null)
                return null;
            DeclareOrExceptionKeyword value;
            switch (keyw.kind) {
                case 150:
                    value = DeclareOrExceptionKeyword.Declare;
                    break;
                case 193:
                    value = DeclareOrExceptionKeyword.Exception;
                    break;
                default:
                    throw new InvalidOperationException("Invalid Token: " + keyw.val);
            }
            AtomMetadata metadata = default;
            return new SqlDeclareOrExceptionKeyword( /*get*/ keyw.val /*str*/
            , value /*enu*/
            , ref CreateAtomMetadata( /*sta*/ keyw /*end*/, ref metadata, false) /*mdt*/
            );
        }
        /// <summary>
        /// Unlike the switch-based helpers, this one resolves the enum value through
        /// mapper.GetKeyword. It passes the token together with the enum's type name
        /// ("IncludeExclude") as the alias type. It is not virtual, so derived parsers cannot
        /// replace it.
        /// </summary>
        protected SqlIncludeExcludeKeyword ToIncludeExcludeKeyword(Token alias) {
            if (alias == null)
                return null;
            string keywtype = typeof(IncludeExclude).Name;
            AtomMetadata metadata = default;
            return new SqlIncludeExcludeKeyword( /*get*/ alias.val /*str*/
            , mapper.GetKeyword<IncludeExclude>( /*str*/ alias /*tok*/, keywtype /*aliastype*/)
            /*enu*/
            , ref CreateAtomMetadata( /*sta*/ alias /*end*/, ref metadata, false) /*mdt*/
            );
        }
        /// <summary>
        /// Builds START WITH condition, with both keywords kept as positioned atoms and the
        /// condition passed through.
        /// </summary>
        protected virtual SqlStartWith CreateStartWith(Token start, Token with, SqlExpr condition) {
            return new SqlStartWith( /*pos*/ ToAtom(start, Keyword.Startt) /*start*/
            , /*pos*/ ToAtom(with, Keyword.With) /*with*/
            , /*exp*/ condition /*condition*/
            );
        }
        /// <summary>
        /// Builds CONNECT BY condition in the same shape as START WITH.
        /// </summary>
        protected virtual SqlConnectBy CreateConnectBy(Token connect, Token by, SqlExpr condition) {
            return new SqlConnectBy( /*pos*/ ToAtom(connect, Keyword.Connect) /*connect*/
            , /*pos*/ ToAtom(by, Keyword.By) /*by*/
            , /*exp*/ condition /*condition*/
            );
        }
        /// <summary>
        /// Builds the ELSE branch of a CASE statement, keeping its statements in order.
        /// </summary>
        protected virtual SqlCaseElseStatement CreateCaseElseStatement(Token else_, IList<ISqlStatement> stats) {
            return new SqlCaseElseStatement( /*pos*/ ToAtom(else_, Keyword.Else) /*else_*/
            , /*seq*/ stats.ToSeq() /*stats*/
            );
        }
        /// <summary>
        /// Builds one WHEN branch. Several conditions separated by commas are paired with their
        /// commas, and the THEN statements become a sequence.
        /// </summary>
        protected virtual SqlCaseWhenStatement CreateCaseWhenStatement(Token when, IList<SqlExpr> conditions, IList<Token> commas, Token then, IList<ISqlStatement> stats) {
            return new SqlCaseWhenStatement( /*pos*/ ToAtom(when, Keyword.When) /*when*/
            , /*seq*/ ToCommaSeq(conditions, commas) /*conditions*/
            , /*pos*/ ToAtom(then, Keyword.Then) /*then*/
            , /*seq*/ stats.ToSeq() /*stats*/
            );
        }
        /// <summary>
        /// valueToMatch and else_ are passed through as the caller built them. The trailing CASE of
        /// END CASE goes into an optional slot, so a bare END is also accepted.
        /// </summary>
        protected virtual SqlCaseStatement CreateCaseStatement(Token caseToken, SqlExpr valueToMatch, IList<SqlCaseWhenStatement> cases, SqlCaseElseStatement else_, Token endToken, Token case2) {
            return new SqlCaseStatement( /*pos*/ ToAtom(caseToken, Keyword.Case) /*caseToken*/
            , /*exp*/ valueToMatch /*valueToMatch*/
            , /*seq*/ cases.ToSeq() /*cases*/
            , /*exp*/ else_ /*else_*/
            , /*pos*/ ToAtom(endToken, Keyword.End_) /*endToken*/
            , /*one*/ ToAtom(case2, Keyword.Case) /*case2*/
            );
        }
        /// <summary>
        /// The body is optional, so a CREATE TYPE with only a name still builds.
        /// </summary>
        protected virtual SqlCreateType CreateCreateType(SqlCreateTypeStart typeStart, SqlName typeName, SqlCreateTypeBaseBody typeBody) {
            return new SqlCreateType( /*exp*/ typeStart /*typeStart*/
            , /*exp*/ typeName /*typeName*/
            , /*one*/ typeBody /*typeBody*/
            );
        }
        /// <summary>
        /// A convenience overload that fixes the kind to Type. It calls the virtual four-argument
        /// overload, so overriding that one changes both paths.
        /// </summary>
        protected virtual SqlCreateTypeStart CreateCreateTypeStart(Token create, IList<SqlStartOption> startOptions, Token type) {
            return CreateCreateTypeStart(create, startOptions, type, TypeOrDomainKeyword.Type);
        }
        /// <summary>
        /// startOptions must not be null because its Count is read. An empty list gives the shared
        /// Sequence&lt;SqlStartOption&gt;.Empty instead of a new sequence.
        /// </summary>
        protected virtual SqlCreateTypeStart CreateCreateTypeStart(Token create, IList<SqlStartOption> startOptions, Token typeOrDomain, TypeOrDomainKeyword kind) {
            return new SqlCreateTypeStart( /*pos*/ ToAtom(create, Keyword.Create) /*create*/
            , /*seq*/ startOptions.Count > 0 ? Sequence.Create(startOptions) : Sequence<SqlStartOption>.Empty /*startOptions*/
            , /*exp*/ CreateTypeOrDomainKeyword(typeOrDomain, kind) /*typeOrDomain*/
            );
        }
        /// <summary>
        /// The keyword's enum value comes from the caller's kind argument and not from the token
        /// kind. The token only supplies the text and the metadata, and a null token gives null.
        /// </summary>
        protected SqlTypeOrDomainKeyword CreateTypeOrDomainKeyword(Token token, TypeOrDomainKeyword kind) {
            if (token == null)
                return null;
            AtomMetadata metadata = default;
            return new SqlTypeOrDomainKeyword( /*get*/ token.val /*str*/
            , kind /*enu*/
            , ref CreateAtomMetadata( /*sta*/ token /*end*/, ref metadata, false) /*mdt*/
            );
        }
        /// <summary>
        /// All three parts go into optional slots, so any of the subtype clause, the representation
        /// or the option list may be missing.
        /// </summary>
        protected virtual SqlCreateTypeBody CreateCreateTypeBody(SqlCreateTypeSubtypeClause subtypeClause, SqlCreateTypeDefinition representation, SqlCreateTypeOptionList optionList) {
            return new SqlCreateTypeBody( /*one*/ subtypeClause /*subtypeClause*/
            , /*one*/ representation /*representation*/
            , /*one*/ optionList /*optionList*/
            );
        }
        #pragma warning disable
        #pragma warning restore
    }
}
