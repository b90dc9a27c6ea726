/*
 * Defines matchers for syntax tree nodes. Each one accepts a compound only when it has a single
 * node type, then hands one of that node's properties to a child matcher supplied at construction.
 * Most classes offer three entry points with one layout. Match gives one result and fails fast on
 * a wrong type or a failed child. MultiMatchCompound lazily streams every result the child yields
 * from a starting binding state and context. GenerateMatchinePattern writes a bracketed text form
 * into a shared StringBuilder, recursing into the child. Children are built first and passed
 * inward, so a full pattern is a tree of matcher objects.
 */
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG 
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class TdHandlerMultipleStatementsMatcher : BaseTypeMatcher {
            /// <summary>
            /// Writes the pattern text for a node with three properties, joining the Begin,
            /// HandlerStatements and End_ clauses with '&amp;'. Each child writes its own text in
            /// place between the appended pieces, so the order of the Append calls fixes the
            /// output. With children writing A, B and C the result is (TdHandlerMultipleStatements
            /// _: ((@`_.Begin` :A)&amp;(@`_.HandlerStatements` :B)&amp;(@`_.End_` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdHandlerMultipleStatements _");
                builder.Append(": (");
                builder.Append("(");
                // Each clause pairs a property path on '_', the node named in the head, with the
                // child's pattern text written right after the colon.
                builder.Append("@`_.Begin` :");
                this.BeginPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' goes only between clauses and never after the last one, so adding a property
                // needs both a separator and a new bracketed clause.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HandlerStatements` :");
                this.HandlerStatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End_` :");
                this.End_PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the group opened by ': (', and the next line closes the very first
                // bracket, so the output has as many ')' as '('.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdHandlerSingleStatement node by testing its HandlerStatement property with
        /// one child matcher, held for the life of the object.
        /// </summary>
        public class TdHandlerSingleStatementMatcher : BaseTypeMatcher {
            /// <summary>
            /// This is the child matcher for HandlerStatement. It is called through MatchCompound
            /// and MultiMatchCompound, so it receives the property as a compound.
            /// </summary>
            private IMatcher HandlerStatementPropMatcher;
            /// <summary>
            /// Stores the child as given. That same child serves every later call to Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public TdHandlerSingleStatementMatcher(IMatcher HandlerStatementPropMatcher) {
                this.HandlerStatementPropMatcher = HandlerStatementPropMatcher;
            }
            /// <summary>
            /// Gives a single result. A compound of another type, or null (for which 'is' is
            /// false), gets a failing result. Otherwise the child's result for HandlerStatement is
            /// folded into a success.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdHandlerSingleStatement)) {
                    IMatchResult HandlerStatementMatch;
                    TdHandlerSingleStatement tmpTdHandlerSingleStatement = ((TdHandlerSingleStatement)(compound));
                    // Starts from a success so that Combine below has a base to merge the child's
                    // result into.
                    result = new MatchResult(true);
                    HandlerStatementMatch = HandlerStatementPropMatcher.MatchCompound(tmpTdHandlerSingleStatement.HandlerStatement);
                    // On a child failure the child's own result is returned, not MatchResult.Fail,
                    // so whatever that failing result carries reaches the caller unchanged.
                    if ((HandlerStatementMatch.Success == false)) {
                        return HandlerStatementMatch;
                    }
                    // Reached only when the child succeeded, so the combined result starts from
                    // two successes.
                    result = result.Combine(HandlerStatementMatch);
                }
                else {
                    // A wrong node type fails at once, and the child is never consulted.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// This is an iterator method, so nothing runs, not even the type test, until the
            /// caller starts enumerating. For the right node type it yields each result the child
            /// produces for HandlerStatement from currBs, in the child's order. For any other type,
            /// or null, the sequence is empty rather than holding a failure, unlike Match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdHandlerSingleStatement)) {
                    TdHandlerSingleStatement tmpTdHandlerSingleStatement = ((TdHandlerSingleStatement)(compound));
                    // The child's sequence is created once with the incoming currBs, so
                    // reassigning _currBs inside the loop does not change what the child receives.
                    // Each yielded value is simply the child's item: if the child yields three
                    // results, this yields those three in the same order.
                    foreach (IMatchResult item in HandlerStatementPropMatcher.MultiMatchCompound(tmpTdHandlerSingleStatement.HandlerStatement, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Writes the head and property path, then the child's text, then three closing
            /// brackets. With a child writing X the output is (TdHandlerSingleStatement _:
            /// ((@`_.HandlerStatement` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdHandlerSingleStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HandlerStatement` :");
                this.HandlerStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdCollationInvoker node through its One property. One is tested as an atom via
        /// MatchAtom and MultiMatchAtom, not as a compound.
        /// </summary>
        public class TdCollationInvokerMatcher : BaseTypeMatcher {
            /// <summary>
            /// This is the child matcher for One; it receives atom calls only.
            /// </summary>
            private IMatcher OnePropMatcher;
            public TdCollationInvokerMatcher(IMatcher OnePropMatcher) {
                this.OnePropMatcher = OnePropMatcher;
            }
            /// <summary>
            /// Has the same fail-fast shape as the other Match methods. A wrong type or null gives
            /// MatchResult.Fail, a failing child result is returned as is, and a passing one is
            /// combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdCollationInvoker)) {
                    IMatchResult OneMatch;
                    TdCollationInvoker tmpTdCollationInvoker = ((TdCollationInvoker)(compound));
                    result = new MatchResult(true);
                    OneMatch = OnePropMatcher.MatchAtom(tmpTdCollationInvoker.One);
                    if ((OneMatch.Success == false)) {
                        return OneMatch;
                    }
                    result = result.Combine(OneMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Streams the child's atom results for One, lazily and in the child's order; a node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdCollationInvoker)) {
                    TdCollationInvoker tmpTdCollationInvoker = ((TdCollationInvoker)(compound));
                    foreach (IMatchResult item in OnePropMatcher.MultiMatchAtom(tmpTdCollationInvoker.One, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// With a child writing X the text is (TdCollationInvoker _: ((@`_.One` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdCollationInvoker _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.One` :");
                this.OnePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdExternalDataAccess node by its Keyword property, which is tested as an atom.
        /// </summary>
        public class TdExternalDataAccessMatcher : BaseTypeMatcher {
            private IMatcher KeywordPropMatcher;
            public TdExternalDataAccessMatcher(IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// A Keyword mismatch returns the child's result, while a type mismatch returns
            /// MatchResult.Fail; only a type match plus a child success gives the combined success.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdExternalDataAccess)) {
                    IMatchResult KeywordMatch;
                    TdExternalDataAccess tmpTdExternalDataAccess = ((TdExternalDataAccess)(compound));
                    result = new MatchResult(true);
                    KeywordMatch = KeywordPropMatcher.MatchAtom(tmpTdExternalDataAccess.Keyword);
                    if ((KeywordMatch.Success == false)) {
                        return KeywordMatch;
                    }
                    result = result.Combine(KeywordMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields nothing for a node of another type. Otherwise it passes Keyword, currBs and
            /// ctxt to the child's MultiMatchAtom and forwards each result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdExternalDataAccess)) {
                    TdExternalDataAccess tmpTdExternalDataAccess = ((TdExternalDataAccess)(compound));
                    foreach (IMatchResult item in KeywordPropMatcher.MultiMatchAtom(tmpTdExternalDataAccess.Keyword, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output for a child writing K: (TdExternalDataAccess _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdExternalDataAccess _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdExternalName node by its Path property, which is handed to the child as an
        /// atom.
        /// </summary>
        public class TdExternalNameMatcher : BaseTypeMatcher {
            private IMatcher PathPropMatcher;
            public TdExternalNameMatcher(IMatcher PathPropMatcher) {
                this.PathPropMatcher = PathPropMatcher;
            }
            /// <summary>
            /// Only Path is checked. A TdExternalName passes exactly when the type test holds and
            /// the child accepts Path.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdExternalName)) {
                    IMatchResult PathMatch;
                    TdExternalName tmpTdExternalName = ((TdExternalName)(compound));
                    result = new MatchResult(true);
                    PathMatch = PathPropMatcher.MatchAtom(tmpTdExternalName.Path);
                    if ((PathMatch.Success == false)) {
                        return PathMatch;
                    }
                    result = result.Combine(PathMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazy like the other multi-match methods: the type test and the child call happen on
            /// the first MoveNext, and the child's results are then forwarded one by one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdExternalName)) {
                    TdExternalName tmpTdExternalName = ((TdExternalName)(compound));
                    foreach (IMatchResult item in PathPropMatcher.MultiMatchAtom(tmpTdExternalName.Path, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// The path written is '_.Path', the same property read in Match and
            /// MultiMatchCompound. Renaming one without the other makes the text disagree with what
            /// is matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdExternalName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                this.PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdParameterStyleKeywords node by its Keyword atom. Its code has the same shape
        /// as TdExternalDataAccessMatcher and differs only in node type.
        /// </summary>
        public class TdParameterStyleKeywordsMatcher : BaseTypeMatcher {
            private IMatcher KeywordPropMatcher;
            public TdParameterStyleKeywordsMatcher(IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// Has three outcomes: MatchResult.Fail for another type, the child's failing result
            /// when Keyword misses, or a success combined with the child's result.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdParameterStyleKeywords)) {
                    IMatchResult KeywordMatch;
                    TdParameterStyleKeywords tmpTdParameterStyleKeywords = ((TdParameterStyleKeywords)(compound));
                    result = new MatchResult(true);
                    KeywordMatch = KeywordPropMatcher.MatchAtom(tmpTdParameterStyleKeywords.Keyword);
                    if ((KeywordMatch.Success == false)) {
                        return KeywordMatch;
                    }
                    result = result.Combine(KeywordMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdParameterStyleKeywords)) {
                    TdParameterStyleKeywords tmpTdParameterStyleKeywords = ((TdParameterStyleKeywords)(compound));
                    // Each result the child yields for Keyword is passed straight through, so an
                    // empty child sequence makes this one empty too.
                    foreach (IMatchResult item in KeywordPropMatcher.MultiMatchAtom(tmpTdParameterStyleKeywords.Keyword, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text K: (TdParameterStyleKeywords _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdParameterStyleKeywords _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdReferencesClause node by its ReferenceName property. The property goes to
        /// the child as a compound, so the child can itself be a type matcher and nest.
        /// </summary>
        public class TdReferencesClauseMatcher : BaseTypeMatcher {
            private IMatcher ReferenceNamePropMatcher;
            public TdReferencesClauseMatcher(IMatcher ReferenceNamePropMatcher) {
                this.ReferenceNamePropMatcher = ReferenceNamePropMatcher;
            }
            /// <summary>
            /// Fails with MatchResult.Fail for another type. Otherwise the outcome follows the
            /// child's verdict on ReferenceName.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdReferencesClause)) {
                    IMatchResult ReferenceNameMatch;
                    TdReferencesClause tmpTdReferencesClause = ((TdReferencesClause)(compound));
                    result = new MatchResult(true);
                    ReferenceNameMatch = ReferenceNamePropMatcher.MatchCompound(tmpTdReferencesClause.ReferenceName);
                    if ((ReferenceNameMatch.Success == false)) {
                        return ReferenceNameMatch;
                    }
                    result = result.Combine(ReferenceNameMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Forwards each binding result the child finds for ReferenceName from currBs. When the
            /// child is itself a type matcher, its results flow back up through this loop.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdReferencesClause)) {
                    TdReferencesClause tmpTdReferencesClause = ((TdReferencesClause)(compound));
                    foreach (IMatchResult item in ReferenceNamePropMatcher.MultiMatchCompound(tmpTdReferencesClause.ReferenceName, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text R: (TdReferencesClause _: ((@`_.ReferenceName` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdReferencesClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReferenceName` :");
                this.ReferenceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdReplaceFunctionStart node by its Options property, a sequence of
        /// SqlStartOption items. It uses a sequence matcher rather than a single-value one.
        /// </summary>
        public class TdReplaceFunctionStartMatcher : BaseTypeMatcher {
            /// <summary>
            /// This sequence matcher is typed to SqlStartOption, and its calls take a start index
            /// as well as the sequence.
            /// </summary>
            private ISeqMatcher<SqlStartOption> OptionsPropMatcher;
            public TdReplaceFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher) {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdReplaceFunctionStart)) {
                    IMatchResult OptionsMatch;
                    TdReplaceFunctionStart tmpTdReplaceFunctionStart = ((TdReplaceFunctionStart)(compound));
                    result = new MatchResult(true);
                    // The start index passed here is 0, and MultiMatch below passes the same 0, so
                    // both entry points begin the sequence match from the same place.
                    OptionsMatch = OptionsPropMatcher.Match(0, tmpTdReplaceFunctionStart.Options);
                    if ((OptionsMatch.Success == false)) {
                        return OptionsMatch;
                    }
                    result = result.Combine(OptionsMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdReplaceFunctionStart)) {
                    TdReplaceFunctionStart tmpTdReplaceFunctionStart = ((TdReplaceFunctionStart)(compound));
                    // Forwards the sequence matcher's results for Options from index 0, starting
                    // from currBs; a node of another type yields nothing.
                    foreach (IMatchResult item in OptionsPropMatcher.MultiMatch(0, tmpTdReplaceFunctionStart.Options, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text S: (TdReplaceFunctionStart _: ((@`_.Options` :S))). The
            /// sequence matcher writes its own text for the whole option list.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdReplaceFunctionStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdReturnExpr node by its Expr property, which is passed to the child as a
        /// compound.
        /// </summary>
        public class TdReturnExprMatcher : BaseTypeMatcher {
            private IMatcher ExprPropMatcher;
            public TdReturnExprMatcher(IMatcher ExprPropMatcher) {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// A TdReturnExpr succeeds only if the child accepts Expr; a failing child result is
            /// returned as is.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdReturnExpr)) {
                    IMatchResult ExprMatch;
                    TdReturnExpr tmpTdReturnExpr = ((TdReturnExpr)(compound));
                    result = new MatchResult(true);
                    ExprMatch = ExprPropMatcher.MatchCompound(tmpTdReturnExpr.Expr);
                    if ((ExprMatch.Success == false)) {
                        return ExprMatch;
                    }
                    result = result.Combine(ExprMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdReturnExpr)) {
                    TdReturnExpr tmpTdReturnExpr = ((TdReturnExpr)(compound));
                    // Results come back in the child's order, and this method adds no filtering of
                    // its own.
                    foreach (IMatchResult item in ExprPropMatcher.MultiMatchCompound(tmpTdReturnExpr.Expr, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text E: (TdReturnExpr _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdReturnExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdSpecificLanguage node by its Languague property, tested as an atom. That
        /// spelling is the property's name as used here and must match in both the code and the
        /// pattern text.
        /// </summary>
        public class TdSpecificLanguageMatcher : BaseTypeMatcher {
            private IMatcher LanguaguePropMatcher;
            public TdSpecificLanguageMatcher(IMatcher LanguaguePropMatcher) {
                this.LanguaguePropMatcher = LanguaguePropMatcher;
            }
            /// <summary>
            /// Another type gives MatchResult.Fail. A failing atom match on Languague gives the
            /// child's own result.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdSpecificLanguage)) {
                    IMatchResult LanguagueMatch;
                    TdSpecificLanguage tmpTdSpecificLanguage = ((TdSpecificLanguage)(compound));
                    result = new MatchResult(true);
                    LanguagueMatch = LanguaguePropMatcher.MatchAtom(tmpTdSpecificLanguage.Languague);
                    if ((LanguagueMatch.Success == false)) {
                        return LanguagueMatch;
                    }
                    result = result.Combine(LanguagueMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Empty for any other node type; otherwise yields each atom result the child gives for
            /// Languague, in order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdSpecificLanguage)) {
                    TdSpecificLanguage tmpTdSpecificLanguage = ((TdSpecificLanguage)(compound));
                    foreach (IMatchResult item in LanguaguePropMatcher.MultiMatchAtom(tmpTdSpecificLanguage.Languague, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdSpecificLanguage _");
                builder.Append(": (");
                builder.Append("(");
                // The path text uses the same spelling as the property read above, so the
                // generated pattern names the property this matcher checks.
                builder.Append("@`_.Languague` :");
                this.LanguaguePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdVaryingClause node by its VaryingOption property, which is passed to the
        /// child as a compound.
        /// </summary>
        public class TdVaryingClauseMatcher : BaseTypeMatcher {
            private IMatcher VaryingOptionPropMatcher;
            public TdVaryingClauseMatcher(IMatcher VaryingOptionPropMatcher) {
                this.VaryingOptionPropMatcher = VaryingOptionPropMatcher;
            }
            /// <summary>
            /// Success needs both the type test and the child's match on VaryingOption; either
            /// failing stops the method at once.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdVaryingClause)) {
                    IMatchResult VaryingOptionMatch;
                    TdVaryingClause tmpTdVaryingClause = ((TdVaryingClause)(compound));
                    result = new MatchResult(true);
                    VaryingOptionMatch = VaryingOptionPropMatcher.MatchCompound(tmpTdVaryingClause.VaryingOption);
                    if ((VaryingOptionMatch.Success == false)) {
                        return VaryingOptionMatch;
                    }
                    result = result.Combine(VaryingOptionMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdVaryingClause)) {
                    TdVaryingClause tmpTdVaryingClause = ((TdVaryingClause)(compound));
                    // Each result the child yields for VaryingOption is forwarded unchanged,
                    // starting from the incoming currBs.
                    foreach (IMatchResult item in VaryingOptionPropMatcher.MultiMatchCompound(tmpTdVaryingClause.VaryingOption, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text V: (TdVaryingClause _: ((@`_.VaryingOption` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdVaryingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.VaryingOption` :");
                this.VaryingOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdVaryingColumnsOption node by its NumericParameter property, which is passed
        /// to the child as a compound.
        /// </summary>
        public class TdVaryingColumnsOptionMatcher : BaseTypeMatcher {
            private IMatcher NumericParameterPropMatcher;
            public TdVaryingColumnsOptionMatcher(IMatcher NumericParameterPropMatcher) {
                this.NumericParameterPropMatcher = NumericParameterPropMatcher;
            }
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdVaryingColumnsOption)) {
                    IMatchResult NumericParameterMatch;
                    TdVaryingColumnsOption tmpTdVaryingColumnsOption = ((TdVaryingColumnsOption)(compound));
                    result = new MatchResult(true);
                    // NumericParameter goes to MatchCompound, not MatchAtom, so the child receives
                    // it as a compound value.
                    NumericParameterMatch = NumericParameterPropMatcher.MatchCompound(tmpTdVaryingColumnsOption.NumericParameter);
                    if ((NumericParameterMatch.Success == false)) {
                        return NumericParameterMatch;
                    }
                    result = result.Combine(NumericParameterMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdVaryingColumnsOption)) {
                    TdVaryingColumnsOption tmpTdVaryingColumnsOption = ((TdVaryingColumnsOption)(compound));
                    // Each result from the child is yielded unchanged; for another node type the
                    // loop never runs.
                    foreach (IMatchResult item in NumericParameterPropMatcher.MultiMatchCompound(tmpTdVaryingColumnsOption.NumericParameter, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text N: (TdVaryingColumnsOption _: ((@`_.NumericParameter` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdVaryingColumnsOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NumericParameter` :");
                this.NumericParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdVaryingUsingFunctionOption node by its FunctionName property, which is
        /// passed to the child as a compound.
        /// </summary>
        public class TdVaryingUsingFunctionOptionMatcher : BaseTypeMatcher {
            private IMatcher FunctionNamePropMatcher;
            public TdVaryingUsingFunctionOptionMatcher(IMatcher FunctionNamePropMatcher) {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
            }
            /// <summary>
            /// Another type gives MatchResult.Fail, a failing FunctionName match gives the child's
            /// result, and a passing one is combined into a success.
            /// </summary>
            public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
                IMatchResult result;
                if ((compound is TdVaryingUsingFunctionOption)) {
                    IMatchResult FunctionNameMatch;
                    TdVaryingUsingFunctionOption tmpTdVaryingUsingFunctionOption = ((TdVaryingUsingFunctionOption)(compound));
                    result = new MatchResult(true);
                    FunctionNameMatch = FunctionNamePropMatcher.MatchCompound(tmpTdVaryingUsingFunctionOption.FunctionName);
                    if ((FunctionNameMatch.Success == false)) {
                        return FunctionNameMatch;
                    }
                    result = result.Combine(FunctionNameMatch);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult _currBs = currBs;
                if ((compound is TdVaryingUsingFunctionOption)) {
                    TdVaryingUsingFunctionOption tmpTdVaryingUsingFunctionOption = ((TdVaryingUsingFunctionOption)(compound));
                    // Forwards the child's results for FunctionName in order, each computed from
                    // the currBs given at the start.
                    foreach (IMatchResult item in FunctionNamePropMatcher.MultiMatchCompound(tmpTdVaryingUsingFunctionOption.FunctionName, _currBs, ctxt)) {
                        _currBs = item;
                        yield return _currBs;
                    }
                }
            }
            /// <summary>
            /// Output with child text F: (TdVaryingUsingFunctionOption _: ((@`_.FunctionName`
            /// :F))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdVaryingUsingFunctionOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FunctionName` :");
                this.FunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdCreateForeignTableStartMatcher : BaseTypeMatcher {
            /// <summary>
            /// Matcher for the Multiset property, typed as OptionMatcher rather than IMatcher like
            /// the other children.
            /// </summary>
            private OptionMatcher MultisetPropMatcher;
            /// <summary>
            /// Stores the Multiset matcher given at construction; the constructor sets no other
            /// state.
            /// </summary>
            public TdCreateForeignTableStartMatcher(OptionMatcher MultisetPropMatcher) {
                this.MultisetPropMatcher = MultisetPropMatcher;
            }
        }
    }
}
