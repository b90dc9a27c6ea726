/*
 * Matchers that test PostgreSQL syntax-tree nodes against a pattern, one nested class per node
 * type, each built with one sub-matcher per node property. Match checks the node's type, then
 * checks each property in declared order. It returns the first failing result, or else the results
 * of all properties merged with Combine. MultiMatchCompound works through the properties with
 * nested loops, passing the current result from one level to the next, and yields every full
 * combination the sub-matchers allow. GenerateMatchinePattern writes the pattern as text, listing
 * each property's sub-pattern in the same order Match uses.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Matches a PgRefreshMaterializedView node on four properties: optional Concurrently, required
    /// Name, optional WithData and optional CascadeOrRestrict.
    /// </summary>
    public class PgRefreshMaterializedViewMatcher
        : BaseTypeMatcher
    {
        /// <summary>
        /// For each OptionMatcher, Specified says whether the pattern expects the optional property
        /// to be present, and Matcher is applied to the value only when both the pattern and the
        /// node have one.
        /// </summary>
        private OptionMatcher ConcurrentlyPropMatcher;
        private IMatcher NamePropMatcher;
        private OptionMatcher WithDataPropMatcher;
        private OptionMatcher CascadeOrRestrictPropMatcher;
    
        public PgRefreshMaterializedViewMatcher(OptionMatcher ConcurrentlyPropMatcher
            , IMatcher NamePropMatcher
            , OptionMatcher WithDataPropMatcher
            , OptionMatcher CascadeOrRestrictPropMatcher)
        {
            this.ConcurrentlyPropMatcher = ConcurrentlyPropMatcher;
            this.NamePropMatcher = NamePropMatcher;
            this.WithDataPropMatcher = WithDataPropMatcher;
            this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            // The type test comes first, so a node of any other type fails before any sub-matcher
            // runs.
            if (compound is not PgRefreshMaterializedView)
                {return MatchResult.Fail;}
            
            PgRefreshMaterializedView c = (PgRefreshMaterializedView)compound;
            // bs starts as a plain success and takes in each property's result through Combine, so
            // the returned result carries what every property matched.
            var bs = new MatchResult(true);
            // Optional-property rule: a value with a specified pattern goes to the sub-matcher, no
            // value with no pattern is a success, and either mismatch fails. For example, a null
            // Concurrently against a specified pattern returns Fail at once, and the later
            // properties are never checked.
            var res = c.Concurrently switch {var v when v.HasValue && ConcurrentlyPropMatcher.Specified => ConcurrentlyPropMatcher.Matcher.MatchAtom(v.Value),var v when !v.HasValue && !ConcurrentlyPropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            // Name is not optional, so its compound matcher is always called, but only after
            // Concurrently has passed.
            res = NamePropMatcher.MatchCompound(c.Name);if(!res.Success){return res;};bs = bs.Combine(res); 
            // WithData uses the same three-way rule, but its value goes through MatchCompound,
            // while Concurrently and CascadeOrRestrict go through MatchAtom.
            res = c.WithData switch {var v when v.HasValue && WithDataPropMatcher.Specified => WithDataPropMatcher.Matcher.MatchCompound(v.Value),var v when !v.HasValue && !WithDataPropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            res = c.CascadeOrRestrict switch {var v when v.HasValue && CascadeOrRestrictPropMatcher.Specified => CascadeOrRestrictPropMatcher.Matcher.MatchAtom(v.Value),var v when !v.HasValue && !CascadeOrRestrictPropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            return bs;
        }
        
        /// <summary>
        /// Backtracking form of Match that threads a running result through nested loops, one loop
        /// per property. It yields nothing if the type differs or if any property produces an empty
        /// sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ibs = currBs;
            if (compound is PgRefreshMaterializedView)
            {
                var c = (PgRefreshMaterializedView)compound;
                // Same three-way rule as in Match. A missing value with no pattern passes the
                // incoming result on unchanged as a one-element sequence, and a mismatch gives an
                // empty sequence, so the inner loops never run.
                foreach(var __v0 in c.Concurrently switch {var v when v.HasValue && ConcurrentlyPropMatcher.Specified =>  ConcurrentlyPropMatcher.Matcher.MultiMatchAtom(v.Value,ibs, ctxt),var v when !v.HasValue && !ConcurrentlyPropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                {
                    // Each inner sequence is built from the ibs set just before it, so the
                    // alternative chosen at an outer level is the starting result for the next
                    // property's matching.
                    ibs = __v0;
                    foreach(var __v1 in NamePropMatcher.MultiMatchCompound(c.Name, ibs,ctxt))
                    {
                        ibs = __v1;
                        foreach(var __v2 in c.WithData switch {var v when v.HasValue && WithDataPropMatcher.Specified =>  WithDataPropMatcher.Matcher.MultiMatchCompound(v.Value,ibs, ctxt),var v when !v.HasValue && !WithDataPropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                        {
                            ibs = __v2;
                            foreach(var __v3 in c.CascadeOrRestrict switch {var v when v.HasValue && CascadeOrRestrictPropMatcher.Specified =>  CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(v.Value,ibs, ctxt),var v when !v.HasValue && !CascadeOrRestrictPropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                            {
                                ibs = __v3;
                                // A result is yielded only after all four properties have matched
                                // along one path. For example, if Name gives two alternatives and
                                // each leads to one result for WithData and one for
                                // CascadeOrRestrict, two results come out.
                                yield return ibs;
                            }
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Writes "(PgRefreshMaterializedView _: ((@`_.Concurrently` :…)&amp;(@`_.Name`
        /// :…)&amp;(@`_.WithData` :…)&amp;(@`_.CascadeOrRestrict` :…)))". Each sub-matcher fills
        /// its own "…" part.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("PgRefreshMaterializedView _"); builder.Append(": ("); builder.Append("("); builder.Append("@`_.Concurrently` :"); this.ConcurrentlyPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.Name` :"); this.NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.WithData` :"); this.WithDataPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.CascadeOrRestrict` :"); this.CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append(")");builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for PgRowLevelSecurity nodes, which it tests on type alone because it has no
    /// property matchers.
    /// </summary>
    public class PgRowLevelSecurityMatcher
        : BaseTypeMatcher
    {
    
        public PgRowLevelSecurityMatcher()
        {
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is not PgRowLevelSecurity)
                {return MatchResult.Fail;}
            
            var bs = new MatchResult(true);
            // Any PgRowLevelSecurity node matches with an empty success and nothing bound.
            return bs;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ibs = currBs;
            if (compound is PgRowLevelSecurity)
            {
                // The incoming result is yielded exactly once for a node of the right type, and
                // nothing is yielded otherwise.
                yield return ibs;
            }
        }
    
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // The pattern text is "(PgRowLevelSecurity _)", with no property list.
            builder.Append("(");builder.Append("PgRowLevelSecurity _");builder.Append(")");
        }
    }
    
    public partial class PgPerformQueryMatcher
        : BaseTypeMatcher
    {
    
        /// <summary>
        /// PgPerformQuery has one property, PerformValue, which holds one of two alternatives and
        /// is matched by a ChoiceMatcher.
        /// </summary>
        public PgPerformQueryMatcher(ChoiceMatcher PerformValuePropMatcher)
        {
            this.PerformValuePropMatcher = PerformValuePropMatcher;
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is not PgPerformQuery)
                {return MatchResult.Fail;}
            
            PgPerformQuery c = (PgPerformQuery)compound;
            var bs = new MatchResult(true);
            // Choice rule: the node's Kind and the matcher's Kind are compared as ints. Only (1,1)
            // matches Value1 and only (2,2) matches Value2, both as compounds. For example, a node
            // of Kind 2 against a matcher of Kind 1 gives Fail.
            var res = c.PerformValue switch {var _choice => ((int)_choice.Kind, (int)PerformValuePropMatcher.Kind) switch {(1, 1) => PerformValuePropMatcher.Matcher.MatchCompound(_choice.Value1),(2, 2) => PerformValuePropMatcher.Matcher.MatchCompound(_choice.Value2),_ => MatchResult.Fail}};if(!res.Success){return res;};bs = bs.Combine(res); 
            return bs;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ibs = currBs;
            if (compound is PgPerformQuery)
            {
                var c = (PgPerformQuery)compound;
                // The `case var` pattern always matches. It only binds the chosen sequence so each
                // item can be yielded. When the kinds differ, that sequence is empty and nothing
                // is yielded.
                switch(c.PerformValue switch {var _choice => ((int)_choice.Kind, (int)PerformValuePropMatcher.Kind) switch {(1, 1) => PerformValuePropMatcher.Matcher.MultiMatchCompound(_choice.Value1, ibs, ctxt),(2, 2) => PerformValuePropMatcher.Matcher.MultiMatchCompound(_choice.Value2, ibs, ctxt),_ => Enumerable.Empty<IMatchResult>()}}){case var __v0:foreach(var __v1 in __v0){ibs = __v1;yield return ibs;};break;}
            }
        }
    
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // Writes "(PgPerformQuery _: ((@`_.PerformValue` :…)))" with the choice matcher's text
            // in place of "…".
            builder.Append("(");builder.Append("PgPerformQuery _"); builder.Append(": ("); builder.Append("("); builder.Append("@`_.PerformValue` :"); PerformValuePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append(")");builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a PgRowsFromStatement node on an optional Lateral atom, a required
    /// TableValuedFunctionCall compound and an Options list.
    /// </summary>
    public class PgRowsFromStatementMatcher
        : BaseTypeMatcher
    {
        private OptionMatcher LateralPropMatcher;
        private IMatcher TableValuedFunctionCallPropMatcher;
        /// <summary>
        /// The Options list is matched by a sequence matcher, not element by element in this class.
        /// </summary>
        private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
    
        public PgRowsFromStatementMatcher(OptionMatcher LateralPropMatcher
            , IMatcher TableValuedFunctionCallPropMatcher
            , ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            this.LateralPropMatcher = LateralPropMatcher;
            this.TableValuedFunctionCallPropMatcher = TableValuedFunctionCallPropMatcher;
            this.OptionsPropMatcher = OptionsPropMatcher;
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is not PgRowsFromStatement)
                {return MatchResult.Fail;}
            
            PgRowsFromStatement c = (PgRowsFromStatement)compound;
            var bs = new MatchResult(true);
            var res = c.Lateral switch {var v when v.HasValue && LateralPropMatcher.Specified => LateralPropMatcher.Matcher.MatchAtom(v.Value),var v when !v.HasValue && !LateralPropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            res = TableValuedFunctionCallPropMatcher.MatchCompound(c.TableValuedFunctionCall);if(!res.Success){return res;};bs = bs.Combine(res); 
            // The sequence matcher is started at index 0 of the node's Options, so the pattern is
            // applied to the list from its first element.
            res = OptionsPropMatcher.Match(0, c.Options);if(!res.Success){return res;};bs = bs.Combine(res); 
            return bs;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ibs = currBs;
            if (compound is PgRowsFromStatement)
            {
                var c = (PgRowsFromStatement)compound;
                foreach(var __v0 in c.Lateral switch {var v when v.HasValue && LateralPropMatcher.Specified =>  LateralPropMatcher.Matcher.MultiMatchAtom(v.Value,ibs, ctxt),var v when !v.HasValue && !LateralPropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                {
                    ibs = __v0;
                    foreach(var __v1 in TableValuedFunctionCallPropMatcher.MultiMatchCompound(c.TableValuedFunctionCall, ibs,ctxt))
                    {
                        ibs = __v1;
                        // The sequence matcher may yield several results for the same list from
                        // index 0. Each one is yielded separately together with the Lateral and
                        // function-call choices made before it.
                        foreach(var __v2 in OptionsPropMatcher.MultiMatch(0, c.Options, ibs,ctxt))
                        {
                            ibs = __v2;
                            yield return ibs;
                        }
                    }
                }
            }
        }
    
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // The Options part of the pattern text is whatever the sequence matcher writes for
            // itself.
            builder.Append("(");builder.Append("PgRowsFromStatement _"); builder.Append(": ("); builder.Append("("); builder.Append("@`_.Lateral` :"); this.LateralPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.TableValuedFunctionCall` :"); this.TableValuedFunctionCallPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.Options` :"); this.OptionsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append(")");builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a PgReturnsDataType node on an optional SetOf atom, a required DataType compound and
    /// an optional LocatorIndication compound.
    /// </summary>
    public class PgReturnsDataTypeMatcher
        : BaseTypeMatcher
    {
        private OptionMatcher SetOfPropMatcher;
        private IMatcher DataTypePropMatcher;
        private OptionMatcher LocatorIndicationPropMatcher;
    
        public PgReturnsDataTypeMatcher(OptionMatcher SetOfPropMatcher
            , IMatcher DataTypePropMatcher
            , OptionMatcher LocatorIndicationPropMatcher)
        {
            this.SetOfPropMatcher = SetOfPropMatcher;
            this.DataTypePropMatcher = DataTypePropMatcher;
            this.LocatorIndicationPropMatcher = LocatorIndicationPropMatcher;
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is not PgReturnsDataType)
                {return MatchResult.Fail;}
            
            PgReturnsDataType c = (PgReturnsDataType)compound;
            var bs = new MatchResult(true);
            // SetOf follows the optional-property rule, so the pattern must state whether SetOf is
            // present, and it fails if the node disagrees.
            var res = c.SetOf switch {var v when v.HasValue && SetOfPropMatcher.Specified => SetOfPropMatcher.Matcher.MatchAtom(v.Value),var v when !v.HasValue && !SetOfPropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            res = DataTypePropMatcher.MatchCompound(c.DataType);if(!res.Success){return res;};bs = bs.Combine(res); 
            // A present LocatorIndication is a compound, so it is matched with MatchCompound
            // instead of MatchAtom.
            res = c.LocatorIndication switch {var v when v.HasValue && LocatorIndicationPropMatcher.Specified => LocatorIndicationPropMatcher.Matcher.MatchCompound(v.Value),var v when !v.HasValue && !LocatorIndicationPropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            return bs;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ibs = currBs;
            if (compound is PgReturnsDataType)
            {
                var c = (PgReturnsDataType)compound;
                // The nesting order SetOf, DataType, LocatorIndication is the same as in Match, so
                // results are built up in the same order in both methods.
                foreach(var __v0 in c.SetOf switch {var v when v.HasValue && SetOfPropMatcher.Specified =>  SetOfPropMatcher.Matcher.MultiMatchAtom(v.Value,ibs, ctxt),var v when !v.HasValue && !SetOfPropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                {
                    ibs = __v0;
                    foreach(var __v1 in DataTypePropMatcher.MultiMatchCompound(c.DataType, ibs,ctxt))
                    {
                        ibs = __v1;
                        foreach(var __v2 in c.LocatorIndication switch {var v when v.HasValue && LocatorIndicationPropMatcher.Specified =>  LocatorIndicationPropMatcher.Matcher.MultiMatchCompound(v.Value,ibs, ctxt),var v when !v.HasValue && !LocatorIndicationPropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                        {
                            ibs = __v2;
                            yield return ibs;
                        }
                    }
                }
            }
        }
    
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");builder.Append("PgReturnsDataType _"); builder.Append(": ("); builder.Append("("); builder.Append("@`_.SetOf` :"); this.SetOfPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.DataType` :"); this.DataTypePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.LocatorIndication` :"); this.LocatorIndicationPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append(")");builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a PgReturningClause node on OutputExpr, a two-way choice, and IntoClause, which is
    /// optional.
    /// </summary>
    public class PgReturningClauseMatcher
        : BaseTypeMatcher
    {
        private ChoiceMatcher OutputExprPropMatcher;
        private OptionMatcher IntoClausePropMatcher;
    
        public PgReturningClauseMatcher(ChoiceMatcher OutputExprPropMatcher
            , OptionMatcher IntoClausePropMatcher)
        {
            this.OutputExprPropMatcher = OutputExprPropMatcher;
            this.IntoClausePropMatcher = IntoClausePropMatcher;
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is not PgReturningClause)
                {return MatchResult.Fail;}
            
            PgReturningClause c = (PgReturningClause)compound;
            var bs = new MatchResult(true);
            // For OutputExpr, alternative 1 is an atom and goes through MatchAtom, while
            // alternative 2 is a compound and goes through MatchCompound. Kinds that differ fail
            // before IntoClause is looked at.
            var res = c.OutputExpr switch {var _choice => ((int)_choice.Kind, (int)OutputExprPropMatcher.Kind) switch {(1, 1) => OutputExprPropMatcher.Matcher.MatchAtom(_choice.Value1),(2, 2) => OutputExprPropMatcher.Matcher.MatchCompound(_choice.Value2),_ => MatchResult.Fail}};if(!res.Success){return res;};bs = bs.Combine(res); 
            res = c.IntoClause switch {var v when v.HasValue && IntoClausePropMatcher.Specified => IntoClausePropMatcher.Matcher.MatchCompound(v.Value),var v when !v.HasValue && !IntoClausePropMatcher.Specified => new MatchResult(true),_ => MatchResult.Fail};if(!res.Success){return res;};bs = bs.Combine(res); 
            return bs;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ibs = currBs;
            if (compound is PgReturningClause)
            {
                var c = (PgReturningClause)compound;
                // The choice sequence is picked once. For each result it yields, ibs is updated
                // and the IntoClause loop runs from that result.
                switch(c.OutputExpr switch {var _choice => ((int)_choice.Kind, (int)OutputExprPropMatcher.Kind) switch {(1, 1) => OutputExprPropMatcher.Matcher.MultiMatchAtom(_choice.Value1, ibs, ctxt),(2, 2) => OutputExprPropMatcher.Matcher.MultiMatchCompound(_choice.Value2, ibs, ctxt),_ => Enumerable.Empty<IMatchResult>()}}){case var __v0:foreach(var __v1 in __v0){ibs = __v1;
                    // IntoClause follows the optional-property rule. A mismatch gives an empty
                    // sequence, so nothing is yielded for that OutputExpr result.
                    foreach(var __v2 in c.IntoClause switch {var v when v.HasValue && IntoClausePropMatcher.Specified =>  IntoClausePropMatcher.Matcher.MultiMatchCompound(v.Value,ibs, ctxt),var v when !v.HasValue && !IntoClausePropMatcher.Specified =>  MatchResult.SingleElementSequence(ibs),_ =>  Enumerable.Empty<IMatchResult>()})
                    {
                        ibs = __v2;
                        yield return ibs;
                    }
                };break;}
            }
        }
    
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // Writes "(PgReturningClause _: ((@`_.OutputExpr` :…)&(@`_.IntoClause` :…)))", with
            // each sub-matcher filling its own part.
            builder.Append("(");builder.Append("PgReturningClause _"); builder.Append(": ("); builder.Append("("); builder.Append("@`_.OutputExpr` :"); this.OutputExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append("&"); builder.Append("("); builder.Append("@`_.IntoClause` :"); this.IntoClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); builder.Append(")");builder.Append(")");
        }
    }
    
    public partial class PgSetClauseMatcher
        : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the one required property, ConfParameter, which it treats as a compound.
        /// </summary>
        private IMatcher ConfParameterPropMatcher;
    
        public PgSetClauseMatcher(IMatcher ConfParameterPropMatcher)
        {
            this.ConfParameterPropMatcher = ConfParameterPropMatcher;
        }
    
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is not PgSetClause)
                {return MatchResult.Fail;}
            
            PgSetClause c = (PgSetClause)compound;
            var bs = new MatchResult(true);
            // Match on PgSetClause succeeds exactly when the ConfParameter matcher does. If that
            // matcher fails, its failure is returned, and otherwise its result is merged into an
            // initial success.
            var res = ConfParameterPropMatcher.MatchCompound(c.ConfParameter);if(!res.Success){return res;};bs = bs.Combine(res); 
            return bs;
        }
    }
}
