/*
 * Matchers that test Oracle AST nodes (physical and table properties, row archival, row movement,
 * and the $IF/$ELSIF/$ELSE conditional forms) against a structural pattern. Each matcher is built
 * from one child matcher per node property and runs them in a fixed property order. Match gives
 * one yes/no answer and stops at the first failing property. MultiMatchCompound lazily enumerates
 * every result produced by feeding each child's outputs into the next child, starting from the
 * caller's currBs. GenerateMatchinePattern writes the same structure as text, joining property
 * sub-patterns with "&".
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class OraForExchangeOrSubqueryMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Writes "(OraForExchangeOrSubquery _: ((@`_.Item` :" followed by the Item matcher's
            /// own pattern and ")))". The nested call lets the child append its text directly into
            /// the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                // The "_" after the type name is the placeholder that the "@`_.Item`" property
                // path below refers back to.
                builder.Append("OraForExchangeOrSubquery _");

                builder.Append(": (");


                builder.Append("(");

                // The property path is written before the child pattern, so the child's text lands
                // in the right place in the string.
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                // Closes the property group and then the whole type pattern; the parentheses must
                // balance with the three opened above.
                builder.Append(")");


                builder.Append(")");

            }
        }


        /// <summary>
        /// Matches an OraPhysicalAndTableProperties node on three properties in order: the optional
        /// PhysicalPropertiesStart, the Properties clause list, then the optional
        /// ExchangeOrSubquery.
        /// </summary>
        public class OraPhysicalAndTablePropertiesMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// The option matcher has to agree with the node about presence: a Specified matcher
            /// needs a present value, and an unspecified one needs it absent.
            /// </summary>
            private OptionMatcher PhysicalPropertiesStartPropMatcher;

            /// <summary>
            /// Matches the node's Properties list as a sequence of SqlClause items, starting at
            /// index 0.
            /// </summary>
            private ISeqMatcher<SqlClause> PropertiesPropMatcher;

            /// <summary>
            /// Same presence rule as PhysicalPropertiesStartPropMatcher, applied to
            /// ExchangeOrSubquery.
            /// </summary>
            private OptionMatcher ExchangeOrSubqueryPropMatcher;

            /// <summary>
            /// Stores the three child matchers, one per property, and does nothing else. All
            /// matching work happens in Match and MultiMatchCompound.
            /// </summary>
            public OraPhysicalAndTablePropertiesMatcher(

            OptionMatcher PhysicalPropertiesStartPropMatcher,
            ISeqMatcher<SqlClause> PropertiesPropMatcher,
            OptionMatcher ExchangeOrSubqueryPropMatcher)

            {
                this.PhysicalPropertiesStartPropMatcher = PhysicalPropertiesStartPropMatcher;

                this.PropertiesPropMatcher = PropertiesPropMatcher;

                this.ExchangeOrSubqueryPropMatcher = ExchangeOrSubqueryPropMatcher;

            }

            /// <summary>
            /// Matches once: checks the node type, then each property in order, and combines the
            /// successful results. The first failing property ends the match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type returns MatchResult.Fail at the end, without running any
                // child matcher.
                if (compound is OraPhysicalAndTableProperties)
                {
                    var node = (OraPhysicalAndTableProperties)compound;

                    // A successful empty result is the start value that each property's result is
                    // combined into.
                    IMatchResult result = new MatchResult(true);


                    { IMatchResult aux;
                        // Only runs the child matcher when the node has a value and the pattern
                        // specifies one. The other three presence combinations are handled by the
                        // branches below.
                        if (node.PhysicalPropertiesStart.HasValue && this.PhysicalPropertiesStartPropMatcher.Specified)
                        {
                            aux = this.PhysicalPropertiesStartPropMatcher.Matcher.MatchCompound(node.PhysicalPropertiesStart.Value);
                        }
                        else if (!node.PhysicalPropertiesStart.HasValue && !this.PhysicalPropertiesStartPropMatcher.Specified)
                        {
                            // Both the value and the pattern are absent, so this property matches
                            // trivially with no bindings.
                            aux = new MatchResult(true);
                        }
                        else { aux = MatchResult.Fail; }  
                        // Returns the failing result itself, not MatchResult.Fail, so whatever
                        // that result carries goes back to the caller. Later properties are not
                        // examined.
                        if (!aux.Success)
                        { return aux; }

                        // Combining only after a success means the result holds the contributions
                        // of all properties matched so far.
                        result = result.Combine(aux); 
                    }


                    {var aux = this.PropertiesPropMatcher.Match(0, node.Properties);
                        // A failure of the sequence matcher on the Properties list stops the match
                        // here, before ExchangeOrSubquery is looked at.
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }


                    { IMatchResult aux;
                        // Same four-way presence check as PhysicalPropertiesStart, applied to
                        // ExchangeOrSubquery.
                        if (node.ExchangeOrSubquery.HasValue && this.ExchangeOrSubqueryPropMatcher.Specified)
                        {
                            aux = this.ExchangeOrSubqueryPropMatcher.Matcher.MatchCompound(node.ExchangeOrSubquery.Value);
                        }
                        else if (!node.ExchangeOrSubquery.HasValue && !this.ExchangeOrSubqueryPropMatcher.Specified)
                        {
                            aux = new MatchResult(true);
                        }
                        else { aux = MatchResult.Fail; }  
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); 
                    }

                    // Reached only when all three properties succeeded. The result is the
                    // combination of the initial success and the three property results.
                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields every way the node can match, threading the result state through the
            /// properties in order. Each result produced for one property becomes the input state
            /// for the next. A wrong node type yields an empty sequence, not a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the current state, and each nesting level overwrites it from its own loop
                // variable. That way, each deeper call receives the state of the choice that
                // encloses it.
                var result = currBs;
                if (compound is OraPhysicalAndTableProperties)
                {
                    var node = (OraPhysicalAndTableProperties)compound;





                    IEnumerable<IMatchResult> _PhysicalPropertiesStart;
                    // On a presence mismatch, the else branch below ends the whole enumeration
                    // with yield break, so nothing is yielded.
                    if (node.PhysicalPropertiesStart.HasValue  && this.PhysicalPropertiesStartPropMatcher.Specified)
                    {
                        _PhysicalPropertiesStart = this.PhysicalPropertiesStartPropMatcher.Matcher.MultiMatchCompound(node.PhysicalPropertiesStart.Value, result, ctxt);
                    }
                    else if (!node.PhysicalPropertiesStart.HasValue && !this.PhysicalPropertiesStartPropMatcher.Specified)
                    {
                        // When both the value and the pattern are absent, the incoming state
                        // passes through as a single result, so the loops below run exactly once
                        // for it.
                        _PhysicalPropertiesStart = MatchResult.SingleElementSequence(result);
                    }
                    else { yield break; }

                    // Example: if the start matcher gives 2 results and the Properties matcher
                    // gives 3 for each, with one ExchangeOrSubquery result each time, 6 results
                    // are yielded in nested order.
                    foreach (var rl in _PhysicalPropertiesStart)
                    {
                        // Resetting from rl on every outer iteration keeps one start alternative's
                        // state from leaking into the next.
                        result = rl;

                        // The sequence matcher starts at index 0 of node.Properties and is passed
                        // the state chosen for PhysicalPropertiesStart.
                        foreach (var _Properties in this.PropertiesPropMatcher.MultiMatch(0, node.Properties, result, ctxt))
                        {
                            result = _Properties;

                            IEnumerable<IMatchResult> _ExchangeOrSubquery;
                            // This check depends only on the node and the matcher, not on the loop
                            // variables. So a mismatch is found on the first pass, and yield break
                            // ends the enumeration before anything is yielded.
                            if (node.ExchangeOrSubquery.HasValue  && this.ExchangeOrSubqueryPropMatcher.Specified)
                            {
                                _ExchangeOrSubquery = this.ExchangeOrSubqueryPropMatcher.Matcher.MultiMatchCompound(node.ExchangeOrSubquery.Value, result, ctxt);
                            }
                            else if (!node.ExchangeOrSubquery.HasValue && !this.ExchangeOrSubqueryPropMatcher.Specified)
                            {
                                _ExchangeOrSubquery = MatchResult.SingleElementSequence(result);
                            }
                            else { yield break; }

                            // Each ExchangeOrSubquery result is the final state of one full
                            // combination and is yielded to the caller.
                            foreach (var rr in _ExchangeOrSubquery)
                            {
                                result = rr;

                                yield return result;

                            }
                            
                        } 
                    
                    }



                }

            }


            /// <summary>
            /// Writes "(OraPhysicalAndTableProperties _: ((@`_.PhysicalPropertiesStart`
            /// :A)&amp;(@`_.Properties` :B)&amp;(@`_.ExchangeOrSubquery` :C)))", where A, B and C
            /// are the child patterns. The properties appear in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                // The "_" names the node so that the "@`_.Prop`" paths that follow can refer to
                // its properties.
                builder.Append("OraPhysicalAndTableProperties _");

                builder.Append(": (");


                builder.Append("(");

                // The option matcher writes its own text for the specified or unspecified case.
                builder.Append("@`_.PhysicalPropertiesStart` :");
                this.PhysicalPropertiesStartPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                // "&" joins the property groups, so every group must hold for the pattern to
                // match.
                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.ExchangeOrSubquery` :");
                this.ExchangeOrSubqueryPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                // Closes the group list opened by ": (" and then the outer parenthesis; removing
                // either one unbalances the pattern text.
                builder.Append(")");


                builder.Append(")");

            }
        }



        /// <summary>
        /// Matches OraRowArchival purely by node type, because no property is checked.
        /// </summary>
        public class OraRowArchivalMatcher : BaseTypeMatcher
        {




            /// <summary>
            /// Takes no child matchers because the node is matched by type only.
            /// </summary>
            public OraRowArchivalMatcher()
            {


            }

            public override IMatchResult Match(ICompound compound)
            {
                // Any OraRowArchival node succeeds with an empty successful result; other types
                // fail.
                if (compound is OraRowArchival)
                {
                    var node = (OraRowArchival)compound;

                    IMatchResult result = new MatchResult(true);

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// For a matching type, yields the incoming state once and unchanged. For any other
            /// type, yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraRowArchival)
                {
                    var node = (OraRowArchival)compound;




                    // Exactly one result per call, since there are no properties to multiply
                    // alternatives.
                    yield return result;



                }

            }


            /// <summary>
            /// Writes "(OraRowArchival _)". There is no ": (...)" section because the matcher has
            /// no properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                // The "_" placeholder is kept even without property paths, matching the layout of
                // the other matchers.
                builder.Append("OraRowArchival _");


                builder.Append(")");

            }
        }



        /// <summary>
        /// Matches an OraRowMovementClause by its single State property.
        /// </summary>
        public class OraRowMovementClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// State is matched with MatchAtom and MultiMatchAtom rather than the compound methods
            /// used for node-valued properties.
            /// </summary>
            private IMatcher StatePropMatcher;

            public OraRowMovementClauseMatcher(

            IMatcher StatePropMatcher)

            {
                this.StatePropMatcher = StatePropMatcher;

            }

            /// <summary>
            /// Checks the type, then matches State as an atom. A failing State result is returned
            /// as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraRowMovementClause)
                {
                    var node = (OraRowMovementClause)compound;

                    IMatchResult result = new MatchResult(true);


                    {var aux = this.StatePropMatcher.MatchAtom(node.State);
                        // With only one property, a failure here is the only way a correctly typed
                        // node can fail.
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each result the State matcher produces from the incoming
            /// state. Zero State results means nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraRowMovementClause)
                {
                    var node = (OraRowMovementClause)compound;





                    // Each atom result replaces the state and is yielded directly, because no
                    // property follows.
                    foreach (var _State in this.StatePropMatcher.MultiMatchAtom(node.State, result, ctxt))
                    {
                        result = _State;

                        yield return result;

                    }

                }

            }


            /// <summary>
            /// Example: with State pattern X, writes "(OraRowMovementClause _: ((@`_.State` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                builder.Append("OraRowMovementClause _");

                builder.Append(": (");


                builder.Append("(");

                builder.Append("@`_.State` :");
                this.StatePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                builder.Append(")");


                builder.Append(")");

            }
        }


        /// <summary>
        /// Matches an OraDollarElse node by its Statements list alone.
        /// </summary>
        public class OraDollarElseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matches the statement list from index 0 as a sequence of ISqlStatement items.
            /// </summary>
            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;

            public OraDollarElseMatcher(

            ISeqMatcher<ISqlStatement> StatementsPropMatcher)

            {
                this.StatementsPropMatcher = StatementsPropMatcher;

            }

            /// <summary>
            /// Type check followed by one sequence match over Statements. A failing sequence result
            /// is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraDollarElse)
                {
                    var node = (OraDollarElse)compound;

                    IMatchResult result = new MatchResult(true);


                    {var aux = this.StatementsPropMatcher.Match(0, node.Statements);
                        // A sequence mismatch on Statements is the only failure path once the type
                        // matches.
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each result the sequence matcher produces for Statements, given the incoming
            /// state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraDollarElse)
                {
                    var node = (OraDollarElse)compound;





                    // Each sequence alternative is yielded unchanged as a complete match, because
                    // Statements is the only property.
                    foreach (var _Statements in this.StatementsPropMatcher.MultiMatch(0, node.Statements, result, ctxt))
                    {
                        result = _Statements;

                        yield return result;

                    }

                }

            }


            /// <summary>
            /// Writes "(OraDollarElse _: ((@`_.Statements` :S)))", where S is the sequence
            /// matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                builder.Append("OraDollarElse _");

                builder.Append(": (");


                builder.Append("(");

                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                builder.Append(")");


                builder.Append(")");

            }
        }


        /// <summary>
        /// Matches an OraDollarElsif node: first its ConditionalExpression, then its Statements
        /// list.
        /// </summary>
        public class OraDollarElsifMatcher : BaseTypeMatcher
        {

            private IMatcher ConditionalExpressionPropMatcher;

            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;

            public OraDollarElsifMatcher(

            IMatcher ConditionalExpressionPropMatcher,
            ISeqMatcher<ISqlStatement> StatementsPropMatcher)

            {
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;

                this.StatementsPropMatcher = StatementsPropMatcher;

            }

            /// <summary>
            /// The condition is checked before the statements. A failing condition returns at once
            /// and skips the statement list.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraDollarElsif)
                {
                    var node = (OraDollarElsif)compound;

                    IMatchResult result = new MatchResult(true);


                    {var aux = this.ConditionalExpressionPropMatcher.MatchCompound(node.ConditionalExpression);
                        // Returns the condition's own failing result, not MatchResult.Fail.
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }


                    {var aux = this.StatementsPropMatcher.Match(0, node.Statements);
                        // Reached only after the condition succeeded; a failure here discards the
                        // condition's contribution along with it.
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests the statement enumeration inside the condition enumeration. The number of
            /// results yielded is the total, over all condition results, of the statement results
            /// each one leads to.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraDollarElsif)
                {
                    var node = (OraDollarElsif)compound;





                    // The condition matcher receives the caller's state; each of its results then
                    // seeds a separate statement match.
                    foreach (var _ConditionalExpression in this.ConditionalExpressionPropMatcher.MultiMatchCompound(node.ConditionalExpression, result, ctxt))
                    {
                        result = _ConditionalExpression;

                        // The inner call gets the state just chosen for the condition, so
                        // statement matching can depend on what the condition matched.
                        foreach (var _Statements in this.StatementsPropMatcher.MultiMatch(0, node.Statements, result, ctxt))
                        {
                            result = _Statements;

                            yield return result;

                        } 
                    
                    }



                }

            }


            /// <summary>
            /// Writes "(OraDollarElsif _: ((@`_.ConditionalExpression` :E)&amp;(@`_.Statements`
            /// :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                builder.Append("OraDollarElsif _");

                builder.Append(": (");


                builder.Append("(");

                builder.Append("@`_.ConditionalExpression` :");
                this.ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                // The "&" separates the condition group from the statements group, and both must
                // hold.
                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.Statements` :");
                this.StatementsPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                builder.Append(")");


                builder.Append(")");

            }
        }



        /// <summary>
        /// Matches an OraDollarIfPackageItem on four properties in order: the condition, the
        /// declaration items, the ELSIF branch list and the optional ELSE.
        /// </summary>
        public class OraDollarIfPackageItemMatcher : BaseTypeMatcher
        {

            private IMatcher ConditionalExpressionPropMatcher;

            private ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher;

            /// <summary>
            /// Matches the ElsIf list as a sequence of OraDollarIfPackageItemElsif nodes, starting
            /// at index 0.
            /// </summary>
            private ISeqMatcher<OraDollarIfPackageItemElsif> ElsIfPropMatcher;

            /// <summary>
            /// Presence must agree between the pattern and the node: a specified matcher needs an
            /// Else node, and an unspecified one needs none.
            /// </summary>
            private OptionMatcher ElsePropMatcher;

            public OraDollarIfPackageItemMatcher(

            IMatcher ConditionalExpressionPropMatcher,
            ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher,
            ISeqMatcher<OraDollarIfPackageItemElsif> ElsIfPropMatcher,
            OptionMatcher ElsePropMatcher)

            {
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;

                this.ItemsPropMatcher = ItemsPropMatcher;

                this.ElsIfPropMatcher = ElsIfPropMatcher;

                this.ElsePropMatcher = ElsePropMatcher;

            }

            /// <summary>
            /// Runs the four property checks in order and stops at the first failure, returning
            /// that failure. Items, ElsIf and Else are never looked at if the condition fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraDollarIfPackageItem)
                {
                    var node = (OraDollarIfPackageItem)compound;

                    IMatchResult result = new MatchResult(true);


                    {var aux = this.ConditionalExpressionPropMatcher.MatchCompound(node.ConditionalExpression);
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }


                    {var aux = this.ItemsPropMatcher.Match(0, node.Items);
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }


                    {var aux = this.ElsIfPropMatcher.Match(0, node.ElsIf);
                        // An empty ElsIf list is still passed to the sequence matcher, which
                        // decides whether empty is acceptable.
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }


                    { IMatchResult aux;
                        // A present Else with a specified matcher is matched as a compound; both
                        // absent is a trivial success; any mismatch fails.
                        if (node.Else.HasValue && this.ElsePropMatcher.Specified)
                        {
                            aux = this.ElsePropMatcher.Matcher.MatchCompound(node.Else.Value);
                        }
                        else if (!node.Else.HasValue && !this.ElsePropMatcher.Specified)
                        {
                            aux = new MatchResult(true);
                        }
                        else { aux = MatchResult.Fail; }  
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); 
                    }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Four levels of nested enumeration: condition, items, ElsIf and Else. Each yields its
            /// results into the next level, so the total count is the product of the branch counts
            /// along each path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraDollarIfPackageItem)
                {
                    var node = (OraDollarIfPackageItem)compound;





                    // The outermost level; each condition result becomes the starting state for
                    // matching Items.
                    foreach (var _ConditionalExpression in this.ConditionalExpressionPropMatcher.MultiMatchCompound(node.ConditionalExpression, result, ctxt))
                    {
                        result = _ConditionalExpression;

                        foreach (var _Items in this.ItemsPropMatcher.MultiMatch(0, node.Items, result, ctxt))
                        {
                            result = _Items;

                            // The ElsIf sequence is matched under the state chosen for Items,
                            // keeping earlier choices visible to later properties.
                            foreach (var _ElsIf in this.ElsIfPropMatcher.MultiMatch(0, node.ElsIf, result, ctxt))
                            {
                                result = _ElsIf;

                                IEnumerable<IMatchResult> _Else;
                                // An Else presence mismatch is decided by the node and the matcher
                                // alone, so yield break fires on the first pass, before anything
                                // has been yielded.
                                if (node.Else.HasValue  && this.ElsePropMatcher.Specified)
                                {
                                    _Else = this.ElsePropMatcher.Matcher.MultiMatchCompound(node.Else.Value, result, ctxt);
                                }
                                else if (!node.Else.HasValue && !this.ElsePropMatcher.Specified)
                                {
                                    _Else = MatchResult.SingleElementSequence(result);
                                }
                                else { yield break; }

                                // When both sides lack an Else, this loop sees exactly the ElsIf
                                // state, passed through unchanged.
                                foreach (var r in _Else)
                                {
                                    result = r;

                                    yield return result;

                                }
                                
                            } 
                        
                        } 
                    
                    }



                }

            }


            /// <summary>
            /// Writes "(OraDollarIfPackageItem _: ((@`_.ConditionalExpression` :E)&amp;(@`_.Items`
            /// :I)&amp;(@`_.ElsIf` :L)&amp;(@`_.Else` :O)))", in the same property order as Match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                builder.Append("OraDollarIfPackageItem _");

                builder.Append(": (");


                builder.Append("(");

                builder.Append("@`_.ConditionalExpression` :");
                this.ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.ElsIf` :");
                this.ElsIfPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                // The Else group comes last. Its option matcher writes text for either the
                // specified or the unspecified case.
                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.Else` :");
                this.ElsePropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                builder.Append(")");


                builder.Append(")");

            }
        }


        /// <summary>
        /// Matches an OraDollarIfPackageItemElse node by its Items declaration list alone.
        /// </summary>
        public class OraDollarIfPackageItemElseMatcher : BaseTypeMatcher
        {

            private ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher;

            public OraDollarIfPackageItemElseMatcher(

            ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher)

            {
                this.ItemsPropMatcher = ItemsPropMatcher;

            }

            /// <summary>
            /// Type check, then one sequence match of Items from index 0. A failing sequence result
            /// is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraDollarIfPackageItemElse)
                {
                    var node = (OraDollarIfPackageItemElse)compound;

                    IMatchResult result = new MatchResult(true);


                    {var aux = this.ItemsPropMatcher.Match(0, node.Items);
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each result of matching Items under the incoming state; zero results means
            /// nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraDollarIfPackageItemElse)
                {
                    var node = (OraDollarIfPackageItemElse)compound;





                    foreach (var _Items in this.ItemsPropMatcher.MultiMatch(0, node.Items, result, ctxt))
                    {
                        result = _Items;

                        yield return result;

                    }

                }

            }


            /// <summary>
            /// Writes "(OraDollarIfPackageItemElse _: ((@`_.Items` :I)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                builder.Append("OraDollarIfPackageItemElse _");

                builder.Append(": (");


                builder.Append("(");

                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                builder.Append(")");


                builder.Append(")");

            }
        }


        /// <summary>
        /// Matches one ELSIF branch of a package-item $IF: first its condition, then its
        /// declaration Items.
        /// </summary>
        public class OraDollarIfPackageItemElsifMatcher : BaseTypeMatcher
        {

            private IMatcher ConditionalExpressionPropMatcher;

            private ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher;

            public OraDollarIfPackageItemElsifMatcher(

            IMatcher ConditionalExpressionPropMatcher,
            ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher)

            {
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;

                this.ItemsPropMatcher = ItemsPropMatcher;

            }

            /// <summary>
            /// Same order as OraDollarElsifMatcher: the condition is checked first, and a failure
            /// there skips Items entirely.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraDollarIfPackageItemElsif)
                {
                    var node = (OraDollarIfPackageItemElsif)compound;

                    IMatchResult result = new MatchResult(true);


                    {var aux = this.ConditionalExpressionPropMatcher.MatchCompound(node.ConditionalExpression);
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }


                    {var aux = this.ItemsPropMatcher.Match(0, node.Items);
                        if (!aux.Success)
                        { return aux; }

                        result = result.Combine(aux); }

                    return result;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each condition result seeds a separate Items enumeration, and every Items result is
            /// yielded as a complete match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is OraDollarIfPackageItemElsif)
                {
                    var node = (OraDollarIfPackageItemElsif)compound;





                    foreach (var _ConditionalExpression in this.ConditionalExpressionPropMatcher.MultiMatchCompound(node.ConditionalExpression, result, ctxt))
                    {
                        result = _ConditionalExpression;

                        foreach (var _Items in this.ItemsPropMatcher.MultiMatch(0, node.Items, result, ctxt))
                        {
                            result = _Items;

                            yield return result;

                        } 
                    
                    }



                }

            }


            /// <summary>
            /// Writes "(OraDollarIfPackageItemElsif _: ((@`_.ConditionalExpression`
            /// :E)&amp;(@`_.Items` :I)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {


                builder.Append("(");


                builder.Append("OraDollarIfPackageItemElsif _");

                builder.Append(": (");


                builder.Append("(");

                builder.Append("@`_.ConditionalExpression` :");
                this.ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");


                builder.Append("&");

                builder.Append("(");

                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");



                builder.Append(")");


                builder.Append(")");

            }
        }


        public partial class OraDollarIfPropertyClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matcher for the node's ConditionalExpression, a compound value.
            /// </summary>
            private IMatcher ConditionalExpressionPropMatcher;

            /// <summary>
            /// Matches the THEN property list as a sequence of IOraPropertyClause items.
            /// </summary>
            private ISeqMatcher<IOraPropertyClause> ThenPropertiesPropMatcher;

            /// <summary>
            /// Option matcher for the ELSE part. Its Specified flag says whether the pattern
            /// expects an Else to be present.
            /// </summary>
            private OptionMatcher ElsePropMatcher;

            /// <summary>
            /// Stores the three child matchers by property, in the same condition, then, else order
            /// the other $IF matchers use.
            /// </summary>
            public OraDollarIfPropertyClauseMatcher(

            IMatcher ConditionalExpressionPropMatcher,
            ISeqMatcher<IOraPropertyClause> ThenPropertiesPropMatcher,
            OptionMatcher ElsePropMatcher)

            {
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;

                this.ThenPropertiesPropMatcher = ThenPropertiesPropMatcher;

                this.ElsePropMatcher = ElsePropMatcher;

            }
        }
    }
}
