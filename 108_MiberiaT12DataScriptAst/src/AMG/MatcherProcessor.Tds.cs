/*
 * Matchers for Tds syntax-tree nodes compare a node against a pattern assembled from per-property
 * sub-matchers, in three ways. Match folds the property results into one result.
 * MultiMatchCompound lazily enumerates every way the properties can match, threading a binding
 * result from one property to the next. GenerateMatchinePattern writes the pattern as text into a
 * shared StringBuilder. The Match and MultiMatchCompound methods first test the node's runtime
 * type and then visit the properties in declaration order: optional properties must agree on
 * presence, choice properties on their kind tag, and sequence properties are handed to a sequence
 * matcher from index 0.
 */
namespace Miberia.T12Data.Script.Ast.AMG {
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        
        public partial class TdsTptDefineSchemaMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Builds the pattern text "(TdsTptDefineSchema _: (" followed by five clauses of the
            /// form "(@`_.Prop` :&lt;sub-pattern&gt;)" joined by "&amp;", then closes both open
            /// parentheses. If every sub-matcher wrote X, the output would read
            /// "(TdsTptDefineSchema _: ((@`_.Name` :X)&amp;(@`_.AdjustUnicode`
            /// :X)&amp;(@`_.Description` :X)&amp;(@`_.DefaultMacrocharset`
            /// :X)&amp;(@`_.ColumnsOrFrom` :X)))". The clauses follow the property order Name,
            /// AdjustUnicode, Description, DefaultMacrocharset, ColumnsOrFrom.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDefineSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                // The sub-matcher appends its own pattern directly into the same builder, so this
                // clause is complete only after the closing parenthesis that follows.
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AdjustUnicode` :");
                this.AdjustUnicodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultMacrocharset` :");
                this.DefaultMacrocharsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnsOrFrom` :");
                this.ColumnsOrFromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first parenthesis closes the clause list opened by ": (", and the second
                // closes the group opened at the very start; dropping either leaves the text
                // unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDelimitedTableName nodes on two properties, checked in this order: the
        /// optional atom Delimited, then the required compound TableName.
        /// </summary>
        public class TdsTptDelimitedTableNameMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Specified records whether the pattern expects Delimited to be present, and its inner
            /// Matcher tests the value when both sides have one.
            /// </summary>
            private OptionMatcher DelimitedPropMatcher;
            
            /// <summary>
            /// Applied to TableName as a compound in both Match and MultiMatchCompound.
            /// </summary>
            private IMatcher TableNamePropMatcher;
            
            public TdsTptDelimitedTableNameMatcher(OptionMatcher DelimitedPropMatcher, IMatcher TableNamePropMatcher) : 
                    base() {
                this.DelimitedPropMatcher = DelimitedPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
            }
            
            /// <summary>
            /// Returns Fail for any node that is not a TdsTptDelimitedTableName. Otherwise it
            /// starts from a successful result and combines in each property result in turn. The
            /// first failing property result is returned as it is, so later properties are never
            /// examined once one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDelimitedTableName) {
                    TdsTptDelimitedTableName candidate = ((TdsTptDelimitedTableName)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    // Presence must agree on both sides. A present Delimited against a Specified
                    // option is matched by value, and an absent one against an unspecified option
                    // passes with a plain success. Either mismatch fails: present against
                    // unspecified, or absent against specified.
                    if (((candidate.Delimited.HasValue == true) 
                                && (this.DelimitedPropMatcher.Specified == true))) {
                        auxResult = this.DelimitedPropMatcher.Matcher.MatchAtom(candidate.Delimited.Value);
                    }
                    else {
                        if (((candidate.Delimited.HasValue == false) 
                                    && (this.DelimitedPropMatcher.Specified == false))) {
                            auxResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // Returning here keeps TableName from being matched when Delimited has already
                    // failed, and hands the caller the failing result itself rather than the Fail
                    // constant.
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    // TableName is required, so it is always matched once Delimited has passed.
                    auxResult = this.TableNamePropMatcher.MatchCompound(candidate.TableName);
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields one binding for each way both properties can match, each one extending
            /// currBs. Because this is an iterator, the type test and all sub-matching run only as
            /// the caller enumerates the sequence. A node of another type yields nothing, which is
            /// the multi-match counterpart of Fail.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDelimitedTableName) {
                    TdsTptDelimitedTableName candidate = ((TdsTptDelimitedTableName)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> auxBsIter;
                    // Uses the same presence rule as Match. When both sides agree that Delimited
                    // is absent, the binding is passed on unchanged through SingleElementSequence,
                    // so the loop below still runs once.
                    if (((candidate.Delimited.HasValue == true) 
                                && (this.DelimitedPropMatcher.Specified == true))) {
                        auxBsIter = this.DelimitedPropMatcher.Matcher.MultiMatchAtom(candidate.Delimited.Value, bsOut, ctxt);
                    }
                    else {
                        if (((candidate.Delimited.HasValue == false) 
                                    && (this.DelimitedPropMatcher.Specified == false))) {
                            auxBsIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bsOut);
                        }
                        else {
                            // A presence mismatch ends the sequence before anything has been
                            // yielded, so the caller sees no matches.
                            yield break;
                        }
                    }
                    // The nested loops form a cross product: for each Delimited binding, every
                    // TableName binding that extends it is yielded. For example, 2 Delimited
                    // bindings with 3 TableName bindings each yield 6 results.
                    foreach (IMatchResult auxBsOut in auxBsIter) {
                        // bsOut is reassigned before the inner call so that TableName extends this
                        // particular Delimited outcome, not the original currBs.
                        bsOut = auxBsOut;
                        foreach (IMatchResult auxBsOut_1 in this.TableNamePropMatcher.MultiMatchCompound(candidate.TableName, bsOut, ctxt)) {
                            bsOut = auxBsOut_1;
                            yield return bsOut;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TdsTptDelimitedTableName _: (" then the Delimited and TableName clauses
            /// joined by "&amp;", then closes both parentheses. Each option or sub-matcher appends
            /// its own text for the clause body.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDelimitedTableName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Delimited` :");
                this.DelimitedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDelimitedTableOrSingleAccess nodes. The node's only property is
        /// SchemaOrDelimitedTableName, which holds one of two alternatives told apart by a Kind
        /// tag.
        /// </summary>
        public class TdsTptDelimitedTableOrSingleAccessMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Kind names the alternative the pattern expects. The single Matcher is applied to
            /// whichever value that kind selects.
            /// </summary>
            private ChoiceMatcher SchemaOrDelimitedTableNamePropMatcher;
            
