/*
 * Type-only matchers for a series of Oracle grant AST node kinds. Each matcher checks whether a
 * compound node is one specific grant type and answers in three ways. Match gives a single success
 * or fail result. MultiMatchCompound lazily yields the caller's binding state once when the type
 * fits, and nothing otherwise. GenerateMatchinePattern writes a parenthesised pattern text naming
 * the type. The SQL translation profile matcher differs from the rest: it holds a child matcher
 * for the node's TranslationProfile property and consults it in all three methods, so the child's
 * result, bindings and pattern text nest inside its own.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.Ora.Sql.Ast;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraDropLockdownProfileGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Decides on the runtime type alone and reads no property of the node, so every
            /// OraDropLockdownProfileGrant succeeds whatever it contains. A null compound fails,
            /// because an `is` type pattern is false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropLockdownProfileGrant n)
                {
                    // Success builds a new MatchResult carrying true, while failure reuses the
                    // Fail member; both paths end at the single return below.
                    result = new MatchResult(true);
                }
                else
                {
                    // Any node of another grant kind, even one of the neighbouring types matched
                    // further down, lands here.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// This is an iterator, so nothing runs until the caller enumerates it. It yields
            /// either one result or none, and an empty sequence is how a non-match is reported. No
            /// per-node bindings are added.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropLockdownProfileGrant n)
                {
                    // The incoming state goes back unchanged, so a match here neither adds nor
                    // removes captures. A caller chaining several matchers keeps exactly the
                    // bindings it passed in.
                    yield return bs;
                }
            }
            /// <summary>
            /// Writes the type name between parentheses with `_` standing for the node itself, the
            /// same `_` the translation profile pattern uses to reach a property. No property
            /// constraints follow, which mirrors Match checking only the type.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropLockdownProfileGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraDropMaterializedViewGrant nodes by type only, with the same three-method
        /// shape as the lockdown profile matcher. It holds no child matchers, so its constructor
        /// takes nothing and has nothing to set.
        /// </summary>
        public class OraDropMaterializedViewGrantMatcher : BaseTypeMatcher
        {
            public OraDropMaterializedViewGrantMatcher()
            {
            }

            /// <summary>
            /// One success for every materialized view grant node, Fail for everything else, null
            /// included.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropMaterializedViewGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields currBs once for a materialized view grant and nothing otherwise; ctxt is
            /// accepted to fit the override but not consulted.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropMaterializedViewGrant n)
                {
                    yield return bs;
                }
            }
            /// <summary>
            /// Produces "(OraDropMaterializedViewGrant _)". Because there is no child matcher, the
            /// text never grows beyond these three fragments.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropMaterializedViewGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraDropMeasureFolderGrant. A node passes or fails on its class
        /// alone, and every method follows the lockdown profile matcher's pattern.
        /// </summary>
        public class OraDropMeasureFolderGrantMatcher : BaseTypeMatcher
        {
            public OraDropMeasureFolderGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropMeasureFolderGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropMeasureFolderGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropMeasureFolderGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraDropMiningModelGrant, stateless and built without arguments.
        /// Any instance can be reused for any number of nodes.
        /// </summary>
        public class OraDropMiningModelGrantMatcher : BaseTypeMatcher
        {
            public OraDropMiningModelGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropMiningModelGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropMiningModelGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropMiningModelGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts OraDropOperatorGrant nodes only. The execute operator grant further down is a
        /// separate type and is rejected here, just as this type is rejected there.
        /// </summary>
        public class OraDropOperatorGrantMatcher : BaseTypeMatcher
        {
            public OraDropOperatorGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropOperatorGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropOperatorGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropOperatorGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraDropOutlineGrant. Match, MultiMatchCompound and the pattern
        /// text all depend on that single type test.
        /// </summary>
        public class OraDropOutlineGrantMatcher : BaseTypeMatcher
        {
            public OraDropOutlineGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropOutlineGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropOutlineGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropOutlineGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraDropPublicSynonymGrant by type only. The plain synonym grant handled by
        /// OraDropSynonymGrantMatcher is a distinct type, so each matcher rejects the other's nodes
        /// unless one type derives from the other.
        /// </summary>
        public class OraDropPublicSynonymGrantMatcher : BaseTypeMatcher
        {
            public OraDropPublicSynonymGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropPublicSynonymGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropPublicSynonymGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropPublicSynonymGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraDropRollbackSegmentGrant, with no fields and nothing to
        /// configure.
        /// </summary>
        public class OraDropRollbackSegmentGrantMatcher : BaseTypeMatcher
        {
            public OraDropRollbackSegmentGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropRollbackSegmentGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropRollbackSegmentGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropRollbackSegmentGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraDropSequenceGrant. On a match, its multi-match iterator hands
        /// back the caller's bindings untouched.
        /// </summary>
        public class OraDropSequenceGrantMatcher : BaseTypeMatcher
        {
            public OraDropSequenceGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropSequenceGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropSequenceGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropSequenceGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraDropSqlProfileGrant by type only. Unlike the SQL translation profile matcher
        /// that follows, it places no condition on any property.
        /// </summary>
        public class OraDropSqlProfileGrantMatcher : BaseTypeMatcher
        {
            public OraDropSqlProfileGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropSqlProfileGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropSqlProfileGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropSqlProfileGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraDropSqlTranslationProfileGrant nodes only when the child matcher also accepts
        /// the node's TranslationProfile. It is the one matcher here whose result can depend on a
        /// property's content.
        /// </summary>
        public class OraDropSqlTranslationProfileGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set once by the constructor and read by all three methods, so it must not be null.
            /// Match and MultiMatchCompound reach it only after the type test succeeds, but
            /// GenerateMatchinePattern calls it unconditionally.
            /// </summary>
            private IMatcher TranslationProfilePropMatcher;

            public OraDropSqlTranslationProfileGrantMatcher(IMatcher TranslationProfilePropMatcher)
            {
                this.TranslationProfilePropMatcher = TranslationProfilePropMatcher;
            }

            /// <summary>
            /// Tests the type first, then runs the child on n.TranslationProfile. If the child
            /// fails, its own failure result is returned rather than MatchResult.Fail. If it
            /// succeeds, a fresh success is combined with the child's result. For example, a
            /// translation profile grant whose profile the child rejects returns that rejection; a
            /// wrong node type returns Fail without touching the child.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropSqlTranslationProfileGrant n)
                {
                    // The seed success is created before the child runs but is only used once the
                    // child has passed.
                    var inner_result = new MatchResult(true);
                    var TranslationProfilePropRes = TranslationProfilePropMatcher.MatchCompound(n.TranslationProfile);
                    // The early return skips Combine, so a failed child result reaches the caller
                    // exactly as the child produced it.
                    if (TranslationProfilePropRes.Success == false)
                    {
                        return TranslationProfilePropRes;
                    }
                    // Combine's return value replaces the seed, so whatever the child contributed
                    // travels out through result.
                    inner_result = inner_result.Combine(TranslationProfilePropRes);

                    result = inner_result;
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields one state for every state the child yields for TranslationProfile. No child
            /// results means no match; several mean several alternative matches, in the child's
            /// order. A node of another type yields nothing and the child is never asked.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropSqlTranslationProfileGrant n)
                {
                    // The child gets the caller's bs and ctxt, so bindings it adds build on what
                    // the caller already holds. The call's arguments are evaluated once, when the
                    // loop starts.
                    foreach (var TranslationProfilePropRes in TranslationProfilePropMatcher.MultiMatchCompound(n.TranslationProfile, bs, ctxt))
                    {
                        {
                            // Reassigning bs does not feed back into the child, whose enumeration
                            // was already created from the original bs, so every yielded state
                            // comes straight from the child.
                            bs = TranslationProfilePropRes;

                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Nests the child's pattern inside this one under the TranslationProfile property. If
            /// the child writes "(X _)", the output is "(OraDropSqlTranslationProfileGrant _:
            /// ((@`_.TranslationProfile` :(X _))))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropSqlTranslationProfileGrant _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TranslationProfile` :");
                this.TranslationProfilePropMatcher.GenerateMatchinePattern(builder);
                // These three closers balance, in reverse order, the "(" and ": (" pairs opened
                // around the child's text. Removing or reordering one unbalances the nesting for
                // every caller.
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraDropSynonymGrant, stateless and constructed without arguments.
        /// </summary>
        public class OraDropSynonymGrantMatcher : BaseTypeMatcher
        {
            public OraDropSynonymGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropSynonymGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropSynonymGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropSynonymGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraDropTablespaceGrant by type. Like the other property-free matchers, it yields
        /// the caller's bindings once or not at all.
        /// </summary>
        public class OraDropTablespaceGrantMatcher : BaseTypeMatcher
        {
            public OraDropTablespaceGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraDropTablespaceGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraDropTablespaceGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraDropTablespaceGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraExecuteAnyClassGrant, the first of the execute grant matchers,
        /// which follow the same shape as the drop ones.
        /// </summary>
        public class OraExecuteAnyClassGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteAnyClassGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteAnyClassGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteAnyClassGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteAnyClassGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraExecuteAnyProcedureGrant. A node passes on its class alone.
        /// </summary>
        public class OraExecuteAnyProcedureGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteAnyProcedureGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteAnyProcedureGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteAnyProcedureGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteAnyProcedureGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraExecuteAnyProgramGrant, with no fields and a constructor that
        /// does nothing.
        /// </summary>
        public class OraExecuteAnyProgramGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteAnyProgramGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteAnyProgramGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteAnyProgramGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteAnyProgramGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraExecuteAnyTypeGrant. Its pattern text names only that type
        /// followed by `_`.
        /// </summary>
        public class OraExecuteAnyTypeGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteAnyTypeGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteAnyTypeGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteAnyTypeGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteAnyTypeGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts OraExecuteIndexTypeGrant nodes only. An OraExecuteAnyTypeGrant is a different
        /// type and is rejected here unless it derives from this one.
        /// </summary>
        public class OraExecuteIndexTypeGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteIndexTypeGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteIndexTypeGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteIndexTypeGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteIndexTypeGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraExecuteLibraryGrant. Success, bindings and pattern all come
        /// from the single type check.
        /// </summary>
        public class OraExecuteLibraryGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteLibraryGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteLibraryGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteLibraryGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteLibraryGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraExecuteOperatorGrant by type. It is distinct from
        /// OraDropOperatorGrantMatcher, and each accepts only its own grant type.
        /// </summary>
        public class OraExecuteOperatorGrantMatcher : BaseTypeMatcher
        {
            public OraExecuteOperatorGrantMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraExecuteOperatorGrant n)
                {
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                 IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is OraExecuteOperatorGrant n)
                {
                    yield return bs;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExecuteOperatorGrant _");
                builder.Append(")");
            }
        }

        public partial class OraExemptAccessPolicyGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no arguments, so this matcher is created without any child matcher, as the
            /// other type-only matchers are.
            /// </summary>
            public OraExemptAccessPolicyGrantMatcher()
            {
            }
        }
    }
}
