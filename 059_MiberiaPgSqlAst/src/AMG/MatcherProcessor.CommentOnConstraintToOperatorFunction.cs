/*
 * Nested matcher classes decide whether an AST compound is one particular node type and whether
 * each of its properties satisfies a sub-matcher passed in at construction. Match checks the
 * properties in a fixed order, returns the first failing result and otherwise folds each success
 * into one result with Combine. MultiMatchCompound threads the incoming result through nested
 * loops, one per property, so each value the innermost sub-matcher yields was built on what the
 * earlier properties produced; a node of another type yields nothing. GenerateMatchinePattern
 * writes a textual pattern in which each property's sub-matcher appends its own part.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast.AMG;

namespace Miberia.Pg.Sql.Ast.AMG
{
    #pragma warning disable
    #pragma warning disable
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    public partial class PgCommentOnConstraintMatcher : BaseTypeMatcher
    {
    /// <summary>
    /// Writes the pattern for a PgCommentOnConstraint node as three property clauses joined by
    /// &amp;, in the order ConstraintName, Domain, Target. Each clause names the property as
    /// @`_.Prop` and lets that property's sub-matcher append its own text. Of the three closing
    /// parentheses at the end, the first closes the Target clause, the second closes the ': ('
    /// group and the third closes the outer group opened first.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        // The clauses below refer to the node through the _ introduced here, as in
        // @`_.ConstraintName`.
        builder.Append("PgCommentOnConstraint _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.ConstraintName` :");
        
        
        
        ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        // The & between clauses requires every property clause to hold, matching the order in
        // which the property matchers are listed.
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.Domain` :");
        
        
        
        DomainPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.Target` :");
        
        
        
        TargetPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Matches PgCommentOnEvent nodes on their single ObjectName property, a compound checked by
    /// the sub-matcher given to the constructor.
    /// </summary>
    public class PgCommentOnEventMatcher : BaseTypeMatcher
    {
    IMatcher ObjectNamePropMatcher;

    
    public PgCommentOnEventMatcher(IMatcher ObjectNamePropMatcher)
        : base()
    {
        
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
    }
    
    /// <summary>
    /// Any other node type gets MatchResult.Fail. Otherwise a failing ObjectName result is returned
    /// as it is, and a passing one is combined into a fresh success.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnEvent) {
        
        var @this = (PgCommentOnEvent)compound;
        // Starting from a plain success gives Combine a base to fold each passing property result
        // into.
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        
        matchRes = ObjectNamePropMatcher.MatchCompound(@this.ObjectName);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        
        return baseResult;
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// Yields one result for each way ObjectName can match on top of currBs. An empty sequence
    /// means no match, and this includes a node of another type, since the method then ends without
    /// yielding.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnEvent) {
        
        var @this = (PgCommentOnEvent)compound;
        IMatchResult b = currBs;
        // Each yielded value is the sub-matcher's own result, produced from currBs, so bindings
        // made before this node are carried along by that sub-matcher.
        foreach (var b1 in ObjectNamePropMatcher.MultiMatchCompound(@this.ObjectName, b, ctxt)) {
            b = b1;
            yield return b;
        }
        } 
    }
    
    /// <summary>
    /// Only one property clause is written, so no &amp; appears in the pattern for this type.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnEvent _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.ObjectName` :");
        
        
        
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Matches PgCommentOnForeign nodes on Keyword (an atom), the optional Wrapper and ObjectName
    /// (a compound), checked in that order.
    /// </summary>
    public class PgCommentOnForeignMatcher : BaseTypeMatcher
    {
    IMatcher KeywordPropMatcher;

    /// <summary>
    /// Specified tells whether the pattern expects a Wrapper at all; its inner Matcher is used only
    /// when both the pattern and the node have one.
    /// </summary>
    OptionMatcher WrapperPropMatcher;

    IMatcher ObjectNamePropMatcher;

    
    public PgCommentOnForeignMatcher(IMatcher KeywordPropMatcher, OptionMatcher WrapperPropMatcher, IMatcher ObjectNamePropMatcher)
        : base()
    {
        
        this.KeywordPropMatcher = KeywordPropMatcher;
        this.WrapperPropMatcher = WrapperPropMatcher;
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnForeign) {
        
        var @this = (PgCommentOnForeign)compound;
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        // Keyword is an atom, so it goes through MatchAtom; a failure here returns before Wrapper
        // or ObjectName are examined.
        matchRes = KeywordPropMatcher.MatchAtom(@this.Keyword);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        
        // The optional Wrapper passes only when presence agrees. Present and Specified runs the
        // inner matcher on the value cast to Atom; absent and not Specified is an automatic
        // success; either mismatch fails, e.g. a Wrapper present while the pattern leaves it
        // unspecified.
        if(@this.Wrapper.HasValue && WrapperPropMatcher.Specified) {
        matchRes = WrapperPropMatcher.Matcher.MatchAtom((Atom)@this.Wrapper.Value);
        } else if(!@this.Wrapper.HasValue && !WrapperPropMatcher.Specified) {
        matchRes = new MatchResult(true);
        } else {
        matchRes = MatchResult.Fail;
        }
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        // ObjectName is reached only after Keyword and Wrapper both passed, so its result is the
        // last one combined.
        matchRes = ObjectNamePropMatcher.MatchCompound(@this.ObjectName);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        return baseResult;
        
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// Nested loops form a cross product: for each Keyword result, each Wrapper result built from
    /// it, then each ObjectName result built from that is yielded. For example, 2 Keyword results
    /// with 1 Wrapper result each and 3 ObjectName results each give 6 yields.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnForeign) {
        
        var @this = (PgCommentOnForeign)compound;
        IMatchResult b = currBs;
        
        
        
        foreach (var b1 in KeywordPropMatcher.MultiMatchAtom(@this.Keyword, b, ctxt))
        {
        
        b = b1;
        
        IEnumerable<IMatchResult> bs0;
        
        // Same presence rule as in Match, but here a passing Wrapper produces a sequence of
        // results instead of one.
        if(@this.Wrapper.HasValue && WrapperPropMatcher.Specified) {
        bs0 = WrapperPropMatcher.Matcher.MultiMatchAtom((Atom)@this.Wrapper.Value, b, ctxt);
        } else if(!@this.Wrapper.HasValue && !WrapperPropMatcher.Specified) {
        // When neither side has a Wrapper, the current result passes through as a one-element
        // sequence so the ObjectName loop still runs once.
        bs0 = MatchResult.SingleElementSequence(b);
        } else {
        // A presence mismatch ends the whole enumeration rather than just this Keyword
        // alternative. The test does not depend on b, so no later Keyword result could pass it
        // either.
        yield break;
        }
        
        foreach (var b2 in bs0) {
        
        // b is rebound before the inner call so ObjectName is matched against the bindings of this
        // particular Wrapper result.
        b = b2;
        
        foreach (var b3 in ObjectNamePropMatcher.MultiMatchCompound(@this.ObjectName, b, ctxt)) {
            b = b3;
            yield return b;
        }
        
        }
        
        }
        } 
    }
    
    /// <summary>
    /// Writes three clauses for Keyword, Wrapper and ObjectName. The Wrapper clause comes from the
    /// OptionMatcher itself, so the text for an expected or an absent Wrapper is decided there.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnForeign _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.Keyword` :");
        
        
        
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.Wrapper` :");
        
        
        
        WrapperPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.ObjectName` :");
        
        
        
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Matches PgCommentOnLanguage nodes on the optional Procedural value and then the compound
    /// ObjectName.
    /// </summary>
    public class PgCommentOnLanguageMatcher : BaseTypeMatcher
    {
    /// <summary>
    /// As with other options, Specified says whether the pattern expects Procedural, and Matcher
    /// checks the value when it does.
    /// </summary>
    OptionMatcher ProceduralPropMatcher;

    IMatcher ObjectNamePropMatcher;

    
    public PgCommentOnLanguageMatcher(OptionMatcher ProceduralPropMatcher, IMatcher ObjectNamePropMatcher)
        : base()
    {
        
        this.ProceduralPropMatcher = ProceduralPropMatcher;
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnLanguage) {
        
        var @this = (PgCommentOnLanguage)compound;
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        
        // Procedural passes only when node and pattern agree on its presence. For example,
        // Procedural absent while Specified is true fails before ObjectName is tried.
        if(@this.Procedural.HasValue && ProceduralPropMatcher.Specified) {
        matchRes = ProceduralPropMatcher.Matcher.MatchAtom((Atom)@this.Procedural.Value);
        } else if(!@this.Procedural.HasValue && !ProceduralPropMatcher.Specified) {
        matchRes = new MatchResult(true);
        } else {
        matchRes = MatchResult.Fail;
        }
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        // Reached only when the Procedural check succeeded, so a failure here is the first and
        // only failure reported.
        matchRes = ObjectNamePropMatcher.MatchCompound(@this.ObjectName);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        return baseResult;
        
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// For each result from the Procedural step, yields every ObjectName result built on it.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnLanguage) {
        
        var @this = (PgCommentOnLanguage)compound;
        IMatchResult b = currBs;
        
        IEnumerable<IMatchResult> bs0;
        
        if(@this.Procedural.HasValue && ProceduralPropMatcher.Specified) {
        bs0 = ProceduralPropMatcher.Matcher.MultiMatchAtom((Atom)@this.Procedural.Value, b, ctxt);
        } else if(!@this.Procedural.HasValue && !ProceduralPropMatcher.Specified) {
        // With no Procedural on either side, the incoming result is forwarded once so ObjectName
        // still gets matched.
        bs0 = MatchResult.SingleElementSequence(b);
        } else {
        // A presence mismatch ends the enumeration before anything is yielded.
        yield break;
        }
        
        foreach (var b1 in bs0) {
        
        // ObjectName matching starts from the bindings of this Procedural result, not from currBs.
        b = b1;
        
        foreach (var b2 in ObjectNamePropMatcher.MultiMatchCompound(@this.ObjectName, b, ctxt)) {
            b = b2;
            yield return b;
        }
        
        }
        } 
    }
    
    /// <summary>
    /// The Procedural clause text is left to the OptionMatcher, which writes it for both the
    /// expected and the absent case.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnLanguage _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.Procedural` :");
        
        
        
        ProceduralPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.ObjectName` :");
        
        
        
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Matches PgCommentOnLargeObject nodes on LargeObjectOID alone, an atom checked by the
    /// sub-matcher given to the constructor.
    /// </summary>
    public class PgCommentOnLargeObjectMatcher : BaseTypeMatcher
    {
    IMatcher LargeObjectOIDPropMatcher;

    
    public PgCommentOnLargeObjectMatcher(IMatcher LargeObjectOIDPropMatcher)
        : base()
    {
        
        this.LargeObjectOIDPropMatcher = LargeObjectOIDPropMatcher;
    }
    
    /// <summary>
    /// A failing LargeObjectOID result is returned unchanged; a passing one is combined into a
    /// fresh success, and any other node type fails.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnLargeObject) {
        
        var @this = (PgCommentOnLargeObject)compound;
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        matchRes = LargeObjectOIDPropMatcher.MatchAtom(@this.LargeObjectOID);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        
        return baseResult;
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// Yields each LargeObjectOID atom match built on currBs, and nothing for another node type.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnLargeObject) {
        
        var @this = (PgCommentOnLargeObject)compound;
        IMatchResult b = currBs;
        foreach (var b1 in LargeObjectOIDPropMatcher.MultiMatchAtom(@this.LargeObjectOID, b, ctxt)) {
            b = b1;
            yield return b;
        }
        } 
    }
    
    /// <summary>
    /// A single clause for LargeObjectOID, so the pattern contains no &amp;.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnLargeObject _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.LargeObjectOID` :");
        
        
        
        LargeObjectOIDPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Matches PgCommentOnObject nodes on the atom Keyword and then the compound ObjectName.
    /// </summary>
    public class PgCommentOnObjectMatcher : BaseTypeMatcher
    {
    IMatcher KeywordPropMatcher;

    IMatcher ObjectNamePropMatcher;

    
    public PgCommentOnObjectMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
        : base()
    {
        
        this.KeywordPropMatcher = KeywordPropMatcher;
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
    }
    
    /// <summary>
    /// Keyword is checked first; if it fails, ObjectName is never matched and the Keyword result is
    /// returned.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnObject) {
        
        var @this = (PgCommentOnObject)compound;
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        matchRes = KeywordPropMatcher.MatchAtom(@this.Keyword);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        matchRes = ObjectNamePropMatcher.MatchCompound(@this.ObjectName);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        return baseResult;
        
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// For every Keyword result, yields every ObjectName result built on it; a Keyword result with
    /// no ObjectName match contributes nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnObject) {
        
        var @this = (PgCommentOnObject)compound;
        IMatchResult b = currBs;
        
        foreach (var b1 in KeywordPropMatcher.MultiMatchAtom(@this.Keyword, b, ctxt))
        {
        
        b = b1;
        
        foreach (var b2 in ObjectNamePropMatcher.MultiMatchCompound(@this.ObjectName, b, ctxt)) {
            b = b2;
            yield return b;
        }
        
        }
        } 
    }
    
    /// <summary>
    /// Writes the Keyword and ObjectName clauses joined by &amp;, in the same order Match checks
    /// them.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnObject _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.Keyword` :");
        
        
        
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.ObjectName` :");
        
        
        
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Matches PgCommentOnObjectOn nodes on Keyword (an atom), then ObjectName and TableName (both
    /// compounds).
    /// </summary>
    public class PgCommentOnObjectOnMatcher : BaseTypeMatcher
    {
    IMatcher KeywordPropMatcher;

    IMatcher ObjectNamePropMatcher;

    IMatcher TableNamePropMatcher;

    
    public PgCommentOnObjectOnMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher TableNamePropMatcher)
        : base()
    {
        
        this.KeywordPropMatcher = KeywordPropMatcher;
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
        this.TableNamePropMatcher = TableNamePropMatcher;
    }
    
    /// <summary>
    /// Checks the three properties in order and returns the first failing result; only when all
    /// pass is the combined result returned.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnObjectOn) {
        
        var @this = (PgCommentOnObjectOn)compound;
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        matchRes = KeywordPropMatcher.MatchAtom(@this.Keyword);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        matchRes = ObjectNamePropMatcher.MatchCompound(@this.ObjectName);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        matchRes = TableNamePropMatcher.MatchCompound(@this.TableName);
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        return baseResult;
        
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// Three nested loops, one per property, yield every combination. If a given ObjectName result
    /// finds no TableName match, the loop simply moves on to the next ObjectName or Keyword result.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnObjectOn) {
        
        var @this = (PgCommentOnObjectOn)compound;
        IMatchResult b = currBs;
        
        foreach (var b1 in KeywordPropMatcher.MultiMatchAtom(@this.Keyword, b, ctxt))
        {
        
        b = b1;
        
        foreach (var b2 in ObjectNamePropMatcher.MultiMatchCompound(@this.ObjectName, b, ctxt))
        {
        
        b = b2;
        
        foreach (var b3 in TableNamePropMatcher.MultiMatchCompound(@this.TableName, b, ctxt)) {
            b = b3;
            yield return b;
        }
        
        }
        
        }
        } 
    }
    
    /// <summary>
    /// Writes three clauses joined by &amp;, for Keyword, ObjectName and TableName in that order.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnObjectOn _");
        
        builder.Append(": (");
        builder.Append("(");
        
        builder.Append("@`_.Keyword` :");
        
        
        
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.ObjectName` :");
        
        
        
        ObjectNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        
        builder.Append("@`_.TableName` :");
        
        
        
        TableNamePropMatcher.GenerateMatchinePattern(builder);
        
        
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
    }
    }

    /// <summary>
    /// Has no sub-matchers, so any PgCommentOnOperator node matches by its type alone.
    /// </summary>
    public class PgCommentOnOperatorMatcher : BaseTypeMatcher
    {
    
    public PgCommentOnOperatorMatcher()
        : base()
    {
        
    }
    
    /// <summary>
    /// Returns a fresh success for a PgCommentOnOperator node with no property checks, and
    /// MatchResult.Fail otherwise.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnOperator) {
        
        var @this = (PgCommentOnOperator)compound;
        IMatchResult baseResult = new MatchResult(true);
        return baseResult;
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// Yields currBs unchanged exactly once for a matching node and nothing otherwise, so it adds
    /// no bindings of its own.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnOperator) {
        
        var @this = (PgCommentOnOperator)compound;
        IMatchResult b = currBs;
        yield return b;
        } 
    }
    
    /// <summary>
    /// The pattern names only the type, without the ': (' group of property clauses the other
    /// matchers write.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
        builder.Append("(");
        
        
        
        builder.Append("PgCommentOnOperator _");
        
        builder.Append(")");
    }
    }

    public partial class PgCommentOnOperatorFunctionMatcher : BaseTypeMatcher
    {
    /// <summary>
    /// Each property is held by a ChoiceMatcher whose Kind says which alternative the pattern
    /// expects: Kind 1 is matched as a compound through Value1, Kind 2 as an atom through Value2.
    /// </summary>
    ChoiceMatcher ObjectNamePropMatcher;

    ChoiceMatcher TypeOrNonePropMatcher;

    ChoiceMatcher TypeOrNone2PropMatcher;

    
    public PgCommentOnOperatorFunctionMatcher(ChoiceMatcher ObjectNamePropMatcher, ChoiceMatcher TypeOrNonePropMatcher, ChoiceMatcher TypeOrNone2PropMatcher)
        : base()
    {
        
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
        this.TypeOrNonePropMatcher = TypeOrNonePropMatcher;
        this.TypeOrNone2PropMatcher = TypeOrNone2PropMatcher;
    }
    
    /// <summary>
    /// Checks ObjectName, TypeOrNone and TypeOrNone2 in that order, returning at the first failure
    /// and combining each success.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
        if(compound is PgCommentOnOperatorFunction) {
        
        var @this = (PgCommentOnOperatorFunction)compound;
        IMatchResult baseResult = new MatchResult(true);
        
        IMatchResult matchRes;
        
        // A choice property matches only when the node's Kind equals the matcher's Kind; then Kind
        // 1 sends Value1 to MatchCompound and Kind 2 casts Value2 to Atom for MatchAtom. Any other
        // Kind fails even when both sides agree. For example, node Kind 2 against matcher Kind 1
        // fails without calling the inner matcher.
        if(@this.ObjectName.Kind == ObjectNamePropMatcher.Kind) {
        if(@this.ObjectName.Kind == 1) {
        matchRes = ObjectNamePropMatcher.Matcher.MatchCompound(@this.ObjectName.Value1);
        } else if(@this.ObjectName.Kind == 2) {
        matchRes = ObjectNamePropMatcher.Matcher.MatchAtom((Atom)@this.ObjectName.Value2);
        } else {
        matchRes = MatchResult.Fail;
        }
        } else {
        matchRes = MatchResult.Fail;
        }
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        
        // TypeOrNone follows the same Kind rule and is combined only after ObjectName has passed.
        if(@this.TypeOrNone.Kind == TypeOrNonePropMatcher.Kind) {
        if(@this.TypeOrNone.Kind == 1) {
        matchRes = TypeOrNonePropMatcher.Matcher.MatchCompound(@this.TypeOrNone.Value1);
        } else if(@this.TypeOrNone.Kind == 2) {
        matchRes = TypeOrNonePropMatcher.Matcher.MatchAtom((Atom)@this.TypeOrNone.Value2);
        } else {
        matchRes = MatchResult.Fail;
        }
        } else {
        matchRes = MatchResult.Fail;
        }
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        
        // TypeOrNone2 uses the same rule again; its result is the last combined before the total
        // is returned.
        if(@this.TypeOrNone2.Kind == TypeOrNone2PropMatcher.Kind) {
        if(@this.TypeOrNone2.Kind == 1) {
        matchRes = TypeOrNone2PropMatcher.Matcher.MatchCompound(@this.TypeOrNone2.Value1);
        } else if(@this.TypeOrNone2.Kind == 2) {
        matchRes = TypeOrNone2PropMatcher.Matcher.MatchAtom((Atom)@this.TypeOrNone2.Value2);
        } else {
        matchRes = MatchResult.Fail;
        }
        } else {
        matchRes = MatchResult.Fail;
        }
        
        if(!matchRes.Success) {
            return matchRes;
        }
        
        baseResult = baseResult.Combine(matchRes);
        
        return baseResult;
        
        } else {
        
        return MatchResult.Fail;
        }
    }
    
    /// <summary>
    /// Three nested loops over the choice properties yield each combination of results, with b
    /// rebound at each level so every property is matched against the bindings of the one before
    /// it.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        if(compound is PgCommentOnOperatorFunction) {
        
        var @this = (PgCommentOnOperatorFunction)compound;
        IMatchResult b = currBs;
        
        
        
        // The Kind comparison happens before any inner matcher is called, so a mismatch produces
        // no results at all.
        if(@this.ObjectName.Kind == ObjectNamePropMatcher.Kind) {
        IEnumerable<IMatchResult> bs0;
        
        if(@this.ObjectName.Kind == 1) {
        bs0 = ObjectNamePropMatcher.Matcher.MultiMatchCompound(@this.ObjectName.Value1, b, ctxt);
        } else if(@this.ObjectName.Kind == 2) {
        bs0 = ObjectNamePropMatcher.Matcher.MultiMatchAtom((Atom)@this.ObjectName.Value2, b, ctxt);
        } else {
        // A Kind other than 1 or 2 ends the enumeration at once.
        yield break;
        }
        
        foreach (var b1 in bs0)
        {
        
        b = b1;
        
        
        
        if(@this.TypeOrNone.Kind == TypeOrNonePropMatcher.Kind) {
        IEnumerable<IMatchResult> bs1;
        
        if(@this.TypeOrNone.Kind == 1) {
        bs1 = TypeOrNonePropMatcher.Matcher.MultiMatchCompound(@this.TypeOrNone.Value1, b, ctxt);
        } else if(@this.TypeOrNone.Kind == 2) {
        bs1 = TypeOrNonePropMatcher.Matcher.MultiMatchAtom((Atom)@this.TypeOrNone.Value2, b, ctxt);
        } else {
        // Same rule for TypeOrNone; ending here also drops every remaining ObjectName result,
        // which cannot change the outcome because the Kind test does not depend on b.
        yield break;
        }
        
        foreach (var b2 in bs1)
        {
        
        b = b2;
        
        
        
        // Tested inside the TypeOrNone loop, but the comparison uses only the node and the
        // matcher, so its outcome is the same on every pass.
        if(@this.TypeOrNone2.Kind == TypeOrNone2PropMatcher.Kind) {
        IEnumerable<IMatchResult> bs2;
        
        if(@this.TypeOrNone2.Kind == 1) {
        bs2 = TypeOrNone2PropMatcher.Matcher.MultiMatchCompound(@this.TypeOrNone2.Value1, b, ctxt);
        } else if(@this.TypeOrNone2.Kind == 2) {
        bs2 = TypeOrNone2PropMatcher.Matcher.MultiMatchAtom((Atom)@this.TypeOrNone2.Value2, b, ctxt);
        } else {
        yield break;
        }
        
        // Each yielded value was built through all three properties in order, starting from
        // currBs.
        foreach (var b3 in bs2) {
            b = b3;
            yield return b;
        }
        
        } else {
        // A Kind mismatch on TypeOrNone2 stops the whole enumeration, including every pending
        // ObjectName and TypeOrNone result, since no other alternative could pass the same test.
        yield break;
        }
        
        }
        
        } else {
        // A Kind mismatch on TypeOrNone likewise ends enumeration instead of trying the next
        // ObjectName result.
        yield break;
        }
        
        }
        }
        } 
    }
    
    }
    }

    #pragma warning restore
}
