namespace Miberia.DB2.Sql.Ast.AMG {

    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        public partial class Db2SetVariableMatcher : BaseTypeMatcher {

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                // A node of any other type fails outright, without any field being consulted.
                if ((compound is Db2SetVariable)) {
                    IMatchResult fieldResult;
                    Db2SetVariable typedNode = ((Db2SetVariable)(compound));
                    result = new MatchResult(true);
                    // The sequence matcher starts at index 0, so the pattern is applied from the
                    // first element of Elements.
                    fieldResult = this.ElementsPropMatcher.Match(0, typedNode.Elements);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                // A node of another type yields an empty sequence. That is how "no match" is
                // reported here, unlike Match, which returns MatchResult.Fail.
                if ((compound is Db2SetVariable)) {
                    Db2SetVariable typedNode = ((Db2SetVariable)(compound));
                    foreach (IMatchResult fieldResult in this.ElementsPropMatcher.MultiMatch(0, typedNode.Elements, currResult, ctxt)) {
                        currResult = fieldResult;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// This writes the pattern as "(Db2SetVariable _: ((@`_.Elements`
            /// :&lt;sub-pattern&gt;)))". The three closing parentheses balance the three opened
            /// before the field, so they must change together.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2SetVariable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches one assignment element by testing its LeftValue and RightValue
        /// sub-matchers, which are supplied through the constructor.
        /// </summary>
        public class Db2SetVariableElementMatcher : BaseTypeMatcher {

            private IMatcher LeftValuePropMatcher;

            private IMatcher RightValuePropMatcher;

            public Db2SetVariableElementMatcher(IMatcher LeftValuePropMatcher, IMatcher RightValuePropMatcher) {
                this.LeftValuePropMatcher = LeftValuePropMatcher;
                this.RightValuePropMatcher = RightValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2SetVariableElement)) {
                    IMatchResult fieldResult;
                    Db2SetVariableElement typedNode = ((Db2SetVariableElement)(compound));
                    result = new MatchResult(true);
                    // Match stops at the first field that fails and returns that field's own
                    // result, not MatchResult.Fail. Later fields are not evaluated.
                    fieldResult = this.LeftValuePropMatcher.MatchCompound(typedNode.LeftValue);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                    // RightValue is checked against a fresh matcher call, not against the bindings
                    // from LeftValue. Only Combine merges the two, so any consistency between them
                    // depends on Combine.
                    fieldResult = this.RightValuePropMatcher.MatchCompound(typedNode.RightValue);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2SetVariableElement)) {
                    Db2SetVariableElement typedNode = ((Db2SetVariableElement)(compound));
                    // The fields are matched in declaration order, and each inner matcher receives
                    // the bindings produced by the outer one. A variable bound in LeftValue
                    // therefore constrains RightValue. Every combination is yielded: for example,
                    // 2 LeftValue results each extended by 3 RightValue results give up to 6
                    // results.
                    foreach (IMatchResult fieldResult in this.LeftValuePropMatcher.MultiMatchCompound(typedNode.LeftValue, currResult, ctxt)) {
                        currResult = fieldResult;
                        foreach (IMatchResult fieldResult1 in this.RightValuePropMatcher.MultiMatchCompound(typedNode.RightValue, currResult, ctxt)) {
                            currResult = fieldResult1;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Field clauses are written in declaration order and joined with "&amp;". For example:
            /// "(Db2SetVariableElement _: ((@`_.LeftValue` :L)&amp;(@`_.RightValue` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2SetVariableElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeftValue` :");
                this.LeftValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightValue` :");
                this.RightValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches a Db2Autoresize node by its Keyword atom alone.
        /// </summary>
        public class Db2AutoresizeMatcher : BaseTypeMatcher {

            private IMatcher KeywordPropMatcher;

            public Db2AutoresizeMatcher(IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2Autoresize)) {
                    IMatchResult fieldResult;
                    Db2Autoresize typedNode = ((Db2Autoresize)(compound));
                    result = new MatchResult(true);
                    // Keyword is an atom, so MatchAtom is used here. The compound fields of other
                    // nodes go through MatchCompound.
                    fieldResult = this.KeywordPropMatcher.MatchAtom(typedNode.Keyword);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2Autoresize)) {
                    Db2Autoresize typedNode = ((Db2Autoresize)(compound));
                    foreach (IMatchResult fieldResult in this.KeywordPropMatcher.MultiMatchAtom(typedNode.Keyword, currResult, ctxt)) {
                        currResult = fieldResult;
                        yield return currResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2Autoresize _");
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
        /// This matches a buffer pool node by its BufferPoolName alone.
        /// </summary>
        public class Db2BufferPoolMatcher : BaseTypeMatcher {

            private IMatcher BufferPoolNamePropMatcher;

            public Db2BufferPoolMatcher(IMatcher BufferPoolNamePropMatcher) {
                this.BufferPoolNamePropMatcher = BufferPoolNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2BufferPool)) {
                    IMatchResult fieldResult;
                    Db2BufferPool typedNode = ((Db2BufferPool)(compound));
                    result = new MatchResult(true);
                    fieldResult = this.BufferPoolNamePropMatcher.MatchCompound(typedNode.BufferPoolName);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2BufferPool)) {
                    Db2BufferPool typedNode = ((Db2BufferPool)(compound));
                    foreach (IMatchResult fieldResult in this.BufferPoolNamePropMatcher.MultiMatchCompound(typedNode.BufferPoolName, currResult, ctxt)) {
                        currResult = fieldResult;
                        yield return currResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2BufferPool _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BufferPoolName` :");
                this.BufferPoolNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches a container clause by applying a sequence matcher to its Containers list.
        /// </summary>
        public class Db2ContainerClauseMatcher : BaseTypeMatcher {

            private ISeqMatcher<Db2ContainerItem> ContainersPropMatcher;

            public Db2ContainerClauseMatcher(ISeqMatcher<Db2ContainerItem> ContainersPropMatcher) {
                this.ContainersPropMatcher = ContainersPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2ContainerClause)) {
                    IMatchResult fieldResult;
                    Db2ContainerClause typedNode = ((Db2ContainerClause)(compound));
                    result = new MatchResult(true);
                    // This matches the Containers list starting from index 0. An empty list is
                    // handed to the sequence matcher like any other list.
                    fieldResult = this.ContainersPropMatcher.Match(0, typedNode.Containers);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2ContainerClause)) {
                    Db2ContainerClause typedNode = ((Db2ContainerClause)(compound));
                    foreach (IMatchResult fieldResult in this.ContainersPropMatcher.MultiMatch(0, typedNode.Containers, currResult, ctxt)) {
                        currResult = fieldResult;
                        yield return currResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2ContainerClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Containers` :");
                this.ContainersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches a single container by its Keyword atom, its ContainerString and its
        /// NumberOfPages. All three must succeed.
        /// </summary>
        public class Db2ContainerItemMatcher : BaseTypeMatcher {

            private IMatcher KeywordPropMatcher;

            private IMatcher ContainerStringPropMatcher;

            private IMatcher NumberOfPagesPropMatcher;

            public Db2ContainerItemMatcher(IMatcher KeywordPropMatcher, IMatcher ContainerStringPropMatcher, IMatcher NumberOfPagesPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ContainerStringPropMatcher = ContainerStringPropMatcher;
                this.NumberOfPagesPropMatcher = NumberOfPagesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2ContainerItem)) {
                    IMatchResult fieldResult;
                    Db2ContainerItem typedNode = ((Db2ContainerItem)(compound));
                    result = new MatchResult(true);
                    fieldResult = this.KeywordPropMatcher.MatchAtom(typedNode.Keyword);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                    fieldResult = this.ContainerStringPropMatcher.MatchCompound(typedNode.ContainerString);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                    fieldResult = this.NumberOfPagesPropMatcher.MatchCompound(typedNode.NumberOfPages);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2ContainerItem)) {
                    Db2ContainerItem typedNode = ((Db2ContainerItem)(compound));
                    // This uses nested enumeration over Keyword, then ContainerString, then
                    // NumberOfPages. The number of results is the product of the alternatives
                    // along each path. If any field yields none for a given prefix, that prefix
                    // contributes nothing.
                    foreach (IMatchResult fieldResult in this.KeywordPropMatcher.MultiMatchAtom(typedNode.Keyword, currResult, ctxt)) {
                        currResult = fieldResult;
                        foreach (IMatchResult fieldResult1 in this.ContainerStringPropMatcher.MultiMatchCompound(typedNode.ContainerString, currResult, ctxt)) {
                            currResult = fieldResult1;
                            foreach (IMatchResult fieldResult2 in this.NumberOfPagesPropMatcher.MultiMatchCompound(typedNode.NumberOfPages, currResult, ctxt)) {
                                currResult = fieldResult2;
                                yield return currResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// These are three field clauses separated by two "&amp;", in the same order in which
            /// Match and MultiMatchCompound visit the fields.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2ContainerItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ContainerString` :");
                this.ContainerStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NumberOfPages` :");
                this.NumberOfPagesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches CREATE TABLESPACE by an optional Mode, the TablespaceName and a sequence of
        /// body options.
        /// </summary>
        public class Db2CreateTablespaceMatcher : BaseTypeMatcher {

            private OptionMatcher ModePropMatcher;

            private IMatcher TablespaceNamePropMatcher;

            private ISeqMatcher<Db2TablespaceBodyOption> TablespaceOptionPropMatcher;

            public Db2CreateTablespaceMatcher(OptionMatcher ModePropMatcher, IMatcher TablespaceNamePropMatcher, ISeqMatcher<Db2TablespaceBodyOption> TablespaceOptionPropMatcher) {
                this.ModePropMatcher = ModePropMatcher;
                this.TablespaceNamePropMatcher = TablespaceNamePropMatcher;
                this.TablespaceOptionPropMatcher = TablespaceOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2CreateTablespace)) {
                    IMatchResult fieldResult;
                    Db2CreateTablespace typedNode = ((Db2CreateTablespace)(compound));
                    result = new MatchResult(true);
                    // An optional field matches under only two conditions. Either the node has a
                    // value and the pattern specifies a matcher, or neither side has one. In the
                    // second case the match succeeds and adds no bindings. If only one side has a
                    // value, the match fails.
                    if ((typedNode.Mode.HasValue && this.ModePropMatcher.Specified)) {
                        fieldResult = this.ModePropMatcher.Matcher.MatchCompound(typedNode.Mode.Value);
                    }
                    else if (((typedNode.Mode.HasValue == false) 
                                && (this.ModePropMatcher.Specified == false))) {
                        fieldResult = new MatchResult(true);
                    }
                    else {
                        fieldResult = MatchResult.Fail;
                    }
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                    fieldResult = this.TablespaceNamePropMatcher.MatchCompound(typedNode.TablespaceName);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                    // TablespaceOption is matched as a sequence from index 0, after Mode and
                    // TablespaceName have succeeded.
                    fieldResult = this.TablespaceOptionPropMatcher.Match(0, typedNode.TablespaceOption);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2CreateTablespace)) {
                    Db2CreateTablespace typedNode = ((Db2CreateTablespace)(compound));
                    IEnumerable<IMatchResult> matchingResult;
                    // These are the same optional-field rules as in Match. Here the "both absent"
                    // case passes currBs through unchanged as a single result, so the later fields
                    // still run once.
                    if ((typedNode.Mode.HasValue && this.ModePropMatcher.Specified)) {
                        matchingResult = this.ModePropMatcher.Matcher.MultiMatchCompound(typedNode.Mode.Value, currResult, ctxt);
                    }
                    else if (((typedNode.Mode.HasValue == false) 
                                && (this.ModePropMatcher.Specified == false))) {
                        // SingleElementSequence keeps the loop below running exactly once with the
                        // unchanged bindings.
                        matchingResult = MatchResult.SingleElementSequence(currResult);
                    }
                    else {
                        // When Mode is present on only one side (the node or the pattern), the
                        // sequence ends with no results. TablespaceName and TablespaceOption are
                        // never tried in that case.
                        yield break;
                    }
                    foreach (IMatchResult f1 in matchingResult) {
                        currResult = f1;
                        // The name is matched only under bindings that already include Mode, and
                        // the options only under bindings that include both. Changing the nesting
                        // order would change which bindings each matcher sees.
                        foreach (IMatchResult rec in this.TablespaceNamePropMatcher.MultiMatchCompound(typedNode.TablespaceName, currResult, ctxt)) {
                            currResult = rec;
                            foreach (IMatchResult f2 in this.TablespaceOptionPropMatcher.MultiMatch(0, typedNode.TablespaceOption, currResult, ctxt)) {
                                currResult = f2;
                                yield return currResult;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2CreateTablespace _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Mode` :");
                // For Mode, the OptionMatcher prints its own text, so the printed form for an
                // unspecified option comes from it and not from this method.
                this.ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TablespaceName` :");
                this.TablespaceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TablespaceOption` :");
                this.TablespaceOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches a container with an optional OnDBPartitions part. Container is always
        /// required.
        /// </summary>
        public class Db2DatabaseContainerMatcher : BaseTypeMatcher {

            private IMatcher ContainerPropMatcher;

            private OptionMatcher OnDBPartitionsPropMatcher;

            public Db2DatabaseContainerMatcher(IMatcher ContainerPropMatcher, OptionMatcher OnDBPartitionsPropMatcher) {
                this.ContainerPropMatcher = ContainerPropMatcher;
                this.OnDBPartitionsPropMatcher = OnDBPartitionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2DatabaseContainer)) {
                    IMatchResult fieldResult;
                    Db2DatabaseContainer typedNode = ((Db2DatabaseContainer)(compound));
                    result = new MatchResult(true);
                    fieldResult = this.ContainerPropMatcher.MatchCompound(typedNode.Container);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                    // OnDBPartitions follows the optional-field rules used for Mode: a match
                    // requires either both sides to have a value or both to lack one.
                    if ((typedNode.OnDBPartitions.HasValue && this.OnDBPartitionsPropMatcher.Specified)) {
                        fieldResult = this.OnDBPartitionsPropMatcher.Matcher.MatchCompound(typedNode.OnDBPartitions.Value);
                    }
                    else if (((typedNode.OnDBPartitions.HasValue == false) 
                                && (this.OnDBPartitionsPropMatcher.Specified == false))) {
                        fieldResult = new MatchResult(true);
                    }
                    else {
                        fieldResult = MatchResult.Fail;
                    }
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2DatabaseContainer)) {
                    Db2DatabaseContainer typedNode = ((Db2DatabaseContainer)(compound));
                    foreach (IMatchResult f2 in this.ContainerPropMatcher.MultiMatchCompound(typedNode.Container, currResult, ctxt)) {
                        currResult = f2;
                        IEnumerable<IMatchResult> matchingResult;
                        // The presence check runs again for every Container binding. It could be
                        // lifted out of the loop without changing the results, because it reads
                        // only the node and the matcher.
                        if ((typedNode.OnDBPartitions.HasValue && this.OnDBPartitionsPropMatcher.Specified)) {
                            matchingResult = this.OnDBPartitionsPropMatcher.Matcher.MultiMatchCompound(typedNode.OnDBPartitions.Value, currResult, ctxt);
                        }
                        else if (((typedNode.OnDBPartitions.HasValue == false) 
                                    && (this.OnDBPartitionsPropMatcher.Specified == false))) {
                            // With neither side having OnDBPartitions, the Container binding is
                            // yielded once, as it is.
                            matchingResult = MatchResult.SingleElementSequence(currResult);
                        }
                        else {
                            // Leaving the outer loop here gives the same result as skipping each
                            // Container binding. Whether OnDBPartitions is present on the node,
                            // and whether the option is specified, does not depend on currResult.
                            // So once the two disagree, every later Container binding would
                            // disagree as well.
                            break;
                        }
                        foreach (IMatchResult rec in matchingResult) {
                            currResult = rec;
                            yield return currResult;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2DatabaseContainer _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Container` :");
                this.ContainerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnDBPartitions` :");
                this.OnDBPartitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// This matches a data tag whose Value is a choice between an atom (Kind 1) and a compound
        /// (Kind 2).
        /// </summary>
        public class Db2DataTagMatcher : BaseTypeMatcher {

            private ChoiceMatcher ValuePropMatcher;

            public Db2DataTagMatcher(ChoiceMatcher ValuePropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2DataTag)) {
                    IMatchResult fieldResult;
                    Db2DataTag typedNode = ((Db2DataTag)(compound));
                    result = new MatchResult(true);
                    // A choice matches only when the node's Kind equals the Kind the pattern was
                    // built for. Kind 1 selects the atom in Value1 and Kind 2 selects the compound
                    // in Value2. Any other Kind fails even when both sides agree on it.
                    if ((typedNode.Value.Kind == this.ValuePropMatcher.Kind)) {
                        if ((typedNode.Value.Kind == 1)) {
                            fieldResult = this.ValuePropMatcher.Matcher.MatchAtom(typedNode.Value.Value1);
                        }
                        else if ((typedNode.Value.Kind == 2)) {
                            fieldResult = this.ValuePropMatcher.Matcher.MatchCompound(typedNode.Value.Value2);
                        }
                        else {
                            fieldResult = MatchResult.Fail;
                        }
                    }
                    else {
                        fieldResult = MatchResult.Fail;
                    }
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currResult = currBs;
                if ((compound is Db2DataTag)) {
                    Db2DataTag typedNode = ((Db2DataTag)(compound));
                    // This follows the same Kind rules as Match. Matching Kinds other than 1 or 2
                    // yield nothing, and a Kind mismatch also yields nothing instead of a failed
                    // result.
                    if ((typedNode.Value.Kind == this.ValuePropMatcher.Kind)) {
                        IEnumerable<IMatchResult> matchingResult;
                        if ((typedNode.Value.Kind == 1)) {
                            matchingResult = this.ValuePropMatcher.Matcher.MultiMatchAtom(typedNode.Value.Value1, currResult, ctxt);
                        }
                        else if ((typedNode.Value.Kind != 2)) {
                            yield break;
                        }
                        else {
                            matchingResult = this.ValuePropMatcher.Matcher.MultiMatchCompound(typedNode.Value.Value2, currResult, ctxt);
                        }
                        foreach (IMatchResult f3 in matchingResult) {
                            currResult = f3;
                            yield return currResult;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2DataTag _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                // The ChoiceMatcher prints the Value pattern, including whatever it shows for the
                // Kind it stands for.
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class Db2DroppedTableRecoveryMatcher : BaseTypeMatcher {

            private IMatcher KeywordPropMatcher;

            /// <summary>
            /// This keeps the Keyword matcher that Match applies to the node's Keyword atom.
            /// </summary>
            public Db2DroppedTableRecoveryMatcher(IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// This succeeds only for a Db2DroppedTableRecovery whose Keyword atom satisfies the
            /// Keyword matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is Db2DroppedTableRecovery)) {
                    IMatchResult fieldResult;
                    Db2DroppedTableRecovery typedNode = ((Db2DroppedTableRecovery)(compound));
                    result = new MatchResult(true);
                    fieldResult = this.KeywordPropMatcher.MatchAtom(typedNode.Keyword);
                    if ((fieldResult.Success == false)) {
                        return fieldResult;
                    }
                    result = result.Combine(fieldResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
