/*
 * Matches syntax-tree nodes for XML-related SQL functions against patterns built from per-property
 * matchers, with one matcher class per node type. Each Match walks a node's properties in a fixed
 * order, combining successes into one result and returning the first failure as soon as it occurs.
 * Each MultiMatchCompound instead lazily enumerates every way the properties can match, threading
 * a running result through nested loops so each later property starts from what the earlier ones
 * bound. Optional properties pair with OptionMatcher fields whose Specified flag must agree with
 * whether the node has a value, and GenerateMatchinePattern writes the same property order out as
 * text.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast.AMG{
public abstract partial class MatcherProcessor:BaseMatcherProcessor
{
public partial class TdXmlCommonFunctionsMatcher: BaseTypeMatcher
{
    /// <summary>
    /// Yields every binding under which a TdXmlCommonFunctions node matches, starting from currBs;
    /// any other node type yields nothing. The result of each stage replaces currBSS_EN_RS and
    /// seeds the next stage, so a result yielded at the end carries the bindings of all four
    /// properties. For example, with Name and Returning absent on both node and matcher, a
    /// FunctionName matcher giving 2 results and an Expr matcher giving 3 for each one yields 2 × 3
    /// = 6 results.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        // Running result shared by all nesting levels; each loop overwrites it with its current
        // alternative before going inward, so an inner stage starts from the outer alternative
        // being tried and not from what a previous sibling left behind.
        IMatchResult currBSS_EN_RS = currBs;
        // The pattern test both filters the node type and gives typed access to its properties; a
        // failed test skips everything and the iterator ends empty.
        if ((compound is TdXmlCommonFunctions c))
        {
            // FunctionName is required, so there is no presence check; its matcher's alternatives
            // drive the outermost loop.
            foreach (var resFunctionName in FunctionNamePropMatcher.MultiMatchAtom(c.FunctionName, currBSS_EN_RS, ctxt)) 
            {
                currBSS_EN_RS = resFunctionName;
                IEnumerable<IMatchResult> resName;
                // Optional Name: a present value with a Specified matcher delegates to it; both
                // absent passes the current result through unchanged as a one-element sequence;
                // presence on only one side ends the whole enumeration. That check depends on no
                // loop variable, so it fires before anything is yielded and the node yields no
                // results.
                if ((c.Name.HasValue&&NamePropMatcher.Specified))
                       resName = /*NamePropMatcher option */NamePropMatcher.Matcher.MultiMatchAtom(c.Name.Value, currBSS_EN_RS, ctxt);
                else if ((!c.Name.HasValue&&!NamePropMatcher.Specified))
                       resName = /*NamePropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_RS);
                else
                       yield break;
                // Each Name alternative becomes the base for the Expr stage below.
                foreach (var resName_i in resName) 
                {
                    currBSS_EN_RS = resName_i;
                    // Expr is matched by a sequence matcher from index 0, and each alternative it
                    // yields becomes the starting result for the Returning stage.
                    foreach (var resExpr in ExprPropMatcher.MultiMatch(0, c.Expr, currBSS_EN_RS, ctxt)) 
                    {
                        currBSS_EN_RS = resExpr;
                        IEnumerable<IMatchResult> resReturning;
                        // Returning follows the same three-way rule as Name, using a compound
                        // matcher because the value is a node; a mismatch here also ends the
                        // enumeration before any result is yielded.
                        if ((c.Returning.HasValue&&ReturningPropMatcher.Specified))
                               resReturning = /*ReturningPropMatcher option */ReturningPropMatcher.Matcher.MultiMatchCompound(c.Returning.Value, currBSS_EN_RS, ctxt);
                        else if ((!c.Returning.HasValue&&!ReturningPropMatcher.Specified))
                               resReturning = /*ReturningPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_RS);
                        else
                               yield break;
                        // With both sides absent this loop runs exactly once, passing the Expr
                        // result straight through.
                        foreach (var resReturning_i in resReturning) 
                        {
                            currBSS_EN_RS = resReturning_i;
                            // Only fully matched combinations reach this point; the caller sees
                            // one result per path through all four stages.
                            yield return currBSS_EN_RS;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends a text form of this matcher: the node type bound to _, then each property as
    /// @`_.Prop` : followed by its sub-matcher's pattern, each wrapped in parentheses and joined
    /// with &amp;. The order matches the order MultiMatchCompound checks them, giving the shape
    /// (TdXmlCommonFunctions _: ((@`_.FunctionName` :P1)&amp;(@`_.Name` :P2)&amp;(@`_.Expr`
    /// :P3)&amp;(@`_.Returning` :P4))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdXmlCommonFunctions _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.FunctionName` :");
        // The sub-matcher appends its own pattern to the same builder, so it lands inside these
        // parentheses.
        FunctionNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Expr` :");
        ExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Returning` :");
        ReturningPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // Two closing parentheses: the first ends the property group opened by ": (", the second
        // ends the group opened at the start.
        builder.Append(")");
        builder.Append(")");
    }
}

/// <summary>
/// Matches TdXmlElement nodes on nine properties: the required ElementName and eight optional ones,
/// whose OptionMatcher fields say both whether a value is expected and how to match it.
/// </summary>
public class TdXmlElementMatcher: BaseTypeMatcher
{
    /// <summary>
    /// The only required property; it is matched as a compound with no presence check.
    /// </summary>
    private IMatcher ElementNamePropMatcher;
    /// <summary>
    /// The three comma fields wrap atom matchers and are used through MatchAtom and MultiMatchAtom;
    /// the other optional fields are matched as compounds.
    /// </summary>
    private OptionMatcher CommaPropMatcher;
    private OptionMatcher NamespaceDeclarationPropMatcher;
    private OptionMatcher Comma1PropMatcher;
    private OptionMatcher AttributesPropMatcher;
    private OptionMatcher Comma2PropMatcher;
    private OptionMatcher XmlValueExprPropMatcher;
    private OptionMatcher OptionOnNullPropMatcher;
    private OptionMatcher ReturningPropMatcher;
    /// <summary>
    /// Stores each matcher as given; no argument is checked here.
    /// </summary>
    public TdXmlElementMatcher(IMatcher ElementNamePropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher NamespaceDeclarationPropMatcher, OptionMatcher Comma1PropMatcher, OptionMatcher AttributesPropMatcher, OptionMatcher Comma2PropMatcher, OptionMatcher XmlValueExprPropMatcher, OptionMatcher OptionOnNullPropMatcher, OptionMatcher ReturningPropMatcher)
    {
        this.ElementNamePropMatcher = ElementNamePropMatcher;
        this.CommaPropMatcher = CommaPropMatcher;
        this.NamespaceDeclarationPropMatcher = NamespaceDeclarationPropMatcher;
        this.Comma1PropMatcher = Comma1PropMatcher;
        this.AttributesPropMatcher = AttributesPropMatcher;
        this.Comma2PropMatcher = Comma2PropMatcher;
        this.XmlValueExprPropMatcher = XmlValueExprPropMatcher;
        this.OptionOnNullPropMatcher = OptionOnNullPropMatcher;
        this.ReturningPropMatcher = ReturningPropMatcher;
    }

    /// <summary>
    /// Checks the node in a single pass without a context. Starting from MatchResult.Fail makes any
    /// non-TdXmlElement node fail; for a TdXmlElement the result starts as success and absorbs each
    /// property's result through Combine. The first failing property's own result is returned, not
    /// the combined one, and later properties are not looked at. For example, a node with a Comma
    /// while CommaPropMatcher is not Specified fails at the comma step, and NamespaceDeclaration is
    /// never matched.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        // Stays Fail only when the type test below does not pass.
        IMatchResult bBaR = MatchResult.Fail;
        if ((compound is TdXmlElement l))
        {
            // Holds one property's result at a time; every path assigns it before it is read.
            IMatchResult curMatch = null;
            bBaR = new MatchResult(true);
            curMatch = ElementNamePropMatcher.MatchCompound(l.ElementName);
            if (!/*ElementNamePropMatcher*/curMatch.Success)
                return /*ElementNamePropMatcher*/curMatch;
            
                
            // Combine runs only after a success, so bBaR holds only successful pieces.
            bBaR = bBaR.Combine(curMatch);
            // Optional property rule: a value plus a Specified matcher delegates; neither gives a
            // trivial success; exactly one of them gives Fail. The same three-way check repeats
            // for each optional property below.
            if ((l.Comma.HasValue&&CommaPropMatcher.Specified))
                   curMatch = CommaPropMatcher.Matcher.MatchAtom(l.Comma.Value);
            else if ((!l.Comma.HasValue&&!CommaPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*CommaPropMatcher*/curMatch.Success)
                return /*CommaPropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.NamespaceDeclaration.HasValue&&NamespaceDeclarationPropMatcher.Specified))
                   curMatch = NamespaceDeclarationPropMatcher.Matcher.MatchCompound(l.NamespaceDeclaration.Value);
            else if ((!l.NamespaceDeclaration.HasValue&&!NamespaceDeclarationPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*NamespaceDeclarationPropMatcher*/curMatch.Success)
                return /*NamespaceDeclarationPropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.Comma1.HasValue&&Comma1PropMatcher.Specified))
                   curMatch = Comma1PropMatcher.Matcher.MatchAtom(l.Comma1.Value);
            else if ((!l.Comma1.HasValue&&!Comma1PropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*Comma1PropMatcher*/curMatch.Success)
                return /*Comma1PropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.Attributes.HasValue&&AttributesPropMatcher.Specified))
                   curMatch = AttributesPropMatcher.Matcher.MatchCompound(l.Attributes.Value);
            else if ((!l.Attributes.HasValue&&!AttributesPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*AttributesPropMatcher*/curMatch.Success)
                return /*AttributesPropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.Comma2.HasValue&&Comma2PropMatcher.Specified))
                   curMatch = Comma2PropMatcher.Matcher.MatchAtom(l.Comma2.Value);
            else if ((!l.Comma2.HasValue&&!Comma2PropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*Comma2PropMatcher*/curMatch.Success)
                return /*Comma2PropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.XmlValueExpr.HasValue&&XmlValueExprPropMatcher.Specified))
                   curMatch = XmlValueExprPropMatcher.Matcher.MatchCompound(l.XmlValueExpr.Value);
            else if ((!l.XmlValueExpr.HasValue&&!XmlValueExprPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*XmlValueExprPropMatcher*/curMatch.Success)
                return /*XmlValueExprPropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.OptionOnNull.HasValue&&OptionOnNullPropMatcher.Specified))
                   curMatch = OptionOnNullPropMatcher.Matcher.MatchCompound(l.OptionOnNull.Value);
            else if ((!l.OptionOnNull.HasValue&&!OptionOnNullPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*OptionOnNullPropMatcher*/curMatch.Success)
                return /*OptionOnNullPropMatcher*/curMatch;
            
                
            bBaR = bBaR.Combine(curMatch);
            if ((l.Returning.HasValue&&ReturningPropMatcher.Specified))
                   curMatch = ReturningPropMatcher.Matcher.MatchCompound(l.Returning.Value);
            else if ((!l.Returning.HasValue&&!ReturningPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*ReturningPropMatcher*/curMatch.Success)
                return /*ReturningPropMatcher*/curMatch;
            
                
            // Reaching this point means all nine properties matched, and bBaR holds the
            // combination of all nine results.
            bBaR = bBaR.Combine(curMatch);
        }

        // For a non-TdXmlElement node this is still MatchResult.Fail.
        return bBaR;
    }

    /// <summary>
    /// Lazily enumerates every binding under which a TdXmlElement matches, starting from currBs,
    /// with one nested loop per property in the same order as Match. Each stage overwrites
    /// currBSS_EN_ElementName with its current alternative before going inward. A presence mismatch
    /// between the node and an OptionMatcher triggers yield break; because those checks depend only
    /// on the node and the matchers, this happens before the first result, and the node yields
    /// nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult currBSS_EN_ElementName = currBs;
        if ((compound is TdXmlElement c))
        {
            // ElementName has no presence check; its alternatives drive the outermost loop.
            foreach (var resElementName in ElementNamePropMatcher.MultiMatchCompound(c.ElementName, currBSS_EN_ElementName, ctxt)) 
            {
                currBSS_EN_ElementName = resElementName;
                IEnumerable<IMatchResult> resComma;
                // Comma is an atom, so MultiMatchAtom is used; with both sides absent, the running
                // result passes through as a single alternative.
                if ((c.Comma.HasValue&&CommaPropMatcher.Specified))
                       resComma = /*CommaPropMatcher option */CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currBSS_EN_ElementName, ctxt);
                else if ((!c.Comma.HasValue&&!CommaPropMatcher.Specified))
                       resComma = /*CommaPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                else
                       yield break;
                foreach (var resComma_i in resComma) 
                {
                    currBSS_EN_ElementName = resComma_i;
                    IEnumerable<IMatchResult> resNamespaceDeclaration;
                    if ((c.NamespaceDeclaration.HasValue&&NamespaceDeclarationPropMatcher.Specified))
                           resNamespaceDeclaration = /*NamespaceDeclarationPropMatcher option */NamespaceDeclarationPropMatcher.Matcher.MultiMatchCompound(c.NamespaceDeclaration.Value, currBSS_EN_ElementName, ctxt);
                    else if ((!c.NamespaceDeclaration.HasValue&&!NamespaceDeclarationPropMatcher.Specified))
                           resNamespaceDeclaration = /*NamespaceDeclarationPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                    else
                           yield break;
                    // Each NamespaceDeclaration alternative seeds the comma stage that follows;
                    // the remaining levels repeat this same pattern down to Returning.
                    foreach (var resNamespaceDeclaration_i in resNamespaceDeclaration) 
                    {
                        currBSS_EN_ElementName = resNamespaceDeclaration_i;
                        IEnumerable<IMatchResult> resComma1;
                        if ((c.Comma1.HasValue&&Comma1PropMatcher.Specified))
                               resComma1 = /*Comma1PropMatcher option */Comma1PropMatcher.Matcher.MultiMatchAtom(c.Comma1.Value, currBSS_EN_ElementName, ctxt);
                        else if ((!c.Comma1.HasValue&&!Comma1PropMatcher.Specified))
                               resComma1 = /*Comma1PropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                        else
                               yield break;
                        foreach (var resComma1_i in resComma1) 
                        {
                            currBSS_EN_ElementName = resComma1_i;
                            IEnumerable<IMatchResult> resAttributes;
                            if ((c.Attributes.HasValue&&AttributesPropMatcher.Specified))
                                   resAttributes = /*AttributesPropMatcher option */AttributesPropMatcher.Matcher.MultiMatchCompound(c.Attributes.Value, currBSS_EN_ElementName, ctxt);
                            else if ((!c.Attributes.HasValue&&!AttributesPropMatcher.Specified))
                                   resAttributes = /*AttributesPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                            else
                                   yield break;
                            foreach (var resAttributes_i in resAttributes) 
                            {
                                currBSS_EN_ElementName = resAttributes_i;
                                IEnumerable<IMatchResult> resComma2;
                                if ((c.Comma2.HasValue&&Comma2PropMatcher.Specified))
                                       resComma2 = /*Comma2PropMatcher option */Comma2PropMatcher.Matcher.MultiMatchAtom(c.Comma2.Value, currBSS_EN_ElementName, ctxt);
                                else if ((!c.Comma2.HasValue&&!Comma2PropMatcher.Specified))
                                       resComma2 = /*Comma2PropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                                else
                                       yield break;
                                foreach (var resComma2_i in resComma2) 
                                {
                                    currBSS_EN_ElementName = resComma2_i;
                                    IEnumerable<IMatchResult> resXmlValueExpr;
                                    if ((c.XmlValueExpr.HasValue&&XmlValueExprPropMatcher.Specified))
                                           resXmlValueExpr = /*XmlValueExprPropMatcher option */XmlValueExprPropMatcher.Matcher.MultiMatchCompound(c.XmlValueExpr.Value, currBSS_EN_ElementName, ctxt);
                                    else if ((!c.XmlValueExpr.HasValue&&!XmlValueExprPropMatcher.Specified))
                                           resXmlValueExpr = /*XmlValueExprPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                                    else
                                           yield break;
                                    foreach (var resXmlValueExpr_i in resXmlValueExpr) 
                                    {
                                        currBSS_EN_ElementName = resXmlValueExpr_i;
                                        IEnumerable<IMatchResult> resOptionOnNull;
                                        if ((c.OptionOnNull.HasValue&&OptionOnNullPropMatcher.Specified))
                                               resOptionOnNull = /*OptionOnNullPropMatcher option */OptionOnNullPropMatcher.Matcher.MultiMatchCompound(c.OptionOnNull.Value, currBSS_EN_ElementName, ctxt);
                                        else if ((!c.OptionOnNull.HasValue&&!OptionOnNullPropMatcher.Specified))
                                               resOptionOnNull = /*OptionOnNullPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                                        else
                                               yield break;
                                        foreach (var resOptionOnNull_i in resOptionOnNull) 
                                        {
                                            currBSS_EN_ElementName = resOptionOnNull_i;
                                            IEnumerable<IMatchResult> resReturning;
                                            if ((c.Returning.HasValue&&ReturningPropMatcher.Specified))
                                                   resReturning = /*ReturningPropMatcher option */ReturningPropMatcher.Matcher.MultiMatchCompound(c.Returning.Value, currBSS_EN_ElementName, ctxt);
                                            else if ((!c.Returning.HasValue&&!ReturningPropMatcher.Specified))
                                                   resReturning = /*ReturningPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_ElementName);
                                            else
                                                   yield break;
                                            foreach (var resReturning_i in resReturning) 
                                            {
                                                currBSS_EN_ElementName = resReturning_i;
                                                // Emits one result per complete path; for example,
                                                // if ElementName yields 2 alternatives, Attributes
                                                // yields 3 and every other stage yields 1, the
                                                // caller gets 6 results.
                                                yield return currBSS_EN_ElementName;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the pattern text in the same property order as Match: the type bound to _, then nine
    /// @`_.Prop` : parts joined by &amp;, each delegating to its matcher, including the option
    /// matchers, which write their own text.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdXmlElement _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ElementName` :");
        ElementNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Comma` :");
        CommaPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NamespaceDeclaration` :");
        NamespaceDeclarationPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Comma1` :");
        Comma1PropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Attributes` :");
        AttributesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Comma2` :");
        Comma2PropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.XmlValueExpr` :");
        XmlValueExprPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OptionOnNull` :");
        OptionOnNullPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Returning` :");
        ReturningPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        // Closes the property group, then the outer group.
        builder.Append(")");
        builder.Append(")");
    }
}

/// <summary>
/// Matches TdXmlForest nodes: optional Namespaces, Comma, OptionOnNull and Returning, plus a
/// required ForestElementValue list of SqlExpr matched by a sequence matcher.
/// </summary>
public class TdXmlForestMatcher: BaseTypeMatcher
{
    private OptionMatcher NamespacesPropMatcher;
    private OptionMatcher CommaPropMatcher;
    /// <summary>
    /// Sequence matcher over the list; both Match and MultiMatchCompound call it with start index
    /// 0.
    /// </summary>
    private ISeqMatcher<SqlExpr> ForestElementValuePropMatcher;
    private OptionMatcher OptionOnNullPropMatcher;
    private OptionMatcher ReturningPropMatcher;
    public TdXmlForestMatcher(OptionMatcher NamespacesPropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<SqlExpr> ForestElementValuePropMatcher, OptionMatcher OptionOnNullPropMatcher, OptionMatcher ReturningPropMatcher)
    {
        this.NamespacesPropMatcher = NamespacesPropMatcher;
        this.CommaPropMatcher = CommaPropMatcher;
        this.ForestElementValuePropMatcher = ForestElementValuePropMatcher;
        this.OptionOnNullPropMatcher = OptionOnNullPropMatcher;
        this.ReturningPropMatcher = ReturningPropMatcher;
    }

    /// <summary>
    /// Same scheme as TdXmlElementMatcher.Match: Fail for other node types, otherwise a success
    /// built up with Combine, with the first failing property's result returned as is. Namespaces
    /// comes first here, so a presence mismatch on it fails before the list is examined.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        // Returned unchanged only when the node is not a TdXmlForest.
        IMatchResult bBak = MatchResult.Fail;
        if ((compound is TdXmlForest l))
        {
            IMatchResult curMatch = null;
            bBak = new MatchResult(true);
            // Both present delegates, both absent succeeds, and anything else is Fail.
            if ((l.Namespaces.HasValue&&NamespacesPropMatcher.Specified))
                   curMatch = NamespacesPropMatcher.Matcher.MatchCompound(l.Namespaces.Value);
            else if ((!l.Namespaces.HasValue&&!NamespacesPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*NamespacesPropMatcher*/curMatch.Success)
                return /*NamespacesPropMatcher*/curMatch;
            
                
            // Accumulates only after the Namespaces step has succeeded.
            bBak = bBak.Combine(curMatch);
            if ((l.Comma.HasValue&&CommaPropMatcher.Specified))
                   curMatch = CommaPropMatcher.Matcher.MatchAtom(l.Comma.Value);
            else if ((!l.Comma.HasValue&&!CommaPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*CommaPropMatcher*/curMatch.Success)
                return /*CommaPropMatcher*/curMatch;
            
                
            bBak = bBak.Combine(curMatch);
            // The list has no presence check; whatever the node holds, even an empty list, goes to
            // the sequence matcher, and its result decides this step.
            curMatch = ForestElementValuePropMatcher.Match(0, l.ForestElementValue);
            if (!/*ForestElementValuePropMatcher*/curMatch.Success)
                return /*ForestElementValuePropMatcher*/curMatch;
            
                
            bBak = bBak.Combine(curMatch);
            if ((l.OptionOnNull.HasValue&&OptionOnNullPropMatcher.Specified))
                   curMatch = OptionOnNullPropMatcher.Matcher.MatchCompound(l.OptionOnNull.Value);
            else if ((!l.OptionOnNull.HasValue&&!OptionOnNullPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*OptionOnNullPropMatcher*/curMatch.Success)
                return /*OptionOnNullPropMatcher*/curMatch;
            
                
            bBak = bBak.Combine(curMatch);
            if ((l.Returning.HasValue&&ReturningPropMatcher.Specified))
                   curMatch = ReturningPropMatcher.Matcher.MatchCompound(l.Returning.Value);
            else if ((!l.Returning.HasValue&&!ReturningPropMatcher.Specified))
                   curMatch = new MatchResult(true);
            else
                   curMatch = MatchResult.Fail;
            if (!/*ReturningPropMatcher*/curMatch.Success)
                return /*ReturningPropMatcher*/curMatch;
            
                
            bBak = bBak.Combine(curMatch);
        }

        return bBak;
    }

    /// <summary>
    /// Lazily enumerates all TdXmlForest bindings from currBs. Unlike the other two enumerators,
    /// the first stage here is optional, so a Namespaces presence mismatch ends the iterator before
    /// any loop starts. The running result is overwritten at each level before going inward, and
    /// the yield in the innermost loop emits one result per complete path.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        IMatchResult currBSS_EN_Namespaces = currBs;
        if ((compound is TdXmlForest c))
        {
            IEnumerable<IMatchResult> resNamespaces;
            // The same three-way option rule as everywhere else in this file.
            if ((c.Namespaces.HasValue&&NamespacesPropMatcher.Specified))
                   resNamespaces = /*NamespacesPropMatcher option */NamespacesPropMatcher.Matcher.MultiMatchCompound(c.Namespaces.Value, currBSS_EN_Namespaces, ctxt);
            else if ((!c.Namespaces.HasValue&&!NamespacesPropMatcher.Specified))
                   resNamespaces = /*NamespacesPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_Namespaces);
            else 
                   yield break;
            foreach (var resNamespaces_i in resNamespaces) 
            {
                currBSS_EN_Namespaces = resNamespaces_i;
                IEnumerable<IMatchResult> resComma;
                if ((c.Comma.HasValue&&CommaPropMatcher.Specified))
                       resComma = /*CommaPropMatcher option */CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currBSS_EN_Namespaces, ctxt);
                else if ((!c.Comma.HasValue&&!CommaPropMatcher.Specified))
                       resComma = /*CommaPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_Namespaces);
                else
                       yield break;
                foreach (var resComma_i in resComma) 
                {
                    currBSS_EN_Namespaces = resComma_i;
                    // The sequence matcher's alternatives multiply with the others; for example, 4
                    // list alternatives and single alternatives elsewhere give 4 results.
                    foreach (var resForestElementValue in ForestElementValuePropMatcher.MultiMatch(0, c.ForestElementValue, currBSS_EN_Namespaces, ctxt)) 
                    {
                        currBSS_EN_Namespaces = resForestElementValue;
                        IEnumerable<IMatchResult> resOptionOnNull;
                        if ((c.OptionOnNull.HasValue&&OptionOnNullPropMatcher.Specified))
                               resOptionOnNull = /*OptionOnNullPropMatcher option */OptionOnNullPropMatcher.Matcher.MultiMatchCompound(c.OptionOnNull.Value, currBSS_EN_Namespaces, ctxt);
                        else if ((!c.OptionOnNull.HasValue&&!OptionOnNullPropMatcher.Specified))
                               resOptionOnNull = /*OptionOnNullPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_Namespaces);
                        else
                               yield break;
                        foreach (var resOptionOnNull_i in resOptionOnNull) 
                        {
                            currBSS_EN_Namespaces = resOptionOnNull_i;
                            IEnumerable<IMatchResult> resReturning;
                            if ((c.Returning.HasValue&&ReturningPropMatcher.Specified))
                                   resReturning = /*ReturningPropMatcher option */ReturningPropMatcher.Matcher.MultiMatchCompound(c.Returning.Value, currBSS_EN_Namespaces, ctxt);
                            else if ((!c.Returning.HasValue&&!ReturningPropMatcher.Specified))
                                   resReturning = /*ReturningPropMatcher option */MatchResult.SingleElementSequence(currBSS_EN_Namespaces);
                            else
                                   yield break;
                            foreach (var resReturning_i in resReturning) 
                            {
                                currBSS_EN_Namespaces = resReturning_i;
                                yield return currBSS_EN_Namespaces;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes (TdXmlForest _: (...)) with five property parts joined by &amp;, in matching order;
    /// the list's part comes from the sequence matcher's own pattern.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        builder.Append("TdXmlForest _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Namespaces` :");
        NamespacesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Comma` :");
        CommaPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ForestElementValue` :");
        ForestElementValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.OptionOnNull` :");
        OptionOnNullPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Returning` :");
        ReturningPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
}

