/*
 * Matches a DtsxConnectionManager node against a pattern made of one sub-matcher per property, and
 * also renders that pattern as text. It also holds the sub-matchers for DtsxControlFlowExecutable
 * nodes. MultiMatchCompound visits the properties in a fixed order. Each step hands the match
 * result from the step before to the next sub-matcher, and combined results are yielded lazily,
 * depth first. For each optional property, a present value must meet a Specified sub-matcher and
 * an absent value one that is not; any mismatch ends the sequence. GenerateMatchinePattern writes
 * the same properties, in the same order, as a conjunction of labelled sub-patterns, and the
 * control-flow executable matcher's constructor stores its sub-matchers in fields of the same
 * names.
 */
using System.Collections.Generic;

using System.Text;

using Zenletia.Common.AST;

using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class DtsxConnectionManagerMatcher : BaseTypeMatcher {
            /// <summary>
            /// Lazily yields every way the node can satisfy all property sub-matchers, each result
            /// being currBs extended with what the sub-matchers add along one path. The nested
            /// foreach loops form a backtracking search: when an inner sub-matcher runs out of
            /// results, control resumes with the next result of the level above, which is then
            /// matched again against every later property. If Retain's sub-matcher yields two
            /// results, ConnectionString's yields three for each, and every other step yields one,
            /// the caller receives six results. A caller that stops enumerating early also stops
            /// the search at that point.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // bs1 holds the match result for the depth currently being worked on. Each loop
                // overwrites it with its own element before calling the next sub-matcher, so after
                // backtracking it again holds the correct value for that level.
                IMatchResult bs1 = currBs;
                // Any other kind of compound, null included, skips the whole body, so the caller
                // gets an empty sequence, which it reads as no match.
                if (compound is DtsxConnectionManager) {
                    // The cast cannot fail because the is test above has already checked the
                    // runtime type.
                    DtsxConnectionManager c = (DtsxConnectionManager)compound;
                    IEnumerable<IMatchResult> bsxRetainMatch;
                    // When the value is present and the sub-matcher is Specified, the sub-matcher
                    // decides; it may yield zero, one or many results for this value, starting
                    // from bs1. Every optional property below repeats this three-way rule: both
                    // present delegates, both absent passes bs1 through unchanged, and a mismatch
                    // stops.
                    if (c.Retain.HasValue && RetainPropMatcher.Specified) {
                        // The sub-matcher receives the unwrapped value, not the nullable wrapper,
                        // which is why the HasValue test has to come first.
                        bsxRetainMatch = RetainPropMatcher.Matcher.MultiMatchCompound(c.Retain.Value, bs1, ctxt);
                    } else {
                        // This is reached when at least one side is missing, and the test passes
                        // only if both are absent. A value without a Specified sub-matcher, or a
                        // Specified sub-matcher without a value, ends the whole enumeration.
                        if (c.Retain.HasValue != false || RetainPropMatcher.Specified != false) {
                            yield break;
                        }
                        // Both absent means the property imposes nothing, so the single current
                        // result flows on unchanged as a one-element sequence.
                        bsxRetainMatch = MatchResult.SingleElementSequence(bs1);
                    }
                    foreach (IMatchResult bsxRetain in bsxRetainMatch) {
                        IEnumerable<IMatchResult> bsxConnectionStringMatch;
                        // Taking this level's result before matching ConnectionString is what
                        // chains the bindings: the next sub-matcher starts from everything
                        // Retain's sub-matcher added.
                        bs1 = bsxRetain;
                        if (c.ConnectionString.HasValue && ConnectionStringPropMatcher.Specified) {
                            bsxConnectionStringMatch = ConnectionStringPropMatcher.Matcher.MultiMatchCompound(c.ConnectionString.Value, bs1, ctxt);
                        } else if (!(c.ConnectionString.HasValue) && !(ConnectionStringPropMatcher.Specified)) {
                            bsxConnectionStringMatch = MatchResult.SingleElementSequence(bs1);
                        } else {
                            // break leaves the loop over Retain results, and since nothing follows
                            // that loop the method then returns. The outcome is the same as the
                            // yield break used at every later level. The presence test does not
                            // depend on bs1, so it fails the first time control arrives here,
                            // before anything has been yielded.
                            break;
                        }
                        // Every ConnectionString result restarts the whole chain of later
                        // properties from its own bindings.
                        foreach (IMatchResult bsxConnectionString in bsxConnectionStringMatch) {
                            IEnumerable<IMatchResult> bsxFileUsageTypeMatch;
                            bs1 = bsxConnectionString;
                            if (c.FileUsageType.HasValue && FileUsageTypePropMatcher.Specified) {
                                bsxFileUsageTypeMatch = FileUsageTypePropMatcher.Matcher.MultiMatchCompound(c.FileUsageType.Value, bs1, ctxt);
                            } else if (!(c.FileUsageType.HasValue) && !(FileUsageTypePropMatcher.Specified)) {
                                bsxFileUsageTypeMatch = MatchResult.SingleElementSequence(bs1);
                            } else {
                                // yield break ends the entire iterator, not only this loop. The
                                // presence pair is fixed by the node and the sub-matcher, so a
                                // mismatch is found the first time any path reaches this depth.
                                // Results are yielded only at the innermost level, so the caller
                                // receives nothing at all.
                                yield break;
                            }
                            // If any sub-matcher yields an empty sequence, its loop body never
                            // runs. No result passes through that branch, and the presence checks
                            // further down are never evaluated on it.
                            foreach (IMatchResult bsxFileUsageType in bsxFileUsageTypeMatch) {
                                IEnumerable<IMatchResult> bsxFormatMatch;
                                bs1 = bsxFileUsageType;
                                if (c.Format.HasValue && FormatPropMatcher.Specified) {
                                    bsxFormatMatch = FormatPropMatcher.Matcher.MultiMatchCompound(c.Format.Value, bs1, ctxt);
                                } else if (!(c.Format.HasValue) && !(FormatPropMatcher.Specified)) {
                                    bsxFormatMatch = MatchResult.SingleElementSequence(bs1);
                                } else {
                                    yield break;
                                }
                                foreach (IMatchResult bsxFormat in bsxFormatMatch) {
                                    IEnumerable<IMatchResult> bsxLocaleIDMatch;
                                    // From Format onward the pattern is the same as above; only
                                    // the property and its sub-matcher change. Keep the step order
                                    // in line with GenerateMatchinePattern when adding a property.
                                    bs1 = bsxFormat;
                                    if (c.LocaleID.HasValue && LocaleIDPropMatcher.Specified) {
                                        bsxLocaleIDMatch = LocaleIDPropMatcher.Matcher.MultiMatchCompound(c.LocaleID.Value, bs1, ctxt);
                                    } else if (!(c.LocaleID.HasValue) && !(LocaleIDPropMatcher.Specified)) {
                                        bsxLocaleIDMatch = MatchResult.SingleElementSequence(bs1);
                                    } else {
                                        yield break;
                                    }
                                    foreach (IMatchResult bsxLocaleID in bsxLocaleIDMatch) {
                                        IEnumerable<IMatchResult> bsxUnicodeMatch;
                                        bs1 = bsxLocaleID;
                                        if (c.Unicode.HasValue && UnicodePropMatcher.Specified) {
                                            bsxUnicodeMatch = UnicodePropMatcher.Matcher.MultiMatchCompound(c.Unicode.Value, bs1, ctxt);
                                        } else if (!(c.Unicode.HasValue) && !(UnicodePropMatcher.Specified)) {
                                            bsxUnicodeMatch = MatchResult.SingleElementSequence(bs1);
                                        } else {
                                            yield break;
                                        }
                                        foreach (IMatchResult bsxUnicode in bsxUnicodeMatch) {
                                            IEnumerable<IMatchResult> bsxHeaderRowsToSkipMatch;
                                            bs1 = bsxUnicode;
                                            if (c.HeaderRowsToSkip.HasValue && HeaderRowsToSkipPropMatcher.Specified) {
                                                bsxHeaderRowsToSkipMatch = HeaderRowsToSkipPropMatcher.Matcher.MultiMatchCompound(c.HeaderRowsToSkip.Value, bs1, ctxt);
                                            } else if (!(c.HeaderRowsToSkip.HasValue) && !(HeaderRowsToSkipPropMatcher.Specified)) {
                                                bsxHeaderRowsToSkipMatch = MatchResult.SingleElementSequence(bs1);
                                            } else {
                                                yield break;
                                            }
                                            foreach (IMatchResult bsxHeaderRowsToSkip in bsxHeaderRowsToSkipMatch) {
                                                IEnumerable<IMatchResult> bsxHeaderRowDelimiterMatch;
                                                bs1 = bsxHeaderRowsToSkip;
                                                if (c.HeaderRowDelimiter.HasValue && HeaderRowDelimiterPropMatcher.Specified) {
                                                    bsxHeaderRowDelimiterMatch = HeaderRowDelimiterPropMatcher.Matcher.MultiMatchCompound(c.HeaderRowDelimiter.Value, bs1, ctxt);
                                                } else if (!(c.HeaderRowDelimiter.HasValue) && !(HeaderRowDelimiterPropMatcher.Specified)) {
                                                    bsxHeaderRowDelimiterMatch = MatchResult.SingleElementSequence(bs1);
                                                } else {
                                                    yield break;
                                                }
                                                foreach (IMatchResult bsxHeaderRowDelimiter in bsxHeaderRowDelimiterMatch) {
                                                    IEnumerable<IMatchResult> bsxColumnNamesInFirstDataRowMatch;
                                                    bs1 = bsxHeaderRowDelimiter;
                                                    if (c.ColumnNamesInFirstDataRow.HasValue && ColumnNamesInFirstDataRowPropMatcher.Specified) {
                                                        bsxColumnNamesInFirstDataRowMatch = ColumnNamesInFirstDataRowPropMatcher.Matcher.MultiMatchCompound(c.ColumnNamesInFirstDataRow.Value, bs1, ctxt);
                                                    } else if (!(c.ColumnNamesInFirstDataRow.HasValue) && !(ColumnNamesInFirstDataRowPropMatcher.Specified)) {
                                                        bsxColumnNamesInFirstDataRowMatch = MatchResult.SingleElementSequence(bs1);
                                                    } else {
                                                        yield break;
                                                    }
                                                    foreach (IMatchResult bsxColumnNamesInFirstDataRow in bsxColumnNamesInFirstDataRowMatch) {
                                                        IEnumerable<IMatchResult> bsxRowDelimiterMatch;
                                                        bs1 = bsxColumnNamesInFirstDataRow;
                                                        if (c.RowDelimiter.HasValue && RowDelimiterPropMatcher.Specified) {
                                                            bsxRowDelimiterMatch = RowDelimiterPropMatcher.Matcher.MultiMatchCompound(c.RowDelimiter.Value, bs1, ctxt);
                                                        } else if (!(c.RowDelimiter.HasValue) && !(RowDelimiterPropMatcher.Specified)) {
                                                            bsxRowDelimiterMatch = MatchResult.SingleElementSequence(bs1);
                                                        } else {
                                                            yield break;
                                                        }
                                                        foreach (IMatchResult bsxRowDelimiter in bsxRowDelimiterMatch) {
                                                            bs1 = bsxRowDelimiter;
                                                            // From here on, bs1 is assigned before the
                                                            // enumerable variable is declared. The swap has no
                                                            // effect, because the declaration only introduces
                                                            // the variable.
                                                            IEnumerable<IMatchResult> bsxDataRowsToSkipMatch;
                                                            if (c.DataRowsToSkip.HasValue && DataRowsToSkipPropMatcher.Specified) {
                                                                bsxDataRowsToSkipMatch = DataRowsToSkipPropMatcher.Matcher.MultiMatchCompound(c.DataRowsToSkip.Value, bs1, ctxt);
                                                            } else if (!(c.DataRowsToSkip.HasValue) && !(DataRowsToSkipPropMatcher.Specified)) {
                                                                bsxDataRowsToSkipMatch = MatchResult.SingleElementSequence(bs1);
                                                            } else {
                                                                yield break;
                                                            }
                                                            foreach (IMatchResult bsxDataRowsToSkip in bsxDataRowsToSkipMatch) {
                                                                bs1 = bsxDataRowsToSkip;
                                                                IEnumerable<IMatchResult> bsxTextQualifierMatch;
                                                                if (c.TextQualifier.HasValue && TextQualifierPropMatcher.Specified) {
                                                                    bsxTextQualifierMatch = TextQualifierPropMatcher.Matcher.MultiMatchCompound(c.TextQualifier.Value, bs1, ctxt);
                                                                } else if (!(c.TextQualifier.HasValue) && !(TextQualifierPropMatcher.Specified)) {
                                                                    bsxTextQualifierMatch = MatchResult.SingleElementSequence(bs1);
                                                                } else {
                                                                    yield break;
                                                                }
                                                                foreach (IMatchResult bsxTextQualifier in bsxTextQualifierMatch) {
                                                                    bs1 = bsxTextQualifier;
                                                                    IEnumerable<IMatchResult> bsxCodePageMatch;
                                                                    if (c.CodePage.HasValue && CodePagePropMatcher.Specified) {
                                                                        bsxCodePageMatch = CodePagePropMatcher.Matcher.MultiMatchCompound(c.CodePage.Value, bs1, ctxt);
                                                                    } else if (!(c.CodePage.HasValue) && !(CodePagePropMatcher.Specified)) {
                                                                        bsxCodePageMatch = MatchResult.SingleElementSequence(bs1);
                                                                    } else {
                                                                        yield break;
                                                                    }
                                                                    foreach (IMatchResult bsxCodePage in bsxCodePageMatch) {
                                                                        // By this depth a single path has already passed
                                                                        // twelve sub-matchers, each of which may have
                                                                        // multiplied the number of paths the search
                                                                        // explores.
                                                                        bs1 = bsxCodePage;
                                                                        IEnumerable<IMatchResult> bsxServerNameMatch;
                                                                        if (c.ServerName.HasValue && ServerNamePropMatcher.Specified) {
                                                                            bsxServerNameMatch = ServerNamePropMatcher.Matcher.MultiMatchCompound(c.ServerName.Value, bs1, ctxt);
                                                                        } else if (!(c.ServerName.HasValue) && !(ServerNamePropMatcher.Specified)) {
                                                                            bsxServerNameMatch = MatchResult.SingleElementSequence(bs1);
                                                                        } else {
                                                                            yield break;
                                                                        }
                                                                        foreach (IMatchResult bsxServerName in bsxServerNameMatch) {
                                                                            bs1 = bsxServerName;
                                                                            IEnumerable<IMatchResult> bsxUseFileMatch;
                                                                            if (c.UseFile.HasValue && UseFilePropMatcher.Specified) {
                                                                                bsxUseFileMatch = UseFilePropMatcher.Matcher.MultiMatchCompound(c.UseFile.Value, bs1, ctxt);
                                                                            } else if (!(c.UseFile.HasValue) && !(UseFilePropMatcher.Specified)) {
                                                                                bsxUseFileMatch = MatchResult.SingleElementSequence(bs1);
                                                                            } else {
                                                                                yield break;
                                                                            }
                                                                            foreach (IMatchResult bsxUseFile in bsxUseFileMatch) {
                                                                                bs1 = bsxUseFile;
                                                                                IEnumerable<IMatchResult> bsxUseEncryptionMatch;
                                                                                if (c.UseEncryption.HasValue && UseEncryptionPropMatcher.Specified) {
                                                                                    bsxUseEncryptionMatch = UseEncryptionPropMatcher.Matcher.MultiMatchCompound(c.UseEncryption.Value, bs1, ctxt);
                                                                                } else if (!(c.UseEncryption.HasValue) && !(UseEncryptionPropMatcher.Specified)) {
                                                                                    bsxUseEncryptionMatch = MatchResult.SingleElementSequence(bs1);
                                                                                } else {
                                                                                    yield break;
                                                                                }
                                                                                foreach (IMatchResult bsxUseEncryption in bsxUseEncryptionMatch) {
                                                                                    bs1 = bsxUseEncryption;
                                                                                    IEnumerable<IMatchResult> bsxRetainDataMatch;
                                                                                    if (c.RetainData.HasValue && RetainDataPropMatcher.Specified) {
                                                                                        bsxRetainDataMatch = RetainDataPropMatcher.Matcher.MultiMatchCompound(c.RetainData.Value, bs1, ctxt);
                                                                                    } else if (!(c.RetainData.HasValue) && !(RetainDataPropMatcher.Specified)) {
                                                                                        bsxRetainDataMatch = MatchResult.SingleElementSequence(bs1);
                                                                                    } else {
                                                                                        yield break;
                                                                                    }
                                                                                    foreach (IMatchResult bsxRetainData in bsxRetainDataMatch) {
                                                                                        bs1 = bsxRetainData;
                                                                                        // FlatFileColumns is the last step and has no
                                                                                        // presence check. Its sub-matcher is called with 0,
                                                                                        // the node's column collection, the current result
                                                                                        // and the context, and every result it yields is a
                                                                                        // complete match of the node.
                                                                                        foreach (IMatchResult bsxFlatFileColumns in FlatFileColumnsPropMatcher.MultiMatch(0, c.FlatFileColumns, bs1, ctxt)) {
                                                                                            bs1 = bsxFlatFileColumns;
                                                                                            // Reassigning bs1 just before this does not disturb
                                                                                            // the column enumeration, because that call received
                                                                                            // bs1's earlier value as an argument. The next outer
                                                                                            // iteration overwrites bs1 again before using it.
                                                                                            yield return bs1;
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

            /// <summary>
            /// Appends the pattern as text. The node's type and binder name come first, followed by
            /// one group per property, all inside two enclosing parentheses. Each group is an
            /// opening parenthesis, the label for that property, whatever the property's
            /// sub-matcher appends, and a closing parenthesis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This parenthesis and the one opened in the next-but-one append are closed by the
                // two final appends. The output is therefore balanced whenever every sub-matcher's
                // own output is balanced.
                builder.Append("(");
                // The node is bound to the name _, and every label below reaches a property
                // through that name, as _.Property.
                builder.Append("DtsxConnectionManager _");
                builder.Append(": (");
                builder.Append("(");
                // The groups follow the same order as the steps in MultiMatchCompound, eighteen in
                // all, ending with FlatFileColumns.
                builder.Append("@`_.Retain` :");
                RetainPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // An ampersand joins each pair of neighbouring groups, so the text reads as a
                // conjunction that all groups must satisfy. None follows the last group.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConnectionString` :");
                ConnectionStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileUsageType` :");
                FileUsageTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Format` :");
                FormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LocaleID` :");
                LocaleIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Unicode` :");
                UnicodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HeaderRowsToSkip` :");
                HeaderRowsToSkipPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HeaderRowDelimiter` :");
                HeaderRowDelimiterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnNamesInFirstDataRow` :");
                ColumnNamesInFirstDataRowPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RowDelimiter` :");
                RowDelimiterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataRowsToSkip` :");
                DataRowsToSkipPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TextQualifier` :");
                TextQualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CodePage` :");
                CodePagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ServerName` :");
                ServerNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UseFile` :");
                UseFilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UseEncryption` :");
                UseEncryptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RetainData` :");
                RetainDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FlatFileColumns` :");
                // The last group is written the same way as the others, except that no ampersand
                // follows it.
                FlatFileColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the conjunction group and then the outer parenthesis that opens the whole
                // pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class DtsxControlFlowExecutableMatcher : BaseTypeMatcher {
            /// <summary>
            /// Nine sequence matchers, each typed by the element type of the collection property it
            /// is meant for, followed by two plain IMatcher fields and twenty-six OptionMatcher
            /// fields.
            /// </summary>
            private ISeqMatcher<DtsxForEachEnumerator> ForEachEnumeratorPropMatcher;
            private ISeqMatcher<DtsxVariable> VariablesPropMatcher;
            private ISeqMatcher<DtsxLoggingOptions> LoggingOptionsPropMatcher;
            private ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher;
            private ISeqMatcher<DtsxExecutables> ExecutablesPropMatcher;
            private ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher;
            private ISeqMatcher<DtsxForEachVariableMapping> ForEachVariableMappingsPropMatcher;
            private ISeqMatcher<DtsxEventHandler> EventHandlersPropMatcher;
            private ISeqMatcher<DtsxBaseExecutableObjectData> ObjectDataPropMatcher;
            /// <summary>
            /// ExecutableType and RefId use plain IMatcher fields, unlike the OptionMatcher group
            /// that follows.
            /// </summary>
            private IMatcher ExecutableTypePropMatcher;
            private IMatcher RefIdPropMatcher;
            /// <summary>
            /// The OptionMatcher fields, from ThreadHint through LockName, are declared in the same
            /// order as their constructor parameters.
            /// </summary>
            private OptionMatcher ThreadHintPropMatcher;
            private OptionMatcher DisableEventHandlersPropMatcher;
            private OptionMatcher ForceExecValuePropMatcher;
            private OptionMatcher ExecValuePropMatcher;
            private OptionMatcher ForceExecutionResultPropMatcher;
            private OptionMatcher DisabledPropMatcher;
            private OptionMatcher FailPackageOnFailurePropMatcher;
            private OptionMatcher FailParentOnFailurePropMatcher;
            private OptionMatcher MaxErrorCountPropMatcher;
            private OptionMatcher ISOLevelPropMatcher;
            private OptionMatcher LocaleIDPropMatcher;
            private OptionMatcher TransactionOptionPropMatcher;
            private OptionMatcher DelayValidationPropMatcher;
            private OptionMatcher ExecValueTypePropMatcher;
            private OptionMatcher DescriptionPropMatcher;
            private OptionMatcher DTSIDPropMatcher;
            private OptionMatcher CreationNamePropMatcher;
            private OptionMatcher ObjectNamePropMatcher;
            private OptionMatcher ExecutionLocationPropMatcher;
            private OptionMatcher ExecutionAddressPropMatcher;
            private OptionMatcher TaskContactPropMatcher;
            private OptionMatcher InitExpressionPropMatcher;
            private OptionMatcher EvalExpressionPropMatcher;
            private OptionMatcher AssignExpressionPropMatcher;
            private OptionMatcher MaxConcurrentPropMatcher;
            private OptionMatcher LockNamePropMatcher;
            /// <summary>
            /// Stores each of the thirty-seven parameters in the field of the same name and does
            /// nothing else: there is no checking or copying, so a null argument is kept as given.
            /// Callers pass the parameters by position. Because many neighbouring parameters share
            /// a type, passing two in the wrong order still compiles and silently binds a
            /// sub-matcher to the wrong property.
            /// </summary>
            public DtsxControlFlowExecutableMatcher(ISeqMatcher<DtsxForEachEnumerator> ForEachEnumeratorPropMatcher, ISeqMatcher<DtsxVariable> VariablesPropMatcher, ISeqMatcher<DtsxLoggingOptions> LoggingOptionsPropMatcher, ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher, ISeqMatcher<DtsxExecutables> ExecutablesPropMatcher, ISeqMatcher<DtsxPrecedenceConstraint> PrecedenceConstraintsPropMatcher, ISeqMatcher<DtsxForEachVariableMapping> ForEachVariableMappingsPropMatcher, ISeqMatcher<DtsxEventHandler> EventHandlersPropMatcher, ISeqMatcher<DtsxBaseExecutableObjectData> ObjectDataPropMatcher, IMatcher ExecutableTypePropMatcher, IMatcher RefIdPropMatcher, OptionMatcher ThreadHintPropMatcher, OptionMatcher DisableEventHandlersPropMatcher, OptionMatcher ForceExecValuePropMatcher, OptionMatcher ExecValuePropMatcher, OptionMatcher ForceExecutionResultPropMatcher, OptionMatcher DisabledPropMatcher, OptionMatcher FailPackageOnFailurePropMatcher, OptionMatcher FailParentOnFailurePropMatcher, OptionMatcher MaxErrorCountPropMatcher, OptionMatcher ISOLevelPropMatcher, OptionMatcher LocaleIDPropMatcher, OptionMatcher TransactionOptionPropMatcher, OptionMatcher DelayValidationPropMatcher, OptionMatcher ExecValueTypePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher DTSIDPropMatcher, OptionMatcher CreationNamePropMatcher, OptionMatcher ObjectNamePropMatcher, OptionMatcher ExecutionLocationPropMatcher, OptionMatcher ExecutionAddressPropMatcher, OptionMatcher TaskContactPropMatcher, OptionMatcher InitExpressionPropMatcher, OptionMatcher EvalExpressionPropMatcher, OptionMatcher AssignExpressionPropMatcher, OptionMatcher MaxConcurrentPropMatcher, OptionMatcher LockNamePropMatcher) {
                // Each parameter has the same name as its field, so this. is needed; without it
                // every line would assign a parameter to itself and leave the field at its
                // default.
                this.ForEachEnumeratorPropMatcher = ForEachEnumeratorPropMatcher;
                this.VariablesPropMatcher = VariablesPropMatcher;
                this.LoggingOptionsPropMatcher = LoggingOptionsPropMatcher;
                this.PropertyExpressionsPropMatcher = PropertyExpressionsPropMatcher;
                this.ExecutablesPropMatcher = ExecutablesPropMatcher;
                this.PrecedenceConstraintsPropMatcher = PrecedenceConstraintsPropMatcher;
                this.ForEachVariableMappingsPropMatcher = ForEachVariableMappingsPropMatcher;
                this.EventHandlersPropMatcher = EventHandlersPropMatcher;
                this.ObjectDataPropMatcher = ObjectDataPropMatcher;
                this.ExecutableTypePropMatcher = ExecutableTypePropMatcher;
                this.RefIdPropMatcher = RefIdPropMatcher;
                this.ThreadHintPropMatcher = ThreadHintPropMatcher;
                this.DisableEventHandlersPropMatcher = DisableEventHandlersPropMatcher;
                this.ForceExecValuePropMatcher = ForceExecValuePropMatcher;
                this.ExecValuePropMatcher = ExecValuePropMatcher;
                this.ForceExecutionResultPropMatcher = ForceExecutionResultPropMatcher;
                this.DisabledPropMatcher = DisabledPropMatcher;
                this.FailPackageOnFailurePropMatcher = FailPackageOnFailurePropMatcher;
                this.FailParentOnFailurePropMatcher = FailParentOnFailurePropMatcher;
                this.MaxErrorCountPropMatcher = MaxErrorCountPropMatcher;
                this.ISOLevelPropMatcher = ISOLevelPropMatcher;
                this.LocaleIDPropMatcher = LocaleIDPropMatcher;
                this.TransactionOptionPropMatcher = TransactionOptionPropMatcher;
                this.DelayValidationPropMatcher = DelayValidationPropMatcher;
                this.ExecValueTypePropMatcher = ExecValueTypePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DTSIDPropMatcher = DTSIDPropMatcher;
                this.CreationNamePropMatcher = CreationNamePropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
                this.ExecutionLocationPropMatcher = ExecutionLocationPropMatcher;
                this.ExecutionAddressPropMatcher = ExecutionAddressPropMatcher;
                this.TaskContactPropMatcher = TaskContactPropMatcher;
                this.InitExpressionPropMatcher = InitExpressionPropMatcher;
                this.EvalExpressionPropMatcher = EvalExpressionPropMatcher;
                this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
                this.MaxConcurrentPropMatcher = MaxConcurrentPropMatcher;
                this.LockNamePropMatcher = LockNamePropMatcher;
            }
        }
    }
}
