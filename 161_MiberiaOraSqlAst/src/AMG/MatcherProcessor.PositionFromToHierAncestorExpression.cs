/*
 * Matches nodes of several Oracle syntax tree types against patterns built from one matcher per
 * node property, and writes those patterns out as text. Match checks the node's type and then each
 * property in a fixed order, stopping at the first property that fails. MultiMatchCompound passes
 * a running result through the same property matchers in the same order and yields every
 * combination that succeeds. GenerateMatchinePattern writes the node type name and each property's
 * sub-pattern into a StringBuilder, in matching order. Keyword properties go through the atom
 * entry points of their matchers, and all other properties go through the compound ones.
 */
using System.Linq;
using System.Collections.Immutable;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class OraPlSqlBulkExceptionsIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// ArgumentList is checked before Keyword. If ArgumentList fails, the Keyword matcher
            /// is never called, and the failing property's own result is returned instead of
            /// MatchResult.Fail, so the caller receives that result.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // A node of any other type fails at once, and no property matcher is called.
                if(compound is OraPlSqlBulkExceptionsIndex)
                {
                    var cOraPlSqlBulkExceptionsIndex = (OraPlSqlBulkExceptionsIndex)compound;
                    
// The accumulator starts as a plain success, so each passing property result can be folded into it
// with Combine. With no properties it would simply stay a success.
IMatchResult _ = new MatchResult(true);
IMatchResult _aux = ArgumentListPropMatcher.MatchCompound(cOraPlSqlBulkExceptionsIndex.ArgumentList);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
_aux = KeywordPropMatcher.MatchAtom(cOraPlSqlBulkExceptionsIndex.Keyword);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            /// <summary>
            /// Nothing here runs until the caller enumerates, and a node of another type yields an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraPlSqlBulkExceptionsIndex)
                {
                    var cOraPlSqlBulkExceptionsIndex = (OraPlSqlBulkExceptionsIndex)compound;
                    
// Each ArgumentList result becomes the starting result for the Keyword matcher. For example, if
// ArgumentList yields two results and Keyword yields one for each, two results are yielded, each
// carrying both steps.
foreach(var ___seq in ArgumentListPropMatcher.MultiMatchCompound(cOraPlSqlBulkExceptionsIndex.ArgumentList, _curr, ctxt)){
_curr = ___seq;
foreach(var ___seq1 in KeywordPropMatcher.MultiMatchAtom(cOraPlSqlBulkExceptionsIndex.Keyword, _curr, ctxt)){
_curr = ___seq1;
yield return _curr;
}
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// With sub-patterns A and B the text is (OraPlSqlBulkExceptionsIndex _: ((@`_.ArgumentList`
// :A)&(@`_.Keyword` :B))). The sub-pattern follows the colon with no space, and & joins the
// property parts.
builder.Append("(");
builder.Append("OraPlSqlBulkExceptionsIndex _");
builder.Append(": (");// OraPlSqlBulkExceptionsIndex
builder.Append("(");
builder.Append("@`_.ArgumentList` :");
ArgumentListPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Keyword` :");
KeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraPlSqlBulkExceptionsIndex
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraPositionFrom nodes on their single Keyword property, which is passed to the
        /// atom entry points of its matcher.
        /// </summary>
        public class OraPositionFromMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// The Keyword matcher is stored once here and used by all three members below.
            /// </summary>
            public OraPositionFromMatcher( IMatcher KeywordPropMatcherArg)
            {
                KeywordPropMatcher = KeywordPropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraPositionFrom)
                {
                    var cOraPositionFrom = (OraPositionFrom)compound;
                    
// With one property, a success is the plain success combined with the Keyword result, and a
// failing Keyword result is returned as is.
IMatchResult _ = new MatchResult(true);
IMatchResult _aux = KeywordPropMatcher.MatchAtom(cOraPositionFrom.Keyword);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraPositionFrom)
                {
                    var cOraPositionFrom = (OraPositionFrom)compound;
                    
// Yields one result for each Keyword alternative, and each of them builds on currBs.
foreach(var ___seq in KeywordPropMatcher.MultiMatchAtom(cOraPositionFrom.Keyword, _curr, ctxt)){
_curr = ___seq;
yield return _curr;
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// For a Keyword sub-pattern K this writes (OraPositionFrom _: ((@`_.Keyword` :K))), with no &
// because there is only one property.
builder.Append("(");
builder.Append("OraPositionFrom _");
builder.Append(": (");// OraPositionFrom
builder.Append("(");
builder.Append("@`_.Keyword` :");
KeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraPositionFrom
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraQdrExpression nodes on CalcMeasExpr and then Qualifier, both matched as
        /// compounds.
        /// </summary>
        public class OraQdrExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher CalcMeasExprPropMatcher;
            private IMatcher QualifierPropMatcher;
            public OraQdrExpressionMatcher( IMatcher CalcMeasExprPropMatcherArg, IMatcher QualifierPropMatcherArg)
            {
                CalcMeasExprPropMatcher = CalcMeasExprPropMatcherArg;
                QualifierPropMatcher = QualifierPropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraQdrExpression)
                {
                    var cOraQdrExpression = (OraQdrExpression)compound;
                    
IMatchResult _ = new MatchResult(true);
// CalcMeasExpr is checked first, and a failure here returns before the Qualifier matcher runs.
IMatchResult _aux = CalcMeasExprPropMatcher.MatchCompound(cOraQdrExpression.CalcMeasExpr);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
_aux = QualifierPropMatcher.MatchCompound(cOraQdrExpression.Qualifier);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraQdrExpression)
                {
                    var cOraQdrExpression = (OraQdrExpression)compound;
                    
// Qualifier matching starts from each CalcMeasExpr result in turn. For example, if CalcMeasExpr
// yields two results and Qualifier yields three alternatives for the first and none for the
// second, three results are yielded.
foreach(var ___seq in CalcMeasExprPropMatcher.MultiMatchCompound(cOraQdrExpression.CalcMeasExpr, _curr, ctxt)){
_curr = ___seq;
foreach(var ___seq1 in QualifierPropMatcher.MultiMatchCompound(cOraQdrExpression.Qualifier, _curr, ctxt)){
_curr = ___seq1;
yield return _curr;
}
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// The property parts are written in the same order in which Match and MultiMatchCompound visit
// them, joined by &.
builder.Append("(");
builder.Append("OraQdrExpression _");
builder.Append(": (");// OraQdrExpression
builder.Append("(");
builder.Append("@`_.CalcMeasExpr` :");
CalcMeasExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Qualifier` :");
QualifierPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraQdrExpression
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraQualifier nodes on HierarchyRef and then MemberExpr, both matched as
        /// compounds.
        /// </summary>
        public class OraQualifierMatcher : BaseTypeMatcher
        {
            private IMatcher HierarchyRefPropMatcher;
            private IMatcher MemberExprPropMatcher;
            public OraQualifierMatcher( IMatcher HierarchyRefPropMatcherArg, IMatcher MemberExprPropMatcherArg)
            {
                HierarchyRefPropMatcher = HierarchyRefPropMatcherArg;
                MemberExprPropMatcher = MemberExprPropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraQualifier)
                {
                    var cOraQualifier = (OraQualifier)compound;
                    
IMatchResult _ = new MatchResult(true);
// A HierarchyRef failure returns before MemberExpr is looked at.
IMatchResult _aux = HierarchyRefPropMatcher.MatchCompound(cOraQualifier.HierarchyRef);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
_aux = MemberExprPropMatcher.MatchCompound(cOraQualifier.MemberExpr);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraQualifier)
                {
                    var cOraQualifier = (OraQualifier)compound;
                    
// _curr is reset from the outer sequence at each outer step. Each HierarchyRef result therefore
// starts a fresh MemberExpr search instead of building on the last inner result.
foreach(var ___seq in HierarchyRefPropMatcher.MultiMatchCompound(cOraQualifier.HierarchyRef, _curr, ctxt)){
_curr = ___seq;
foreach(var ___seq1 in MemberExprPropMatcher.MultiMatchCompound(cOraQualifier.MemberExpr, _curr, ctxt)){
_curr = ___seq1;
yield return _curr;
}
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// Writes the two property parts joined by &, inside the OraQualifier type wrapper.
builder.Append("(");
builder.Append("OraQualifier _");
builder.Append(": (");// OraQualifier
builder.Append("(");
builder.Append("@`_.HierarchyRef` :");
HierarchyRefPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.MemberExpr` :");
MemberExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraQualifier
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraRankClause nodes on HierarchyRef, then the OrderByClauses sequence, then the
        /// optional WithClause, in that order.
        /// </summary>
        public class OraRankClauseMatcher : BaseTypeMatcher
        {
            private IMatcher HierarchyRefPropMatcher;
            /// <summary>
            /// Works on the whole OrderByClauses list at once, through Match and MultiMatch instead
            /// of the compound or atom entry points.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderDirection> OrderByClausesPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects a WithClause, and Matcher is the matcher
            /// used when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher WithClausePropMatcher;
            public OraRankClauseMatcher( IMatcher HierarchyRefPropMatcherArg, ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderDirection> OrderByClausesPropMatcherArg, OptionMatcher WithClausePropMatcherArg)
            {
                HierarchyRefPropMatcher = HierarchyRefPropMatcherArg;
                OrderByClausesPropMatcher = OrderByClausesPropMatcherArg;
                WithClausePropMatcher = WithClausePropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraRankClause)
                {
                    var cOraRankClause = (OraRankClause)compound;
                    
IMatchResult _ = new MatchResult(true);
IMatchResult _aux = HierarchyRefPropMatcher.MatchCompound(cOraRankClause.HierarchyRef);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
// The sequence matcher gets 0 together with the whole OrderByClauses list, not one element at a
// time.
_aux = OrderByClausesPropMatcher.Match(0, cOraRankClause.OrderByClauses);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
// The optional WithClause passes in two cases. Either the node has one and the option is
// specified, and then the inner matcher decides, or the node has none and the option is not
// specified. A presence mismatch in either direction yields MatchResult.Fail.
if (cOraRankClause.WithClause.HasValue && WithClausePropMatcher.Specified)
      _aux = WithClausePropMatcher.Matcher.MatchCompound(cOraRankClause.WithClause.Value);
else
if (!cOraRankClause.WithClause.HasValue && !WithClausePropMatcher.Specified)
        _aux = new MatchResult(true);
else
        _aux = MatchResult.Fail;
// On a presence mismatch this returns MatchResult.Fail. When the inner matcher ran and failed, its
// own result is returned instead.
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraRankClause)
                {
                    var cOraRankClause = (OraRankClause)compound;
                    
foreach(var ___seq in HierarchyRefPropMatcher.MultiMatchCompound(cOraRankClause.HierarchyRef, _curr, ctxt)){
_curr = ___seq;
// Each HierarchyRef result seeds the sequence matcher, and each sequence result then seeds the
// WithClause step.
foreach(var ___seq1 in OrderByClausesPropMatcher.MultiMatch(0, cOraRankClause.OrderByClauses, _curr, ctxt)){
_curr = ___seq1;
IEnumerable<IMatchResult> ___seq2;
// When both the clause and the option are absent, the current result passes through unchanged as a
// one-element sequence. On a presence mismatch, yield break ends the whole enumeration, not just
// this branch. The check depends only on the node and the option, so it already fires on the first
// pass, and nothing is yielded at all.
if (cOraRankClause.WithClause.HasValue && WithClausePropMatcher.Specified)
      ___seq2 = WithClausePropMatcher.Matcher.MultiMatchCompound(cOraRankClause.WithClause.Value, _curr, ctxt);
else
if (!cOraRankClause.WithClause.HasValue && !WithClausePropMatcher.Specified)
        ___seq2 = MatchResult.SingleElementSequence(_curr);
else
        yield break;
// Whichever sequence was chosen above, each of its results is yielded as a finished match of the
// whole clause.
foreach(var ___seq3 in ___seq2){
_curr = ___seq3;
yield return _curr;
}
}
}
                    
                }
            }
            /// <summary>
            /// Produces the three-part pattern, joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
builder.Append("(");
builder.Append("OraRankClause _");
builder.Append(": (");// OraRankClause
builder.Append("(");
builder.Append("@`_.HierarchyRef` :");
HierarchyRefPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.OrderByClauses` :");
OrderByClausesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.WithClause` :");
// The option matcher writes the WithClause part whether or not it is specified.
WithClausePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraRankClause
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraRankExpression nodes on FunctionName and then RankClause, both matched as
        /// compounds.
        /// </summary>
        public class OraRankExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher FunctionNamePropMatcher;
            private IMatcher RankClausePropMatcher;
            public OraRankExpressionMatcher( IMatcher FunctionNamePropMatcherArg, IMatcher RankClausePropMatcherArg)
            {
                FunctionNamePropMatcher = FunctionNamePropMatcherArg;
                RankClausePropMatcher = RankClausePropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraRankExpression)
                {
                    var cOraRankExpression = (OraRankExpression)compound;
                    
IMatchResult _ = new MatchResult(true);
IMatchResult _aux = FunctionNamePropMatcher.MatchCompound(cOraRankExpression.FunctionName);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
// RankClause is checked only once FunctionName has passed, and its result is combined after the
// FunctionName result.
_aux = RankClausePropMatcher.MatchCompound(cOraRankExpression.RankClause);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraRankExpression)
                {
                    var cOraRankExpression = (OraRankExpression)compound;
                    
// Every FunctionName result is tried against RankClause. A FunctionName result with no RankClause
// alternative simply contributes nothing.
foreach(var ___seq in FunctionNamePropMatcher.MultiMatchCompound(cOraRankExpression.FunctionName, _curr, ctxt)){
_curr = ___seq;
foreach(var ___seq1 in RankClausePropMatcher.MultiMatchCompound(cOraRankExpression.RankClause, _curr, ctxt)){
_curr = ___seq1;
yield return _curr;
}
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// Writes the two property parts joined by &, inside the OraRankExpression type wrapper.
builder.Append("(");
builder.Append("OraRankExpression _");
builder.Append(": (");// OraRankExpression
builder.Append("(");
builder.Append("@`_.FunctionName` :");
FunctionNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.RankClause` :");
RankClausePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraRankExpression
builder.Append(")");
            }
        }

        /// <summary>
        /// Holds no property matchers, so any OraRowNumExpr node matches.
        /// </summary>
        public class OraRowNumExprMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraRowNumExpr)
                {
                    var cOraRowNumExpr = (OraRowNumExpr)compound;
                    
// No property is checked, so the result stays the plain success.
IMatchResult _ = new MatchResult(true);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraRowNumExpr)
                {
                    var cOraRowNumExpr = (OraRowNumExpr)compound;
                    
// Yields currBs exactly once, unchanged, for a node of this type.
yield return _curr;
                    
                }
                else yield break;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// Writes just (OraRowNumExpr _), with no property list after the node name.
builder.Append("(");
builder.Append("OraRowNumExpr _");
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraSeqCurrvalNextvalExpr nodes on SequenceName as a compound, then on Keyword as
        /// an atom.
        /// </summary>
        public class OraSeqCurrvalNextvalExprMatcher : BaseTypeMatcher
        {
            private IMatcher SequenceNamePropMatcher;
            private IMatcher KeywordPropMatcher;
            public OraSeqCurrvalNextvalExprMatcher( IMatcher SequenceNamePropMatcherArg, IMatcher KeywordPropMatcherArg)
            {
                SequenceNamePropMatcher = SequenceNamePropMatcherArg;
                KeywordPropMatcher = KeywordPropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraSeqCurrvalNextvalExpr)
                {
                    var cOraSeqCurrvalNextvalExpr = (OraSeqCurrvalNextvalExpr)compound;
                    
IMatchResult _ = new MatchResult(true);
// SequenceName is checked before Keyword, and a SequenceName failure is returned without calling
// the Keyword matcher.
IMatchResult _aux = SequenceNamePropMatcher.MatchCompound(cOraSeqCurrvalNextvalExpr.SequenceName);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
_aux = KeywordPropMatcher.MatchAtom(cOraSeqCurrvalNextvalExpr.Keyword);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraSeqCurrvalNextvalExpr)
                {
                    var cOraSeqCurrvalNextvalExpr = (OraSeqCurrvalNextvalExpr)compound;
                    
// Keyword alternatives are tried for each SequenceName result, so a result is yielded only when
// both steps succeed on the same path.
foreach(var ___seq in SequenceNamePropMatcher.MultiMatchCompound(cOraSeqCurrvalNextvalExpr.SequenceName, _curr, ctxt)){
_curr = ___seq;
foreach(var ___seq1 in KeywordPropMatcher.MultiMatchAtom(cOraSeqCurrvalNextvalExpr.Keyword, _curr, ctxt)){
_curr = ___seq1;
yield return _curr;
}
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// For sub-patterns S and K this writes (OraSeqCurrvalNextvalExpr _: ((@`_.SequenceName`
// :S)&(@`_.Keyword` :K))).
builder.Append("(");
builder.Append("OraSeqCurrvalNextvalExpr _");
builder.Append(": (");// OraSeqCurrvalNextvalExpr
builder.Append("(");
builder.Append("@`_.SequenceName` :");
SequenceNamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Keyword` :");
KeywordPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraSeqCurrvalNextvalExpr
builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraShareClause nodes on HierarchyRef and then ShareClauseRef, both matched as
        /// compounds.
        /// </summary>
        public class OraShareClauseMatcher : BaseTypeMatcher
        {
            private IMatcher HierarchyRefPropMatcher;
            private IMatcher ShareClauseRefPropMatcher;
            public OraShareClauseMatcher( IMatcher HierarchyRefPropMatcherArg, IMatcher ShareClauseRefPropMatcherArg)
            {
                HierarchyRefPropMatcher = HierarchyRefPropMatcherArg;
                ShareClauseRefPropMatcher = ShareClauseRefPropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraShareClause)
                {
                    var cOraShareClause = (OraShareClause)compound;
                    
IMatchResult _ = new MatchResult(true);
// The two properties are checked in order, and the first failure is returned as is.
IMatchResult _aux = HierarchyRefPropMatcher.MatchCompound(cOraShareClause.HierarchyRef);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
_aux = ShareClauseRefPropMatcher.MatchCompound(cOraShareClause.ShareClauseRef);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var _curr = currBs;
                if (compound is OraShareClause)
                {
                    var cOraShareClause = (OraShareClause)compound;
                    
// If the HierarchyRef matcher yields nothing, the inner loop never runs and the node yields no
// results.
foreach(var ___seq in HierarchyRefPropMatcher.MultiMatchCompound(cOraShareClause.HierarchyRef, _curr, ctxt)){
_curr = ___seq;
foreach(var ___seq1 in ShareClauseRefPropMatcher.MultiMatchCompound(cOraShareClause.ShareClauseRef, _curr, ctxt)){
_curr = ___seq1;
yield return _curr;
}
}
                    
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
// Writes the two property parts joined by &, inside the OraShareClause type wrapper.
builder.Append("(");
builder.Append("OraShareClause _");
builder.Append(": (");// OraShareClause
builder.Append("(");
builder.Append("@`_.HierarchyRef` :");
HierarchyRefPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.ShareClauseRef` :");
ShareClauseRefPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append(")");// /OraShareClause
builder.Append(")");
            }
        }

        public partial class OraHierAncestorExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Match checks MemberExpression, Keyword and Expr in this order, with the Keyword as
            /// an atom and the other two as compounds.
            /// </summary>
            private IMatcher MemberExpressionPropMatcher;
            private IMatcher KeywordPropMatcher;
            private IMatcher ExprPropMatcher;
            public OraHierAncestorExpressionMatcher( IMatcher MemberExpressionPropMatcherArg, IMatcher KeywordPropMatcherArg, IMatcher ExprPropMatcherArg)
            {
                MemberExpressionPropMatcher = MemberExpressionPropMatcherArg;
                KeywordPropMatcher = KeywordPropMatcherArg;
                ExprPropMatcher = ExprPropMatcherArg;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if(compound is OraHierAncestorExpression)
                {
                    var cOraHierAncestorExpression = (OraHierAncestorExpression)compound;
                    
IMatchResult _ = new MatchResult(true);
// Each of the three steps returns the failing property's result at once. For example, if
// MemberExpression passes and Keyword fails, the Expr matcher is never called and the Keyword
// result is returned.
IMatchResult _aux = MemberExpressionPropMatcher.MatchCompound(cOraHierAncestorExpression.MemberExpression);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
_aux = KeywordPropMatcher.MatchAtom(cOraHierAncestorExpression.Keyword);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
// Expr is reached only after the first two properties have passed, so a success here combines all
// three results.
_aux = ExprPropMatcher.MatchCompound(cOraHierAncestorExpression.Expr);
if (!_aux.Success) return _aux;
_ = _.Combine(_aux);
                    return _;
                }
                return MatchResult.Fail;
            }
        }

    }
}
