using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.Text;
using System.Collections;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using System.Text;
    using System.Collections;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// A matcher processor just holds the BaseMatcherProcessor to be applied once a
    /// reference on the tree is found.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region TdJsonPublis Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdJsonPublish)
        /// </summary>
        public partial class TdJsonPublishMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Match against compound of type TdJsonPublish
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Properties are checked in declaration order and the first failure is returned as
                // is, so later properties are never examined once one fails.
                IMatchResult ret;
                if (compound is Miberia.T12Data.Sql.Ast.TdJsonPublish)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdJsonPublish)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match OnExpression
                    if (compound_.OnExpression.HasValue && OnExpressionPropMatcher.Specified)
                        aux = OnExpressionPropMatcher.Matcher.MatchCompound(compound_.OnExpression.Value);
                    else if (!compound_.OnExpression.HasValue && !OnExpressionPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = MatchResult.Fail;
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match UsingNameValues
                    if (compound_.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
                        aux = UsingNameValuesPropMatcher.Matcher.MatchCompound(compound_.UsingNameValues.Value);
                    else if (!compound_.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = MatchResult.Fail;
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match AsClause
                    aux = AsClausePropMatcher.MatchCompound(compound_.AsClause);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match ColumnNameList
                    if (compound_.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
                        aux = ColumnNameListPropMatcher.Matcher.MatchCompound(compound_.ColumnNameList.Value);
                    else if (!compound_.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = MatchResult.Fail;
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                // On success the result holds the combination of every property's bindings; a node
                // of another type fails without looking at any property.
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdJsonPublish
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                // Bindings are threaded left to right: each property's alternatives start from the
                // bindings chosen for the previous property, so later properties see and must
                // agree with earlier ones.
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdJsonPublish)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdJsonPublish)compound;
                    // Generate the alternatives for OnExpression
                    System.Collections.Generic.IEnumerable<IMatchResult> OnExpressionMatches;
                    // An optional property matches only when presence agrees: value present with a
                    // specified matcher, or value absent with no matcher; any mismatch ends the
                    // sequence with no results, before any alternative is produced.
                    if (compound_.OnExpression.HasValue && OnExpressionPropMatcher.Specified)
                        OnExpressionMatches = OnExpressionPropMatcher.Matcher.MultiMatchCompound(compound_.OnExpression.Value, ret, ctxt);
                    else if (!compound_.OnExpression.HasValue && !OnExpressionPropMatcher.Specified)
                        OnExpressionMatches = MatchResult.SingleElementSequence(ret);
                    else
                        yield break;
                    // Iterate over OnExpression alternatives
                    foreach (var OnExpressionMatch in OnExpressionMatches)
                    {
                        // Reoplace he bindings for the new result
                        ret = OnExpressionMatch;
                        // Generate the alternatives for UsingNameValues
                        System.Collections.Generic.IEnumerable<IMatchResult> UsingNameValuesMatches;
                        // Here a presence mismatch only breaks out of the OnExpression loop, so
                        // the remaining OnExpression alternatives are skipped and the method ends
                        // with whatever was already yielded, which is nothing at this depth.
                        if (compound_.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
                            UsingNameValuesMatches = UsingNameValuesPropMatcher.Matcher.MultiMatchCompound(compound_.UsingNameValues.Value, ret, ctxt);
                        else if (!compound_.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
                            UsingNameValuesMatches = MatchResult.SingleElementSequence(ret);
                        else
                            break;
                        // Iterate over UsingNameValues alternatives
                        foreach (var UsingNameValuesMatch in UsingNameValuesMatches)
                        {
                            // Generate the alternatives for AsClause
                            System.Collections.Generic.IEnumerable<IMatchResult> AsClauseMatches;
                            // Reoplace he bindings for the new result
                            ret = UsingNameValuesMatch;
                            // AsClause is not optional, so its matcher is always asked, and each
                            // UsingNameValues alternative is threaded in as the starting bindings.
                            AsClauseMatches = AsClausePropMatcher.MultiMatchCompound(compound_.AsClause, ret, ctxt);
                            // Iterate over AsClause alternatives
                            foreach (var AsClauseMatch in AsClauseMatches)
                            {
                                // Generate the alternatives for ColumnNameList
                                System.Collections.Generic.IEnumerable<IMatchResult> ColumnNameListMatches;
                                // Reoplace he bindings for the new result
                                ret = AsClauseMatch;
                                // A presence mismatch on ColumnNameList ends the whole
                                // enumeration, including alternatives not yet tried for earlier
                                // properties and ones already yielded stay yielded.
                                if (compound_.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
                                    ColumnNameListMatches = ColumnNameListPropMatcher.Matcher.MultiMatchCompound(compound_.ColumnNameList.Value, ret, ctxt);
                                else if (!compound_.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
                                    ColumnNameListMatches = MatchResult.SingleElementSequence(ret);
                                else
                                    yield break;
                                // Iterate over ColumnNameList alternatives
                                foreach (var ColumnNameListMatch in ColumnNameListMatches)
                                {
                                    // Replace the bindings for the new result
                                    ret = ColumnNameListMatch;
                                    // return the current matching result
                                    yield return ret;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The pattern reads as "(Type _: ((@`_.Prop` :pattern)&...))", one parenthesized
                // group per property joined by "&" in the same order the properties are matched.
                builder.Append("(");
                builder.Append("TdJsonPublish _");
                builder.Append(": (");
                // OnExpression matcher
                builder.Append("(");
                builder.Append("@`_.OnExpression` :");
                OnExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The separator goes between groups only, so the last property's group is followed
                // by the closing parentheses instead.
                builder.Append("&");
                // UsingNameValues matcher
                builder.Append("(");
                builder.Append("@`_.UsingNameValues` :");
                UsingNameValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // AsClause matcher
                builder.Append("(");
                builder.Append("@`_.AsClause` :");
                AsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // ColumnNameList matcher
                builder.Append("(");
                builder.Append("@`_.ColumnNameList` :");
                ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The two closing parentheses pair with the "(" and ": (" opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdJsonShredBatchFunction Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdJsonShredBatchFunction)
        /// </summary>
        public class TdJsonShredBatchFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdJsonShredBatchFunction.TdSyslibDot)
            /// </summary>
            OptionMatcher TdSyslibDotPropMatcher;
            /// <summary>
            /// Matcher for property (:TdJsonShredBatchFunction.JsonShredBatchAlias)
            /// </summary>
            IMatcher JsonShredBatchAliasPropMatcher;
            /// <summary>
            /// Matcher for property (:TdJsonShredBatchFunction.InputQuery)
            /// </summary>
            IMatcher InputQueryPropMatcher;
            /// <summary>
            /// Matcher for property (:TdJsonShredBatchFunction.ShredStatement)
            /// </summary>
            IMatcher ShredStatementPropMatcher;
            /// <summary>
            /// Matcher for property (:TdJsonShredBatchFunction.ResultCode)
            /// </summary>
            IMatcher ResultCodePropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="TdSyslibDotPropMatcher">Matcher for property (:TdJsonShredBatchFunction.TdSyslibDot)</param>
            /// <param name="JsonShredBatchAliasPropMatcher">Matcher for property (:TdJsonShredBatchFunction.JsonShredBatchAlias)</param>
            /// <param name="InputQueryPropMatcher">Matcher for property (:TdJsonShredBatchFunction.InputQuery)</param>
            /// <param name="ShredStatementPropMatcher">Matcher for property (:TdJsonShredBatchFunction.ShredStatement)</param>
            /// <param name="ResultCodePropMatcher">Matcher for property (:TdJsonShredBatchFunction.ResultCode)</param>
            public TdJsonShredBatchFunctionMatcher(OptionMatcher TdSyslibDotPropMatcher, IMatcher JsonShredBatchAliasPropMatcher, IMatcher InputQueryPropMatcher, IMatcher ShredStatementPropMatcher, IMatcher ResultCodePropMatcher)
            {
                // The property matchers are stored as given; the match methods dereference them
                // without checking, so each must be non-null.
                this.TdSyslibDotPropMatcher = TdSyslibDotPropMatcher;
                this.JsonShredBatchAliasPropMatcher = JsonShredBatchAliasPropMatcher;
                this.InputQueryPropMatcher = InputQueryPropMatcher;
                this.ShredStatementPropMatcher = ShredStatementPropMatcher;
                this.ResultCodePropMatcher = ResultCodePropMatcher;
            }
            /// <summary>
            /// Match against compound of type TdJsonShredBatchFunction
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Properties are matched in the order TdSyslibDot, JsonShredBatchAlias,
                // InputQuery, ShredStatement, ResultCode, and the first failure is returned
                // directly.
                IMatchResult ret;
                if (compound is Miberia.T12Data.Sql.Ast.TdJsonShredBatchFunction)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdJsonShredBatchFunction)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match TdSyslibDot
                    if (compound_.TdSyslibDot.HasValue && TdSyslibDotPropMatcher.Specified)
                        aux = TdSyslibDotPropMatcher.Matcher.MatchCompound(compound_.TdSyslibDot.Value);
                    else if (!compound_.TdSyslibDot.HasValue && !TdSyslibDotPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = MatchResult.Fail;
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match JsonShredBatchAlias
                    aux = JsonShredBatchAliasPropMatcher.MatchAtom(compound_.JsonShredBatchAlias);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match InputQuery
                    aux = InputQueryPropMatcher.MatchCompound(compound_.InputQuery);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match ShredStatement
                    aux = ShredStatementPropMatcher.MatchCompound(compound_.ShredStatement);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match ResultCode
                    aux = ResultCodePropMatcher.MatchCompound(compound_.ResultCode);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdJsonShredBatchFunction
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                // Each nested loop starts from the bindings of the enclosing alternative; for
                // example two TdSyslibDot alternatives each with three alias alternatives lead to
                // up to six paths into InputQuery.
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdJsonShredBatchFunction)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdJsonShredBatchFunction)compound;
                    // Generate the alternatives for TdSyslibDot
                    System.Collections.Generic.IEnumerable<IMatchResult> TdSyslibDotMatches;
                    // TdSyslibDot is optional: a present value with no specified matcher, or a
                    // specified matcher with no value, yields no results at all.
                    if (compound_.TdSyslibDot.HasValue && TdSyslibDotPropMatcher.Specified)
                        TdSyslibDotMatches = TdSyslibDotPropMatcher.Matcher.MultiMatchCompound(compound_.TdSyslibDot.Value, ret, ctxt);
                    else if (!compound_.TdSyslibDot.HasValue && !TdSyslibDotPropMatcher.Specified)
                        TdSyslibDotMatches = MatchResult.SingleElementSequence(ret);
                    else
                        yield break;
                    // Iterate over TdSyslibDot alternatives
                    foreach (var TdSyslibDotMatch in TdSyslibDotMatches)
                    {
                        // Generate the alternatives for JsonShredBatchAlias
                        System.Collections.Generic.IEnumerable<IMatchResult> JsonShredBatchAliasMatches;
                        // Replace the bindings for the new result
                        ret = TdSyslibDotMatch;
                        // JsonShredBatchAlias is matched as an atom, not a compound, so it goes
                        // through MultiMatchAtom.
                        JsonShredBatchAliasMatches = JsonShredBatchAliasPropMatcher.MultiMatchAtom(compound_.JsonShredBatchAlias, ret, ctxt);
                        // Iterate over JsonShredBatchAlias alternatives
                        foreach (var JsonShredBatchAliasMatch in JsonShredBatchAliasMatches)
                        {
                            // Generate the alternatives for InputQuery
                            System.Collections.Generic.IEnumerable<IMatchResult> InputQueryMatches;
                            // Replace the bindings for the new result
                            ret = JsonShredBatchAliasMatch;
                            InputQueryMatches = InputQueryPropMatcher.MultiMatchCompound(compound_.InputQuery, ret, ctxt);
                            // Iterate over InputQuery alternatives
                            foreach (var InputQueryMatch in InputQueryMatches)
                            {
                                // Generate the alternatives for ShredStatement
                                System.Collections.Generic.IEnumerable<IMatchResult> ShredStatementMatches;
                                // Replace the bindings for the new result
                                ret = InputQueryMatch;
                                ShredStatementMatches = ShredStatementPropMatcher.MultiMatchCompound(compound_.ShredStatement, ret, ctxt);
                                // Iterate over ShredStatement alternatives
                                foreach (var ShredStatementMatch in ShredStatementMatches)
                                {
                                    // Generate the alternatives for ResultCode
                                    System.Collections.Generic.IEnumerable<IMatchResult> ResultCodeMatches;
                                    // Replace the bindings for the new result
                                    ret = ShredStatementMatch;
                                    // Only the innermost loop yields, so every result carries
                                    // bindings from all five properties.
                                    ResultCodeMatches = ResultCodePropMatcher.MultiMatchCompound(compound_.ResultCode, ret, ctxt);
                                    // Iterate over ResultCode alternatives
                                    foreach (var ResultCodeMatch in ResultCodeMatches)
                                    {
                                        // Replace the bindings for the new result
                                        ret = ResultCodeMatch;
                                        // return the current matching result
                                        yield return ret;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Groups follow matching order, so the printed pattern lists properties the same
                // way they are checked.
                builder.Append("(");
                builder.Append("TdJsonShredBatchFunction _");
                builder.Append(": (");
                // TdSyslibDot matcher
                builder.Append("(");
                builder.Append("@`_.TdSyslibDot` :");
                TdSyslibDotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // JsonShredBatchAlias matcher
                builder.Append("(");
                builder.Append("@`_.JsonShredBatchAlias` :");
                JsonShredBatchAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // InputQuery matcher
                builder.Append("(");
                builder.Append("@`_.InputQuery` :");
                InputQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // ShredStatement matcher
                builder.Append("(");
                builder.Append("@`_.ShredStatement` :");
                ShredStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // ResultCode matcher
                builder.Append("(");
                builder.Append("@`_.ResultCode` :");
                ResultCodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdLocalOrderBy Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdLocalOrderBy)
        /// </summary>
        public class TdLocalOrderByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdLocalOrderBy.Local)
            /// </summary>
            OptionMatcher LocalPropMatcher;
            /// <summary>
            /// Matcher for property (:TdLocalOrderBy.Columns)
            /// </summary>
            ISeqMatcher<SqlOrderDirection> ColumnsPropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="LocalPropMatcher">Matcher for property (:TdLocalOrderBy.Local)</param>
            /// <param name="ColumnsPropMatcher">Matcher for property (:TdLocalOrderBy.Columns)</param>
            public TdLocalOrderByMatcher(OptionMatcher LocalPropMatcher, ISeqMatcher<SqlOrderDirection> ColumnsPropMatcher)
            {
                // Both matchers are required; Columns is matched as a sequence starting at index
                // 0.
                this.LocalPropMatcher = LocalPropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
            /// <summary>
            /// Match against compound of type TdLocalOrderBy
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult ret;
                // Local must agree in presence with its option matcher before Columns is tried.
                if (compound is Miberia.T12Data.Sql.Ast.TdLocalOrderBy)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdLocalOrderBy)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match Local
                    if (compound_.Local.HasValue && LocalPropMatcher.Specified)
                        aux = LocalPropMatcher.Matcher.MatchAtom(compound_.Local.Value);
                    else if (!compound_.Local.HasValue && !LocalPropMatcher.Specified)
                        aux = new MatchResult(true);
                    else
                        aux = MatchResult.Fail;
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match Columns
                    aux = ColumnsPropMatcher.Match(0, compound_.Columns);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdLocalOrderBy
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdLocalOrderBy)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdLocalOrderBy)compound;
                    // Generate the alternatives for Local
                    System.Collections.Generic.IEnumerable<IMatchResult> LocalMatches;
                    // A presence mismatch on Local ends the sequence before the Columns matcher is
                    // consulted.
                    if (compound_.Local.HasValue && LocalPropMatcher.Specified)
                        LocalMatches = LocalPropMatcher.Matcher.MultiMatchAtom(compound_.Local.Value, ret, ctxt);
                    else if (!compound_.Local.HasValue && !LocalPropMatcher.Specified)
                        LocalMatches = MatchResult.SingleElementSequence(ret);
                    else
                        yield break;
                    // Iterate over Local alternatives
                    foreach (var LocalMatch in LocalMatches)
                    {
                        // Generate the alternatives for Columns
                        System.Collections.Generic.IEnumerable<IMatchResult> ColumnsMatches;
                        // Replace the bindings for the new result
                        ret = LocalMatch;
                        // The sequence matcher starts at index 0 so the pattern must account for
                        // the Columns sequence from its first element.
                        ColumnsMatches = ColumnsPropMatcher.MultiMatch(0, compound_.Columns, ret, ctxt);
                        // Iterate over Columns alternatives
                        foreach (var ColumnsMatch in ColumnsMatches)
                        {
                            // Replace the bindings for the new result
                            ret = ColumnsMatch;
                            // return the current matching result
                            yield return ret;
                        }
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLocalOrderBy _");
                builder.Append(": (");
                // Local matcher
                builder.Append("(");
                builder.Append("@`_.Local` :");
                LocalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Columns matcher
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdNullHandling Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdNullHandling)
        /// </summary>
        public class TdNullHandlingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdNullHandling.QuotedString)
            /// </summary>
            IMatcher QuotedStringPropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="QuotedStringPropMatcher">Matcher for property (:TdNullHandling.QuotedString)</param>
            public TdNullHandlingMatcher(IMatcher QuotedStringPropMatcher)
            {
                // The single property matcher is stored as given and must be non-null for matching
                // to work.
                this.QuotedStringPropMatcher = QuotedStringPropMatcher;
            }
            /// <summary>
            /// Match against compound of type TdNullHandling
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult ret;
                // QuotedString is matched as an atom; a node of another type fails outright.
                if (compound is Miberia.T12Data.Sql.Ast.TdNullHandling)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdNullHandling)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match QuotedString
                    aux = QuotedStringPropMatcher.MatchAtom(compound_.QuotedString);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdNullHandling
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdNullHandling)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdNullHandling)compound;
                    // Generate the alternatives for QuotedString
                    System.Collections.Generic.IEnumerable<IMatchResult> QuotedStringMatches;
                    // Each QuotedString alternative becomes one result, so the count of results
                    // equals what the atom matcher yields.
                    QuotedStringMatches = QuotedStringPropMatcher.MultiMatchAtom(compound_.QuotedString, ret, ctxt);
                    // Iterate over QuotedString alternatives
                    foreach (var QuotedStringMatch in QuotedStringMatches)
                    {
                        // Replace the bindings for the new result
                        ret = QuotedStringMatch;
                        // return the current matching result
                        yield return ret;
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdNullHandling _");
                builder.Append(": (");
                // QuotedString matcher
                builder.Append("(");
                builder.Append("@`_.QuotedString` :");
                QuotedStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdOutput Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdOutput)
        /// </summary>
        public class TdOutputMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdOutput.QuotedString)
            /// </summary>
            IMatcher QuotedStringPropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="QuotedStringPropMatcher">Matcher for property (:TdOutput.QuotedString)</param>
            public TdOutputMatcher(IMatcher QuotedStringPropMatcher)
            {
                // The single property matcher is stored as given and must be non-null for matching
                // to work.
                this.QuotedStringPropMatcher = QuotedStringPropMatcher;
            }
            /// <summary>
            /// Match against compound of type TdOutput
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult ret;
                // QuotedString is matched as an atom; a node of another type fails outright.
                if (compound is Miberia.T12Data.Sql.Ast.TdOutput)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdOutput)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match QuotedString
                    aux = QuotedStringPropMatcher.MatchAtom(compound_.QuotedString);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdOutput
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdOutput)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdOutput)compound;
                    // Generate the alternatives for QuotedString
                    System.Collections.Generic.IEnumerable<IMatchResult> QuotedStringMatches;
                    // Each QuotedString alternative becomes one result, so the count of results
                    // equals what the atom matcher yields.
                    QuotedStringMatches = QuotedStringPropMatcher.MultiMatchAtom(compound_.QuotedString, ret, ctxt);
                    // Iterate over QuotedString alternatives
                    foreach (var QuotedStringMatch in QuotedStringMatches)
                    {
                        // Replace the bindings for the new result
                        ret = QuotedStringMatch;
                        // return the current matching result
                        yield return ret;
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOutput _");
                builder.Append(": (");
                // QuotedString matcher
                builder.Append("(");
                builder.Append("@`_.QuotedString` :");
                QuotedStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdQuantileFunction Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdQuantileFunction)
        /// </summary>
        public class TdQuantileFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdQuantileFunction.QuantileLiteral)
            /// </summary>
            IMatcher QuantileLiteralPropMatcher;
            /// <summary>
            /// Matcher for property (:TdQuantileFunction.SortExpression)
            /// </summary>
            ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="QuantileLiteralPropMatcher">Matcher for property (:TdQuantileFunction.QuantileLiteral)</param>
            /// <param name="SortExpressionPropMatcher">Matcher for property (:TdQuantileFunction.SortExpression)</param>
            public TdQuantileFunctionMatcher(IMatcher QuantileLiteralPropMatcher, ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher)
            {
                // QuantileLiteral is matched as a compound and SortExpression as a sequence from
                // index 0.
                this.QuantileLiteralPropMatcher = QuantileLiteralPropMatcher;
                this.SortExpressionPropMatcher = SortExpressionPropMatcher;
            }
            /// <summary>
            /// Match against compound of type TdQuantileFunction
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult ret;
                // QuantileLiteral is checked before SortExpression, and its failure skips the
                // sequence match.
                if (compound is Miberia.T12Data.Sql.Ast.TdQuantileFunction)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdQuantileFunction)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match QuantileLiteral
                    aux = QuantileLiteralPropMatcher.MatchCompound(compound_.QuantileLiteral);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                    // Match SortExpression
                    aux = SortExpressionPropMatcher.Match(0, compound_.SortExpression);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdQuantileFunction
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdQuantileFunction)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdQuantileFunction)compound;
                    // Generate the alternatives for QuantileLiteral
                    System.Collections.Generic.IEnumerable<IMatchResult> QuantileLiteralMatches;
                    // Each QuantileLiteral alternative seeds a separate SortExpression search.
                    QuantileLiteralMatches = QuantileLiteralPropMatcher.MultiMatchCompound(compound_.QuantileLiteral, ret, ctxt);
                    // Iterate over QuantileLiteral alternatives
                    foreach (var QuantileLiteralMatch in QuantileLiteralMatches)
                    {
                        // Generate the alternatives for SortExpression
                        System.Collections.Generic.IEnumerable<IMatchResult> SortExpressionMatches;
                        // Replace the bindings for the new result
                        ret = QuantileLiteralMatch;
                        // The sequence match starts at index 0 with the bindings from the chosen
                        // QuantileLiteral alternative.
                        SortExpressionMatches = SortExpressionPropMatcher.MultiMatch(0, compound_.SortExpression, ret, ctxt);
                        // Iterate over SortExpression alternatives
                        foreach (var SortExpressionMatch in SortExpressionMatches)
                        {
                            // Replace the bindings for the new result
                            ret = SortExpressionMatch;
                            // return the current matching result
                            yield return ret;
                        }
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdQuantileFunction _");
                builder.Append(": (");
                // QuantileLiteral matcher
                builder.Append("(");
                builder.Append("@`_.QuantileLiteral` :");
                QuantileLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // SortExpression matcher
                builder.Append("(");
                builder.Append("@`_.SortExpression` :");
                SortExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdRankFunction Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdRankFunction)
        /// </summary>
        public class TdRankFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdRankFunction.SortExpression)
            /// </summary>
            ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="SortExpressionPropMatcher">Matcher for property (:TdRankFunction.SortExpression)</param>
            public TdRankFunctionMatcher(ISeqMatcher<SqlOrderDirection> SortExpressionPropMatcher)
            {
                // The only property is a sequence, matched from index 0.
                this.SortExpressionPropMatcher = SortExpressionPropMatcher;
            }
            /// <summary>
            /// Match against compound of type TdRankFunction
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <returns></returns>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult ret;
                // A node of another type fails outright without touching the sequence.
                if (compound is Miberia.T12Data.Sql.Ast.TdRankFunction)
                {
                    IMatchResult aux;
                    // Cast compound
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdRankFunction)compound;
                    // Initialize Builder
                    ret = new MatchResult(true);
                    // Match SortExpression
                    aux = SortExpressionPropMatcher.Match(0, compound_.SortExpression);
                    // If the match Fails don't continue
                    if (!aux.Success)
                        return aux;
                    // Combine matches
                    ret = ret.Combine(aux);
                }
                else
                    ret = MatchResult.Fail;
                return ret;
            }
            /// <summary>
            /// Multimatch against compounds of type TdRankFunction
            /// </summary>
            /// <param name="compound">The compound to be matched</param>
            /// <param name="currBs">The initial bindings for the matching operation</param>
            /// <param name="ctxt">The context of the matching operation</param>
            /// <returns>A sequence of successful matchings</returns>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ret = currBs;
                if (compound is Miberia.T12Data.Sql.Ast.TdRankFunction)
                {
                    // Save as typed
                    var compound_ = (Miberia.T12Data.Sql.Ast.TdRankFunction)compound;
                    // Generate the alternatives for SortExpression
                    System.Collections.Generic.IEnumerable<IMatchResult> SortExpressionMatches;
                    // Results are exactly the sequence matcher's alternatives, each starting from
                    // the caller's bindings.
                    SortExpressionMatches = SortExpressionPropMatcher.MultiMatch(0, compound_.SortExpression, ret, ctxt);
                    // Iterate over SortExpression alternatives
                    foreach (var SortExpressionMatch in SortExpressionMatches)
                    {
                        // Replace the bindings for the new result
                        ret = SortExpressionMatch;
                        // return the current matching result
                        yield return ret;
                    }
                }
            }
            /// <summary>
            /// Generates a string representation of the matching pattern rooted in this matcher
            /// </summary>
            /// <param name="builder">The StringBuilder to populate</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdRankFunction _");
                builder.Append(": (");
                // SortExpression matcher
                builder.Append("(");
                builder.Append("@`_.SortExpression` :");
                SortExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        #region TdReturnsElements Matcher Class
        /// <summary>
        /// Matchers SnowFallGeneratedMatcher for node (:TdReturnsElements)
        /// </summary>
        public partial class TdReturnsElementsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for property (:TdReturnsElements.ReturnsKeyword)
            /// </summary>
            IMatcher ReturnsKeywordPropMatcher;
            /// <summary>
            /// Matcher for property (:TdReturnsElements.DataType)
            /// </summary>
            IMatcher DataTypePropMatcher;
            /// <summary>
            /// Matcher for property (:TdReturnsElements.DataTypeAttribute)
            /// </summary>
            OptionMatcher DataTypeAttributePropMatcher;
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="ReturnsKeywordPropMatcher">Matcher for property (:TdReturnsElements.ReturnsKeyword)</param>
            /// <param name="DataTypePropMatcher">Matcher for property (:TdReturnsElements.DataType)</param>
            /// <param name="DataTypeAttributePropMatcher">Matcher for property (:TdReturnsElements.DataTypeAttribute)</param>
            public TdReturnsElementsMatcher(IMatcher ReturnsKeywordPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DataTypeAttributePropMatcher)
            {
                // DataTypeAttribute is optional, so its matcher is an OptionMatcher whose
                // Specified flag must agree with whether the node has a value.
                this.ReturnsKeywordPropMatcher = ReturnsKeywordPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.DataTypeAttributePropMatcher = DataTypeAttributePropMatcher;
            }
        }
        #endregion
    }
}
