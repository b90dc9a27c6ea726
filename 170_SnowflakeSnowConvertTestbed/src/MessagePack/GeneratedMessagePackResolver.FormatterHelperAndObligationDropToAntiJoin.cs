/*
 * Maps a fixed set of types to integer indices and supplies MessagePack formatters that store
 * ObligationDrop, ObligationKey, AntiJoinProbeBindingState and AntiJoinState as positional arrays
 * rather than keyed maps. Each Serialize writes an array header holding its field count, then
 * writes the members in a fixed order, handing strings, lists and nested types to formatters taken
 * from options.Resolver. Each Deserialize reads the header, walks the elements by index into
 * locals, skips any it does not know, and builds the value only after the loop. The two obligation
 * formatters reject a nil token, while the two state formatters read and write null as nil. Every
 * successful Deserialize raises the reader's depth through options.Security before reading nested
 * content and lowers it again before returning.
 */
using System;
using MessagePack;

#pragma warning disable SA1403
#pragma warning disable SA1649 // File name should match first type name
#pragma warning disable SA1629 // Documentation text should end with a period

namespace MessagePack
{
    using System.Collections.Generic;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        private static partial class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Gives each listed type a distinct integer from 0 to 171; the capacity of 172 equals
            /// the entry count, so filling the dictionary never grows it. Read-only list shapes
            /// take 0 to 75, ending with lists of strings and lists of string lists, and single
            /// types follow from 76. The collection initializer adds entries one at a time, so a
            /// repeated type would throw while the static field initializes and leave the whole
            /// nested class unusable. A new type needs a new number and a larger capacity; any type
            /// not listed has no entry.
            /// </summary>
            private static readonly Dictionary<Type, int> closedTypeLookup = new Dictionary<Type, int>(172)
            {
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.ObligationDrop>), 0 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.ObligationKey>), 1 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState>), 2 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.AntiJoinState>), 3 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState>), 4 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState>), 5 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ClusterState>), 6 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment>), 7 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ColumnState>), 8 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroup>), 9 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ContractFactState>), 10 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CorrelatedGroupState>), 11 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CorrelatedGroupTableState>), 12 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionState>), 13 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState>), 14 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState>), 15 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket>), 16 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup>), 17 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExprState>), 18 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState>), 19 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.FlatFileColumnState>), 20 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.FlatFileSinkState>), 21 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ForeignKeyGroupState>), 22 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ForeignKeyState>), 23 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.HttpParameterState>), 24 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.HttpRequestState>), 25 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.HttpSinkFieldState>), 26 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.IndexState>), 27 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InputFileState>), 28 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InputFileVariableState>), 29 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetColumnState>), 30 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState>), 31 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.InsertTargetState>), 32 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.JointConstraintState>), 33 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState>), 34 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState>), 35 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState>), 36 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState>), 37 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState>), 38 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.KeyUsageState>), 39 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.LikePatternTokenState>), 40 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.MergeKeyCorrelationState>), 41 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.MiddleValueState>), 42 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ObservedArgumentState>), 43 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ParameterBindingState>), 44 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ParameterPinState>), 45 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>), 46 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateFillState>), 47 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState>), 48 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState>), 49 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState>), 50 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>), 51 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState>), 52 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState>), 53 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState>), 54 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState>), 55 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState>), 56 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState>), 57 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState>), 58 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState>), 59 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState>), 60 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState>), 61 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState>), 62 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState>), 63 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState>), 64 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState>), 65 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup>), 66 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.SourceSpanState>), 67 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.StringSegmentState>), 68 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.TemporalAlignmentState>), 69 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.TemporalWindowBindingState>), 70 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.TemporalWindowFilterState>), 71 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.TestbedConstraintSourceState>), 72 },
                { typeof(IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.TestbedTableState>), 73 },
                { typeof(IReadOnlyList<string>), 74 },
                { typeof(IReadOnlyList<IReadOnlyList<string>>), 75 },
                { typeof(global::Snowflake.SnowConvert.Testbed.BranchArm), 76 },
                { typeof(global::Snowflake.SnowConvert.Testbed.ObligationDropReason), 77 },
                { typeof(global::Snowflake.SnowConvert.Testbed.Generation.ValueKind), 78 },
                { typeof(global::Snowflake.SnowConvert.Testbed.ObligationDrop), 79 },
                { typeof(global::Snowflake.SnowConvert.Testbed.ObligationKey), 80 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState), 81 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.AntiJoinState), 82 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState), 83 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState), 84 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ClusterState), 85 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment), 86 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ColumnDerivationState), 87 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ColumnState), 88 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroup), 89 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ContractFactState), 90 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.CorrelatedGroupState), 91 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.CorrelatedGroupTableState), 92 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionState), 93 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState), 94 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState), 95 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ExcelFileLayoutState), 96 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ExcelTemplateState), 97 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket), 98 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup), 99 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ExprState), 100 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState), 101 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.FlatFileColumnState), 102 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.FlatFileLayoutState), 103 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.FlatFileSinkState), 104 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ForeignKeyGroupState), 105 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ForeignKeyState), 106 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.HttpParameterBoundState), 107 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.HttpParameterState), 108 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.HttpRequestState), 109 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.HttpSinkFieldState), 110 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.HttpSinkState), 111 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.IndexKeyByteBudgetState), 112 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.IndexState), 113 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.InputFileState), 114 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.InputFileVariableState), 115 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.InsertTargetColumnState), 116 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState), 117 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.InsertTargetState), 118 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.JointConstraintState), 119 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState), 120 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.JsonDocumentState), 121 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState), 122 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState), 123 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState), 124 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState), 125 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.KeyUsageState), 126 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.LikePatternState), 127 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.LikePatternTokenState), 128 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.MergeKeyCorrelationState), 129 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.MiddleValueState), 130 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.NullSubstitutionState), 131 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ObligationLedgerState), 132 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ObservedArgumentState), 133 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ParameterBindingState), 134 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ParameterPinState), 135 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ParameterRangeState), 136 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.PeriodState), 137 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState), 138 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.PredicateFillState), 139 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState), 140 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState), 141 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState), 142 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState), 143 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState), 144 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState), 145 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState), 146 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState), 147 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState), 148 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState), 149 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState), 150 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.RangeState), 151 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState), 152 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.RowByteBudgetState), 153 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState), 154 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState), 155 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState), 156 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState), 157 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState), 158 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState), 159 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState), 160 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState), 161 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup), 162 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.SourceSpanState), 163 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.StringLayoutState), 164 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.StringSegmentState), 165 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.TemporalAlignmentState), 166 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.TemporalWindowBindingState), 167 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.TemporalWindowFilterState), 168 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.TestbedConstraintSourceState), 169 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.TestbedState), 170 },
                { typeof(global::Snowflake.SnowConvert.Testbed.State.TestbedTableState), 171 },
            };
        }

        internal partial class Snowflake
        {
            internal partial class SnowConvert
            {
                internal partial class Testbed
                {
                    /// <summary>ObligationDrop.</summary>
                    internal sealed class ObligationDropFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.ObligationDrop>
                    {
                        /// <summary>
                        /// Writes the drop as a three-element array in the order Key, Reason,
                        /// Detail. Deserialize relies on these positions through its switch, so
                        /// reordering these calls or changing the header count without changing
                        /// that switch in step would make data written by one side misread by the
                        /// other. There is no null guard here, unlike the state formatters further
                        /// down.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.ObligationDrop value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // The resolver is read from the options once, so every member uses the
                            // resolver the caller configured. GetFormatterWithVerify throws
                            // instead of handing back null when the resolver has no formatter for
                            // a type.
                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                            // The header must announce exactly as many values as follow it, here
                            // three; a wrong count would shift every later value in the stream
                            // onto the wrong field.
                            writer.WriteArrayHeader(3);
                            // Key goes through whatever formatter the resolver returns for
                            // ObligationKey. When that is the ObligationKeyFormatter below, this
                            // first element is itself a nested three-element array.
                            formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.ObligationKey>().Serialize(ref writer, value.Key, options);
                            // Reason also goes through a resolved formatter, so its encoding is
                            // whatever that formatter produces for ObligationDropReason.
                            formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.ObligationDropReason>().Serialize(ref writer, value.Reason, options);
                            // Detail is third; a null Detail is still written here through the
                            // string formatter, so the array always keeps three elements.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Detail, options);
                        }

                        /// <summary>
                        /// Rebuilds an ObligationDrop from the array that Serialize writes, and
                        /// accepts both shorter and longer arrays: missing trailing elements keep
                        /// their defaults and extra ones are discarded.
                        /// </summary>
                        public global::Snowflake.SnowConvert.Testbed.ObligationDrop Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // TryReadNil consumes the token only when it is nil, so any other
                            // token is left in place for ReadArrayHeader below.
                            if (reader.TryReadNil())
                            {
                                // A nil cannot become an ObligationDrop, so this throws
                                // InvalidOperationException instead of returning a value. The
                                // depth has not been raised yet, so nothing needs undoing.
                                throw new InvalidOperationException("typecode is null, struct not supported");
                            }

                            // DepthStep raises reader.Depth and throws once the configured maximum
                            // object graph depth is exceeded, which limits how deeply nested input
                            // can recurse. It must come before any nested member is read and is
                            // balanced by the decrement at the end.
                            options.Security.DepthStep(ref reader);
                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                            // length comes from the data, not from the three fields this type
                            // knows, so the loop visits every element the writer put in the array.
                            int length = reader.ReadArrayHeader();
                            // key starts as the default ObligationKey and keeps that value when
                            // the array is empty.
                            global::Snowflake.SnowConvert.Testbed.ObligationKey key = default;
                            // Arrays with fewer than two elements leave reason as
                            // NoStructuredPredicate. For example, a one-element array gives the
                            // decoded key, NoStructuredPredicate and a null detail.
                            global::Snowflake.SnowConvert.Testbed.ObligationDropReason reason = global::Snowflake.SnowConvert.Testbed.ObligationDropReason.NoStructuredPredicate;
                            string detail = null;
                            // Each pass consumes exactly one element, and i picks the field, so
                            // element 0 is always Key, element 1 Reason and element 2 Detail.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // Decoding the key recurses into the ObligationKey
                                        // formatter, which takes its own depth step inside the one
                                        // taken here.
                                        key = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.ObligationKey>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        // The reason element is decoded by the resolver's
                                        // ObligationDropReason formatter, matching the formatter
                                        // used by Serialize.
                                        reason = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.ObligationDropReason>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        // A nil in this position produces a null detail, the same
                                        // value as when the element is missing.
                                        detail = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        // Elements past index 2 are skipped whole, nested content
                                        // included. A five-element array therefore fills key,
                                        // reason and detail from elements 0 to 2, discards
                                        // elements 3 and 4, and leaves the reader aligned for
                                        // whatever comes next.
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The constructor runs after the loop, so it receives the default for
                            // any element the array did not contain.
                            global::Snowflake.SnowConvert.Testbed.ObligationDrop result = new global::Snowflake.SnowConvert.Testbed.ObligationDrop(key, reason, detail);
                            // Undoes the DepthStep above. This line is reached only after every
                            // nested read has succeeded.
                            reader.Depth--;
                            return result;
                        }
                    }

                    /// <summary>ObligationKey.</summary>
                    internal sealed class ObligationKeyFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.ObligationKey>
                    {
                        /// <summary>
                        /// Writes the key as three elements in the order Object, BranchId, Arm.
                        /// Deserialize reads them back by these indices, so the order here and the
                        /// cases there must change together.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.ObligationKey value, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                            // Three values follow this header: two strings and the arm.
                            writer.WriteArrayHeader(3);
                            // Object goes first; a null is passed to the string formatter like any
                            // other value, so the element is still written.
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Object, options);
                            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.BranchId, options);
                            // Arm is encoded by the resolver's BranchArm formatter, not written
                            // directly, so its encoding follows that formatter.
                            formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.BranchArm>().Serialize(ref writer, value.Arm, options);
                        }

                        /// <summary>
                        /// Reads the three-element array written by Serialize. A shorter array
                        /// keeps the defaults set below, and a longer one has its extra elements
                        /// skipped.
                        /// </summary>
                        public global::Snowflake.SnowConvert.Testbed.ObligationKey Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                        {
                            // TryReadNil leaves a non-nil token in place for ReadArrayHeader.
                            if (reader.TryReadNil())
                            {
                                // A nil key throws instead of yielding a value, as in the
                                // ObligationDrop formatter, so an ObligationDrop whose first
                                // element is nil fails too.
                                throw new InvalidOperationException("typecode is null, struct not supported");
                            }

                            // Raises the depth for the nested key before reading its members; the
                            // decrement after the constructor balances it on success.
                            options.Security.DepthStep(ref reader);
                            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                            // The loop runs over the length written in the data, which may be more
                            // or fewer than three.
                            int length = reader.ReadArrayHeader();
                            // objectName holds element 0, the value Serialize wrote from the
                            // Object member; it stays null when the array is empty.
                            string objectName = null;
                            string branchId = null;
                            // A two-element array leaves arm as Satisfying. For example, an array
                            // holding "T" and "b1" gives an ObligationKey built from "T", "b1" and
                            // Satisfying.
                            global::Snowflake.SnowConvert.Testbed.BranchArm arm = global::Snowflake.SnowConvert.Testbed.BranchArm.Satisfying;
                            for (int i = 0; i < length; i++)
                            {
                                // Element positions match the write order: 0 is Object, 1 is
                                // BranchId, 2 is Arm.
                                switch (i)
                                {
                                    case 0:
                                        objectName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        branchId = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        // Arm is decoded with the same resolved BranchArm
                                        // formatter that Serialize used, so both sides must share
                                        // one encoding.
                                        arm = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.BranchArm>().Deserialize(ref reader, options);
                                        break;
                                    default:
                                        // Any element from index 3 onward is read past and
                                        // dropped, keeping the reader on the right token for the
                                        // next value.
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The constructor takes objectName, branchId and arm in that order,
                            // after all elements have been consumed.
                            global::Snowflake.SnowConvert.Testbed.ObligationKey result = new global::Snowflake.SnowConvert.Testbed.ObligationKey(objectName, branchId, arm);
                            // Balances the DepthStep taken before the header was read.
                            reader.Depth--;
                            return result;
                        }
                    }

                    internal partial class State
                    {
                        /// <summary>AntiJoinProbeBindingState.</summary>
                        internal sealed class AntiJoinProbeBindingStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState>
                        {
                            /// <summary>
                            /// Encodes the binding as a five-element array: ParentTable,
                            /// ChildColumns, ParentColumns, MissFraction, NullAware. The
                            /// Deserialize switch must keep these same positions.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // This type accepts null, which is written as a single nil token
                                // with no array and no members.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Five values follow: a string, two string lists and two
                                // primitives.
                                writer.WriteArrayHeader(5);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentTable, options);
                                // Both column lists use the resolver's formatter for read-only
                                // lists of strings; ChildColumns comes before ParentColumns, and
                                // that order is the only thing that tells the two lists apart when
                                // reading.
                                formatterResolver.GetFormatterWithVerify<IReadOnlyList<string>>().Serialize(ref writer, value.ChildColumns, options);
                                formatterResolver.GetFormatterWithVerify<IReadOnlyList<string>>().Serialize(ref writer, value.ParentColumns, options);
                                // MissFraction is written by the writer itself as a double,
                                // without asking the resolver for a formatter.
                                writer.Write(value.MissFraction);
                                // NullAware is likewise written directly as a boolean and is the
                                // fifth and last element.
                                writer.Write(value.NullAware);
                            }

                            /// <summary>
                            /// Reads the five-element array back into a new instance. A nil gives
                            /// null, missing trailing elements keep their defaults, and extra
                            /// elements are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil round-trips to null, matching the nil that Serialize
                                // writes for a null value.
                                if (reader.TryReadNil())
                                {
                                    // Returning here, before DepthStep, leaves the reader's depth
                                    // unchanged.
                                    return null;
                                }

                                // Raises the depth before the nested lists are read; the decrement
                                // after the object is built balances it.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // The element count comes from the data, so a shorter or longer
                                // array than five is handled by the defaults and the skip below.
                                int length = reader.ReadArrayHeader();
                                string parentTable = null;
                                // Both lists stay null if the array ends before index 1 or 2, so
                                // callers of a truncated value can see null columns.
                                IReadOnlyList<string> childColumns = null;
                                IReadOnlyList<string> parentColumns = null;
                                // A three-element array leaves missFraction at 0 and nullAware
                                // false, while the first three members are still decoded.
                                double missFraction = 0d;
                                bool nullAware = false;
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        // The case numbers here must equal the positions in
                                        // Serialize; for example, swapping cases 1 and 2 would
                                        // exchange child and parent columns without any error.
                                        case 0:
                                            parentTable = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            childColumns = formatterResolver.GetFormatterWithVerify<IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            parentColumns = formatterResolver.GetFormatterWithVerify<IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // Index 3 is read as a double to match the writer's
                                            // Write call for MissFraction.
                                            missFraction = reader.ReadDouble();
                                            break;
                                        case 4:
                                            // Index 4 is read as a boolean to match how NullAware
                                            // was written.
                                            nullAware = reader.ReadBoolean();
                                            break;
                                        default:
                                            // Elements from index 5 onward are skipped whole, so
                                            // arrays with more than five elements still decode.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The object initializer runs after the loop and assigns every
                                // property, each getting either the decoded value or the default
                                // set before the loop.
                                global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState result = new global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState
                                {
                                    ParentTable = parentTable,
                                    ChildColumns = childColumns,
                                    ParentColumns = parentColumns,
                                    MissFraction = missFraction,
                                    NullAware = nullAware,
                                };
                                // Undoes the DepthStep once the instance is built.
                                reader.Depth--;
                                return result;
                            }
                        }

                        /// <summary>AntiJoinState.</summary>
                        internal sealed partial class AntiJoinStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.AntiJoinState>
                        {
                            /// <summary>
                            /// Encodes the state as a three-element array: FkColumn,
                            /// ParentReference, AntiJoinFraction. Deserialize must keep the same
                            /// positions.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.AntiJoinState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null value becomes a single nil token, which Deserialize turns
                                // back into null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // Two strings and one double follow this header.
                                writer.WriteArrayHeader(3);
                                // FkColumn and ParentReference both go through the string
                                // formatter, so a null in either still takes up its position.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FkColumn, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentReference, options);
                                // AntiJoinFraction is written directly by the writer as a double.
                                writer.Write(value.AntiJoinFraction);
                            }

                            /// <summary>
                            /// Rebuilds the state from its array. A nil gives null, a short array
                            /// leaves defaults, and extra elements are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.AntiJoinState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // Mirrors the nil that Serialize writes for a null value.
                                if (reader.TryReadNil())
                                {
                                    // The return comes before DepthStep, so the depth is untouched
                                    // on this path.
                                    return null;
                                }

                                // Raises the depth for this nested value; the decrement before
                                // returning balances it.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // The loop runs over the length written in the data rather than a
                                // fixed three.
                                int length = reader.ReadArrayHeader();
                                string fkColumn = null;
                                string parentReference = null;
                                // A two-element array gives FkColumn and ParentReference with an
                                // AntiJoinFraction of 0.
                                double antiJoinFraction = 0d;
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        // Position 0 is FkColumn and position 1 is
                                        // ParentReference, the same order in which Serialize
                                        // writes them.
                                        case 0:
                                            fkColumn = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            parentReference = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // Index 2 is read as a double, matching the direct
                                            // Write of AntiJoinFraction.
                                            antiJoinFraction = reader.ReadDouble();
                                            break;
                                        default:
                                            // Elements beyond index 2 are skipped whole, keeping
                                            // the reader aligned for the next value.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Properties are assigned after the loop, so a missing element
                                // leaves its default here rather than a partially read value.
                                global::Snowflake.SnowConvert.Testbed.State.AntiJoinState result = new global::Snowflake.SnowConvert.Testbed.State.AntiJoinState
                                {
                                    FkColumn = fkColumn,
                                    ParentReference = parentReference,
                                    AntiJoinFraction = antiJoinFraction,
                                };
                                // Balances the DepthStep once the instance is complete.
                                reader.Depth--;
                                return result;
                            }
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore SA1403
#pragma warning restore SA1649 // File name should match first type name
#pragma warning restore SA1629 // Documentation text should end with a period
