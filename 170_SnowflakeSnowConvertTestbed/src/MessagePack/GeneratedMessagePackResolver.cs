/*
 * Maps .NET types to MessagePack formatters for the Testbed serializer and keeps one formatter per
 * type. A caller asks the shared Instance for a formatter of T. The generic FormatterCache<T> then
 * asks the nested helper once; the helper turns the type into an integer key through
 * closedTypeLookup and builds the formatter chosen by a switch on that key. A type with no key, or
 * a key the switch lacks, yields null, which the resolver passes straight back. The lookup table
 * and the switch must agree on numbering, because the key is the only link between a type and the
 * formatter built for it.
 */
using System;
using MessagePack;

namespace MessagePack
{
    using System;
    using MessagePack;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// The constructor is private and empty, so code outside this class cannot create resolvers
        /// and must use Instance. No state is held per instance: cached formatters live in the
        /// static FormatterCache&lt;T&gt; fields. Any other instance made inside this class would
        /// hand out the same formatter objects.
        /// </summary>
        GeneratedMessagePackResolver()
        {

        }

        /// <summary>
        /// MessagePack calls this resolver entry point when it needs to write or read a value of
        /// type T. It does no lookup of its own; the work happens once in the type initializer of
        /// FormatterCache&lt;T&gt;, and each later call for the same T is a plain static field
        /// read. A null result means this resolver has no formatter for T. By the usual MessagePack
        /// convention, a composite resolver then asks its next resolver.
        /// </summary>
        public MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            // The first use of FormatterCache<T> for a given T runs its static constructor before
            // the field is read. So the first call for a type pays for the lookup and the
            // allocation, and later calls do not. If that static constructor threw, this line
            // throws TypeInitializationException on this call and on every later call for the same
            // T.
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// Created when GeneratedMessagePackResolver's type is initialized and never replaced,
        /// because the field is readonly. It is typed as the interface, so holders of it see only
        /// GetFormatter&lt;T&gt;.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();

        /// <summary>
        /// The runtime keeps a separate copy of this static class for each closed type argument,
        /// each with its own Formatter field and its own static constructor run.
        /// FormatterCache&lt;IReadOnlyList&lt;string&gt;&gt; and FormatterCache&lt;string&gt; never
        /// share state, so the type system itself serves as the per-type cache.
        /// </summary>
        static class FormatterCache<T>
        {
            /// <summary>
            /// Assigned at most once, inside the static constructor. It stays at its default of
            /// null when the helper finds nothing for T. Because it is static and readonly, the
            /// same formatter object is returned to every caller on every thread for the life of
            /// the process, so the formatters built by the helper must tolerate shared use.
            /// </summary>
            internal static readonly MessagePack.Formatters.IMessagePackFormatter<T> Formatter;

            /// <summary>
            /// The runtime runs this once per T, the first time the class is touched, and makes
            /// other threads that reach it meanwhile wait. Two threads asking for the same new type
            /// therefore cannot build two formatters. Any exception here, including a failed cast,
            /// leaves FormatterCache&lt;T&gt; unusable for the rest of the process.
            /// </summary>
            static FormatterCache()
            {
                // The helper works on a runtime Type rather than a generic argument, so one lookup
                // table and one switch serve all types. In exchange, it returns an object that
                // must be cast back to the typed interface below. The helper builds a new
                // formatter on each call; this static constructor is what limits that to one call
                // per T.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // Null means T has no key in closedTypeLookup, or has a key the switch does not
                // handle. Skipping the assignment keeps Formatter null, so GetFormatter<T> reports
                // the type as unsupported instead of failing.
                if (f != null)
                {
                    // The cast holds only if the formatter at T's key really formats T. For
                    // example, if IReadOnlyList<string> maps to 74, the helper returns
                    // InterfaceReadOnlyListFormatter<string>, which implements
                    // IMessagePackFormatter<IReadOnlyList<string>>. A key that points to a
                    // formatter for a different type throws InvalidCastException here, and the
                    // caller sees it as TypeInitializationException at GetFormatter<T>.
                    Formatter = (MessagePack.Formatters.IMessagePackFormatter<T>)f;
                }
            }
        }

