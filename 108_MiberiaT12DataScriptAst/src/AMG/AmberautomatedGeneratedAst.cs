/*
 * Matches syntax-tree nodes of several script node types against a tree of per-property
 * sub-matchers, and writes that tree out as pattern text. Each nested matcher takes one
 * sub-matcher per node property through its constructor. Match checks the node's type, then tests
 * each property in declaration order and stops at the first failure. MultiMatchCompound lists
 * every way the properties can match together, passing a binding result from one property's
 * matcher into the next. Optional properties go through OptionMatcher, where a present value needs
 * a specified matcher and an absent value needs an unspecified one; GenerateMatchinePattern writes
 * the properties in the same order the match methods use.
 */
namespace Miberia.T12Data.Script.Ast.AMG {
using System.Linq;
using System.Text;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Miberia.T12Data.Sql.Ast.AMG;
using Miberia.AnsiSql.AST.AMG;
    public /**
		@abstract

		@notTerminal
		matcher class
		*/abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        
        /**
		@match: TdsMLErrorTablesNames

		@class: TdsMLErrorTablesNamesMatcher
		@baseType: BaseTypeMatcher
		*/
        public partial class TdsMLErrorTablesNamesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Keeps the sub-matchers for TableName01 and TableName02. Match, MultiMatchCompound
            /// and GenerateMatchinePattern all read them, so both must be supplied here before any
            /// match or pattern call.
            /// </summary>
            public TdsMLErrorTablesNamesMatcher(Zenletia.Common.Tools.Matching.IMatcher TableName01PropMatcher, Zenletia.Common.Tools.Matching.IMatcher TableName02PropMatcher) {
                this.TableName01PropMatcher = TableName01PropMatcher;
                this.TableName02PropMatcher = TableName02PropMatcher;
            }
            
