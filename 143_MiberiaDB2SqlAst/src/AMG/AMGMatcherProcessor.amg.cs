/*
 * Matches DB2 SQL syntax-tree nodes against patterns, one matcher class per node type. Each
 * matcher checks the node's runtime type and then its properties in a fixed order, delegating each
 * property to a sub-matcher supplied to its constructor. Match gives one combined result and stops
 * at the first property that fails. MultiMatchCompound lazily yields every binding set for which
 * all properties match, feeding each property's output bindings into the next property's matcher.
 * GenerateMatchinePattern writes the same property structure out as pattern text.
 */
#pragma warning disable
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class Db2StartingEndingOptionsMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Enumerates matches lazily as nested loops, one level per property in the order Lpar,
            /// Elements, Rpar, HashSpace, InclusiveExclusiveKeyword. Each level starts from the
            /// bindings produced by the level above, so the results are every combination of
            /// sub-matches, in depth-first order. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		// Holds the bindings carried from one property to the next. Each loop level reassigns it
		// before calling the next matcher, so deeper levels always start from the bindings chosen
		// by their enclosing loop.
		IMatchResult savedBs2 = currBs;
                if (((compound is Db2StartingEndingOptions))) 
                {
                    var coercedCompound = ((Db2StartingEndingOptions)(compound));
                    IEnumerable<IMatchResult> matches7;
					// An optional property is matched only when the node has a value and the
					// pattern's option matcher is Specified. When both are absent the property is
					// skipped; when exactly one side has it, the match fails.
					if ((coercedCompound.Lpar).HasValue && LparPropMatcher.Specified)
					{
						matches7 = LparPropMatcher.Matcher.MultiMatchAtom((coercedCompound.Lpar).Value, savedBs2, ctxt);
					}
					else
					{
						// Only one side has Lpar, so no binding set can satisfy the pattern and
						// the sequence ends empty.
						if ((coercedCompound.Lpar).HasValue || LparPropMatcher.Specified)
						{
							yield break;
						}
						// Both sides lack Lpar, so the incoming bindings pass through unchanged as
						// a one-element sequence and the nesting below still runs once.
						matches7 = MatchResult.SingleElementSequence(savedBs2);
					}
					foreach (var bs36 in matches7)
                    {
						savedBs2 = bs36;
						// Matches the Elements list from position 0, using the bindings from the
						// Lpar step. Each way the list can match gives its own iteration.
						foreach (var bs37 in ElementsPropMatcher.MultiMatch(0, coercedCompound.Elements, savedBs2, ctxt))
                        {
							savedBs2 = bs37;
                            IEnumerable<IMatchResult> matches8;
							if ((coercedCompound.Rpar).HasValue && RparPropMatcher.Specified)
							{
								matches8 = RparPropMatcher.Matcher.MultiMatchAtom((coercedCompound.Rpar).Value, savedBs2, ctxt);
							}
							else
							{
								// This test is the inverse of the Lpar one: it is true only when
								// both sides lack Rpar, and any mismatch ends the whole
								// enumeration.
								if (!(coercedCompound.Rpar).HasValue && !RparPropMatcher.Specified)
								{
									matches8 = MatchResult.SingleElementSequence(savedBs2);
								}
								else
								{
									// A yield break here also stops the outer loops. Bindings from
									// earlier Lpar or Elements alternatives that were not yet
									// tried are dropped, not just this branch.
									yield break;
								}
							}
							foreach (var bs38 in matches8)
                            {
								savedBs2 = bs38;
								IEnumerable<IMatchResult> matches9;
								if ((coercedCompound.HashSpace).HasValue && HashSpacePropMatcher.Specified)
								{
									// HashSpace holds a compound node rather than an atom, so it
									// is matched with MultiMatchCompound.
									matches9 = HashSpacePropMatcher.Matcher.MultiMatchCompound((coercedCompound.HashSpace).Value, savedBs2, ctxt);
								}
								else
								{
									if (!(coercedCompound.HashSpace).HasValue && !HashSpacePropMatcher.Specified)
									{
										matches9 = MatchResult.SingleElementSequence(savedBs2);
									}
									else
									{
										yield break;
									}
								}
								foreach (var bs39 in matches9)
                                {
                                    IEnumerable<IMatchResult> matches10;
									savedBs2 = bs39;
									if ((coercedCompound.InclusiveExclusiveKeyword).HasValue && InclusiveExclusiveKeywordPropMatcher.Specified)
									{
										matches10 = InclusiveExclusiveKeywordPropMatcher.Matcher.MultiMatchAtom((coercedCompound.InclusiveExclusiveKeyword).Value, savedBs2, ctxt);
									}
									else
									{
										if (!(coercedCompound.InclusiveExclusiveKeyword).HasValue && !InclusiveExclusiveKeywordPropMatcher.Specified)
										{
											matches10 = MatchResult.SingleElementSequence(savedBs2);
										}
										else
										{
											yield break;
										}
									}
									foreach (var bs40 in matches10)
                                    {
										savedBs2 = bs40;
										// Yields one result for each full path through the five
										// levels. For example, if Lpar and Rpar each give one
										// binding set, Elements gives two, and HashSpace and the
										// keyword give one each, then two results come out.
										yield return savedBs2;
									}
								}
							}
						}
					}
				}
            }
            
            
            
            /// <summary>
            /// Writes the pattern as "(Db2StartingEndingOptions _: (" followed by one "(@`_.Prop`
            /// :sub)" group per property joined by "&amp;", then "))". Each property group contains
            /// whatever text its sub-matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2StartingEndingOptions _");
                builder.Append(": (");
                builder.Append( "(");
                builder.Append( "@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                // The "&" joins the property groups, so all five must hold together, just as the
                // nested loops require.
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.HashSpace` :");
                HashSpacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.InclusiveExclusiveKeyword` :");
                InclusiveExclusiveKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2TablespaceClause by its optional Keyword, its TablespaceDefinition list,
        /// and its optional No and Cycle flags, in that order.
        /// </summary>
        public class Db2TablespaceClauseMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// An option matcher pairs a Specified flag with an inner Matcher. Specified tells
            /// whether the pattern expects this property to be present.
            /// </summary>
            private OptionMatcher KeywordPropMatcher;
            
            /// <summary>
            /// Matches the TablespaceDefinition list as a sequence, starting at the index passed in
            /// each call.
            /// </summary>
            private ISeqMatcher<Db2TablespaceDefinition> TablespaceDefinitionPropMatcher;
            
            private OptionMatcher NoPropMatcher;
            
            private OptionMatcher CyclePropMatcher;
            
            /// <summary>
            /// Stores the sub-matchers as given. Both Match and MultiMatchCompound dereference
            /// every one of them, so each must be non-null.
            /// </summary>
            public Db2TablespaceClauseMatcher(OptionMatcher KeywordPropMatcher, ISeqMatcher<Db2TablespaceDefinition> TablespaceDefinitionPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher CyclePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.TablespaceDefinitionPropMatcher = TablespaceDefinitionPropMatcher;
                this.NoPropMatcher = NoPropMatcher;
                this.CyclePropMatcher = CyclePropMatcher;
            }
            
            /// <summary>
            /// Checks the properties one at a time and returns as soon as one fails. Results from
            /// properties that succeed are merged into a single result with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Starts as Fail so that a node of any other type fails. It is replaced with a
                // success only after the type test passes.
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2TablespaceClause))) 
                {
                    IMatchResult cmr = null;
                    var coercedCompound = ((Db2TablespaceClause)(compound));
                    result = new MatchResult(true);
                    // Three cases: both sides have Keyword, so the inner matcher decides; both
                    // lack it, which succeeds; or only one side has it, which fails.
                    if ((coercedCompound.Keyword).HasValue && KeywordPropMatcher.Specified)
                    {
                        cmr = KeywordPropMatcher.Matcher.MatchAtom((coercedCompound.Keyword).Value);
                    }
                    else if (!(coercedCompound.Keyword).HasValue && !KeywordPropMatcher.Specified)
                    {
                        cmr = new MatchResult(true);
                    }
                    else
                    {
                        cmr = MatchResult.Fail;
                    }
                    // The failed result itself is returned, not a fresh Fail, so the caller sees
                    // the sub-matcher's own failure.
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        // Combine merges this property's result into the running result. Later
                        // properties add to what earlier ones produced.
                        result = result.Combine(cmr);
                    }
                    // Matches the TablespaceDefinition list starting at position 0.
                    cmr = TablespaceDefinitionPropMatcher.Match(0, coercedCompound.TablespaceDefinition);
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                    if ((coercedCompound.No).HasValue && NoPropMatcher.Specified)
                    {
                        cmr = NoPropMatcher.Matcher.MatchAtom((coercedCompound.No).Value);
                    }
                    else if (!(coercedCompound.No).HasValue && !NoPropMatcher.Specified)
                    {
                        cmr = new MatchResult(true);
                    }
                    else
                    {
                        cmr = MatchResult.Fail;
                    }
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                    if ((coercedCompound.Cycle).HasValue && CyclePropMatcher.Specified)
                    {
                        cmr = CyclePropMatcher.Matcher.MatchAtom((coercedCompound.Cycle).Value);
                    }
                    else if (!(coercedCompound.Cycle).HasValue && !CyclePropMatcher.Specified)
                    {
                        cmr = new MatchResult(true);
                    }
                    else
                    {
                        cmr = MatchResult.Fail;
                    }
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                }
                else
                {
                    // Reached only when the node is not a Db2TablespaceClause.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Works like Match, but is lazy and can give many results: Keyword, then
            /// TablespaceDefinition, then No, then Cycle, with each level passing its bindings to
            /// the next.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs11 = currBs;
                if (((compound is Db2TablespaceClause))) 
                {
                    var coercedCompound = ((Db2TablespaceClause)(compound));
                    IEnumerable<IMatchResult> matches41;
					if ((coercedCompound.Keyword).HasValue && KeywordPropMatcher.Specified)
					{
						matches41 = KeywordPropMatcher.Matcher.MultiMatchAtom((coercedCompound.Keyword).Value, savedBs11, ctxt);
					}
					else
					{
						// Only one side has Keyword, so nothing can match and the sequence ends
						// without results.
						if ((coercedCompound.Keyword).HasValue || KeywordPropMatcher.Specified)
						{
							yield break;
						}
						matches41 = MatchResult.SingleElementSequence(savedBs11);
					}
					foreach (var bs140 in matches41)
                    {
						savedBs11 = bs140;
						// Each way the definition list can match from position 0 becomes a
						// separate branch for the No and Cycle steps.
						foreach (var bs141 in TablespaceDefinitionPropMatcher.MultiMatch(0, coercedCompound.TablespaceDefinition, savedBs11, ctxt))
                        {
							savedBs11 = bs141;
                            IEnumerable<IMatchResult> matches42;
							if ((coercedCompound.No).HasValue && NoPropMatcher.Specified)
							{
								matches42 = NoPropMatcher.Matcher.MultiMatchAtom((coercedCompound.No).Value, savedBs11, ctxt);
							}
							else
							{
								if (!(coercedCompound.No).HasValue && !NoPropMatcher.Specified)
								{
									matches42 = MatchResult.SingleElementSequence(savedBs11);
								}
								else
								{
									// Ends the whole enumeration, including any outer alternatives
									// not yet tried.
									yield break;
								}
							}
							foreach (var bs142 in matches42)
                            {
								savedBs11 = bs142;
                                IEnumerable<IMatchResult> matches43;
								if ((coercedCompound.Cycle).HasValue && CyclePropMatcher.Specified)
								{
									matches43 = CyclePropMatcher.Matcher.MultiMatchAtom((coercedCompound.Cycle).Value, savedBs11, ctxt);
								}
								else
								{
									if (!(coercedCompound.Cycle).HasValue && !CyclePropMatcher.Specified)
									{
										matches43 = MatchResult.SingleElementSequence(savedBs11);
									}
									else
									{
										yield break;
									}
								}
								foreach (var bs143 in matches43)
                                {
									savedBs11 = bs143;
									// Emits the bindings after all four properties have matched on
									// this path.
									yield return savedBs11;
								}
							}
						}
					}
				}
            }
            
            
            
            /// <summary>
            /// The pattern text follows the same property order as the matching code. Each
            /// sub-matcher writes its own text inside its "(@`_.Prop` :...)" group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2TablespaceClause _");
                builder.Append(": (");
                builder.Append( "(");
                builder.Append( "@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.TablespaceDefinition` :");
                TablespaceDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.No` :");
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.Cycle` :");
                CyclePropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2TablespaceDatabaseOption by its single DatabaseName property.
        /// </summary>
        public class Db2TablespaceDatabaseOptionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// A plain matcher rather than an option matcher, so DatabaseName is matched every time
            /// without a presence test.
            /// </summary>
            private IMatcher DatabaseNamePropMatcher;
            
            public Db2TablespaceDatabaseOptionMatcher(IMatcher DatabaseNamePropMatcher)
            {
                this.DatabaseNamePropMatcher = DatabaseNamePropMatcher;
            }
            
            /// <summary>
            /// Succeeds only when the node has the right type and DatabaseName matches. The result
            /// is then the success combined with the name's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2TablespaceDatabaseOption))) 
                {
                    IMatchResult cmr = null;
                    var coercedCompound = ((Db2TablespaceDatabaseOption)(compound));
                    result = new MatchResult(true);
                    // On failure the name matcher's result is returned directly.
                    cmr = DatabaseNamePropMatcher.MatchCompound(coercedCompound.DatabaseName);
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes the incoming bindings to the DatabaseName matcher and yields each result it
            /// produces. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs24 = currBs;
                if (((compound is Db2TablespaceDatabaseOption))) 
                {
                    var coercedCompound = ((Db2TablespaceDatabaseOption)(compound));
                    foreach (var bs215 in DatabaseNamePropMatcher.MultiMatchCompound(coercedCompound.DatabaseName, savedBs24, ctxt))
                    {
						savedBs24 = bs215;
						yield return savedBs24;
					}
				}
            }
            
            /// <summary>
            /// For example, if the name matcher writes X, the output is
            /// "(Db2TablespaceDatabaseOption _: ((@`_.DatabaseName` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2TablespaceDatabaseOption _");
                builder.Append(": (");
                builder.Append( "(");
                builder.Append( "@`_.DatabaseName` :");
                DatabaseNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2TablespaceDefinition by its optional DatabaseOption and then its required
        /// TablespaceName.
        /// </summary>
        public class Db2TablespaceDefinitionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// DatabaseOption holds a compound node, so the inner matcher is called through
            /// MatchCompound and MultiMatchCompound rather than the atom methods.
            /// </summary>
            private OptionMatcher DatabaseOptionPropMatcher;
            
            private IMatcher TablespaceNamePropMatcher;
            
            public Db2TablespaceDefinitionMatcher(OptionMatcher DatabaseOptionPropMatcher, IMatcher TablespaceNamePropMatcher)
            {
                this.DatabaseOptionPropMatcher = DatabaseOptionPropMatcher;
                this.TablespaceNamePropMatcher = TablespaceNamePropMatcher;
            }
            
            /// <summary>
            /// The optional DatabaseOption is checked first. If it fails, TablespaceName is never
            /// examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2TablespaceDefinition))) 
                {
                    IMatchResult cmr = null;
                    var coercedCompound = ((Db2TablespaceDefinition)(compound));
                    result = new MatchResult(true);
                    // Both present means the inner matcher decides; both absent means success; a
                    // mismatch fails.
                    if ((coercedCompound.DatabaseOption).HasValue && DatabaseOptionPropMatcher.Specified)
                    {
                        cmr = DatabaseOptionPropMatcher.Matcher.MatchCompound((coercedCompound.DatabaseOption).Value);
                    }
                    else if (!(coercedCompound.DatabaseOption).HasValue && !DatabaseOptionPropMatcher.Specified)
                    {
                        cmr = new MatchResult(true);
                    }
                    else
                    {
                        cmr = MatchResult.Fail;
                    }
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                    // TablespaceName is always matched once DatabaseOption has passed.
                    cmr = TablespaceNamePropMatcher.MatchCompound(coercedCompound.TablespaceName);
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Two nested levels: the DatabaseOption alternatives, and within each one every
            /// TablespaceName match made from that option's bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs30 = currBs;
                if (((compound is Db2TablespaceDefinition))) 
                {
                    var coercedCompound = ((Db2TablespaceDefinition)(compound));
                    IEnumerable<IMatchResult> matches36;
					if ((coercedCompound.DatabaseOption).HasValue && DatabaseOptionPropMatcher.Specified)
					{
						matches36 = DatabaseOptionPropMatcher.Matcher.MultiMatchCompound((coercedCompound.DatabaseOption).Value, savedBs30, ctxt);
					}
					else
					{
						// Only one side has DatabaseOption, so the enumeration ends empty.
						if ((coercedCompound.DatabaseOption).HasValue || DatabaseOptionPropMatcher.Specified)
						{
							yield break;
						}
						matches36 = MatchResult.SingleElementSequence(savedBs30);
					}
					foreach (var bs186 in matches36)
                    {
						savedBs30 = bs186;
                        // Started with the bindings from the current DatabaseOption alternative,
                        // so names are matched in that option's context.
                        foreach (var bs187 in TablespaceNamePropMatcher.MultiMatchCompound(coercedCompound.TablespaceName, savedBs30, ctxt))
                        {
							savedBs30 = bs187;
							yield return savedBs30;
						}
					}
				}
            }
            
            /// <summary>
            /// Writes "(Db2TablespaceDefinition _: (" then the DatabaseOption group, "&amp;", the
            /// TablespaceName group, and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2TablespaceDefinition _");
                builder.Append(": (");
                builder.Append( "(");
                builder.Append( "@`_.DatabaseOption` :");
                DatabaseOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.TablespaceName` :");
                TablespaceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Db2ValueCompression carries no properties here, so matching is only a type test.
        /// </summary>
        public class Db2ValueCompressionMatcher : BaseTypeMatcher
        {
            
            public Db2ValueCompressionMatcher()
            {
            }
            
            /// <summary>
            /// Returns success for a Db2ValueCompression and Fail for any other node.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2ValueCompression))) 
                {
                    var coercedCompound = ((Db2ValueCompression)(compound));
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For a matching node, the incoming bindings are yielded once, unchanged; for any
            /// other node, nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs31 = currBs;
                if (((compound is Db2ValueCompression))) 
                {
                    var coercedCompound = ((Db2ValueCompression)(compound));
                    yield return savedBs31;
				}
            }
            
            /// <summary>
            /// Has no property groups, so the output is just "(Db2ValueCompression _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ValueCompression _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2Values nodes by type alone, since there are no properties to compare.
        /// </summary>
        public class Db2ValuesMatcher : BaseTypeMatcher
        {
            
            public Db2ValuesMatcher()
            {
            }
            
            /// <summary>
            /// Succeeds exactly when the node is a Db2Values.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2Values))) 
                {
                    var coercedCompound = ((Db2Values)(compound));
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields the incoming bindings once for a Db2Values, and nothing for any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs32 = currBs;
                if (((compound is Db2Values))) 
                {
                    var coercedCompound = ((Db2Values)(compound));
                    yield return savedBs32;
				}
            }
            
            /// <summary>
            /// Writes "(Db2Values _)", with no property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Values _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2VolatileOption by its optional Not and CARDINALITY flags, each using the
        /// rule that the pattern and the node must agree on whether the value is present.
        /// </summary>
        public class Db2VolatileOptionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Specified on this option matcher says whether the pattern expects Not to be present.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            
            private OptionMatcher CARDINALITYPropMatcher;
            
            public Db2VolatileOptionMatcher(OptionMatcher NotPropMatcher, OptionMatcher CARDINALITYPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
                this.CARDINALITYPropMatcher = CARDINALITYPropMatcher;
            }
            
            /// <summary>
            /// Not is checked first, then CARDINALITY, and the first failure is returned at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2VolatileOption))) 
                {
                    IMatchResult cmr = null;
                    var coercedCompound = ((Db2VolatileOption)(compound));
                    result = new MatchResult(true);
                    if ((coercedCompound.Not).HasValue && NotPropMatcher.Specified)
                    {
                        cmr = NotPropMatcher.Matcher.MatchAtom((coercedCompound.Not).Value);
                    }
                    else if (!(coercedCompound.Not).HasValue && !NotPropMatcher.Specified)
                    {
                        cmr = new MatchResult(true);
                    }
                    else
                    {
                        cmr = MatchResult.Fail;
                    }
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                    // Same three cases as for Not: both present and the inner matcher decides,
                    // both absent and it succeeds, or a mismatch and it fails.
                    if ((coercedCompound.CARDINALITY).HasValue && CARDINALITYPropMatcher.Specified)
                    {
                        cmr = CARDINALITYPropMatcher.Matcher.MatchAtom((coercedCompound.CARDINALITY).Value);
                    }
                    else if (!(coercedCompound.CARDINALITY).HasValue && !CARDINALITYPropMatcher.Specified)
                    {
                        cmr = new MatchResult(true);
                    }
                    else
                    {
                        cmr = MatchResult.Fail;
                    }
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For each binding set from the Not step, yields every CARDINALITY match made from
            /// those bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs33 = currBs;
                if (((compound is Db2VolatileOption))) 
                {
                    var coercedCompound = ((Db2VolatileOption)(compound));
                    IEnumerable<IMatchResult> matches37;
					if ((coercedCompound.Not).HasValue && NotPropMatcher.Specified)
					{
						matches37 = NotPropMatcher.Matcher.MultiMatchAtom((coercedCompound.Not).Value, savedBs33, ctxt);
					}
					else
					{
						// Only one side has Not, so the sequence ends with no results.
						if ((coercedCompound.Not).HasValue || NotPropMatcher.Specified)
						{
							yield break;
						}
						matches37 = MatchResult.SingleElementSequence(savedBs33);
					}
					foreach (var bs234 in matches37)
                    {
						savedBs33 = bs234;
                        IEnumerable<IMatchResult> matches38;
						if ((coercedCompound.CARDINALITY).HasValue && CARDINALITYPropMatcher.Specified)
						{
							matches38 = CARDINALITYPropMatcher.Matcher.MultiMatchAtom((coercedCompound.CARDINALITY).Value, savedBs33, ctxt);
						}
						else
						{
							if (!(coercedCompound.CARDINALITY).HasValue && !CARDINALITYPropMatcher.Specified)
							{
								matches38 = MatchResult.SingleElementSequence(savedBs33);
							}
							else
							{
								// This break leaves the loop over Not results, so the method ends
								// without yielding. The presence test does not change between
								// iterations, so the first iteration already reaches this point.
								break;
							}
						}
						foreach (var bs235 in matches38)
                        {
							savedBs33 = bs235;
							// Yields bindings that carry both flag matches.
							yield return savedBs33;
						}
					}
				}
            }
            
            /// <summary>
            /// Writes "(Db2VolatileOption _: (" then the Not and CARDINALITY groups joined by
            /// "&amp;", then "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2VolatileOption _");
                builder.Append(": (");
                builder.Append( "(");
                builder.Append( "@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append( "&");
                builder.Append( "(");
                builder.Append( "@`_.CARDINALITY` :");
                CARDINALITYPropMatcher.GenerateMatchinePattern(builder);
                builder.Append( ")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2WithRestrictOnDrop nodes by type only.
        /// </summary>
        public class Db2WithRestrictOnDropMatcher : BaseTypeMatcher
        {
            
            public Db2WithRestrictOnDropMatcher()
            {
            }
            
            /// <summary>
            /// Succeeds only for a Db2WithRestrictOnDrop and fails for any other node.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2WithRestrictOnDrop))) 
                {
                    var coercedCompound = ((Db2WithRestrictOnDrop)(compound));
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For a matching node, the incoming bindings are yielded once unchanged, so the match
            /// adds no bindings of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
		IMatchResult savedBs34 = currBs;
                if (((compound is Db2WithRestrictOnDrop))) 
                {
                    var coercedCompound = ((Db2WithRestrictOnDrop)(compound));
                    yield return savedBs34;
				}
            }
            
            /// <summary>
            /// Writes "(Db2WithRestrictOnDrop _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2WithRestrictOnDrop _");
                builder.Append(")");
            }
        }
        
        public partial class Db2AsResultTableMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// A required property matcher, so AsSubqueryClause is matched without any presence
            /// test.
            /// </summary>
            private IMatcher AsSubqueryClausePropMatcher;
            
            /// <summary>
            /// Matches the CopyOptions list, whose elements are SqlTableLikeClauseOption nodes, as
            /// a sequence.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlTableLikeClauseOption> CopyOptionsPropMatcher;
            
            /// <summary>
            /// Stores both sub-matchers. Match dereferences each one, so neither may be null.
            /// </summary>
            public Db2AsResultTableMatcher(IMatcher AsSubqueryClausePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlTableLikeClauseOption> CopyOptionsPropMatcher)
            {
                this.AsSubqueryClausePropMatcher = AsSubqueryClausePropMatcher;
                this.CopyOptionsPropMatcher = CopyOptionsPropMatcher;
            }
            
            /// <summary>
            /// Matches AsSubqueryClause first and then the CopyOptions list from position 0,
            /// returning the first failure or the combined result of both.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (((compound is Db2AsResultTable))) 
                {
                    IMatchResult cmr = null;
                    var coercedCompound = ((Db2AsResultTable)(compound));
                    result = new MatchResult(true);
                    cmr = AsSubqueryClausePropMatcher.MatchCompound(coercedCompound.AsSubqueryClause);
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                    // Sequence matching starts at index 0 of CopyOptions. Its result is combined
                    // only if the subquery clause has already succeeded.
                    cmr = CopyOptionsPropMatcher.Match(0, coercedCompound.CopyOptions);
                    if (!(cmr.Success))
                    {
                        return cmr;
                    }
                    else
                    {
                        result = result.Combine(cmr);
                    }
                }
                else
                {
                    // Reached only when the node is not a Db2AsResultTable.
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
#pragma warning restore
