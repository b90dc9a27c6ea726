/*
 * Builds syntax-tree nodes for script statements and clauses through pairs of factory methods.
 * Each public method makes the node's fixed tokens (keywords, punctuators, operators) through
 * Instance, giving each the caller's comments, and then calls its internal Create counterpart. It
 * turns nullable bool flags into a present or absent token, wraps optional nodes with Option.New,
 * and replaces null sequences with their Empty instance. Each internal Create method takes every
 * token as an argument and only calls the node constructor, so internal callers can pass tokens
 * they already hold. The only state read is Instance and the per-node default-value fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public partial class TdsEmit : Emit
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps these methods out of coverage reports. The sign node keeps the
    /// caller's expression first and the operator token second, made from the Operator enum value
    /// and the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsTptStringValueExprWithSign TptStringValueExprWithSign(TdsTptStringValueExpression stringValueExpr, Operator @operator, Comments comments = default(Comments))
    {
        // The Operator enum value becomes a token through Instance before Create sees it, so
        // Create only ever takes finished tokens.
        return CreateTptStringValueExprWithSign(stringValueExpr, Instance.Operator(@operator, comments));
    }
    /// <summary>
    /// Internal counterpart of the public builder above. It does no checking or defaulting, so
    /// arguments reach the constructor exactly as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsTptStringValueExprWithSign CreateTptStringValueExprWithSign(TdsTptStringValueExpression stringValueExpr, TdsOperator @operator)
    {
        return new TdsTptStringValueExprWithSign(stringValueExpr, @operator);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptUnionAll TptUnionAll(TdsTptApplyQuerySpec applyqueryspec, Comments comments = default(Comments))
    {
        // The same comments value goes to both the Union and All keyword tokens. The node order is
        // Union, All, then the query spec.
        return CreateTptUnionAll(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Union, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.All, comments), applyqueryspec);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptUnionAll CreateTptUnionAll(TdsKeyword union, TdsKeyword all, TdsTptApplyQuerySpec applyqueryspec)
    {
        return new TdsTptUnionAll(union, all, applyqueryspec);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptUnit TptUnit(Sequence<IScriptStat> stats = default(Sequence<IScriptStat>))
    {
        // A null or defaulted stats argument becomes Sequence<IScriptStat>.Empty, so CreateTptUnit
        // never gets null and can read IsEmpty safely.
        return CreateTptUnit(stats == null ? Sequence<IScriptStat>.Empty : stats);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptUnit CreateTptUnit(Sequence<IScriptStat> stats)
    {
        // An empty statement list and a non-empty one go to different constructors. Only the empty
        // case passes a location explicitly.
        if (stats.IsEmpty)
        {
            // A default LocationInfo is passed by ref, so the empty unit is given a
            // zero-initialized location value. A unit with statements uses the single-argument
            // constructor.
            LocationInfo info = default;
            return new TdsTptUnit(stats, ref info);
        }
        else return new TdsTptUnit(stats);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptUpdateStandalone TptUpdateStandalone(Comments comments = default(Comments))
    {
        // Both keywords, Update then Standalone, take the same comments. The method has no other
        // inputs.
        return CreateTptUpdateStandalone(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Update, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Standalone, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptUpdateStandalone CreateTptUpdateStandalone(TdsKeyword update, TdsKeyword standalone)
    {
        return new TdsTptUpdateStandalone(update, standalone);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptUseColumnNames TptUseColumnNames(Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames, Comments comments = default(Comments))
    {
        // Only the Use keyword is made here. The column names arrive as a Choice between a single
        // access and a parenthesized name sequence, and are passed on unchanged.
        return CreateTptUseColumnNames(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Use, comments), columnNames);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptUseColumnNames CreateTptUseColumnNames(TdsKeyword use, Choice<TdsSingleAccess, TdsParenthesizedNameSequence> columnNames)
    {
        return new TdsTptUseColumnNames(use, columnNames);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptUsingCharacter TptUsingCharacter(TdsCharOrCharacterKeyword keyword, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId, Comments comments = default(Comments))
    {
        // The caller supplies the middle char-or-character keyword, and the method wraps it with
        // its own Using and Set tokens. Node order: Using, caller's keyword, Set, then the charset
        // id, which is a Choice between a literal and a single access.
        return CreateTptUsingCharacter(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Using, comments), keyword, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments), charsetId);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptUsingCharacter CreateTptUsingCharacter(TdsKeyword @using, TdsCharOrCharacterKeyword keyword, TdsKeyword @set, Choice<TdsLiteralExpr, TdsSingleAccess> charsetId)
    {
        return new TdsTptUsingCharacter(@using, keyword, @set, charsetId);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptUsingExtension TptUsingExtension(TdsLiteralExpr literal, Comments comments = default(Comments))
    {
        // The literal is placed between the Lpar and Rpar punctuators, which are made here after
        // the UsingExtension keyword, all with the same comments.
        return CreateTptUsingExtension(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.UsingExtension, comments), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), literal, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptUsingExtension CreateTptUsingExtension(TdsKeyword usingExtension, TdsPunctuator lpar, TdsLiteralExpr literal, TdsPunctuator rpar)
    {
        return new TdsTptUsingExtension(usingExtension, lpar, literal, rpar);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptValueExpressionAs TptValueExpressionAs(TdsTptValueExpression expression, Comments comments = default(Comments))
    {
        // The As keyword follows the expression in the node, which is the reverse of the
        // keyword-first order used by most builders here.
        return CreateTptValueExpressionAs(expression, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.As, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptValueExpressionAs CreateTptValueExpressionAs(TdsTptValueExpression expression, TdsKeyword @as)
    {
        return new TdsTptValueExpressionAs(expression, @as);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptVarcharAttributeDeclaration TptVarcharAttributeDeclaration(TdsSingleAccess attributeName, bool? equals = default(bool?), TdsTptExpressionOrQuotedQuery value = default(TdsTptExpressionOrQuotedQuery), Comments comments = default(Comments))
    {
        // If equals is null, tptVarcharAttributeDeclarationEqualsDefaultValue decides whether an
        // Equals operator token is made. If the result is false, Option<TdsOperator>.Empty is
        // passed. For example, equals: true always adds the operator, and equals: false never
        // does. The value node may be null by default and is wrapped with Option.New.
        return CreateTptVarcharAttributeDeclaration(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Varchar, comments), attributeName, (!equals.HasValue ? tptVarcharAttributeDeclarationEqualsDefaultValue : equals.Value) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments) : Option<TdsOperator>.Empty, Option.New(value));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptVarcharAttributeDeclaration CreateTptVarcharAttributeDeclaration(TdsKeyword varchar, TdsSingleAccess attributeName, Option<TdsOperator> equals, Option<TdsTptExpressionOrQuotedQuery> value)
    {
        return new TdsTptVarcharAttributeDeclaration(varchar, attributeName, equals, value);
    }
    [ExcludeFromCodeCoverage]
    public TdsTptViaOperator TptViaOperator(TdsTptOperatorSpecification operatorSpec, Comments comments = default(Comments))
    {
        return CreateTptViaOperator(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Via, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Operator, comments), operatorSpec);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptViaOperator CreateTptViaOperator(TdsKeyword via, TdsKeyword @operator, TdsTptOperatorSpecification operatorSpec)
    {
        return new TdsTptViaOperator(via, @operator, operatorSpec);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpExit TPumpExit(TdsExitKeyword exit, TdsIdent name, TdsTPumpText text = default(TdsTPumpText))
    {
        // Has no comments parameter because the exit keyword and identifier come from the caller
        // already built. Only the optional text node is wrapped with Option.New.
        return CreateTPumpExit(exit, name, Option.New(text));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpExit CreateTPumpExit(TdsExitKeyword exit, TdsIdent name, Option<TdsTPumpText> text)
    {
        return new TdsTPumpExit(exit, name, text);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpMsg TPumpMsg(TdsLiteralExpr message, Comments comments = default(Comments))
    {
        // Makes the Msg keyword and places it before the caller's literal message.
        return CreateTPumpMsg(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Msg, comments), message);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpMsg CreateTPumpMsg(TdsKeyword msg, TdsLiteralExpr message)
    {
        return new TdsTPumpMsg(msg, message);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpName TPumpName(TdsSingleAccess jobName, bool? point = default(bool?), Comments comments = default(Comments))
    {
        // The optional Point operator comes first in the node, ahead of the Name keyword and the
        // job name. A null point falls back to tPumpNamePointDefaultValue. If the flag resolves to
        // false, Option<TdsOperator>.Empty stands in for the point.
        return CreateTPumpName((!point.HasValue ? tPumpNamePointDefaultValue : point.Value) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Name, comments), jobName);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpName CreateTPumpName(Option<TdsOperator> point, TdsKeyword name, TdsSingleAccess jobName)
    {
        return new TdsTPumpName(point, name, jobName);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpNotify TPumpNotify(Choice<TdsKeyword, TdsTPumpNotifyMode> mode, Comments comments = default(Comments))
    {
        // The mode is a Choice between a plain keyword and a full notify-mode node, and is passed
        // through unchanged after the Notify keyword.
        return CreateTPumpNotify(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Notify, comments), mode);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNotify CreateTPumpNotify(TdsKeyword notify, Choice<TdsKeyword, TdsTPumpNotifyMode> mode)
    {
        return new TdsTPumpNotify(notify, mode);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpNotifyMode TPumpNotifyMode(TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg)
    {
        // Makes no tokens itself. Both parts arrive prebuilt, and the exit-or-msg Choice is
        // typically built with TPumpExit or TPumpMsg from this class.
        return CreateTPumpNotifyMode(notifyKeyword, exitOrMsg);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpNotifyMode CreateTPumpNotifyMode(TdsTPumpNotifyKeyword notifyKeyword, Choice<TdsTPumpExit, TdsTPumpMsg> exitOrMsg)
    {
        return new TdsTPumpNotifyMode(notifyKeyword, exitOrMsg);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpText TPumpText(TdsLiteralExpr value, Comments comments = default(Comments))
    {
        // The Text keyword is made here and paired with the literal. The resulting node is the one
        // TPumpExit accepts as its optional text.
        return CreateTPumpText(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Text, comments), value);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpText CreateTPumpText(TdsKeyword text, TdsLiteralExpr value)
    {
        return new TdsTPumpText(text, value);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPImport TPImport(TdsCommonImport commonImport = default(TdsCommonImport))
    {
        // A null commonImport is replaced by the node that Instance.CommonImport() returns, so
        // CreateTPImport is never handed null from this path.
        return CreateTPImport(commonImport ?? Instance.CommonImport());
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPImport CreateTPImport(TdsCommonImport commonImport)
    {
        return new TdsTPImport(commonImport);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpArraySupport TPumpArraySupport(OnOffKeywords onOff, Comments comments = default(Comments))
    {
        // The OnOffKeywords enum value is turned into a token by Instance.OnOffKeywords with the
        // same comments, after the ArraySupport keyword.
        return CreateTPumpArraySupport(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ArraySupport, comments), Instance.OnOffKeywords(onOff, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpArraySupport CreateTPumpArraySupport(TdsKeyword arraySupport, TdsOnOffKeywords onOff)
    {
        return new TdsTPumpArraySupport(arraySupport, onOff);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpBeginLoad TPumpBeginLoad(TdsLiteral number, bool? point = default(bool?), TdsLiteral threshold = default(TdsLiteral), Sequence<TdsCompound> beginLoadOption = default(Sequence<TdsCompound>), Comments comments = default(Comments))
    {
        // Builds the tokens in node order. First comes an optional Point, resolved from point or
        // tPumpBeginLoadPointDefaultValue. Then come the Begin, Load and Sessions keywords, the
        // caller's number, the threshold wrapped with Option.New, and the options, where null
        // becomes Sequence<TdsCompound>.Empty. For example, TPumpBeginLoad(n, point: false) gives
        // no Point, then Begin Load Sessions n, the wrapped default threshold, and an empty option
        // list.
        return CreateTPumpBeginLoad((!point.HasValue ? tPumpBeginLoadPointDefaultValue : point.Value) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Begin, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Load, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Sessions, comments), number, Option.New(threshold), beginLoadOption == null ? Sequence<TdsCompound>.Empty : beginLoadOption);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpBeginLoad CreateTPumpBeginLoad(Option<TdsOperator> point, TdsKeyword begin, TdsKeyword load, TdsKeyword sessions, TdsLiteral number, Option<TdsLiteral> threshold, Sequence<TdsCompound> beginLoadOption)
    {
        return new TdsTPumpBeginLoad(point, begin, load, sessions, number, threshold, beginLoadOption);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpCheckpoint TPumpCheckpoint(TdsLiteral frequency, Comments comments = default(Comments))
    {
        // The Checkpoint keyword is followed by the caller's frequency literal, which is not
        // checked here.
        return CreateTPumpCheckpoint(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Checkpoint, comments), frequency);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpCheckpoint CreateTPumpCheckpoint(TdsKeyword checkpoint, TdsLiteral frequency)
    {
        return new TdsTPumpCheckpoint(checkpoint, frequency);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDataEncryption TPumpDataEncryption(TdsCommonDataEncryption dataEncryption)
    {
        // Takes a prebuilt common data-encryption node, so no tokens or comments are made.
        return CreateTPumpDataEncryption(dataEncryption);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDataEncryption CreateTPumpDataEncryption(TdsCommonDataEncryption dataEncryption)
    {
        return new TdsTPumpDataEncryption(dataEncryption);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabel TPumpDmlLabel(TdsIdent labelName, bool? point = default(bool?), TdsTPumpDmlLabelAction action = default(TdsTPumpDmlLabelAction), Comments comments = default(Comments))
    {
        // The optional Point comes from point or tPumpDmlLabelPointDefaultValue. It is followed by
        // the DML and Label keywords, the label identifier, and the action wrapped with
        // Option.New. The action may be any TdsTPumpDmlLabelAction, such as the clause nodes built
        // by the methods below.
        return CreateTPumpDmlLabel((!point.HasValue ? tPumpDmlLabelPointDefaultValue : point.Value) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.DML, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Label, comments), labelName, Option.New(action));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabel CreateTPumpDmlLabel(Option<TdsOperator> point, TdsKeyword dML, TdsKeyword label, TdsIdent labelName, Option<TdsTPumpDmlLabelAction> action)
    {
        return new TdsTPumpDmlLabel(point, dML, label, labelName, action);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelDoInsert TPumpDmlLabelDoInsert(bool? missing = default(bool?), bool? update = default(bool?), Comments comments = default(Comments))
    {
        // Always makes Do, Insert, For and Rows, in that order. Between For and Rows sit two
        // optional keywords. Missing is controlled by missing or
        // tPumpDmlLabelDoInsertMissingDefaultValue, and Update by update or
        // tPumpDmlLabelDoInsertUpdateDefaultValue. For example, missing: true and update: true
        // give Do Insert For Missing Update Rows, while both false give Do Insert For Rows.
        return CreateTPumpDmlLabelDoInsert(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Do, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Insert, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.For, comments), (!missing.HasValue ? tPumpDmlLabelDoInsertMissingDefaultValue : missing.Value) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Missing, comments) : Option<TdsKeyword>.Empty, (!update.HasValue ? tPumpDmlLabelDoInsertUpdateDefaultValue : update.Value) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Update, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Rows, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelDoInsert CreateTPumpDmlLabelDoInsert(TdsKeyword @do, TdsKeyword insert, TdsKeyword @for, Option<TdsKeyword> missing, Option<TdsKeyword> update, TdsKeyword rows)
    {
        return new TdsTPumpDmlLabelDoInsert(@do, insert, @for, missing, update, rows);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelDuplicate TPumpDmlLabelDuplicate(TdsInsertUpdateKeyword insertUpdate = default(TdsInsertUpdateKeyword), Comments comments = default(Comments))
    {
        // The insert-or-update keyword is optional. A null argument is still wrapped with
        // Option.New and placed after the Duplicate keyword.
        return CreateTPumpDmlLabelDuplicate(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Duplicate, comments), Option.New(insertUpdate));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelDuplicate CreateTPumpDmlLabelDuplicate(TdsKeyword duplicate, Option<TdsInsertUpdateKeyword> insertUpdate)
    {
        return new TdsTPumpDmlLabelDuplicate(duplicate, insertUpdate);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelExtra TPumpDmlLabelExtra(TdsUpdateDeleteKeyword updateDelete = default(TdsUpdateDeleteKeyword), Comments comments = default(Comments))
    {
        // Works the same way as TPumpDmlLabelMissing but starts with the Extra keyword. Both
        // accept the same optional update-or-delete keyword type.
        return CreateTPumpDmlLabelExtra(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Extra, comments), Option.New(updateDelete));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelExtra CreateTPumpDmlLabelExtra(TdsKeyword extra, Option<TdsUpdateDeleteKeyword> updateDelete)
    {
        return new TdsTPumpDmlLabelExtra(extra, updateDelete);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelMarkIgnore TPumpDmlLabelMarkIgnore(TdsMarkIgnoreKeyword markIgnoreKeyword, Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra, Comments comments = default(Comments))
    {
        // The mark-or-ignore keyword comes from the caller, and only the trailing Rows keyword is
        // made here. The middle part must be one of the duplicate, missing or extra clause nodes
        // built by the neighbouring methods.
        return CreateTPumpDmlLabelMarkIgnore(markIgnoreKeyword, duplicateMissingExtra, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Rows, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelMarkIgnore CreateTPumpDmlLabelMarkIgnore(TdsMarkIgnoreKeyword markIgnoreKeyword, Choice<TdsTPumpDmlLabelDuplicate, TdsTPumpDmlLabelMissing, TdsTPumpDmlLabelExtra> duplicateMissingExtra, TdsKeyword rows)
    {
        return new TdsTPumpDmlLabelMarkIgnore(markIgnoreKeyword, duplicateMissingExtra, rows);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelMissing TPumpDmlLabelMissing(TdsUpdateDeleteKeyword updateDelete = default(TdsUpdateDeleteKeyword), Comments comments = default(Comments))
    {
        return CreateTPumpDmlLabelMissing(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Missing, comments), Option.New(updateDelete));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelMissing CreateTPumpDmlLabelMissing(TdsKeyword missing, Option<TdsUpdateDeleteKeyword> updateDelete)
    {
        return new TdsTPumpDmlLabelMissing(missing, updateDelete);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelPartition TPumpDmlLabelPartition(TdsSingleAccess paritionName, Comments comments = default(Comments))
    {
        return CreateTPumpDmlLabelPartition(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Partition, comments), paritionName);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelPartition CreateTPumpDmlLabelPartition(TdsKeyword partition, TdsSingleAccess paritionName)
    {
        return new TdsTPumpDmlLabelPartition(partition, paritionName);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelSerializeOn TPumpDmlLabelSerializeOn(Sequence<TdsIdent, TdsComma> serizalizeOnField = default(Sequence<TdsIdent, TdsComma>), Comments comments = default(Comments))
    {
        // A null or defaulted field list becomes Sequence<TdsIdent, TdsComma>.Empty. The output is
        // then SerializeOn, Lpar, an empty list, and Rpar, with the parentheses always present.
        return CreateTPumpDmlLabelSerializeOn(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.SerializeOn, comments), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), serizalizeOnField == null ? Sequence<TdsIdent, TdsComma>.Empty : serizalizeOnField, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelSerializeOn CreateTPumpDmlLabelSerializeOn(TdsKeyword serializeOn, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> serizalizeOnField, TdsPunctuator rpar)
    {
        return new TdsTPumpDmlLabelSerializeOn(serializeOn, lpar, serizalizeOnField, rpar);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpDmlLabelUse TPumpDmlLabelUse(Sequence<TdsIdent, TdsComma> useField = default(Sequence<TdsIdent, TdsComma>), Comments comments = default(Comments))
    {
        // Follows the same pattern as TPumpDmlLabelSerializeOn but with the Use keyword. A null
        // useField still yields Use followed by empty parentheses.
        return CreateTPumpDmlLabelUse(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Use, comments), Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), useField == null ? Sequence<TdsIdent, TdsComma>.Empty : useField, Instance.Punctuator(Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpDmlLabelUse CreateTPumpDmlLabelUse(TdsKeyword use, TdsPunctuator lpar, Sequence<TdsIdent, TdsComma> useField, TdsPunctuator rpar)
    {
        return new TdsTPumpDmlLabelUse(use, lpar, useField, rpar);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpEndLoad TPumpEndLoad(bool? point = default(bool?), Comments comments = default(Comments))
    {
        // The Point operator is optional and resolved from point or tPumpEndLoadPointDefaultValue.
        // It is followed by the End_ and Load keywords.
        return CreateTPumpEndLoad((!point.HasValue ? tPumpEndLoadPointDefaultValue : point.Value) ? Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.End_, comments), Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Load, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpEndLoad CreateTPumpEndLoad(Option<TdsOperator> point, TdsKeyword end_, TdsKeyword load)
    {
        return new TdsTPumpEndLoad(point, end_, load);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpErrorTable TPumpErrorTable(TdsTableName tableName, bool? append = default(bool?), bool? noDrop = default(bool?), bool? queueTable = default(bool?), Comments comments = default(Comments))
    {
        // After the ErrorTable keyword and table name come three optional keywords in fixed order:
        // Append, NoDrop and QueueTable. Each null flag uses its own default field. For example,
        // append: true, noDrop: null and queueTable: false give Append, then NoDrop only if
        // tPumpErrorTableNoDropDefaultValue is true, and no QueueTable.
        return CreateTPumpErrorTable(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorTable, comments), tableName, (!append.HasValue ? tPumpErrorTableAppendDefaultValue : append.Value) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Append, comments) : Option<TdsKeyword>.Empty, (!noDrop.HasValue ? tPumpErrorTableNoDropDefaultValue : noDrop.Value) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NoDrop, comments) : Option<TdsKeyword>.Empty, (!queueTable.HasValue ? tPumpErrorTableQueueTableDefaultValue : queueTable.Value) ? Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.QueueTable, comments) : Option<TdsKeyword>.Empty);
    }
    [ExcludeFromCodeCoverage]
    internal TdsTPumpErrorTable CreateTPumpErrorTable(TdsKeyword errorTable, TdsTableName tableName, Option<TdsKeyword> append, Option<TdsKeyword> noDrop, Option<TdsKeyword> queueTable)
    {
        return new TdsTPumpErrorTable(errorTable, tableName, append, noDrop, queueTable);
    }
    [ExcludeFromCodeCoverage]
    public TdsTPumpErrorTableErrCount TPumpErrorTableErrCount(TdsLiteral errCount, TdsLiteral empercent = default(TdsLiteral), Comments comments = default(Comments))
    {
        // Makes an ErrorTable keyword ahead of the required count literal. The second literal is
        // optional and wrapped with Option.New, so leaving it out does not affect errCount.
        return CreateTPumpErrorTableErrCount(Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.ErrorTable, comments), errCount, Option.New(empercent));
    }
}
