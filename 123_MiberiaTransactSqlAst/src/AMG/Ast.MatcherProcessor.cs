/*
 * Defines, inside the partial MatcherProcessor, one pattern matcher per T-SQL syntax node type,
 * and each decides whether a node fits a pattern built from matchers for that node's properties.
 * Every matcher first tests the node's runtime type and then checks its properties in declaration
 * order. Match gives a single yes/no result, returning the first failing sub-result unchanged or
 * all successes merged through Combine. MultiMatchCompound lazily lists every way the pattern can
 * fit, passing the binding state produced by one property's matcher into the next through nested
 * loops. GenerateMatchinePattern writes the same structure as pattern text.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Text;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.AST;
	using Tuple = System.ValueTuple;

	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches a TSqlForOrFromLogin node by checking its ForOrFrom property against one
	    /// sub-matcher and then its LoginName property against another; the node matches only if
	    /// both sub-matchers succeed.
	    /// </summary>
	    public class TSqlForOrFromLoginMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// Used with the atom entry points (MatchAtom, MultiMatchAtom), so it is applied to
            /// ForOrFrom as an atom value rather than as a compound node.
            /// </summary>
            IMatcher ForOrFromPropMatcher;
            /// <summary>
            /// Used with the compound entry points (MatchCompound, MultiMatchCompound), so
            /// LoginName is matched as a nested node.
            /// </summary>
            IMatcher LoginNamePropMatcher;
	        public TSqlForOrFromLoginMatcher(IMatcher ForOrFromPropMatcher,IMatcher LoginNamePropMatcher)
            {
	            this.ForOrFromPropMatcher = ForOrFromPropMatcher;
	            this.LoginNamePropMatcher = LoginNamePropMatcher;
            }
	        
	        /// <summary>
	        /// Gives MatchResult.Fail for any other node type; otherwise ForOrFrom is checked
	        /// before LoginName, and when LoginName fails its result is returned directly, so
	        /// earlier successful bindings are dropped rather than merged.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlForOrFromLogin)
	            { 
	                var obj = (TSqlForOrFromLogin)compound;
	                // A plain success is the seed, so each passing property result is folded onto
	                // it through Combine.
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    // The failing sub-result itself is returned, not MatchResult.Fail, so the
                    // caller receives whatever the property matcher reported.
                    sorry = this.ForOrFromPropMatcher.MatchAtom(obj.ForOrFrom);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // This step is reached only after ForOrFrom succeeded.
                    sorry = this.LoginNamePropMatcher.MatchCompound(obj.LoginName);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            // A type mismatch ends here with MatchResult.Fail, and no sub-matcher is called.
	            return rslt;
	        }

	        /// <summary>
	        /// Yields nothing when the node has the wrong type. Otherwise every binding from the
	        /// ForOrFrom matcher is extended by every binding the LoginName matcher finds from it;
	        /// for example, 2 ForOrFrom bindings that each allow 3 LoginName bindings produce 6
	        /// results, in ForOrFrom-major order.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlForOrFromLogin)
	            { 
	                var c = (TSqlForOrFromLogin)compound;
	                    // The argument bs is passed by value when the call is made, so reassigning
	                    // bs inside the loops does not change what this enumeration started from.
	                    foreach (var auxbs in this.ForOrFromPropMatcher.MultiMatchAtom(c.ForOrFrom, bs,ctxt))
	                    {
	                        // Each outer result becomes the starting state for the LoginName
	                        // search, and that state is reset on every outer iteration.
	                        bs = auxbs; 
	                        foreach (var auxbs2 in this.LoginNamePropMatcher.MultiMatchCompound(c.LoginName, bs,ctxt))
	                        {
	                            // Each complete binding is yielded as soon as it is found, so a
	                            // caller that stops enumerating early skips the remaining
	                            // combinations.
	                            bs = auxbs2; yield return bs;
	                        }
	                    } 
	            } 
	        
	        }


	        /// <summary>
	        /// Writes text of the form "(TSqlForOrFromLogin _: ((@`_.ForOrFrom`
	        /// :A)&amp;(@`_.LoginName` :B)))", where A and B are appended by the two sub-matchers
	        /// in the same order the match methods check them.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlForOrFromLogin _");
	                builder.Append(": (");
	                        builder.Append("(");
	                            builder.Append("@`_.ForOrFrom` :");
	                            this.ForOrFromPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                        builder.Append("&");
	                        builder.Append("(");
	                            builder.Append("@`_.LoginName` :");
	                            this.LoginNamePropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                builder.Append(")");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches a TSqlWithLimitedOptions node by applying a sequence matcher to its
	    /// LimitedOptionsList property, which is that node's only checked part.
	    /// </summary>
	    public class TSqlWithLimitedOptionsMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// A sequence matcher typed to TSqlLimitedOptionsList. It receives the list as a whole
            /// together with a leading 0 argument, instead of being given single elements.
            /// </summary>
            ISeqMatcher<TSqlLimitedOptionsList> LimitedOptionsListPropMatcher;
	        public TSqlWithLimitedOptionsMatcher(ISeqMatcher<TSqlLimitedOptionsList> LimitedOptionsListPropMatcher)
            {
	            this.LimitedOptionsListPropMatcher = LimitedOptionsListPropMatcher;
            }
	        
	        /// <summary>
	        /// The result is MatchResult.Fail on a type mismatch; otherwise it is the sequence
	        /// matcher's result, returned directly if it failed or merged onto a success seed if it
	        /// passed.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlWithLimitedOptions)
	            { 
	                var obj = (TSqlWithLimitedOptions)compound;
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    // The same leading 0 is passed here and in MultiMatch, so the one-shot path
                    // and the enumerating path call the sequence matcher the same way.
                    sorry = this.LimitedOptionsListPropMatcher.Match(0, obj.LimitedOptionsList);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        /// <summary>
	        /// Yields nothing for other node types; otherwise every binding the sequence matcher
	        /// produces from currBs is passed through unchanged, one result per binding.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlWithLimitedOptions)
	            { 
	                var c = (TSqlWithLimitedOptions)compound;
	                    foreach (var auxbs in this.LimitedOptionsListPropMatcher.MultiMatch(0,c.LimitedOptionsList, bs,ctxt))
	                    {
	                        bs = auxbs; yield return bs;
	                    } 
	            } 
	        
	        }


	        /// <summary>
	        /// Writes "(TSqlWithLimitedOptions _: ((@`_.LimitedOptionsList` :S)))", where S is the
	        /// sequence matcher's own pattern text.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlWithLimitedOptions _");
	                builder.Append(": (");
	                        builder.Append("(");
	                            builder.Append("@`_.LimitedOptionsList` :");
	                            this.LimitedOptionsListPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                builder.Append(")");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches TSqlWithoutLogin nodes by type alone, because this matcher holds no property
	    /// matchers.
	    /// </summary>
	    public class TSqlWithoutLoginMatcher : BaseTypeMatcher
	    {
	        public TSqlWithoutLoginMatcher()
            {
            }
	        
	        /// <summary>
	        /// Success depends only on the type test, so any TSqlWithoutLogin instance matches,
	        /// whatever its contents.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlWithoutLogin)
	            { 
	                var obj = (TSqlWithoutLogin)compound;
	                rslt = new MatchResult(true);
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        /// <summary>
	        /// Yields the incoming binding currBs exactly once and unchanged for a matching type,
	        /// and nothing otherwise, so it neither adds bindings nor multiplies results.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlWithoutLogin)
	            { 
	                var c = (TSqlWithoutLogin)compound;
	                    yield return bs;
	            } 
	        }


	        /// <summary>
	        /// Writes only "(TSqlWithoutLogin _)", with no property section, matching the absence
	        /// of property checks.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlWithoutLogin _");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches TSqlOrAlter nodes by type alone, with no property matchers, in the same way as
	    /// the TSqlWithoutLogin matcher.
	    /// </summary>
	    public class TSqlOrAlterMatcher : BaseTypeMatcher
	    {
	        public TSqlOrAlterMatcher()
            {
            }
	        
	        /// <summary>
	        /// Any TSqlOrAlter instance matches; every other type gives MatchResult.Fail.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlOrAlter)
	            { 
	                var obj = (TSqlOrAlter)compound;
	                rslt = new MatchResult(true);
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        /// <summary>
	        /// Passes currBs through once for a TSqlOrAlter node and yields nothing for any other
	        /// type.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlOrAlter)
	            { 
	                var c = (TSqlOrAlter)compound;
	                    yield return bs;
	            } 
	        }


	        /// <summary>
	        /// The pattern text is just the type name and the "_" binder in parentheses.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlOrAlter _");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches a TSqlViewAttributeItem node by checking its ItemKeyword property as an atom
	    /// with a single sub-matcher.
	    /// </summary>
	    public class TSqlViewAttributeItemMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// Applied through the atom entry points, because ItemKeyword is matched as a value
            /// rather than as a nested node.
            /// </summary>
            IMatcher ItemKeywordPropMatcher;
	        public TSqlViewAttributeItemMatcher(IMatcher ItemKeywordPropMatcher)
            {
	            this.ItemKeywordPropMatcher = ItemKeywordPropMatcher;
            }
	        
	        /// <summary>
	        /// The type test comes first; on a match, the ItemKeyword result decides the outcome
	        /// and is merged onto a success seed only when it passes.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlViewAttributeItem)
	            { 
	                var obj = (TSqlViewAttributeItem)compound;
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    sorry = this.ItemKeywordPropMatcher.MatchAtom(obj.ItemKeyword);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        /// <summary>
	        /// Yields one result for each binding the ItemKeyword matcher finds from currBs, and
	        /// none if the type differs or the keyword matcher finds nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlViewAttributeItem)
	            { 
	                var c = (TSqlViewAttributeItem)compound;
	                    foreach (var auxbs in this.ItemKeywordPropMatcher.MultiMatchAtom(c.ItemKeyword, bs,ctxt))
	                    {
	                        bs = auxbs; yield return bs;
	                    } 
	            } 
	        
	        }


	        /// <summary>
	        /// Writes "(TSqlViewAttributeItem _: ((@`_.ItemKeyword` :K)))", with K supplied by the
	        /// keyword matcher.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlViewAttributeItem _");
	                builder.Append(": (");
	                        builder.Append("(");
	                            builder.Append("@`_.ItemKeyword` :");
	                            this.ItemKeywordPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                builder.Append(")");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches a TSqlViewWithClause node through three properties: an optional Lpar, a WithItem
	    /// sequence and an optional Rpar. Each optional one is wrapped in an OptionMatcher whose
	    /// Specified flag says whether the pattern expects that part to be present.
	    /// </summary>
	    public class TSqlViewWithClauseMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// The pattern for the optional opening part. When Specified is set, its inner Matcher
            /// is used on Lpar's value.
            /// </summary>
            OptionMatcher LparPropMatcher;
            /// <summary>
            /// A sequence matcher over ITSqlViewAttribute items, given the whole WithItem property
            /// with a leading 0 argument.
            /// </summary>
            ISeqMatcher<ITSqlViewAttribute> WithItemPropMatcher;
            /// <summary>
            /// The counterpart of LparPropMatcher for the optional closing part, Rpar.
            /// </summary>
            OptionMatcher RparPropMatcher;
	        public TSqlViewWithClauseMatcher(OptionMatcher LparPropMatcher,ISeqMatcher<ITSqlViewAttribute> WithItemPropMatcher,OptionMatcher RparPropMatcher)
            {
	            this.LparPropMatcher = LparPropMatcher;
	            this.WithItemPropMatcher = WithItemPropMatcher;
	            this.RparPropMatcher = RparPropMatcher;
            }
	        
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlViewWithClause)
	            { 
	                var obj = (TSqlViewWithClause)compound;
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    // Presence must agree: the node has Lpar and the pattern specifies it → the
                    // inner matcher decides; neither has it → success; exactly one has it →
                    // failure. So a pattern without Lpar rejects a node that has one, and the
                    // reverse.
                    if ((obj.Lpar.HasValue)&&(this.LparPropMatcher.Specified))
                    {
                        sorry = this.LparPropMatcher.Matcher.MatchAtom(obj.Lpar.Value);
                    }
                    else if ( !(obj.Lpar.HasValue) && !this.LparPropMatcher.Specified )
                    {
                        // Both sides leave Lpar out, which counts as a match and adds no bindings.
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        // Only one of node and pattern has Lpar, so the whole match fails here,
                        // before WithItem is examined.
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // WithItem is always present and is checked after Lpar, so a failure here is
                    // returned before Rpar is looked at.
                    sorry = this.WithItemPropMatcher.Match(0,obj.WithItem);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // Rpar follows the same four-case presence rule as Lpar, checked last.
                    if ((obj.Rpar.HasValue)&&(this.RparPropMatcher.Specified))
                    {
                        sorry = this.RparPropMatcher.Matcher.MatchAtom(obj.Rpar.Value);
                    }
                    else if ( !(obj.Rpar.HasValue) && !this.RparPropMatcher.Specified )
                    {
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        /// <summary>
	        /// Enumerates bindings in the order Lpar, WithItem, Rpar, nesting one loop per
	        /// property. A presence mismatch on either optional part ends the enumeration with no
	        /// results, and a node of another type yields nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlViewWithClause)
	            { 
	                var c = (TSqlViewWithClause)compound;
                    IEnumerable<IMatchResult> auxbsLpar;
                    if ((c.Lpar.HasValue)&&(this.LparPropMatcher.Specified))
                    {
                        auxbsLpar = this.LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value,bs,ctxt);
                    }
                    else if ( !(c.Lpar.HasValue) && !this.LparPropMatcher.Specified )
                    {
                        // Wrapping the unchanged binding in a one-element sequence lets the loop
                        // below run exactly once when both sides leave Lpar out, so the steps that
                        // follow still execute.
                        auxbsLpar = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // An Lpar presence mismatch ends the whole enumeration before any result
                        // is produced.
                        yield break;
                    }
                    foreach (var auxbs in auxbsLpar)
	                {
	                    bs = auxbs; 
	                    // Each WithItem binding starts from the state left by the current Lpar
	                    // binding.
	                    foreach (var auxbs2 in this.WithItemPropMatcher.MultiMatch(0,c.WithItem, bs,ctxt))
	                    {
	                        bs = auxbs2; 
                            IEnumerable<IMatchResult> auxbsRpar;
                            // This check is inside the loops but depends only on the node and the
                            // pattern, so it gives the same answer on every pass; a mismatch
                            // therefore stops the enumeration on the first pass, before anything
                            // is yielded.
                            if ((c.Rpar.HasValue)&&(this.RparPropMatcher.Specified))
                            {
                                auxbsRpar = this.RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value,bs,ctxt);
                            }
                            else if ( !(c.Rpar.HasValue) && !this.RparPropMatcher.Specified )
                            {
                                auxbsRpar = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Leaves the iterator entirely, not just the inner loop.
                                yield break;
                            }
                            foreach (var auxbs3 in auxbsRpar)
	                        {
	                            // Every full Lpar × WithItem × Rpar combination is yielded lazily;
	                            // for example, 1 Lpar binding, 2 WithItem bindings and 1 Rpar
	                            // binding each give 2 results.
	                            bs = auxbs3; yield return bs;
	                        }
	                    } 
	                }
	            } 
	        
	        }


	        /// <summary>
	        /// Writes the three property sections joined by "&amp;" in check order, and each
	        /// OptionMatcher emits its own text for the optional parts.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlViewWithClause _");
	                builder.Append(": (");
	                        builder.Append("(");
	                            builder.Append("@`_.Lpar` :");
	                            this.LparPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                        builder.Append("&");
	                        builder.Append("(");
	                            builder.Append("@`_.WithItem` :");
	                            this.WithItemPropMatcher.GenerateMatchinePattern(builder);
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
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches a TSqlCreateXmlSchemaCollection node by checking its Name and then its Content,
	    /// both as nested compound nodes.
	    /// </summary>
	    public class TSqlCreateXmlSchemaCollectionMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// Applied to Name through the compound entry points.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// Applied to Content, always after Name has succeeded.
            /// </summary>
            IMatcher ContentPropMatcher;
	        public TSqlCreateXmlSchemaCollectionMatcher(IMatcher NamePropMatcher,IMatcher ContentPropMatcher)
            {
	            this.NamePropMatcher = NamePropMatcher;
	            this.ContentPropMatcher = ContentPropMatcher;
            }
	        
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlCreateXmlSchemaCollection)
	            { 
	                var obj = (TSqlCreateXmlSchemaCollection)compound;
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    // Name is checked first, and a failing Name result is returned as is, so
                    // Content is not evaluated.
                    sorry = this.NamePropMatcher.MatchCompound(obj.Name);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // Reached only when Name matched; its result is merged onto the running
                    // success.
                    sorry = this.ContentPropMatcher.MatchCompound(obj.Content);
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlCreateXmlSchemaCollection)
	            { 
	                var c = (TSqlCreateXmlSchemaCollection)compound;
	                    // Every Name binding is extended by every Content binding found from it;
	                    // if either matcher yields nothing for a branch, that branch adds no
	                    // results.
	                    foreach (var auxbs in this.NamePropMatcher.MultiMatchCompound(c.Name, bs,ctxt))
	                    {
	                        bs = auxbs; 
	                        foreach (var auxbs2 in this.ContentPropMatcher.MultiMatchCompound(c.Content, bs,ctxt))
	                        {
	                            bs = auxbs2; yield return bs;
	                        }
	                    } 
	            } 
	        
	        }


	        /// <summary>
	        /// Writes "(TSqlCreateXmlSchemaCollection _: ((@`_.Name` :N)&amp;(@`_.Content` :C)))"
	        /// with N and C from the two sub-matchers.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlCreateXmlSchemaCollection _");
	                builder.Append(": (");
	                        builder.Append("(");
	                            builder.Append("@`_.Name` :");
	                            this.NamePropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                        builder.Append("&");
	                        builder.Append("(");
	                            builder.Append("@`_.Content` :");
	                            this.ContentPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                builder.Append(")");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    /// <summary>
	    /// Matches a TSqlCursorDynamism node through four optional properties checked in the order
	    /// Static, Keyset, Dynamic, Fast_Forward. Each is wrapped in an OptionMatcher, so the node
	    /// and the pattern must agree on which of the four are present.
	    /// </summary>
	    public class TSqlCursorDynamismMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// Like the three fields after it, this pairs a Specified flag with an inner atom
            /// matcher for one optional property.
            /// </summary>
            OptionMatcher StaticPropMatcher;
            OptionMatcher KeysetPropMatcher;
            OptionMatcher DynamicPropMatcher;
            OptionMatcher Fast_ForwardPropMatcher;
	        public TSqlCursorDynamismMatcher(OptionMatcher StaticPropMatcher,OptionMatcher KeysetPropMatcher,OptionMatcher DynamicPropMatcher,OptionMatcher Fast_ForwardPropMatcher)
            {
	            this.StaticPropMatcher = StaticPropMatcher;
	            this.KeysetPropMatcher = KeysetPropMatcher;
	            this.DynamicPropMatcher = DynamicPropMatcher;
	            this.Fast_ForwardPropMatcher = Fast_ForwardPropMatcher;
            }
	        
	        /// <summary>
	        /// Each optional property follows the same rule: present on both sides → the inner
	        /// matcher decides; absent on both → success; present on one side only → failure. For
	        /// example, a node with only Keyset set matches a pattern that specifies only Keyset,
	        /// provided the Keyset value matches, and it fails against a pattern that also
	        /// specifies Static.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlCursorDynamism)
	            { 
	                var obj = (TSqlCursorDynamism)compound;
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    // The Static check comes first, so a Static mismatch is reported without any
                    // of the other three properties being examined.
                    if ((obj.Static.HasValue)&&(this.StaticPropMatcher.Specified))
                    {
                        sorry = this.StaticPropMatcher.Matcher.MatchAtom(obj.Static.Value);
                    }
                    else if ( !(obj.Static.HasValue) && !this.StaticPropMatcher.Specified )
                    {
                        // Absent on both sides is a success that adds nothing to the merged
                        // result.
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // Checked only after Static succeeded.
                    if ((obj.Keyset.HasValue)&&(this.KeysetPropMatcher.Specified))
                    {
                        sorry = this.KeysetPropMatcher.Matcher.MatchAtom(obj.Keyset.Value);
                    }
                    else if ( !(obj.Keyset.HasValue) && !this.KeysetPropMatcher.Specified )
                    {
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // Checked only after Static and Keyset succeeded.
                    if ((obj.Dynamic.HasValue)&&(this.DynamicPropMatcher.Specified))
                    {
                        sorry = this.DynamicPropMatcher.Matcher.MatchAtom(obj.Dynamic.Value);
                    }
                    else if ( !(obj.Dynamic.HasValue) && !this.DynamicPropMatcher.Specified )
                    {
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // The last check, so the result can only be fully successful when all four
                    // presence rules and any value matches have passed.
                    if ((obj.Fast_Forward.HasValue)&&(this.Fast_ForwardPropMatcher.Specified))
                    {
                        sorry = this.Fast_ForwardPropMatcher.Matcher.MatchAtom(obj.Fast_Forward.Value);
                    }
                    else if ( !(obj.Fast_Forward.HasValue) && !this.Fast_ForwardPropMatcher.Specified )
                    {
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }

	        /// <summary>
	        /// Four nested loops, one per optional property in check order. A property left out on
	        /// both sides contributes exactly one pass-through binding, and a presence mismatch at
	        /// any level produces no results. A node of another type yields nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt)
	        {
                var bs = currBs;
	            if (compound is TSqlCursorDynamism)
	            { 
	                var c = (TSqlCursorDynamism)compound;
                    IEnumerable<IMatchResult> auxbsStatic;
                    if ((c.Static.HasValue)&&(this.StaticPropMatcher.Specified))
                    {
                        auxbsStatic = this.StaticPropMatcher.Matcher.MultiMatchAtom(c.Static.Value,bs,ctxt);
                    }
                    else if ( !(c.Static.HasValue) && !this.StaticPropMatcher.Specified )
                    {
                        // The unchanged binding is wrapped so the Keyset level still runs once
                        // when Static is absent on both sides.
                        auxbsStatic = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        yield break;
                    }
                    // The Keyset presence check inside this loop depends only on the node and the
                    // pattern, so it gives the same outcome on every pass.
                    foreach (var auxbs in auxbsStatic)
	                {
	                    bs = auxbs; 
                        IEnumerable<IMatchResult> auxbsKeyset;
                        if ((c.Keyset.HasValue)&&(this.KeysetPropMatcher.Specified))
                        {
                            auxbsKeyset = this.KeysetPropMatcher.Matcher.MultiMatchAtom(c.Keyset.Value,bs,ctxt);
                        }
                        else if ( !(c.Keyset.HasValue) && !this.KeysetPropMatcher.Specified )
                        {
                            auxbsKeyset = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            break;
                        }
                        foreach (var auxbs2 in auxbsKeyset)
	                    {
	                        bs = auxbs2; 
                            IEnumerable<IMatchResult> auxbsDynamic;
                            if ((c.Dynamic.HasValue)&&(this.DynamicPropMatcher.Specified))
                            {
                                // Dynamic bindings grow from the state left by the current Keyset
                                // binding.
                                auxbsDynamic = this.DynamicPropMatcher.Matcher.MultiMatchAtom(c.Dynamic.Value,bs,ctxt);
                            }
                            else if ( !(c.Dynamic.HasValue) && !this.DynamicPropMatcher.Specified )
                            {
                                auxbsDynamic = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // A Dynamic presence mismatch ends the entire enumeration.
                                yield break;
                            }
                            foreach (var auxbs3 in auxbsDynamic)
	                        {
	                            bs = auxbs3; 
                                IEnumerable<IMatchResult> auxbsFast_Forward;
                                if ((c.Fast_Forward.HasValue)&&(this.Fast_ForwardPropMatcher.Specified))
                                {
                                    auxbsFast_Forward = this.Fast_ForwardPropMatcher.Matcher.MultiMatchAtom(c.Fast_Forward.Value,bs,ctxt);
                                }
                                else if ( !(c.Fast_Forward.HasValue) && !this.Fast_ForwardPropMatcher.Specified )
                                {
                                    auxbsFast_Forward = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                // Yields each complete four-property binding; the result count is
                                // the product of the binding counts at each level, where a level
                                // absent on both sides counts as 1.
                                foreach (var auxbs4 in auxbsFast_Forward)
	                            {
	                                bs = auxbs4; yield return bs;
	                            }
	                        }
	                    }
	                }
	            } 
	        
	        }


	        /// <summary>
	        /// Writes the four property sections joined by "&amp;" in the same order the match
	        /// methods check them.
	        /// </summary>
	        public override void GenerateMatchinePattern(StringBuilder builder)
	        {
	            builder.Append("(");
	                builder.Append("TSqlCursorDynamism _");
	                builder.Append(": (");
	                        builder.Append("(");
	                            builder.Append("@`_.Static` :");
	                            this.StaticPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                        builder.Append("&");
	                        builder.Append("(");
	                            builder.Append("@`_.Keyset` :");
	                            this.KeysetPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                        builder.Append("&");
	                        builder.Append("(");
	                            builder.Append("@`_.Dynamic` :");
	                            this.DynamicPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                        builder.Append("&");
	                        builder.Append("(");
	                            builder.Append("@`_.Fast_Forward` :");
	                            this.Fast_ForwardPropMatcher.GenerateMatchinePattern(builder);
	                        builder.Append(")");
	                builder.Append(")");
	            builder.Append(")");
	        }

	    }
	}
	
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	    public partial class TSqlCursorForwardScrollMatcher : BaseTypeMatcher
	    {
            /// <summary>
            /// Wraps the optional Forward_Only property and gives its presence rule and its inner
            /// value matcher.
            /// </summary>
            OptionMatcher Forward_OnlyPropMatcher;
            /// <summary>
            /// Wraps the optional Scroll property, which is checked after Forward_Only.
            /// </summary>
            OptionMatcher ScrollPropMatcher;
	        public TSqlCursorForwardScrollMatcher(OptionMatcher Forward_OnlyPropMatcher,OptionMatcher ScrollPropMatcher)
            {
	            this.Forward_OnlyPropMatcher = Forward_OnlyPropMatcher;
	            this.ScrollPropMatcher = ScrollPropMatcher;
            }
	        
	        /// <summary>
	        /// Applies the optional-property rule to Forward_Only and then to Scroll: both present
	        /// → the inner matcher decides, both absent → success, only one present → failure. A
	        /// Forward_Only failure is returned before Scroll is examined, and a node of any other
	        /// type gives MatchResult.Fail.
	        /// </summary>
	        public override IMatchResult Match(ICompound compound)
	        {
	            IMatchResult rslt;
	            if (compound is TSqlCursorForwardScroll)
	            { 
	                var obj = (TSqlCursorForwardScroll)compound;
	                rslt = new MatchResult(true);
                    IMatchResult sorry;
                    if ((obj.Forward_Only.HasValue)&&(this.Forward_OnlyPropMatcher.Specified))
                    {
                        sorry = this.Forward_OnlyPropMatcher.Matcher.MatchAtom(obj.Forward_Only.Value);
                    }
                    else if ( !(obj.Forward_Only.HasValue) && !this.Forward_OnlyPropMatcher.Specified )
                    {
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
                    // Scroll is evaluated only when Forward_Only passed, and its successful result
                    // is merged onto the running one.
                    if ((obj.Scroll.HasValue)&&(this.ScrollPropMatcher.Specified))
                    {
                        sorry = this.ScrollPropMatcher.Matcher.MatchAtom(obj.Scroll.Value);
                    }
                    else if ( !(obj.Scroll.HasValue) && !this.ScrollPropMatcher.Specified )
                    {
                        sorry = new MatchResult(true);
                    }
                    else
                    {
                        sorry = MatchResult.Fail;
                    }
                    if (!sorry.Success)
                    {
                        return sorry;
                    }
                    else
                    {
                        rslt = rslt.Combine(sorry);
                    }
	            }
	            else
	                rslt = MatchResult.Fail;
                
	            return rslt;
	        }
	    }
	}
}