        private static partial class GeneratedMessagePackResolverGetFormatterHelper
        {
            /// <summary>
            /// Turns a type into a newly allocated formatter in two steps: a table lookup gives an
            /// integer key, then a switch constructs the formatter for that key. Keys 0 to 75 build
            /// 76 InterfaceReadOnlyListFormatter instances for read-only lists. Keys 76 to 171
            /// build one of 96 formatters for single types. Anything else returns null.
            /// </summary>
            internal static object GetFormatter(Type t)
            {
                // Declared on its own line because TryGetValue fills it as an out argument. Its
                // value matters only when the lookup succeeds.
                int key;
                // A type with no entry in the table returns null here, before the switch is
                // reached. A type that is in the table but has no matching case below also ends in
                // null, through the default branch.
                if (!closedTypeLookup.TryGetValue(t, out key)) return null;

                // The key numbering must match closedTypeLookup entry for entry, because nothing
                // else ties a case number to a type. Inserting a type in the middle means
                // renumbering every later case together with the table. Otherwise types receive
                // each other's formatters and fail the cast in FormatterCache<T>.
                switch (key)
                {
                    // Keys 0 to 73 each give an InterfaceReadOnlyListFormatter over one Testbed
                    // element type. The list formatter writes an array header with the count, then
                    // each element. It gets the element formatter from the resolver in the
                    // serializer options at run time, so an element type also needs an entry of
                    // its own. For example, ObligationDrop here at 0 has ObligationDropFormatter
                    // at 79.
                    case 0: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.ObligationDrop>();
                    case 1: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.ObligationKey>();
                    case 2: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingState>();
                    case 3: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.AntiJoinState>();
                    case 4: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState>();
                    case 5: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState>();
                    case 6: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ClusterState>();
                    case 7: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment>();
                    case 8: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ColumnState>();
                    case 9: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroup>();
                    case 10: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ContractFactState>();
                    case 11: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.CorrelatedGroupState>();
                    case 12: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.CorrelatedGroupTableState>();
                    case 13: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionState>();
                    case 14: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState>();
                    case 15: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState>();
                    case 16: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket>();
                    case 17: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup>();
                    case 18: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ExprState>();
                    case 19: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState>();
                    case 20: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.FlatFileColumnState>();
                    case 21: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.FlatFileSinkState>();
                    case 22: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ForeignKeyGroupState>();
                    case 23: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ForeignKeyState>();
                    case 24: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.HttpParameterState>();
                    case 25: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.HttpRequestState>();
                    case 26: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.HttpSinkFieldState>();
                    case 27: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.IndexState>();
                    case 28: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.InputFileState>();
                    case 29: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.InputFileVariableState>();
                    case 30: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.InsertTargetColumnState>();
                    case 31: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationState>();
                    case 32: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.InsertTargetState>();
                    case 33: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.JointConstraintState>();
                    case 34: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnState>();
                    case 35: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseClassState>();
                    case 36: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupState>();
                    case 37: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberState>();
                    case 38: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUniverseState>();
                    case 39: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.KeyUsageState>();
                    case 40: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.LikePatternTokenState>();
                    case 41: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.MergeKeyCorrelationState>();
                    case 42: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.MiddleValueState>();
                    case 43: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ObservedArgumentState>();
                    case 44: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ParameterBindingState>();
                    case 45: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ParameterPinState>();
                    case 46: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>();
                    case 47: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.PredicateFillState>();
                    case 48: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState>();
                    case 49: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState>();
                    case 50: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState>();
                    case 51: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>();
                    case 52: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState>();
                    case 53: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState>();
                    case 54: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState>();
                    case 55: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardState>();
                    case 56: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterState>();
                    case 57: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedurePredicateState>();
                    case 58: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinState>();
                    case 59: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.RequiredLiteralState>();
                    case 60: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState>();
                    case 61: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState>();
                    case 62: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState>();
                    case 63: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState>();
                    case 64: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState>();
                    case 65: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState>();
                    case 66: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup>();
                    case 67: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.SourceSpanState>();
                    case 68: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.StringSegmentState>();
                    case 69: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.TemporalAlignmentState>();
                    case 70: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.TemporalWindowBindingState>();
                    case 71: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.TemporalWindowFilterState>();
                    case 72: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.TestbedConstraintSourceState>();
                    case 73: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::Snowflake.SnowConvert.Testbed.State.TestbedTableState>();
                    // Key 74 covers lists of plain strings. No case here formats string itself, so
                    // the element formatter must come from whatever other resolvers the serializer
                    // options carry.
                    case 74: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<string>();
                    case 75: return new global::MessagePack.Formatters.InterfaceReadOnlyListFormatter<global::System.Collections.Generic.IReadOnlyList<string>>();
                    // From key 76 on, each case builds a formatter that serializes one type
                    // directly rather than a list. Keys 76 to 80 come from
                    // Snowflake.SnowConvert.Testbed or its Generation namespace, and every case
                    // from 81 to 171 comes from Testbed.State.
                    case 76: return new Snowflake.SnowConvert.Testbed.BranchArmFormatter();
                    case 77: return new Snowflake.SnowConvert.Testbed.ObligationDropReasonFormatter();
                    case 78: return new Snowflake.SnowConvert.Testbed.Generation.ValueKindFormatter();
                    // Keys 79 and 80 give the element formatters for the lists at keys 0 and 1, so
                    // those list formatters can resolve their elements through this resolver.
                    case 79: return new Snowflake.SnowConvert.Testbed.ObligationDropFormatter();
                    case 80: return new Snowflake.SnowConvert.Testbed.ObligationKeyFormatter();
                    // The State formatters pair with the list cases above by element type. For
                    // example, AntiJoinProbeBindingState has its list at 2 and its own formatter
                    // here at 81, a fixed offset of 79 for the first few entries. Later types
                    // without list cases break that offset.
                    case 81: return new Snowflake.SnowConvert.Testbed.State.AntiJoinProbeBindingStateFormatter();
                    case 82: return new Snowflake.SnowConvert.Testbed.State.AntiJoinStateFormatter();
                    case 83: return new Snowflake.SnowConvert.Testbed.State.BranchColumnRefStateFormatter();
                    case 84: return new Snowflake.SnowConvert.Testbed.State.CheckConstraintStateFormatter();
                    case 85: return new Snowflake.SnowConvert.Testbed.State.ClusterStateFormatter();
                    case 86: return new Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignmentFormatter();
                    // ColumnDerivationState appears only here and has no list case among keys 0 to
                    // 73. From this point the distance between a type's list key and its own
                    // formatter key grows beyond 79: ColumnState has its list at 8 and its
                    // formatter at 88.
                    case 87: return new Snowflake.SnowConvert.Testbed.State.ColumnDerivationStateFormatter();
                    case 88: return new Snowflake.SnowConvert.Testbed.State.ColumnStateFormatter();
                    case 89: return new Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroupFormatter();
                    case 90: return new Snowflake.SnowConvert.Testbed.State.ContractFactStateFormatter();
                    case 91: return new Snowflake.SnowConvert.Testbed.State.CorrelatedGroupStateFormatter();
                    case 92: return new Snowflake.SnowConvert.Testbed.State.CorrelatedGroupTableStateFormatter();
                    case 93: return new Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionStateFormatter();
                    case 94: return new Snowflake.SnowConvert.Testbed.State.DerivedColumnInputStateFormatter();
                    case 95: return new Snowflake.SnowConvert.Testbed.State.DerivedKeyStateFormatter();
                    case 96: return new Snowflake.SnowConvert.Testbed.State.ExcelFileLayoutStateFormatter();
                    case 97: return new Snowflake.SnowConvert.Testbed.State.ExcelTemplateStateFormatter();
                    case 98: return new Snowflake.SnowConvert.Testbed.State.ExclusionBucketFormatter();
                    case 99: return new Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroupFormatter();
                    case 100: return new Snowflake.SnowConvert.Testbed.State.ExprStateFormatter();
                    case 101: return new Snowflake.SnowConvert.Testbed.State.FilteredUniqueStateFormatter();
                    case 102: return new Snowflake.SnowConvert.Testbed.State.FlatFileColumnStateFormatter();
                    case 103: return new Snowflake.SnowConvert.Testbed.State.FlatFileLayoutStateFormatter();
                    case 104: return new Snowflake.SnowConvert.Testbed.State.FlatFileSinkStateFormatter();
                    case 105: return new Snowflake.SnowConvert.Testbed.State.ForeignKeyGroupStateFormatter();
                    case 106: return new Snowflake.SnowConvert.Testbed.State.ForeignKeyStateFormatter();
                    case 107: return new Snowflake.SnowConvert.Testbed.State.HttpParameterBoundStateFormatter();
                    case 108: return new Snowflake.SnowConvert.Testbed.State.HttpParameterStateFormatter();
                    case 109: return new Snowflake.SnowConvert.Testbed.State.HttpRequestStateFormatter();
                    case 110: return new Snowflake.SnowConvert.Testbed.State.HttpSinkFieldStateFormatter();
                    case 111: return new Snowflake.SnowConvert.Testbed.State.HttpSinkStateFormatter();
                    case 112: return new Snowflake.SnowConvert.Testbed.State.IndexKeyByteBudgetStateFormatter();
                    case 113: return new Snowflake.SnowConvert.Testbed.State.IndexStateFormatter();
                    case 114: return new Snowflake.SnowConvert.Testbed.State.InputFileStateFormatter();
                    case 115: return new Snowflake.SnowConvert.Testbed.State.InputFileVariableStateFormatter();
                    case 116: return new Snowflake.SnowConvert.Testbed.State.InsertTargetColumnStateFormatter();
                    case 117: return new Snowflake.SnowConvert.Testbed.State.InsertTargetDerivationStateFormatter();
                    case 118: return new Snowflake.SnowConvert.Testbed.State.InsertTargetStateFormatter();
                    case 119: return new Snowflake.SnowConvert.Testbed.State.JointConstraintStateFormatter();
                    case 120: return new Snowflake.SnowConvert.Testbed.State.JsonDocumentColumnStateFormatter();
                    case 121: return new Snowflake.SnowConvert.Testbed.State.JsonDocumentStateFormatter();
                    case 122: return new Snowflake.SnowConvert.Testbed.State.KeyUniverseClassStateFormatter();
                    case 123: return new Snowflake.SnowConvert.Testbed.State.KeyUniverseDrawGroupStateFormatter();
                    case 124: return new Snowflake.SnowConvert.Testbed.State.KeyUniverseMemberStateFormatter();
                    case 125: return new Snowflake.SnowConvert.Testbed.State.KeyUniverseStateFormatter();
                    case 126: return new Snowflake.SnowConvert.Testbed.State.KeyUsageStateFormatter();
                    case 127: return new Snowflake.SnowConvert.Testbed.State.LikePatternStateFormatter();
                    case 128: return new Snowflake.SnowConvert.Testbed.State.LikePatternTokenStateFormatter();
                    case 129: return new Snowflake.SnowConvert.Testbed.State.MergeKeyCorrelationStateFormatter();
                    case 130: return new Snowflake.SnowConvert.Testbed.State.MiddleValueStateFormatter();
                    case 131: return new Snowflake.SnowConvert.Testbed.State.NullSubstitutionStateFormatter();
                    case 132: return new Snowflake.SnowConvert.Testbed.State.ObligationLedgerStateFormatter();
                    case 133: return new Snowflake.SnowConvert.Testbed.State.ObservedArgumentStateFormatter();
                    case 134: return new Snowflake.SnowConvert.Testbed.State.ParameterBindingStateFormatter();
                    case 135: return new Snowflake.SnowConvert.Testbed.State.ParameterPinStateFormatter();
                    case 136: return new Snowflake.SnowConvert.Testbed.State.ParameterRangeStateFormatter();
                    case 137: return new Snowflake.SnowConvert.Testbed.State.PeriodStateFormatter();
                    case 138: return new Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticStateFormatter();
                    case 139: return new Snowflake.SnowConvert.Testbed.State.PredicateFillStateFormatter();
                    case 140: return new Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentStateFormatter();
                    case 141: return new Snowflake.SnowConvert.Testbed.State.ProcedureBranchStateFormatter();
                    case 142: return new Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingStateFormatter();
                    case 143: return new Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionStateFormatter();
                    case 144: return new Snowflake.SnowConvert.Testbed.State.ProcedureJoinStateFormatter();
                    case 145: return new Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingStateFormatter();
                    case 146: return new Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnStateFormatter();
                    case 147: return new Snowflake.SnowConvert.Testbed.State.ProcedureParameterForwardStateFormatter();
                    case 148: return new Snowflake.SnowConvert.Testbed.State.ProcedureParameterStateFormatter();
                    case 149: return new Snowflake.SnowConvert.Testbed.State.ProcedurePredicateStateFormatter();
                    case 150: return new Snowflake.SnowConvert.Testbed.State.ProcedureSemiAntiJoinStateFormatter();
                    case 151: return new Snowflake.SnowConvert.Testbed.State.RangeStateFormatter();
                    case 152: return new Snowflake.SnowConvert.Testbed.State.RequiredLiteralStateFormatter();
                    case 153: return new Snowflake.SnowConvert.Testbed.State.RowByteBudgetStateFormatter();
                    case 154: return new Snowflake.SnowConvert.Testbed.State.RowScopedJoinStateFormatter();
                    case 155: return new Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterStateFormatter();
                    case 156: return new Snowflake.SnowConvert.Testbed.State.ScriptCommandStateFormatter();
                    case 157: return new Snowflake.SnowConvert.Testbed.State.ScriptInputFileStateFormatter();
                    case 158: return new Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberStateFormatter();
                    case 159: return new Snowflake.SnowConvert.Testbed.State.ScriptLabelRowStateFormatter();
                    case 160: return new Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetStateFormatter();
                    case 161: return new Snowflake.SnowConvert.Testbed.State.ScriptWorkbookStateFormatter();
                    case 162: return new Snowflake.SnowConvert.Testbed.State.SharedKeyGroupFormatter();
                    case 163: return new Snowflake.SnowConvert.Testbed.State.SourceSpanStateFormatter();
                    case 164: return new Snowflake.SnowConvert.Testbed.State.StringLayoutStateFormatter();
                    case 165: return new Snowflake.SnowConvert.Testbed.State.StringSegmentStateFormatter();
                    case 166: return new Snowflake.SnowConvert.Testbed.State.TemporalAlignmentStateFormatter();
                    case 167: return new Snowflake.SnowConvert.Testbed.State.TemporalWindowBindingStateFormatter();
                    case 168: return new Snowflake.SnowConvert.Testbed.State.TemporalWindowFilterStateFormatter();
                    case 169: return new Snowflake.SnowConvert.Testbed.State.TestbedConstraintSourceStateFormatter();
                    // Key 170 builds TestbedStateFormatter. Its type has no list counterpart among
                    // keys 0 to 73, unlike TestbedTableState, which has its list at 73 and its
                    // formatter at 171.
                    case 170: return new Snowflake.SnowConvert.Testbed.State.TestbedStateFormatter();
                    case 171: return new Snowflake.SnowConvert.Testbed.State.TestbedTableStateFormatter();
                    // Reached only for a key that closedTypeLookup returns but no case handles. It
                    // yields null just like an unmapped type, so FormatterCache<T> keeps a null
                    // Formatter instead of throwing.
                    default: return null;
                }
            }
        }
    }
}
