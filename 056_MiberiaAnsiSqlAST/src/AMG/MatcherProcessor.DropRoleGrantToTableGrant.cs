/*
 * Decides whether a node of the SQL syntax tree fits a pattern, with one matcher class per
 * grant-related node type, each deriving from BaseTypeMatcher. Most classes only test the node's
 * runtime type: Match returns a fresh successful MatchResult or MatchResult.Fail, and
 * MultiMatchCompound lazily yields the incoming result once or yields nothing. The SqlGrantedNames
 * and SqlGrantedPrivilege matchers also hold child matchers, given at construction, for the node's
 * properties; they visit those properties in declaration order, stop at the first failure and fold
 * each partial result into the running one with Combine. Their multi-match versions nest one
 * enumeration per property, so every combination of child results reaches the caller.
 * GenerateMatchinePattern writes each matcher back out as pattern text, nesting child patterns
 * inside the parent's parentheses.
 */
namespace Miberia.AnsiSql.AST.AMG;

using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Linq;
using global::System.IO;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Xml.Linq;
using global::Zenletia.Common.AST;
using global::Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor: BaseMatcherProcessor
{
    public partial class SqlDropRoleGrantMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Succeeds for any SqlDropRoleGrant whatever its contents; a null compound fails the is
        /// test and gets MatchResult.Fail, as does every other node type.
        /// </summary>
        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlDropRoleGrant)
            {
                var t = (SqlDropRoleGrant)compound;
                // Nothing is checked below this node type, so a bare successful result is the
                // whole answer.
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Iterator body, so no test runs until the sequence is enumerated. A matching node passes
        /// currBs through unchanged as its single result, since a pure type check adds nothing to
        /// what earlier matching gathered; any other node, null included, gives an empty sequence,
        /// which the caller reads as no match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlDropRoleGrant)
            {
                var t = (SqlDropRoleGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Writes the text (SqlDropRoleGrant _), the type name followed by the underscore
        /// placeholder, with no property clauses because this matcher checks none.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlDropRoleGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type test for SqlDropTableGrant only; the constructor takes and keeps nothing, so instances
    /// hold no state.
    /// </summary>
    public class SqlDropTableGrantMatcher: BaseTypeMatcher
    {
        public SqlDropTableGrantMatcher()
        {
        }

        /// <summary>
        /// Returns a new successful result for a SqlDropTableGrant and the shared MatchResult.Fail
        /// otherwise.
        /// </summary>
        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlDropTableGrant)
            {
                var t = (SqlDropTableGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Each call yields at most one result, currBs itself, so this matcher never multiplies or
        /// alters the alternatives built so far by its parent.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlDropTableGrant)
            {
                var t = (SqlDropTableGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Emits (SqlDropTableGrant _) with no property part.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlDropTableGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Same shape as the other type-only matchers, keyed on SqlDropTriggerGrant; the check is an is
    /// test, so nodes of any type derived from SqlDropTriggerGrant match as well.
    /// </summary>
    public class SqlDropTriggerGrantMatcher: BaseTypeMatcher
    {
        public SqlDropTriggerGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlDropTriggerGrant)
            {
                var t = (SqlDropTriggerGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// The type test runs on the first MoveNext, and the one result yielded is the same object
        /// passed in as currBs, not a new MatchResult.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlDropTriggerGrant)
            {
                var t = (SqlDropTriggerGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Appends (SqlDropTriggerGrant _) without clearing the builder, so the text lands after
        /// whatever the caller already wrote there.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlDropTriggerGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlDropUserGrant nodes by type alone; no property of the node is read.
    /// </summary>
    public class SqlDropUserGrantMatcher: BaseTypeMatcher
    {
        public SqlDropUserGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlDropUserGrant)
            {
                var t = (SqlDropUserGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// On a type mismatch yield break gives the empty sequence; ctxt is not consulted in either
        /// case.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlDropUserGrant)
            {
                var t = (SqlDropUserGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Produces (SqlDropUserGrant _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlDropUserGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlDropViewGrant.
    /// </summary>
    public class SqlDropViewGrantMatcher: BaseTypeMatcher
    {
        public SqlDropViewGrantMatcher()
        {
        }

        /// <summary>
        /// The success object is created anew on each successful call, while failure reuses
        /// MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlDropViewGrant)
            {
                var t = (SqlDropViewGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Enumerating the returned sequence twice reruns the type test, which gives the same
        /// answer each time because the compound is only read.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlDropViewGrant)
            {
                var t = (SqlDropViewGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlDropViewGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlExecuteFunctionGrant nodes; the parameterless constructor sets nothing.
    /// </summary>
    public class SqlExecuteFunctionGrantMatcher: BaseTypeMatcher
    {
        public SqlExecuteFunctionGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlExecuteFunctionGrant)
            {
                var t = (SqlExecuteFunctionGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields currBs for a SqlExecuteFunctionGrant and nothing for anything else.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlExecuteFunctionGrant)
            {
                var t = (SqlExecuteFunctionGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExecuteFunctionGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlExecuteGrant; like the others it succeeds for subtypes too, because it
    /// relies on the is operator.
    /// </summary>
    public class SqlExecuteGrantMatcher: BaseTypeMatcher
    {
        public SqlExecuteGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlExecuteGrant)
            {
                var t = (SqlExecuteGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlExecuteGrant)
            {
                var t = (SqlExecuteGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Pattern text is (SqlExecuteGrant _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExecuteGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlExecuteProcedureGrant with no child matchers.
    /// </summary>
    public class SqlExecuteProcedureGrantMatcher: BaseTypeMatcher
    {
        public SqlExecuteProcedureGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlExecuteProcedureGrant)
            {
                var t = (SqlExecuteProcedureGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Single pass-through result on a type match, empty sequence otherwise.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlExecuteProcedureGrant)
            {
                var t = (SqlExecuteProcedureGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExecuteProcedureGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a SqlGrantedNames node by checking, in order, its optional Lpar atom, its NameList
    /// compound and its optional Rpar atom against the three matchers passed to the constructor.
    /// </summary>
    public class SqlGrantedNamesMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// For the optional properties, Specified says whether the pattern expects the property at
        /// all, and Matcher is applied to the atom only when it does.
        /// </summary>
        private OptionMatcher LparPropMatcher = null;
        private IMatcher NameListPropMatcher = null;
        private OptionMatcher RparPropMatcher = null;
        /// <summary>
        /// Stores the three matchers as given with no null check; Match and MultiMatchCompound
        /// dereference each one, so all three must be non-null.
        /// </summary>
        public SqlGrantedNamesMatcher (OptionMatcher LparPropMatcher, IMatcher NameListPropMatcher, OptionMatcher RparPropMatcher)
        {
            this.LparPropMatcher = LparPropMatcher;
            this.NameListPropMatcher = NameListPropMatcher;
            this.RparPropMatcher = RparPropMatcher;
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlGrantedNames)
            {
                var t = (SqlGrantedNames)compound;
                var success = new MatchResult(true);
                IMatchResult sub;
                // Presence must agree: an Lpar with a Specified matcher runs the atom matcher,
                // neither present is a trivial success, and any mix, such as an Lpar with an
                // unspecified matcher, fails outright.
                if (t.Lpar.HasValue && this.LparPropMatcher.Specified)
                    sub = this.LparPropMatcher.Matcher.MatchAtom(t.Lpar.Value);
                else if (!t.Lpar.HasValue && !this.LparPropMatcher.Specified)
                    sub = new MatchResult(true);
                else
                    return MatchResult.Fail;
                // The failing sub-result is returned as is, so NameList and Rpar are not examined
                // once Lpar fails.
                if (!sub.Success)
                    return sub;
                // Accumulates through Combine, starting from the bare success made above.
                success = success.Combine(sub);
                // NameList is not optional, so it always goes to its matcher as a compound.
                sub = this.NameListPropMatcher.MatchCompound(t.NameList);
                if (!sub.Success)
                    return sub;
                success = success.Combine(sub);
                // Rpar follows the same presence rule as Lpar.
                if (t.Rpar.HasValue && this.RparPropMatcher.Specified)
                    sub = this.RparPropMatcher.Matcher.MatchAtom(t.Rpar.Value);
                else if (!t.Rpar.HasValue && !this.RparPropMatcher.Specified)
                    sub = new MatchResult(true);
                else
                    return MatchResult.Fail;
                if (!sub.Success)
                    return sub;
                success = success.Combine(sub);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Backtracking form: each result from Lpar seeds the NameList enumeration, and each
        /// NameList result seeds Rpar, so if Lpar yields 1, NameList 2 and Rpar 1 result per input,
        /// the caller sees 1 × 2 × 1 = 2 results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlGrantedNames)
            {
                var t = (SqlGrantedNames)compound;

                IEnumerable<IMatchResult> b1;
                // With neither side present the incoming result is wrapped as a one-element
                // sequence so the loop below still runs once.
                if (t.Lpar.HasValue && this.LparPropMatcher.Specified)
                    b1 = this.LparPropMatcher.Matcher.MultiMatchAtom(t.Lpar.Value, success, ctxt);
                else if (!t.Lpar.HasValue && !this.LparPropMatcher.Specified)
                    b1 = MatchResult.SingleElementSequence(success);
                else
                    yield break;
                // success is reassigned from the current alternative at each level, so inner
                // matchers extend that alternative rather than one left over from an earlier
                // iteration.
                foreach (var b2 in b1)
                {
                    success = b2;
                    foreach (var b3 in this.NameListPropMatcher.MultiMatchCompound(t.NameList, success, ctxt))
                    {
                        success = b3;

                        IEnumerable<IMatchResult> b4;
                        // A presence mismatch here ends the whole sequence with yield break; the
                        // test depends only on t and the matcher, so it trips on the first pass,
                        // before anything has been yielded.
                        if (t.Rpar.HasValue && this.RparPropMatcher.Specified)
                            b4 = this.RparPropMatcher.Matcher.MultiMatchAtom(t.Rpar.Value, success, ctxt);
                        else if (!t.Rpar.HasValue && !this.RparPropMatcher.Specified)
                            b4 = MatchResult.SingleElementSequence(success);
                        else
                            yield break;
                        foreach (var b5 in b4)
                        {
                            success = b5;
                            yield return success;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds (SqlGrantedNames _: ((@`_.Lpar` :…)&amp;(@`_.NameList` :…)&amp;(@`_.Rpar` :…))),
        /// each gap filled by that child's own GenerateMatchinePattern, so the children's text must
        /// keep its own parentheses paired for this outer nesting to stay balanced.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlGrantedNames _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Lpar` :");
            this.LparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.NameList` :");
            this.NameListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Rpar` :");
            this.RparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a SqlGrantedPrivilege by its required GrantedPrivilege compound and its optional
    /// Names compound.
    /// </summary>
    public class SqlGrantedPrivilegeMatcher: BaseTypeMatcher
    {
        private IMatcher GrantedPrivilegePropMatcher = null;
        private OptionMatcher NamesPropMatcher = null;
        /// <summary>
        /// Both matchers are kept as passed; neither may be null, since both are dereferenced
        /// during matching.
        /// </summary>
        public SqlGrantedPrivilegeMatcher (IMatcher GrantedPrivilegePropMatcher, OptionMatcher NamesPropMatcher)
        {
            this.GrantedPrivilegePropMatcher = GrantedPrivilegePropMatcher;
            this.NamesPropMatcher = NamesPropMatcher;
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlGrantedPrivilege)
            {
                var t = (SqlGrantedPrivilege)compound;
                var success = new MatchResult(true);
                // The required property goes first; if it fails, its failing result is returned
                // and Names is never looked at.
                var sub = this.GrantedPrivilegePropMatcher.MatchCompound(t.GrantedPrivilege);
                if (!sub.Success)
                    return sub;
                success = success.Combine(sub);
                // Names is a compound, not an atom, so the specified branch calls MatchCompound on
                // its Value; presence of Names and Specified must agree or the match fails.
                if (t.Names.HasValue && this.NamesPropMatcher.Specified)
                    sub = this.NamesPropMatcher.Matcher.MatchCompound(t.Names.Value);
                else if (!t.Names.HasValue && !this.NamesPropMatcher.Specified)
                    sub = new MatchResult(true);
                else
                    return MatchResult.Fail;
                if (!sub.Success)
                    return sub;
                success = success.Combine(sub);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// One Names enumeration runs per GrantedPrivilege alternative; with 2 alternatives from
        /// GrantedPrivilege and 3 from Names for each, six results are yielded in the order found.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlGrantedPrivilege)
            {
                var t = (SqlGrantedPrivilege)compound;

                foreach (var b2 in this.GrantedPrivilegePropMatcher.MultiMatchCompound(t.GrantedPrivilege, success, ctxt))
                {
                    success = b2;

                    IEnumerable<IMatchResult> b3;
                    // A presence mismatch uses break, which leaves the outer loop and so ends the
                    // iterator; as the test does not depend on b2 it trips on the first
                    // alternative, before any yield.
                    if (t.Names.HasValue && this.NamesPropMatcher.Specified)
                        b3 = this.NamesPropMatcher.Matcher.MultiMatchCompound(t.Names.Value, success, ctxt);
                    else if (!t.Names.HasValue && !this.NamesPropMatcher.Specified)
                        b3 = MatchResult.SingleElementSequence(success);
                    else
                        break;
                    foreach (var b4 in b3)
                    {
                        success = b4;
                        yield return success;
                    }
                }
            }
        }

        /// <summary>
        /// Writes (SqlGrantedPrivilege _: ((@`_.GrantedPrivilege` :…)&amp;(@`_.Names` :…))) with
        /// the child patterns in place of the dots.
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlGrantedPrivilege _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.GrantedPrivilege` :");
            this.GrantedPrivilegePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Names` :");
            this.NamesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlGrantGrant, holding no child matchers.
    /// </summary>
    public class SqlGrantGrantMatcher: BaseTypeMatcher
    {
        public SqlGrantGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlGrantGrant)
            {
                var t = (SqlGrantGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlGrantGrant)
            {
                var t = (SqlGrantGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Pattern text is (SqlGrantGrant _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlGrantGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlIndexGrant.
    /// </summary>
    public class SqlIndexGrantMatcher: BaseTypeMatcher
    {
        public SqlIndexGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlIndexGrant)
            {
                var t = (SqlIndexGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Passes currBs through for a SqlIndexGrant; other nodes produce no results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlIndexGrant)
            {
                var t = (SqlIndexGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlIndexGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlInsertGrant; any SqlInsertGrant succeeds regardless of its contents.
    /// </summary>
    public class SqlInsertGrantMatcher: BaseTypeMatcher
    {
        public SqlInsertGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlInsertGrant)
            {
                var t = (SqlInsertGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlInsertGrant)
            {
                var t = (SqlInsertGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Emits (SqlInsertGrant _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlInsertGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlTruncateGrant.
    /// </summary>
    public class SqlTruncateGrantMatcher: BaseTypeMatcher
    {
        public SqlTruncateGrantMatcher()
        {
        }

        /// <summary>
        /// Fresh success for a SqlTruncateGrant, MatchResult.Fail for null or any other type.
        /// </summary>
        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlTruncateGrant)
            {
                var t = (SqlTruncateGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlTruncateGrant)
            {
                var t = (SqlTruncateGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlTruncateGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlProcedureGrant.
    /// </summary>
    public class SqlProcedureGrantMatcher: BaseTypeMatcher
    {
        public SqlProcedureGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlProcedureGrant)
            {
                var t = (SqlProcedureGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlProcedureGrant)
            {
                var t = (SqlProcedureGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        /// <summary>
        /// Emits (SqlProcedureGrant _).
        /// </summary>
        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlProcedureGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlReferencesGrant.
    /// </summary>
    public class SqlReferencesGrantMatcher: BaseTypeMatcher
    {
        public SqlReferencesGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlReferencesGrant)
            {
                var t = (SqlReferencesGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// At most one result, the unchanged currBs; a mismatch yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlReferencesGrant)
            {
                var t = (SqlReferencesGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlReferencesGrant _");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Type check for SqlSelectGrant.
    /// </summary>
    public class SqlSelectGrantMatcher: BaseTypeMatcher
    {
        public SqlSelectGrantMatcher()
        {
        }

        public override IMatchResult Match (ICompound compound)
        {
            if (compound is SqlSelectGrant)
            {
                var t = (SqlSelectGrant)compound;
                var success = new MatchResult(true);
                return success;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Same pass-through as the other leaf matchers: currBs once on a SqlSelectGrant, otherwise
        /// an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var success = currBs;
            if (compound is SqlSelectGrant)
            {
                var t = (SqlSelectGrant)compound;
                yield return success;
            }
            else
                yield break;
        }

        public override void GenerateMatchinePattern (StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlSelectGrant _");
            builder.Append(")");
        }
    }

    public partial class SqlTableGrantMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Parameterless constructor that sets no state.
        /// </summary>
        public SqlTableGrantMatcher()
        {
        }
    }
}
