/*
 * Converts the testbed's persisted state objects to and from MessagePack using positional
 * formatters. Each object is written as a fixed-length array whose element position identifies the
 * field, and it is read back by walking that array index by index. TestbedStateFormatter covers
 * the root state, TestbedTableStateFormatter covers one table, and nested lists and objects go to
 * whatever formatter the options' resolver returns for their type. The three enum formatters store
 * values as plain integers. The nested partial classes repeat the model's namespace path inside
 * GeneratedMessagePackResolver, so the model types are reached through global::-qualified aliases:
 * inside the nested class Snowflake, an unqualified Snowflake.SnowConvert would bind to that
 * nested class instead of the namespace.
 */
using System.Collections.Generic;
using MessagePack.Formatters;
using TestbedModel = global::Snowflake.SnowConvert.Testbed;
using StateModel = global::Snowflake.SnowConvert.Testbed.State;

namespace MessagePack;

internal partial class GeneratedMessagePackResolver : IFormatterResolver
{
    internal partial class Snowflake
    {
        internal partial class SnowConvert
        {
            internal partial class Testbed
            {
                internal partial class State
                {
                    /// <summary>
                    /// Formatter for the root TestbedState. Its array has sixteen slots: slot 0 is
                    /// written as nil and ignored when read, and slots 1 to 15 carry the fields in
                    /// the order Serialize writes them.
                    /// </summary>
                    internal sealed class TestbedStateFormatter : IMessagePackFormatter<StateModel.TestbedState>
                    {
                        /// <summary>
                        /// Writes the state as a 16-element array. The order of the calls below is
                        /// the format itself: each call fills the next array slot, so moving a line
                        /// changes which field a reader finds at that position and misreads data
                        /// written earlier.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, StateModel.TestbedState value, MessagePackSerializerOptions options)
                        {
                            // A null state becomes a single nil token instead of an array;
                            // Deserialize maps that nil back to null, so null round-trips.
                            if (value == null)
                            {
                                writer.WriteNil();
                                // Returning here means no array header is written for a null
                                // state.
                                return;
                            }

                            // Every nested value is written through the resolver in the options,
                            // so the encoding of the lists and the ledger depends on the
                            // formatters that resolver provides. GetFormatterWithVerify throws if
                            // it has none for the requested type.
                            var resolver = options.Resolver;
                            // The count must equal the number of values written below, one nil
                            // plus fifteen fields; a mismatch leaves the array malformed for any
                            // reader.
                            writer.WriteArrayHeader(16);
                            // Occupies slot 0, which Deserialize has no case for and skips, so the
                            // fields sit at positions numbered from 1.
                            writer.WriteNil();
                            // Strings go through the resolver's string formatter; a null string is
                            // stored as nil and reads back as null.
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceFingerprint, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ToolVersion, options);
                            // Each list is handed whole to the resolver's formatter for that list
                            // type, which looks up the element formatter, for example the one for
                            // TestbedTableState, for every entry.
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TestbedTableState>>().Serialize(ref writer, value.Tables, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ClusterState>>().Serialize(ref writer, value.Clusters, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.CorrelatedGroupState>>().Serialize(ref writer, value.CorrelatedGroups, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TestbedConstraintSourceState>>().Serialize(ref writer, value.ConstraintSources, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TemporalWindowBindingState>>().Serialize(ref writer, value.TemporalWindowBindings, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.PredicateFillState>>().Serialize(ref writer, value.PredicateFills, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.KeyUniverseState>>().Serialize(ref writer, value.KeyUniverses, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.DerivedKeyState>>().Serialize(ref writer, value.DerivedKeys, options);
                            // The revisions are nullable longs, so an absent revision stays
                            // distinct from zero: null is written as nil, while 0 is written as an
                            // integer.
                            resolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.StateRevision, options);
                            resolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.CompiledRevision, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CompiledToolVersion, options);
                            // The ledger is a single nested object, not a list, at slot 14 between
                            // the compiled tool version and the contract facts.
                            resolver.GetFormatterWithVerify<StateModel.ObligationLedgerState>().Serialize(ref writer, value.ObligationLedger, options);
                            // Slot 15 is the last one. A field added after it needs the header
                            // count raised to 17 and a matching case 16 in Deserialize.
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ContractFactState>>().Serialize(ref writer, value.ContractFacts, options);
                        }

                        /// <summary>
                        /// Rebuilds a TestbedState from the array Serialize writes, and accepts
                        /// arrays of other lengths: missing trailing slots leave their fields null,
                        /// and extra slots are skipped. For example, a 14-element array fills
                        /// SourceFingerprint through CompiledToolVersion and leaves
                        /// ObligationLedger and ContractFacts null.
                        /// </summary>
                        public StateModel.TestbedState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // A nil token in place of the array yields a null state and consumes
                            // that token.
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            // Raises reader.Depth and throws once it exceeds the maximum object
                            // graph depth in the security options, which bounds recursion through
                            // nested payloads; the matching decrement comes just before the
                            // return.
                            options.Security.DepthStep(ref reader);
                            var resolver = options.Resolver;
                            // Throws if the next token is not an array. The length read here, not
                            // the 16 the serializer writes, drives the loop below.
                            var length = reader.ReadArrayHeader();

                            // Each field starts at null so that slots absent from a shorter array
                            // simply stay null in the result.
                            string sourceFingerprint = null;
                            string toolVersion = null;
                            IReadOnlyList<StateModel.TestbedTableState> tables = null;
                            IReadOnlyList<StateModel.ClusterState> clusters = null;
                            IReadOnlyList<StateModel.CorrelatedGroupState> correlatedGroups = null;
                            IReadOnlyList<StateModel.TestbedConstraintSourceState> constraintSources = null;
                            IReadOnlyList<StateModel.TemporalWindowBindingState> temporalWindowBindings = null;
                            IReadOnlyList<StateModel.PredicateFillState> predicateFills = null;
                            IReadOnlyList<StateModel.KeyUniverseState> keyUniverses = null;
                            IReadOnlyList<StateModel.DerivedKeyState> derivedKeys = null;
                            long? stateRevision = null;
                            long? compiledRevision = null;
                            string compiledToolVersion = null;
                            StateModel.ObligationLedgerState obligationLedger = null;
                            IReadOnlyList<StateModel.ContractFactState> contractFacts = null;

                            // Visits every slot in order. Each branch must consume exactly one
                            // MessagePack value so the reader stays aligned with the next slot.
                            for (var index = 0; index < length; index++)
                            {
                                // There is no case 0, so the nil placeholder falls to the default
                                // branch and is skipped.
                                switch (index)
                                {
                                    // Slot 1 is the first real field because slot 0 is the
                                    // placeholder.
                                    case 1:
                                        sourceFingerprint = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        toolVersion = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 3:
                                        tables = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TestbedTableState>>().Deserialize(ref reader, options);
                                        break;
                                    case 4:
                                        clusters = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ClusterState>>().Deserialize(ref reader, options);
                                        break;
                                    case 5:
                                        correlatedGroups = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.CorrelatedGroupState>>().Deserialize(ref reader, options);
                                        break;
                                    case 6:
                                        constraintSources = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TestbedConstraintSourceState>>().Deserialize(ref reader, options);
                                        break;
                                    case 7:
                                        temporalWindowBindings = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TemporalWindowBindingState>>().Deserialize(ref reader, options);
                                        break;
                                    case 8:
                                        predicateFills = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.PredicateFillState>>().Deserialize(ref reader, options);
                                        break;
                                    case 9:
                                        keyUniverses = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.KeyUniverseState>>().Deserialize(ref reader, options);
                                        break;
                                    case 10:
                                        derivedKeys = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.DerivedKeyState>>().Deserialize(ref reader, options);
                                        break;
                                    case 11:
                                        // A nil here gives a null revision rather than 0,
                                        // mirroring the nullable write.
                                        stateRevision = resolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                        break;
                                    case 12:
                                        compiledRevision = resolver.GetFormatterWithVerify<long?>().Deserialize(ref reader, options);
                                        break;
                                    case 13:
                                        compiledToolVersion = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 14:
                                        obligationLedger = resolver.GetFormatterWithVerify<StateModel.ObligationLedgerState>().Deserialize(ref reader, options);
                                        break;
                                    case 15:
                                        contractFacts = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ContractFactState>>().Deserialize(ref reader, options);
                                        break;
                                    // Skip consumes one whole value, including any nested array or
                                    // map, so slot 0 and any slot past 15 are passed over without
                                    // disturbing alignment.
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // The object is created only after all slots are read, with each
                            // property set from the collected locals; properties for slots the
                            // array lacked keep the null assigned above.
                            var state = new StateModel.TestbedState
                            {
                                SourceFingerprint = sourceFingerprint,
                                ToolVersion = toolVersion,
                                Tables = tables,
                                Clusters = clusters,
                                CorrelatedGroups = correlatedGroups,
                                ConstraintSources = constraintSources,
                                TemporalWindowBindings = temporalWindowBindings,
                                PredicateFills = predicateFills,
                                KeyUniverses = keyUniverses,
                                DerivedKeys = derivedKeys,
                                StateRevision = stateRevision,
                                CompiledRevision = compiledRevision,
                                CompiledToolVersion = compiledToolVersion,
                                ObligationLedger = obligationLedger,
                                ContractFacts = contractFacts
                            };
                            // Undoes the DepthStep increment so that values the caller reads
                            // afterwards are counted at the right depth.
                            reader.Depth--;
                            return state;
                        }
                    }

                    /// <summary>
                    /// Formatter for one table's state. Unlike the root state it has no
                    /// placeholder, so its 36 fields occupy slots 0 to 35.
                    /// </summary>
                    internal sealed class TestbedTableStateFormatter : IMessagePackFormatter<StateModel.TestbedTableState>
                    {
                        /// <summary>
                        /// Writes the table as a 36-element array, one slot per field, in the order
                        /// of the calls below; Deserialize's case numbers expect exactly this
                        /// order.
                        /// </summary>
                        public void Serialize(ref MessagePackWriter writer, StateModel.TestbedTableState value, MessagePackSerializerOptions options)
                        {
                            // A null table is written as nil, which Deserialize reads back as
                            // null.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            var resolver = options.Resolver;
                            // Must match the thirty-six writes that follow. Adding a field means
                            // raising this count and appending both the write and a case numbered
                            // 36.
                            writer.WriteArrayHeader(36);
                            // Slot 0 holds the Object property, which Deserialize reads into a
                            // local named objectName.
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Object, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ObjectType, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Backend, options);
                            // Seed and RowCount are written directly as MessagePack integers in
                            // the smallest encoding that fits, not through the resolver;
                            // Deserialize reads them back with ReadInt32.
                            writer.Write(value.Seed);
                            writer.Write(value.RowCount);
                            // String lists such as PrimaryKey go through the resolver's list
                            // formatter, which keeps element order.
                            resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Serialize(ref writer, value.PrimaryKey, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ColumnState>>().Serialize(ref writer, value.Columns, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ForeignKeyState>>().Serialize(ref writer, value.ForeignKeys, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Serialize(ref writer, value.Diagnostics, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ForeignKeyGroupState>>().Serialize(ref writer, value.ForeignKeyGroups, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.CheckConstraintState>>().Serialize(ref writer, value.TableChecks, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TemporalAlignmentState>>().Serialize(ref writer, value.TemporalAlignments, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.AntiJoinState>>().Serialize(ref writer, value.AntiJoins, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CodeUnitId, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ArtifactsPath, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.MergeKeyCorrelationState>>().Serialize(ref writer, value.MergeKeyCorrelations, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ParameterPinState>>().Serialize(ref writer, value.ParameterPins, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.IndexState>>().Serialize(ref writer, value.Indexes, options);
                            // Budget is a single nested object rather than a list, as are
                            // FlatFile, RowBudget, ExcelFile and JsonDocument further down; each
                            // goes through the resolver's formatter for its type.
                            resolver.GetFormatterWithVerify<StateModel.IndexKeyByteBudgetState>().Serialize(ref writer, value.Budget, options);
                            // The six source and target name parts occupy the consecutive slots 19
                            // to 24.
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceDatabase, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceSchema, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceName, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TargetDatabase, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TargetSchema, options);
                            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TargetName, options);
                            // The two booleans are written directly as MessagePack true or false
                            // at slots 25 and 26.
                            writer.Write(value.WrittenByEtl);
                            writer.Write(value.ReadByEtl);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.AntiJoinProbeBindingState>>().Serialize(ref writer, value.ProbeAntiJoins, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Serialize(ref writer, value.EtlOwnerArtifactsPaths, options);
                            resolver.GetFormatterWithVerify<StateModel.FlatFileLayoutState>().Serialize(ref writer, value.FlatFile, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.FilteredUniqueState>>().Serialize(ref writer, value.FilteredUniques, options);
                            resolver.GetFormatterWithVerify<StateModel.RowByteBudgetState>().Serialize(ref writer, value.RowBudget, options);
                            resolver.GetFormatterWithVerify<StateModel.ExcelFileLayoutState>().Serialize(ref writer, value.ExcelFile, options);
                            resolver.GetFormatterWithVerify<StateModel.JsonDocumentState>().Serialize(ref writer, value.JsonDocument, options);
                            resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Serialize(ref writer, value.HttpAnswerCalls, options);
                            // Slot 35 is the final one. Reading data whose array ends earlier
                            // leaves RowScopedJoins null.
                            resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.RowScopedJoinState>>().Serialize(ref writer, value.RowScopedJoins, options);
                        }

                        /// <summary>
                        /// Reads a table back slot by slot. A shorter array leaves the remaining
                        /// fields at their defaults: a 5-element array sets Object through RowCount
                        /// and leaves PrimaryKey and every later reference field null, with
                        /// WrittenByEtl and ReadByEtl false. An array longer than 36 has its extra
                        /// slots skipped.
                        /// </summary>
                        public StateModel.TestbedTableState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // A nil token gives a null table, matching the nil written for a null
                            // value.
                            if (reader.TryReadNil())
                            {
                                return null;
                            }

                            // Counts this table as one level of nesting against the configured
                            // maximum depth; reader.Depth is restored before returning.
                            options.Security.DepthStep(ref reader);
                            var resolver = options.Resolver;
                            // Throws if the next token is not an array. The actual length, not 36,
                            // bounds the loop.
                            var length = reader.ReadArrayHeader();

                            // These locals hold each slot's value until the object is built, and
                            // they keep their initial value when the slot is missing.
                            string objectName = null;
                            string objectType = null;
                            string backend = null;
                            // seed and rowCount stay 0 when the array ends before slots 3 and 4,
                            // so a missing value reads the same as a stored 0.
                            int seed = 0;
                            int rowCount = 0;
                            IReadOnlyList<string> primaryKey = null;
                            IReadOnlyList<StateModel.ColumnState> columns = null;
                            IReadOnlyList<StateModel.ForeignKeyState> foreignKeys = null;
                            IReadOnlyList<string> diagnostics = null;
                            IReadOnlyList<StateModel.ForeignKeyGroupState> foreignKeyGroups = null;
                            IReadOnlyList<StateModel.CheckConstraintState> tableChecks = null;
                            IReadOnlyList<StateModel.TemporalAlignmentState> temporalAlignments = null;
                            IReadOnlyList<StateModel.AntiJoinState> antiJoins = null;
                            string codeUnitId = null;
                            string artifactsPath = null;
                            IReadOnlyList<StateModel.MergeKeyCorrelationState> mergeKeyCorrelations = null;
                            IReadOnlyList<StateModel.ParameterPinState> parameterPins = null;
                            IReadOnlyList<StateModel.IndexState> indexes = null;
                            StateModel.IndexKeyByteBudgetState budget = null;
                            string sourceDatabase = null;
                            string sourceSchema = null;
                            string sourceName = null;
                            string targetDatabase = null;
                            string targetSchema = null;
                            string targetName = null;
                            // Likewise writtenByEtl and readByEtl stay false when slots 25 and 26
                            // are missing.
                            bool writtenByEtl = false;
                            bool readByEtl = false;
                            IReadOnlyList<StateModel.AntiJoinProbeBindingState> probeAntiJoins = null;
                            IReadOnlyList<string> etlOwnerArtifactsPaths = null;
                            StateModel.FlatFileLayoutState flatFile = null;
                            IReadOnlyList<StateModel.FilteredUniqueState> filteredUniques = null;
                            StateModel.RowByteBudgetState rowBudget = null;
                            StateModel.ExcelFileLayoutState excelFile = null;
                            StateModel.JsonDocumentState jsonDocument = null;
                            IReadOnlyList<string> httpAnswerCalls = null;
                            IReadOnlyList<StateModel.RowScopedJoinState> rowScopedJoins = null;

                            // One iteration per slot present in the array; each branch consumes
                            // exactly one value.
                            for (var index = 0; index < length; index++)
                            {
                                switch (index)
                                {
                                    // Case numbers start at 0 here, unlike TestbedState, because
                                    // this array has no placeholder slot.
                                    case 0:
                                        objectName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 1:
                                        objectType = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 2:
                                        backend = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 3:
                                        // ReadInt32 throws if the slot holds something other than
                                        // an integer, or an integer outside the int range.
                                        seed = reader.ReadInt32();
                                        break;
                                    case 4:
                                        rowCount = reader.ReadInt32();
                                        break;
                                    case 5:
                                        primaryKey = resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Deserialize(ref reader, options);
                                        break;
                                    case 6:
                                        columns = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ColumnState>>().Deserialize(ref reader, options);
                                        break;
                                    case 7:
                                        foreignKeys = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ForeignKeyState>>().Deserialize(ref reader, options);
                                        break;
                                    case 8:
                                        diagnostics = resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Deserialize(ref reader, options);
                                        break;
                                    case 9:
                                        foreignKeyGroups = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ForeignKeyGroupState>>().Deserialize(ref reader, options);
                                        break;
                                    case 10:
                                        tableChecks = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.CheckConstraintState>>().Deserialize(ref reader, options);
                                        break;
                                    case 11:
                                        temporalAlignments = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.TemporalAlignmentState>>().Deserialize(ref reader, options);
                                        break;
                                    case 12:
                                        antiJoins = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.AntiJoinState>>().Deserialize(ref reader, options);
                                        break;
                                    case 13:
                                        codeUnitId = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 14:
                                        artifactsPath = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 15:
                                        mergeKeyCorrelations = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.MergeKeyCorrelationState>>().Deserialize(ref reader, options);
                                        break;
                                    case 16:
                                        parameterPins = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.ParameterPinState>>().Deserialize(ref reader, options);
                                        break;
                                    case 17:
                                        indexes = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.IndexState>>().Deserialize(ref reader, options);
                                        break;
                                    case 18:
                                        budget = resolver.GetFormatterWithVerify<StateModel.IndexKeyByteBudgetState>().Deserialize(ref reader, options);
                                        break;
                                    case 19:
                                        sourceDatabase = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 20:
                                        sourceSchema = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 21:
                                        sourceName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 22:
                                        targetDatabase = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 23:
                                        targetSchema = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 24:
                                        targetName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                        break;
                                    case 25:
                                        // ReadBoolean throws if the slot is not a MessagePack
                                        // boolean, so a nil here fails instead of giving false.
                                        writtenByEtl = reader.ReadBoolean();
                                        break;
                                    case 26:
                                        readByEtl = reader.ReadBoolean();
                                        break;
                                    case 27:
                                        probeAntiJoins = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.AntiJoinProbeBindingState>>().Deserialize(ref reader, options);
                                        break;
                                    case 28:
                                        etlOwnerArtifactsPaths = resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Deserialize(ref reader, options);
                                        break;
                                    case 29:
                                        flatFile = resolver.GetFormatterWithVerify<StateModel.FlatFileLayoutState>().Deserialize(ref reader, options);
                                        break;
                                    case 30:
                                        filteredUniques = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.FilteredUniqueState>>().Deserialize(ref reader, options);
                                        break;
                                    case 31:
                                        rowBudget = resolver.GetFormatterWithVerify<StateModel.RowByteBudgetState>().Deserialize(ref reader, options);
                                        break;
                                    case 32:
                                        excelFile = resolver.GetFormatterWithVerify<StateModel.ExcelFileLayoutState>().Deserialize(ref reader, options);
                                        break;
                                    case 33:
                                        jsonDocument = resolver.GetFormatterWithVerify<StateModel.JsonDocumentState>().Deserialize(ref reader, options);
                                        break;
                                    case 34:
                                        httpAnswerCalls = resolver.GetFormatterWithVerify<IReadOnlyList<string>>().Deserialize(ref reader, options);
                                        break;
                                    case 35:
                                        rowScopedJoins = resolver.GetFormatterWithVerify<IReadOnlyList<StateModel.RowScopedJoinState>>().Deserialize(ref reader, options);
                                        break;
                                    // Slots numbered 36 or higher are skipped whole, so arrays
                                    // with extra trailing values still read.
                                    default:
                                        reader.Skip();
                                        break;
                                }
                            }

                            // Builds the table from the collected locals once the whole array has
                            // been consumed.
                            var table = new StateModel.TestbedTableState
                            {
                                Object = objectName,
                                ObjectType = objectType,
                                Backend = backend,
                                Seed = seed,
                                RowCount = rowCount,
                                PrimaryKey = primaryKey,
                                Columns = columns,
                                ForeignKeys = foreignKeys,
                                Diagnostics = diagnostics,
                                ForeignKeyGroups = foreignKeyGroups,
                                TableChecks = tableChecks,
                                TemporalAlignments = temporalAlignments,
                                AntiJoins = antiJoins,
                                CodeUnitId = codeUnitId,
                                ArtifactsPath = artifactsPath,
                                MergeKeyCorrelations = mergeKeyCorrelations,
                                ParameterPins = parameterPins,
                                Indexes = indexes,
                                Budget = budget,
                                SourceDatabase = sourceDatabase,
                                SourceSchema = sourceSchema,
                                SourceName = sourceName,
                                TargetDatabase = targetDatabase,
                                TargetSchema = targetSchema,
                                TargetName = targetName,
                                WrittenByEtl = writtenByEtl,
                                ReadByEtl = readByEtl,
                                ProbeAntiJoins = probeAntiJoins,
                                EtlOwnerArtifactsPaths = etlOwnerArtifactsPaths,
                                FlatFile = flatFile,
                                FilteredUniques = filteredUniques,
                                RowBudget = rowBudget,
                                ExcelFile = excelFile,
                                JsonDocument = jsonDocument,
                                HttpAnswerCalls = httpAnswerCalls,
                                RowScopedJoins = rowScopedJoins
                            };
                            // Restores the depth raised by DepthStep before handing the table
                            // back.
                            reader.Depth--;
                            return table;
                        }
                    }
                }

                /// <summary>
                /// Stores a BranchArm as its integer value rather than its name. Renaming members
                /// keeps stored data readable, while changing a member's number changes what old
                /// data means.
                /// </summary>
                internal sealed class BranchArmFormatter : IMessagePackFormatter<TestbedModel.BranchArm>
                {
                    public void Serialize(ref MessagePackWriter writer, TestbedModel.BranchArm value, MessagePackSerializerOptions options)
                    {
                        // The cast yields the enum's numeric value, which MessagePack writes as an
                        // integer.
                        writer.Write((int)value);
                    }

                    public TestbedModel.BranchArm Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                    {
                        // Any integer that fits in an int is cast back, whether or not the enum
                        // declares a member with that value; a non-integer token throws.
                        return (TestbedModel.BranchArm)reader.ReadInt32();
                    }
                }

                /// <summary>
                /// Stores ObligationDropReason by number, with the same integer encoding and the
                /// same consequences for renumbering as BranchArm.
                /// </summary>
                internal sealed class ObligationDropReasonFormatter : IMessagePackFormatter<TestbedModel.ObligationDropReason>
                {
                    public void Serialize(ref MessagePackWriter writer, TestbedModel.ObligationDropReason value, MessagePackSerializerOptions options)
                    {
                        writer.Write((int)value);
                    }

                    public TestbedModel.ObligationDropReason Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                    {
                        // As with BranchArm, numbers without a declared member pass through the
                        // cast unchanged.
                        return (TestbedModel.ObligationDropReason)reader.ReadInt32();
                    }
                }

                /// <summary>
                /// Mirrors the Generation nesting of the model so that the formatter for
                /// Generation.ValueKind sits under a matching path; the class itself holds no
                /// state.
                /// </summary>
                internal class Generation
                {
                    /// <summary>
                    /// Stores a Generation.ValueKind as its integer value and reads it back with
                    /// ReadInt32 and a cast.
                    /// </summary>
                    internal sealed class ValueKindFormatter : IMessagePackFormatter<TestbedModel.Generation.ValueKind>
                    {
                        public void Serialize(ref MessagePackWriter writer, TestbedModel.Generation.ValueKind value, MessagePackSerializerOptions options)
                        {
                            writer.Write((int)value);
                        }

                        public TestbedModel.Generation.ValueKind Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
                        {
                            // Undefined numbers come back as ValueKind values without a check, and
                            // integers outside the int range throw.
                            return (TestbedModel.Generation.ValueKind)reader.ReadInt32();
                        }
                    }
                }
            }
        }
    }
}
