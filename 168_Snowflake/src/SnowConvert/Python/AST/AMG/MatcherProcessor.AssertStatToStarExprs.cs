/*
 * Matches Python statement nodes of one syntax tree against patterns built from nested property
 * matchers, and renders each pattern as text. Each matcher first tests the node's runtime type,
 * then checks its properties in a fixed order. Match returns one combined result and stops at the
 * first property that fails. MultiMatchCompound instead yields every binding state: the state
 * produced by one property is the starting state for the next. Optional properties go through an
 * OptionMatcher whose Specified flag must agree with whether the node has the value.
 * GenerateMatchinePattern writes the same structure as a parenthesised pattern string.
 */
namespace Snowflake.SnowConvert.Python.AST.AMG;

using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PyAssertStatMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Enumerates binding states for an assert node by nesting loops: every result from the
        /// Expr matcher is fed into the CommaExpr check, and every CommaExpr result is yielded.
        /// With 2 Expr bindings and 1 CommaExpr binding each, the caller sees 2 results. A node of
        /// another type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Holds the binding state currently being extended; it is reassigned as each nested
            // match is taken, so later properties see the bindings made by earlier ones.
            var paramCurrBs = currBs;
            if(compound is PyAssertStat _Compound) {
                // Expr is matched first, so any variable it binds is already present when
                // CommaExpr is matched.
                foreach (var m in this.ExprPropMatcher.MultiMatchCompound(_Compound.Expr, paramCurrBs, ctxt)){
                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable1;
                    paramCurrBs = m;
                    // The optional comma expression is matched only when the node has it and the
                    // pattern specifies a matcher for it.
                    if (_Compound.CommaExpr.HasValue && this.CommaExprPropMatcher.Specified){
                        enumerable1 = this.CommaExprPropMatcher.Matcher.MultiMatchCompound(_Compound.CommaExpr.Value, paramCurrBs, ctxt);
                    } else if (!_Compound.CommaExpr.HasValue && !this.CommaExprPropMatcher.Specified){
                        // When the node and the pattern both lack the comma expression, nothing is
                        // checked and the Expr binding is carried forward as the only state.
                        enumerable1 = MatchResult.SingleElementSequence(paramCurrBs);
                    } else {
                        // Exactly one side has the comma expression. Neither test depends on the
                        // Expr binding, so no later Expr binding could succeed either, and leaving
                        // the outer loop yields no results at all.
                        break;
                    }
                    // Each CommaExpr binding becomes a finished result for the whole assert node.
                    foreach (var m1 in enumerable1){
                        paramCurrBs = m1;
                        yield return paramCurrBs;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pattern as a type test followed by a conjunction of property patterns. For
        /// example, "(PyAssertStat _: ((@`_.Expr` :…)&amp;(@`_.CommaExpr` :…)))", where each … is
        /// text written by the sub-matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyAssertStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The "&" joins the property clauses, so both must hold for the pattern to match.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CommaExpr` :");
            this.CommaExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a break statement by type alone; the node has no properties to check.
    /// </summary>
    public class PyBreakMatcher : BaseTypeMatcher
    {
        
        public PyBreakMatcher()
        {
        }
        
        /// <summary>
        /// Success carries no bindings of its own; any other node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyBreak _Compound)
            {
                return new MatchResult(true);
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Yields the incoming binding state unchanged exactly once for a break node, and nothing
        /// for any other node. This lets the matcher sit inside a larger MultiMatch chain without
        /// adding or dropping bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyBreak _Compound)
            {
                yield return currBs;
            }
        }
        
        /// <summary>
        /// Produces the bare type pattern "(PyBreak _)" with no property clause.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyBreak _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Type-only matcher for comment statements, built the same way as the break matcher.
    /// </summary>
    public class PyCommentStatMatcher : BaseTypeMatcher
    {
        
        public PyCommentStatMatcher()
        {
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyCommentStat _Compound)
            {
                return new MatchResult(true);
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// One unchanged result for a comment node, an empty sequence otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyCommentStat _Compound)
            {
                yield return currBs;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyCommentStat _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Type-only matcher for continue statements.
    /// </summary>
    public class PyContinueMatcher : BaseTypeMatcher
    {
        
        public PyContinueMatcher()
        {
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyContinue _Compound)
            {
                return new MatchResult(true);
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Passes currBs through once when the node is a continue statement.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyContinue _Compound)
            {
                yield return currBs;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyContinue _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a del statement through the single sub-matcher applied to its Targets property.
    /// </summary>
    public class PyDelStatMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Sub-matcher for the Targets compound. It is supplied at construction and never replaced.
        /// </summary>
        private IMatcher TargetsPropMatcher;
        
        public PyDelStatMatcher(IMatcher TargetsPropMatcher)
        {
            this.TargetsPropMatcher = TargetsPropMatcher;
        }
        
        /// <summary>
        /// Checks the type first, then matches Targets and folds its bindings into a fresh
        /// successful result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyDelStat _Compound)
            {
                var result = new MatchResult(true);
                var bsTargets = this.TargetsPropMatcher.MatchCompound(_Compound.Targets);
                // A failing Targets result is returned as is, so the caller receives the
                // sub-matcher's own failure value.
                if(!bsTargets.Success) return bsTargets;
                result = result.Combine(bsTargets);
                return result;
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Yields one result per Targets binding. If Targets yields none, the del node produces no
        /// results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyDelStat _Compound)
            {
                var paramCurrBs = currBs;
                foreach (var mTargets in this.TargetsPropMatcher.MultiMatchCompound(_Compound.Targets, paramCurrBs, ctxt)){
                    paramCurrBs = mTargets;
                    yield return paramCurrBs;
                }
            }
        }

        /// <summary>
        /// Produces "(PyDelStat _: ((@`_.Targets` :…)))", with the Targets sub-pattern written in
        /// place.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Targets` :");
            this.TargetsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Type-only matcher for empty statements.
    /// </summary>
    public class PyEmptyStatMatcher : BaseTypeMatcher
    {
        
        public PyEmptyStatMatcher()
        {
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyEmptyStat _Compound)
            {
                return new MatchResult(true);
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// The incoming state is returned untouched because an empty statement binds nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyEmptyStat _Compound)
            {
                yield return currBs;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyEmptyStat _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a global statement by handing its list of names to a sequence matcher.
    /// </summary>
    public class PyGlobalStatMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Sequence matcher over the PyGlobalStatName elements. Each element may in turn be checked
        /// by a PyGlobalStatNameMatcher.
        /// </summary>
        private ISeqMatcher<PyGlobalStatName> GlobalStatNamesPropMatcher;
        
        public PyGlobalStatMatcher(ISeqMatcher<PyGlobalStatName> GlobalStatNamesPropMatcher)
        {
            this.GlobalStatNamesPropMatcher = GlobalStatNamesPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyGlobalStat _Compound)
            {
                var result = new MatchResult(true);
                // The sequence is matched from index 0, so the pattern must account for the list
                // from its first name.
                var bsGlobalStatNames = this.GlobalStatNamesPropMatcher.Match(0, _Compound.GlobalStatNames);
                if(!bsGlobalStatNames.Success) return bsGlobalStatNames;
                result = result.Combine(bsGlobalStatNames);
                return result;
            } else {
                return MatchResult.Fail;
            }
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyGlobalStat _Compound)
            {
                var paramCurrBs = currBs;
                // Each way the sequence matcher can fit the names becomes one result for the
                // statement.
                foreach (var mGlobalStatNames in this.GlobalStatNamesPropMatcher.MultiMatch(0, _Compound.GlobalStatNames, paramCurrBs, ctxt)){
                    paramCurrBs = mGlobalStatNames;
                    yield return paramCurrBs;
                }
            }
        }

        /// <summary>
        /// The names clause is written through the sequence matcher's own pattern generator.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyGlobalStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.GlobalStatNames` :");
            this.GlobalStatNamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches one name in a global statement: an optional atom before it, the Name atom, and an
    /// optional atom after it, checked in that order.
    /// </summary>
    public class PyGlobalStatNameMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Option for the atom before the name. Its Specified flag says whether the pattern
        /// requires that atom to be present.
        /// </summary>
        private OptionMatcher BackSlash1PropMatcher;
        
        private IMatcher NamePropMatcher;
        
        /// <summary>
        /// Option for the atom after the name, handled the same way as the one before it.
        /// </summary>
        private OptionMatcher BackSlash2PropMatcher;
        
        public PyGlobalStatNameMatcher(OptionMatcher BackSlash1PropMatcher, IMatcher NamePropMatcher, OptionMatcher BackSlash2PropMatcher)
        {
            this.BackSlash1PropMatcher = BackSlash1PropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.BackSlash2PropMatcher = BackSlash2PropMatcher;
        }
        
        /// <summary>
        /// Builds one result by checking the three properties left to right and returning the first
        /// failure it meets.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyGlobalStatName _Compound)
            {
                var result = new MatchResult(true);
                IMatchResult bsBackSlash1;
                // For each optional atom there are three cases. If both the node and the pattern
                // have it, the sub-matcher decides. If neither has it, the check succeeds without
                // bindings. If only one has it, the match fails, so a pattern that requires the
                // atom never matches a name without one.
                if (_Compound.BackSlash1.HasValue && this.BackSlash1PropMatcher.Specified){
                    bsBackSlash1 = this.BackSlash1PropMatcher.Matcher.MatchAtom(_Compound.BackSlash1.Value);
                } else if (!_Compound.BackSlash1.HasValue && !this.BackSlash1PropMatcher.Specified){
                    bsBackSlash1 = new MatchResult(true);
                } else {
                    bsBackSlash1 = MatchResult.Fail;
                }

                if (!bsBackSlash1.Success) {
                    return bsBackSlash1;
                }
                result = result.Combine(bsBackSlash1);
                // Name is an atom rather than a compound, so MatchAtom is used instead of
                // MatchCompound.
                var bsName = this.NamePropMatcher.MatchAtom(_Compound.Name);
                if(!bsName.Success) return bsName;
                result = result.Combine(bsName);
                IMatchResult bsBackSlash2;
                if (_Compound.BackSlash2.HasValue && this.BackSlash2PropMatcher.Specified){
                    bsBackSlash2 = this.BackSlash2PropMatcher.Matcher.MatchAtom(_Compound.BackSlash2.Value);
                } else if (!_Compound.BackSlash2.HasValue && !this.BackSlash2PropMatcher.Specified){
                    bsBackSlash2 = new MatchResult(true);
                } else {
                    bsBackSlash2 = MatchResult.Fail;
                }

                // The trailing option is checked only after the leading option and Name have both
                // succeeded.
                if (!bsBackSlash2.Success) {
                    return bsBackSlash2;
                }
                result = result.Combine(bsBackSlash2);
                return result;
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Threads binding states through the leading option, then Name, then the trailing option,
        /// yielding every combination that survives all three.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyGlobalStatName _Compound)
            {
                var paramCurrBs = currBs;
                System.Collections.Generic.IEnumerable<IMatchResult> enumerable2;
                if (_Compound.BackSlash1.HasValue && this.BackSlash1PropMatcher.Specified){
                    enumerable2 = this.BackSlash1PropMatcher.Matcher.MultiMatchAtom(_Compound.BackSlash1.Value, paramCurrBs, ctxt);
                } else {
                    // Exactly one side has the leading atom, so the node cannot match; the
                    // enumeration ends before anything is yielded.
                    if (_Compound.BackSlash1.HasValue || this.BackSlash1PropMatcher.Specified){
                        yield break;
                    }
                    // Both sides lack the leading atom, so the incoming state goes straight on to
                    // the Name check.
                    enumerable2 = MatchResult.SingleElementSequence(paramCurrBs);
                }

                foreach (var m in enumerable2){
                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable3;
                    paramCurrBs = m;
                    // Name is matched separately for each leading-option binding, so its bindings
                    // build on that choice.
                    foreach (var m2 in this.NamePropMatcher.MultiMatchAtom(_Compound.Name, paramCurrBs, ctxt)){
                        paramCurrBs = m2;
                        // The presence check for the trailing atom sits inside the loops even
                        // though it depends only on the node and the pattern.
                        if (_Compound.BackSlash2.HasValue && this.BackSlash2PropMatcher.Specified){
                            enumerable3 = this.BackSlash2PropMatcher.Matcher.MultiMatchAtom(_Compound.BackSlash2.Value, paramCurrBs, ctxt);
                        } else if (!_Compound.BackSlash2.HasValue && !this.BackSlash2PropMatcher.Specified){
                            enumerable3 = MatchResult.SingleElementSequence(paramCurrBs);
                        } else {
                            // A mismatch on the trailing atom stops the whole enumeration,
                            // including the remaining outer bindings.
                            yield break;
                        }
                        foreach (var m1 in enumerable3){
                            paramCurrBs = m1;
                            yield return paramCurrBs;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes three clauses joined by "&amp;", in the same order the properties are matched.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyGlobalStatName _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.BackSlash1` :");
            this.BackSlash1PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BackSlash2` :");
            this.BackSlash2PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Type-only matcher for migration note nodes.
    /// </summary>
    public class PyMigrationNoteMatcher : BaseTypeMatcher
    {
        
        public PyMigrationNoteMatcher()
        {
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyMigrationNote _Compound)
            {
                return new MatchResult(true);
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Passes the current state through once when the node has the right type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyMigrationNote _Compound)
            {
                yield return currBs;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyMigrationNote _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a nonlocal statement through a sequence matcher over its names.
    /// </summary>
    public class PyNonLocalStatMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Sequence matcher over PyName elements.
        /// </summary>
        private ISeqMatcher<PyName> NamesPropMatcher;
        
        public PyNonLocalStatMatcher(ISeqMatcher<PyName> NamesPropMatcher)
        {
            this.NamesPropMatcher = NamesPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyNonLocalStat _Compound)
            {
                var result = new MatchResult(true);
                // Like the global statement, the names are matched starting at index 0.
                var bsNames = this.NamesPropMatcher.Match(0, _Compound.Names);
                if(!bsNames.Success) return bsNames;
                result = result.Combine(bsNames);
                return result;
            } else {
                return MatchResult.Fail;
            }
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyNonLocalStat _Compound)
            {
                var paramCurrBs = currBs;
                // Each fit of the name sequence yields one result.
                foreach (var mNames in this.NamesPropMatcher.MultiMatch(0, _Compound.Names, paramCurrBs, ctxt)){
                    paramCurrBs = mNames;
                    yield return paramCurrBs;
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyNonLocalStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Names` :");
            this.NamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Type-only matcher for pass statements.
    /// </summary>
    public class PyPassMatcher : BaseTypeMatcher
    {
        
        public PyPassMatcher()
        {
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyPass _Compound)
            {
                return new MatchResult(true);
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// One unchanged binding state for a pass node, none otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyPass _Compound)
            {
                yield return currBs;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyPass _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a return statement whose value is an optional compound.
    /// </summary>
    public class PyReturnMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Option for the returned expressions. Specified must agree with whether the node has a
        /// value.
        /// </summary>
        private OptionMatcher StarExprsPropMatcher;
        
        public PyReturnMatcher(OptionMatcher StarExprsPropMatcher)
        {
            this.StarExprsPropMatcher = StarExprsPropMatcher;
        }
        
        /// <summary>
        /// A bare return matches only a pattern with no StarExprs matcher. A return with a value
        /// matches only a pattern that specifies one.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyReturn _Compound)
            {
                var result = new MatchResult(true);
                IMatchResult bsStarExprs;
                // The optional value is a compound, so MatchCompound is used here instead of
                // MatchAtom.
                if (_Compound.StarExprs.HasValue && this.StarExprsPropMatcher.Specified){
                    bsStarExprs = this.StarExprsPropMatcher.Matcher.MatchCompound(_Compound.StarExprs.Value);
                } else if (!_Compound.StarExprs.HasValue && !this.StarExprsPropMatcher.Specified){
                    bsStarExprs = new MatchResult(true);
                } else {
                    bsStarExprs = MatchResult.Fail;
                }

                if (!bsStarExprs.Success) {
                    return bsStarExprs;
                }
                // On success, the option's bindings are folded into the fresh result before it is
                // returned.
                result = result.Combine(bsStarExprs);
                return result;
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Yields each binding from the StarExprs matcher, or the incoming state once when both
        /// sides lack a value.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PyReturn _Compound)
            {
                var paramCurrBs = currBs;
                System.Collections.Generic.IEnumerable<IMatchResult> enumerable4;
                if (_Compound.StarExprs.HasValue && this.StarExprsPropMatcher.Specified){
                    enumerable4 = this.StarExprsPropMatcher.Matcher.MultiMatchCompound(_Compound.StarExprs.Value, paramCurrBs, ctxt);
                } else {
                    // One side has a value and the other does not, so the enumeration ends empty.
                    if (_Compound.StarExprs.HasValue || this.StarExprsPropMatcher.Specified){
                        yield break;
                    }
                    enumerable4 = MatchResult.SingleElementSequence(paramCurrBs);
                }

                foreach (var m in enumerable4){
                    paramCurrBs = m;
                    yield return paramCurrBs;
                }
            }
        }
        
        /// <summary>
        /// Produces "(PyReturn _: ((@`_.StarExprs` :…)))". The option matcher writes its own text
        /// inside the clause.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyReturn _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StarExprs` :");
            this.StarExprsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a simple statement line: a sequence of small statements followed by an optional
    /// semicolon.
    /// </summary>
    public class PySimpleStatMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Sequence matcher over the line's PySmallStat elements.
        /// </summary>
        private ISeqMatcher<PySmallStat> SmallStatsPropMatcher;
        
        /// <summary>
        /// Option for the trailing semicolon atom.
        /// </summary>
        private OptionMatcher SemiColonPropMatcher;
        
        public PySimpleStatMatcher(ISeqMatcher<PySmallStat> SmallStatsPropMatcher, OptionMatcher SemiColonPropMatcher)
        {
            this.SmallStatsPropMatcher = SmallStatsPropMatcher;
            this.SemiColonPropMatcher = SemiColonPropMatcher;
        }
        
        /// <summary>
        /// Checks the sequence first and then the semicolon. A line ending in ";" fails against a
        /// pattern that does not specify a semicolon matcher.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PySimpleStat _Compound)
            {
                var result = new MatchResult(true);
                // The small statements are matched from index 0.
                var bsSmallStats = this.SmallStatsPropMatcher.Match(0, _Compound.SmallStats);
                if(!bsSmallStats.Success) return bsSmallStats;
                result = result.Combine(bsSmallStats);
                IMatchResult bsSemiColon;
                if (_Compound.SemiColon.HasValue && this.SemiColonPropMatcher.Specified){
                    bsSemiColon = this.SemiColonPropMatcher.Matcher.MatchAtom(_Compound.SemiColon.Value);
                } else if (!_Compound.SemiColon.HasValue && !this.SemiColonPropMatcher.Specified){
                    bsSemiColon = new MatchResult(true);
                } else {
                    bsSemiColon = MatchResult.Fail;
                }

                if (!bsSemiColon.Success) {
                    return bsSemiColon;
                }
                result = result.Combine(bsSemiColon);
                return result;
            } else {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Each sequence binding is extended by the semicolon check; every surviving combination is
        /// yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if(compound is PySimpleStat _Compound)
            {
                var paramCurrBs = currBs;
                foreach (var mSmallStats in this.SmallStatsPropMatcher.MultiMatch(0, _Compound.SmallStats, paramCurrBs, ctxt)){
                    System.Collections.Generic.IEnumerable<IMatchResult> enumerable4;
                    paramCurrBs = mSmallStats;
                    // The semicolon is matched with MultiMatchAtom and starts from the state
                    // produced by the sequence.
                    if (_Compound.SemiColon.HasValue && this.SemiColonPropMatcher.Specified){
                        enumerable4 = this.SemiColonPropMatcher.Matcher.MultiMatchAtom(_Compound.SemiColon.Value, paramCurrBs, ctxt);
                    } else if (!_Compound.SemiColon.HasValue && !this.SemiColonPropMatcher.Specified){
                        enumerable4 = MatchResult.SingleElementSequence(paramCurrBs);
                    } else {
                        // The semicolon presence check does not depend on the sequence binding, so
                        // leaving the loop here yields no results for this node.
                        break;
                    }
                    foreach (var m in enumerable4){
                        paramCurrBs = m;
                        yield return paramCurrBs;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the SmallStats clause and the SemiColon clause joined by "&amp;".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PySimpleStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SmallStats` :");
            this.SmallStatsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SemiColon` :");
            this.SemiColonPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    public partial class PyStarExprsMatcher : BaseTypeMatcher
    {
        
        /// <summary>
        /// Sequence matcher over the PyStarExpr elements of a star-expression list.
        /// </summary>
        private ISeqMatcher<PyStarExpr> StarExprsPropMatcher;
        
        /// <summary>
        /// Option for the trailing comma. Specified tells whether the pattern expects it.
        /// </summary>
        private OptionMatcher CommaPropMatcher;
        
        /// <summary>
        /// Stores both property matchers; the match and pattern methods are defined elsewhere in
        /// this partial class.
        /// </summary>
        public PyStarExprsMatcher(ISeqMatcher<PyStarExpr> StarExprsPropMatcher, OptionMatcher CommaPropMatcher)
        {
            this.StarExprsPropMatcher = StarExprsPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
        }
    }
}
