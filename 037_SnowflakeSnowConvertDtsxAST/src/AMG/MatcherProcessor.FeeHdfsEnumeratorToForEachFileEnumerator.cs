/*
 * Matchers for several DTSX enumerator node types live here. Each one first checks a compound
 * node's runtime type, then tests each of the node's properties with a sub-matcher it was given.
 * Match makes one pass over the properties in a fixed order, combines each success into a running
 * result and returns the first failure unchanged. MultiMatchCompound instead yields every way the
 * properties can match. Its nested loops pass each property's result in as the starting result for
 * the next property, so bindings made earlier are visible later, and the number of yielded results
 * multiplies across properties. GenerateMatchinePattern writes the same pattern as text, with the
 * property clauses joined by &.
 */
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG;
public 
    abstract partial class MatcherProcessor
    : BaseMatcherProcessor
{
public partial class 
    DtsxFeeHdfsEnumeratorMatcher
    : BaseTypeMatcher
{
/// <summary>
/// Walks five optional properties in this order: Connection, RetrieveFileName, FileNameFilter,
/// IsRecursive, DirectoryPath. For each property there are three cases. If the node has a value and
/// the pattern specifies a matcher, the wrapped Matcher runs. If the node has no value and the
/// pattern specifies no matcher, the current result passes through unchanged. If only one of the
/// two is present, the whole sequence ends. That test depends only on the node and the matchers,
/// not on currRet, so it fails on first reach, before anything is yielded. A compound of any other
/// type yields nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        // currRet carries bindings from property to property. It starts at the caller's result so
        // that earlier bindings stay in force.
        var currRet = currBs;
        if(compound is DtsxFeeHdfsEnumerator c)
        {
            IEnumerable<IMatchResult> IE_ConnectionRet;
            // Both sides are present, so the property's wrapped matcher decides, starting from the
            // current result.
            if (c.Connection.HasValue && 
                ConnectionPropMatcher.Specified)
            {
                 IE_ConnectionRet = 
                    ConnectionPropMatcher
                        .Matcher
                        .MultiMatchCompound(c.Connection.Value,
                                            currRet,
                                            ctxt);
            }
            else if (c.Connection.HasValue || 
                ConnectionPropMatcher.Specified)
            {
                 // The first branch failed, so exactly one side is present. For example, the node
                 // has a Connection but the pattern leaves Connection unspecified. Such a node
                 // cannot match.
                 yield break;
            }
            else
            {
                 // Neither side is present, so the property is absent and unconstrained. It
                 // contributes the incoming result as a one-element sequence.
                 IE_ConnectionRet = MatchResult.SingleElementSequence(currRet);
            }
            // Each Connection result becomes the start for RetrieveFileName. For example, two
            // Connection results, each followed by one result from every later property, give two
            // yields.
            foreach (var ConnectionRet in IE_ConnectionRet)
            {
                            IEnumerable<IMatchResult> IE_RetrieveFileNameRet;
                // Reassigning currRet on every pass restores this branch's starting result. This
                // discards whatever deeper iterations left in it during the previous pass.
                currRet = ConnectionRet;
                if (c.RetrieveFileName.HasValue && 
                    RetrieveFileNamePropMatcher.Specified)
                {
                     IE_RetrieveFileNameRet = 
                        RetrieveFileNamePropMatcher
                            .Matcher
                            .MultiMatchCompound(c.RetrieveFileName.Value,
                                                currRet,
                                                ctxt);
                }
                else if (!c.RetrieveFileName.HasValue && 
                    !RetrieveFileNamePropMatcher.Specified)
                {
                     IE_RetrieveFileNameRet = MatchResult.SingleElementSequence(currRet);
                }
                else
                {
                     // This is the same three-way rule as for Connection, written with the
                     // both-absent case second. Reaching here means exactly one side is present.
                     yield break;
                }
                foreach (var RetrieveFileNameRet in IE_RetrieveFileNameRet)
                {
                                    // These sequences are declared once here and reassigned on
                                    // every pass of the loops inside.
                                    IEnumerable<IMatchResult> IE_FileNameFilterRet;
                IEnumerable<IMatchResult> 
                    IE_IsRecursiveRet, IE_DirectoryPathRet;
                        currRet = RetrieveFileNameRet;
                    if (c.FileNameFilter.HasValue && 
                        FileNameFilterPropMatcher.Specified)
                    {
                         IE_FileNameFilterRet = 
                            FileNameFilterPropMatcher
                                .Matcher
                                .MultiMatchCompound(c.FileNameFilter.Value,
                                                    currRet,
                                                    ctxt);
                    }
                    else if (!c.FileNameFilter.HasValue && 
                        !FileNameFilterPropMatcher.Specified)
                    {
                         IE_FileNameFilterRet = MatchResult.SingleElementSequence(currRet);
                    }
                    else
                    {
                         // A FileNameFilter mismatch between node and pattern means no match at
                         // all.
                         yield break;
                    }
                    foreach (var FileNameFilterRet in IE_FileNameFilterRet)
                    {
                            currRet = FileNameFilterRet;
                        if (c.IsRecursive.HasValue && 
                            IsRecursivePropMatcher.Specified)
                        {
                             IE_IsRecursiveRet = 
                                IsRecursivePropMatcher
                                    .Matcher
                                    .MultiMatchCompound(c.IsRecursive.Value,
                                                        currRet,
                                                        ctxt);
                        }
                        else if (!c.IsRecursive.HasValue && 
                            !IsRecursivePropMatcher.Specified)
                        {
                             IE_IsRecursiveRet = MatchResult.SingleElementSequence(currRet);
                        }
                        else
                        {
                             // An IsRecursive mismatch between node and pattern means no match at
                             // all.
                             yield break;
                        }
                        foreach (var IsRecursiveRet in 
                                IE_IsRecursiveRet)
                        {
                                        currRet = IsRecursiveRet;
                            if (c.DirectoryPath.HasValue && 
                                DirectoryPathPropMatcher.Specified)
                            {
                                 IE_DirectoryPathRet = 
                                    DirectoryPathPropMatcher
                                        .Matcher
                                        .MultiMatchCompound(c.DirectoryPath.Value,
                                                            currRet,
                                                            ctxt);
                            }
                            else if (!c.DirectoryPath.HasValue && 
                                !DirectoryPathPropMatcher.Specified)
                            {
                                 IE_DirectoryPathRet = MatchResult.SingleElementSequence(currRet);
                            }
                            else
                            {
                                 // A DirectoryPath mismatch between node and pattern means no
                                 // match at all.
                                 yield break;
                            }
                            foreach (var DirectoryPathRet in IE_DirectoryPathRet)
                            {
                                currRet = DirectoryPathRet;
                                // Reached only after all five properties matched along this
                                // branch. The yielded result holds the bindings from each of them.
                                yield return currRet; 
                            }
                        }
                    }
                }
            }
        }
    }
        /// <summary>
        /// Appends text of the form (DtsxFeeHdfsEnumerator _: ((@`_.Connection`
        /// :P1)&amp;...&amp;(@`_.DirectoryPath` :P5))). Each P is written by the corresponding
        /// property matcher itself. The final two closing parentheses balance the property list and
        /// the outer group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeeHdfsEnumerator _");
            builder.Append(@": (");
                builder.Append(@"(");
                    // The _ after the type name stands for the node, and each @`_.Prop` prefix
                    // ties the sub-pattern that follows to one property.
                    builder.Append(@"@`_.Connection` :");
                    ConnectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                // An & is written between each pair of clauses and never after the last one.
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.RetrieveFileName` :");
                    RetrieveFileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.FileNameFilter` :");
                    FileNameFilterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.IsRecursive` :");
                    IsRecursivePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.DirectoryPath` :");
                    DirectoryPathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeeHdfsEnumeratorMatcher

/// <summary>
/// Matches DtsxFeeNodeList nodes against eight required properties. Unlike the HDFS matcher, it has
/// no optional-value rule: every property's matcher is always consulted.
/// </summary>
public class 
    DtsxFeeNodeListMatcher
    : BaseTypeMatcher
{
/// <summary>
/// Takes one matcher per property. All parameters are IMatcher, so passing them in a different
/// order would still compile but would test the wrong properties.
/// </summary>
public DtsxFeeNodeListMatcher
    (IMatcher EnumerationTypePropMatcher, 
    IMatcher OuterXPathSourceTypePropMatcher, 
    IMatcher OuterXPathStringPropMatcher, 
    IMatcher InnerElementTypePropMatcher, 
    IMatcher InnerXPathSourceTypePropMatcher, 
    IMatcher InnerXPathStringPropMatcher, 
    IMatcher SourceTypePropMatcher, 
    IMatcher SourceDocumentPropMatcher)
{
    // Each argument is stored as given. Match, MultiMatchCompound and GenerateMatchinePattern all
    // read these fields.
    this.EnumerationTypePropMatcher = EnumerationTypePropMatcher;
    this.OuterXPathSourceTypePropMatcher = OuterXPathSourceTypePropMatcher;
    this.OuterXPathStringPropMatcher = OuterXPathStringPropMatcher;
    this.InnerElementTypePropMatcher = InnerElementTypePropMatcher;
    this.InnerXPathSourceTypePropMatcher = InnerXPathSourceTypePropMatcher;
    this.InnerXPathStringPropMatcher = InnerXPathStringPropMatcher;
    this.SourceTypePropMatcher = SourceTypePropMatcher;
    this.SourceDocumentPropMatcher = SourceDocumentPropMatcher;
}

    /// <summary>
    /// These fields are assigned only in the constructor.
    /// </summary>
    IMatcher EnumerationTypePropMatcher;
    IMatcher OuterXPathSourceTypePropMatcher;
    IMatcher OuterXPathStringPropMatcher;
    IMatcher InnerElementTypePropMatcher;
    IMatcher InnerXPathSourceTypePropMatcher;
    IMatcher InnerXPathStringPropMatcher;
    IMatcher SourceTypePropMatcher;
    IMatcher SourceDocumentPropMatcher;
/// <summary>
/// Checks the eight properties in order and stops at the first failure, returning that failure
/// rather than the combined result. For example, if EnumerationType and OuterXPathSourceType
/// succeed and OuterXPathString fails, the OuterXPathString failure is returned and the five later
/// matchers are never called.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxFeeNodeList c)
    {
    // The seed is a success that each property's result is combined into.
    ret = new MatchResult(true);
    IMatchResult r;
    r = EnumerationTypePropMatcher.MatchCompound(c.EnumerationType);
    if(!r.Success)
    {
        return r;
    }
    // Combine runs only on successful results, because any failure has already returned.
    ret = ret.Combine(r);
    r = OuterXPathSourceTypePropMatcher.MatchCompound(c.OuterXPathSourceType);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = OuterXPathStringPropMatcher.MatchCompound(c.OuterXPathString);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = InnerElementTypePropMatcher.MatchCompound(c.InnerElementType);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = InnerXPathSourceTypePropMatcher.MatchCompound(c.InnerXPathSourceType);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = InnerXPathStringPropMatcher.MatchCompound(c.InnerXPathString);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = SourceTypePropMatcher.MatchCompound(c.SourceType);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = SourceDocumentPropMatcher.MatchCompound(c.SourceDocument);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    // Any other node type fails outright.
    ret = MatchResult.Fail;
    }
    return ret;
}

/// <summary>
/// Enumerates depth-first. For each EnumerationType result, it tries every OuterXPathSourceType
/// result from that start, and so on down to SourceDocument. If the first property yields 2 results
/// and every later one yields 1, the method yields 2. A property that yields nothing for a branch
/// prunes that branch. Because the method is an iterator, deeper matchers run only as the caller
/// pulls results.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var currRet = currBs;
        if(compound is DtsxFeeNodeList c)
        {
                        foreach (var EnumerationTypeRet in 
                    EnumerationTypePropMatcher
                        .MultiMatchCompound(c.EnumerationType, 
                                            currRet, 
                                            ctxt))
            {
                // Each inner loop calls its matcher with currRet as it stands when that loop
                // begins. This is how later properties see bindings from earlier ones.
                currRet = EnumerationTypeRet;
                foreach (var OuterXPathSourceTypeRet in 
                    OuterXPathSourceTypePropMatcher
                        .MultiMatchCompound(c.OuterXPathSourceType, 
                                            currRet, 
                                            ctxt))
                {
                    currRet = OuterXPathSourceTypeRet;
                    foreach (var OuterXPathStringRet in 
                        OuterXPathStringPropMatcher
                            .MultiMatchCompound(c.OuterXPathString, 
                                                currRet, 
                                                ctxt))
                    {
                        currRet = OuterXPathStringRet;
                        foreach (var InnerElementTypeRet in 
                            InnerElementTypePropMatcher
                                .MultiMatchCompound(c.InnerElementType, 
                                                    currRet, 
                                                    ctxt))
                        {
                            currRet = InnerElementTypeRet;
                            foreach (var InnerXPathSourceTypeRet in 
                                InnerXPathSourceTypePropMatcher
                                    .MultiMatchCompound(c.InnerXPathSourceType, 
                                                        currRet, 
                                                        ctxt))
                            {
                                currRet = InnerXPathSourceTypeRet;
                                foreach (var InnerXPathStringRet in 
                                    InnerXPathStringPropMatcher
                                        .MultiMatchCompound(c.InnerXPathString, 
                                                            currRet, 
                                                            ctxt))
                                {
                                    currRet = InnerXPathStringRet;
                                    foreach (var SourceTypeRet in 
                                        SourceTypePropMatcher
                                            .MultiMatchCompound(c.SourceType, 
                                                                currRet, 
                                                                ctxt))
                                    {
                                        currRet = SourceTypeRet;
                                        foreach (var SourceDocumentRet in 
                                            SourceDocumentPropMatcher
                                                .MultiMatchCompound(c.SourceDocument, 
                                                                    currRet, 
                                                                    ctxt))
                                        {
                                            currRet = SourceDocumentRet;
                                            // A complete match of all eight properties along this
                                            // branch.
                                            yield return currRet; 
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
        /// Uses the same layout as the HDFS pattern, with eight clauses in the same property order
        /// that Match uses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeeNodeList _");
            builder.Append(@": (");
                builder.Append(@"(");
                    builder.Append(@"@`_.EnumerationType` :");
                    EnumerationTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.OuterXPathSourceType` :");
                    OuterXPathSourceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.OuterXPathString` :");
                    OuterXPathStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.InnerElementType` :");
                    InnerElementTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.InnerXPathSourceType` :");
                    InnerXPathSourceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.InnerXPathString` :");
                    InnerXPathStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.SourceType` :");
                    SourceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.SourceDocument` :");
                    SourceDocumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeeNodeListMatcher

/// <summary>
/// Matches DtsxFeeSchemaRowset. Restrictions is a list handled by a sequence matcher, while
/// Connection and Schema are single values handled by plain matchers.
/// </summary>
public class 
    DtsxFeeSchemaRowsetMatcher
    : BaseTypeMatcher
{
/// <summary>
/// The Restrictions matcher has a typed sequence interface, so it cannot be swapped with the other
/// two arguments.
/// </summary>
public DtsxFeeSchemaRowsetMatcher
    (ISeqMatcher<DtsxRestriction> RestrictionsPropMatcher, 
    IMatcher ConnectionPropMatcher, 
    IMatcher SchemaPropMatcher)
{
    this.RestrictionsPropMatcher = RestrictionsPropMatcher;
    this.ConnectionPropMatcher = ConnectionPropMatcher;
    this.SchemaPropMatcher = SchemaPropMatcher;
}

    ISeqMatcher<DtsxRestriction> RestrictionsPropMatcher;
    IMatcher ConnectionPropMatcher;
    IMatcher SchemaPropMatcher;
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxFeeSchemaRowset c)
    {
    ret = new MatchResult(true);
    IMatchResult r;
    // The sequence matcher receives 0 as its first argument together with the whole Restrictions
    // list. As in the other Match methods, a failure here is returned at once.
    r = RestrictionsPropMatcher.Match(0, c.Restrictions);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = ConnectionPropMatcher.MatchCompound(c.Connection);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = SchemaPropMatcher.MatchCompound(c.Schema);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    ret = MatchResult.Fail;
    }
    return ret;
}

/// <summary>
/// Restrictions results come from the sequence matcher's MultiMatch, which can give several
/// alternatives for one list. Each alternative is then tried against Connection and then Schema.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var currRet = currBs;
        if(compound is DtsxFeeSchemaRowset c)
        {
                        foreach (var RestrictionsRet in 
                    RestrictionsPropMatcher
                        .MultiMatch(0, c.Restrictions, currRet, ctxt))
            {
                currRet = RestrictionsRet;
                    foreach (var ConnectionRet in 
                        ConnectionPropMatcher
                            .MultiMatchCompound(c.Connection, 
                                                currRet, 
                                                ctxt))
                    {
                        currRet = ConnectionRet;
                            foreach (var SchemaRet in 
                                SchemaPropMatcher
                                    .MultiMatchCompound(c.Schema, 
                                                        currRet, 
                                                        ctxt))
                            {
                                currRet = SchemaRet;
                                yield return currRet; 
                            }
                    }
            }
        }
    }
        /// <summary>
        /// Writes three clauses joined by &amp;, in the same order as Match: Restrictions,
        /// Connection, Schema.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeeSchemaRowset _");
            builder.Append(@": (");
                builder.Append(@"(");
                    builder.Append(@"@`_.Restrictions` :");
                    RestrictionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.Connection` :");
                    ConnectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.Schema` :");
                    SchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeeSchemaRowsetMatcher

/// <summary>
/// A single-property matcher: a DtsxFeeSmo matches when its EnumURN matches.
/// </summary>
public class 
    DtsxFeeSmoMatcher
    : BaseTypeMatcher
{
public DtsxFeeSmoMatcher
    (IMatcher EnumURNPropMatcher)
{
    this.EnumURNPropMatcher = EnumURNPropMatcher;
}

    IMatcher EnumURNPropMatcher;
/// <summary>
/// On success, returns the seed combined with the EnumURN result. On failure, returns the EnumURN
/// failure directly.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxFeeSmo c)
    {
    ret = new MatchResult(true);
    IMatchResult r;
    r = EnumURNPropMatcher.MatchCompound(c.EnumURN);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    ret = MatchResult.Fail;
    }
    return ret;
}

/// <summary>
/// Yields one result per EnumURN result, so the count equals what that matcher yields. Other node
/// types yield nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var currRet = currBs;
        if(compound is DtsxFeeSmo c)
        {
                        foreach (var EnumURNRet in 
                    EnumURNPropMatcher
                        .MultiMatchCompound(c.EnumURN, 
                                            currRet, 
                                            ctxt))
            {
                currRet = EnumURNRet;
                yield return currRet; 
            }
        }
    }
        /// <summary>
        /// Writes a single clause, so no &amp; separator appears.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeeSmo _");
            builder.Append(@": (");
                builder.Append(@"(");
                    builder.Append(@"@`_.EnumURN` :");
                    EnumURNPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeeSmoMatcher

/// <summary>
/// Matches a DtsxFeiei through its FeieiItemValues list, using a sequence matcher over
/// DtsxFeieiItemValue elements.
/// </summary>
public class 
    DtsxFeieiMatcher
    : BaseTypeMatcher
{
public DtsxFeieiMatcher
    (ISeqMatcher<DtsxFeieiItemValue> FeieiItemValuesPropMatcher)
{
    this.FeieiItemValuesPropMatcher = FeieiItemValuesPropMatcher;
}

    ISeqMatcher<DtsxFeieiItemValue> FeieiItemValuesPropMatcher;
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxFeiei c)
    {
    ret = new MatchResult(true);
    IMatchResult r;
    // The whole list goes to the sequence matcher with 0 as the first argument. Its result decides
    // the match.
    r = FeieiItemValuesPropMatcher.Match(0, c.FeieiItemValues);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    ret = MatchResult.Fail;
    }
    return ret;
}

/// <summary>
/// Each alternative the sequence matcher finds for the list is yielded as a separate result.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var currRet = currBs;
        if(compound is DtsxFeiei c)
        {
                        foreach (var FeieiItemValuesRet in 
                    FeieiItemValuesPropMatcher
                        .MultiMatch(0, c.FeieiItemValues, currRet, ctxt))
            {
                currRet = FeieiItemValuesRet;
                yield return currRet; 
            }
        }
    }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeiei _");
            builder.Append(@": (");
                builder.Append(@"(");
                    builder.Append(@"@`_.FeieiItemValues` :");
                    FeieiItemValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeieiMatcher

/// <summary>
/// Matches DtsxFeieiItems through its FeieiItems list, using a sequence matcher over DtsxFeiei
/// elements.
/// </summary>
public class 
    DtsxFeieiItemsMatcher
    : BaseTypeMatcher
{
public DtsxFeieiItemsMatcher
    (ISeqMatcher<DtsxFeiei> FeieiItemsPropMatcher)
{
    this.FeieiItemsPropMatcher = FeieiItemsPropMatcher;
}

    ISeqMatcher<DtsxFeiei> FeieiItemsPropMatcher;
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxFeieiItems c)
    {
    ret = new MatchResult(true);
    IMatchResult r;
    // As in the other list matchers, the list is passed whole with 0 as the first argument.
    r = FeieiItemsPropMatcher.Match(0, c.FeieiItems);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    ret = MatchResult.Fail;
    }
    return ret;
}

/// <summary>
/// Yields each alternative from the list matcher's MultiMatch. A node of another type yields
/// nothing.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var currRet = currBs;
        if(compound is DtsxFeieiItems c)
        {
                        foreach (var FeieiItemsRet in 
                    FeieiItemsPropMatcher
                        .MultiMatch(0, c.FeieiItems, currRet, ctxt))
            {
                currRet = FeieiItemsRet;
                yield return currRet; 
            }
        }
    }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeieiItems _");
            builder.Append(@": (");
                builder.Append(@"(");
                    builder.Append(@"@`_.FeieiItems` :");
                    FeieiItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeieiItemsMatcher

/// <summary>
/// Matches a DtsxFeieiItemValue on two properties, Type and then Value.
/// </summary>
public class 
    DtsxFeieiItemValueMatcher
    : BaseTypeMatcher
{
public DtsxFeieiItemValueMatcher
    (IMatcher TypePropMatcher, 
    IMatcher ValuePropMatcher)
{
    this.TypePropMatcher = TypePropMatcher;
    this.ValuePropMatcher = ValuePropMatcher;
}

    IMatcher TypePropMatcher;
    IMatcher ValuePropMatcher;
/// <summary>
/// Type is tested before Value. A Type failure is returned without calling the Value matcher.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxFeieiItemValue c)
    {
    ret = new MatchResult(true);
    IMatchResult r;
    r = TypePropMatcher.MatchCompound(c.Type);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    r = ValuePropMatcher.MatchCompound(c.Value);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    ret = MatchResult.Fail;
    }
    return ret;
}

/// <summary>
/// For each Type result, every Value result starting from it is yielded. For example, two Type
/// results each followed by one Value result give two yields.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound
    (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
        var currRet = currBs;
        if(compound is DtsxFeieiItemValue c)
        {
                        foreach (var TypeRet in 
                    TypePropMatcher
                        .MultiMatchCompound(c.Type, 
                                            currRet, 
                                            ctxt))
            {
                currRet = TypeRet;
                foreach (var ValueRet in 
                    ValuePropMatcher
                        .MultiMatchCompound(c.Value, 
                                            currRet, 
                                            ctxt))
                {
                    currRet = ValueRet;
                    yield return currRet; 
                }
            }
        }
    }
        /// <summary>
        /// Writes two clauses, Type and Value, joined by a single &amp;.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append(@"(");
            builder.Append(@"DtsxFeieiItemValue _");
            builder.Append(@": (");
                builder.Append(@"(");
                    builder.Append(@"@`_.Type` :");
                    TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                    builder.Append(@"@`_.Value` :");
                    ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
            builder.Append(@")");
            builder.Append(@")");
        }
} // DtsxFeieiItemValueMatcher

public partial class 
    DtsxForEachFileEnumeratorPropertiesMatcher
    : BaseTypeMatcher
{
/// <summary>
/// Takes a sequence matcher for the Properties list of DtsxFEFEProperty elements.
/// </summary>
public DtsxForEachFileEnumeratorPropertiesMatcher
    (ISeqMatcher<DtsxFEFEProperty> PropertiesPropMatcher)
{
    this.PropertiesPropMatcher = PropertiesPropMatcher;
}

    ISeqMatcher<DtsxFEFEProperty> PropertiesPropMatcher;
/// <summary>
/// Succeeds only for DtsxForEachFileEnumeratorProperties nodes whose Properties list satisfies the
/// sequence matcher. Any other type fails outright.
/// </summary>
public override IMatchResult Match(ICompound compound)
{
    IMatchResult ret;
    if(compound is DtsxForEachFileEnumeratorProperties c)
    {
    ret = new MatchResult(true);
    IMatchResult r;
    // The list is passed whole with 0 as the first argument, and a failure is returned
    // immediately.
    r = PropertiesPropMatcher.Match(0, c.Properties);
    if(!r.Success)
    {
        return r;
    }
    ret = ret.Combine(r);
    }
    else
    {
    ret = MatchResult.Fail;
    }
    return ret;
}
} // DtsxForEachFileEnumeratorPropertiesMatcher

} // MatcherProcessor
