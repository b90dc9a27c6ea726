/*
 * Builds the parser's syntax-tree nodes from scanner tokens and already-built child nodes. Most
 * factories wrap each token with ToAtom and the keyword or punctuator it must stand for, and turn
 * lists into sequences with ToSeq, or ToCommaSeq when separator commas are kept. Tokens from a
 * keyword family go through mapper.GetKeyword, looked up under the family's enum name, and become
 * typed keyword nodes. Four guards count nesting depth per grammar rule and divert to
 * DeepRecursionPatch at multiples of MaxRecursionDepth. The TryRecover wrappers pair a
 * sequence-option recovery creator with that node's Factory.
 */
namespace Miberia.AnsiSql.Parser;

using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser.KeywordMapping;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using static Zenletia.Common.Tools.Parser.BaseParser;

public partial class SqlParser:
    BaseParser<SqlSource>, ISqlParser
{
     /// <summary>
     /// The FOR token becomes an atom tagged Keyword.For; the name and cursor properties are passed
     /// to the node unchanged.
     /// </summary>
     protected SqlCursorCall CreateCursorCall(SqlName name, SqlCursorProperties properties, Token tkFor) =>
        new SqlCursorCall(name, properties, ToAtom(tkFor, Keyword.For));

    protected SqlByExpr CreateByExpr(Token tkBy, SqlExpr expr) =>
        new SqlByExpr(ToAtom(tkBy, Keyword.By), expr);

    /// <summary>
    /// Atoms are built in source order, DO, the statement list, END, FOR, and the end label name is
    /// passed through unchanged.
    /// </summary>
    protected virtual SqlForDoLoopBody CreateForDoLoopBody(Token tkDo, IList<ISqlStatement> stats, Token tkEnd, Token tkFor, SqlName endLabelName) =>
        new SqlForDoLoopBody(ToAtom(tkDo, Keyword.Do), stats.ToSeq(), ToAtom(tkEnd, Keyword.End_), ToAtom(tkFor, Keyword.For), endLabelName);

    /// <summary>
    /// A null token returns null instead of a node. Otherwise the mapper resolves the token to an
    /// AsInKeyword value under that enum's name.
    /// </summary>
    protected virtual SqlAsInKeyword ToAsInKeyword(Token tk)
    {
        if (tk is not null)
        {
            AtomMetadata metadata = default;
            var name = nameof(AsInKeyword);
            var keyword = mapper.GetKeyword<AsInKeyword>(tk, name);
            // The local metadata is passed by reference to CreateAtomMetadata, and the reference
            // it returns goes into the node constructor.
            var result = new SqlAsInKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata));
            return result;
        }
        return null;
    }

    protected virtual SqlByTargetSource CreateByTargetSource(Token by, Token targetSource) =>
        new SqlByTargetSource(ToAtom(by, Keyword.By), ToTargetSourceKeyword(targetSource));

    /// <summary>
    /// Same pattern as ToAsInKeyword: null gives null, and a token is mapped to a
    /// TargetSourceKeyword value with its atom metadata.
    /// </summary>
    protected virtual SqlTargetSourceKeyword ToTargetSourceKeyword(Token tk)
    {
        if (tk is not null)
        {
            AtomMetadata metadata = default;
            var name = nameof(TargetSourceKeyword);
            var keyword = mapper.GetKeyword<TargetSourceKeyword>(tk, name);
            var result = new SqlTargetSourceKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata));
            return result;
        }
        return null;
    }

    /// <summary>
    /// Expressions and their separating commas are merged by ToCommaSeq; the table variable and
    /// column name list are stored as given.
    /// </summary>
    protected SqlOutputClause CreateOutputClause(Token output, IList<SqlExpr> exprs, IList<Token> commas, Token into, SqlExpr tableVar, SqlColumnNameList cnl) =>
        new SqlOutputClause(
            ToAtom(output, Keyword.Output),
            ToCommaSeq(exprs, commas),
            ToAtom(into, Keyword.Into),
            tableVar,
            cnl);

    protected virtual SqlUserDefinedType CreateUserDefinedType(SqlName typeName) =>
        new SqlUserDefinedType(typeName);

    protected virtual SqlAlterRoutineStatement CreateAlterRoutineStatement(Token tkalter, SqlRoutineDesignator designator, IList<ISqlRoutineCharacteristic> options) =>
        new SqlAlterRoutineStatement(ToAtom(tkalter, Keyword.Alter), designator, options.ToSeq());

    /// <summary>
    /// The sequence name goes through ToReferencedName, while CreateCreateTriggerStart stores its
    /// name unchanged.
    /// </summary>
    protected virtual SqlAlterSequenceStatement CreateAlterSequenceStatement(Token tkalter, Token tksequence, SqlIfNotExists ifExists, SqlName name, IList<ISqlCommonSequenceGeneratorOption> options) =>
    new SqlAlterSequenceStatement(ToAtom(tkalter, Keyword.Alter), ToAtom(tksequence, Keyword.Sequence_), ifExists, ToReferencedName(name), options.ToSeq());

    protected virtual SqlRestrictOption CreateRestrictOption(Token tkrestrict) =>
        new SqlRestrictOption(ToAtom(tkrestrict, Keyword.Restrict));

    /// <summary>
    /// This overload takes a raw number token, converts it with ToLiteral and wraps it as an atom;
    /// the overload below takes a literal node that is already built.
    /// </summary>
    protected virtual SqlDollarExpression CreateDollarExpression(Token dollar, Token number) =>
        new SqlDollarExpression(ToAtom(dollar, Punctuator.DollarSign), ToAtom(number, ToLiteral(number)));

    protected virtual SqlDollarExpression CreateDollarExpression(Token dollar, SqlLiteral number) =>
        new SqlDollarExpression(ToAtom(dollar, Punctuator.DollarSign), number);

    protected virtual SqlIndexElement CreateIndexElement(SqlExpr value, IList<ISqlIndexElementOption> options) =>
        new SqlIndexElement(value, options.ToSeq());

    protected virtual SqlAscDescDirection CreateAscDescDirection(Token tk) =>
        new SqlAscDescDirection(ToAscDescKeyword(tk));

    protected virtual SqlExpr CreateOnOffExpr(SqlOnOffKeyword keyword) =>
        new SqlOnOffExpr(keyword);

    /// <summary>
    /// The root node holds the top-level statements in parse order as a sequence.
    /// </summary>
    protected virtual SqlCompilationUnit CreateCompilationUnit(IList<ISqlTopLevelStatement> statements) =>
        new SqlCompilationUnit(statements.ToSeq());
       
    /// <summary>
    /// Each entry raises caseExprRecursionDepth first, so the counter holds the current nesting
    /// depth of CASE expressions.
    /// </summary>
    protected SqlCaseExpr CaseExprDeepRecursionValidation(in Fragment<Token> s)
    {
        // The modulo test fires at every multiple of MaxRecursionDepth, not just once; if it were
        // 50, entries 50, 100, 150 and so on take the patch path.
        if(++caseExprRecursionDepth % MaxRecursionDepth == 0)
        {
            // The counter is passed by ref, so DeepRecursionPatch can change it; this method
            // decrements only on the direct path below.
            return DeepRecursionPatch(in s, this.CaseExprRule, this, CancellationToken, ref caseExprRecursionDepth);
        }

        // On the normal path the rule runs and the depth is lowered once it returns, leaving the
        // counter as it was before the call.
        var caseExpr = CaseExprRule(in s);
        caseExprRecursionDepth--;
        return caseExpr;
    }

    /// <summary>
    /// Same guard as for CASE, but with its own counter, so nested CASE expressions do not add to
    /// the parenthesized-expression depth.
    /// </summary>
    protected SqlExpr ParenthesizedValueExprDeepRecursionValidation(in Fragment<Token> s)
    {
        if(++parenthesizedValueExprRecursionDepth % MaxRecursionDepth == 0)
        {
            return DeepRecursionPatch(in s, this.ParenthesizedValueExpressionRule, this, CancellationToken, ref parenthesizedValueExprRecursionDepth);
        }

        var parenthesizedValueExpr = ParenthesizedValueExpressionRule(in s);
        parenthesizedValueExprRecursionDepth--;
        return parenthesizedValueExpr;
    }

    /// <summary>
    /// Same guard for function arguments, tracked by argumentRecursionDepth.
    /// </summary>
    protected SqlArgumentBase ArgumentDeepRecursionValidation(in Fragment<Token> s)
    {
        if(++argumentRecursionDepth % MaxRecursionDepth == 0)
        {
            return DeepRecursionPatch(in s, this.ArgumentRule, this, CancellationToken, ref argumentRecursionDepth);
        }

        var argument = ArgumentRule(in s);
        argumentRecursionDepth--;
        return argument;
    }

    /// <summary>
    /// Same guard for nested set queries, tracked by nestedQueryRecursionDepth.
    /// </summary>
    protected SqlSetQuery NestedQueryDeepRecursionValidation(in Fragment<Token> s)
    {
        if(++nestedQueryRecursionDepth % MaxRecursionDepth == 0)
        {
            return DeepRecursionPatch(in s, this.NestedQuery, this, CancellationToken, ref nestedQueryRecursionDepth);
        }

        var nestedQuery = NestedQuery(in s);
        nestedQueryRecursionDepth--;
        return nestedQuery;
    }

    /// <summary>
    /// The trigger name is stored as given, with CREATE and TRIGGER tagged as their keywords.
    /// </summary>
    protected virtual SqlCreateTriggerStart CreateCreateTriggerStart(Token create, Token trigger, SqlName name) =>
        new SqlCreateTriggerStart(ToAtom(create, Keyword.Create), ToAtom(trigger, Keyword.Trigger), name);

    protected virtual SqlBaseTriggerOnClause CreateTriggerOnNameClause(Token on, SqlName name) =>
        new SqlTriggerOnNameClause(ToAtom(on, Keyword.On), name);

    protected virtual SqlNullStatement CreateNullStatement(Token tknull) =>
        new SqlNullStatement(ToAtom(tknull, Keyword.Null));

    /// <summary>
    /// Actions and their commas are merged by ToCommaSeq, and the type name goes through
    /// ToReferencedName.
    /// </summary>
    protected virtual SqlAlterTypeStatement CreateAlterTypeStatement(Token alter, Token type, SqlName name, IList<ISqlAlterStatementAction> actions, IList<Token> commas) =>
        new SqlAlterTypeStatement(
            ToAtom(alter, Keyword.Alter),
            ToAtom(type, Keyword.Type),
            ToReferencedName(name),
            ToCommaSeq(actions, commas));

    /// <summary>
    /// The trailing token is turned into a cascade or restrict keyword by ToCascadeRestrictKeyword;
    /// the other children are passed as given.
    /// </summary>
    protected virtual ISqlAlterStatementAction CreateAddAttributeElement(Token add, Token attribute, SqlName name, SqlDataType type, SqlDefaultClause defaultClause, SqlCollate collate, Token token) =>
        new SqlAddAttributeElement(
            ToAtom(add, Keyword.Add),
            ToAtom(attribute, Keyword.Attribute),
            name,
            type,
            defaultClause,
            collate,
            ToCascadeRestrictKeyword(token));

    /// <summary>
    /// The first token is mapped to Keyword.Drop, as the parameter list describes a DROP
    /// attribute action.
    /// </summary>
    protected virtual ISqlAlterStatementAction CreateDropAttributeElement(Token alter, Token attribute, SqlIfNotExists ifNotExists, SqlName name, Token token) =>
        new SqlDropAttributeElement(ToAtom(alter, Keyword.Drop), ToAtom(attribute, Keyword.Attribute), ifNotExists, name, ToCascadeRestrictKeyword(token));

    /// <summary>
    /// Both tokens become fixed keyword atoms, RETURNING then CONTENT.
    /// </summary>
    protected virtual SqlReturningContent CreateReturningContent(Token r, Token c) =>
        new SqlReturningContent(ToAtom(r, Keyword.Returning), ToAtom(c, Keyword.Content));

    /// <summary>
    /// The XMLQUERY atom and the parentheses enclose the expression, passing clause and returning
    /// node in source order.
    /// </summary>
    protected virtual SqlExpr CreateXmlQuery(Token tkf, Token lpar, SqlExpr expr, SqlXmlPassingClause xqa, SqlReturning r, Token rpar) =>
        new SqlXmlQuery(ToAtom(tkf, Keyword.XmlQuery), ToAtom(lpar, Punctuator.Lpar), expr, xqa, r, ToAtom(rpar, Punctuator.Rpar));

    /// <summary>
    /// Same null handling as the other To helpers, though the metadata local is declared before the
    /// null test.
    /// </summary>
    protected virtual SqlMinMaxValueKeyword ToMinMaxValueKeyword(Token tk)
    {
        AtomMetadata metadata = default;
        if (tk is not null)
        {
            var name = nameof(MinMaxValueKeyword);
            var keyword = mapper.GetKeyword<MinMaxValueKeyword>(tk, name);
            var result = new SqlMinMaxValueKeyword(tk.val, keyword, ref CreateAtomMetadata(tk, ref metadata));
            return result;
        }
        return null;
    }

    /// <summary>
    /// Forwards to ToMinMaxValueKeyword, so overriding that method also changes this one;
    /// overriding only this leaves other callers of ToMinMaxValueKeyword unchanged.
    /// </summary>
    protected virtual SqlMinMaxValueKeyword CreateMinMaxValueKeyword(Token tk) =>
         ToMinMaxValueKeyword(tk);

    /// <summary>
    /// Returns true when the list is null or holds no option of type T, so true means T may still
    /// be added; for example, an empty list gives true and a list with one T gives false.
    /// </summary>
    protected bool CheckIfDuplicate<T>(IList<ISqlTableFactorOption> options) => options == null ||  !options.OfType<T>().Any();

    /// <summary>
    /// Table-factor options that follow the closing parenthesis are stored as a sequence after the
    /// wrapped reference.
    /// </summary>
    protected virtual SqlParenthesizedJoinedTable CreateParenthesizedJoinedTable(Token lpar, SqlTableReference tr, Token rpar, IList<ISqlTableFactorOption> options) =>
        new SqlParenthesizedJoinedTable(
            ToAtom(lpar, Punctuator.Lpar),
            tr,
            ToAtom(rpar, Punctuator.Rpar),
            options.ToSeq());

    /// <summary>
    /// The AS token is tagged Keyword.Aas; view specifications and options become sequences.
    /// </summary>
    protected SqlCreateMaterializedView CreateMaterializedView(SqlViewStart mvStart, SqlName name, IList<ISqlViewSpecification> vspec, Token aas, SqlViewQuery sl, IList<ISqlViewOption> options) =>
    new SqlCreateMaterializedView(mvStart, name, vspec.ToSeq(), ToAtom(aas, Keyword.Aas), sl, options.ToSeq());

    /// <summary>
    /// Atoms follow the OVERLAY syntax order: OVERLAY, left parenthesis, text, PLACING, substring,
    /// FROM, start position, then the FOR and USING clause nodes and the right parenthesis.
    /// </summary>
    protected SqlOverlayFunction CreateOverlayFunction(
        Token tkOverlay,
        Token lpar,
        SqlExpr text,
        Token tkPlacing,
        SqlExpr subString,
        Token tkFrom,
        SqlExpr startPos,
        SqlForExprPostArgument forClause,
        SqlOverlayUsingExpression usingClause,
        Token rpar) =>
        new SqlOverlayFunction(
            ToAtom(tkOverlay, Keyword.Overlay),
            ToAtom(lpar, Punctuator.Lpar), 
            text,
            ToAtom(tkPlacing, Keyword.Placing),
            subString,
            ToAtom(tkFrom, Keyword.From),
            startPos,
            forClause,
            usingClause,
            ToAtom(rpar, Punctuator.Rpar));

    protected SqlOverlayUsingExpression CreateOverlayUsingExpression(
        Token tkUsing,
        SqlLengthUnit lengthUnit) =>
        new SqlOverlayUsingExpression(ToAtom(tkUsing, Keyword.Using), lengthUnit);

    /// <summary>
    /// Each TryRecover wrapper differs only in the recovery creator and node Factory it hands to
    /// TryRecover with the token fragment.
    /// </summary>
    protected virtual SqlSequenceGeneratorDataTypeOption TryRecoveryAs(in Fragment<Token> s) =>
    TryRecover(in s, CreateSequenceAsRecovery, SqlSequenceGeneratorDataTypeOption.Factory);

    protected virtual SqlCache TryRecoverCache(in Fragment<Token> s) =>
    TryRecover(in s, CreateSequenceCacheRecovery, SqlCache.Factory);

    protected virtual SqlSequenceGeneratorIncrementByOption TryRecoverIncrementBy(in Fragment<Token> s) =>
    TryRecover(in s, CreateSequenceIncrementRecovery, SqlSequenceGeneratorIncrementByOption.Factory);

    protected virtual SqlMinValueSequence TryRecoverMinValue(in Fragment<Token> s) =>
    TryRecover(in s, CreateSequenceMinValueRecovery, SqlMinValueSequence.Factory);

    protected virtual SqlMaxValueSequence TryRecoverMaxValue(in Fragment<Token> s) =>
        TryRecover(in s, CreateSequenceMaxValueRecovery, SqlMaxValueSequence.Factory);

    protected virtual SqlSequenceGeneratorStartWithOption TryRecoverStart(in Fragment<Token> s) =>
    TryRecover(in s, CreateSequenceStartRecovery, SqlSequenceGeneratorStartWithOption.Factory);

    protected virtual SqlCycle TryRecoverNo(in Fragment<Token> s) =>
        TryRecover(in s, CreateSequenceNoRecovery, SqlCycle.Factory);

    /// <summary>
    /// The opening keyword is built by CreateBeginStartKeyword rather than a fixed keyword atom, so
    /// more than one start keyword can lead the statement.
    /// </summary>
    protected virtual SqlBeginTransaction CreateBeginTransaction(Token beginStartToken, Token transactionToken, IList<SqlTransactionMode> transationModes) =>
        new SqlBeginTransaction(CreateBeginStartKeyword(beginStartToken), ToAtom(transactionToken, Keyword.Transaction), transationModes.ToSeq());

    /// <summary>
    /// Both END and TRANSACTION are fixed keyword atoms here, unlike the begin statement's start
    /// keyword.
    /// </summary>
    protected virtual SqlEndTransaction CreateEndTransaction(Token end, Token transactionToken) =>
        new SqlEndTransaction(ToAtom(end, Keyword.End_), ToAtom(transactionToken, Keyword.Transaction));

    /// <summary>
    /// RAISE options and their commas are merged by ToCommaSeq.
    /// </summary>
    protected virtual SqlRaise CreateRaise(Token raise, IList<ISqlRaiseOption> options, IList<Token> commas) =>
        new SqlRaise(ToAtom(raise, Keyword.Raise), ToCommaSeq(options, commas));

    /// <summary>
    /// Unlike the To helpers there is no null check: tk.val is read directly, so the caller must
    /// pass a non-null token.
    /// </summary>
    protected virtual SqlFlowInterruptionAction CreateFlowInterruptionAction(Token tk)
    {
        var name = nameof(FlowInterruptionAction);
        AtomMetadata metadata = default;
        var result = new SqlFlowInterruptionAction(tk.val, mapper.GetKeyword<FlowInterruptionAction>(tk, name), ref CreateAtomMetadata(tk, ref metadata));
        return result;
    }
}
