/*
 * Matchers for the SQL JSON table and label node types of the AST: each one tests a compound's
 * runtime type and then hands each property of that node to a child matcher given to its
 * constructor. Match returns one result and stops at the first property that fails.
 * MultiMatchCompound lazily lists every way the properties can match, threading the caller's
 * result through nested loops so later properties see earlier bindings. GenerateMatchinePattern
 * writes the same structure as text, wrapping each property's sub-pattern in a labelled group.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
public partial class SqlJsonPassingClauseMatcher : BaseTypeMatcher
{
/// <summary>
/// Starts from a success result and folds in the Arguments match; on failure it returns the child's
/// own failing result, not MatchResult.Fail, so the caller gets whatever the child reported.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    // The type test must come before the cast: a plain cast of any other compound would throw
    // InvalidCastException, while this returns a normal failure.
    if (!(compound is SqlJsonPassingClause)) { return MatchResult.Fail; }
var t = (SqlJsonPassingClause)compound;
    currBs = new MatchResult(true);
        IMatchResult arg28;
        // Passing 0 makes the sequence matcher start at the first element of Arguments, so the
        // whole list is matched.
        arg28 = ArgumentsPropMatcher.Match(0,t.Arguments);
        if (!arg28.Success) { return arg28; }
        currBs = currBs.Combine(arg28);

    return currBs;
}

/// <summary>
/// Yields nothing, an empty sequence rather than a failing result, when the type does not fit;
/// otherwise it yields one result for each alternative the Arguments sequence matcher finds
/// starting from currBs.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlJsonPassingClause)) {      yield break; }
var t = (SqlJsonPassingClause)compound;
     foreach(var __e0 in ArgumentsPropMatcher.MultiMatch(0, t.Arguments, currBsQ, ctxt)){
         // Each alternative is stored back in currBsQ before being yielded, so the caller receives
         // the combined bindings rather than the starting state.
         currBsQ = __e0;yield return currBsQ;}
}

/// <summary>
/// With a child that writes X, the output is "(SqlJsonPassingClause _: ((@`_.Arguments` :X)))"; the
/// underscore names the node and each @`_.Prop` group labels one property.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlJsonPassingClause _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Arguments` :");
        ArgumentsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlJsonTable nodes on three properties: two single compounds and the Options sequence of
/// table factor options.
/// </summary>
public class SqlJsonTableMatcher : BaseTypeMatcher
{
        private IMatcher APICommonSyntaxPropMatcher;
        private IMatcher ColumnsContainerPropMatcher;
        private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
/// <summary>
/// The constructor only stores the three child matchers; nothing here checks them for null, so a
/// null matcher fails only when a match method runs.
/// </summary>
public SqlJsonTableMatcher(IMatcher APICommonSyntaxPropMatcher, IMatcher ColumnsContainerPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
{
this.APICommonSyntaxPropMatcher=APICommonSyntaxPropMatcher;
this.ColumnsContainerPropMatcher=ColumnsContainerPropMatcher;
this.OptionsPropMatcher=OptionsPropMatcher;
}
/// <summary>
/// The properties are checked in the order APICommonSyntax, ColumnsContainer, Options; a failure
/// returns at once, so later child matchers are never called.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlJsonTable)) { return MatchResult.Fail; }
var t = (SqlJsonTable)compound;
    currBs = new MatchResult(true);
        IMatchResult arg29;
        arg29 = APICommonSyntaxPropMatcher.MatchCompound(t.APICommonSyntax);
        if (!arg29.Success) { return arg29; }
        currBs = currBs.Combine(arg29);
        arg29 = ColumnsContainerPropMatcher.MatchCompound(t.ColumnsContainer);
        if (!arg29.Success) { return arg29; }
        currBs = currBs.Combine(arg29);
        // Options is a list, so it goes through the sequence matcher from position 0 rather than
        // through MatchCompound.
        arg29 = OptionsPropMatcher.Match(0,t.Options);
        if (!arg29.Success) { return arg29; }
        currBs = currBs.Combine(arg29);

    return currBs;
}

/// <summary>
/// The nested loops act as backtracking: for each APICommonSyntax alternative, ColumnsContainer is
/// tried starting from that result, and Options from each of those. With 2, then 3, then 1
/// alternatives per step this yields up to 6 results.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlJsonTable)) {      yield break; }
var t = (SqlJsonTable)compound;
     // Each inner MultiMatchCompound call is made with the currBsQ reached at that point, so the
     // child sees the bindings of the alternatives chosen above it.
     foreach(var __e1 in APICommonSyntaxPropMatcher.MultiMatchCompound(t.APICommonSyntax, currBsQ, ctxt)){
     currBsQ = __e1;
     foreach(var __e2 in ColumnsContainerPropMatcher.MultiMatchCompound(t.ColumnsContainer, currBsQ, ctxt)){
     currBsQ = __e2;
     foreach(var __e3 in OptionsPropMatcher.MultiMatch(0, t.Options, currBsQ, ctxt)){
         currBsQ = __e3;yield return currBsQ;}}}
}

/// <summary>
/// The property groups are joined with "&amp;", giving "(SqlJsonTable _: ((@`_.APICommonSyntax`
/// :A)&amp;(@`_.ColumnsContainer` :B)&amp;(@`_.Options` :C)))" for child patterns A, B and C.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlJsonTable _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.APICommonSyntax` :");
        APICommonSyntaxPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ColumnsContainer` :");
        ColumnsContainerPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Options` :");
        OptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlJsonTableBehavior on a compound Start and an atom EndKeyword.
/// </summary>
public class SqlJsonTableBehaviorMatcher : BaseTypeMatcher
{
        private IMatcher StartPropMatcher;
        private IMatcher EndKeywordPropMatcher;
public SqlJsonTableBehaviorMatcher(IMatcher StartPropMatcher, IMatcher EndKeywordPropMatcher)
{
this.StartPropMatcher=StartPropMatcher;
this.EndKeywordPropMatcher=EndKeywordPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlJsonTableBehavior)) { return MatchResult.Fail; }
var t = (SqlJsonTableBehavior)compound;
    currBs = new MatchResult(true);
        IMatchResult arg30;
        arg30 = StartPropMatcher.MatchCompound(t.Start);
        if (!arg30.Success) { return arg30; }
        currBs = currBs.Combine(arg30);
        // EndKeyword is checked with MatchAtom, not MatchCompound, because the property holds an
        // atom rather than a compound node.
        arg30 = EndKeywordPropMatcher.MatchAtom(t.EndKeyword);
        if (!arg30.Success) { return arg30; }
        currBs = currBs.Combine(arg30);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlJsonTableBehavior)) {      yield break; }
var t = (SqlJsonTableBehavior)compound;
     // Start alternatives are tried first, and EndKeyword is matched against each of them.
     foreach(var __e4 in StartPropMatcher.MultiMatchCompound(t.Start, currBsQ, ctxt)){
     currBsQ = __e4;
     // The atom counterpart of MultiMatchCompound is used here, and it is threaded through currBsQ
     // in the same way.
     foreach(var __e5 in EndKeywordPropMatcher.MultiMatchAtom(t.EndKeyword, currBsQ, ctxt)){
         currBsQ = __e5;yield return currBsQ;}}
}

/// <summary>
/// Produces "(SqlJsonTableBehavior _: ((@`_.Start` :S)&amp;(@`_.EndKeyword` :E)))" for child
/// patterns S and E.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlJsonTableBehavior _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Start` :");
        StartPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.EndKeyword` :");
        EndKeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlJsonTableColumnsClause through its single ColumnsDefinition sequence of column
/// definitions.
/// </summary>
public class SqlJsonTableColumnsClauseMatcher : BaseTypeMatcher
{
        private ISeqMatcher<SqlJsonTableColumnDefinition> ColumnsDefinitionPropMatcher;
public SqlJsonTableColumnsClauseMatcher(ISeqMatcher<SqlJsonTableColumnDefinition> ColumnsDefinitionPropMatcher)
{
this.ColumnsDefinitionPropMatcher=ColumnsDefinitionPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlJsonTableColumnsClause)) { return MatchResult.Fail; }
var t = (SqlJsonTableColumnsClause)compound;
    currBs = new MatchResult(true);
        IMatchResult arg31;
        // The whole ColumnsDefinition list is matched from index 0, so how an empty list is
        // treated depends on the sequence matcher.
        arg31 = ColumnsDefinitionPropMatcher.Match(0,t.ColumnsDefinition);
        if (!arg31.Success) { return arg31; }
        currBs = currBs.Combine(arg31);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlJsonTableColumnsClause)) {      yield break; }
var t = (SqlJsonTableColumnsClause)compound;
     // Each way the sequence matcher splits the definitions becomes one yielded result.
     foreach(var __e6 in ColumnsDefinitionPropMatcher.MultiMatch(0, t.ColumnsDefinition, currBsQ, ctxt)){
         currBsQ = __e6;yield return currBsQ;}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlJsonTableColumnsClause _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ColumnsDefinition` :");
        ColumnsDefinitionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlJsonTableColumnsValue on a compound TableColumnsClause followed by the ErrorBehaviour
/// sequence of behaviors.
/// </summary>
public class SqlJsonTableColumnsValueMatcher : BaseTypeMatcher
{
        private IMatcher TableColumnsClausePropMatcher;
        private ISeqMatcher<SqlJsonTableBehavior> ErrorBehaviourPropMatcher;
public SqlJsonTableColumnsValueMatcher(IMatcher TableColumnsClausePropMatcher, ISeqMatcher<SqlJsonTableBehavior> ErrorBehaviourPropMatcher)
{
this.TableColumnsClausePropMatcher=TableColumnsClausePropMatcher;
this.ErrorBehaviourPropMatcher=ErrorBehaviourPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlJsonTableColumnsValue)) { return MatchResult.Fail; }
var t = (SqlJsonTableColumnsValue)compound;
    currBs = new MatchResult(true);
        IMatchResult arg32;
        arg32 = TableColumnsClausePropMatcher.MatchCompound(t.TableColumnsClause);
        if (!arg32.Success) { return arg32; }
        currBs = currBs.Combine(arg32);
        // ErrorBehaviour is only tried after TableColumnsClause has succeeded, and its result is
        // combined on top of that one.
        arg32 = ErrorBehaviourPropMatcher.Match(0,t.ErrorBehaviour);
        if (!arg32.Success) { return arg32; }
        currBs = currBs.Combine(arg32);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlJsonTableColumnsValue)) {      yield break; }
var t = (SqlJsonTableColumnsValue)compound;
     foreach(var __e7 in TableColumnsClausePropMatcher.MultiMatchCompound(t.TableColumnsClause, currBsQ, ctxt)){
     currBsQ = __e7;
     // For every TableColumnsClause alternative, all ErrorBehaviour alternatives are listed before
     // moving on to the next clause alternative.
     foreach(var __e8 in ErrorBehaviourPropMatcher.MultiMatch(0, t.ErrorBehaviour, currBsQ, ctxt)){
         currBsQ = __e8;yield return currBsQ;}}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlJsonTableColumnsValue _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.TableColumnsClause` :");
        TableColumnsClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ErrorBehaviour` :");
        ErrorBehaviourPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlJsonValueExpression, whose InputClause is optional, through an OptionMatcher that
/// records whether the pattern expects the clause.
/// </summary>
public class SqlJsonValueExpressionMatcher : BaseTypeMatcher
{
        private IMatcher ValueExpressionPropMatcher;
        /// <summary>
        /// Specified says whether the pattern requires an InputClause, and Matcher is the child
        /// used when both the node and the pattern have one.
        /// </summary>
        private OptionMatcher InputClausePropMatcher;
public SqlJsonValueExpressionMatcher(IMatcher ValueExpressionPropMatcher, OptionMatcher InputClausePropMatcher)
{
this.ValueExpressionPropMatcher=ValueExpressionPropMatcher;
this.InputClausePropMatcher=InputClausePropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlJsonValueExpression)) { return MatchResult.Fail; }
var t = (SqlJsonValueExpression)compound;
    currBs = new MatchResult(true);
        IMatchResult arg33;
        arg33 = ValueExpressionPropMatcher.MatchCompound(t.ValueExpression);
        if (!arg33.Success) { return arg33; }
        currBs = currBs.Combine(arg33);
        // There are three cases: both present, so the inner matcher decides; both absent, so it
        // succeeds with no bindings; one present and one absent, so it fails. For example, a node
        // with an InputClause against an unspecified option fails here.
        if (t.InputClause.HasValue && InputClausePropMatcher.Specified) { arg33 = InputClausePropMatcher.Matcher.MatchCompound(t.InputClause.Value); }
        else if (!t.InputClause.HasValue  && !InputClausePropMatcher.Specified) { arg33 = new MatchResult(true); }
        else { arg33 = MatchResult.Fail; }
        if (!arg33.Success) { return arg33; }
        currBs = currBs.Combine(arg33);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlJsonValueExpression)) {      yield break; }
var t = (SqlJsonValueExpression)compound;
     foreach(var __e9 in ValueExpressionPropMatcher.MultiMatchCompound(t.ValueExpression, currBsQ, ctxt)){
     currBsQ = __e9;
        IEnumerable<IMatchResult> arg34;
        // The same three cases as in Match, but each case builds a sequence of results to loop
        // over instead of a single result.
        if (t.InputClause.HasValue && InputClausePropMatcher.Specified) { arg34 = InputClausePropMatcher.Matcher.MultiMatchCompound(t.InputClause.Value, currBsQ, ctxt); }
        else if (!t.InputClause.HasValue  && !InputClausePropMatcher.Specified) { arg34 = MatchResult.SingleElementSequence(currBsQ); }
        else { break; }
     foreach(var __e10 in arg34){
         currBsQ = __e10;yield return currBsQ;}}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlJsonValueExpression _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ValueExpression` :");
        ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.InputClause` :");
        // The OptionMatcher writes its own pattern, which depends on its Specified state.
        InputClausePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// SqlNullBehavior has no properties to compare, so a type test alone decides the match.
/// </summary>
public class SqlNullBehaviorMatcher : BaseTypeMatcher
{
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlNullBehavior)) { return MatchResult.Fail; }
var t = (SqlNullBehavior)compound;
    // A fresh success with no bindings is returned, so combining it adds nothing to the caller's
    // result.
    currBs = new MatchResult(true);

    return currBs;
}

/// <summary>
/// Yields the incoming result exactly once and unchanged when the type fits, and nothing otherwise.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlNullBehavior)) {      yield break; }
var t = (SqlNullBehavior)compound;
    yield return currBsQ;
}

/// <summary>
/// With no properties, the ": (...)" section is left out, giving just "(SqlNullBehavior _)".
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlNullBehavior _");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlEndLabeledStat with the Statement checked first and the trailing LabelName second.
/// </summary>
public class SqlEndLabeledStatMatcher : BaseTypeMatcher
{
        private IMatcher StatementPropMatcher;
        private IMatcher LabelNamePropMatcher;
public SqlEndLabeledStatMatcher(IMatcher StatementPropMatcher, IMatcher LabelNamePropMatcher)
{
this.StatementPropMatcher=StatementPropMatcher;
this.LabelNamePropMatcher=LabelNamePropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlEndLabeledStat)) { return MatchResult.Fail; }
var t = (SqlEndLabeledStat)compound;
    currBs = new MatchResult(true);
        IMatchResult arg35;
        // If Statement fails, LabelName is never checked, and the failing result from the
        // Statement matcher is returned.
        arg35 = StatementPropMatcher.MatchCompound(t.Statement);
        if (!arg35.Success) { return arg35; }
        currBs = currBs.Combine(arg35);
        arg35 = LabelNamePropMatcher.MatchCompound(t.LabelName);
        if (!arg35.Success) { return arg35; }
        currBs = currBs.Combine(arg35);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlEndLabeledStat)) {      yield break; }
var t = (SqlEndLabeledStat)compound;
     // LabelName alternatives are listed within each Statement alternative, so bindings made while
     // matching the statement are visible when the label is compared.
     foreach(var __e11 in StatementPropMatcher.MultiMatchCompound(t.Statement, currBsQ, ctxt)){
     currBsQ = __e11;
     foreach(var __e12 in LabelNamePropMatcher.MultiMatchCompound(t.LabelName, currBsQ, ctxt)){
         currBsQ = __e12;yield return currBsQ;}}
}

/// <summary>
/// The groups follow the same order as the match methods: Statement, then LabelName.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlEndLabeledStat _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Statement` :");
        StatementPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.LabelName` :");
        LabelNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlLabeledStat in the reverse order of SqlEndLabeledStatMatcher: Label first, then
/// Statement.
/// </summary>
public class SqlLabeledStatMatcher : BaseTypeMatcher
{
        private IMatcher LabelPropMatcher;
        private IMatcher StatementPropMatcher;
public SqlLabeledStatMatcher(IMatcher LabelPropMatcher, IMatcher StatementPropMatcher)
{
this.LabelPropMatcher=LabelPropMatcher;
this.StatementPropMatcher=StatementPropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlLabeledStat)) { return MatchResult.Fail; }
var t = (SqlLabeledStat)compound;
    currBs = new MatchResult(true);
        IMatchResult arg36;
        // The Label is matched first, so any bindings it makes are already combined when the
        // Statement is checked.
        arg36 = LabelPropMatcher.MatchCompound(t.Label);
        if (!arg36.Success) { return arg36; }
        currBs = currBs.Combine(arg36);
        arg36 = StatementPropMatcher.MatchCompound(t.Statement);
        if (!arg36.Success) { return arg36; }
        currBs = currBs.Combine(arg36);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlLabeledStat)) {      yield break; }
var t = (SqlLabeledStat)compound;
     // Each Label alternative is paired with every Statement alternative that follows from it.
     foreach(var __e13 in LabelPropMatcher.MultiMatchCompound(t.Label, currBsQ, ctxt)){
     currBsQ = __e13;
     foreach(var __e14 in StatementPropMatcher.MultiMatchCompound(t.Statement, currBsQ, ctxt)){
         currBsQ = __e14;yield return currBsQ;}}
}

public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlLabeledStat _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Label` :");
        LabelPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Statement` :");
        StatementPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
/// <summary>
/// Matches SqlBaseLabel through its one LabelName compound.
/// </summary>
public class SqlBaseLabelMatcher : BaseTypeMatcher
{
        private IMatcher LabelNamePropMatcher;
public SqlBaseLabelMatcher(IMatcher LabelNamePropMatcher)
{
this.LabelNamePropMatcher=LabelNamePropMatcher;
}
public override IMatchResult Match(ICompound compound)
{
    IMatchResult currBs;
    if (!(compound is SqlBaseLabel)) { return MatchResult.Fail; }
var t = (SqlBaseLabel)compound;
    currBs = new MatchResult(true);
        IMatchResult arg37;
        // The result is the LabelName match combined onto a fresh success, or that match's own
        // failure.
        arg37 = LabelNamePropMatcher.MatchCompound(t.LabelName);
        if (!arg37.Success) { return arg37; }
        currBs = currBs.Combine(arg37);

    return currBs;
}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
{
    IMatchResult currBsQ = currBs;
    if (!(compound is SqlBaseLabel)) {      yield break; }
var t = (SqlBaseLabel)compound;
     // The alternatives from LabelName are passed through one by one, each stored in currBsQ
     // before being yielded.
     foreach(var __e15 in LabelNamePropMatcher.MultiMatchCompound(t.LabelName, currBsQ, ctxt)){
         currBsQ = __e15;yield return currBsQ;}
}

/// <summary>
/// Produces "(SqlBaseLabel _: ((@`_.LabelName` :L)))" for a child pattern L.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
{
    builder.Append("(");
builder.Append("SqlBaseLabel _");

        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.LabelName` :");
        LabelNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");

builder.Append(")");
}
}
public partial class SqlLabelNameColonMatcher : BaseTypeMatcher
{
        /// <summary>
        /// Child matcher for the LabelName property of SqlLabelNameColon nodes, set once by the
        /// constructor.
        /// </summary>
        private IMatcher LabelNamePropMatcher;
/// <summary>
/// Only stores the matcher given for LabelName.
/// </summary>
public SqlLabelNameColonMatcher(IMatcher LabelNamePropMatcher)
{
this.LabelNamePropMatcher=LabelNamePropMatcher;
}
}
    }
}