public partial class TdXmlParseMatcher: BaseTypeMatcher
{
    /// <summary>
    /// DocumentContent is matched as an atom, while Expr and PreserveOrStrip are matched as
    /// compounds; all three are required, so there are no OptionMatcher presence checks.
    /// </summary>
    private IMatcher DocumentContentPropMatcher;
    private IMatcher ExprPropMatcher;
    private IMatcher PreserveOrStripPropMatcher;
    public TdXmlParseMatcher(IMatcher DocumentContentPropMatcher, IMatcher ExprPropMatcher, IMatcher PreserveOrStripPropMatcher)
    {
        this.DocumentContentPropMatcher = DocumentContentPropMatcher;
        this.ExprPropMatcher = ExprPropMatcher;
        this.PreserveOrStripPropMatcher = PreserveOrStripPropMatcher;
    }

    /// <summary>
    /// Matches a TdXmlParse in the order DocumentContent, Expr, PreserveOrStrip, combining
    /// successes into currBSS_EN_RS and returning the first failing property's result unchanged.
    /// Any other node type gets MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        IMatchResult bBal = MatchResult.Fail;
        if ((compound is TdXmlParse l))
        {
            // Starts as a success so Combine has a base; a node whose three properties all match
            // returns the combination of the three results.
            IMatchResult currBSS_EN_RS = new MatchResult(true);
            {
                // Checked first, so a mismatch here leaves Expr and PreserveOrStrip unexamined.
                IMatchResult resDocumentContent = DocumentContentPropMatcher.MatchAtom(l.DocumentContent);
                
                if (!resDocumentContent.Success)
                    return resDocumentContent;
                
                currBSS_EN_RS = currBSS_EN_RS.Combine(resDocumentContent);
                IMatchResult resExpr = ExprPropMatcher.MatchCompound(l.Expr);
                
                if (!resExpr.Success)
                    return resExpr;
                
                currBSS_EN_RS = currBSS_EN_RS.Combine(resExpr);
                IMatchResult resPreserveOrStrip = PreserveOrStripPropMatcher.MatchCompound(l.PreserveOrStrip);
                
                if (!resPreserveOrStrip.Success)
                    return resPreserveOrStrip;
                
                currBSS_EN_RS = currBSS_EN_RS.Combine(resPreserveOrStrip);
                // A success returns from inside the block, so bBal below is reached only when the
                // node is not a TdXmlParse.
                return currBSS_EN_RS;
            }
        }

        return bBal;
    }
}
}
}
