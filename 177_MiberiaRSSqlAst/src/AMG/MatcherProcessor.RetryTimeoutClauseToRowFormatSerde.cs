/*
 * Defines one pattern matcher per SQL syntax-tree node type, each nested in MatcherProcessor and
 * built from sub-matchers for that node's properties. Match checks the node's runtime type, then
 * tests the properties in declaration order; it returns the first failing property result as it
 * is, and otherwise folds every property result into one with Combine. MultiMatchCompound is a
 * lazy backtracking search: it threads the incoming binding state currBs through each property's
 * sub-matcher in turn, feeds every result of one property into the next, and yields each complete
 * combination. GenerateMatchinePattern writes the same structure as text: a type name followed by
 * property patterns joined with &.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.RS.Sql.Ast.AMG {
public abstract partial class MatcherProcessor : BaseMatcherProcessor {

public partial class RSMaxBatchSizeClauseMatcher : BaseTypeMatcher {
    
    /// <summary>
    /// Lazily yields every way Size and then DataUnit can match. A node of any other type leaves
    /// the iterator without a yield, so the caller sees an empty sequence rather than a failure
    /// object.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSMaxBatchSizeClause) {
                var _ = (RSMaxBatchSizeClause)compound;
                // Size is matched first, starting from currBs. Each Size result becomes the
                // starting state for the DataUnit match, so bindings made on Size are visible
                // while DataUnit is matched.
                var aux1 = SizePropMatcher.MultiMatchCompound(_.Size, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    // DataUnit is optional on both sides. A present value is matched only against
                    // a specified option. An absent value with no option passes the current state
                    // through as a one-element sequence. Any other pairing gives null: for
                    // example, a DataUnit that is present while the option is unspecified.
                    var aux2 = _.DataUnit.HasValue && DataUnitPropMatcher.Specified ? DataUnitPropMatcher.Matcher.MultiMatchAtom(_.DataUnit.Value, intermResult, ctxt)
                        : !_.DataUnit.HasValue && !DataUnitPropMatcher.Specified ? MatchResult.SingleElementSequence(intermResult)
                        : null;
                    // The null case depends only on the node and the option, not on the current
                    // Size result, so every later Size result would also give null. Breaking here
                    // ends the whole sequence with no further yields.
                    if (aux2 == null)
                        break;
                    // Each DataUnit result already includes the Size bindings it started from, so
                    // it is a complete match of the clause.
                    foreach (var intermResult3 in aux2) {
                        intermResult = intermResult3;
                        yield return intermResult;
                    }
                }
            }
    }
    /// <summary>
    /// With sub-patterns S and D, this writes (RSMaxBatchSizeClause _: ((@`_.Size`
    /// :S)&amp;(@`_.DataUnit` :D))). The sub-pattern text follows the colon directly.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSMaxBatchSizeClause _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Size` :");
            SizePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The & joins property patterns, in the same order in which the matching methods test
            // the properties.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DataUnit` :");
            DataUnitPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// Matches an RSRetryTimeoutClause node by its single Milliseconds property, which is checked by
/// the sub-matcher passed to the constructor.
/// </summary>
public class RSRetryTimeoutClauseMatcher : BaseTypeMatcher {
    readonly IMatcher MillisecondsPropMatcher;
    
    public RSRetryTimeoutClauseMatcher(IMatcher MillisecondsPropMatcher) {
        this.MillisecondsPropMatcher = MillisecondsPropMatcher;
    }
    
    /// <summary>
    /// Returns MatchResult.Fail for any other node type. For the right type, the result is the
    /// Milliseconds result combined onto an initial success.
    /// </summary>
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSRetryTimeoutClause) {
                var _ = (RSRetryTimeoutClause)compound;
                intermResult = new MatchResult(true);
                
                    var milli_match = MillisecondsPropMatcher.MatchCompound(_.Milliseconds);
                    // A failing property result is returned directly rather than MatchResult.Fail,
                    // so the caller receives the sub-matcher's own failure result.
                    if (!milli_match.Success)
                        return milli_match;
                    // Combine is reached only after the property has succeeded, so a failure never
                    // gets merged into the running result.
                    intermResult = intermResult.Combine(milli_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    /// <summary>
    /// Nothing runs until the sequence is enumerated. Each result of the Milliseconds sub-matcher,
    /// started from currBs, is yielded unchanged; a node of another type yields nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSRetryTimeoutClause) {
                var _ = (RSRetryTimeoutClause)compound;
                var aux1 = MillisecondsPropMatcher.MultiMatchCompound(_.Milliseconds, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    yield return intermResult;
                }
            }
    }
    /// <summary>
    /// With sub-pattern M, this writes (RSRetryTimeoutClause _: ((@`_.Milliseconds` :M))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSRetryTimeoutClause _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Milliseconds` :");
            MillisecondsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// Matches an RSSageMakerClause node by its Endpoint property. Unlike the compound properties
/// around it, Endpoint goes through the atom entry points MatchAtom and MultiMatchAtom.
/// </summary>
public class RSSageMakerClauseMatcher : BaseTypeMatcher {
    readonly IMatcher EndpointPropMatcher;
    
    public RSSageMakerClauseMatcher(IMatcher EndpointPropMatcher) {
        this.EndpointPropMatcher = EndpointPropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSSageMakerClause) {
                var _ = (RSSageMakerClause)compound;
                intermResult = new MatchResult(true);
                
                    // Endpoint is matched as an atom value rather than as a syntax-tree node, so
                    // the sub-matcher given here must handle atoms.
                    var endpoint_match = EndpointPropMatcher.MatchAtom(_.Endpoint);
                    if (!endpoint_match.Success)
                        return endpoint_match;
                    intermResult = intermResult.Combine(endpoint_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSSageMakerClause) {
                var _ = (RSSageMakerClause)compound;
                // The atom multi-match also starts from currBs. Its results are yielded in order,
                // and each one carries the bindings made for Endpoint.
                var aux1 = EndpointPropMatcher.MultiMatchAtom(_.Endpoint, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    yield return intermResult;
                }
            }
    }
    /// <summary>
    /// With sub-pattern E, this writes (RSSageMakerClause _: ((@`_.Endpoint` :E))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSSageMakerClause _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Endpoint` :");
            EndpointPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// A leaf matcher with no property sub-matchers: a node matches purely by its type, and the
/// constructor has nothing to store.
/// </summary>
public class RSMlFuncLanguageNameMatcher : BaseTypeMatcher {
    
    public RSMlFuncLanguageNameMatcher() {
        
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSMlFuncLanguageName) {
                // The cast result is never read; the type test alone decides the outcome.
                var _ = (RSMlFuncLanguageName)compound;
                intermResult = new MatchResult(true);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSMlFuncLanguageName) {
                var _ = (RSMlFuncLanguageName)compound;
                // Yields the incoming state once, unchanged, because there are no properties to
                // bind. A node of another type yields nothing.
                yield return intermResult;
            }
    }
    /// <summary>
    /// Leaf patterns have no property list, so the whole pattern is (RSMlFuncLanguageName _).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSMlFuncLanguageName _");
        builder.Append(")");
    }
}


/// <summary>
/// Matches an RSModelBindingProperty node by its Name and Value, both as compound nodes, with Name
/// always tested before Value.
/// </summary>
public class RSModelBindingPropertyMatcher : BaseTypeMatcher {
    readonly IMatcher NamePropMatcher;
    readonly IMatcher ValuePropMatcher;
    
    public RSModelBindingPropertyMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher) {
        this.NamePropMatcher = NamePropMatcher;
        this.ValuePropMatcher = ValuePropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSModelBindingProperty) {
                var _ = (RSModelBindingProperty)compound;
                intermResult = new MatchResult(true);
                
                    // If Name fails, its failure is returned and Value's sub-matcher is never
                    // called.
                    var name_match = NamePropMatcher.MatchCompound(_.Name);
                    if (!name_match.Success)
                        return name_match;
                    intermResult = intermResult.Combine(name_match);
                    
                    // Value is reached only after Name has succeeded and been combined, so the
                    // result holds both properties' bindings.
                    var value_match = ValuePropMatcher.MatchCompound(_.Value);
                    if (!value_match.Success)
                        return value_match;
                    intermResult = intermResult.Combine(value_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    /// <summary>
    /// Enumerates every consistent Name and Value pairing, with Name as the outer loop.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSModelBindingProperty) {
                var _ = (RSModelBindingProperty)compound;
                var aux1 = NamePropMatcher.MultiMatchCompound(_.Name, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    // Value is matched again for each Name result, starting from that result. If
                    // Name yields 2 results and Value yields 3 for each of them, 6 results are
                    // yielded in total.
                    var aux2 = ValuePropMatcher.MultiMatchCompound(_.Value, intermResult, ctxt);
                    foreach (var intermResult3 in aux2) {
                        intermResult = intermResult3;
                        yield return intermResult;
                    }
                }
            }
    }
    /// <summary>
    /// With sub-patterns N and V, this writes (RSModelBindingProperty _: ((@`_.Name`
    /// :N)&amp;(@`_.Value` :V))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSModelBindingProperty _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// Matches an RSModelBindingRoutineBody node by its Properties list, using a sequence matcher typed
/// to RSModelBindingProperty elements.
/// </summary>
public class RSModelBindingRoutineBodyMatcher : BaseTypeMatcher {
    readonly ISeqMatcher<RSModelBindingProperty> PropertiesPropMatcher;
    
    public RSModelBindingRoutineBodyMatcher(ISeqMatcher<RSModelBindingProperty> PropertiesPropMatcher) {
        this.PropertiesPropMatcher = PropertiesPropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSModelBindingRoutineBody) {
                var _ = (RSModelBindingRoutineBody)compound;
                intermResult = new MatchResult(true);
                
                    // The sequence matcher starts at index 0, so the list is offered from its
                    // first element.
                    var properties_match = PropertiesPropMatcher.Match(0, _.Properties);
                    if (!properties_match.Success)
                        return properties_match;
                    intermResult = intermResult.Combine(properties_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSModelBindingRoutineBody) {
                var _ = (RSModelBindingRoutineBody)compound;
                // The multi-match also starts at index 0 from currBs. Each way the sequence
                // matcher can consume the list comes back as one result.
                var aux1 = PropertiesPropMatcher.MultiMatch(0, _.Properties, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    yield return intermResult;
                }
            }
    }
    /// <summary>
    /// The sequence matcher writes its own pattern text inside the Properties group.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSModelBindingRoutineBody _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Properties` :");
            PropertiesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// A leaf matcher: any RSDistkeyColumnAttribute node matches, because it has no properties to test.
/// </summary>
public class RSDistkeyColumnAttributeMatcher : BaseTypeMatcher {
    
    public RSDistkeyColumnAttributeMatcher() {
        
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSDistkeyColumnAttribute) {
                var _ = (RSDistkeyColumnAttribute)compound;
                intermResult = new MatchResult(true);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSDistkeyColumnAttribute) {
                var _ = (RSDistkeyColumnAttribute)compound;
                // Yields the incoming state once, unchanged, because a type match adds no
                // bindings.
                yield return intermResult;
            }
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSDistkeyColumnAttribute _");
        builder.Append(")");
    }
}


/// <summary>
/// Matches an RSEncodeColumnAttribute node by its optional EncodingKeyword. The OptionMatcher
/// records whether a keyword is expected and holds the matcher for it.
/// </summary>
public class RSEncodeColumnAttributeMatcher : BaseTypeMatcher {
    readonly OptionMatcher EncodingKeywordPropMatcher;
    
    public RSEncodeColumnAttributeMatcher(OptionMatcher EncodingKeywordPropMatcher) {
        this.EncodingKeywordPropMatcher = EncodingKeywordPropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSEncodeColumnAttribute) {
                var _ = (RSEncodeColumnAttribute)compound;
                intermResult = new MatchResult(true);
                
                    // There are four cases. Keyword present and option specified: the keyword is
                    // matched as an atom. Both absent: plain success. Keyword present without
                    // option, or option without keyword: Fail. For example, a node without a
                    // keyword against a specified option fails here.
                    var encodingKeyword_match = _.EncodingKeyword.HasValue && EncodingKeywordPropMatcher.Specified ? EncodingKeywordPropMatcher.Matcher.MatchAtom(_.EncodingKeyword.Value)
                    : !_.EncodingKeyword.HasValue && !EncodingKeywordPropMatcher.Specified ? new MatchResult(true)
                    : MatchResult.Fail;
                    // Both the Fail case and a failed atom match end the method, returning that
                    // result without Combine.
                    if (!encodingKeyword_match.Success)
                        return encodingKeyword_match;
                    intermResult = intermResult.Combine(encodingKeyword_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSEncodeColumnAttribute) {
                var _ = (RSEncodeColumnAttribute)compound;
                // Same four cases as in Match. Here a mismatch gives an empty sequence rather than
                // null, so the loop below simply yields nothing.
                var aux1 = _.EncodingKeyword.HasValue && EncodingKeywordPropMatcher.Specified ? EncodingKeywordPropMatcher.Matcher.MultiMatchAtom(_.EncodingKeyword.Value, intermResult, ctxt)
                    : !_.EncodingKeyword.HasValue && !EncodingKeywordPropMatcher.Specified ? MatchResult.SingleElementSequence(intermResult)
                    : MatchResult.EmptyEnumerable;
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    yield return intermResult;
                }
            }
    }
    /// <summary>
    /// The OptionMatcher writes its own pattern text, whether or not a keyword is specified.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSEncodeColumnAttribute _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.EncodingKeyword` :");
            EncodingKeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// Matches an RSGeneratedAsIdentityBody node by its Literal list of SqlExpr elements, using a
/// sequence matcher.
/// </summary>
public class RSGeneratedAsIdentityBodyMatcher : BaseTypeMatcher {
    readonly ISeqMatcher<SqlExpr> LiteralPropMatcher;
    
    public RSGeneratedAsIdentityBodyMatcher(ISeqMatcher<SqlExpr> LiteralPropMatcher) {
        this.LiteralPropMatcher = LiteralPropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSGeneratedAsIdentityBody) {
                var _ = (RSGeneratedAsIdentityBody)compound;
                intermResult = new MatchResult(true);
                
                    // Matching starts at index 0 of Literal; the sequence matcher decides how much
                    // of the list must match.
                    var literal_match = LiteralPropMatcher.Match(0, _.Literal);
                    if (!literal_match.Success)
                        return literal_match;
                    intermResult = intermResult.Combine(literal_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSGeneratedAsIdentityBody) {
                var _ = (RSGeneratedAsIdentityBody)compound;
                // Every way the sequence matcher can match Literal from index 0, starting from
                // currBs, is yielded in order.
                var aux1 = LiteralPropMatcher.MultiMatch(0, _.Literal, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    yield return intermResult;
                }
            }
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSGeneratedAsIdentityBody _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Literal` :");
            LiteralPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// A leaf matcher: any RSSortkeyColumnAttribute node matches by its type alone.
/// </summary>
public class RSSortkeyColumnAttributeMatcher : BaseTypeMatcher {
    
    public RSSortkeyColumnAttributeMatcher() {
        
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSSortkeyColumnAttribute) {
                var _ = (RSSortkeyColumnAttribute)compound;
                intermResult = new MatchResult(true);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSSortkeyColumnAttribute) {
                var _ = (RSSortkeyColumnAttribute)compound;
                // Yields currBs once, unchanged; a node of another type yields nothing.
                yield return intermResult;
            }
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSSortkeyColumnAttribute _");
        builder.Append(")");
    }
}


/// <summary>
/// Matches an RSRowFormat node by its single RowFormatOption, which is a compound node delegated to
/// the sub-matcher.
/// </summary>
public class RSRowFormatMatcher : BaseTypeMatcher {
    readonly IMatcher RowFormatOptionPropMatcher;
    
    public RSRowFormatMatcher(IMatcher RowFormatOptionPropMatcher) {
        this.RowFormatOptionPropMatcher = RowFormatOptionPropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSRowFormat) {
                var _ = (RSRowFormat)compound;
                intermResult = new MatchResult(true);
                
                    // RowFormatOption is matched as a compound node, so the sub-matcher sees the
                    // nested node's own type.
                    var rowFormatOption_match = RowFormatOptionPropMatcher.MatchCompound(_.RowFormatOption);
                    if (!rowFormatOption_match.Success)
                        return rowFormatOption_match;
                    intermResult = intermResult.Combine(rowFormatOption_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSRowFormat) {
                var _ = (RSRowFormat)compound;
                // Each RowFormatOption result, started from currBs, is yielded as a complete
                // match.
                var aux1 = RowFormatOptionPropMatcher.MultiMatchCompound(_.RowFormatOption, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    yield return intermResult;
                }
            }
    }
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSRowFormat _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.RowFormatOption` :");
            RowFormatOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


/// <summary>
/// Matches an RSRowFormatDelimited node by LinesOrFields, an atom, and then Delimiter, a compound
/// node.
/// </summary>
public class RSRowFormatDelimitedMatcher : BaseTypeMatcher {
    readonly IMatcher LinesOrFieldsPropMatcher;
    readonly IMatcher DelimiterPropMatcher;
    
    public RSRowFormatDelimitedMatcher(IMatcher LinesOrFieldsPropMatcher, IMatcher DelimiterPropMatcher) {
        this.LinesOrFieldsPropMatcher = LinesOrFieldsPropMatcher;
        this.DelimiterPropMatcher = DelimiterPropMatcher;
    }
    
    public override IMatchResult Match(ICompound compound) {
        IMatchResult intermResult;
        
            if (compound is RSRowFormatDelimited) {
                var _ = (RSRowFormatDelimited)compound;
                intermResult = new MatchResult(true);
                
                    // LinesOrFields goes through the atom entry point and is tested first; if it
                    // fails, Delimiter is never examined.
                    var linesOrFields_match = LinesOrFieldsPropMatcher.MatchAtom(_.LinesOrFields);
                    if (!linesOrFields_match.Success)
                        return linesOrFields_match;
                    intermResult = intermResult.Combine(linesOrFields_match);
                    
                    // Delimiter is matched as a compound node, and only after LinesOrFields has
                    // succeeded.
                    var delimiter_match = DelimiterPropMatcher.MatchCompound(_.Delimiter);
                    if (!delimiter_match.Success)
                        return delimiter_match;
                    intermResult = intermResult.Combine(delimiter_match);
                
            }
            else
            
            intermResult = MatchResult.Fail;
       return intermResult;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
        var intermResult = currBs;
            if (compound is RSRowFormatDelimited) {
                var _ = (RSRowFormatDelimited)compound;
                // LinesOrFields is the outer loop, and Delimiter is matched again for each of its
                // results. So 1 LinesOrFields result and 2 Delimiter results give 2 yields.
                var aux1 = LinesOrFieldsPropMatcher.MultiMatchAtom(_.LinesOrFields, intermResult, ctxt);
                foreach (var intermResult2 in aux1) {
                    intermResult = intermResult2;
                    var aux2 = DelimiterPropMatcher.MultiMatchCompound(_.Delimiter, intermResult, ctxt);
                    foreach (var intermResult3 in aux2) {
                        intermResult = intermResult3;
                        yield return intermResult;
                    }
                }
            }
    }
    /// <summary>
    /// With sub-patterns L and D, this writes (RSRowFormatDelimited _: ((@`_.LinesOrFields`
    /// :L)&amp;(@`_.Delimiter` :D))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder) {
        builder.Append("(");
        builder.Append("RSRowFormatDelimited _");
        builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LinesOrFields` :");
            LinesOrFieldsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Delimiter` :");
            DelimiterPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
        builder.Append(")");
        builder.Append(")");
        
    }
}


public partial class RSRowFormatSerdeMatcher : BaseTypeMatcher {
    /// <summary>
    /// SerdeName uses a plain sub-matcher, while WithSerdeProperties uses an OptionMatcher, the
    /// same present-or-absent scheme used for EncodingKeyword.
    /// </summary>
    readonly IMatcher SerdeNamePropMatcher;
    readonly OptionMatcher WithSerdePropertiesPropMatcher;
    
    /// <summary>
    /// Only stores the two sub-matchers; no matching happens at construction.
    /// </summary>
    public RSRowFormatSerdeMatcher(IMatcher SerdeNamePropMatcher, OptionMatcher WithSerdePropertiesPropMatcher) {
        this.SerdeNamePropMatcher = SerdeNamePropMatcher;
        this.WithSerdePropertiesPropMatcher = WithSerdePropertiesPropMatcher;
    }
}
}
}
