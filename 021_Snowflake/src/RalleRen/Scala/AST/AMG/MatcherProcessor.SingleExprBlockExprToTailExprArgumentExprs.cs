/*
 * Matchers that decide whether a syntax-tree node is of one specific single-expression or
 * tail-expression type and then hand each of that node's properties to a child matcher. Most
 * matchers offer three views of the same test: Match returns one combined result,
 * MultiMatchCompound lazily yields every binding set that survives all properties, and
 * GenerateMatchinePattern writes the matcher as pattern text. Properties are always checked in the
 * same fixed order, and each binding set produced for one property seeds the match of the next.
 * Optional properties go through an OptionMatcher and match only when the node and the matcher
 * agree on presence. Sequence properties go through ISeqMatcher starting at position 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    /// <summary>
    /// This is an abstract class containing constructors
    /// for all the types of matchers. The constructors
    /// are nested inside the MatcherProcessor class.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SclSingleExprBlockExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing when the compound is not an SclSingleExprBlockExpr; an empty sequence
            /// is how callers see a failed match here. Otherwise every binding set that the
            /// BlockExpr matcher derives from currBs is passed straight through. Because this is an
            /// iterator, no matching runs until the caller enumerates it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprBlockExpr sclSingleExprBlockExpr)
                {
                    foreach(var result in BlockExprPropMatcher.MultiMatchCompound(sclSingleExprBlockExpr.BlockExpr,update,ctxt))
                    {
                        // There is no later property to feed, so update only mirrors result; the
                        // same shape in the multi-property matchers below carries bindings forward
                        // to the next property.
                        update = result;
                        yield return update;
                    }
                }
            }
            
            /// <summary>
            /// Writes the type name, then a colon, then one parenthesised constraint per property.
            /// If the child matcher writes X, the output is "(SclSingleExprBlockExpr _:
            /// ((@`_.BlockExpr` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprBlockExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BlockExpr` :");
                BlockExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
// This close balances the paren opened first; the three closes pair with the three opens, and the
// pattern text stays balanced only if they stay paired.
builder.Append(")");
            }
        }
        /// <summary>
        /// Accepts only SclSingleExprBraceExprLambda nodes, and only when their ExprLambda property
        /// satisfies the child matcher.
        /// </summary>
        public class SclSingleExprBraceExprLambdaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the ExprLambda property, fixed at construction and shared by
            /// Match, MultiMatchCompound and the pattern writer.
            /// </summary>
            IMatcher ExprLambdaPropMatcher;
            
            public SclSingleExprBraceExprLambdaMatcher(IMatcher ExprLambdaPropMatcher)
            {
                this.ExprLambdaPropMatcher=ExprLambdaPropMatcher;
            }
            /// <summary>
            /// Tests the type first and returns MatchResult.Fail for any other node type. It then
            /// matches ExprLambda and, on failure, returns the child's own failed result instead of
            /// a generic one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprBraceExprLambda castCompound)
                {
                    // Starts from a successful, empty result so that Combine can add the bindings
                    // of each property in turn.
                    var result = new MatchResult(true);
                    var ExprLambdaMatchResult=ExprLambdaPropMatcher.MatchCompound(castCompound.ExprLambda);
                    // Returning here skips Combine, so a failed property never adds partial
                    // bindings to the result.
                    if(!ExprLambdaMatchResult.Success)return ExprLambdaMatchResult;
result=result.Combine(ExprLambdaMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Seeds the ExprLambda matcher with the caller's bindings and yields each binding set
            /// it produces. A node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprBraceExprLambda sclSingleExprBraceExprLambda)
                {
                    foreach(var result in ExprLambdaPropMatcher.MultiMatchCompound(sclSingleExprBraceExprLambda.ExprLambda,update,ctxt))
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            /// <summary>
            /// Same layout as the other single-property patterns: "(SclSingleExprBraceExprLambda _:
            /// ((@`_.ExprLambda` :X)))" when the child writes X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprBraceExprLambda _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExprLambda` :");
                ExprLambdaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclSingleExprLiteral nodes through their Value property. Value is matched as an
        /// atom, not a compound, so the atom entry points of the child matcher are used.
        /// </summary>
        public class SclSingleExprLiteralMatcher : BaseTypeMatcher
        {
            IMatcher ValuePropMatcher;
            
            public SclSingleExprLiteralMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher=ValuePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprLiteral castCompound)
                {
                    var result = new MatchResult(true);
                    // MatchAtom is used because Value is an atom and not a child node.
                    var ValueMatchResult=ValuePropMatcher.MatchAtom(castCompound.Value);
                    if(!ValueMatchResult.Success)return ValueMatchResult;
result=result.Combine(ValueMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprLiteral sclSingleExprLiteral)
                {
                    // MultiMatchAtom is the atom counterpart of MultiMatchCompound and likewise
                    // threads the current bindings through.
                    foreach(var result in ValuePropMatcher.MultiMatchAtom(sclSingleExprLiteral.Value,update,ctxt))
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclSingleExprParExprs nodes, whose Exprs property is optional; presence is
        /// checked against the OptionMatcher before any child matching happens.
        /// </summary>
        public class SclSingleExprParExprsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The OptionMatcher carries a Specified flag and, when it is set, an inner Matcher for
            /// the value.
            /// </summary>
            OptionMatcher ExprsPropMatcher;
            
            public SclSingleExprParExprsMatcher(OptionMatcher ExprsPropMatcher)
            {
                this.ExprsPropMatcher=ExprsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprParExprs castCompound)
                {
                    var result = new MatchResult(true);
                    IMatchResult ExprsMatchResult;
                    // Presence must agree. If the node has Exprs and the matcher is specified, the
                    // inner matcher decides. If both are absent, the match succeeds with no new
                    // bindings. A node that has Exprs against an unspecified matcher, or the
                    // reverse, fails.
                    if(castCompound.Exprs.HasValue && ExprsPropMatcher.Specified)
                    {
                        ExprsMatchResult = ExprsPropMatcher.Matcher.MatchCompound(castCompound.Exprs.Value);
                    }
                    else if(!castCompound.Exprs.HasValue && !ExprsPropMatcher.Specified)
                    {
                        // An absent property that was also left unspecified counts as a match and
                        // adds no bindings.
                        ExprsMatchResult = new MatchResult(true);
                    }
                    else ExprsMatchResult = MatchResult.Fail;
                    if(!ExprsMatchResult.Success)return ExprsMatchResult;
result=result.Combine(ExprsMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprParExprs sclSingleExprParExprs)
                {
                    IEnumerable<IMatchResult> ExprsUpdatedBindingsEnumerable;
                    // Uses the same presence rule as Match; a presence mismatch ends the
                    // enumeration at once, so no binding set is yielded.
                    if(sclSingleExprParExprs.Exprs.HasValue && ExprsPropMatcher.Specified)
                    {
                        ExprsUpdatedBindingsEnumerable = ExprsPropMatcher.Matcher.MultiMatchCompound(sclSingleExprParExprs.Exprs.Value,update,ctxt);
                    }
                    else if(!sclSingleExprParExprs.Exprs.HasValue && !ExprsPropMatcher.Specified)
                    {
                        // Both absent: the caller's bindings pass through unchanged as the only
                        // result.
                        ExprsUpdatedBindingsEnumerable = MatchResult.SingleElementSequence(update);
                    }
                    else yield break;
                    foreach(var result in ExprsUpdatedBindingsEnumerable)
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprParExprs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Exprs` :");
                // The OptionMatcher writes its own pattern text, including for the case where it
                // is unspecified.
                ExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Accepts SclSingleExprPath nodes whose Path property, a compound, satisfies the child
        /// matcher.
        /// </summary>
        public class SclSingleExprPathMatcher : BaseTypeMatcher
        {
            IMatcher PathPropMatcher;
            
            public SclSingleExprPathMatcher(IMatcher PathPropMatcher)
            {
                this.PathPropMatcher=PathPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprPath castCompound)
                {
                    var result = new MatchResult(true);
                    // Path is a child node, so MatchCompound is used rather than MatchAtom.
                    var PathMatchResult=PathPropMatcher.MatchCompound(castCompound.Path);
                    if(!PathMatchResult.Success)return PathMatchResult;
result=result.Combine(PathMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprPath sclSingleExprPath)
                {
                    foreach(var result in PathPropMatcher.MultiMatchCompound(sclSingleExprPath.Path,update,ctxt))
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprPath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Has no properties, so the type test alone decides the match.
        /// </summary>
        public class SclSingleExprUnderscoreMatcher : BaseTypeMatcher
        {
            public SclSingleExprUnderscoreMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                // The cast variable is unused; only the type check matters.
                if(compound is SclSingleExprUnderscore castCompound)
                {
                    var result = new MatchResult(true);
                return result;
                }
                return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprUnderscore sclSingleExprUnderscore)
                {
                    // Yields the caller's bindings exactly once, unchanged, because there is no
                    // property to refine them.
                    yield return update;
                }
                
            }
            
            /// <summary>
            /// With no properties there is no colon or constraint section, so the whole pattern is
            /// "(SclSingleExprUnderscore _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprUnderscore _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Accepts SclSingleSqlExpr nodes whose SqlUnit satisfies the child matcher; SqlUnit is
        /// matched as an atom.
        /// </summary>
        public class SclSingleSqlExprMatcher : BaseTypeMatcher
        {
            IMatcher SqlUnitPropMatcher;
            
            public SclSingleSqlExprMatcher(IMatcher SqlUnitPropMatcher)
            {
                this.SqlUnitPropMatcher=SqlUnitPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleSqlExpr castCompound)
                {
                    var result = new MatchResult(true);
                    // The atom entry point is used because SqlUnit is an atom.
                    var SqlUnitMatchResult=SqlUnitPropMatcher.MatchAtom(castCompound.SqlUnit);
                    if(!SqlUnitMatchResult.Success)return SqlUnitMatchResult;
result=result.Combine(SqlUnitMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleSqlExpr sclSingleSqlExpr)
                {
                    foreach(var result in SqlUnitPropMatcher.MultiMatchAtom(sclSingleSqlExpr.SqlUnit,update,ctxt))
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleSqlExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SqlUnit` :");
                SqlUnitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Has no properties: any SclSingleExprNew node matches, and the bindings pass through
        /// unchanged.
        /// </summary>
        public class SclSingleExprNewMatcher : BaseTypeMatcher
        {
            public SclSingleExprNewMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprNew castCompound)
                {
                    var result = new MatchResult(true);
                return result;
                }
                return MatchResult.Fail;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprNew sclSingleExprNew)
                {
                    // A single result, identical to currBs.
                    yield return update;
                }
                
            }
            
            /// <summary>
            /// Produces "(SclSingleExprNew _)", with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprNew _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Accepts SclSingleExprNewClassTemplate nodes whose ClassTemplate child node satisfies the
        /// child matcher.
        /// </summary>
        public class SclSingleExprNewClassTemplateMatcher : BaseTypeMatcher
        {
            IMatcher ClassTemplatePropMatcher;
            
            public SclSingleExprNewClassTemplateMatcher(IMatcher ClassTemplatePropMatcher)
            {
                this.ClassTemplatePropMatcher=ClassTemplatePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprNewClassTemplate castCompound)
                {
                    var result = new MatchResult(true);
                    var ClassTemplateMatchResult=ClassTemplatePropMatcher.MatchCompound(castCompound.ClassTemplate);
                    if(!ClassTemplateMatchResult.Success)return ClassTemplateMatchResult;
result=result.Combine(ClassTemplateMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields nothing for other node types; otherwise passes on each binding set that the
            /// ClassTemplate matcher derives from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprNewClassTemplate sclSingleExprNewClassTemplate)
                {
                    foreach(var result in ClassTemplatePropMatcher.MultiMatchCompound(sclSingleExprNewClassTemplate.ClassTemplate,update,ctxt))
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprNewClassTemplate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClassTemplate` :");
                ClassTemplatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Accepts SclSingleExprNewTemplateBody nodes whose TemplateBody child node satisfies the
        /// child matcher.
        /// </summary>
        public class SclSingleExprNewTemplateBodyMatcher : BaseTypeMatcher
        {
            IMatcher TemplateBodyPropMatcher;
            
            public SclSingleExprNewTemplateBodyMatcher(IMatcher TemplateBodyPropMatcher)
            {
                this.TemplateBodyPropMatcher=TemplateBodyPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclSingleExprNewTemplateBody castCompound)
                {
                    var result = new MatchResult(true);
                    var TemplateBodyMatchResult=TemplateBodyPropMatcher.MatchCompound(castCompound.TemplateBody);
                    if(!TemplateBodyMatchResult.Success)return TemplateBodyMatchResult;
result=result.Combine(TemplateBodyMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields nothing for other node types; otherwise passes on each binding set that the
            /// TemplateBody matcher derives from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclSingleExprNewTemplateBody sclSingleExprNewTemplateBody)
                {
                    foreach(var result in TemplateBodyPropMatcher.MultiMatchCompound(sclSingleExprNewTemplateBody.TemplateBody,update,ctxt))
                    {
                        update = result;
                        yield return update;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclSingleExprNewTemplateBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TemplateBody` :");
                TemplateBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SclTailCallFunction nodes on five properties: two optional (Dot and TypeArgs),
        /// two sequences (NewLines and Arguments) and one child node (Id). The checking order is
        /// always Dot, NewLines, Id, TypeArgs, Arguments.
        /// </summary>
        public class SclTailCallFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Dot and TypeArgs use OptionMatcher because the node may lack them; NewLines and
            /// Arguments use sequence matchers typed to their element kinds.
            /// </summary>
            OptionMatcher DotPropMatcher;
            ISeqMatcher<SclPunctuator> NewLinesPropMatcher;
            IMatcher IdPropMatcher;
            OptionMatcher TypeArgsPropMatcher;
            ISeqMatcher<SclArgumentExprs> ArgumentsPropMatcher;
            
            public SclTailCallFunctionMatcher(OptionMatcher DotPropMatcher, ISeqMatcher<SclPunctuator> NewLinesPropMatcher, IMatcher IdPropMatcher, OptionMatcher TypeArgsPropMatcher, ISeqMatcher<SclArgumentExprs> ArgumentsPropMatcher)
            {
                this.DotPropMatcher=DotPropMatcher;
this.NewLinesPropMatcher=NewLinesPropMatcher;
this.IdPropMatcher=IdPropMatcher;
this.TypeArgsPropMatcher=TypeArgsPropMatcher;
this.ArgumentsPropMatcher=ArgumentsPropMatcher;
            }
            /// <summary>
            /// Checks the properties in order and returns the first failing property's result, so
            /// later properties are never matched once one fails. Each success is combined into the
            /// running result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclTailCallFunction castCompound)
                {
                    var result = new MatchResult(true);
                    IMatchResult DotMatchResult;
                    // Presence rule for the optional Dot: the inner matcher runs only when the
                    // node has Dot and the matcher is specified; both absent succeeds, and any
                    // mismatch fails.
                    if(castCompound.Dot.HasValue && DotPropMatcher.Specified)
                    {
                        // Dot is an atom, so MatchAtom is used.
                        DotMatchResult = DotPropMatcher.Matcher.MatchAtom(castCompound.Dot.Value);
                    }
                    else if(!castCompound.Dot.HasValue && !DotPropMatcher.Specified)
                    {
                        DotMatchResult = new MatchResult(true);
                    }
                    else DotMatchResult = MatchResult.Fail;
                    if(!DotMatchResult.Success)return DotMatchResult;
result=result.Combine(DotMatchResult);
// The sequence matcher is given start position 0 of the NewLines list.
var NewLinesMatchResult=NewLinesPropMatcher.Match(0,castCompound.NewLines);
                    if(!NewLinesMatchResult.Success)return NewLinesMatchResult;
result=result.Combine(NewLinesMatchResult);
var IdMatchResult=IdPropMatcher.MatchCompound(castCompound.Id);
                    if(!IdMatchResult.Success)return IdMatchResult;
result=result.Combine(IdMatchResult);
                    IMatchResult TypeArgsMatchResult;
                    // TypeArgs follows the same presence rule as Dot but is a compound, so
                    // MatchCompound is used on its value.
                    if(castCompound.TypeArgs.HasValue && TypeArgsPropMatcher.Specified)
                    {
                        TypeArgsMatchResult = TypeArgsPropMatcher.Matcher.MatchCompound(castCompound.TypeArgs.Value);
                    }
                    else if(!castCompound.TypeArgs.HasValue && !TypeArgsPropMatcher.Specified)
                    {
                        TypeArgsMatchResult = new MatchResult(true);
                    }
                    else TypeArgsMatchResult = MatchResult.Fail;
                    if(!TypeArgsMatchResult.Success)return TypeArgsMatchResult;
result=result.Combine(TypeArgsMatchResult);
// Arguments is matched as a sequence from position 0, like NewLines.
var ArgumentsMatchResult=ArgumentsPropMatcher.Match(0,castCompound.Arguments);
                    if(!ArgumentsMatchResult.Success)return ArgumentsMatchResult;
result=result.Combine(ArgumentsMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Nested loops form a backtracking search in which every binding set from one property
            /// seeds the next, and every combination that survives all five is yielded. For
            /// example, one Dot result, two NewLines results, one Id result, one TypeArgs result
            /// and three Arguments results per branch give six yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult update = currBs;
                if(compound is SclTailCallFunction sclTailCallFunction)
                {
                    IEnumerable<IMatchResult> DotUpdatedBindingsEnumerable;
                    if(sclTailCallFunction.Dot.HasValue && DotPropMatcher.Specified)
                    {
                        DotUpdatedBindingsEnumerable = DotPropMatcher.Matcher.MultiMatchAtom(sclTailCallFunction.Dot.Value,update,ctxt);
                    }
                    else if(!sclTailCallFunction.Dot.HasValue && !DotPropMatcher.Specified)
                    {
                        DotUpdatedBindingsEnumerable = MatchResult.SingleElementSequence(update);
                    }
                    else yield break;
                    foreach(var update1 in DotUpdatedBindingsEnumerable)
                    {
                        IEnumerable<IMatchResult> NewLinesUpdatedBindingsEnumerable;
                        // update is reset to this branch's bindings before NewLines is matched, so
                        // sibling branches do not see each other's bindings.
                        update = update1;
                        NewLinesUpdatedBindingsEnumerable = NewLinesPropMatcher.MultiMatch(0,sclTailCallFunction.NewLines,update,ctxt);
                        foreach(var update2 in NewLinesUpdatedBindingsEnumerable)
                        {
                            IEnumerable<IMatchResult> IdUpdatedBindingsEnumerable;
                            update = update2;
                            // Each NewLines branch independently seeds the Id matcher.
                            IdUpdatedBindingsEnumerable = IdPropMatcher.MultiMatchCompound(sclTailCallFunction.Id,update,ctxt);
                            foreach(var update3 in IdUpdatedBindingsEnumerable)
                            {
                                IEnumerable<IMatchResult> TypeArgsUpdatedBindingsEnumerable;
                                update = update3;
                                if(sclTailCallFunction.TypeArgs.HasValue && TypeArgsPropMatcher.Specified)
                                {
                                    TypeArgsUpdatedBindingsEnumerable = TypeArgsPropMatcher.Matcher.MultiMatchCompound(sclTailCallFunction.TypeArgs.Value,update,ctxt);
                                }
                                else if(!sclTailCallFunction.TypeArgs.HasValue && !TypeArgsPropMatcher.Specified)
                                {
                                    TypeArgsUpdatedBindingsEnumerable = MatchResult.SingleElementSequence(update);
                                }
                                else yield break;
                                foreach(var update4 in TypeArgsUpdatedBindingsEnumerable)
                                {
                                    IEnumerable<IMatchResult> ArgumentsUpdatedBindingsEnumerable;
                                    update = update4;
                                    // Arguments is the last property, so each binding set it
                                    // produces is a complete match and is yielded directly.
                                    ArgumentsUpdatedBindingsEnumerable = ArgumentsPropMatcher.MultiMatch(0,sclTailCallFunction.Arguments,update,ctxt);
                                    foreach(var result in ArgumentsUpdatedBindingsEnumerable)
                                    {
                                        update = result;
                                        yield return update;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes one "(@`_.Prop` :pattern)" group per property, in the same order as the
            /// matching, joined by "&amp;" inside one outer constraint.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTailCallFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dot` :");
                DotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
// "&" separates consecutive property constraints; there are four separators for five properties.
builder.Append("&");
builder.Append("(");
                builder.Append("@`_.NewLines` :");
                NewLinesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
builder.Append("&");
builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
builder.Append("&");
builder.Append("(");
                builder.Append("@`_.TypeArgs` :");
                TypeArgsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
builder.Append("&");
builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the constraint group opened after the colon; the next append closes the
                // outermost paren.
                builder.Append(")");
builder.Append(")");
            }
        }
        public partial class SclTailExprArgumentExprsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the Arguments property, set once in the constructor.
            /// </summary>
            IMatcher ArgumentsPropMatcher;
            
            public SclTailExprArgumentExprsMatcher(IMatcher ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher=ArgumentsPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for other node types. Otherwise it matches Arguments as a
            /// child node and returns that failure directly, or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclTailExprArgumentExprs castCompound)
                {
                    var result = new MatchResult(true);
                    var ArgumentsMatchResult=ArgumentsPropMatcher.MatchCompound(castCompound.Arguments);
                    if(!ArgumentsMatchResult.Success)return ArgumentsMatchResult;
result=result.Combine(ArgumentsMatchResult);
                return result;
                }
                return MatchResult.Fail;
            }
        }
    }
}