            public TdsTptDelimitedTableOrSingleAccessMatcher(ChoiceMatcher SchemaOrDelimitedTableNamePropMatcher) : 
                    base() {
                this.SchemaOrDelimitedTableNamePropMatcher = SchemaOrDelimitedTableNamePropMatcher;
            }
            
            /// <summary>
            /// Passes only when the node has the right type, its kind equals the matcher's kind,
            /// and the selected value matches. Any other case returns a failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDelimitedTableOrSingleAccess) {
                    TdsTptDelimitedTableOrSingleAccess candidate = ((TdsTptDelimitedTableOrSingleAccess)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    // Kinds must agree first. For example, a candidate of kind 2 against a matcher
                    // of kind 1 fails without the inner matcher being consulted. When they agree,
                    // kind 1 reads Value1 and kind 2 reads Value2, both matched as compounds.
                    if ((candidate.SchemaOrDelimitedTableName.Kind == this.SchemaOrDelimitedTableNamePropMatcher.Kind)) {
                        if ((candidate.SchemaOrDelimitedTableName.Kind == 1)) {
                            auxResult = this.SchemaOrDelimitedTableNamePropMatcher.Matcher.MatchCompound(candidate.SchemaOrDelimitedTableName.Value1);
                        }
                        else {
                            if ((candidate.SchemaOrDelimitedTableName.Kind == 2)) {
                                auxResult = this.SchemaOrDelimitedTableNamePropMatcher.Matcher.MatchCompound(candidate.SchemaOrDelimitedTableName.Value2);
                            }
                            else {
                                // A kind other than 1 or 2 fails even when both sides carry it.
                                auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Enumerates the bindings of the selected alternative on top of currBs. A wrong node
            /// type or a kind mismatch yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDelimitedTableOrSingleAccess) {
                    TdsTptDelimitedTableOrSingleAccess candidate = ((TdsTptDelimitedTableOrSingleAccess)(compound));
                    // Disagreeing kinds skip this block without yielding, which gives an empty
                    // sequence, the same outcome as the explicit yield break below.
                    if ((candidate.SchemaOrDelimitedTableName.Kind == this.SchemaOrDelimitedTableNamePropMatcher.Kind)) {
                        if ((candidate.SchemaOrDelimitedTableName.Kind == 1)) {
                            // Every binding from the alternative's matcher is yielded as it comes,
                            // so the caller can stop early without evaluating the rest.
                            foreach (IMatchResult auxBsOut in this.SchemaOrDelimitedTableNamePropMatcher.Matcher.MultiMatchCompound(candidate.SchemaOrDelimitedTableName.Value1, bsOut, ctxt)) {
                                bsOut = auxBsOut;
                                yield return bsOut;
                            }
                        }
                        else {
                            if ((candidate.SchemaOrDelimitedTableName.Kind == 2)) {
                                foreach (IMatchResult auxBsOut_1 in this.SchemaOrDelimitedTableNamePropMatcher.Matcher.MultiMatchCompound(candidate.SchemaOrDelimitedTableName.Value2, bsOut, ctxt)) {
                                    bsOut = auxBsOut_1;
                                    yield return bsOut;
                                }
                            }
                            else {
                                // Kinds agree but are neither 1 nor 2, so no alternative value can
                                // be read.
                                yield break;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes a single clause for SchemaOrDelimitedTableName, whose body the choice matcher
            /// appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDelimitedTableOrSingleAccess _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SchemaOrDelimitedTableName` :");
                this.SchemaOrDelimitedTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDescription nodes by delegating entirely to the matcher for the
        /// LiteralDescription compound.
        /// </summary>
        public class TdsTptDescriptionMatcher : BaseTypeMatcher {
            
            private IMatcher LiteralDescriptionPropMatcher;
            
            public TdsTptDescriptionMatcher(IMatcher LiteralDescriptionPropMatcher) : 
                    base() {
                this.LiteralDescriptionPropMatcher = LiteralDescriptionPropMatcher;
            }
            
            /// <summary>
            /// With only one property, the result is success combined with the literal's result, or
            /// the literal's own failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDescription) {
                    TdsTptDescription candidate = ((TdsTptDescription)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    // Only one property is checked, so its failing result goes back to the caller
                    // unchanged.
                    auxResult = this.LiteralDescriptionPropMatcher.MatchCompound(candidate.LiteralDescription);
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Passes through each binding produced for LiteralDescription. A node of another type
            /// yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDescription) {
                    TdsTptDescription candidate = ((TdsTptDescription)(compound));
                    foreach (IMatchResult auxBsOut in this.LiteralDescriptionPropMatcher.MultiMatchCompound(candidate.LiteralDescription, bsOut, ctxt)) {
                        bsOut = auxBsOut;
                        yield return bsOut;
                    }
                }
            }
            
            /// <summary>
            /// Writes one clause for LiteralDescription inside the usual "(TdsTptDescription _:
            /// (...))" wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDescription _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralDescription` :");
                this.LiteralDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDmlExpression nodes, whose DmlExpression property is a two-way choice.
        /// Kind 1 holds an atom and kind 2 holds a compound.
        /// </summary>
        public class TdsTptDmlExpressionMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Its Kind selects the expected alternative. Its one Matcher must be able to test both
            /// an atom and a compound, depending on that kind.
            /// </summary>
            private ChoiceMatcher DmlExpressionPropMatcher;
            
            public TdsTptDmlExpressionMatcher(ChoiceMatcher DmlExpressionPropMatcher) : 
                    base() {
                this.DmlExpressionPropMatcher = DmlExpressionPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDmlExpression) {
                    TdsTptDmlExpression candidate = ((TdsTptDmlExpression)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    // Unlike the table-name choice, kind 1 is tested with MatchAtom on Value1 and
                    // kind 2 with MatchCompound on Value2. A kind mismatch fails without calling
                    // the inner matcher.
                    if ((candidate.DmlExpression.Kind == this.DmlExpressionPropMatcher.Kind)) {
                        if ((candidate.DmlExpression.Kind == 1)) {
                            auxResult = this.DmlExpressionPropMatcher.Matcher.MatchAtom(candidate.DmlExpression.Value1);
                        }
                        else {
                            if ((candidate.DmlExpression.Kind == 2)) {
                                auxResult = this.DmlExpressionPropMatcher.Matcher.MatchCompound(candidate.DmlExpression.Value2);
                            }
                            else {
                                // Agreeing kinds other than 1 or 2 fail.
                                auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Mirrors Match lazily. The atom path uses MultiMatchAtom and the compound path uses
            /// MultiMatchCompound, each extending currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDmlExpression) {
                    TdsTptDmlExpression candidate = ((TdsTptDmlExpression)(compound));
                    // A wrong node type or a kind mismatch leaves the sequence empty.
                    if ((candidate.DmlExpression.Kind == this.DmlExpressionPropMatcher.Kind)) {
                        if ((candidate.DmlExpression.Kind == 1)) {
                            foreach (IMatchResult auxBsOut in this.DmlExpressionPropMatcher.Matcher.MultiMatchAtom(candidate.DmlExpression.Value1, bsOut, ctxt)) {
                                bsOut = auxBsOut;
                                yield return bsOut;
                            }
                        }
                        else {
                            if ((candidate.DmlExpression.Kind == 2)) {
                                foreach (IMatchResult auxBsOut_1 in this.DmlExpressionPropMatcher.Matcher.MultiMatchCompound(candidate.DmlExpression.Value2, bsOut, ctxt)) {
                                    bsOut = auxBsOut_1;
                                    yield return bsOut;
                                }
                            }
                            else {
                                yield break;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes one clause for DmlExpression, and the choice matcher supplies the body text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDmlExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DmlExpression` :");
                this.DmlExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDmlExprSequence nodes by handing the Expressions list to a sequence
        /// matcher typed for TdsTptDmlExpression items.
        /// </summary>
        public class TdsTptDmlExprSequenceMatcher : BaseTypeMatcher {
            
            private ISeqMatcher<TdsTptDmlExpression> ExpressionsPropMatcher;
            
            public TdsTptDmlExprSequenceMatcher(ISeqMatcher<TdsTptDmlExpression> ExpressionsPropMatcher) : 
                    base() {
                this.ExpressionsPropMatcher = ExpressionsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDmlExprSequence) {
                    TdsTptDmlExprSequence candidate = ((TdsTptDmlExprSequence)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    // Matching starts at index 0, so the sequence matcher is given the whole
                    // Expressions list.
                    auxResult = this.ExpressionsPropMatcher.Match(0, candidate.Expressions);
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDmlExprSequence) {
                    TdsTptDmlExprSequence candidate = ((TdsTptDmlExprSequence)(compound));
                    // MultiMatch also starts at index 0 and threads bsOut. Each yielded binding is
                    // one way the full list can match.
                    foreach (IMatchResult auxBsOut in this.ExpressionsPropMatcher.MultiMatch(0, candidate.Expressions, bsOut, ctxt)) {
                        bsOut = auxBsOut;
                        yield return bsOut;
                    }
                }
            }
            
            /// <summary>
            /// Writes one clause for Expressions, and the sequence matcher appends its own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDmlExprSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expressions` :");
                this.ExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDmlGroup nodes on four properties, checked in this order: optional atom
        /// Lpar, sequence DmlSpecification, optional atom Rpar, and optional compound DmlOption.
        /// </summary>
        public class TdsTptDmlGroupMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the presence expectation and value matcher for the optional Lpar atom.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            
            /// <summary>
            /// Matches the DmlSpecification list starting from index 0.
            /// </summary>
            private ISeqMatcher<TdsTptDmlSpecification> DmlSpecificationPropMatcher;
            
            private OptionMatcher RparPropMatcher;
            
            /// <summary>
            /// DmlOption is tested as a compound, unlike Lpar and Rpar, which are atoms.
            /// </summary>
            private OptionMatcher DmlOptionPropMatcher;
            
            public TdsTptDmlGroupMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdsTptDmlSpecification> DmlSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DmlOptionPropMatcher) : 
                    base() {
                this.LparPropMatcher = LparPropMatcher;
                this.DmlSpecificationPropMatcher = DmlSpecificationPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.DmlOptionPropMatcher = DmlOptionPropMatcher;
            }
            
            /// <summary>
            /// Checks the four properties in order and returns the first failing result. Each
            /// optional property follows the presence rule: both present means match by value, both
            /// absent means pass, otherwise fail. For example, a group with no Lpar against a
            /// pattern whose Lpar is Specified fails before DmlSpecification is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDmlGroup) {
                    TdsTptDmlGroup candidate = ((TdsTptDmlGroup)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    if (((candidate.Lpar.HasValue == true) 
                                && (this.LparPropMatcher.Specified == true))) {
                        auxResult = this.LparPropMatcher.Matcher.MatchAtom(candidate.Lpar.Value);
                    }
                    else {
                        if (((candidate.Lpar.HasValue == false) 
                                    && (this.LparPropMatcher.Specified == false))) {
                            auxResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    // The whole DmlSpecification list is matched from index 0. A failure here
                    // skips Rpar and DmlOption.
                    auxResult = this.DmlSpecificationPropMatcher.Match(0, candidate.DmlSpecification);
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    if (((candidate.Rpar.HasValue == true) 
                                && (this.RparPropMatcher.Specified == true))) {
                        auxResult = this.RparPropMatcher.Matcher.MatchAtom(candidate.Rpar.Value);
                    }
                    else {
                        if (((candidate.Rpar.HasValue == false) 
                                    && (this.RparPropMatcher.Specified == false))) {
                            auxResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    if (((candidate.DmlOption.HasValue == true) 
                                && (this.DmlOptionPropMatcher.Specified == true))) {
                        // Both sides have a DmlOption, so its value is matched with MatchCompound.
                        auxResult = this.DmlOptionPropMatcher.Matcher.MatchCompound(candidate.DmlOption.Value);
                    }
                    else {
                        if (((candidate.DmlOption.HasValue == false) 
                                    && (this.DmlOptionPropMatcher.Specified == false))) {
                            auxResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            auxResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Four nested loops produce the cross product of property bindings. Each level extends
            /// the binding from the level above. For example, 1 Lpar binding, 2 DmlSpecification
            /// bindings, 1 Rpar binding and 1 DmlOption binding each yield 2 results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDmlGroup) {
                    TdsTptDmlGroup candidate = ((TdsTptDmlGroup)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> auxBsIter;
                    if (((candidate.Lpar.HasValue == true) 
                                && (this.LparPropMatcher.Specified == true))) {
                        auxBsIter = this.LparPropMatcher.Matcher.MultiMatchAtom(candidate.Lpar.Value, bsOut, ctxt);
                    }
                    else {
                        if (((candidate.Lpar.HasValue == false) 
                                    && (this.LparPropMatcher.Specified == false))) {
                            auxBsIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bsOut);
                        }
                        else {
                            // An Lpar presence mismatch ends the sequence before any sub-matcher
                            // runs.
                            yield break;
                        }
                    }
                    foreach (IMatchResult auxBsOut in auxBsIter) {
                        System.Collections.Generic.IEnumerable<IMatchResult> auxBsIter_1;
                        bsOut = auxBsOut;
                        // Each specification binding starts from the Lpar outcome of the current
                        // outer iteration.
                        foreach (IMatchResult auxBsOut_1 in this.DmlSpecificationPropMatcher.MultiMatch(0, candidate.DmlSpecification, bsOut, ctxt)) {
                            bsOut = auxBsOut_1;
                            // The Rpar check depends only on the candidate and the option matcher,
                            // not on the binding. If it fails, it fails on the first pass, before
                            // anything has been yielded, so the yield break below ends the
                            // sequence without losing results.
                            if (((candidate.Rpar.HasValue == true) 
                                        && (this.RparPropMatcher.Specified == true))) {
                                auxBsIter_1 = this.RparPropMatcher.Matcher.MultiMatchAtom(candidate.Rpar.Value, bsOut, ctxt);
                            }
                            else {
                                if (((candidate.Rpar.HasValue == false) 
                                            && (this.RparPropMatcher.Specified == false))) {
                                    auxBsIter_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bsOut);
                                }
                                else {
                                    yield break;
                                }
                            }
                            foreach (IMatchResult auxBsOut_2 in auxBsIter_1) {
                                System.Collections.Generic.IEnumerable<IMatchResult> auxBsIter_2;
                                bsOut = auxBsOut_2;
                                // As with Rpar, this presence test is the same on every pass, so a
                                // mismatch stops the sequence before the first yield.
                                if (((candidate.DmlOption.HasValue == true) 
                                            && (this.DmlOptionPropMatcher.Specified == true))) {
                                    auxBsIter_2 = this.DmlOptionPropMatcher.Matcher.MultiMatchCompound(candidate.DmlOption.Value, bsOut, ctxt);
                                }
                                else {
                                    if (((candidate.DmlOption.HasValue == false) 
                                                && (this.DmlOptionPropMatcher.Specified == false))) {
                                        auxBsIter_2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bsOut);
                                    }
                                    else {
                                        yield break;
                                    }
                                }
                                // Only a binding that has passed all four properties reaches the
                                // caller.
                                foreach (IMatchResult auxBsOut_3 in auxBsIter_2) {
                                    bsOut = auxBsOut_3;
                                    yield return bsOut;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes four clauses, for Lpar, DmlSpecification, Rpar and DmlOption, joined by
            /// "&amp;" in the order they are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDmlGroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DmlSpecification` :");
                this.DmlSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DmlOption` :");
                this.DmlOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdsTptDmlMissingExtra nodes on two required atoms, Keyword then UpdateOrDelete.
        /// </summary>
        public class TdsTptDmlMissingExtraMatcher : BaseTypeMatcher {
            
            private IMatcher KeywordPropMatcher;
            
            private IMatcher UpdateOrDeletePropMatcher;
            
            public TdsTptDmlMissingExtraMatcher(IMatcher KeywordPropMatcher, IMatcher UpdateOrDeletePropMatcher) : 
                    base() {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.UpdateOrDeletePropMatcher = UpdateOrDeletePropMatcher;
            }
            
            /// <summary>
            /// Keyword is tested first, and its failure is returned without UpdateOrDelete being
            /// examined. When both pass, their results are combined into the starting success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDmlMissingExtra) {
                    TdsTptDmlMissingExtra candidate = ((TdsTptDmlMissingExtra)(compound));
                    IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    IMatchResult auxResult;
                    auxResult = this.KeywordPropMatcher.MatchAtom(candidate.Keyword);
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    auxResult = this.UpdateOrDeletePropMatcher.MatchAtom(candidate.UpdateOrDelete);
                    if (auxResult.Success == false) {
                        return auxResult;
                    }
                    result = result.Combine(auxResult);
                    return result;
                }
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// For each Keyword binding, every UpdateOrDelete binding that extends it is yielded.
            /// For example, 1 and 2 bindings give 2 results, and zero Keyword bindings give none.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bsOut = currBs;
                if (compound is TdsTptDmlMissingExtra) {
                    TdsTptDmlMissingExtra candidate = ((TdsTptDmlMissingExtra)(compound));
                    foreach (IMatchResult auxBsOut in this.KeywordPropMatcher.MultiMatchAtom(candidate.Keyword, bsOut, ctxt)) {
                        bsOut = auxBsOut;
                        foreach (IMatchResult auxBsOut_1 in this.UpdateOrDeletePropMatcher.MultiMatchAtom(candidate.UpdateOrDelete, bsOut, ctxt)) {
                            bsOut = auxBsOut_1;
                            yield return bsOut;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the Keyword and UpdateOrDelete clauses joined by "&amp;" inside the
            /// TdsTptDmlMissingExtra wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDmlMissingExtra _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpdateOrDelete` :");
                this.UpdateOrDeletePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TdsTptDmlOptionsMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Sequence matcher for the MarkIgnoreOrInsertFor list, whose items are
            /// TdsTptDmlOptionsChoice.
            /// </summary>
            private ISeqMatcher<TdsTptDmlOptionsChoice> MarkIgnoreOrInsertForPropMatcher;
            
            /// <summary>
            /// Presence expectation and value matcher for the optional ArraySupport property.
            /// </summary>
            private OptionMatcher ArraySupportPropMatcher;
            
            /// <summary>
            /// Presence expectation and value matcher for the optional SerializeOn property.
            /// </summary>
            private OptionMatcher SerializeOnPropMatcher;
            
            /// <summary>
            /// Presence expectation and value matcher for the optional UseColumnNames property.
            /// </summary>
            private OptionMatcher UseColumnNamesPropMatcher;
            
            /// <summary>
            /// Stores the four sub-matchers as given. The constructor does not check them, so a
            /// null argument surfaces only when a matching method uses that field.
            /// </summary>
            public TdsTptDmlOptionsMatcher(ISeqMatcher<TdsTptDmlOptionsChoice> MarkIgnoreOrInsertForPropMatcher, OptionMatcher ArraySupportPropMatcher, OptionMatcher SerializeOnPropMatcher, OptionMatcher UseColumnNamesPropMatcher) : 
                    base() {
                this.MarkIgnoreOrInsertForPropMatcher = MarkIgnoreOrInsertForPropMatcher;
                this.ArraySupportPropMatcher = ArraySupportPropMatcher;
                this.SerializeOnPropMatcher = SerializeOnPropMatcher;
                this.UseColumnNamesPropMatcher = UseColumnNamesPropMatcher;
            }
        }
    }
}
