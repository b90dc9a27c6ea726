/*
 * Checks whether syntax tree nodes of six kinds (TSqlNaturalQualifiedJoin, TSqlNextValueExpr,
 * TSqlOdbcEscapeSpecifier, TSqlOdbcScalarFunction, TSqlOnContract, TSqlOpenDataSourceTableFactor)
 * fit a pattern made of one child matcher per node property. Match tests a node once: it starts
 * from a successful result, checks properties in a fixed order, merges each result with Combine,
 * and returns the first failure it meets. MultiMatchCompound searches instead. Each property's
 * matcher yields candidate binding states, and every candidate is fed into the next property's
 * matcher, so only states that get through all properties come out. GenerateMatchinePattern writes
 * the same structure as text by recursing into the child matchers. Child matchers sit in fields
 * and are only read while matching, so calls need no set order.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;

    using Parents = global::Zenletia.Common.AST;
    using System.Text;
    using global::Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

        public partial class TSqlNaturalQualifiedJoinMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Checks the seven properties one after another and stops at the first one that fails,
            /// so a failure in PartitionBy means Natural through Specification are never looked at.
            /// Optional properties follow one rule: a node value and a specified matcher run the
            /// sub-match, no value and no matcher count as success, and any mismatch fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails right away, before the cast below could throw.
                if (!(compound is TSqlNaturalQualifiedJoin)) return MatchResult.Fail;
                
                    
                IMatchResult r;
                var element = (TSqlNaturalQualifiedJoin)compound;
                
                // we can consider we have a successful match
                // Check for matching failures in the peer properties
                    IMatchResult resp;
                    // The empty successful result that each property's result is folded into
                    // through Combine.
                    var result = new MatchResult(true);
                    // checking property PartitionBy

                    if (element.PartitionBy.HasValue
                        && PartitionByPropMatcher.Specified)
                        resp = PartitionByPropMatcher.Matcher.MatchCompound(element.PartitionBy.Value);
                    else if (!element.PartitionBy.HasValue
                        && !PartitionByPropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // The failing result itself is returned, not a new Fail, so a caller sees what
                    // the sub-matcher reported.
                    if (!resp.Success)
                        return resp;
                    // Combine returns the merged result, and it must be assigned back or the
                    // result from this property is lost.
                    result = result.Combine(resp);

                    // checking property Natural

                    if (element.Natural.HasValue
                        && NaturalPropMatcher.Specified)
                        resp = NaturalPropMatcher.Matcher.MatchAtom(element.Natural.Value);
                    else if (!element.Natural.HasValue
                        && !NaturalPropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // Natural is an atom, so MatchAtom is used here rather than MatchCompound.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);

                    // checking property Type

                    if (element.Type.HasValue
                        && TypePropMatcher.Specified)
                        resp = TypePropMatcher.Matcher.MatchCompound(element.Type.Value);
                    else if (!element.Type.HasValue
                        && !TypePropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // Same early exit as for the earlier properties. Type is only reached when
                    // PartitionBy and Natural both passed.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);

                    // checking property FirstKeyword

					if (element.FirstKeyword.HasValue
					    && FirstKeywordPropMatcher.Specified)
						resp = FirstKeywordPropMatcher.Matcher.MatchAtom(element.FirstKeyword.Value);
					else if (!element.FirstKeyword.HasValue
						&& !FirstKeywordPropMatcher.Specified) resp = new MatchResult(true);
					else
						resp = MatchResult.Fail;

					// FirstKeyword is an atom like Natural, and its presence must agree with
					// FirstKeywordPropMatcher.Specified.
					if (!resp.Success)
						return resp;
					result = result.Combine(resp);

                    // checking property TableReference2

                    var joinElement = (global::Miberia.AnsiSql.AST.SqlJoinElement)element;
                    // TableReference2 is read through the SqlJoinElement cast above. Example: if
                    // the join has no second table reference but
                    // TableReference2PropMatcher.Specified is true, neither of the first two
                    // branches applies, resp becomes Fail, and the whole match stops here.
                    if (joinElement.TableReference2.HasValue
                        && TableReference2PropMatcher.Specified)
                        resp = TableReference2PropMatcher.Matcher.MatchCompound(joinElement.TableReference2.Value);
                    else if (!joinElement.TableReference2.HasValue
                        && !TableReference2PropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // Leaves with this failure, so PartitionBy2 and Specification are not checked.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);

                    // checking property PartitionBy2

                    if (element.PartitionBy2.HasValue
                        && PartitionBy2PropMatcher.Specified)
                        resp = PartitionBy2PropMatcher.Matcher.MatchCompound(element.PartitionBy2.Value);
                    else if (!element.PartitionBy2.HasValue
                        && !PartitionBy2PropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // PartitionBy2 is checked separately from PartitionBy. Both must agree with
                    // their own matchers.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);

                    // checking property Specification

                    if (element.Specification.HasValue
                        && SpecificationPropMatcher.Specified)
                        resp = SpecificationPropMatcher.Matcher.MatchCompound(element.Specification.Value);
                    else if (!element.Specification.HasValue
                        && !SpecificationPropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // Specification is the last property. Passing here means all seven checks
                    // succeeded.
                    if (!resp.Success)
                        return resp;
                    // Holds the merge of all seven property results, in check order.
                    result = result.Combine(resp);
                    
                    // r only ever receives the merged result. All failures left earlier through
                    // the early returns.
                    r = result;
                // No more properties to match. We have a successfull match
                return r;

            }

            /// <summary>
            /// Enumerates every binding state under which the node fits, starting from currBs. The
            /// loops nest in the same property order as Match. Each level takes a state from the
            /// level above and asks the next property's matcher for its continuations. An empty
            /// inner sequence only drops that one candidate, and the search goes on with the next
            /// state from the outer loop. A single failed presence check ends the whole sequence,
            /// because that check depends only on the node and the pattern, not on the state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                // In an iterator, yield break gives the caller an empty sequence, which means no
                // match.
                if (!(compound is TSqlNaturalQualifiedJoin)) yield break;


                var element = (TSqlNaturalQualifiedJoin)compound;
                // The cast is done once here, before the loops, so the TableReference2 level can
                // reuse it for every candidate state.
                var joinElement = (global::Miberia.AnsiSql.AST.SqlJoinElement)element;
                // One variable holds the candidate sequence for each level in turn. Reassigning it
                // inside a loop is harmless, because foreach reads the sequence only once, when
                // the loop starts.
                IEnumerable<IMatchResult> enumer;
            // checking property PartitionBy

                if (element.PartitionBy.HasValue
                    && PartitionByPropMatcher.Specified)
                    enumer = PartitionByPropMatcher.Matcher.MultiMatchCompound(element.PartitionBy.Value, bs, ctxt);
                else if (!element.PartitionBy.HasValue
                    && !PartitionByPropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                else
                    yield break;

                // Each state yielded by the PartitionBy matcher becomes the starting state for the
                // Natural check.
                foreach (IMatchResult bse in enumer)
                {
                    // checking property Natural

                    bs = bse;

                    // On a presence mismatch this level uses break rather than yield break. Break
                    // leaves the outer PartitionBy loop, and nothing follows that loop, so the
                    // iterator ends just as it does at the other levels.
                    if (element.Natural.HasValue
                        && NaturalPropMatcher.Specified)
                        enumer = NaturalPropMatcher.Matcher.MultiMatchAtom(element.Natural.Value, bs, ctxt);
                    else if (!element.Natural.HasValue
                        && !NaturalPropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                    else
                        break;

                    // Each state that passes Natural is tried in turn against Type.
                    foreach (IMatchResult bsx in enumer)
                    {
                    // checking property Type

                        bs = bsx;

                        // The presence test gives the same answer for every state, so if it fails
                        // here it would fail for all of them, and ending the sequence loses no
                        // matches.
                        if (element.Type.HasValue
                            && TypePropMatcher.Specified)
                            enumer = TypePropMatcher.Matcher.MultiMatchCompound(
                                element.Type.Value
                                , bs, ctxt);
                        else if (!element.Type.HasValue
                            && !TypePropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                        else
                            yield break;

                        // Loop over the states from the Type check, each carried on to
                        // FirstKeyword.
                        foreach (IMatchResult bsw in enumer)
                        {
                        // checking property FirstKeyword

							bs = bsw;

                            // FirstKeyword is an atom, so MultiMatchAtom is used. A missing value
                            // with no specified matcher passes the current state through
                            // unchanged.
                            if (element.FirstKeyword.HasValue
                            && FirstKeywordPropMatcher.Specified)
                                enumer =
                                    FirstKeywordPropMatcher.Matcher.MultiMatchAtom(element.FirstKeyword.Value, bs, ctxt);
                            else if (!element.FirstKeyword.HasValue
                                && !FirstKeywordPropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;

                            // Each state surviving FirstKeyword is handed to the TableReference2
                            // check.
                            foreach (IMatchResult bsv in enumer)
                            {
                                // checking property TableReference2

                                bs = bsv;

                                // Reads the second table reference through the joinElement cast
                                // made before the loops.
                                if (joinElement.TableReference2.HasValue
                                    && TableReference2PropMatcher.Specified)
                                    enumer = TableReference2PropMatcher.Matcher.MultiMatchCompound(
                                        joinElement.TableReference2.Value
                                        , bs, ctxt);
                                else if (!joinElement.TableReference2.HasValue
                                    && !TableReference2PropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;

                                // Each state from the TableReference2 check is tried against
                                // PartitionBy2.
                                foreach (IMatchResult bsu in enumer)
                                {
                                    // checking property PartitionBy2

                                    bs = bsu;

                                    // PartitionBy2 follows the same presence rule as the other
                                    // optional properties.
                                    if (element.PartitionBy2.HasValue
                                        && PartitionBy2PropMatcher.Specified)
                                        enumer = PartitionBy2PropMatcher.Matcher.MultiMatchCompound(
                                            element.PartitionBy2.Value
                                            , bs, ctxt);
                                    else if (!element.PartitionBy2.HasValue
                                        && !PartitionBy2PropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                                    else
                                        yield break;

                                    // Loop over the states that passed PartitionBy2.
                                    // Specification, the last property, is checked inside.
                                    foreach (IMatchResult bst in enumer)
                                    {
                                        // checking property Specification

                                        bs = bst;

                                        // When neither the node nor the pattern has a
                                        // Specification, SingleElementSequence passes the state
                                        // through as the single result.
                                        if (element.Specification.HasValue
                                            && SpecificationPropMatcher.Specified)
                                            enumer = SpecificationPropMatcher.Matcher.MultiMatchCompound(
                                                element.Specification.Value
                                                , bs, ctxt);
                                        else if (!element.Specification.HasValue
                                            && !SpecificationPropMatcher.Specified)
                                            enumer = MatchResult.SingleElementSequence(bs);
                                        else
                                            yield break;

                                        // Every state that comes out here passed all seven
                                        // properties and is yielded as one match. Two choices at
                                        // one level and three at another can give up to six
                                        // results.
                                        foreach (IMatchResult bss in enumer)
                                        {
                                            // bs is reassigned at each level so the next property
                                            // starts from the state chosen by the level above.
                                            bs = bss;

                                            // No more properties to match. We have a successfull match
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as a conjunction of one group per property. For example, the
            /// output starts "(TSqlNaturalQualifiedJoin _: ((@`_.PartitionBy` :" and then continues
            /// with the PartitionBy matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
            // Outer parenthesis, closed by the last Append, so the whole pattern nests as one unit
            // inside a parent's pattern.
            builder.Append("(");

                
                // Names the node type and binds the node as _, which the @`_.Property` paths below
                // refer to.
                builder.Append("TSqlNaturalQualifiedJoin _");
                // Opens the group of property constraints, closed just before the outer
                // parenthesis.
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.PartitionBy` :");
                        PartitionByPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The & joins the property groups, so every group has to hold.
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Natural` :");
                        NaturalPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Type` :");
                        TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.FirstKeyword` :");
                        FirstKeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.TableReference2` :");
                        TableReference2PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.PartitionBy2` :");
                        PartitionBy2PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Specification` :");
                        SpecificationPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                // Closes the property group opened by ": (".
                builder.Append(")");


                // Closes the outer parenthesis opened at the start of this method.
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TSqlNextValueExpr nodes on a required QualifiedName and an optional OverClause.
        /// </summary>
        public class TSqlNextValueExprMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Always run against QualifiedName, because that property is read without a presence
            /// check.
            /// </summary>
            private IMatcher QualifiedNamePropMatcher;
            /// <summary>
            /// An OptionMatcher: Specified says whether the pattern expects an OverClause, and
            /// Matcher checks it when one is present.
            /// </summary>
            private OptionMatcher OverClausePropMatcher;
            
            /// <summary>
            /// Stores both child matchers as given. They are read later by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            public TSqlNextValueExprMatcher(IMatcher QualifiedNamePropMatcher, OptionMatcher OverClausePropMatcher)
            {
                this.QualifiedNamePropMatcher = QualifiedNamePropMatcher; 
                this.OverClausePropMatcher = OverClausePropMatcher; 
            }

            /// <summary>
            /// Checks QualifiedName first, then OverClause, and returns the first failure or the
            /// combination of both results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails without any property being read.
                if (!(compound is TSqlNextValueExpr)) return MatchResult.Fail;
                
                    
                IMatchResult r;
                var element = (TSqlNextValueExpr)compound;
                
                // we can consider we have a successful match
                // Check for matching failures in the peer properties
                    IMatchResult resp;
                    var result = new MatchResult(true);
                    // checking property QualifiedName
                resp = QualifiedNamePropMatcher.MatchCompound(element.QualifiedName);

                    

                    // A failed QualifiedName ends the match before OverClause is examined.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);

                    // checking property OverClause

                    if (element.OverClause.HasValue
                        && OverClausePropMatcher.Specified)
                        resp = OverClausePropMatcher.Matcher.MatchCompound(element.OverClause.Value);
                    else if (!element.OverClause.HasValue
                        && !OverClausePropMatcher.Specified) resp = new MatchResult(true);
                    else
                        resp = MatchResult.Fail;

                    // Example: the node has an OverClause but the pattern left it unspecified.
                    // That falls to the Fail branch, and Fail is returned here.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
                    
                    r = result;
                // No more properties to match. We have a successfull match
                return r;

            }

            /// <summary>
            /// Enumerates the states from the QualifiedName matcher and, for each one, the states
            /// the OverClause check allows, yielding every pair that passes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                // A node of the wrong type produces an empty sequence.
                if (!(compound is TSqlNextValueExpr)) yield break;


                var element = (TSqlNextValueExpr)compound;
                IEnumerable<IMatchResult> enumer;
            // checking property QualifiedName

				enumer =
					QualifiedNamePropMatcher.MultiMatchCompound(element.QualifiedName
						, bs, ctxt);
				

                // Each QualifiedName candidate starts its own OverClause check.
                foreach (IMatchResult bse in enumer)
            {
                // checking property OverClause

                bs = bse;

                // A presence mismatch ends the whole sequence, because it does not depend on the
                // state.
                if (element.OverClause.HasValue
                    && OverClausePropMatcher.Specified)
                    enumer = OverClausePropMatcher.Matcher.MultiMatchCompound(
                        element.OverClause.Value
                        , bs, ctxt);
                else if (!element.OverClause.HasValue
                    && !OverClausePropMatcher.Specified) enumer = MatchResult.SingleElementSequence(bs);
                else
                    yield break;

                // Every state that comes out of the OverClause check is a full match and is
                // yielded.
                foreach (IMatchResult bsx in enumer)
                {
                    bs = bsx;

                    // No more properties to match. We have a successfull match
                    yield return bs;
                }
                }
            }

            /// <summary>
            /// Writes "(TSqlNextValueExpr _: ((@`_.QualifiedName` :" followed by the child pattern,
            /// then ")&amp;(@`_.OverClause` :" with its pattern, then the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
            builder.Append("(");

                
                builder.Append("TSqlNextValueExpr _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.QualifiedName` :");
                        QualifiedNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.OverClause` :");
                        OverClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TSqlOdbcEscapeSpecifier nodes on their single required CharacterValueExpression.
        /// </summary>
        public class TSqlOdbcEscapeSpecifierMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Used directly, without an option wrapper, because this property is never checked for
            /// presence.
            /// </summary>
            private IMatcher CharacterValueExpressionPropMatcher;
            
            public TSqlOdbcEscapeSpecifierMatcher(IMatcher CharacterValueExpressionPropMatcher)
            {
                this.CharacterValueExpressionPropMatcher = CharacterValueExpressionPropMatcher; 
            }

            /// <summary>
            /// The result is the child match on CharacterValueExpression combined into a successful
            /// seed. A failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlOdbcEscapeSpecifier)) return MatchResult.Fail;
                
                    
                IMatchResult r;
                var element = (TSqlOdbcEscapeSpecifier)compound;
                
                // we can consider we have a successful match
                // Check for matching failures in the peer properties
                    IMatchResult resp;
                    var result = new MatchResult(true);
                    // checking property CharacterValueExpression
                resp = CharacterValueExpressionPropMatcher.MatchCompound(element.CharacterValueExpression);

                    

                    // With only one property, the returned result is either this failure or the
                    // seed combined with this success.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
                    
                    r = result;
                // No more properties to match. We have a successfull match
                return r;

            }

            /// <summary>
            /// Passes currBs to the CharacterValueExpression matcher and yields each state it
            /// returns, unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TSqlOdbcEscapeSpecifier)) yield break;


                var element = (TSqlOdbcEscapeSpecifier)compound;
                IEnumerable<IMatchResult> enumer;
            // checking property CharacterValueExpression

				enumer =
					CharacterValueExpressionPropMatcher.MultiMatchCompound(element.CharacterValueExpression
						, bs, ctxt);
				

                // No further properties, so each candidate state is already a complete match.
                foreach (IMatchResult bse in enumer)
            {
                bs = bse;
                // No more properties to match. We have a successfull match
                yield return bs;
                }
            }

            /// <summary>
            /// Writes "(TSqlOdbcEscapeSpecifier _: ((@`_.CharacterValueExpression` :" followed by
            /// the child's pattern and three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
            builder.Append("(");

                
                builder.Append("TSqlOdbcEscapeSpecifier _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.CharacterValueExpression` :");
                        CharacterValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TSqlOdbcScalarFunction nodes on two required properties, Name and then Function.
        /// </summary>
        public class TSqlOdbcScalarFunctionMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Run on Name in every match, with no presence check.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Run on Function, and only reached after Name has passed.
            /// </summary>
            private IMatcher FunctionPropMatcher;
            
            public TSqlOdbcScalarFunctionMatcher(IMatcher NamePropMatcher, IMatcher FunctionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher; 
                this.FunctionPropMatcher = FunctionPropMatcher; 
            }

            /// <summary>
            /// Checks Name, then Function. It stops at the first failure and otherwise returns both
            /// results combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlOdbcScalarFunction)) return MatchResult.Fail;
                
                    
                IMatchResult r;
                var element = (TSqlOdbcScalarFunction)compound;
                
                // we can consider we have a successful match
                // Check for matching failures in the peer properties
                    IMatchResult resp;
                    var result = new MatchResult(true);
                    // checking property Name
                resp = NamePropMatcher.MatchCompound(element.Name);

                    

                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
// Function is only matched when Name succeeded, because the check above returns on failure.
resp = FunctionPropMatcher.MatchCompound(element.Function);

                    

                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
                    
                    r = result;
                // No more properties to match. We have a successfull match
                return r;

            }

            /// <summary>
            /// For each state the Name matcher yields, enumerates the Function matcher's
            /// continuations and yields all of them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TSqlOdbcScalarFunction)) yield break;


                var element = (TSqlOdbcScalarFunction)compound;
                IEnumerable<IMatchResult> enumer;
            // checking property Name

				enumer =
					NamePropMatcher.MultiMatchCompound(element.Name
						, bs, ctxt);
				

                // Each Name candidate starts a separate Function search. An empty Function
                // sequence drops only that candidate.
                foreach (IMatchResult bse in enumer)
            {
				bs = bse;
			// checking property Function

				enumer =
					FunctionPropMatcher.MultiMatchCompound(element.Function
						, bs, ctxt);
				

                // States that pass both Name and Function are yielded as matches.
                foreach (IMatchResult bsx in enumer)
                {
                    bs = bsx;

                    // No more properties to match. We have a successfull match
                    yield return bs;
                }
                }
            }

            /// <summary>
            /// Writes the two property groups for Name and Function, joined with &amp;, inside the
            /// TSqlOdbcScalarFunction binding.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
            builder.Append("(");

                
                builder.Append("TSqlOdbcScalarFunction _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Name` :");
                        NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Function` :");
                        FunctionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TSqlOnContract nodes on their single required ContractName.
        /// </summary>
        public class TSqlOnContractMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Applied unconditionally to ContractName, in Match and in MultiMatchCompound.
            /// </summary>
            private IMatcher ContractNamePropMatcher;
            
            public TSqlOnContractMatcher(IMatcher ContractNamePropMatcher)
            {
                this.ContractNamePropMatcher = ContractNamePropMatcher; 
            }

            /// <summary>
            /// Succeeds exactly when the ContractName matcher succeeds. The child result is merged
            /// into a successful seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TSqlOnContract)) return MatchResult.Fail;
                
                    
                IMatchResult r;
                var element = (TSqlOnContract)compound;
                
                // we can consider we have a successful match
                // Check for matching failures in the peer properties
                    IMatchResult resp;
                    var result = new MatchResult(true);
                    // checking property ContractName
                resp = ContractNamePropMatcher.MatchCompound(element.ContractName);

                    

                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
                    
                    r = result;
                // No more properties to match. We have a successfull match
                return r;

            }

            /// <summary>
            /// Yields each state the ContractName matcher produces from currBs. A wrong node type
            /// gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (!(compound is TSqlOnContract)) yield break;


                var element = (TSqlOnContract)compound;
                IEnumerable<IMatchResult> enumer;
            // checking property ContractName

				enumer =
					ContractNamePropMatcher.MultiMatchCompound(element.ContractName
						, bs, ctxt);
				

                // One property only, so each candidate is returned straight away as a full match.
                foreach (IMatchResult bse in enumer)
            {
                bs = bse;
                // No more properties to match. We have a successfull match
                yield return bs;
                }
            }

            /// <summary>
            /// Writes "(TSqlOnContract _: ((@`_.ContractName` :" followed by the child pattern and
            /// closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
            builder.Append("(");

                
                builder.Append("TSqlOnContract _");
                builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.ContractName` :");
                        ContractNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");


                builder.Append(")");
            }
        }
        
        public partial class TSqlOpenDataSourceTableFactorMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Required match on ProviderName, the first property checked.
            /// </summary>
            private IMatcher ProviderNamePropMatcher;
            /// <summary>
            /// Required match on InitString, checked only after ProviderName succeeds.
            /// </summary>
            private IMatcher InitStringPropMatcher;
            /// <summary>
            /// Required match on ObjectName, checked third.
            /// </summary>
            private IMatcher ObjectNamePropMatcher;
            /// <summary>
            /// Sequence matcher for the node's list of ISqlTableFactorOption entries.
            /// </summary>
            private ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;
            
            /// <summary>
            /// Keeps the four child matchers for the property checks in Match.
            /// </summary>
            public TSqlOpenDataSourceTableFactorMatcher(IMatcher ProviderNamePropMatcher, IMatcher InitStringPropMatcher, IMatcher ObjectNamePropMatcher, ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.ProviderNamePropMatcher = ProviderNamePropMatcher; 
                this.InitStringPropMatcher = InitStringPropMatcher; 
                this.ObjectNamePropMatcher = ObjectNamePropMatcher; 
                this.OptionsPropMatcher = OptionsPropMatcher; 
            }

            /// <summary>
            /// Checks ProviderName, InitString, ObjectName and Options in that order and returns
            /// the first failing result. If all four pass, it returns their results combined into a
            /// successful seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once.
                if (!(compound is TSqlOpenDataSourceTableFactor)) return MatchResult.Fail;
                
                    
                IMatchResult r;
                var element = (TSqlOpenDataSourceTableFactor)compound;
                
                // we can consider we have a successful match
                // Check for matching failures in the peer properties
                    IMatchResult resp;
                    var result = new MatchResult(true);
                    // checking property ProviderName
                resp = ProviderNamePropMatcher.MatchCompound(element.ProviderName);

                    

                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
// Reached only when ProviderName matched. A failure here skips ObjectName and Options.
resp = InitStringPropMatcher.MatchCompound(element.InitString);

                    

                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
// Third required property. A failure returns before the option list is examined.
resp = ObjectNamePropMatcher.MatchCompound(element.ObjectName);

                    

                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
// Matches the option list starting at position 0, so the sequence pattern is tested from the first
// option onward.
resp = OptionsPropMatcher.Match(0, element.Options);



                    // A failing option sequence is returned as the result of the whole match.
                    if (!resp.Success)
                        return resp;
                    result = result.Combine(resp);
                    
                    // All four property results have been merged here. Any failure has already
                    // returned.
                    r = result;
                // No more properties to match. We have a successfull match
                return r;

            }
        }
    }
}
