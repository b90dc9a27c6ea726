/*
 * Matches nodes of an Oracle SQL syntax tree against structural patterns. Each nested matcher
 * handles one node type and holds a matcher for each of that node's properties. Required
 * properties use an IMatcher, and optional ones use an OptionMatcher whose Specified flag says
 * whether the pattern expects a value. Match gives one combined result from checking properties in
 * declaration order and stops at the first failure. MultiMatchCompound lazily lists every way the
 * properties can match, threading the binding state from one property into the next.
 * GenerateMatchinePattern writes the same property structure back out as pattern text, in the same
 * property order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        public partial class OraConcatDefinitionMatcher : BaseTypeMatcher{


            /// <summary>
            /// Writes the pattern text for a concatenation node, which has one property. The text
            /// is the type name with the `_` binder, then the property path, then whatever
            /// FieldOrConstantSequencePropMatcher writes. For example, if that matcher writes X,
            /// the output is "(OraConcatDefinition _: ((@`_.FieldOrConstantSequence` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraConcatDefinition _");
                builder.Append(": ("); 
                    builder.Append("(");
                        // The backquoted path names the property on the bound node `_` that the
                        // following sub-pattern applies to.
                        builder.Append("@`_.FieldOrConstantSequence` :");
                        FieldOrConstantSequencePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a constant definition node by its required ConstantName compound and its
        /// optional Colon atom.
        /// </summary>
        public class OraConstantDefinitionMatcher : BaseTypeMatcher{
            /// <summary>
            /// Matcher for the required ConstantName child, which is always consulted because that
            /// property is not optional.
            /// </summary>
            IMatcher ConstantNamePropMatcher;
            /// <summary>
            /// Matcher for the optional Colon atom; Specified must agree with whether the node has
            /// a Colon for the match to succeed.
            /// </summary>
            OptionMatcher ColonPropMatcher;

            /// <summary>
            /// Stores the property matchers as given, and nothing is checked here. Match and the
            /// generators dereference both fields, so passing null fails later, not at
            /// construction.
            /// </summary>
            public OraConstantDefinitionMatcher(IMatcher ConstantNamePropMatcher
        , OptionMatcher ColonPropMatcher)
        {
                    this.ConstantNamePropMatcher = ConstantNamePropMatcher;
                    this.ColonPropMatcher = ColonPropMatcher;
                    
            }

            

            /// <summary>
            /// A node of any other type fails at once, so callers can offer this matcher any
            /// compound without checking its type first.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                return compound switch {
                OraConstantDefinition conditional => MatchOraConstantDefinition(conditional),
                    _ => MatchResult.Fail
                };
            }
            
            /// <summary>
            /// Produces every binding state under which the node matches, starting from currBs.
            /// Each ConstantName alternative is fed into the Colon check, and each Colon result is
            /// yielded. If ConstantName gives two bindings and Colon gives one for each, two
            /// results come out. A node of another type falls through the switch and yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult nextBs = currBs;
                switch(compound) {
                    case OraConstantDefinition conditional:
                        // nextBs is overwritten with each ConstantName alternative, so the Colon
                        // matcher below extends that particular binding rather than the original
                        // currBs.
                        foreach(var ConstantNamePropResults in ConstantNamePropMatcher.MultiMatchCompound(conditional.ConstantName, nextBs, ctxt)) {
                            nextBs = ConstantNamePropResults;
                            
                            IEnumerable<IMatchResult> ColonPropResults;
                            // The optional-property rule has three cases. A value present and a
                            // value expected delegates to the inner atom matcher. Both absent
                            // passes the binding through unchanged. Any mismatch between presence
                            // and expectation rejects the node.
                            if(conditional.Colon.HasValue && ColonPropMatcher.Specified) {
                                ColonPropResults = ColonPropMatcher.Matcher.MultiMatchAtom(conditional.Colon.Value, nextBs, ctxt);
                            } else if(!conditional.Colon.HasValue && !ColonPropMatcher.Specified) {
                                // Passing nextBs through as a one-element sequence keeps the loop
                                // below uniform with the delegated case.
                                ColonPropResults = MatchResult.SingleElementSequence(nextBs);
                            } else {
                                    // The mismatch test depends only on the node and the pattern,
                                    // not on the binding. It is therefore already true on the
                                    // first ConstantName alternative, and leaving the loop means
                                    // the method yields nothing at all.
                                    break;
                            }
                            
                            
                            // Each Colon result is a complete match of the node and is yielded as
                            // soon as it is produced, so callers can stop early.
                            foreach(var r1 in ColonPropResults) {
                                nextBs = r1;
                                yield return nextBs;
                            }
                        }
                        // Ends the switch case after all alternatives are exhausted.
                        break;
                }
            }
            

            /// <summary>
            /// Writes the pattern as the type header followed by one parenthesised group per
            /// property, joined with "&amp;". With sub-patterns A and B it gives
            /// "(OraConstantDefinition _: ((@`_.ConstantName` :A)&amp;(@`_.Colon` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraConstantDefinition _");
                builder.Append(": ("); 
                    builder.Append("(");
                        builder.Append("@`_.ConstantName` :");
                        ConstantNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // "&" joins the property groups, so every listed property must hold for the
                    // node to match.
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Colon` :");
                        ColonPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Single-result form of the match. It starts from an empty success, checks
            /// ConstantName and then Colon, and combines each success into the accumulated result.
            /// </summary>
            private IMatchResult MatchOraConstantDefinition(OraConstantDefinition compound) {
                // The starting success is the identity that later property results are combined
                // into.
                IMatchResult mBase = new MatchResult(true);
                
                IMatchResult ConstantNameResult = ConstantNamePropMatcher.MatchCompound(compound.ConstantName);
                // The failing result itself is returned, not a new failure, so the caller sees
                // what the child matcher reported. Colon is then never checked.
                if(!ConstantNameResult.Success) return ConstantNameResult;
                mBase = mBase.Combine(ConstantNameResult);
                
                IMatchResult ColonResult;
                // Same three-way rule as in MultiMatchCompound. A Colon present on the node is
                // matched only when the pattern specifies one.
                if(compound.Colon.HasValue && ColonPropMatcher.Specified) {
                    ColonResult = ColonPropMatcher.Matcher.MatchAtom(compound.Colon.Value);
                } else if(!compound.Colon.HasValue && !ColonPropMatcher.Specified) {
                    ColonResult = new MatchResult(true);
                } else {
                    // Presence and expectation disagree, for example a node with a Colon against a
                    // pattern with no Colon matcher, so the node cannot match.
                    ColonResult = MatchResult.Fail;
                }
                // Stops here on failure so that a failed Colon result is never combined into
                // mBase.
                if(!ColonResult.Success) return ColonResult;
                mBase = mBase.Combine(ColonResult);
                return mBase;
            }
        }
        /// <summary>
        /// Matches a data type specification node with nine optional properties and one required
        /// Type. Properties are checked in declaration order: Unsigned, Type, Size, Format,
        /// Counted, External, ExternalSize, DelimSpec, TrimSpec and DateFormat.
        /// </summary>
        public class OraDataTypeSpecMatcher : BaseTypeMatcher{
            /// <summary>
            /// Optional atom; the node's Unsigned presence must agree with Specified.
            /// </summary>
            OptionMatcher UnsignedPropMatcher;
            /// <summary>
            /// The only required property matcher of this node; Type is always matched as a
            /// compound.
            /// </summary>
            IMatcher TypePropMatcher;
            /// <summary>
            /// Optional compound; when present and expected it is matched with the compound entry
            /// points rather than the atom ones.
            /// </summary>
            OptionMatcher SizePropMatcher;
            /// <summary>
            /// Optional atom checked after Size.
            /// </summary>
            OptionMatcher FormatPropMatcher;
            /// <summary>
            /// Optional atom checked after Format.
            /// </summary>
            OptionMatcher CountedPropMatcher;
            /// <summary>
            /// Optional atom checked after Counted.
            /// </summary>
            OptionMatcher ExternalPropMatcher;
            /// <summary>
            /// Optional compound checked after External.
            /// </summary>
            OptionMatcher ExternalSizePropMatcher;
            /// <summary>
            /// Optional compound checked after ExternalSize.
            /// </summary>
            OptionMatcher DelimSpecPropMatcher;
            /// <summary>
            /// Optional compound checked after DelimSpec.
            /// </summary>
            OptionMatcher TrimSpecPropMatcher;
            /// <summary>
            /// Optional compound and the last property checked; the innermost loop yields results
            /// from it.
            /// </summary>
            OptionMatcher DateFormatPropMatcher;

            /// <summary>
            /// Takes the ten property matchers positionally in the same order the properties are
            /// checked. Swapping two arguments of the same type would compile but attach a matcher
            /// to the wrong property.
            /// </summary>
            public OraDataTypeSpecMatcher(OptionMatcher UnsignedPropMatcher
        , IMatcher TypePropMatcher
        , OptionMatcher SizePropMatcher
        , OptionMatcher FormatPropMatcher
        , OptionMatcher CountedPropMatcher
        , OptionMatcher ExternalPropMatcher
        , OptionMatcher ExternalSizePropMatcher
        , OptionMatcher DelimSpecPropMatcher
        , OptionMatcher TrimSpecPropMatcher
        , OptionMatcher DateFormatPropMatcher)
        {
                    this.UnsignedPropMatcher = UnsignedPropMatcher;
                    this.TypePropMatcher = TypePropMatcher;
                    this.SizePropMatcher = SizePropMatcher;
                    this.FormatPropMatcher = FormatPropMatcher;
                    this.CountedPropMatcher = CountedPropMatcher;
                    this.ExternalPropMatcher = ExternalPropMatcher;
                    this.ExternalSizePropMatcher = ExternalSizePropMatcher;
                    this.DelimSpecPropMatcher = DelimSpecPropMatcher;
                    this.TrimSpecPropMatcher = TrimSpecPropMatcher;
                    this.DateFormatPropMatcher = DateFormatPropMatcher;
                    
            }

            

            /// <summary>
            /// Routes only OraDataTypeSpec nodes to the property-by-property check; all other nodes
            /// fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                return compound switch {
                OraDataTypeSpec conditional => MatchOraDataTypeSpec(conditional),
                    _ => MatchResult.Fail
                };
            }
            
            
            /// <summary>
            /// Enumerates every binding that matches all ten properties. The loops nest in property
            /// order, and each level consumes the binding produced by the level outside it. The
            /// number of results is the product of the alternatives at each level. Two Type
            /// alternatives, each with three Size alternatives and single results elsewhere, give
            /// six yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult nextBs = currBs;
                switch(compound) {
                    case OraDataTypeSpec conditional:
                        IEnumerable<IMatchResult> UnsignedPropResults;
                        // Unsigned is handled first and outside any loop, so a presence mismatch
                        // here ends the enumeration before any child matcher runs.
                        if(conditional.Unsigned.HasValue && UnsignedPropMatcher.Specified) {
                            UnsignedPropResults = UnsignedPropMatcher.Matcher.MultiMatchAtom(conditional.Unsigned.Value, nextBs, ctxt);
                        } else if(!conditional.Unsigned.HasValue && !UnsignedPropMatcher.Specified) {
                            UnsignedPropResults = MatchResult.SingleElementSequence(nextBs);
                        } else {
                                // A mismatch on the first property leaves nothing to enumerate, so
                                // the iterator finishes without yielding.
                                yield break;
                        }
                        
                        
                        // nextBs now holds the binding after Unsigned and is the starting state
                        // for Type.
                        foreach(var r3 in UnsignedPropResults) {
                            nextBs = r3;
                            
                            // Type is required, so its matcher is always called; if it yields
                            // nothing, no result is produced.
                            foreach(var TypePropResults in TypePropMatcher.MultiMatchCompound(conditional.Type, nextBs, ctxt)) {
                                nextBs = TypePropResults;
                                
                                IEnumerable<IMatchResult> SizePropResults;
                                if(conditional.Size.HasValue && SizePropMatcher.Specified) {
                                    // Size is a compound, so it uses MultiMatchCompound, whereas
                                    // Unsigned, Format, Counted and External use MultiMatchAtom.
                                    SizePropResults = SizePropMatcher.Matcher.MultiMatchCompound(conditional.Size.Value, nextBs, ctxt);
                                } else if(!conditional.Size.HasValue && !SizePropMatcher.Specified) {
                                    SizePropResults = MatchResult.SingleElementSequence(nextBs);
                                } else {
                                        // The presence check does not depend on the binding, so
                                        // reaching this on the first Type alternative means no
                                        // alternative could ever succeed. Ending the iterator
                                        // loses no results.
                                        yield break;
                                }
                                
                                
                                // Each Size result becomes the input binding for the Format check
                                // that follows.
                                foreach(var r6 in SizePropResults) {
                                    nextBs = r6;
                                    
                                    IEnumerable<IMatchResult> FormatPropResults;
                                    if(conditional.Format.HasValue && FormatPropMatcher.Specified) {
                                        FormatPropResults = FormatPropMatcher.Matcher.MultiMatchAtom(conditional.Format.Value, nextBs, ctxt);
                                    } else if(!conditional.Format.HasValue && !FormatPropMatcher.Specified) {
                                        FormatPropResults = MatchResult.SingleElementSequence(nextBs);
                                    } else {
                                            // As with the other optional properties, a presence
                                            // mismatch ends the whole enumeration.
                                            yield break;
                                    }
                                    
                                    
                                    // nextBs is reset to the current Format result before Counted
                                    // runs, so a value left over from an earlier inner iteration
                                    // is never used.
                                    foreach(var r9 in FormatPropResults) {
                                        nextBs = r9;
                                        
                                        IEnumerable<IMatchResult> CountedPropResults;
                                        if(conditional.Counted.HasValue && CountedPropMatcher.Specified) {
                                            CountedPropResults = CountedPropMatcher.Matcher.MultiMatchAtom(conditional.Counted.Value, nextBs, ctxt);
                                        } else if(!conditional.Counted.HasValue && !CountedPropMatcher.Specified) {
                                            CountedPropResults = MatchResult.SingleElementSequence(nextBs);
                                        } else {
                                                yield break;
                                        }
                                        
                                        
                                        // Each Counted result becomes the input binding for the
                                        // External check.
                                        foreach(var r12 in CountedPropResults) {
                                            nextBs = r12;
                                            
                                            IEnumerable<IMatchResult> ExternalPropResults;
                                            if(conditional.External.HasValue && ExternalPropMatcher.Specified) {
                                                ExternalPropResults = ExternalPropMatcher.Matcher.MultiMatchAtom(conditional.External.Value, nextBs, ctxt);
                                            } else if(!conditional.External.HasValue && !ExternalPropMatcher.Specified) {
                                                ExternalPropResults = MatchResult.SingleElementSequence(nextBs);
                                            } else {
                                                    yield break;
                                            }
                                            
                                            
                                            // Each External result becomes the input binding for
                                            // the ExternalSize check.
                                            foreach(var r15 in ExternalPropResults) {
                                                nextBs = r15;
                                                
                                                IEnumerable<IMatchResult> ExternalSizePropResults;
                                                if(conditional.ExternalSize.HasValue && ExternalSizePropMatcher.Specified) {
                                                    // ExternalSize is matched as a compound.
                                                    ExternalSizePropResults = ExternalSizePropMatcher.Matcher.MultiMatchCompound(conditional.ExternalSize.Value, nextBs, ctxt);
                                                } else if(!conditional.ExternalSize.HasValue && !ExternalSizePropMatcher.Specified) {
                                                    ExternalSizePropResults = MatchResult.SingleElementSequence(nextBs);
                                                } else {
                                                        yield break;
                                                }
                                                
                                                
                                                // Each ExternalSize result becomes the input binding
                                                // for the DelimSpec check.
                                                foreach(var r18 in ExternalSizePropResults) {
                                                    nextBs = r18;
                                                    
                                                    IEnumerable<IMatchResult> DelimSpecPropResults;
                                                    if(conditional.DelimSpec.HasValue && DelimSpecPropMatcher.Specified) {
                                                        DelimSpecPropResults = DelimSpecPropMatcher.Matcher.MultiMatchCompound(conditional.DelimSpec.Value, nextBs, ctxt);
                                                    } else if(!conditional.DelimSpec.HasValue && !DelimSpecPropMatcher.Specified) {
                                                        DelimSpecPropResults = MatchResult.SingleElementSequence(nextBs);
                                                    } else {
                                                            yield break;
                                                    }
                                                    
                                                    
                                                    // Each DelimSpec result becomes the input binding
                                                    // for the TrimSpec check.
                                                    foreach(var r21 in DelimSpecPropResults) {
                                                        nextBs = r21;
                                                        
                                                        IEnumerable<IMatchResult> TrimSpecPropResults;
                                                        if(conditional.TrimSpec.HasValue && TrimSpecPropMatcher.Specified) {
                                                            TrimSpecPropResults = TrimSpecPropMatcher.Matcher.MultiMatchCompound(conditional.TrimSpec.Value, nextBs, ctxt);
                                                        } else if(!conditional.TrimSpec.HasValue && !TrimSpecPropMatcher.Specified) {
                                                            TrimSpecPropResults = MatchResult.SingleElementSequence(nextBs);
                                                        } else {
                                                                yield break;
                                                        }
                                                        
                                                        
                                                        // Each TrimSpec result becomes the input binding for
                                                        // the DateFormat check.
                                                        foreach(var r24 in TrimSpecPropResults) {
                                                            nextBs = r24;
                                                            
                                                            IEnumerable<IMatchResult> DateFormatPropResults;
                                                            if(conditional.DateFormat.HasValue && DateFormatPropMatcher.Specified) {
                                                                DateFormatPropResults = DateFormatPropMatcher.Matcher.MultiMatchCompound(conditional.DateFormat.Value, nextBs, ctxt);
                                                            } else if(!conditional.DateFormat.HasValue && !DateFormatPropMatcher.Specified) {
                                                                DateFormatPropResults = MatchResult.SingleElementSequence(nextBs);
                                                            } else {
                                                                    yield break;
                                                            }
                                                            
                                                            
                                                            // Innermost level. Every DateFormat result has
                                                            // passed all ten property checks, so each one is
                                                            // yielded as a full match of the node.
                                                            foreach(var r27 in DateFormatPropResults) {
                                                                nextBs = r27;
                                                                yield return nextBs;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reached after all alternatives are exhausted, or straight away for a
                        // node of another type, which yields nothing.
                        break;
                }
            }
            

            /// <summary>
            /// Emits one "&amp;"-joined group for each of the ten properties, in the same order the
            /// matchers check them. Each optional matcher writes its own representation, whether or
            /// not it is Specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraDataTypeSpec _");
                builder.Append(": ("); 
                    builder.Append("(");
                        builder.Append("@`_.Unsigned` :");
                        UnsignedPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Type` :");
                        TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Size` :");
                        SizePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Format` :");
                        FormatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Counted` :");
                        CountedPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.External` :");
                        ExternalPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.ExternalSize` :");
                        ExternalSizePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.DelimSpec` :");
                        DelimSpecPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.TrimSpec` :");
                        TrimSpecPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.DateFormat` :");
                        DateFormatPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Single-result check of all ten properties in order. It returns the first failing
            /// property's result unchanged, and otherwise returns all results combined into one
            /// success.
            /// </summary>
            private IMatchResult MatchOraDataTypeSpec(OraDataTypeSpec compound) {
                IMatchResult mBase = new MatchResult(true);
                
                IMatchResult UnsignedResult;
                // Present-and-expected delegates to the atom matcher, both-absent succeeds
                // trivially, and any other combination fails.
                if(compound.Unsigned.HasValue && UnsignedPropMatcher.Specified) {
                    UnsignedResult = UnsignedPropMatcher.Matcher.MatchAtom(compound.Unsigned.Value);
                } else if(!compound.Unsigned.HasValue && !UnsignedPropMatcher.Specified) {
                    UnsignedResult = new MatchResult(true);
                } else {
                    UnsignedResult = MatchResult.Fail;
                }
                if(!UnsignedResult.Success) return UnsignedResult;
                mBase = mBase.Combine(UnsignedResult);
                
                // Type needs no presence test because it is required; its result is used directly.
                IMatchResult TypeResult = TypePropMatcher.MatchCompound(compound.Type);
                if(!TypeResult.Success) return TypeResult;
                mBase = mBase.Combine(TypeResult);
                
                IMatchResult SizeResult;
                if(compound.Size.HasValue && SizePropMatcher.Specified) {
                    // Size holds a compound, so MatchCompound is used here, unlike the atom
                    // properties around it.
                    SizeResult = SizePropMatcher.Matcher.MatchCompound(compound.Size.Value);
                } else if(!compound.Size.HasValue && !SizePropMatcher.Specified) {
                    SizeResult = new MatchResult(true);
                } else {
                    SizeResult = MatchResult.Fail;
                }
                // A failure at Size returns before Format and every later property, so later
                // matchers never run.
                if(!SizeResult.Success) return SizeResult;
                mBase = mBase.Combine(SizeResult);
                
                IMatchResult FormatResult;
                if(compound.Format.HasValue && FormatPropMatcher.Specified) {
                    // Format holds an atom, so it is matched with MatchAtom.
                    FormatResult = FormatPropMatcher.Matcher.MatchAtom(compound.Format.Value);
                } else if(!compound.Format.HasValue && !FormatPropMatcher.Specified) {
                    FormatResult = new MatchResult(true);
                } else {
                    FormatResult = MatchResult.Fail;
                }
                if(!FormatResult.Success) return FormatResult;
                mBase = mBase.Combine(FormatResult);
                
                IMatchResult CountedResult;
                if(compound.Counted.HasValue && CountedPropMatcher.Specified) {
                    // Counted holds an atom, so it is matched with MatchAtom.
                    CountedResult = CountedPropMatcher.Matcher.MatchAtom(compound.Counted.Value);
                } else if(!compound.Counted.HasValue && !CountedPropMatcher.Specified) {
                    CountedResult = new MatchResult(true);
                } else {
                    CountedResult = MatchResult.Fail;
                }
                if(!CountedResult.Success) return CountedResult;
                mBase = mBase.Combine(CountedResult);
                
                IMatchResult ExternalResult;
                if(compound.External.HasValue && ExternalPropMatcher.Specified) {
                    // External holds an atom, so it is matched with MatchAtom.
                    ExternalResult = ExternalPropMatcher.Matcher.MatchAtom(compound.External.Value);
                } else if(!compound.External.HasValue && !ExternalPropMatcher.Specified) {
                    ExternalResult = new MatchResult(true);
                } else {
                    ExternalResult = MatchResult.Fail;
                }
                if(!ExternalResult.Success) return ExternalResult;
                mBase = mBase.Combine(ExternalResult);
                
                IMatchResult ExternalSizeResult;
                if(compound.ExternalSize.HasValue && ExternalSizePropMatcher.Specified) {
                    // ExternalSize holds a compound, so it is matched with MatchCompound.
                    ExternalSizeResult = ExternalSizePropMatcher.Matcher.MatchCompound(compound.ExternalSize.Value);
                } else if(!compound.ExternalSize.HasValue && !ExternalSizePropMatcher.Specified) {
                    ExternalSizeResult = new MatchResult(true);
                } else {
                    ExternalSizeResult = MatchResult.Fail;
                }
                if(!ExternalSizeResult.Success) return ExternalSizeResult;
                mBase = mBase.Combine(ExternalSizeResult);
                
                IMatchResult DelimSpecResult;
                if(compound.DelimSpec.HasValue && DelimSpecPropMatcher.Specified) {
                    // DelimSpec holds a compound, so it is matched with MatchCompound.
                    DelimSpecResult = DelimSpecPropMatcher.Matcher.MatchCompound(compound.DelimSpec.Value);
                } else if(!compound.DelimSpec.HasValue && !DelimSpecPropMatcher.Specified) {
                    DelimSpecResult = new MatchResult(true);
                } else {
                    DelimSpecResult = MatchResult.Fail;
                }
                if(!DelimSpecResult.Success) return DelimSpecResult;
                mBase = mBase.Combine(DelimSpecResult);
                
                IMatchResult TrimSpecResult;
                if(compound.TrimSpec.HasValue && TrimSpecPropMatcher.Specified) {
                    // TrimSpec holds a compound, so it is matched with MatchCompound.
                    TrimSpecResult = TrimSpecPropMatcher.Matcher.MatchCompound(compound.TrimSpec.Value);
                } else if(!compound.TrimSpec.HasValue && !TrimSpecPropMatcher.Specified) {
                    TrimSpecResult = new MatchResult(true);
                } else {
                    TrimSpecResult = MatchResult.Fail;
                }
                if(!TrimSpecResult.Success) return TrimSpecResult;
                mBase = mBase.Combine(TrimSpecResult);
                
                IMatchResult DateFormatResult;
                if(compound.DateFormat.HasValue && DateFormatPropMatcher.Specified) {
                    // DateFormat holds a compound, so it is matched with MatchCompound.
                    DateFormatResult = DateFormatPropMatcher.Matcher.MatchCompound(compound.DateFormat.Value);
                } else if(!compound.DateFormat.HasValue && !DateFormatPropMatcher.Specified) {
                    DateFormatResult = new MatchResult(true);
                } else {
                    DateFormatResult = MatchResult.Fail;
                }
                if(!DateFormatResult.Success) return DateFormatResult;
                mBase = mBase.Combine(DateFormatResult);
                // Reached only when all ten checks succeeded; mBase then holds the combination of
                // every property result.
                return mBase;
            }
        }
        /// <summary>
        /// Matches a node type that has no properties, so the node's type is the only thing tested.
        /// </summary>
        public class OraFieldDefinitionAllMatcher : BaseTypeMatcher{
            /// <summary>
            /// No property matchers are needed, so the constructor takes no arguments.
            /// </summary>
            public OraFieldDefinitionAllMatcher()
        {
            }

           
            /// <summary>
            /// Any OraFieldDefinitionAll succeeds with a fresh success that carries no bindings;
            /// any other type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                return compound switch {
                    
                    OraFieldDefinitionAll conditional => new MatchResult(true),
                    _ => MatchResult.Fail
                };
            }
        
            /// <summary>
            /// Yields the incoming binding exactly once for a matching node and nothing for other
            /// types. The binding is unchanged because there are no properties to bind.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult nextBs = currBs;
                switch(compound) {
                    case OraFieldDefinitionAll conditional:
                        
                        
                        
                        // currBs is passed through untouched, so state from earlier siblings
                        // survives this match.
                        yield return nextBs;
                        break;
                }
            }
        
            /// <summary>
            /// Writes only the type header with the `_` binder, for example "(OraFieldDefinitionAll
            /// _)". There is no property list because nothing else is constrained.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraFieldDefinitionAll _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a CSV field definition node by two optional atoms, Keyword and then Embedded.
        /// </summary>
        public class OraFieldDefinitionCsvMatcher : BaseTypeMatcher{
            /// <summary>
            /// Optional Keyword atom; presence on the node must agree with Specified.
            /// </summary>
            OptionMatcher KeywordPropMatcher;
            /// <summary>
            /// Optional Embedded atom, checked after Keyword.
            /// </summary>
            OptionMatcher EmbeddedPropMatcher;

            /// <summary>
            /// Stores both option matchers in the order Keyword, Embedded, without validating them.
            /// </summary>
            public OraFieldDefinitionCsvMatcher(OptionMatcher KeywordPropMatcher
        , OptionMatcher EmbeddedPropMatcher)
        {
                    this.KeywordPropMatcher = KeywordPropMatcher;
                    this.EmbeddedPropMatcher = EmbeddedPropMatcher;
                    
            }

            

            /// <summary>
            /// Only OraFieldDefinitionCsv nodes reach the property checks; every other node fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                return compound switch {
                OraFieldDefinitionCsv conditional => MatchOraFieldDefinitionCsv(conditional),
                    _ => MatchResult.Fail
                };
            }
            
            /// <summary>
            /// Enumerates matches by threading the binding through Keyword and then Embedded. It
            /// yields one result for each Embedded alternative of each Keyword alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult nextBs = currBs;
                switch(compound) {
                    case OraFieldDefinitionCsv conditional:
                        IEnumerable<IMatchResult> KeywordPropResults;
                        // Both absent passes nextBs through, both present delegates to
                        // MultiMatchAtom, and a mismatch rejects the node.
                        if(conditional.Keyword.HasValue && KeywordPropMatcher.Specified) {
                            KeywordPropResults = KeywordPropMatcher.Matcher.MultiMatchAtom(conditional.Keyword.Value, nextBs, ctxt);
                        } else if(!conditional.Keyword.HasValue && !KeywordPropMatcher.Specified) {
                            KeywordPropResults = MatchResult.SingleElementSequence(nextBs);
                        } else {
                                // The first property mismatches, so the iterator ends with no
                                // results.
                                yield break;
                        }
                        
                        
                        // Each Keyword result becomes the starting binding for the Embedded check.
                        foreach(var r3 in KeywordPropResults) {
                            nextBs = r3;
                            
                            IEnumerable<IMatchResult> EmbeddedPropResults;
                            if(conditional.Embedded.HasValue && EmbeddedPropMatcher.Specified) {
                                EmbeddedPropResults = EmbeddedPropMatcher.Matcher.MultiMatchAtom(conditional.Embedded.Value, nextBs, ctxt);
                            } else if(!conditional.Embedded.HasValue && !EmbeddedPropMatcher.Specified) {
                                EmbeddedPropResults = MatchResult.SingleElementSequence(nextBs);
                            } else {
                                    // The Embedded mismatch does not depend on the binding, so it
                                    // already happens on the first Keyword result. Leaving the
                                    // loop ends the method with no results.
                                    break;
                            }
                            
                            
                            // Every Embedded result is a full match of the node and is yielded
                            // straight away.
                            foreach(var r6 in EmbeddedPropResults) {
                                nextBs = r6;
                                yield return nextBs;
                            }
                        }
                        // Ends the switch case; a node of another type skips it and yields
                        // nothing.
                        break;
                }
            }
            

            /// <summary>
            /// Writes "(OraFieldDefinitionCsv _: ((@`_.Keyword` :K)&amp;(@`_.Embedded` :E)))",
            /// where K and E are the texts written by the two option matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraFieldDefinitionCsv _");
                builder.Append(": ("); 
                    builder.Append("(");
                        builder.Append("@`_.Keyword` :");
                        KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Embedded` :");
                        EmbeddedPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Checks Keyword and then Embedded with the three-way presence rule. It returns the
            /// first failure unchanged, or the combined success.
            /// </summary>
            private IMatchResult MatchOraFieldDefinitionCsv(OraFieldDefinitionCsv compound) {
                IMatchResult mBase = new MatchResult(true);
                
                IMatchResult KeywordResult;
                if(compound.Keyword.HasValue && KeywordPropMatcher.Specified) {
                    // A Keyword is matched only when the node has one and the pattern expects one.
                    KeywordResult = KeywordPropMatcher.Matcher.MatchAtom(compound.Keyword.Value);
                } else if(!compound.Keyword.HasValue && !KeywordPropMatcher.Specified) {
                    KeywordResult = new MatchResult(true);
                } else {
                    KeywordResult = MatchResult.Fail;
                }
                // A failed Keyword result is returned before Embedded is considered.
                if(!KeywordResult.Success) return KeywordResult;
                mBase = mBase.Combine(KeywordResult);
                
                IMatchResult EmbeddedResult;
                if(compound.Embedded.HasValue && EmbeddedPropMatcher.Specified) {
                    // An Embedded value is matched only when the node has one and the pattern
                    // expects one.
                    EmbeddedResult = EmbeddedPropMatcher.Matcher.MatchAtom(compound.Embedded.Value);
                } else if(!compound.Embedded.HasValue && !EmbeddedPropMatcher.Specified) {
                    EmbeddedResult = new MatchResult(true);
                } else {
                    EmbeddedResult = MatchResult.Fail;
                }
                // A failed Embedded result is returned without being combined into mBase.
                if(!EmbeddedResult.Success) return EmbeddedResult;
                mBase = mBase.Combine(EmbeddedResult);
                return mBase;
            }
        }
        public partial class OraFieldDefinitionDateFormatMatcher : BaseTypeMatcher{
            /// <summary>
            /// Optional matcher for the node's Date_Format property; the underscore keeps it
            /// distinct from the DateTypePropMatcher field below.
            /// </summary>
            OptionMatcher Date_FormatPropMatcher;
            /// <summary>
            /// Optional matcher for the DateType property.
            /// </summary>
            OptionMatcher DateTypePropMatcher;
            /// <summary>
            /// Optional matcher for the Mask property.
            /// </summary>
            OptionMatcher MaskPropMatcher;
            /// <summary>
            /// Optional matcher for the Value property.
            /// </summary>
            OptionMatcher ValuePropMatcher;

            /// <summary>
            /// Stores the four option matchers positionally. Because all four parameters share the
            /// OptionMatcher type, the compiler cannot catch a swapped argument.
            /// </summary>
            public OraFieldDefinitionDateFormatMatcher(OptionMatcher Date_FormatPropMatcher
        , OptionMatcher DateTypePropMatcher
        , OptionMatcher MaskPropMatcher
        , OptionMatcher ValuePropMatcher)
        {
                    this.Date_FormatPropMatcher = Date_FormatPropMatcher;
                    this.DateTypePropMatcher = DateTypePropMatcher;
                    this.MaskPropMatcher = MaskPropMatcher;
                    this.ValuePropMatcher = ValuePropMatcher;
                    
        }
        }}}
