/*
 * These nested matchers check whether an AST compound node has one particular Ora* node type and,
 * if it does, match that node's single property against a sub-matcher given to the constructor.
 * Most classes offer three entry points. Match returns one result, built by combining a fresh
 * success with the property's result. MultiMatchCompound lazily yields every binding set the
 * property can add to the caller's bindings. GenerateMatchinePattern writes a bracketed text
 * pattern that names the node type and the property path. How a property is matched depends on its
 * form: optional values must be present exactly when the option is specified, choice values must
 * share the matcher's Kind and are then dispatched on Kind 1 or 2, and plain atoms and sequences
 * are handed straight on. Matchers without a sub-matcher accept any node of their type and add no
 * bindings.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraInmemoryDuplicateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the text form of this matcher's pattern: the node type bound to `_`, then one
            /// property section labelled with the path `_.DuplicateOrNoDuplicate`, whose contents
            /// come from DuplicateOrNoDuplicatePropMatcher. If the sub-matcher writes X, the
            /// builder gains "(OraInmemoryDuplicate _: ((@`_.DuplicateOrNoDuplicate` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryDuplicate _");
                    builder.Append(": (");
                        
                            // Three brackets are opened before the sub-pattern and three are
                            // closed after it, so the whole output is balanced only if the
                            // sub-matcher appends a balanced fragment of its own.
                            builder.Append("(");
                            builder.Append("@`_.DuplicateOrNoDuplicate` :");
                            this.DuplicateOrNoDuplicatePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraInmemoryDuplicateAll nodes whose optional All value agrees with an option
        /// matcher: a value must be present when the option is specified and absent when it is not.
        /// </summary>
        public class OraInmemoryDuplicateAllMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option sub-matcher for the All property. Specified tells whether the pattern expects
            /// a value, and Matcher is applied to that value when both sides have one.
            /// </summary>
            private OptionMatcher AllPropMatcher;
            public OraInmemoryDuplicateAllMatcher(OptionMatcher AllPropMatcher)
            {
                this.AllPropMatcher = AllPropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                // The is test also accepts subclasses of OraInmemoryDuplicateAll; every other
                // compound goes to the else branch and gets MatchResult.Fail.
                if (compound is OraInmemoryDuplicateAll)
                {
                    OraInmemoryDuplicateAll castedCompound = (OraInmemoryDuplicateAll)compound;
                    // The running result starts as a success with nothing bound and picks up the
                    // property's bindings through Combine, so a node that adds no bindings still
                    // matches.
                    curBindings = new MatchResult(true);
                    
                    IMatchResult result;
						// Four cases decide the property result. If the value is present and the
						// option is specified, the value goes to the option's matcher. If both are
						// absent, the result is success with no new bindings. A value with an
						// unspecified option, or a specified option with no value, fails. For
						// example, a node with All set, tested against an unspecified option,
						// fails because the pattern asked for no value.
						if (castedCompound.All.HasValue && this.AllPropMatcher.Specified)
						{
							result = AllPropMatcher.Matcher.MatchAtom(castedCompound.All.Value);
						}
						else if (!castedCompound.All.HasValue && !this.AllPropMatcher.Specified)
						{
							result = new MatchResult(true);
						}
						else
						{
							result = MatchResult.Fail;
						}
                    // A failed property result is returned as it is, without being combined, so
                    // the caller sees the sub-matcher's own failure. A successful one is merged
                    // into curBindings below.
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Lazy counterpart of Match: it yields every binding set the All property can produce
            /// on top of currBs. A type mismatch or an option mismatch yields an empty sequence
            /// rather than a fail result, so callers test for no elements, not for Success.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming bindings are passed to the sub-matcher, so each set it yields
                // extends what the caller already bound instead of starting from nothing.
                var resultingBs = currBs;
                if (compound is OraInmemoryDuplicateAll)
                {
                    OraInmemoryDuplicateAll castedCompound = (OraInmemoryDuplicateAll)compound;
                    IEnumerable<IMatchResult> result;
					if (castedCompound.All.HasValue && this.AllPropMatcher.Specified)
					{
						result = AllPropMatcher.Matcher.MultiMatchAtom(castedCompound.All.Value, resultingBs, ctxt);
					}
					else if (!castedCompound.All.HasValue && !this.AllPropMatcher.Specified)
					{
						// When neither side has a value there is nothing to match, so the incoming
						// bindings are yielded once, unchanged.
						result = MatchResult.SingleElementSequence(resultingBs);
					}
					else
					{
						// Option mismatch: the iterator ends without yielding anything.
						yield break;
					}
                    // Results are forwarded one at a time as the caller pulls them, so the
                    // sub-matcher's enumeration advances only as far as the caller's does.
                    foreach (var resultBs in result)
					{
					    resultingBs = resultBs;
					    yield return resultingBs;
					}
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryDuplicateAll _: ((@`_.All` :X)))", where X is whatever the
            /// option matcher appends for itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryDuplicateAll _");
                    builder.Append(": (");
                        
                            builder.Append("(");
                            builder.Append("@`_.All` :");
                            this.AllPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraInmemoryMemcompress nodes whose InmemoryMemcompressClause choice has the same
        /// Kind as the choice matcher, and then matches the chosen alternative as a compound.
        /// </summary>
        public class OraInmemoryMemcompressMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice sub-matcher. Its Kind picks which alternative the pattern expects, and its
            /// Matcher is applied to that alternative's value.
            /// </summary>
            private ChoiceMatcher InmemoryMemcompressClausePropMatcher;
            public OraInmemoryMemcompressMatcher(ChoiceMatcher InmemoryMemcompressClausePropMatcher)
            {
                this.InmemoryMemcompressClausePropMatcher = InmemoryMemcompressClausePropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryMemcompress)
                {
                    OraInmemoryMemcompress castedCompound = (OraInmemoryMemcompress)compound;
                    // Starts as an unbound success so that Combine below can add the bindings of
                    // the alternative.
                    curBindings = new MatchResult(true);
                    
                    IMatchResult result;
						// The Kind test comes first, so only the alternative the pattern asked for
						// is inspected. For example, a clause of Kind 2 checked against a matcher
						// of Kind 2 sends Value2 to MatchCompound, while the same clause checked
						// against a matcher of Kind 1 fails without either value being read. Equal
						// Kinds other than 1 or 2 also fail.
						if(castedCompound.InmemoryMemcompressClause.Kind == InmemoryMemcompressClausePropMatcher.Kind)
                        {
							if (castedCompound.InmemoryMemcompressClause.Kind == 1)
							{
								// Both alternatives of this property go to MatchCompound, so each
								// is matched as an AST compound, not as an atom.
								result = InmemoryMemcompressClausePropMatcher.Matcher.MatchCompound((ICompound)castedCompound.InmemoryMemcompressClause.Value1);
							}
							else if (castedCompound.InmemoryMemcompressClause.Kind == 2)
							{
								result = InmemoryMemcompressClausePropMatcher.Matcher.MatchCompound((ICompound)castedCompound.InmemoryMemcompressClause.Value2);
							}
							else
								result = MatchResult.Fail;
						}
						else
							result = MatchResult.Fail;
                    // A failed alternative result is returned directly; on success its bindings
                    // are merged into curBindings.
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Enumerates the binding sets for the chosen alternative, starting from currBs. A
            /// wrong node type or a Kind mismatch ends the iterator without yielding anything.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryMemcompress)
                {
                    OraInmemoryMemcompress castedCompound = (OraInmemoryMemcompress)compound;
                    if(castedCompound.InmemoryMemcompressClause.Kind == InmemoryMemcompressClausePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> result;
						if (castedCompound.InmemoryMemcompressClause.Kind == 1)
						{
							result = InmemoryMemcompressClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.InmemoryMemcompressClause.Value1, resultingBs, ctxt);
						}
						else if (castedCompound.InmemoryMemcompressClause.Kind == 2)
						{
							result = InmemoryMemcompressClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.InmemoryMemcompressClause.Value2, resultingBs, ctxt);
						}
						else
							yield break;
						// Each binding set from the alternative's matcher is yielded as soon as it
						// is produced.
						foreach (var resultBs in result)
						{
						    resultingBs = resultBs;
						    yield return resultingBs;
						}
                    }
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryMemcompress _: ((@`_.InmemoryMemcompressClause` :X)))", with X
            /// supplied by the choice matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryMemcompress _");
                    builder.Append(": (");
                        
                            builder.Append("(");
                            builder.Append("@`_.InmemoryMemcompressClause` :");
                            this.InmemoryMemcompressClausePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraInmemoryMemcompressAuto nodes by type alone. No property is checked, so a
        /// match adds no bindings.
        /// </summary>
        public class OraInmemoryMemcompressAutoMatcher : BaseTypeMatcher
        {
            public OraInmemoryMemcompressAutoMatcher()
            {
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryMemcompressAuto)
                {
                    OraInmemoryMemcompressAuto castedCompound = (OraInmemoryMemcompressAuto)compound;
                    // Matching the type alone is enough for success, and nothing is bound.
                    curBindings = new MatchResult(true);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// For a matching node, yields the incoming bindings exactly once, and yields nothing
            /// otherwise. A pattern of this type therefore neither adds to nor multiplies the
            /// caller's binding sets.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryMemcompressAuto)
                {
                    OraInmemoryMemcompressAuto castedCompound = (OraInmemoryMemcompressAuto)compound;
                    yield return resultingBs;
                    
                }
            }
            /// <summary>
            /// The pattern has no property section; it is just "(OraInmemoryMemcompressAuto _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryMemcompressAuto _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraInmemoryMemcompressFor nodes by their ForStatement choice, whose two
        /// alternatives are of different sorts: Kind 1 is matched as an atom and Kind 2 as a
        /// compound.
        /// </summary>
        public class OraInmemoryMemcompressForMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice sub-matcher whose Kind must equal the Kind of the node's ForStatement before
            /// any value is compared.
            /// </summary>
            private ChoiceMatcher ForStatementPropMatcher;
            public OraInmemoryMemcompressForMatcher(ChoiceMatcher ForStatementPropMatcher)
            {
                this.ForStatementPropMatcher = ForStatementPropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryMemcompressFor)
                {
                    OraInmemoryMemcompressFor castedCompound = (OraInmemoryMemcompressFor)compound;
                    curBindings = new MatchResult(true);
                    
                    IMatchResult result;
						// Example: a node whose ForStatement has Kind 1, checked against a matcher
						// of Kind 1, sends Value1 to MatchAtom. If the node had Kind 2 instead,
						// the Kinds would differ and the result would be MatchResult.Fail.
						if(castedCompound.ForStatement.Kind == ForStatementPropMatcher.Kind)
                        {
							if (castedCompound.ForStatement.Kind == 1)
							{
								// Value1 is the atom alternative, so it goes through MatchAtom
								// rather than MatchCompound.
								result = ForStatementPropMatcher.Matcher.MatchAtom(castedCompound.ForStatement.Value1);
							}
							else if (castedCompound.ForStatement.Kind == 2)
							{
								// Value2 is the compound alternative.
								result = ForStatementPropMatcher.Matcher.MatchCompound(castedCompound.ForStatement.Value2);
							}
							else
								result = MatchResult.Fail;
						}
						else
							result = MatchResult.Fail;
                    // A failure from either alternative is returned unchanged; a success is merged
                    // into the starting result.
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Uses the same Kind dispatch as Match, but calls MultiMatchAtom or MultiMatchCompound
            /// so that every binding set extending currBs is produced; any mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryMemcompressFor)
                {
                    OraInmemoryMemcompressFor castedCompound = (OraInmemoryMemcompressFor)compound;
                    if(castedCompound.ForStatement.Kind == ForStatementPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> result;
						if (castedCompound.ForStatement.Kind == 1)
						{
							// The caller's bindings go in through resultingBs, so the atom's
							// bindings are added to them.
							result = ForStatementPropMatcher.Matcher.MultiMatchAtom(castedCompound.ForStatement.Value1, resultingBs, ctxt);
						}
						else if (castedCompound.ForStatement.Kind == 2)
						{
							result = ForStatementPropMatcher.Matcher.MultiMatchCompound(castedCompound.ForStatement.Value2, resultingBs, ctxt);
						}
						else
							yield break;
						foreach (var resultBs in result)
						{
						    resultingBs = resultBs;
						    yield return resultingBs;
						}
                    }
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryMemcompressFor _: ((@`_.ForStatement` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryMemcompressFor _");
                    builder.Append(": (");
                        
                            builder.Append("(");
                            builder.Append("@`_.ForStatement` :");
                            this.ForStatementPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher for OraInmemoryNoDuplicate: Match returns success with no bindings,
        /// and MultiMatchCompound yields the incoming bindings once.
        /// </summary>
        public class OraInmemoryNoDuplicateMatcher : BaseTypeMatcher
        {
            public OraInmemoryNoDuplicateMatcher()
            {
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryNoDuplicate)
                {
                    OraInmemoryNoDuplicate castedCompound = (OraInmemoryNoDuplicate)compound;
                    curBindings = new MatchResult(true);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Returns an empty sequence for any node that is not an OraInmemoryNoDuplicate, so a
            /// wrong type removes the caller's binding set.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryNoDuplicate)
                {
                    OraInmemoryNoDuplicate castedCompound = (OraInmemoryNoDuplicate)compound;
                    yield return resultingBs;
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryNoDuplicate _)", with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryNoDuplicate _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher for OraInmemoryNoMemcompress. It works like the other matchers that
        /// have no sub-matcher.
        /// </summary>
        public class OraInmemoryNoMemcompressMatcher : BaseTypeMatcher
        {
            public OraInmemoryNoMemcompressMatcher()
            {
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryNoMemcompress)
                {
                    OraInmemoryNoMemcompress castedCompound = (OraInmemoryNoMemcompress)compound;
                    curBindings = new MatchResult(true);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// For a matching node there is exactly one result, the caller's bindings unchanged;
            /// for any other node there is none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryNoMemcompress)
                {
                    OraInmemoryNoMemcompress castedCompound = (OraInmemoryNoMemcompress)compound;
                    yield return resultingBs;
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryNoMemcompress _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryNoMemcompress _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraInmemoryOrNoInmemory nodes by their InmemoryOrNoInmemory choice. Once the
        /// Kinds agree, both alternatives are matched as compounds.
        /// </summary>
        public class OraInmemoryOrNoInmemoryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice sub-matcher; its Kind selects which alternative of the node is expected.
            /// </summary>
            private ChoiceMatcher InmemoryOrNoInmemoryPropMatcher;
            public OraInmemoryOrNoInmemoryMatcher(ChoiceMatcher InmemoryOrNoInmemoryPropMatcher)
            {
                this.InmemoryOrNoInmemoryPropMatcher = InmemoryOrNoInmemoryPropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryOrNoInmemory)
                {
                    OraInmemoryOrNoInmemory castedCompound = (OraInmemoryOrNoInmemory)compound;
                    curBindings = new MatchResult(true);
                    
                    IMatchResult result;
						// Example: with a matcher of Kind 1, a node of Kind 1 is matched through
						// Value1, while a node of Kind 2 fails before either value is read.
						if(castedCompound.InmemoryOrNoInmemory.Kind == InmemoryOrNoInmemoryPropMatcher.Kind)
                        {
							if (castedCompound.InmemoryOrNoInmemory.Kind == 1)
							{
								result = InmemoryOrNoInmemoryPropMatcher.Matcher.MatchCompound(castedCompound.InmemoryOrNoInmemory.Value1);
							}
							else if (castedCompound.InmemoryOrNoInmemory.Kind == 2)
							{
								result = InmemoryOrNoInmemoryPropMatcher.Matcher.MatchCompound(castedCompound.InmemoryOrNoInmemory.Value2);
							}
							else
								result = MatchResult.Fail;
						}
						else
							result = MatchResult.Fail;
                    // The alternative's result decides the whole match: a failure is returned
                    // directly, and a success is combined into curBindings.
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Streams the binding sets of the selected alternative on top of currBs; a type or
            /// Kind mismatch gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryOrNoInmemory)
                {
                    OraInmemoryOrNoInmemory castedCompound = (OraInmemoryOrNoInmemory)compound;
                    if(castedCompound.InmemoryOrNoInmemory.Kind == InmemoryOrNoInmemoryPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> result;
						if (castedCompound.InmemoryOrNoInmemory.Kind == 1)
						{
							result = InmemoryOrNoInmemoryPropMatcher.Matcher.MultiMatchCompound(castedCompound.InmemoryOrNoInmemory.Value1, resultingBs, ctxt);
						}
						else if (castedCompound.InmemoryOrNoInmemory.Kind == 2)
						{
							result = InmemoryOrNoInmemoryPropMatcher.Matcher.MultiMatchCompound(castedCompound.InmemoryOrNoInmemory.Value2, resultingBs, ctxt);
						}
						else
							yield break;
						foreach (var resultBs in result)
						{
						    resultingBs = resultBs;
						    yield return resultingBs;
						}
                    }
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryOrNoInmemory _: ((@`_.InmemoryOrNoInmemory` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryOrNoInmemory _");
                    builder.Append(": (");
                        
                            builder.Append("(");
                            builder.Append("@`_.InmemoryOrNoInmemory` :");
                            this.InmemoryOrNoInmemoryPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraInmemoryPriority nodes by their Keyword atom. There is no option or choice
        /// test; the keyword is handed straight to the sub-matcher.
        /// </summary>
        public class OraInmemoryPriorityMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain matcher, applied to Keyword through its atom methods.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            public OraInmemoryPriorityMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryPriority)
                {
                    OraInmemoryPriority castedCompound = (OraInmemoryPriority)compound;
                    curBindings = new MatchResult(true);
                    
                    // The keyword's result decides the whole match: a failure is returned
                    // directly, and a success is combined into curBindings.
                    IMatchResult result = KeywordPropMatcher.MatchAtom(castedCompound.Keyword);
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryPriority)
                {
                    OraInmemoryPriority castedCompound = (OraInmemoryPriority)compound;
                    // Each binding set that the keyword matcher yields from the incoming bindings
                    // is passed on in order, as it is produced.
                    foreach(var resultBs in KeywordPropMatcher.MultiMatchAtom(castedCompound.Keyword, resultingBs, ctxt))
					{
						resultingBs = resultBs;
						yield return resultingBs;
					}
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryPriority _: ((@`_.Keyword` :X)))", with X written by the keyword
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryPriority _");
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
        /// Matches OraInmemoryTableClause nodes by their InmemoryColumns sequence, using a sequence
        /// matcher typed to OraInmemoryColumItem elements.
        /// </summary>
        public class OraInmemoryTableClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence sub-matcher; both Match and MultiMatch call it with 0 and the column
            /// sequence, and it decides how the elements line up with the pattern.
            /// </summary>
            private ISeqMatcher<OraInmemoryColumItem> InmemoryColumnsPropMatcher;
            public OraInmemoryTableClauseMatcher(ISeqMatcher<OraInmemoryColumItem> InmemoryColumnsPropMatcher)
            {
                this.InmemoryColumnsPropMatcher = InmemoryColumnsPropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraInmemoryTableClause)
                {
                    OraInmemoryTableClause castedCompound = (OraInmemoryTableClause)compound;
                    curBindings = new MatchResult(true);
                    
                    // A failed sequence result is returned directly; a successful one brings its
                    // bindings into curBindings.
                    IMatchResult result = InmemoryColumnsPropMatcher.Match(0, castedCompound.InmemoryColumns);
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraInmemoryTableClause)
                {
                    OraInmemoryTableClause castedCompound = (OraInmemoryTableClause)compound;
                    // The sequence matcher may yield several binding sets for one column list, and
                    // each one is passed on as it is produced.
                    foreach(var resultBs in InmemoryColumnsPropMatcher.MultiMatch(0, castedCompound.InmemoryColumns, resultingBs, ctxt))
					{
						resultingBs = resultBs;
						yield return resultingBs;
					}
                    
                }
            }
            /// <summary>
            /// Writes "(OraInmemoryTableClause _: ((@`_.InmemoryColumns` :X)))", with X written by
            /// the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraInmemoryTableClause _");
                    builder.Append(": (");
                        
                            builder.Append("(");
                            builder.Append("@`_.InmemoryColumns` :");
                            this.InmemoryColumnsPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraMappingPctthresholdPrefix nodes by their IndexOrgTableClauseItem choice; the
        /// alternative selected by Kind is matched as a compound.
        /// </summary>
        public class OraMappingPctthresholdPrefixMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice sub-matcher; its Kind has to equal the node's IndexOrgTableClauseItem Kind
            /// for the match to go on.
            /// </summary>
            private ChoiceMatcher IndexOrgTableClauseItemPropMatcher;
            public OraMappingPctthresholdPrefixMatcher(ChoiceMatcher IndexOrgTableClauseItemPropMatcher)
            {
                this.IndexOrgTableClauseItemPropMatcher = IndexOrgTableClauseItemPropMatcher;
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraMappingPctthresholdPrefix)
                {
                    OraMappingPctthresholdPrefix castedCompound = (OraMappingPctthresholdPrefix)compound;
                    curBindings = new MatchResult(true);
                    
                    IMatchResult result;
						// Example: with a matcher of Kind 2, a node of Kind 2 is matched through
						// Value2, while a node of Kind 1 gets MatchResult.Fail without either
						// value being read.
						if(castedCompound.IndexOrgTableClauseItem.Kind == IndexOrgTableClauseItemPropMatcher.Kind)
                        {
							if (castedCompound.IndexOrgTableClauseItem.Kind == 1)
							{
								result = IndexOrgTableClauseItemPropMatcher.Matcher.MatchCompound(castedCompound.IndexOrgTableClauseItem.Value1);
							}
							else if (castedCompound.IndexOrgTableClauseItem.Kind == 2)
							{
								result = IndexOrgTableClauseItemPropMatcher.Matcher.MatchCompound(castedCompound.IndexOrgTableClauseItem.Value2);
							}
							else
								result = MatchResult.Fail;
						}
						else
							result = MatchResult.Fail;
                    // A failure from the alternative is returned unchanged; a success is merged
                    // into the starting result.
                    if (!result.Success)
                        return result;
                    curBindings = curBindings.Combine(result);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Yields every binding set that the selected alternative adds to currBs; a wrong node
            /// type or a Kind mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraMappingPctthresholdPrefix)
                {
                    OraMappingPctthresholdPrefix castedCompound = (OraMappingPctthresholdPrefix)compound;
                    if(castedCompound.IndexOrgTableClauseItem.Kind == IndexOrgTableClauseItemPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> result;
						if (castedCompound.IndexOrgTableClauseItem.Kind == 1)
						{
							result = IndexOrgTableClauseItemPropMatcher.Matcher.MultiMatchCompound(castedCompound.IndexOrgTableClauseItem.Value1, resultingBs, ctxt);
						}
						else if (castedCompound.IndexOrgTableClauseItem.Kind == 2)
						{
							result = IndexOrgTableClauseItemPropMatcher.Matcher.MultiMatchCompound(castedCompound.IndexOrgTableClauseItem.Value2, resultingBs, ctxt);
						}
						else
							yield break;
						foreach (var resultBs in result)
						{
						    resultingBs = resultBs;
						    yield return resultingBs;
						}
                    }
                    
                }
            }
            /// <summary>
            /// Writes "(OraMappingPctthresholdPrefix _: ((@`_.IndexOrgTableClauseItem` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraMappingPctthresholdPrefix _");
                    builder.Append(": (");
                        
                            builder.Append("(");
                            builder.Append("@`_.IndexOrgTableClauseItem` :");
                            this.IndexOrgTableClauseItemPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        
                    builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher for OraMappingTable: success with nothing bound in Match, and the
        /// caller's bindings once in MultiMatchCompound.
        /// </summary>
        public class OraMappingTableMatcher : BaseTypeMatcher
        {
            public OraMappingTableMatcher()
            {
            }
            /// <summary>
            /// Does a syntactical match on any ast compound node
            /// </summary>
            /// <param name="compound">The compound to match with</param>
            /// <returns>Is a compound node of a successful compound type</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult curBindings;
                if (compound is OraMappingTable)
                {
                    OraMappingTable castedCompound = (OraMappingTable)compound;
                    curBindings = new MatchResult(true);
                    
                }
                else
                {
                    curBindings = MatchResult.Fail;
                }
                return curBindings;
            }
            /// <summary>
            /// Any node other than an OraMappingTable gives an empty sequence, which removes the
            /// caller's binding set from the results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var resultingBs = currBs;
                if (compound is OraMappingTable)
                {
                    OraMappingTable castedCompound = (OraMappingTable)compound;
                    yield return resultingBs;
                    
                }
            }
            /// <summary>
            /// Writes "(OraMappingTable _)", with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("OraMappingTable _");
                builder.Append(")");
            }
        }
        public partial class OraMappingTableClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice sub-matcher for the MappingNoMapping property, set once by the constructor
            /// below.
            /// </summary>
            private ChoiceMatcher MappingNoMappingPropMatcher;
            public OraMappingTableClauseMatcher(ChoiceMatcher MappingNoMappingPropMatcher)
            {
                this.MappingNoMappingPropMatcher = MappingNoMappingPropMatcher;
            }
        }
    }
}
