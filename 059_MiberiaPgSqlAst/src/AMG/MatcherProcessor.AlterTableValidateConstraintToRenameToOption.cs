/*
 * Matches PostgreSQL ALTER TABLE syntax-tree nodes against sub-matchers, with one nested matcher
 * class for each node type inside MatcherProcessor. Each Match first checks the node's runtime
 * type. It then tests the node's properties in a fixed order with the sub-matchers passed in at
 * construction, folds successes together with Combine, and returns the first failing result.
 * MultiMatchCompound does the same work lazily for backtracking: it threads the incoming binding
 * set through each property's candidate sequence in turn and yields every set that gets through
 * all properties. An optional property passes only when the node's value being present agrees with
 * the OptionMatcher's Specified flag. GenerateMatchinePattern writes a textual pattern with one
 * "@`_.Prop` :" group per property, joined by "&".
 */
#pragma warning disable CS0168, CS0219
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    public partial class PgAlterTableValidateConstraintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Returns Fail for any node that is not a PgAlterTableValidateConstraint. For a matching
        /// node, the result is a fresh success combined with what the ConstraintNamePropMatcher
        /// field reports for the node's ConstraintName.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgAlterTableValidateConstraint)
            {
                PgAlterTableValidateConstraint AlterTableValidateConstraint = (PgAlterTableValidateConstraint)compound;
                // Starts from an empty success so that Combine has something to fold each property
                // result into. When every property check passes, this accumulated value is what
                // the method returns.
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    aux = this.ConstraintNamePropMatcher.MatchCompound(AlterTableValidateConstraint.ConstraintName);
                    // Returns the sub-matcher's own failing result rather than the shared Fail, so
                    // the caller sees exactly what the property matcher produced.
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            // Any other node type gives the shared Fail result. This includes a null compound,
            // because an is-test on null is false.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// This is a lazy iterator: nothing below runs until the caller enumerates the sequence.
        /// For a matching node it yields each binding set the constraint-name matcher produces when
        /// started from currBs. For any other node type the sequence is empty.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgAlterTableValidateConstraint)
            {
                PgAlterTableValidateConstraint AlterTableValidateConstraint = (PgAlterTableValidateConstraint)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                // The sub-matcher receives the incoming set and extends it. Each candidate it
                // yields is passed straight on, so one input set may turn into zero, one or many
                // results.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in this.ConstraintNamePropMatcher.MultiMatchCompound(AlterTableValidateConstraint.ConstraintName, bs, ctxt))
                {
                    bs = candBs;
                    yield return bs;
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Appends a readable pattern. For this type it writes "(PgAlterTableValidateConstraint _:
        /// ((@`_.ConstraintName` :", then the sub-matcher's own pattern, then ")))". The three
        /// brackets opened before the property group are closed in reverse order at the end.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgAlterTableValidateConstraint _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PgDependsOnExtension node on two properties, in order: first the optional No
    /// value, compared as an atom, then the ExtensionName compound.
    /// </summary>
    public class PgDependsOnExtensionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Pairs the matcher for No with its Specified flag, which states whether the pattern
        /// expects the No property to be present on the node at all.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher;

        private Zenletia.Common.Tools.Matching.IMatcher ExtensionNamePropMatcher;

        public PgDependsOnExtensionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExtensionNamePropMatcher) { 
            this.NoPropMatcher = NoPropMatcher;
            this.ExtensionNamePropMatcher = ExtensionNamePropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgDependsOnExtension)
            {
                PgDependsOnExtension DependsOnExtension = (PgDependsOnExtension)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // This is the presence rule for optional properties. A value on the node
                    // together with a Specified matcher delegates to the inner matcher. No value
                    // together with an unspecified matcher counts as a success with nothing bound.
                    // Presence on only one side fails. Example: No absent while Specified is true
                    // gives Fail.
                    if (DependsOnExtension.No.HasValue && NoPropMatcher.Specified)
                        aux = NoPropMatcher.Matcher.MatchAtom(DependsOnExtension.No.Value);
                    else if (!DependsOnExtension.No.HasValue && !NoPropMatcher.Specified)
                        aux = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // A failure on No returns before ExtensionName is looked at, so the second
                    // sub-matcher never runs for such nodes.
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    aux = this.ExtensionNamePropMatcher.MatchCompound(DependsOnExtension.ExtensionName);
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// Enumerates candidate binding sets depth-first. Each result of the No step seeds a fresh
        /// ExtensionName search, and every combined result is yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgDependsOnExtension)
            {
                PgDependsOnExtension DependsOnExtension = (PgDependsOnExtension)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBssNo;
                // Applies the same presence rule as Match. When the value is absent on both sides,
                // the current set is wrapped as a one-element sequence, so the loop below runs
                // once with bs unchanged. A presence mismatch ends the enumeration with no
                // results.
                if (DependsOnExtension.No.HasValue && NoPropMatcher.Specified)
                    candBssNo = NoPropMatcher.Matcher.MultiMatchAtom(DependsOnExtension.No.Value, bs, ctxt);
                else if (!DependsOnExtension.No.HasValue && !NoPropMatcher.Specified)
                    candBssNo = MatchResult.SingleElementSequence(bs);
                else
                    yield break;
                
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in candBssNo)
                {
                    // Resets bs to this outer candidate, because the inner loop overwrote it with
                    // the previous candidate's final result.
                    bs = candBs;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs2 in this.ExtensionNamePropMatcher.MultiMatchCompound(DependsOnExtension.ExtensionName, bs, ctxt))
                    {
                        // Reassigning bs here does not affect the inner sequence. Its arguments
                        // were fixed when MultiMatchCompound was called on the name matcher.
                        bs = candBs2;
                        // Example: two candidates for No, each leading to three name candidates,
                        // yield six sets. They come in outer-then-inner order.
                        yield return bs;
                    }
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Joins the two property groups with "&amp;", giving "(PgDependsOnExtension _: ((@`_.No`
        /// :&lt;No pattern&gt;)&amp;(@`_.ExtensionName` :&lt;name pattern&gt;)))". The No part
        /// comes from the OptionMatcher's own GenerateMatchinePattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgDependsOnExtension _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExtensionName` :");
                this.ExtensionNamePropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PgDropGenerationExpressionClause node on a single property, the optional IfExists
    /// value.
    /// </summary>
    public class PgDropGenerationExpressionClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;

        public PgDropGenerationExpressionClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher) { 
            this.IfExistsPropMatcher = IfExistsPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgDropGenerationExpressionClause)
            {
                PgDropGenerationExpressionClause DropGenerationExpressionClause = (PgDropGenerationExpressionClause)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // IfExists goes to the inner matcher through MatchCompound, unlike No and
                    // ReplicaAlways, which are compared as atoms. The presence rule is otherwise
                    // the same as in the other optional checks.
                    if (DropGenerationExpressionClause.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        aux = this.IfExistsPropMatcher.Matcher.MatchCompound(DropGenerationExpressionClause.IfExists.Value);
                    else if (!DropGenerationExpressionClause.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        aux = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            // Nodes of any other type, or null, fail here without consulting the IfExists matcher.
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// With an IfExists value and a Specified matcher, yields what the inner matcher yields.
        /// With IfExists absent on both sides, yields currBs once. A presence mismatch or another
        /// node type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgDropGenerationExpressionClause)
            {
                PgDropGenerationExpressionClause DropGenerationExpressionClause = (PgDropGenerationExpressionClause)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBssIfExists;
                if (DropGenerationExpressionClause.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    candBssIfExists = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(DropGenerationExpressionClause.IfExists.Value, bs, ctxt);
                else if (!DropGenerationExpressionClause.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    candBssIfExists = MatchResult.SingleElementSequence(bs);
                else
                    yield break;
                
                // The loop passes each candidate through unchanged. bs only holds the latest
                // candidate and is not read again after the loop.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in candBssIfExists)
                {
                    bs = candBs;
                    yield return bs;
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Writes "(PgDropGenerationExpressionClause _: ((@`_.IfExists` :", then the option
        /// matcher's pattern, then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgDropGenerationExpressionClause _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Applies the same single-property shape as the generation-expression matcher, but to
    /// PgDropIdentityPropertyClause nodes and their optional IfExists value.
    /// </summary>
    public class PgDropIdentityPropertyClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;

        public PgDropIdentityPropertyClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher) { 
            this.IfExistsPropMatcher = IfExistsPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgDropIdentityPropertyClause)
            {
                PgDropIdentityPropertyClause DropIdentityPropertyClause = (PgDropIdentityPropertyClause)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // Present with Specified delegates to the inner matcher, and absent with
                    // unspecified succeeds. A mismatch in either direction fails before Combine is
                    // reached.
                    if (DropIdentityPropertyClause.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        aux = this.IfExistsPropMatcher.Matcher.MatchCompound(DropIdentityPropertyClause.IfExists.Value);
                    else if (!DropIdentityPropertyClause.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        aux = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// Yields the inner matcher's sets, or currBs once when IfExists is both absent and
        /// unspecified. Any other combination gives an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgDropIdentityPropertyClause)
            {
                PgDropIdentityPropertyClause DropIdentityPropertyClause = (PgDropIdentityPropertyClause)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBssIfExists;
                if (DropIdentityPropertyClause.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    candBssIfExists = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(DropIdentityPropertyClause.IfExists.Value, bs, ctxt);
                else if (!DropIdentityPropertyClause.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    candBssIfExists = MatchResult.SingleElementSequence(bs);
                else
                    yield break;
                
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in candBssIfExists)
                {
                    bs = candBs;
                    yield return bs;
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Writes the same bracket structure as the other single-property matchers, headed by
        /// PgDropIdentityPropertyClause, with one @`_.IfExists` group.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgDropIdentityPropertyClause _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PgDropTableConstraintDefinition on three properties, in order: the optional
    /// IfExists, the ConstraintName sequence, and the optional DropBehavior.
    /// </summary>
    public class PgDropTableConstraintDefinitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher;

        /// <summary>
        /// A sequence matcher over SqlName items. It is called through Match and MultiMatch with a
        /// leading integer argument, not through MatchCompound.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ConstraintNamePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher;

        public PgDropTableConstraintDefinitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ConstraintNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher) { 
            this.IfExistsPropMatcher = IfExistsPropMatcher;
            this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
            this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgDropTableConstraintDefinition)
            {
                PgDropTableConstraintDefinition DropTableConstraintDefinition = (PgDropTableConstraintDefinition)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // IfExists is checked first, and a mismatch here returns before the constraint
                    // name is examined.
                    if (DropTableConstraintDefinition.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        aux = this.IfExistsPropMatcher.Matcher.MatchCompound(DropTableConstraintDefinition.IfExists.Value);
                    else if (!DropTableConstraintDefinition.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        aux = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // Here and in MultiMatchCompound, the sequence matcher is always called with 0
                    // as its first argument, followed by the node's ConstraintName.
                    aux = this.ConstraintNamePropMatcher.Match(0, DropTableConstraintDefinition.ConstraintName);
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // DropBehavior is reached only after IfExists and ConstraintName have both
                    // succeeded. It follows the same presence rule, with the value passed to
                    // MatchCompound.
                    if (DropTableConstraintDefinition.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                        aux = this.DropBehaviorPropMatcher.Matcher.MatchCompound(DropTableConstraintDefinition.DropBehavior.Value);
                    else if (!DropTableConstraintDefinition.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                        aux = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                // Example: IfExists absent and unspecified, a matching name, and a Specified
                // DropBehavior that matches give three successes folded into one result.
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// Uses three nested loops: IfExists candidates; then name candidates for each of them;
        /// then DropBehavior candidates for each name candidate. Every innermost set is yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgDropTableConstraintDefinition)
            {
                PgDropTableConstraintDefinition DropTableConstraintDefinition = (PgDropTableConstraintDefinition)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBssIfExists;
                if (DropTableConstraintDefinition.IfExists.HasValue && IfExistsPropMatcher.Specified)
                    candBssIfExists = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(DropTableConstraintDefinition.IfExists.Value, bs, ctxt);
                else if (!DropTableConstraintDefinition.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                    candBssIfExists = MatchResult.SingleElementSequence(bs);
                else
                    yield break;
                
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in candBssIfExists)
                {
                    // Restores bs to this IfExists candidate before the name search, undoing the
                    // overwrites made by deeper loops on earlier passes.
                    bs = candBs;
                    // Each IfExists candidate starts its own name search from that candidate, so
                    // bindings made for the first property are visible to the second.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs2 in this.ConstraintNamePropMatcher.MultiMatch(0, DropTableConstraintDefinition.ConstraintName, bs, ctxt))
                    {
                        bs = candBs2;
                        
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBssDropBehavior;
                        // The DropBehavior presence check sits inside the loops but reads only the
                        // node and the matcher, never bs. A mismatch therefore ends the
                        // enumeration on the first name candidate, before anything has been
                        // yielded.
                        if (DropTableConstraintDefinition.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                            candBssDropBehavior = this.DropBehaviorPropMatcher.Matcher.MultiMatchCompound(DropTableConstraintDefinition.DropBehavior.Value, bs, ctxt);
                        else if (!DropTableConstraintDefinition.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                            candBssDropBehavior = MatchResult.SingleElementSequence(bs);
                        else
                            yield break;
                        
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs3 in candBssDropBehavior)
                        {
                            bs = candBs3;
                            // Each yielded set carries bindings from all three properties, built
                            // up along one path through the nested loops.
                            yield return bs;
                        }
                    }
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Writes three property groups joined by "&amp;": "(PgDropTableConstraintDefinition _:
        /// ((@`_.IfExists` :…)&amp;(@`_.ConstraintName` :…)&amp;(@`_.DropBehavior` :…)))", with
        /// each "…" filled in by the matching sub-matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgDropTableConstraintDefinition _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PgEnableDisableReplicaAlways node on the required EnableDisable atom, then on the
    /// optional ReplicaAlways atom.
    /// </summary>
    public class PgEnableDisableReplicaAlwaysMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher;

        private Zenletia.Common.Tools.Matching.OptionMatcher ReplicaAlwaysPropMatcher;

        public PgEnableDisableReplicaAlwaysMatcher(Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReplicaAlwaysPropMatcher) { 
            this.EnableDisablePropMatcher = EnableDisablePropMatcher;
            this.ReplicaAlwaysPropMatcher = ReplicaAlwaysPropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgEnableDisableReplicaAlways)
            {
                PgEnableDisableReplicaAlways EnableDisableReplicaAlways = (PgEnableDisableReplicaAlways)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // EnableDisable has no presence check: its value goes straight to MatchAtom,
                    // and a failure returns before ReplicaAlways is examined.
                    aux = this.EnableDisablePropMatcher.MatchAtom(EnableDisableReplicaAlways.EnableDisable);
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // ReplicaAlways follows the presence rule. Its value is compared through
                    // MatchAtom, as No is in the extension matcher.
                    if (EnableDisableReplicaAlways.ReplicaAlways.HasValue && ReplicaAlwaysPropMatcher.Specified)
                        aux = ReplicaAlwaysPropMatcher.Matcher.MatchAtom(EnableDisableReplicaAlways.ReplicaAlways.Value);
                    else if (!EnableDisableReplicaAlways.ReplicaAlways.HasValue && !ReplicaAlwaysPropMatcher.Specified)
                        aux = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// EnableDisable candidates form the outer loop. For each one, ReplicaAlways candidates are
        /// searched starting from that candidate's binding set.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgEnableDisableReplicaAlways)
            {
                PgEnableDisableReplicaAlways EnableDisableReplicaAlways = (PgEnableDisableReplicaAlways)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in this.EnableDisablePropMatcher.MultiMatchAtom(EnableDisableReplicaAlways.EnableDisable, bs, ctxt))
                {
                    bs = candBs;
                    
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBssReplicaAlways;
                    // A presence mismatch leaves through break rather than yield break. The check
                    // does not read bs, so it fails on the first EnableDisable candidate, the
                    // outer loop ends, and the yield break that follows returns an empty sequence.
                    if (EnableDisableReplicaAlways.ReplicaAlways.HasValue && ReplicaAlwaysPropMatcher.Specified)
                        candBssReplicaAlways = ReplicaAlwaysPropMatcher.Matcher.MultiMatchAtom(EnableDisableReplicaAlways.ReplicaAlways.Value, bs, ctxt);
                    else if (!EnableDisableReplicaAlways.ReplicaAlways.HasValue && !ReplicaAlwaysPropMatcher.Specified)
                        candBssReplicaAlways = MatchResult.SingleElementSequence(bs);
                    else
                        break;
                    
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs2 in candBssReplicaAlways)
                    {
                        bs = candBs2;
                        yield return bs;
                    }
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Writes "(PgEnableDisableReplicaAlways _: ((@`_.EnableDisable`
        /// :…)&amp;(@`_.ReplicaAlways` :…)))", with each "…" taken from the corresponding
        /// sub-matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgEnableDisableReplicaAlways _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.EnableDisable` :");
                this.EnableDisablePropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReplicaAlways` :");
                this.ReplicaAlwaysPropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PgOwnerTo node whose Value holds one of two alternatives, told apart by a Kind
    /// number.
    /// </summary>
    public class PgOwnerToMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// A ChoiceMatcher carrying the Kind the pattern expects, plus the matcher to apply to that
        /// alternative.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher;

        public PgOwnerToMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ValuePropMatcher) { 
            this.ValuePropMatcher = ValuePropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgOwnerTo)
            {
                PgOwnerTo OwnerTo = (PgOwnerTo)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // Kind must equal the matcher's Kind and must be 1 or 2. Kind 1 reads Value1
                    // as a compound; kind 2 reads Value2 as an atom. Example: node Kind 2 against
                    // matcher Kind 1 fails, and any Kind other than 1 or 2 fails even when both
                    // sides agree.
                    if (OwnerTo.Value.Kind == this.ValuePropMatcher.Kind && OwnerTo.Value.Kind == 1)
                        aux = ValuePropMatcher.Matcher.MatchCompound(OwnerTo.Value.Value1);
                    else if (OwnerTo.Value.Kind == this.ValuePropMatcher.Kind && OwnerTo.Value.Kind == 2)
                        aux = ValuePropMatcher.Matcher.MatchAtom(OwnerTo.Value.Value2);
                    else
                        aux = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgOwnerTo)
            {
                PgOwnerTo OwnerTo = (PgOwnerTo)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                // A Kind mismatch skips the whole block, leaving the sequence empty. Agreeing
                // kinds outside 1 and 2 end it through the yield break below.
                if (OwnerTo.Value.Kind == this.ValuePropMatcher.Kind)
                {
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> candBsValue;
                    if (OwnerTo.Value.Kind == 1)
                        candBsValue = ValuePropMatcher.Matcher.MultiMatchCompound(OwnerTo.Value.Value1, bs, ctxt);
                    else if (OwnerTo.Value.Kind == 2)
                        candBsValue = ValuePropMatcher.Matcher.MultiMatchAtom(OwnerTo.Value.Value2, bs, ctxt);
                    else
                        yield break;
                    
                    // Each candidate from the chosen alternative is yielded as it arrives, with no
                    // further properties to check.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in candBsValue)
                    {
                        bs = candBs;
                        yield return bs;
                    }
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Writes "(PgOwnerTo _: ((@`_.Value` :", then the ChoiceMatcher's pattern, then ")))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgOwnerTo _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a PgOwnerToOption node by passing its Value, as a compound, to a plain matcher, with
    /// no choice or presence step.
    /// </summary>
    public class PgOwnerToOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

        public PgOwnerToOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher) { 
            this.ValuePropMatcher = ValuePropMatcher;
        }
        
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgOwnerToOption)
            {
                PgOwnerToOption OwnerToOption = (PgOwnerToOption)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    // The Value matcher's result decides the whole match, since Value is the only
                    // property checked.
                    aux = this.ValuePropMatcher.MatchCompound(OwnerToOption.Value);
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }

        
    #pragma warning disable CS1998
        /// <summary>
        /// Yields each set that the Value matcher produces from currBs, unchanged. Other node types
        /// give an empty sequence.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
            Zenletia.Common.AST.ICompound compound,
            Zenletia.Common.Tools.Matching.IMatchResult currBs,
            Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            if (compound is PgOwnerToOption)
            {
                PgOwnerToOption OwnerToOption = (PgOwnerToOption)compound;
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                
                
                foreach (Zenletia.Common.Tools.Matching.IMatchResult candBs in this.ValuePropMatcher.MultiMatchCompound(OwnerToOption.Value, bs, ctxt))
                {
                    bs = candBs;
                    yield return bs;
                }
                
                yield break;
            }
            else yield break;
        }
        #pragma warning restore CS1998

        
        /// <summary>
        /// Writes "(PgOwnerToOption _: ((@`_.Value` :", then the Value matcher's pattern, then
        /// ")))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PgOwnerToOption _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                
                
                builder.Append(")");
            }
            
            builder.Append(")");
            
            builder.Append(")");
        }
    }

    public partial class PgRenameToOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Receives the node's NewName through MatchCompound when Match runs.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher NewNamePropMatcher;

        public PgRenameToOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher NewNamePropMatcher) { 
            this.NewNamePropMatcher = NewNamePropMatcher;
        }
        
        /// <summary>
        /// Returns Fail for null and for nodes of other types. Otherwise the result is NewName
        /// matching folded into a fresh success, and a failure on NewName is returned as is.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is PgRenameToOption)
            {
                PgRenameToOption RenameToOption = (PgRenameToOption)compound;
                Zenletia.Common.Tools.Matching.IMatchResult rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                
                {
                    Zenletia.Common.Tools.Matching.IMatchResult aux;
                    aux = this.NewNamePropMatcher.MatchCompound(RenameToOption.NewName);
                    if (!aux.Success) return aux;
                    rslt = rslt.Combine(aux);
                }
                
                return rslt;
            }
            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
        }
    }
}
