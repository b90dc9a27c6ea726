/*
 * Supplies one matcher class per node type: JVM flags, procedure-start clauses, array, map and
 * union types, and column names. Each class tests a syntax-tree node against child matchers held
 * in its fields, one for each node property. It checks the node's runtime type first, then matches
 * the properties in declaration order. Match returns one combined result and stops at the first
 * failing property, while MultiMatchCompound nests one loop per property and lazily yields every
 * combination of bindings that all child matchers accept. GenerateMatchinePattern writes the same
 * structure as text, joining the per-property patterns with &, and optional properties use an
 * OptionMatcher whose presence must agree with the node's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;


#pragma warning disable CS1591

namespace Miberia.Hv.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        /// <summary>
        /// Matches an HvJvmBooleanFlag by its Minus, PlusMinus and FlagName properties, each
        /// through its own child matcher supplied at construction.
        /// </summary>
        public class HvJvmBooleanFlagMatcher : BaseTypeMatcher {
#nullable disable
            /// <summary>
            /// Child matchers are applied in the order Minus, PlusMinus, FlagName in both Match and
            /// MultiMatchCompound, and that order is repeated in the generated pattern.
            /// </summary>
            private IMatcher MinusPropMatcher;
            private IMatcher PlusMinusPropMatcher;
            private IMatcher FlagNamePropMatcher;

            /// <summary>
            /// The constructor stores the matchers as given without null checks, so each must be
            /// non-null before Match or MultiMatchCompound reaches it.
            /// </summary>
            public HvJvmBooleanFlagMatcher(IMatcher MinusPropMatcher, IMatcher PlusMinusPropMatcher, IMatcher FlagNamePropMatcher) {
                this.MinusPropMatcher = MinusPropMatcher;
                this.PlusMinusPropMatcher = PlusMinusPropMatcher;
                this.FlagNamePropMatcher = FlagNamePropMatcher;
            }

            /// <summary>
            /// Starts from an empty successful result and folds each property's result in with
            /// Combine. A failing property result is returned as is, so the caller sees that
            /// child's own failure rather than MatchResult.Fail, and later properties are not
            /// examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                

                // A node of any other type, including null, fails here before any child matcher
                // runs.
                if (!(compound is HvJvmBooleanFlag)) return MatchResult.Fail;
                IMatchResult r;

                HvJvmBooleanFlag c = (HvJvmBooleanFlag)compound;
                // bs accumulates bindings across the three properties; starting from a fresh
                // success means bindings from an enclosing match are not visible to this
                // single-result path.
                IMatchResult bs = new MatchResult(true);
                r = MinusPropMatcher.MatchCompound(c.Minus);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                r = PlusMinusPropMatcher.MatchCompound(c.PlusMinus);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                r = FlagNamePropMatcher.MatchCompound(c.FlagName);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            /// <summary>
            /// Backtracking version: starts from the caller's bindings currBs and lazily yields one
            /// result per accepted combination of candidates. Example: if Minus yields 2
            /// candidates, PlusMinus 1 for each and FlagName 3 for each of those, up to 6 results
            /// come out; if any level yields none, that branch contributes nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                // A node of the wrong type yields an empty sequence rather than a failure result.
                if (!(compound is HvJvmBooleanFlag)) yield break;

                HvJvmBooleanFlag c = (HvJvmBooleanFlag) compound;

                foreach (var r0 in MinusPropMatcher.MultiMatchCompound(c.Minus, bs, ctxt)){
                    // bs is overwritten with the current candidate before each deeper call, so the
                    // inner matcher gets this branch's bindings. The argument is taken when the
                    // inner call is made, so reassignments in deeper loops do not leak back into
                    // an outer alternative.
                    bs = r0;
                    foreach (var r1 in PlusMinusPropMatcher.MultiMatchCompound(c.PlusMinus, bs, ctxt)){
                        bs = r1;
                        foreach (var r2 in FlagNamePropMatcher.MultiMatchCompound(c.FlagName, bs, ctxt)){
                            bs = r2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the pattern as text, for instance (HvJvmBooleanFlag _: ((@`_.Minus`
            /// :M)&amp;(@`_.PlusMinus` :P)&amp;(@`_.FlagName` :F))), where M, P and F are whatever
            /// the child matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvJvmBooleanFlag _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.Minus` :"); MinusPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.PlusMinus` :"); PlusMinusPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.FlagName` :"); FlagNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Same scheme as the boolean flag matcher but for HvJvmCustomFlag, with two properties
        /// checked in the order Minus then Name.
        /// </summary>
        public class HvJvmCustomFlagMatcher : BaseTypeMatcher {
#nullable disable
            private IMatcher MinusPropMatcher;
            private IMatcher NamePropMatcher;

            public HvJvmCustomFlagMatcher(IMatcher MinusPropMatcher, IMatcher NamePropMatcher) {
                this.MinusPropMatcher = MinusPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Minus must succeed before Name is tried; the first failing child result is returned
            /// unchanged instead of MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvJvmCustomFlag)) return MatchResult.Fail;
                IMatchResult r;

                HvJvmCustomFlag c = (HvJvmCustomFlag)compound;
                IMatchResult bs = new MatchResult(true);
                r = MinusPropMatcher.MatchCompound(c.Minus);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                r = NamePropMatcher.MatchCompound(c.Name);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvJvmCustomFlag)) yield break;

                HvJvmCustomFlag c = (HvJvmCustomFlag) compound;

                // Yields each Name candidate found under each Minus candidate; with 2 and 3
                // candidates respectively that is up to 6 results, in Minus-major order.
                foreach (var r0 in MinusPropMatcher.MultiMatchCompound(c.Minus, bs, ctxt)){
                    bs = r0;
                    foreach (var r1 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt)){
                        bs = r1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes text of the form (HvJvmCustomFlag _: ((@`_.Minus` :M)&amp;(@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvJvmCustomFlag _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.Minus` :"); MinusPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvJvmFlagListExpr through a sequence matcher applied to its Flags list rather
        /// than a single-value matcher.
        /// </summary>
        public class HvJvmFlagListExprMatcher : BaseTypeMatcher {
#nullable disable
            private ISeqMatcher<IHvJvmFlag> FlagsPropMatcher;

            public HvJvmFlagListExprMatcher(ISeqMatcher<IHvJvmFlag> FlagsPropMatcher) {
                this.FlagsPropMatcher = FlagsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvJvmFlagListExpr)) return MatchResult.Fail;
                IMatchResult r;

                HvJvmFlagListExpr c = (HvJvmFlagListExpr)compound;
                IMatchResult bs = new MatchResult(true);
                // Index 0 makes the sequence matcher start at the first flag in the list; its
                // result is the only one combined into bs.
                r = FlagsPropMatcher.Match(0,c.Flags);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvJvmFlagListExpr)) yield break;

                HvJvmFlagListExpr c = (HvJvmFlagListExpr) compound;

                // Each way the sequence matcher can match the list from index 0 becomes one
                // yielded result, with no further filtering here.
                foreach (var r0 in FlagsPropMatcher.MultiMatch(0, c.Flags, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            /// <summary>
            /// The sequence matcher appends its own pattern text inside the single @`_.Flags`
            /// group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvJvmFlagListExpr _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.Flags` :"); FlagsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvAlterProcedureStart by its Procedure property alone.
        /// </summary>
        public class HvAlterProcedureStartMatcher : BaseTypeMatcher {
#nullable disable
            private IMatcher ProcedurePropMatcher;

            public HvAlterProcedureStartMatcher(IMatcher ProcedurePropMatcher) {
                this.ProcedurePropMatcher = ProcedurePropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvAlterProcedureStart)) return MatchResult.Fail;
                IMatchResult r;

                HvAlterProcedureStart c = (HvAlterProcedureStart)compound;
                IMatchResult bs = new MatchResult(true);
                // Procedure goes to MatchAtom rather than MatchCompound, so the child matcher
                // receives it through its atom path.
                r = ProcedurePropMatcher.MatchAtom(c.Procedure);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvAlterProcedureStart)) yield break;

                HvAlterProcedureStart c = (HvAlterProcedureStart) compound;

                // The backtracking path also uses the atom form, MultiMatchAtom, so both paths
                // treat Procedure the same way.
                foreach (var r0 in ProcedurePropMatcher.MultiMatchAtom(c.Procedure, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvAlterProcedureStart _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.Procedure` :"); ProcedurePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvCreateProcedureStart, whose optional OrReplace property is checked before
        /// the required Procedure.
        /// </summary>
        public class HvCreateProcedureStartMatcher : BaseTypeMatcher {
#nullable disable
            /// <summary>
            /// Specified says whether the pattern expects OrReplace to be present; the inner
            /// Matcher is used only when both the pattern and the node have a value.
            /// </summary>
            private OptionMatcher OrReplacePropMatcher;
            private IMatcher ProcedurePropMatcher;

            public HvCreateProcedureStartMatcher(OptionMatcher OrReplacePropMatcher, IMatcher ProcedurePropMatcher) {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.ProcedurePropMatcher = ProcedurePropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvCreateProcedureStart)) return MatchResult.Fail;
                IMatchResult r;

                HvCreateProcedureStart c = (HvCreateProcedureStart)compound;
                IMatchResult bs = new MatchResult(true);
                // Presence must agree: both present lets the inner matcher decide, both absent is
                // an automatic success, and a mismatch fails at once. Example: a node with no
                // OrReplace against a matcher with Specified true reaches the else branch and
                // returns MatchResult.Fail without looking at Procedure.
                if (c.OrReplace.HasValue && OrReplacePropMatcher.Specified) {
                    r = OrReplacePropMatcher.Matcher.MatchCompound(c.OrReplace.Value);
                } else if (!c.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
                    r = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                r = ProcedurePropMatcher.MatchAtom(c.Procedure);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvCreateProcedureStart)) yield break;

                HvCreateProcedureStart c = (HvCreateProcedureStart) compound;

                IEnumerable<IMatchResult> r0s;
                // Chooses the candidate sequence for OrReplace by the same three presence cases as
                // Match, so both paths accept and reject the same nodes.
                if (c.OrReplace.HasValue && OrReplacePropMatcher.Specified) {
                    r0s = OrReplacePropMatcher.Matcher.MultiMatchCompound(c.OrReplace.Value, bs, ctxt);
                } else if (!c.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
                    // With both sides absent, the incoming bindings pass through unchanged so the
                    // Procedure loop below still runs with them.
                    r0s = MatchResult.SingleElementSequence(bs); 
                } else {
                    // A presence mismatch yields nothing, the backtracking counterpart of
                    // returning Fail in Match.
                    yield break;
                }
                foreach (var r0 in r0s){
                    bs = r0;
                    foreach (var r1 in ProcedurePropMatcher.MultiMatchAtom(c.Procedure, bs, ctxt)){
                        bs = r1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// OrReplacePropMatcher writes its own pattern here whether or not it is Specified,
            /// giving (HvCreateProcedureStart _: ((@`_.OrReplace` :O)&amp;(@`_.Procedure` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvCreateProcedureStart _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.OrReplace` :"); OrReplacePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Procedure` :"); ProcedurePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvReplaceProcedureStart by its Procedure property, following the same
        /// atom-based path as the alter variant.
        /// </summary>
        public class HvReplaceProcedureStartMatcher : BaseTypeMatcher {
#nullable disable
            private IMatcher ProcedurePropMatcher;

            public HvReplaceProcedureStartMatcher(IMatcher ProcedurePropMatcher) {
                this.ProcedurePropMatcher = ProcedurePropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvReplaceProcedureStart)) return MatchResult.Fail;
                IMatchResult r;

                HvReplaceProcedureStart c = (HvReplaceProcedureStart)compound;
                IMatchResult bs = new MatchResult(true);
                // Only Procedure is examined, so two such nodes differing in nothing but other
                // properties match alike.
                r = ProcedurePropMatcher.MatchAtom(c.Procedure);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvReplaceProcedureStart)) yield break;

                HvReplaceProcedureStart c = (HvReplaceProcedureStart) compound;

                foreach (var r0 in ProcedurePropMatcher.MultiMatchAtom(c.Procedure, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvReplaceProcedureStart _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.Procedure` :"); ProcedurePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvArrayType by delegating to one child matcher for its DataTypeArray
        /// property, which is matched as a compound node.
        /// </summary>
        public class HvArrayTypeMatcher : BaseTypeMatcher {
#nullable disable
            private IMatcher DataTypeArrayPropMatcher;

            public HvArrayTypeMatcher(IMatcher DataTypeArrayPropMatcher) {
                this.DataTypeArrayPropMatcher = DataTypeArrayPropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvArrayType)) return MatchResult.Fail;
                IMatchResult r;

                HvArrayType c = (HvArrayType)compound;
                IMatchResult bs = new MatchResult(true);
                r = DataTypeArrayPropMatcher.MatchCompound(c.DataTypeArray);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvArrayType)) yield break;

                HvArrayType c = (HvArrayType) compound;

                // Each result the DataTypeArray matcher yields under the caller's bindings is
                // passed straight through.
                foreach (var r0 in DataTypeArrayPropMatcher.MultiMatchCompound(c.DataTypeArray, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvArrayType _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.DataTypeArray` :"); DataTypeArrayPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvDataTypeArray by running a sequence matcher over its Types list of
        /// SqlDataType values.
        /// </summary>
        public class HvDataTypeArrayMatcher : BaseTypeMatcher {
#nullable disable
            private ISeqMatcher<SqlDataType> TypesPropMatcher;

            public HvDataTypeArrayMatcher(ISeqMatcher<SqlDataType> TypesPropMatcher) {
                this.TypesPropMatcher = TypesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvDataTypeArray)) return MatchResult.Fail;
                IMatchResult r;

                HvDataTypeArray c = (HvDataTypeArray)compound;
                IMatchResult bs = new MatchResult(true);
                // The sequence matcher starts at index 0, so the pattern is applied from the first
                // element type onward.
                r = TypesPropMatcher.Match(0,c.Types);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvDataTypeArray)) yield break;

                HvDataTypeArray c = (HvDataTypeArray) compound;

                // Every way the sequence matcher accepts the Types list from index 0 yields one
                // result, which is how several element-type alternatives reach the caller.
                foreach (var r0 in TypesPropMatcher.MultiMatch(0, c.Types, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvDataTypeArray _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.Types` :"); TypesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvMapType; like the array and union matchers it reads only the DataTypeArray
        /// property, so these three differ only in the node type they accept and the name written
        /// into the pattern.
        /// </summary>
        public class HvMapTypeMatcher : BaseTypeMatcher {
#nullable disable
            private IMatcher DataTypeArrayPropMatcher;

            public HvMapTypeMatcher(IMatcher DataTypeArrayPropMatcher) {
                this.DataTypeArrayPropMatcher = DataTypeArrayPropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvMapType)) return MatchResult.Fail;
                IMatchResult r;

                HvMapType c = (HvMapType)compound;
                IMatchResult bs = new MatchResult(true);
                r = DataTypeArrayPropMatcher.MatchCompound(c.DataTypeArray);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvMapType)) yield break;

                HvMapType c = (HvMapType) compound;

                foreach (var r0 in DataTypeArrayPropMatcher.MultiMatchCompound(c.DataTypeArray, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvMapType _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.DataTypeArray` :"); DataTypeArrayPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        /// <summary>
        /// Matches an HvUniontypeType through its DataTypeArray property; a node of another type,
        /// such as HvMapType, fails the type check even if its DataTypeArray would match.
        /// </summary>
        public class HvUniontypeTypeMatcher : BaseTypeMatcher {
#nullable disable
            private IMatcher DataTypeArrayPropMatcher;

            public HvUniontypeTypeMatcher(IMatcher DataTypeArrayPropMatcher) {
                this.DataTypeArrayPropMatcher = DataTypeArrayPropMatcher;
            }

            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvUniontypeType)) return MatchResult.Fail;
                IMatchResult r;

                HvUniontypeType c = (HvUniontypeType)compound;
                IMatchResult bs = new MatchResult(true);
                r = DataTypeArrayPropMatcher.MatchCompound(c.DataTypeArray);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
                
                IMatchResult bs = currBs;

                if (!(compound is HvUniontypeType)) yield break;

                HvUniontypeType c = (HvUniontypeType) compound;

                foreach (var r0 in DataTypeArrayPropMatcher.MultiMatchCompound(c.DataTypeArray, bs, ctxt)){
                    bs = r0;
                    yield return bs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                    builder.Append("HvUniontypeType _");
                    builder.Append(": (");
                        builder.Append("(");
                        builder.Append("@`_.DataTypeArray` :"); DataTypeArrayPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
#nullable restore
        }
        public partial class HvColumnNameMatcher : BaseTypeMatcher {
#nullable disable
            /// <summary>
            /// Name is required; Comment is optional and governed by CommentPropMatcher.Specified,
            /// as OrReplace is for procedure starts.
            /// </summary>
            private IMatcher NamePropMatcher;
            private OptionMatcher CommentPropMatcher;

            public HvColumnNameMatcher(IMatcher NamePropMatcher, OptionMatcher CommentPropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
                this.CommentPropMatcher = CommentPropMatcher;
            }

            /// <summary>
            /// Name is matched first and must succeed; only then is Comment's presence compared
            /// with the pattern. Example: a column with a Comment against a matcher whose
            /// CommentPropMatcher is not Specified passes Name but then returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound){
                

                if (!(compound is HvColumnName)) return MatchResult.Fail;
                IMatchResult r;

                HvColumnName c = (HvColumnName)compound;
                IMatchResult bs = new MatchResult(true);
                r = NamePropMatcher.MatchCompound(c.Name);
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                // Both present delegates to the inner matcher, both absent succeeds without adding
                // bindings, and any mismatch fails.
                if (c.Comment.HasValue && CommentPropMatcher.Specified) {
                    r = CommentPropMatcher.Matcher.MatchCompound(c.Comment.Value);
                } else if (!c.Comment.HasValue && !CommentPropMatcher.Specified) {
                    r = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                if (!r.Success) return  r;
                bs = bs.Combine(r);
                return bs;
            }
#nullable restore
        }
    }

}

#pragma warning restore CS1591
