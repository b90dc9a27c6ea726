/*
 * Factory methods on the dialect parser turn scanned tokens and already-built child nodes into
 * typed AST nodes for macros, request modifiers, MERGE with error logging, EXPAND ON, BEGIN/END
 * REQUEST and several smaller statements. Each raw token is passed to ToAtom with the keyword or
 * punctuator expected at that position. Lists become node sequences through ToSeq, or through
 * ToCommaSeq and ToSeparatorSeq when their separators are kept. Nodes are built bottom-up: a
 * CreateDeferredByName result can feed CreateAsDeferredLocator, then
 * CreateUsingRequestModifierColumn, then CreateUsingRequestModifier, and finally
 * CreateCreateMacro. Every method is virtual, so a subclass can replace how any single node is
 * built.
 */
namespace Miberia.T12Data.Sql.Parser;

using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using AST = Zenletia.Common.AST;
using System.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql;
using Miberia.T12Data.Sql.Ast;
using ast = Miberia.T12Data.Sql.Ast;
using SqlLiteral = Miberia.AnsiSql.AST.SqlLiteral;

public partial class TdParser : SqlParser {

     /// <summary>
     /// The macro name and column list may be null. The body statements are copied into a sequence
     /// between the wrapped AS, left-parenthesis and right-parenthesis atoms, keeping source order.
     /// </summary>
     protected virtual ast.TdCreateMacro CreateCreateMacro(ast.TdMacroStart st, AnsiSql.AST.SqlName? mn, ast.TdMacroColumns? mc, Token tkas, Token lpar, ast.TdUsingRequestModifier? urm, IList<AnsiSql.AST.ISqlStatement> sentence, Token rpar)
        {
            return new ast.TdCreateMacro(st, mn, mc, ToAtom(tkas, AnsiSql.AST.Keyword.Aas), ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar), urm, sentence.ToSeq(), ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// Builds the opening of a REPLACE MACRO statement from its two keyword tokens.
        /// CreateCreateMacroStart below builds the CREATE form the same way.
        /// </summary>
        protected virtual ast.TdReplaceMacroStart CreateReplaceMacroStart(Token replace, Token tkmacro)
        {
           return new(
                ToAtom(replace, AnsiSql.AST.Keyword.REPLACE), 
                ToAtom(tkmacro, ast.Keyword.Macro));     
        }

         protected virtual ast.TdCreateMacroStart CreateCreateMacroStart(Token create, Token tkmacro)
        {
           return new(
                ToAtom(create, AnsiSql.AST.Keyword.Create), 
                ToAtom(tkmacro, ast.Keyword.Macro));     
        }

         /// <summary>
         /// Covers the single-token CM form, which has only one keyword and no MACRO token.
         /// </summary>
         protected virtual ast.TdCM CreateCMStart(Token tkcm)
        {
           return new ast.TdCM(ToAtom(tkcm, ast.Keyword.Cm));     
        }

        /// <summary>
        /// The connecting token picks which helper builds it. Only a token whose kind is
        /// Tokens._TO_ goes to CreateRenameToKeyword. Any other kind, in practice AS, goes to
        /// CreateRenameAsKeyword, so an unexpected token kind is still treated as AS.
        /// </summary>
        protected virtual ast.TdRenameMacro CreateRenameMacro(Token tkr, Token tkmacro, AnsiSql.AST.SqlName oldName, Token tk, AnsiSql.AST.SqlName newName)
        {
            return new(
                 ToAtom(tkr, AnsiSql.AST.Keyword.Rename),
                 ToAtom(tkmacro, ast.Keyword.Macro),
                 oldName, 
                 tk.kind == Tokens._TO_ ? CreateRenameToKeyword(tk) : CreateRenameAsKeyword(tk),
                 newName);
        }

        /// <summary>
        /// Unlike CreateHelpMacro, the macro name is passed through ToReferencedName before it is
        /// stored, so DROP and HELP hold the name in different forms.
        /// </summary>
        protected virtual ast.TdDropMacro CreateDropMacro(Token drop, Token tkmacro, AnsiSql.AST.SqlName mn)
        {
            return new(
                ToAtom(drop, AnsiSql.AST.Keyword.Drop), 
                ToAtom(tkmacro, ast.Keyword.Macro), 
                ToReferencedName(mn));
        }

         protected virtual ast.TdHelpMacro CreateHelpMacro(Token help, Token tkmacro, AnsiSql.AST.SqlName mn)
        {
            return new(
                ToAtom(help, ast.Keyword.Help), 
                ToAtom(tkmacro, ast.Keyword.Macro), 
                mn);
        }

        /// <summary>
        /// The three tokens are wrapped as the Deferred, By and Null keywords, in that order.
        /// </summary>
        protected virtual ast.TdDeferredByName CreateDeferredByName(Token tkd, Token tkb, Token tkn)
        {
            return new(
                ToAtom(tkd, AnsiSql.AST.Keyword.Deferred),
                ToAtom(tkb, AnsiSql.AST.Keyword.By),
                ToAtom(tkn, AnsiSql.AST.Keyword.Null) );
        }

        /// <summary>
        /// The result is one of two branches. When dbn is null, the tkl token is wrapped as the
        /// Locator keyword. Otherwise the deferred-by-name node is stored and tkl is ignored.
        /// </summary>
        protected virtual ast.TdAsDeferredLocator CreateAsDeferredLocator(Token tkas, ast.TdDeferredByName dbn, Token tkl)
        {
            return new(
                ToAtom(tkas, AnsiSql.AST.Keyword.Aas),
                dbn == null ? ToAtom(tkl, AnsiSql.AST.Keyword.Locator) : dbn);
        }

        /// <summary>
        /// The column name is optional. Attributes are kept in source order. The adl value is
        /// stored as given and may be null when no AS clause was parsed.
        /// </summary>
        protected virtual ast.TdUsingRequestModifierColumn CreateUsingRequestModifierColumn(AnsiSql.AST.SqlName? name, Token lpar, AnsiSql.AST.SqlDataType dataType, Token rpar, IList<ast.TdDataTypeAttribute> attributes, ast.TdAsDeferredLocator adl )
        {
            return new(
                name, 
                ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar), 
                dataType, 
                ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar),
                attributes.ToSeq(),
                adl);
        }

        /// <summary>
        /// The columns are interleaved with their comma tokens, so n columns go with n-1 commas.
        /// The trailing statements are paired with their semicolons, and each semicolon token is
        /// converted by ToSemiColon.
        /// </summary>
        protected virtual ast.TdUsingRequestModifier CreateUsingRequestModifier(Token tkusing, Token lpar, IList<ast.TdUsingRequestModifierColumn> urmc, IList<Token> commas, Token rpar, IList<ISqlStatement> stats, IList<Token> semiColons  )
        {
             return new (
                ToAtom(tkusing, AnsiSql.AST.Keyword.Using), 
                ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar), 
                ToCommaSeq(urmc, commas), 
                ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar),
                ToSeparatorSeq(stats,semiColons, ToSemiColon));
        }

        /// <summary>
        /// Holds an optional name, a parenthesised data type and any attribute entries. Each
        /// attribute entry carries its own leading comma; see CreateMacroArgumentAttributes.
        /// </summary>
        protected virtual ast.TdMacroArgument CreateMacroArgument(AnsiSql.AST.SqlName? id, Token lpar, AnsiSql.AST.SqlDataType tp, IList<ast.TdMacroArgumentAttributes> maa, Token rpar)
        {
            return new(
                id, 
                ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar), 
                tp, 
                maa.ToSeq(), 
                ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// The WITH part (mlw) is optional. Without it only the three keywords LOGGING ALL ERRORS
        /// are stored.
        /// </summary>
        protected virtual ast.TdLoggingErrors CreateLoggingErrors(Token tklogging, Token tkall, Token tkerrors, ast.TdLoggingWith? mlw)
       {
            return new (
                ToAtom(tklogging, ast.Keyword.Logging),
                ToAtom(tkall, AnsiSql.AST.Keyword.All),
                ToAtom(tkerrors, ast.Keyword.Errors),
                mlw
            );
        }

        /// <summary>
        /// The two limit forms are alternatives. When nl is non-null it is used and loe is ignored.
        /// When nl is null, loe is stored, and it may itself be null.
        /// </summary>
        protected virtual ast.TdLoggingWith CreateLoggingWith(Token tkw, ast.TdNoLimit nl, ast.TdLimitOfError loe)
        {
            return new(
                ToAtom(tkw, AnsiSql.AST.Keyword.With),
                nl == null ? loe : nl);
        }

        protected virtual ast.TdNoLimit CreateNoLimit(Token tkno, Token tklimit)
        {
            return new(
                ToAtom(tkno, AnsiSql.AST.Keyword.No),
                ToAtom(tklimit, AnsiSql.AST.Keyword.Limit));
        }

        /// <summary>
        /// The offset clause is optional. errorLimit is the expression that follows LIMIT OF.
        /// </summary>
        protected virtual ast.TdLimitOfError CreateLimitOfError(Token tklimit, Token tkof, AnsiSql.AST.SqlOffsetWithinLimitClause? offset, AnsiSql.AST.SqlExpr errorLimit)
        {
            return new(
                ToAtom(tklimit, AnsiSql.AST.Keyword.Limit),
                ToAtom(tkof, AnsiSql.AST.Keyword.Of),
                offset, 
                errorLimit);
        }

        /// <summary>
        /// Stores all five keywords of the WITH NO CONCURRENT ISOLATED LOADING phrase in source
        /// order.
        /// </summary>
        protected virtual ast.TdWithIsolatedLoading CreateWithIsolatedLoading(Token tkwith, Token tkno, Token tkconc, Token tkiso, Token tkload)
        {
            return new(
                ToAtom(tkwith, AnsiSql.AST.Keyword.With),
                ToAtom(tkno, AnsiSql.AST.Keyword.No),
                ToAtom(tkconc, ast.Keyword.Concurrent),
                ToAtom(tkiso, ast.Keyword.Isolated),
                ToAtom(tkload, ast.Keyword.Loading));
        }

         /// <summary>
         /// The correlation name and the column-name expression are both optional. Only the VALUES
         /// token needs wrapping.
         /// </summary>
         protected virtual ast.TdMergeUsingValuesExpression CreateMergeUsingValuesExpression(Token tkvalues, AnsiSql.AST.SqlExpr expr, AnsiSql.AST.SqlAsCorrelationName? acn, AnsiSql.AST.SqlExpr? columnNames)
        {
            return new (ToAtom(tkvalues, AnsiSql.AST.Keyword.Values),
                         expr, acn, columnNames);
        }

        /// <summary>
        /// Arguments are forwarded in the order they appear in the statement. The isolated-loading
        /// phrase, the correlation name and the error-logging clause may be null. The WHEN clauses
        /// are converted to a sequence in source order.
        /// </summary>
        protected virtual ast.TdMergeStatement CreateMergeStatement(Token tkmerge, ast.TdWithIsolatedLoading? wil, Token tkinto, AnsiSql.AST.SqlMergeTarget target, AnsiSql.AST.SqlAsCorrelationName? acn,
             Token tkusing, ast.TdMergeUsingValuesExpression mu, Token tkon, AnsiSql.AST.SqlExpr mc, IList<AnsiSql.AST.ISqlMergeMatchOperation> mwmc, ast.TdLoggingErrors? le)
        {

            return new (
                ToAtom(tkmerge, AnsiSql.AST.Keyword.Merge),
                wil, 
                ToAtom(tkinto, AnsiSql.AST.Keyword.Into),
                target, 
                acn, 
                ToAtom(tkusing, AnsiSql.AST.Keyword.Using),
                mu, 
                ToAtom(tkon, AnsiSql.AST.Keyword.On), 
                mc, 
                mwmc.ToSeq(),
                le);
        }

         /// <summary>
         /// The INSERT token is passed to CreateTdInsInsertKeyword instead of ToAtom, so the
         /// keyword form of that token is decided there. The column list is optional.
         /// </summary>
         protected virtual ast.TdMergeInsertStatement CreateT12MergeInsertStatement(Token tk, AnsiSql.AST.SqlInsertColumnList? intoColumns, AnsiSql.AST.SqlMergeInsertValuesBody body)
        {
            return new(
                CreateTdInsInsertKeyword(tk),
                intoColumns,
                body);
        }

        /// <summary>
        /// BT and ET are single-keyword statements. Each wraps only its own token.
        /// </summary>
        protected virtual ast.TdBT CreateBT(Token btToken)
        {
            return new(ToAtom(btToken, ast.Keyword.Bt));
        }

        protected virtual ast.TdET CreateET(Token etToken)
        {
            return new(ToAtom(etToken, ast.Keyword.Et));
        }

        /// <summary>
        /// Puts a LONG prefix in front of an existing data type node, which is kept unchanged as
        /// the child.
        /// </summary>
        protected virtual ast.TdLongDataType CreateLongDataType(Token tklong, AnsiSql.AST.SqlDataType t)
       {
            return new(
                ToAtom(tklong, AnsiSql.AST.Keyword.Long), 
                t);
        }

        /// <summary>
        /// expr is the value being expanded and expr1 is the name after AS. The BY/FOR interval
        /// clause is optional.
        /// </summary>
        protected virtual ast.TdExpandOn CreateExpandOn(Token expand, Token on, AnsiSql.AST.SqlExpr expr, Token ass, AnsiSql.AST.SqlExpr expr1, ast.TdExpandInterval? expandInterval)
        {
            return new(
                ToAtom(expand, ast.Keyword.Expand), 
                ToAtom(on, AnsiSql.AST.Keyword.On),
                expr, 
                ToAtom(ass, AnsiSql.AST.Keyword.Aas),
                expr1, 
                expandInterval);
        }

        /// <summary>
        /// expandIntervalExpression can be either an anchor node (CreateExpanIntervalAnchor) or an
        /// interval-literal node (CreateExpandIntervalLiteral). The FOR expression follows it.
        /// </summary>
        protected virtual ast.TdExpandInterval CreateExpandInterval(Token by, ast.TdExpandIntervalExpression expandIntervalExpression, Token forToken, AnsiSql.AST.SqlExpr expr)
        {
            return new(
                ToAtom(by, AnsiSql.AST.Keyword.By), 
                expandIntervalExpression, 
                ToAtom(forToken, AnsiSql.AST.Keyword.For), 
                expr);
        }

        protected virtual ast.TdExpandIntervalAnchor CreateExpanIntervalAnchor(Token anchor, Token period, AnsiSql.AST.SqlExpr expr)
        {
            return new(
                ToAtom(anchor, ast.Keyword.Anchor),
                ToAtom(period, AnsiSql.AST.Keyword.Period),
                expr            );
        }

         /// <summary>
         /// Wraps an interval literal with no extra tokens, so it can stand where an interval
         /// expression is expected.
         /// </summary>
         protected virtual ast.TdExpandIntervalLiteral CreateExpandIntervalLiteral(AnsiSql.AST.SqlIntervalLiteral expr)
        {
            return new(expr);
        }

            /// <summary>
            /// The REQUEST keyword appears twice, once after BEGIN and once after END. Both tokens
            /// are wrapped with the same Request keyword, and the enclosed statements are kept in
            /// order.
            /// </summary>
            protected virtual ast.TdBeginEndRequest CreateBeginEndRequest(Token tkbegin, Token tkrequest, IList<ISqlStatement> stats, Token tkend, Token tkrequest2)
        {
            return new(
                ToAtom(tkbegin, AnsiSql.AST.Keyword.Begin),
                ToAtom(tkrequest, ast.Keyword.Request),
                stats.ToSeq(),
                ToAtom(tkend, AnsiSql.AST.Keyword.End_),
                ToAtom(tkrequest2, ast.Keyword.Request));
        }

        protected virtual ast.TdPrintStatement CreatePrintStatement(Token tkprint, AnsiSql.AST.SqlName id)
        {
            return new (ToAtom(tkprint, ast.Keyword.Print),
            id);
        }

        protected virtual ast.TdSetQuantifierUnique CreateSetQuantifierUnique(Token tkunique)
        {
            return new(ToAtom(tkunique, AnsiSql.AST.Keyword.Unique));
        }

        protected virtual ast.TdDataBaseName CreateDataBaseName(Token db, AnsiSql.AST.SqlName name)
        {
            return new(
                ToAtom(db, AnsiSql.AST.Keyword.Database),
                name);
        }

        /// <summary>
        /// The case-specific phrase is wrapped in parentheses after the expression it applies to.
        /// The left expression comes first, matching source order.
        /// </summary>
        protected virtual ast.TdExprCaseSpecific CreateExprCaseSpecific(AnsiSql.AST.SqlExpr left, Token lpar, ast.TdCaseSpecificPhrase cs, Token rpar)
        {
            return new(left,                        
                ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar),
                cs, 
                ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// fexpr is the function expression in front of the parentheses. The null-treatment node is
        /// placed between the argument expression and the closing parenthesis.
        /// </summary>
        protected virtual ast.TdFirstLastValueFunction CreateFirstLastValueFunction(AnsiSql.AST.SqlExpr fexpr, Token lpar, AnsiSql.AST.SqlExpr expr, AnsiSql.AST.SqlNullTreatment nul, Token rpar)
        {
            return new(fexpr,                        
                ToAtom(lpar, AnsiSql.AST.Punctuator.Lpar),
                expr,                       
                nul,
                ToAtom(rpar, AnsiSql.AST.Punctuator.Rpar));
        }

        /// <summary>
        /// ORDER BY, result offset and fetch-first default to null, so callers can omit trailing
        /// clauses they did not parse. valueOne is the expression that follows TOP.
        /// </summary>
        protected virtual ast.TdSelectConsume CreateSelectConsume(Token select, Token tkand, Token tkconsume, Token tktop, AnsiSql.AST.SqlExpr valueOne, AnsiSql.AST.SqlSelectBody selectBody, AnsiSql.AST.SqlOrderBy? obc = null, AnsiSql.AST.SqlResultOffsetClause? rs=null, AnsiSql.AST.SqlFetchFirstClause? ft = null)
        {
            return new(
                ToAtom(select, AnsiSql.AST.Keyword.Select),
                ToAtom(tkand, AnsiSql.AST.Keyword.And),
                ToAtom(tkconsume, ast.Keyword.Consume),
                ToAtom(tktop, ast.Keyword.Top),
                valueOne,
                selectBody,
                obc,
                rs,
                ft
            );
        }

        protected virtual ast.TdEcho CreateEcho(Token tkecho, AnsiSql.AST.SqlLiteralExpr le)
        {
            return new(
                ToAtom(tkecho, ast.Keyword.Echo),
                le);
        }

        /// <summary>
        /// The message literal, FROM clause and WHERE clause are each optional. A bare ABORT keeps
        /// only its keyword atom.
        /// </summary>
        protected virtual ast.TdAbort CreateAbort(Token tkabort, SqlLiteral? m, AnsiSql.AST.SqlFromClause? from, AnsiSql.AST.SqlWhereClause? wh)
        {
            return new(
                ToAtom(tkabort, ast.Keyword.Abort),
                m,
                from,
                wh);
        }

        /// <summary>
        /// Each attribute carries its leading comma token, wrapped as a Comma punctuator, together
        /// with the column-definition option that follows it.
        /// </summary>
        protected virtual ast.TdMacroArgumentAttributes CreateMacroArgumentAttributes(Token tkc, AnsiSql.AST.ISqlColumnDefinitionOption ca)
        {
            return new(
                ToAtom(tkc, AnsiSql.AST.Punctuator.Comma),
                ca);
        }
}
