/*
 * Matches syntax-tree nodes for a text type and for several definition statements (database,
 * dynamic table, function start, procedure start, schema, sequence, stage) against sub-matchers
 * held in fields, one per node property. Each matcher first tests the node's runtime type, then
 * visits its properties in a fixed order and hands each to its sub-matcher. Match returns a single
 * result and stops at the first property that fails. MultiMatchCompound lazily yields every
 * combination of alternatives by nesting one loop per property and passing the running result from
 * each stage into the next. Optional properties go through an OptionMatcher: they match when both
 * the node value and the matcher are present and the inner matcher accepts, or when both are
 * absent, and fail otherwise; GenerateMatchinePattern writes the same pattern as text, with
 * properties joined by "&" in the order Match visits them.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    
    public partial class SfTextTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Works from a successful starting result and combines in the outcome for Size. A node
        /// that is not an SfTextType gives MatchResult.Fail. For example, a node with no Size
        /// checked by an unspecified SizePropMatcher succeeds without calling any sub-matcher.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            // This type test guards the cast below. Any other node type falls to the else branch
            // and gets MatchResult.Fail instead of an invalid-cast exception.
            if (compound is SfTextType)
            {
            SfTextType compound1 = (SfTextType) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            // There are four cases for Size. If the value and the matcher are both present, the
            // inner matcher decides. If both are absent, the step succeeds trivially. A value with
            // an unspecified matcher fails, and so does a specified matcher with no value; absence
            // is not a wildcard, so the two sides must agree.
            if (compound1.Size.HasValue && SizePropMatcher.Specified)
            {
                bs = SizePropMatcher.Matcher.MatchCompound (compound1.Size.Value);
            }
            else if (compound1.Size.HasValue == false && SizePropMatcher.Specified == false)
            {
                bs = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            }
            else
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            // Returns the failing sub-result itself rather than mr, so the caller gets the
            // sub-matcher's own failure object and no later step runs.
            if (! bs.Success)
            {
                return bs;
            }
            // Folds the Size result into the running result. With Size the only property, this is
            // the value returned on success.
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// A lazy iterator that takes the result built so far (currBs) and a context, and yields
        /// each way the node can extend it. A node of another type yields an empty sequence rather
        /// than a Fail value, so callers must treat "no elements" as no match. Nothing runs until
        /// enumeration begins.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfTextType)
            {
            SfTextType compound1 = (SfTextType) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs;
            // Uses the same presence rule as Match. When both sides are absent, the incoming
            // result passes through unchanged as a one-element sequence. A mismatch ends the
            // iterator with nothing yielded.
            if (compound1.Size.HasValue && SizePropMatcher.Specified)
            {
                bs = SizePropMatcher.Matcher.MultiMatchCompound (compound1.Size.Value, curr, ctxt);
            }
            else if (compound1.Size.HasValue == false && SizePropMatcher.Specified == false)
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
            }
            else
            {
                yield break;
            }
            // Yields each alternative from the Size stage unchanged. No Combine is needed, because
            // the sub-matcher already received curr and returns results that extend it.
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                curr = _bs;
                yield return curr;
            }

            }
        }
        /// <summary>
        /// Writes the node placeholder "_" and one "@`_.Size` :" entry, with the right side
        /// supplied by SizePropMatcher. If that matcher writes S, the builder gains "(SfTextType _:
        /// ((@`_.Size` :S)))". The three closing Appends balance the three opening parentheses.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfTextType _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Size` :");
            SizePropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches SfDefineDatabase nodes on three properties in order: the optional Transient atom,
    /// the mandatory Name, and the Options sequence.
    /// </summary>
    public class SfDefineDatabaseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Wraps the Transient matcher. Specified says whether the node is expected to carry a
        /// Transient value at all, and the inner Matcher is consulted only when both sides are
        /// present.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher TransientPropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        /// <summary>
        /// A sequence matcher over the node's DDL option list. It is driven through
        /// Match/MultiMatch with a leading 0, not through MatchCompound.
        /// </summary>
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> OptionsPropMatcher;
        /// <summary>
        /// Stores the three sub-matchers as passed, without checks. A null one throws only when
        /// matching reaches that property.
        /// </summary>
        public SfDefineDatabaseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TransientPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> OptionsPropMatcher)
        {
            this.TransientPropMatcher = TransientPropMatcher;
            this.NamePropMatcher =NamePropMatcher;
            this.OptionsPropMatcher =OptionsPropMatcher;
        }
        /// <summary>
        /// Checks Transient, then Name, then Options, and returns the first failing sub-result
        /// immediately. For example, a Transient mismatch means the Name and Options matchers are
        /// never invoked.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            if (compound is SfDefineDatabase)
            {
            SfDefineDatabase compound1 = (SfDefineDatabase) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            // Transient is matched with MatchAtom, whereas Size in the text-type matcher and the
            // Name property use MatchCompound.
            if (compound1.Transient.HasValue && TransientPropMatcher.Specified)
            {
                bs = TransientPropMatcher.Matcher.MatchAtom (compound1.Transient.Value);
            }
            else if (compound1.Transient.HasValue == false && TransientPropMatcher.Specified == false)
            {
                bs = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            }
            else
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            // Name has no presence test; it is always handed to its matcher.
            bs = NamePropMatcher.MatchCompound (compound1.Name);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            // Passes 0 and the node's whole Options collection to the sequence matcher. A failure
            // here discards the Transient and Name results already combined.
            bs = OptionsPropMatcher.Match(0, compound1.Options);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// Yields the cross product of alternatives. For each Transient outcome it tries every Name
        /// binding that continues from it, and for each of those every Options binding. For
        /// example, one Transient outcome, two Name bindings and three Options bindings each gives
        /// up to six results, produced depth-first.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfDefineDatabase)
            {
            SfDefineDatabase compound1 = (SfDefineDatabase) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs;
            // A presence mismatch on Transient ends the iterator before Name or Options are tried,
            // so the sequence is empty.
            if (compound1.Transient.HasValue && TransientPropMatcher.Specified)
            {
                bs = TransientPropMatcher.Matcher.MultiMatchAtom (compound1.Transient.Value, curr, ctxt);
            }
            else if (compound1.Transient.HasValue == false && TransientPropMatcher.Specified == false)
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
            }
            else
            {
                yield break;
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                // Reassigning curr at the top of each loop body makes every inner matcher continue
                // from its own outer alternative. Without it, an inner matcher would start from
                // the last value left by a previous inner iteration.
                curr = _bs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_1 = NamePropMatcher.MultiMatchCompound (compound1.Name, curr, ctxt);
                foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_1 in bs_1)
                {
                    curr = _bs_1;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_2 = OptionsPropMatcher.MultiMatch(0, compound1.Options, curr, ctxt);
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_2 in bs_2)
                    {
                        curr = _bs_2;
                        // Yields only results that passed all three stages. Because the caller
                        // drives enumeration, later alternatives are computed only when the next
                        // element is requested.
                        yield return curr;
                    }

                }

            }

            }
        }
        /// <summary>
        /// If the sub-matchers write T, N and O, the output is "(SfDefineDatabase _:
        /// ((@`_.Transient` :T)&amp;(@`_.Name` :N)&amp;(@`_.Options` :O)))".
        /// GenerateMatchinePattern is called on the OptionMatcher wrapper rather than its inner
        /// Matcher, so it runs whether or not Transient is Specified.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefineDatabase _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Transient` :");
            TransientPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            OptionsPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches SfDefineDynamicTable nodes on Name, DynamicTableOptions and QueryExpression. All
    /// three are mandatory, so neither method has presence branches.
    /// </summary>
    public class SfDefineDynamicTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        /// <summary>
        /// A sequence matcher over create-table options, unlike the DDL option lists used for
        /// databases and schemas.
        /// </summary>
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> DynamicTableOptionsPropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher QueryExpressionPropMatcher;
        public SfDefineDynamicTableMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> DynamicTableOptionsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher QueryExpressionPropMatcher)
        {
            this.NamePropMatcher =NamePropMatcher;
            this.DynamicTableOptionsPropMatcher =DynamicTableOptionsPropMatcher;
            this.QueryExpressionPropMatcher =QueryExpressionPropMatcher;
        }
        /// <summary>
        /// Makes three straight delegations and returns the first failing sub-result. If all three
        /// succeed, their results are folded into mr in property order.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            if (compound is SfDefineDynamicTable)
            {
            SfDefineDynamicTable compound1 = (SfDefineDynamicTable) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            bs = NamePropMatcher.MatchCompound (compound1.Name);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            // Options are checked before the query expression, so a failing option list means
            // QueryExpressionPropMatcher is never called.
            bs = DynamicTableOptionsPropMatcher.Match(0, compound1.DynamicTableOptions);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            bs = QueryExpressionPropMatcher.MatchCompound (compound1.QueryExpression);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// Uses three nested loops, one per property. Since nothing is optional, the sequence is
        /// empty only when the type test fails or some stage yields no alternatives for every path
        /// that reaches it.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfDefineDynamicTable)
            {
            SfDefineDynamicTable compound1 = (SfDefineDynamicTable) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs = NamePropMatcher.MultiMatchCompound (compound1.Name, curr, ctxt);
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                curr = _bs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_1 = DynamicTableOptionsPropMatcher.MultiMatch(0, compound1.DynamicTableOptions, curr, ctxt);
                foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_1 in bs_1)
                {
                    curr = _bs_1;
                    // The query-expression matcher receives a result already extended by the Name
                    // and options stages of the current path.
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_2 = QueryExpressionPropMatcher.MultiMatchCompound (compound1.QueryExpression, curr, ctxt);
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_2 in bs_2)
                    {
                        curr = _bs_2;
                        yield return curr;
                    }

                }

            }

            }
        }
        /// <summary>
        /// Writes three entries joined by "&amp;", in the same Name, DynamicTableOptions,
        /// QueryExpression order that Match uses.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefineDynamicTable _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DynamicTableOptions` :");
            DynamicTableOptionsPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.QueryExpression` :");
            QueryExpressionPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches SfDefineFunctionStart nodes on a single property, the Options sequence of start
    /// options.
    /// </summary>
    public class SfDefineFunctionStartMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> OptionsPropMatcher;
        public SfDefineFunctionStartMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> OptionsPropMatcher)
        {
            this.OptionsPropMatcher =OptionsPropMatcher;
        }
        /// <summary>
        /// With one property, the result is either the failing options result or a success combined
        /// with it. A node of any other type gets Fail.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            if (compound is SfDefineFunctionStart)
            {
            SfDefineFunctionStart compound1 = (SfDefineFunctionStart) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            bs = OptionsPropMatcher.Match(0, compound1.Options);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// Passes through each alternative from the options sequence matcher. An empty sequence
        /// from that matcher, or a different node type, means no match.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfDefineFunctionStart)
            {
            SfDefineFunctionStart compound1 = (SfDefineFunctionStart) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs = OptionsPropMatcher.MultiMatch(0, compound1.Options, curr, ctxt);
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                curr = _bs;
                yield return curr;
            }

            }
        }
        /// <summary>
        /// If the options matcher writes O, the output is "(SfDefineFunctionStart _: ((@`_.Options`
        /// :O)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefineFunctionStart _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            OptionsPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Has the same shape as the function-start matcher, but reads the node's StartOptions property
    /// and labels it "_.StartOptions" in the pattern text.
    /// </summary>
    public class SfDefineProcedureStartMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> StartOptionsPropMatcher;
        public SfDefineProcedureStartMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> StartOptionsPropMatcher)
        {
            this.StartOptionsPropMatcher =StartOptionsPropMatcher;
        }
        /// <summary>
        /// Returns Fail for other node types, and otherwise the options result on failure or its
        /// combination with the initial success.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            if (compound is SfDefineProcedureStart)
            {
            SfDefineProcedureStart compound1 = (SfDefineProcedureStart) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            bs = StartOptionsPropMatcher.Match(0, compound1.StartOptions);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// The output depends only on StartOptionsPropMatcher. Each of its alternatives, already
        /// built from currBs, is yielded unchanged.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfDefineProcedureStart)
            {
            SfDefineProcedureStart compound1 = (SfDefineProcedureStart) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs = StartOptionsPropMatcher.MultiMatch(0, compound1.StartOptions, curr, ctxt);
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                curr = _bs;
                yield return curr;
            }

            }
        }
        /// <summary>
        /// If the sub-matcher writes O, the output is "(SfDefineProcedureStart _:
        /// ((@`_.StartOptions` :O)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefineProcedureStart _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StartOptions` :");
            StartOptionsPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches SfDefineSchema nodes with the same property handling as databases: the optional
    /// Transient atom, then Name, then the DDL Options sequence.
    /// </summary>
    public class SfDefineSchemaMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// The optional-property wrapper for Transient. Its Specified flag must agree with whether
        /// the node has a Transient value.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher TransientPropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> OptionsPropMatcher;
        public SfDefineSchemaMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TransientPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> OptionsPropMatcher)
        {
            this.TransientPropMatcher = TransientPropMatcher;
            this.NamePropMatcher =NamePropMatcher;
            this.OptionsPropMatcher =OptionsPropMatcher;
        }
        /// <summary>
        /// Stops at the first failing step, in the order Transient, Name, Options. If every step
        /// succeeds, returns the initial success combined with all three results.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            if (compound is SfDefineSchema)
            {
            SfDefineSchema compound1 = (SfDefineSchema) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            // A Transient value on the node with an unspecified matcher, or the reverse, fails
            // here before Name is examined.
            if (compound1.Transient.HasValue && TransientPropMatcher.Specified)
            {
                bs = TransientPropMatcher.Matcher.MatchAtom (compound1.Transient.Value);
            }
            else if (compound1.Transient.HasValue == false && TransientPropMatcher.Specified == false)
            {
                bs = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            }
            else
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            bs = NamePropMatcher.MatchCompound (compound1.Name);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            bs = OptionsPropMatcher.Match(0, compound1.Options);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// Threads curr through three nested stages and yields once for every complete path through
        /// Transient, Name and Options.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfDefineSchema)
            {
            SfDefineSchema compound1 = (SfDefineSchema) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs;
            if (compound1.Transient.HasValue && TransientPropMatcher.Specified)
            {
                bs = TransientPropMatcher.Matcher.MultiMatchAtom (compound1.Transient.Value, curr, ctxt);
            }
            else if (compound1.Transient.HasValue == false && TransientPropMatcher.Specified == false)
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
            }
            else
            {
                // The presence mismatch is independent of curr, so the iterator ends before any
                // stage runs.
                yield break;
            }
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                curr = _bs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_1 = NamePropMatcher.MultiMatchCompound (compound1.Name, curr, ctxt);
                foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_1 in bs_1)
                {
                    curr = _bs_1;
                    // The options matcher receives the result extended by the current Name
                    // alternative, which is why this call sits inside the Name loop.
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_2 = OptionsPropMatcher.MultiMatch(0, compound1.Options, curr, ctxt);
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_2 in bs_2)
                    {
                        curr = _bs_2;
                        yield return curr;
                    }

                }

            }

            }
        }
        /// <summary>
        /// If the sub-matchers write T, N and O, the output is "(SfDefineSchema _: ((@`_.Transient`
        /// :T)&amp;(@`_.Name` :N)&amp;(@`_.Options` :O)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefineSchema _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Transient` :");
            TransientPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            OptionsPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches SfDefineSequence nodes on four properties in order: SequenceGeneratorName, the
    /// optional With atom, the Options sequence, and the optional CommentClause compound. Each
    /// optional property has its own presence test between the mandatory stages.
    /// </summary>
    public class SfDefineSequenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        Zenletia.Common.Tools.Matching.IMatcher SequenceGeneratorNamePropMatcher;
        /// <summary>
        /// With is an optional atom matched with MatchAtom. CommentClause, below, is an optional
        /// compound matched with MatchCompound.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher;
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption> OptionsPropMatcher;
        Zenletia.Common.Tools.Matching.OptionMatcher CommentClausePropMatcher;
        public SfDefineSequenceMatcher(Zenletia.Common.Tools.Matching.IMatcher SequenceGeneratorNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption> OptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommentClausePropMatcher)
        {
            this.SequenceGeneratorNamePropMatcher =SequenceGeneratorNamePropMatcher;
            this.WithPropMatcher = WithPropMatcher;
            this.OptionsPropMatcher =OptionsPropMatcher;
            this.CommentClausePropMatcher = CommentClausePropMatcher;
        }
        /// <summary>
        /// Checks the name first, then With. For example, a node with With set checked by an
        /// unspecified WithPropMatcher passes the name step, then returns Fail at the With step
        /// without touching Options or CommentClause.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult mr;
            if (compound is SfDefineSequence)
            {
            SfDefineSequence compound1 = (SfDefineSequence) compound;
            mr = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            Zenletia.Common.Tools.Matching.IMatchResult bs;
            bs = SequenceGeneratorNamePropMatcher.MatchCompound (compound1.SequenceGeneratorName);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            if (compound1.With.HasValue && WithPropMatcher.Specified)
            {
                bs = WithPropMatcher.Matcher.MatchAtom (compound1.With.Value);
            }
            else if (compound1.With.HasValue == false && WithPropMatcher.Specified == false)
            {
                bs = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            }
            else
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            // Passes 0 and the node's whole option list to the sequence matcher, after both the
            // name and With checks have succeeded.
            bs = OptionsPropMatcher.Match(0, compound1.Options);
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );
            // Applies the same four-case presence rule as With, but to a compound value. It is the
            // last check, so it runs only after every earlier property matched.
            if (compound1.CommentClause.HasValue && CommentClausePropMatcher.Specified)
            {
                bs = CommentClausePropMatcher.Matcher.MatchCompound (compound1.CommentClause.Value);
            }
            else if (compound1.CommentClause.HasValue == false && CommentClausePropMatcher.Specified == false)
            {
                bs = new Zenletia.Common.Tools.Matching.MatchResult ( true );
            }
            else
            {
                bs = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            if (! bs.Success)
            {
                return bs;
            }
            mr = mr.Combine ( bs );

            }
            else
            {
                mr = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }

            return mr;
        }
        /// <summary>
        /// Nests the With stage inside the name loop, the options stage inside the With loop, and
        /// the CommentClause stage innermost. Each stage continues from the curr produced by the
        /// stage enclosing it.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult curr = currBs;
            if (compound is SfDefineSequence)
            {
            SfDefineSequence compound1 = (SfDefineSequence) compound;
            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs = SequenceGeneratorNamePropMatcher.MultiMatchCompound (compound1.SequenceGeneratorName, curr, ctxt);
            foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs in bs)
            {
                curr = _bs;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_3;
                // The With presence test does not depend on curr. If it fails on the first name
                // alternative it would fail on every one, so break leaves the name loop and the
                // iterator ends with nothing yielded.
                if (compound1.With.HasValue && WithPropMatcher.Specified)
                {
                    bs_3 = WithPropMatcher.Matcher.MultiMatchAtom (compound1.With.Value, curr, ctxt);
                }
                else if (compound1.With.HasValue == false && WithPropMatcher.Specified == false)
                {
                    bs_3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
                }
                else
                {
                    break;
                }
                foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_3 in bs_3)
                {
                    curr = _bs_3;
                    // Options bindings continue from the current With alternative. Each one is
                    // then extended by the CommentClause stage before anything is yielded.
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_2 = OptionsPropMatcher.MultiMatch(0, compound1.Options, curr, ctxt);
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_2 in bs_2)
                    {
                        curr = _bs_2;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bs_4;
                        // Reached only after the name, With and options stages have each produced
                        // an alternative. A mismatch here triggers yield break, which ends the
                        // whole iterator; since the first mismatch happens before any yield, the
                        // sequence is empty.
                        if (compound1.CommentClause.HasValue && CommentClausePropMatcher.Specified)
                        {
                            bs_4 = CommentClausePropMatcher.Matcher.MultiMatchCompound (compound1.CommentClause.Value, curr, ctxt);
                        }
                        else if (compound1.CommentClause.HasValue == false && CommentClausePropMatcher.Specified == false)
                        {
                            bs_4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult _bs_4 in bs_4)
                        {
                            curr = _bs_4;
                            // Each fully extended result is yielded at once, so a consumer that
                            // stops after the first element never triggers the remaining
                            // alternatives.
                            yield return curr;
                        }

                    }

                }

            }

            }
        }
        /// <summary>
        /// Writes four "&amp;"-joined entries in the order SequenceGeneratorName, With, Options,
        /// CommentClause. For the two optional properties, GenerateMatchinePattern is called on the
        /// OptionMatcher wrapper rather than its inner Matcher.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SfDefineSequence _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SequenceGeneratorName` :");
            SequenceGeneratorNamePropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.With` :");
            WithPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Options` :");
            OptionsPropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CommentClause` :");
            CommentClausePropMatcher.GenerateMatchinePattern (builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    

    public partial class SfDefineStageMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// The OptionMatcher for a stage definition's optional Temporary property. Its Specified
        /// flag must agree with whether the node carries a value.
        /// </summary>
        Zenletia.Common.Tools.Matching.OptionMatcher TemporaryPropMatcher;
        Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
        /// <summary>
        /// A sequence matcher whose elements are ISfStageOption rather than the shared DDL option
        /// interface used by the database and schema matchers.
        /// </summary>
        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.SnowFlake.Sql.Ast.ISfStageOption> OptionsPropMatcher;
        /// <summary>
        /// Stores the three sub-matchers as passed and without null checks, in the order Temporary,
        /// Name, Options.
        /// </summary>
        public SfDefineStageMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TemporaryPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.SnowFlake.Sql.Ast.ISfStageOption> OptionsPropMatcher)
        {
            this.TemporaryPropMatcher =TemporaryPropMatcher;
            this.NamePropMatcher =NamePropMatcher;
            this.OptionsPropMatcher =OptionsPropMatcher;
        }
    }
    
}