            /// <summary>
            /// A node of any other type gets MatchResult.Fail. For a TdsMLErrorTablesNames node the
            /// result starts as a success and takes in each property's result through Combine:
            /// TableName01 first, then TableName02.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLErrorTablesNames)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLErrorTablesNames ct = ((TdsMLErrorTablesNames)(compound));
                    // Starts from a plain success so that the Combine calls below have a result to
                    // fold each property's result into.
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    innerResult = this.TableName01PropMatcher.MatchCompound(ct.TableName01);
                    // On failure the property's own result is returned instead of
                    // MatchResult.Fail, so the caller gets exactly what the sub-matcher reported,
                    // and TableName02 is never examined.
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    // TableName02 is reached only when TableName01 succeeded, so the combined
                    // result always reflects both properties in this order.
                    innerResult = this.TableName02PropMatcher.MatchCompound(ct.TableName02);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            /// <summary>
            /// Lazily yields every combined binding. For each result the TableName01 matcher yields
            /// from the incoming currBs, the TableName02 matcher runs from that result, and each of
            /// its results is yielded. For example, 2 results for the first property and 3 for the
            /// second from each of them give 6 yielded results. A node of another type yields none.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // copyCurrBs holds the binding handed to the next inner matcher. It is overwritten
                // with each outer result before the inner call, so every inner enumeration starts
                // from the binding that produced it.
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLErrorTablesNames)) {
                    TdsMLErrorTablesNames ct = ((TdsMLErrorTablesNames)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs03 in this.TableName01PropMatcher.MultiMatchCompound(ct.TableName01, copyCurrBs, ctxt)) {
                        copyCurrBs = currBs03;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs02 in this.TableName02PropMatcher.MultiMatchCompound(ct.TableName02, copyCurrBs, ctxt)) {
                            copyCurrBs = currBs02;
                            yield return copyCurrBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TdsMLErrorTablesNames _: ((@`_.TableName01` :A)&amp;(@`_.TableName02`
            /// :B)))", where A and B are the texts the two sub-matchers append. The parts are
            /// joined with &amp; in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLErrorTablesNames _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName01` :");
                this.TableName01PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName02` :");
                this.TableName02PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLExit

		@class: TdsMLExitMatcher
		@baseType: BaseTypeMatcher
		*/
        public class TdsMLExitMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Sub-matcher for the ExitKeyword atom. The property is required, so a failure here
            /// fails the node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher;
            
            /// <summary>
            /// Sub-matcher for the Name atom, also required and checked right after ExitKeyword.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            /// <summary>
            /// Wraps the matcher for the optional Text property. Its Specified flag says whether
            /// the pattern expects Text to be present at all.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher;
            
            /// <summary>
            /// Takes one matcher per property in the order ExitKeyword, Name, Text, the same order
            /// both match methods check them.
            /// </summary>
            public TdsMLExitMatcher(Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher) {
                this.ExitKeywordPropMatcher = ExitKeywordPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.TextPropMatcher = TextPropMatcher;
            }
            
            /// <summary>
            /// ExitKeyword and Name are atoms and go through MatchAtom, while Text holds a compound
            /// and goes through MatchCompound on its wrapped matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLExit)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLExit ct = ((TdsMLExit)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    innerResult = this.ExitKeywordPropMatcher.MatchAtom(ct.ExitKeyword);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    innerResult = this.NamePropMatcher.MatchAtom(ct.Name);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    // Presence rule for an optional property. If Text is present and the matcher
                    // is specified, the wrapped matcher decides. If Text is absent and the matcher
                    // is unspecified, the check succeeds. Either mismatch fails the node, for
                    // example a Text value when the pattern has no Text part.
                    if ((ct.Text.HasValue && this.TextPropMatcher.Specified)) {
                        innerResult = this.TextPropMatcher.Matcher.MatchCompound(ct.Text.Value);
                    }
                    else if ((false == ct.Text.HasValue && false == this.TextPropMatcher.Specified)) {
                        // A fresh success is combined here, so an absent Text that the pattern did
                        // not ask for adds nothing but a plain success.
                        innerResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        // The mismatch case uses MatchResult.Fail, unlike the required properties
                        // above, which pass on their sub-matcher's own failure.
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            /// <summary>
            /// Runs three nested stages: ExitKeyword results feed Name, and each Name result feeds
            /// the Text stage. Every binding that gets through all three is yielded, and a node of
            /// another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLExit)) {
                    TdsMLExit ct = ((TdsMLExit)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs04 in this.ExitKeywordPropMatcher.MultiMatchAtom(ct.ExitKeyword, copyCurrBs, ctxt)) {
                        copyCurrBs = currBs04;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs03 in this.NamePropMatcher.MultiMatchAtom(ct.Name, copyCurrBs, ctxt)) {
                            copyCurrBs = currBs03;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> innerSequence;
                            // The branch taken depends only on the node and the matcher, never on
                            // the current binding, so it is the same on every pass. In the
                            // mismatch case, yield break therefore ends the sequence before
                            // anything has been yielded.
                            if ((ct.Text.HasValue && this.TextPropMatcher.Specified)) {
                                innerSequence = this.TextPropMatcher.Matcher.MultiMatchCompound(ct.Text.Value, copyCurrBs, ctxt);
                            }
                            else if ((false == ct.Text.HasValue && false == this.TextPropMatcher.Specified)) {
                                // When both sides are absent, the binding is passed through
                                // unchanged as a one-element sequence, so each upstream binding
                                // still gives one result.
                                innerSequence = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(copyCurrBs);
                            }
                            else {
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs02 in innerSequence) {
                                copyCurrBs = currBs02;
                                yield return copyCurrBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the three property parts joined by &amp;, e.g. "(TdsMLExit _:
            /// ((@`_.ExitKeyword` :E)&amp;(@`_.Name` :N)&amp;(@`_.Text` :T)))". The Text part is
            /// written by the OptionMatcher itself, not by its wrapped matcher, and it is called
            /// whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLExit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExitKeyword` :");
                this.ExitKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                this.TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLField

		@class: TdsMLFieldMatcher
		@baseType: BaseTypeMatcher
		*/
        public class TdsMLFieldMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Optional atom matcher for Point, the first property checked. Its Specified flag must
            /// agree with whether the node has a Point.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            /// <summary>
            /// Required atom matcher for FieldName.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher;
            
            /// <summary>
            /// Required compound matcher for FieldStatement.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FieldStatementPropMatcher;

            /// <summary>
            /// Optional compound matcher for NullIfExpr, checked under the same presence rule as
            /// Point.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher NullIfExprPropMatcher;

            /// <summary>
            /// Optional compound matcher for DropStatement, the last property checked.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DropStatementPropMatcher;
            
            /// <summary>
            /// Parameters follow the match order: Point, FieldName, FieldStatement, NullIfExpr,
            /// DropStatement.
            /// </summary>
            public TdsMLFieldMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FieldStatementPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullIfExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DropStatementPropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
                this.FieldNamePropMatcher = FieldNamePropMatcher;
                this.FieldStatementPropMatcher = FieldStatementPropMatcher;
                this.NullIfExprPropMatcher = NullIfExprPropMatcher;
                this.DropStatementPropMatcher = DropStatementPropMatcher;
            }
            
            /// <summary>
            /// Checks the five properties in order and stops at the first failure. A mismatch on
            /// Point means FieldName and the later properties are never visited.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLField)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLField ct = ((TdsMLField)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Point is an optional atom. A present value with a specified matcher goes to
                    // MatchAtom on the value; absent with unspecified succeeds; any other
                    // combination fails.
                    if ((ct.Point.HasValue && this.PointPropMatcher.Specified)) {
                        innerResult = this.PointPropMatcher.Matcher.MatchAtom(ct.Point.Value);
                    }
                    else if ((false == ct.Point.HasValue && false == this.PointPropMatcher.Specified)) {
                        innerResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    // FieldName and FieldStatement are required, so their sub-matchers run
                    // unconditionally and pass on their own failure results.
                    innerResult = this.FieldNamePropMatcher.MatchAtom(ct.FieldName);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    innerResult = this.FieldStatementPropMatcher.MatchCompound(ct.FieldStatement);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    // The same presence rule applies to NullIfExpr, but its value is a compound.
                    // For example, a field with NullIfExpr set, checked against a matcher whose
                    // NullIfExpr option is unspecified, lands in the last branch and fails.
                    if ((ct.NullIfExpr.HasValue && this.NullIfExprPropMatcher.Specified)) {
                        innerResult = this.NullIfExprPropMatcher.Matcher.MatchCompound(ct.NullIfExpr.Value);
                    }
                    else if ((false == ct.NullIfExpr.HasValue && false == this.NullIfExprPropMatcher.Specified)) {
                        innerResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    // DropStatement follows the same rule. It is the final check, so reaching the
                    // Combine below means all five properties matched.
                    if ((ct.DropStatement.HasValue && this.DropStatementPropMatcher.Specified)) {
                        innerResult = this.DropStatementPropMatcher.Matcher.MatchCompound(ct.DropStatement.Value);
                    }
                    else if ((false == ct.DropStatement.HasValue && false == this.DropStatementPropMatcher.Specified)) {
                        innerResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            /// <summary>
            /// Five nested stages in property order. Each optional stage either hands off to its
            /// wrapped matcher, passes the current binding through, or ends the whole sequence. For
            /// example, if Point gives 1 binding, FieldName gives 2 from it, and each later stage
            /// gives 1 per input, two results are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLField)) {
                    TdsMLField ct = ((TdsMLField)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> innerSequence;
                    // The Point decision is made before any loop, so a presence mismatch yields
                    // nothing and no other property matcher runs.
                    if ((ct.Point.HasValue && this.PointPropMatcher.Specified)) {
                        innerSequence = this.PointPropMatcher.Matcher.MultiMatchAtom(ct.Point.Value, copyCurrBs, ctxt);
                    }
                    else if ((false == ct.Point.HasValue && false == this.PointPropMatcher.Specified)) {
                        innerSequence = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(copyCurrBs);
                    }
                    else {
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs04 in innerSequence) {
                        copyCurrBs = currBs04;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs03 in this.FieldNamePropMatcher.MultiMatchAtom(ct.FieldName, copyCurrBs, ctxt)) {
                            copyCurrBs = currBs03;
                            // FieldStatement is a required compound, listed from each binding that
                            // FieldName produced.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs02 in this.FieldStatementPropMatcher.MultiMatchCompound(ct.FieldStatement, copyCurrBs, ctxt)) {
                                copyCurrBs = currBs02;
                                IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> innerSequence0;
                                // This decision is fixed per node, as for Point. A mismatch can
                                // only be met before the first yield, so yield break gives an
                                // empty sequence rather than cutting off results already produced.
                                if ((ct.NullIfExpr.HasValue && this.NullIfExprPropMatcher.Specified)) {
                                    innerSequence0 = this.NullIfExprPropMatcher.Matcher.MultiMatchCompound(ct.NullIfExpr.Value, copyCurrBs, ctxt);
                                }
                                else if ((false == ct.NullIfExpr.HasValue && false == this.NullIfExprPropMatcher.Specified)) {
                                    innerSequence0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(copyCurrBs);
                                }
                                else {
                                    yield break;
                                }
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs01 in innerSequence0) {
                                    copyCurrBs = currBs01;
                                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> innerSequence1;
                                    // DropStatement is the innermost stage. Each of its results is
                                    // a final binding handed to the caller.
                                    if ((ct.DropStatement.HasValue && this.DropStatementPropMatcher.Specified)) {
                                        innerSequence1 = this.DropStatementPropMatcher.Matcher.MultiMatchCompound(ct.DropStatement.Value, copyCurrBs, ctxt);
                                    }
                                    else if ((false == ct.DropStatement.HasValue && false == this.DropStatementPropMatcher.Specified)) {
                                        innerSequence1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(copyCurrBs);
                                    }
                                    else {
                                        yield break;
                                    }
                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs00 in innerSequence1) {
                                        copyCurrBs = currBs00;
                                        yield return copyCurrBs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes five parenthesised property parts separated by &amp;, in the same order as
            /// Match. Point, NullIfExpr and DropStatement are written by their OptionMatcher
            /// wrappers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLField _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldStatement` :");
                this.FieldStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NullIfExpr` :");
                this.NullIfExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropStatement` :");
                this.DropStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLFieldStatement

		@class: TdsMLFieldStatementMatcher
		@baseType: BaseTypeMatcher
		*/
        public class TdsMLFieldStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Sub-matcher for the StartPosition compound, checked first.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher StartPositionPropMatcher;
            
            /// <summary>
            /// Sub-matcher for the DataType compound, checked after StartPosition succeeds.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
            
            /// <summary>
            /// Takes the matchers in the same order the match methods use them.
            /// </summary>
            public TdsMLFieldStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher StartPositionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher) {
                this.StartPositionPropMatcher = StartPositionPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
            }
            
            /// <summary>
            /// Both properties are required compounds. The first failing property's own result is
            /// returned as is, and a node of another type gets MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLFieldStatement)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLFieldStatement ct = ((TdsMLFieldStatement)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    innerResult = this.StartPositionPropMatcher.MatchCompound(ct.StartPosition);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    innerResult = this.DataTypePropMatcher.MatchCompound(ct.DataType);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            /// <summary>
            /// Each StartPosition binding seeds a DataType enumeration, and all of its results are
            /// yielded. The total is the sum, over StartPosition results, of the DataType results
            /// each one produces.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLFieldStatement)) {
                    TdsMLFieldStatement ct = ((TdsMLFieldStatement)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs02 in this.StartPositionPropMatcher.MultiMatchCompound(ct.StartPosition, copyCurrBs, ctxt)) {
                        copyCurrBs = currBs02;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs01 in this.DataTypePropMatcher.MultiMatchCompound(ct.DataType, copyCurrBs, ctxt)) {
                            copyCurrBs = currBs01;
                            yield return copyCurrBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TdsMLFieldStatement _: ((@`_.StartPosition` :S)&amp;(@`_.DataType` :D)))",
            /// where S and D come from the sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLFieldStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartPosition` :");
                this.StartPositionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLFiller

		@class: TdsMLFillerMatcher
		@baseType: BaseTypeMatcher
		*/
        public class TdsMLFillerMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// The only sub-matcher, applied to the Filler compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FillerPropMatcher;
            
            public TdsMLFillerMatcher(Zenletia.Common.Tools.Matching.IMatcher FillerPropMatcher) {
                this.FillerPropMatcher = FillerPropMatcher;
            }
            
            /// <summary>
            /// With one property, the node matches exactly when the type check passes and the
            /// Filler matcher succeeds. That matcher's result is combined into a fresh success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLFiller)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLFiller ct = ((TdsMLFiller)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A failing Filler result is returned directly, so the caller sees the
                    // sub-matcher's own failure.
                    innerResult = this.FillerPropMatcher.MatchCompound(ct.Filler);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLFiller)) {
                    TdsMLFiller ct = ((TdsMLFiller)(compound));
                    // Yields each binding the Filler matcher produces from currBs. A node of
                    // another type yields nothing.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs01 in this.FillerPropMatcher.MultiMatchCompound(ct.Filler, copyCurrBs, ctxt)) {
                        copyCurrBs = currBs01;
                        yield return copyCurrBs;
                    }
                }
            }
            
            /// <summary>
            /// Pattern text with a single part, e.g. "(TdsMLFiller _: ((@`_.Filler` :F)))", where F
            /// is the text the Filler sub-matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLFiller _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Filler` :");
                this.FillerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLImport

		@class: TdsMLImportMatcher
		@baseType: BaseTypeMatcher
		*/
        public class TdsMLImportMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Sub-matcher for the CommonImport compound, the node's only property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher CommonImportPropMatcher;
            
            public TdsMLImportMatcher(Zenletia.Common.Tools.Matching.IMatcher CommonImportPropMatcher) {
                this.CommonImportPropMatcher = CommonImportPropMatcher;
            }
            
            /// <summary>
            /// A node of another type gets MatchResult.Fail. Otherwise a failing CommonImport
            /// result is returned directly, and a success is combined into the starting success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLImport)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLImport ct = ((TdsMLImport)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    innerResult = this.CommonImportPropMatcher.MatchCompound(ct.CommonImport);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            /// <summary>
            /// Single stage: every CommonImport binding built from currBs is yielded in the order
            /// the sub-matcher produces it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLImport)) {
                    TdsMLImport ct = ((TdsMLImport)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs01 in this.CommonImportPropMatcher.MultiMatchCompound(ct.CommonImport, copyCurrBs, ctxt)) {
                        copyCurrBs = currBs01;
                        yield return copyCurrBs;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TdsMLImport _: ((@`_.CommonImport` :C)))", with C appended by the
            /// CommonImport sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLImport _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CommonImport` :");
                this.CommonImportPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLLayout

		@class: TdsMLLayoutMatcher
		@baseType: BaseTypeMatcher
		*/
        public class TdsMLLayoutMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Optional atom matcher for Point, checked first.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            /// <summary>
            /// Required atom matcher for Layoutname.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LayoutnamePropMatcher;

            /// <summary>
            /// Optional compound matcher for Indicators, checked last.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IndicatorsPropMatcher;
            
            /// <summary>
            /// Takes the matchers in the order Point, Layoutname, Indicators, matching the check
            /// order.
            /// </summary>
            public TdsMLLayoutMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.IMatcher LayoutnamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IndicatorsPropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
                this.LayoutnamePropMatcher = LayoutnamePropMatcher;
                this.IndicatorsPropMatcher = IndicatorsPropMatcher;
            }
            
            /// <summary>
            /// Checks Point, Layoutname and Indicators in order. The two optional properties follow
            /// the presence rule, and Layoutname passes on its own failure result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLLayout)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLLayout ct = ((TdsMLLayout)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Example: a layout with no Point value, against a matcher whose Point option
                    // is unspecified, takes the second branch and goes on to Layoutname.
                    if ((ct.Point.HasValue && this.PointPropMatcher.Specified)) {
                        innerResult = this.PointPropMatcher.Matcher.MatchAtom(ct.Point.Value);
                    }
                    else if ((false == ct.Point.HasValue && false == this.PointPropMatcher.Specified)) {
                        innerResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    innerResult = this.LayoutnamePropMatcher.MatchAtom(ct.Layoutname);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                    // An Indicators value the pattern did not ask for, or a missing one the
                    // pattern expects, fails the node in the last branch.
                    if ((ct.Indicators.HasValue && this.IndicatorsPropMatcher.Specified)) {
                        innerResult = this.IndicatorsPropMatcher.Matcher.MatchCompound(ct.Indicators.Value);
                    }
                    else if ((false == ct.Indicators.HasValue && false == this.IndicatorsPropMatcher.Specified)) {
                        innerResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
            
            /// <summary>
            /// Three nested stages. Point is decided once before looping, and Indicators is decided
            /// inside the loops but is fixed for a given node and matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult copyCurrBs = currBs;
                if ((compound is TdsMLLayout)) {
                    TdsMLLayout ct = ((TdsMLLayout)(compound));
                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> innerSequence;
                    if ((ct.Point.HasValue && this.PointPropMatcher.Specified)) {
                        innerSequence = this.PointPropMatcher.Matcher.MultiMatchAtom(ct.Point.Value, copyCurrBs, ctxt);
                    }
                    else if ((false == ct.Point.HasValue && false == this.PointPropMatcher.Specified)) {
                        innerSequence = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(copyCurrBs);
                    }
                    else {
                        // Nothing has been yielded yet, so a Point presence mismatch leaves the
                        // sequence empty.
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs02 in innerSequence) {
                        copyCurrBs = currBs02;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs01 in this.LayoutnamePropMatcher.MultiMatchAtom(ct.Layoutname, copyCurrBs, ctxt)) {
                            copyCurrBs = currBs01;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> innerSequence0;
                            if ((ct.Indicators.HasValue && this.IndicatorsPropMatcher.Specified)) {
                                innerSequence0 = this.IndicatorsPropMatcher.Matcher.MultiMatchCompound(ct.Indicators.Value, copyCurrBs, ctxt);
                            }
                            else if ((false == ct.Indicators.HasValue && false == this.IndicatorsPropMatcher.Specified)) {
                                innerSequence0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(copyCurrBs);
                            }
                            else {
                                // Reached at most on the first pass, before any yield, because the
                                // Indicators condition never changes between passes.
                                yield break;
                            }
                            // Each Indicators binding, or the passed-through binding when
                            // Indicators is absent and not expected, is a final result.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult currBs00 in innerSequence0) {
                                copyCurrBs = currBs00;
                                yield return copyCurrBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(TdsMLLayout _: ((@`_.Point` :P)&amp;(@`_.Layoutname`
            /// :L)&amp;(@`_.Indicators` :I)))". The Point and Indicators parts come from the
            /// OptionMatcher wrappers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsMLLayout _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Layoutname` :");
                this.LayoutnamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Indicators` :");
                this.IndicatorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    
        /**
		@match: TdsMLLeadingOrTrailing

		@class: TdsMLLeadingOrTrailingMatcher
		@baseType: BaseTypeMatcher
		*/
        public partial class TdsMLLeadingOrTrailingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// Sub-matcher for the LeadingOrTrailingKeyword atom, the only property this matcher
            /// checks.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LeadingOrTrailingKeywordPropMatcher;
            
            public TdsMLLeadingOrTrailingMatcher(Zenletia.Common.Tools.Matching.IMatcher LeadingOrTrailingKeywordPropMatcher) {
                this.LeadingOrTrailingKeywordPropMatcher = LeadingOrTrailingKeywordPropMatcher;
            }
            
            /// <summary>
            /// Succeeds only for a TdsMLLeadingOrTrailing node whose keyword atom matches. A
            /// failing keyword result is returned as is, and any other node type gets
            /// MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult myResult;
                if ((compound is TdsMLLeadingOrTrailing)) {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    TdsMLLeadingOrTrailing ct = ((TdsMLLeadingOrTrailing)(compound));
                    myResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    innerResult = this.LeadingOrTrailingKeywordPropMatcher.MatchAtom(ct.LeadingOrTrailingKeyword);
                    if ((false == innerResult.Success)) {
                        return innerResult;
                    }
                    myResult = myResult.Combine(innerResult);
                }
                else {
                    myResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return myResult;
            }
        }
    }
}
