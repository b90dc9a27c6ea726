/*
 * Matches T-SQL syntax tree nodes against patterns, with one nested matcher class per node type,
 * each built from the sub-matchers for that node's properties. Match first checks the node's
 * runtime type. It then runs the property sub-matchers in declaration order, returns the first
 * failing result as is, and otherwise folds all results into one success. MultiMatchCompound
 * threads a binding state through the same properties with nested lazy loops, so it yields every
 * combination the sub-matchers allow. GenerateMatchinePattern writes a textual form of the
 * pattern: the node type name, then one "@`_.Prop` :" section per property, joined by "&".
 */
namespace Miberia.Transact.Sql.Ast.AMG;
using Zenletia.Common.Tools.Matching;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast.AMG;
using System.Collections.Generic;
using System.Text;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

  #region Matchers
    #region TSqlForSystemTimeAllMatcher
    public partial class TSqlForSystemTimeAllMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Returns MatchResult.Fail when the node is not a TSqlForSystemTimeAll. When the node has
        /// that type but SystemTime does not match, it returns the sub-matcher's own failure result
        /// instead, so a caller can tell a wrong node type from a failed property.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlForSystemTimeAll)
            {
                TSqlForSystemTimeAll ast = (TSqlForSystemTimeAll)compound;
                // The result starts as an empty success so Combine can fold in each property's
                // result; with all properties matching, the returned value is this seed combined
                // with every property result in order.
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // SystemTime is compared as an atom (MatchAtom), not walked as a compound node.
                tRs = SystemTimePropMatcher.MatchAtom(ast.SystemTime);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one result per alternative the SystemTime matcher produces, each built from
        /// currBs; a node of another type yields an empty sequence rather than a failure result, so
        /// "no match" here means "nothing enumerated".
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlForSystemTimeAll compound2)
            {
                foreach (var tBs in SystemTimePropMatcher.MultiMatchAtom(compound2.SystemTime, bs, ctxt))
                {
                    bs = tBs;
                    yield return bs;
                }
            }
        }

        /// <summary>
        /// With a sub-pattern X this writes "(TSqlForSystemTimeAll _: ((@`_.SystemTime` :X)))"; the
        /// three opening parentheses must stay balanced by the three closing appends below.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlForSystemTimeAll _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SystemTime` :");
            this.SystemTimePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlForSystemTimeContainedInMatcher
    /// <summary>
    /// Matches a TSqlForSystemTimeContainedIn node whose SystemTime atom and Dates compound both
    /// satisfy their sub-matchers.
    /// </summary>
    public class TSqlForSystemTimeContainedInMatcher : BaseTypeMatcher
    {
        private IMatcher SystemTimePropMatcher;
        private IMatcher DatesPropMatcher;

        public TSqlForSystemTimeContainedInMatcher(IMatcher SystemTimePropMatcher, IMatcher DatesPropMatcher)
        {
            this.SystemTimePropMatcher = SystemTimePropMatcher;
            this.DatesPropMatcher = DatesPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlForSystemTimeContainedIn)
            {
                TSqlForSystemTimeContainedIn ast = (TSqlForSystemTimeContainedIn)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // SystemTime is checked first; when it fails, Dates is never examined and the
                // SystemTime failure is what the caller gets.
                tRs = SystemTimePropMatcher.MatchAtom(ast.SystemTime);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                // Dates is a child node, so it goes through MatchCompound rather than MatchAtom.
                tRs = DatesPropMatcher.MatchCompound(ast.Dates);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// The nested loops backtrack: each SystemTime binding seeds a fresh Dates enumeration, so
        /// bindings made for SystemTime are visible while matching Dates. For example, 2 SystemTime
        /// alternatives with 3 Dates alternatives each give up to 6 results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlForSystemTimeContainedIn compound2)
            {
                foreach (var tBs in SystemTimePropMatcher.MultiMatchAtom(compound2.SystemTime, bs, ctxt))
                {
                    bs = tBs;
                    // The inner call receives the binding from the current outer alternative, not
                    // the original currBs.
                    foreach (var tBs1 in DatesPropMatcher.MultiMatchCompound(compound2.Dates, bs, ctxt))
                    {
                        // The reassignment of bs here does not reach the next outer alternative,
                        // because the outer loop resets bs to its own tBs before starting Dates
                        // again.
                        bs = tBs1;
                        yield return bs;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlForSystemTimeContainedIn _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SystemTime` :");
            this.SystemTimePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // "&" joins the two property sections, e.g. "(TSqlForSystemTimeContainedIn _:
            // ((@`_.SystemTime` :A)&(@`_.Dates` :B)))".
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Dates` :");
            this.DatesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlIfExistsMatcher
    /// <summary>
    /// Matches a TSqlIfExists node on its type alone; it holds no property sub-matchers.
    /// </summary>
    public class TSqlIfExistsMatcher : BaseTypeMatcher
    {
        public TSqlIfExistsMatcher()
        {
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlIfExists)
            {
                // With no properties to check, the seed success is returned unchanged.
                MatchResult Rs = new MatchResult(true);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlIfExists)
            {
                // Yields currBs exactly once and unchanged, so this matcher adds no bindings and
                // does not multiply alternatives.
                yield return bs;
            }
        }

        /// <summary>
        /// Writes only "(TSqlIfExists _)", with no ": (...)" property part.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlIfExists _");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlIndexPartitionMatcher
    /// <summary>
    /// The Value property of TSqlIndexPartition holds one of two alternatives, told apart by Kind;
    /// a ChoiceMatcher carries the Kind it expects and a single matcher for that branch.
    /// </summary>
    public class TSqlIndexPartitionMatcher : BaseTypeMatcher
    {
        private ChoiceMatcher ValuePropMatcher;

        public TSqlIndexPartitionMatcher(ChoiceMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlIndexPartition)
            {
                TSqlIndexPartition ast = (TSqlIndexPartition)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;
                // The branch is picked by Kind. If the node's Kind differs from the matcher's
                // Kind, the result is Fail and the inner matcher is never called (node Kind 2
                // against matcher Kind 1 fails). When they agree, Kind 1 matches Value1 and Kind 2
                // matches Value2. Any other Kind also fails.
                if (ast.Value.Kind == this.ValuePropMatcher.Kind)
                {
                    if (ast.Value.Kind == 1)
                    {
                        tRs = ValuePropMatcher.Matcher.MatchCompound(ast.Value.Value1);
                    }
                    else
                    {
                        if (ast.Value.Kind == 2)
                        {
                            tRs = ValuePropMatcher.Matcher.MatchCompound(ast.Value.Value2);
                        }
                        else
                        {
                            tRs = MatchResult.Fail;
                        }
                    }
                }
                else
                {
                    tRs = MatchResult.Fail;
                }

                // The failure from the Kind check or from the chosen branch comes back as is.
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlIndexPartition compound2)
            {
                // A Kind mismatch makes the sequence empty, with no call to the inner matcher.
                if (compound2.Value.Kind == this.ValuePropMatcher.Kind)
                {
                    IEnumerable<IMatchResult> _this;
                    if (compound2.Value.Kind == 1)
                    {
                        _this = ValuePropMatcher.Matcher.MultiMatchCompound(compound2.Value.Value1, bs, ctxt);
                    }
                    else
                    {
                        // Kinds other than 1 and 2 end the enumeration with no results, the lazy
                        // counterpart of the Fail in Match.
                        if (compound2.Value.Kind != 2)
                        {
                            yield break;
                        }

                        _this = ValuePropMatcher.Matcher.MultiMatchCompound(compound2.Value.Value2, bs, ctxt);
                    }

                    // The sequence for the chosen branch is enumerated here, so both branches
                    // share one loop; each inner alternative is passed through unchanged.
                    foreach (var tBs in _this)
                    {
                        bs = tBs;
                        yield return bs;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlIndexPartition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            // The choice matcher writes its own sub-pattern inside the "@`_.Value` :" section.
            this.ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlInsertionTargetTableValuedFunctionCallMatcher
    /// <summary>
    /// Matches a TSqlInsertionTargetTableValuedFunctionCall node by passing its TableValued child
    /// to the one sub-matcher.
    /// </summary>
    public class TSqlInsertionTargetTableValuedFunctionCallMatcher : BaseTypeMatcher
    {
        private IMatcher TableValuedPropMatcher;

        public TSqlInsertionTargetTableValuedFunctionCallMatcher(IMatcher TableValuedPropMatcher)
        {
            this.TableValuedPropMatcher = TableValuedPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlInsertionTargetTableValuedFunctionCall)
            {
                TSqlInsertionTargetTableValuedFunctionCall ast =
                    (TSqlInsertionTargetTableValuedFunctionCall)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // TableValued is a child node, matched with MatchCompound; its failure is returned
                // directly.
                tRs = TableValuedPropMatcher.MatchCompound(ast.TableValued);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlInsertionTargetTableValuedFunctionCall compound2)
            {
                // Each TableValued alternative, built on currBs, is yielded as it is produced; a
                // node of another type yields nothing.
                foreach (var tBs in TableValuedPropMatcher.MultiMatchCompound(compound2.TableValued, bs, ctxt))
                {
                    bs = tBs;
                    yield return bs;
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlInsertionTargetTableValuedFunctionCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TableValued` :");
            this.TableValuedPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlKeywordEqualsExprMatcher
    /// <summary>
    /// Matches a TSqlKeywordEqualsExpr node by checking its Keyword child and then its Expr child,
    /// both as compound nodes.
    /// </summary>
    public class TSqlKeywordEqualsExprMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordPropMatcher;
        private IMatcher ExprPropMatcher;

        public TSqlKeywordEqualsExprMatcher(IMatcher KeywordPropMatcher, IMatcher ExprPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlKeywordEqualsExpr)
            {
                TSqlKeywordEqualsExpr ast = (TSqlKeywordEqualsExpr)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // Keyword goes first, so Expr is skipped when Keyword fails.
                tRs = KeywordPropMatcher.MatchCompound(ast.Keyword);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                tRs = ExprPropMatcher.MatchCompound(ast.Expr);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlKeywordEqualsExpr compound2)
            {
                // Every Keyword binding drives its own Expr enumeration, so the alternatives
                // multiply: 2 Keyword alternatives and 2 Expr alternatives each give up to 4
                // results.
                foreach (var tBs in KeywordPropMatcher.MultiMatchCompound(compound2.Keyword, bs, ctxt))
                {
                    bs = tBs;
                    foreach (var tBs1 in ExprPropMatcher.MultiMatchCompound(compound2.Expr, bs, ctxt))
                    {
                        bs = tBs1;
                        yield return bs;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlKeywordEqualsExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            this.KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Gives "(TSqlKeywordEqualsExpr _: ((@`_.Keyword` :K)&(@`_.Expr` :E)))" for
            // sub-patterns K and E.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlLabeledMultiStatMatcher
    /// <summary>
    /// Matches a TSqlLabeledMultiStat node: its Label child goes to a plain matcher, and its
    /// Statements list goes to a sequence matcher over ISqlStatement items.
    /// </summary>
    public class TSqlLabeledMultiStatMatcher : BaseTypeMatcher
    {
        private IMatcher LabelPropMatcher;
        private ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;

        public TSqlLabeledMultiStatMatcher(
            IMatcher LabelPropMatcher
            , ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher)
        {
            this.LabelPropMatcher = LabelPropMatcher;
            this.StatementsPropMatcher = StatementsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlLabeledMultiStat)
            {
                TSqlLabeledMultiStat ast = (TSqlLabeledMultiStat)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                tRs = LabelPropMatcher.MatchCompound(ast.Label);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                // The Statements list goes to the sequence matcher's own Match, called with 0 and
                // the whole list, not to MatchCompound; its result is then checked and combined
                // like any other property.
                tRs = StatementsPropMatcher.Match(0, ast.Statements);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlLabeledMultiStat compound2)
            {
                foreach (var tBs in LabelPropMatcher.MultiMatchCompound(compound2.Label, bs, ctxt))
                {
                    bs = tBs;
                    // The sequence matcher's MultiMatch gets the same 0 and list, plus the binding
                    // from the current Label alternative, so the label bindings carry into the
                    // statement matching.
                    foreach (var tBs1 in StatementsPropMatcher.MultiMatch(0, compound2.Statements, bs, ctxt))
                    {
                        bs = tBs1;
                        yield return bs;
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlLabeledMultiStat _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Label` :");
            this.LabelPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Statements` :");
            // The sequence matcher writes its own pattern inside the "@`_.Statements` :" section.
            this.StatementsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlLanguageArgumentMatcher
    /// <summary>
    /// Matches a TSqlLanguageArgument node by passing its LanguageName child to the one
    /// sub-matcher.
    /// </summary>
    public class TSqlLanguageArgumentMatcher : BaseTypeMatcher
    {
        private IMatcher LanguageNamePropMatcher;

        public TSqlLanguageArgumentMatcher(IMatcher LanguageNamePropMatcher)
        {
            this.LanguageNamePropMatcher = LanguageNamePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlLanguageArgument)
            {
                TSqlLanguageArgument ast = (TSqlLanguageArgument)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // LanguageName is matched as a compound node; its failure result is returned as
                // is.
                tRs = LanguageNamePropMatcher.MatchCompound(ast.LanguageName);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlLanguageArgument compound2)
            {
                // Yields each LanguageName alternative built on currBs; another node type yields
                // nothing.
                foreach (var tBs in LanguageNamePropMatcher.MultiMatchCompound(compound2.LanguageName, bs, ctxt))
                {
                    bs = tBs;
                    yield return bs;
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlLanguageArgument _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LanguageName` :");
            this.LanguageNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlLinenoStatementMatcher
    /// <summary>
    /// Matches a TSqlLinenoStatement node by passing its Line child to the one sub-matcher.
    /// </summary>
    public class TSqlLinenoStatementMatcher : BaseTypeMatcher
    {
        private IMatcher LinePropMatcher;

        public TSqlLinenoStatementMatcher(IMatcher LinePropMatcher)
        {
            this.LinePropMatcher = LinePropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlLinenoStatement)
            {
                TSqlLinenoStatement ast = (TSqlLinenoStatement)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // Line goes through MatchCompound; a failure returns that result and a success is
                // folded into the seed.
                tRs = LinePropMatcher.MatchCompound(ast.Line);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlLinenoStatement compound2)
            {
                // Each Line alternative is yielded as it is produced, so consumers can stop early
                // without running the rest.
                foreach (var tBs in LinePropMatcher.MultiMatchCompound(compound2.Line, bs, ctxt))
                {
                    bs = tBs;
                    yield return bs;
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlLinenoStatement _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Line` :");
            this.LinePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlLocalVariableAssignExpressionMatcher
    /// <summary>
    /// Matches a TSqlLocalVariableAssignExpression node on three properties in order: Variable
    /// (compound), Operator (atom), then Expression (compound).
    /// </summary>
    public class TSqlLocalVariableAssignExpressionMatcher : BaseTypeMatcher
    {
        private IMatcher VariablePropMatcher;
        private IMatcher OperatorPropMatcher;
        private IMatcher ExpressionPropMatcher;

        public TSqlLocalVariableAssignExpressionMatcher(IMatcher VariablePropMatcher, IMatcher OperatorPropMatcher,
            IMatcher ExpressionPropMatcher)
        {
            this.VariablePropMatcher = VariablePropMatcher;
            this.OperatorPropMatcher = OperatorPropMatcher;
            this.ExpressionPropMatcher = ExpressionPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is TSqlLocalVariableAssignExpression)
            {
                TSqlLocalVariableAssignExpression ast = (TSqlLocalVariableAssignExpression)compound;
                MatchResult Rs = new MatchResult(true);
                IMatchResult tRs;

                // The order decides which failure the caller sees: a bad Variable is reported
                // before Operator or Expression are looked at.
                tRs = VariablePropMatcher.MatchCompound(ast.Variable);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                // Operator is compared as an atom, unlike the two compound properties around it.
                tRs = OperatorPropMatcher.MatchAtom(ast.Operator);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                tRs = ExpressionPropMatcher.MatchCompound(ast.Expression);
                if (!tRs.Success)
                {
                    return tRs;
                }

                Rs = Rs.Combine(tRs);
                return Rs;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
            IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult bs = currBs;
            if (compound is TSqlLocalVariableAssignExpression compound2)
            {
                // Three nested loops take the product of alternatives: 1 Variable, 2 Operator and
                // 2 Expression alternatives give up to 4 results. Each level starts from the
                // binding the level above produced.
                foreach (var tBs in VariablePropMatcher.MultiMatchCompound(compound2.Variable, bs, ctxt))
                {
                    bs = tBs;
                    foreach (var tBs1 in OperatorPropMatcher.MultiMatchAtom(compound2.Operator, bs, ctxt))
                    {
                        bs = tBs1;
                        foreach (var tBs2 in ExpressionPropMatcher.MultiMatchCompound(compound2.Expression, bs, ctxt))
                        {
                            bs = tBs2;
                            yield return bs;
                        }
                    }
                }
            }
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("TSqlLocalVariableAssignExpression _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Variable` :");
            this.VariablePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // Two "&" separators join three sections: "(TSqlLocalVariableAssignExpression _:
            // ((@`_.Variable` :V)&(@`_.Operator` :O)&(@`_.Expression` :E)))".
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Operator` :");
            this.OperatorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expression` :");
            this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    #endregion

    #region TSqlLocalVariableDeclareMatcher
    public partial class TSqlLocalVariableDeclareMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// VariablesNames takes a plain IMatcher, while the Aas, DataType and AssignExpression
        /// properties each take an OptionMatcher.
        /// </summary>
        private IMatcher VariablesNamesPropMatcher;
        private OptionMatcher AasPropMatcher;
        private OptionMatcher DataTypePropMatcher;
        private OptionMatcher AssignExpressionPropMatcher;

        /// <summary>
        /// The constructor only stores the four sub-matchers; the parameters bind to fields of the
        /// same names in the same order, so swapping arguments of one type would silently route a
        /// matcher to the wrong property.
        /// </summary>
        public TSqlLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher AasPropMatcher,
            OptionMatcher DataTypePropMatcher, OptionMatcher AssignExpressionPropMatcher)
        {
            this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
            this.AasPropMatcher = AasPropMatcher;
            this.DataTypePropMatcher = DataTypePropMatcher;
            this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
        }
    }
    #endregion
#endregion
}
