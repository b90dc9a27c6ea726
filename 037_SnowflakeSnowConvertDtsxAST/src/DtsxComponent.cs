/*
 * Represents one data flow component of a package as an immutable syntax node and answers
 * lineage-mining questions about it. ReadFrom builds the node from an XML component element and
 * WriteTo writes it back. Copy, Replace, the Serializer and the Builder rebuild it member by
 * member, always in one fixed slot order. The mining methods branch on the componentClassID text
 * and read the component's properties, inputs and outputs to find declared tables, embedded
 * queries, destination mappings, derived and bridged columns, conditional-split arms, and
 * merge-join or lookup key pairs. Lineage IDs pass through StripMiningLineage before they are
 * compared or returned. Most name lookups ignore case, but the join helpers match names exactly.
 */
using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using LocationInfo = Zenletia.Common.AST.LocationInfo;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxComponent : DtsxCompound, ISqlReferencingElement, ISqlNamedElement, IImplicitLineageContext, IEtlMiningComponent, IEtlCompound, IEtlMiningBranch, IEtlMiningLineageComponent, IEtlMiningTable, IEtlMiningSchemaSource, IEtlMiningSourceFilter, IEtlMiningDerivation, IEtlMiningDestination, IEtlMiningJoin
    {
        /// <summary>
        /// Keys and construct kind used only by GetMiningArms. The property names are matched
        /// ignoring case through PropertyText.
        /// </summary>
        private const string ConditionalSplitConstructKind = "CONDITIONAL_SPLIT";
        private const string FriendlyExpressionProperty = "FriendlyExpression";
        private const string IsDefaultOutProperty = "IsDefaultOut";

        // The name is built on first lookup and reused afterwards.
        private DtsxName cachedName;

        /// <summary>
        /// Picks the first usable name: the OpenRowset text if HasMiningIdentifier accepts it,
        /// otherwise the component name, otherwise an empty string. For example, OpenRowset "[]" is
        /// rejected because its only segment trims to nothing, so a component named "Src" yields
        /// "Src". If both are rejected, the result is empty rather than null, and
        /// GetMiningTableName replaces that with its fallback.
        /// </summary>
        public static string? MiningSourceTableName(string? openRowset, string? componentName)
        {
            if (openRowset != null && HasMiningIdentifier(openRowset))
            {
                return openRowset;
            }

            if (componentName != null && HasMiningIdentifier(componentName))
            {
                return componentName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Lists the branch conditions of a conditional-split component in output order. Any other
        /// class ID gets an empty list. Error outputs and the default output are skipped. Outputs
        /// whose FriendlyExpression is missing or blank add nothing.
        /// </summary>
        public IReadOnlyList<EtlMiningBranchArm> GetMiningArms()
        {
            var arms = new List<EtlMiningBranchArm>();
            if (!string.Equals(
                    ComponentClassID.Value.AsString(),
                    "Microsoft.ConditionalSplit",
                    StringComparison.OrdinalIgnoreCase))
            {
                return arms;
            }

            foreach (var output in Outputs)
            {
                var isErrorOut = output.IsErrorOut.Value;
                // IsErrorOut counts as set for "true" in any case or for "1".
                if (isErrorOut != null && IsMiningTrue(isErrorOut.Value.AsString()))
                {
                    continue;
                }

                var properties = output.Properties.Value;
                // PropertyText uses SingleOrDefault, so an output holding two IsDefaultOut
                // properties throws InvalidOperationException instead of being skipped.
                if (properties != null && IsMiningTrue(PropertyText(properties, IsDefaultOutProperty)))
                {
                    continue;
                }

                // An output with no property list gives a null arm and so adds nothing.
                var arm = properties == null ? null : PropertyText(properties, FriendlyExpressionProperty);
                if (!string.IsNullOrWhiteSpace(arm))
                {
                    arms.Add(new EtlMiningBranchArm(ConditionalSplitConstructKind, arm));
                }
            }

            return arms;
        }

        /// <summary>
        /// Resolves a port name to the lineage ID of the first input column, across all inputs in
        /// order, whose cached name equals it ignoring case. The ID comes back with the # and brace
        /// wrapping stripped. An empty port name, no match, or inputs without column lists give
        /// null.
        /// </summary>
        public string? GetMiningFeedKey(string portName)
        {
            if (string.IsNullOrEmpty(portName))
            {
                return null;
            }

            var column = Inputs
                .Where(input => input.InputColumns != null)
                .SelectMany(input => input.InputColumns.Columns)
                .FirstOrDefault(opt => string.Equals(CachedNameOf(opt), portName, StringComparison.OrdinalIgnoreCase));
            return column == null ? null : StripMiningLineage(column.LineageId.Value.AsString());
        }

        /// <summary>
        /// Finds the upstream lineage key of an output column. Components that bridge columns are
        /// resolved first through BridgedLineage. Otherwise the output is matched to an input
        /// column of the same name through GetMiningFeedKey. Example: a pass-through output "Id"
        /// with an input column "ID" of lineage "#{Flow.Outputs[Out].Columns[ID]}" returns
        /// "Flow.Outputs[Out].Columns[ID]".
        /// </summary>
        public string? GetMiningUpstreamKey(DtsxOutputColumn outputColumn)
        {
            var bridged = BridgedLineage(outputColumn);
            if (!string.IsNullOrEmpty(bridged))
            {
                return StripMiningLineage(bridged);
            }

            var name = outputColumn.Name.Value;
            return name == null ? null : GetMiningFeedKey(name.AsString());
        }

        /// <summary>
        /// Applies only when the class ID equals the lookup class exactly, with case counting.
        /// Returns the output column's CopyFromReferenceColumn property, or null when it is
        /// missing, blank or an empty string literal. LookupPortBinding relies on that null to
        /// decline a binding.
        /// </summary>
        public string? GetMiningCopiedReferenceColumn(DtsxOutputColumn outputColumn)
        {
            if (ComponentClassID.Value.AsString() != "Microsoft.Lookup")
            {
                return null;
            }

            var reference = OutputColumnProperty(outputColumn, CopyFromReferenceColumnProperty);
            return IsAbsentMiningText(reference) ? null : reference;
        }

        /// <summary>
        /// OLE DB sources and ADO.NET sources, including the managed host wrapping the data reader
        /// adapter, count as databases. Flat file sources count as files, and every other class ID
        /// is unknown.
        /// </summary>
        public EtlMiningSourceKind GetMiningSourceKind()
        {
            var componentClassId = ComponentClassID.Value.AsString();
            if (string.Equals(componentClassId, "Microsoft.OLEDBSource", StringComparison.OrdinalIgnoreCase)
                || IsMiningAdoNetSource())
            {
                return EtlMiningSourceKind.Database;
            }

            if (string.Equals(componentClassId, "Microsoft.FlatFileSource", StringComparison.OrdinalIgnoreCase))
            {
                return EtlMiningSourceKind.File;
            }

            return EtlMiningSourceKind.Unknown;
        }

        /// <summary>
        /// Passes the declared table text and the component name, if any, to MiningSourceTableName,
        /// so a usable declared table wins over the component name.
        /// </summary>
        public string? GetMiningSourceTableName()
        {
            var componentName = Name.Value == null ? null : Name.Value.AsString();
            return MiningSourceTableName(MiningDeclaredTableText(), componentName);
        }

        /// <summary>
        /// Collects the columns of every non-error output in output order. Outputs with no column
        /// list are skipped, and columns repeated across outputs are all kept.
        /// </summary>
        public IEnumerable<IEtlMiningPort> GetMiningSchemaColumns()
        {
            var columns = new List<IEtlMiningPort>();
            foreach (var output in Outputs)
            {
                var isErrorOut = output.IsErrorOut.Value;
                if (isErrorOut != null && IsMiningTrue(isErrorOut.Value.AsString()))
                {
                    continue;
                }

                var outputColumns = output.OutputColumns.Value;
                if (outputColumns == null)
                {
                    continue;
                }

                foreach (var column in outputColumns.Columns)
                {
                    columns.Add(column);
                }
            }

            return columns;
        }

        /// <summary>
        /// Returns the declared table only when it holds at least one real identifier segment, so
        /// null, blank or bracket-only text becomes null.
        /// </summary>
        public string? GetMiningDeclaredTable()
        {
            var text = MiningDeclaredTableText();
            return HasMiningIdentifier(text) ? text : null;
        }

        /// <summary>
        /// An ADO.NET source that is not in SqlCommand mode reads a table and reports no query.
        /// Every other component, including non-sources, returns its SqlCommand property matched
        /// ignoring case, or null when it is absent.
        /// </summary>
        public string? GetMiningEmbeddedQuery()
        {
            if (IsMiningAdoNetSource() && !IsMiningAdoNetSqlCommandMode())
            {
                return null;
            }

            return GetMiningProperty(SqlCommandProperty);
        }

        /// <summary>
        /// Maps an output column to the table column or query column it reads from. Lookups
        /// delegate to LookupPortBinding. Other components decide by AccessMode.
        /// </summary>
        public EtlMiningPortBinding? GetMiningPortBinding(IEtlMiningPort port)
        {
            // Only output columns carry a binding to a source column.
            if (!(port is DtsxOutputColumn column))
            {
                return null;
            }

            // A blank port name cannot be bound.
            var portName = column.GetMiningPortName();
            if (string.IsNullOrWhiteSpace(portName))
            {
                return null;
            }

            // Lookup outputs bind to the reference query stored on the Lookup component itself.
            if (string.Equals(ComponentClassID.Value.AsString(), "Microsoft.Lookup", StringComparison.OrdinalIgnoreCase))
            {
                return LookupPortBinding(column);
            }

            // A missing AccessMode is treated as table mode "0". The value is trimmed, so " 2 "
            // still selects query mode. Modes other than "0" and "2", such as "3", produce no
            // binding.
            var accessMode = GetMiningProperty(AccessModeProperty);
            accessMode ??= TableOrViewAccessMode;
            accessMode = accessMode.Trim();

            // Table mode needs a declared table. The column is the external metadata name when the
            // output column maps to one, otherwise the port name.
            if (accessMode == TableOrViewAccessMode)
            {
                var tableName = GetMiningDeclaredTable();
                if (tableName == null)
                {
                    return null;
                }

                return new EtlMiningPortBinding(
                    Table: tableName,
                    Query: null,
                    Column: ExternalNameOf(column) ?? portName);
            }

            // Query mode binds the port name inside the embedded query. That query is null
            // whenever GetMiningEmbeddedQuery finds none.
            if (accessMode == SqlCommandAccessMode)
            {
                return new EtlMiningPortBinding(
                    Table: null,
                    Query: GetMiningEmbeddedQuery(),
                    Column: portName);
            }

            return null;
        }

        /// <summary>
        /// Returns null for every component.
        /// </summary>
        public string? GetMiningFilterFragment() => null;

        /// <summary>
        /// ADO.NET sources return their embedded query, which is null outside SqlCommand mode. OLE
        /// DB sources return SqlCommand whatever their access mode. All other class IDs return
        /// null.
        /// </summary>
        public string? GetMiningFilteredQuery()
        {
            if (IsMiningAdoNetSource())
            {
                return GetMiningEmbeddedQuery();
            }

            return string.Equals(ComponentClassID.Value.AsString(), "Microsoft.OLEDBSource", StringComparison.OrdinalIgnoreCase)
                ? GetMiningProperty(SqlCommandProperty)
                : null;
        }

        /// <summary>
        /// Returns the component name only when it has a real identifier segment. Otherwise it
        /// returns an empty string, never null.
        /// </summary>
        public string GetMiningComponentName()
        {
            var name = Name.Value;
            return name != null && HasMiningIdentifier(name.AsString()) ? name.AsString() : string.Empty;
        }

        /// <summary>
        /// Falls back to "SOURCE" when neither a declared table nor a usable component name exists,
        /// because MiningSourceTableName then gives an empty string.
        /// </summary>
        public string GetMiningTableName(EtlMiningTablePurpose purpose)
        {
            var tableName = GetMiningSourceTableName();
            return string.IsNullOrWhiteSpace(tableName) ? FallbackSourceName : tableName;
        }

        /// <summary>
        /// Finds the first property whose name matches ignoring case and returns its text, or null
        /// when none matches. ExactPropertyText is the case-sensitive counterpart used by the join
        /// code.
        /// </summary>
        public string? GetMiningProperty(string name)
        {
            var property = Properties
                .FirstOrDefault(candidate => string.Equals(
                    candidate.Name.Value.AsString(),
                    name,
                    StringComparison.OrdinalIgnoreCase));
            return property?.TextContents.Value.AsString();
        }

        /// <summary>
        /// Normalizes a lineage reference. It trims whitespace, then every leading # or { and every
        /// trailing }. Example: " #{Flow.Outputs[Out].Columns[Id]} " becomes
        /// "Flow.Outputs[Out].Columns[Id]", and null stays null. Both sides of each lineage
        /// comparison in this class pass through it.
        /// </summary>
        public static string? StripMiningLineage(string? value)
        {
            return value?
                .Trim()
                .TrimStart('#', '{')
                .TrimEnd('}');
        }

        /// <summary>
        /// For a derived-column component, lists the columns that carry an expression; other class
        /// IDs get an empty list. Output columns of non-error outputs come first and input columns
        /// after them, so new columns precede replaced ones in the result.
        /// </summary>
        public IReadOnlyList<IEtlMiningDerivedPort> GetMiningDerivedPorts()
        {
            var ports = new List<IEtlMiningDerivedPort>();
            if (ComponentClassID.Value.AsString() != "Microsoft.DerivedColumn")
            {
                return ports;
            }

            foreach (var output in Outputs)
            {
                var isErrorOut = output.IsErrorOut.Value;
                if (isErrorOut != null && IsMiningTrue(isErrorOut.Value.AsString()))
                {
                    continue;
                }

                var outputColumns = output.OutputColumns.Value;
                if (outputColumns == null)
                {
                    continue;
                }

                foreach (var column in outputColumns.Columns)
                {
                    var expression = column.GetMiningExpression();
                    // A blank expression or an empty string literal means the column has no
                    // derivation.
                    if (!IsAbsentMiningText(expression))
                    {
                        ports.Add(column);
                    }
                }
            }

            // Replace columns are recorded by name on the transformation's input. They rebind the
            // replaced value, but do not create an additional output column.
            foreach (var input in Inputs)
            {
                if (input.InputColumns == null)
                {
                    continue;
                }

                foreach (var column in input.InputColumns.Columns)
                {
                    if (!IsAbsentMiningText(column.GetMiningExpression()))
                    {
                        ports.Add(column);
                    }
                }
            }

            return ports;
        }

        /// <summary>
        /// Flat file destinations are files. OLE DB, Excel, raw file and the other listed
        /// destination class IDs, plus the OLE DB command transformation, count as databases.
        /// Anything else is unknown.
        /// </summary>
        public EtlMiningSourceKind GetMiningDestinationKind()
        {
            var componentClassId = ComponentClassID.Value.AsString();
            if (string.Equals(componentClassId, "Microsoft.FlatFileDestination", StringComparison.OrdinalIgnoreCase))
            {
                return EtlMiningSourceKind.File;
            }

            if (string.Equals(componentClassId, "Microsoft.OLEDBDestination", StringComparison.OrdinalIgnoreCase)
                || string.Equals(componentClassId, ExcelDestinationClassId, StringComparison.OrdinalIgnoreCase)
                || string.Equals(componentClassId, "Microsoft.RawDestination", StringComparison.OrdinalIgnoreCase)
                || string.Equals(componentClassId, "Microsoft.SSISOracleDst", StringComparison.OrdinalIgnoreCase)
                || string.Equals(componentClassId, "Microsoft.OLEDBCommand", StringComparison.OrdinalIgnoreCase))
            {
                return EtlMiningSourceKind.Database;
            }

            return EtlMiningSourceKind.Unknown;
        }

        /// <summary>
        /// Destinations report the declared table the same way sources do: OpenRowset, or
        /// TableOrViewName for ADO.NET components.
        /// </summary>
        public string? GetMiningDestinationTable() => GetMiningDeclaredTable();

        /// <summary>
        /// Lists every input column the component reads, in input order, as a stripped lineage ID
        /// plus a port name. Only OLE DB destinations resolve a target column name through external
        /// metadata; every other class ID leaves the target null.
        /// </summary>
        public IReadOnlyList<EtlMiningConsumedColumn> GetMiningConsumedColumns()
        {
            var isOleDbDestination = string.Equals(
                ComponentClassID.Value.AsString(),
                "Microsoft.OLEDBDestination",
                StringComparison.OrdinalIgnoreCase);
            var columns = new List<EtlMiningConsumedColumn>();
            foreach (var input in Inputs)
            {
                if (input.InputColumns == null)
                {
                    continue;
                }

                foreach (var inputColumn in input.InputColumns.Columns)
                {
                    string? targetColumnName = null;
                    if (isOleDbDestination)
                    {
                        targetColumnName = MappedExternalName(input, inputColumn);
                    }

                    columns.Add(new EtlMiningConsumedColumn(
                        StripMiningLineage(inputColumn.LineageId.Value.AsString()),
                        inputColumn.GetMiningPortName(),
                        targetColumnName));
                }
            }

            return columns;
        }

        /// <summary>
        /// Follows the input column's external metadata ID to the matching external column on the
        /// same input. Returns null when the column has no ID or the input has no external
        /// metadata.
        /// </summary>
        private static string? MappedExternalName(DtsxInput input, DtsxInputColumn column)
        {
            var externalColumnId = column.ExternalMetadataColumnId.Value;
            if (externalColumnId == null || string.IsNullOrWhiteSpace(externalColumnId.Value.AsString())
                || input.ExternalMetadataColumns == null)
            {
                return null;
            }

            return ExternalColumnName(input.ExternalMetadataColumns.Columns, externalColumnId.Value.AsString());
        }

        /// <summary>
        /// Output columns find their external metadata on the outputs. Every output's external
        /// columns are searched in order and the first resolved name wins. Returns null when the
        /// column carries no external ID.
        /// </summary>
        private string? ExternalNameOf(DtsxOutputColumn output)
        {
            var externalColumnId = output.ExternalMetadataColumnId.Value;
            if (externalColumnId == null || string.IsNullOrWhiteSpace(externalColumnId.Value.AsString()))
            {
                return null;
            }

            foreach (var candidateOutput in Outputs)
            {
                if (!candidateOutput.ExternalMetadataColumns.HasValue)
                {
                    continue;
                }

                var resolved = ExternalColumnName(
                    candidateOutput.ExternalMetadataColumns.Value.Columns,
                    externalColumnId.Value.AsString());
                if (resolved != null)
                {
                    return resolved;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the reference ID exactly. The first matching column ends the search even when it
        /// has no name; then null is returned without checking later columns.
        /// </summary>
        private static string? ExternalColumnName(IEnumerable<DtsxExternalMetadataColumn> columns, string refId)
        {
            foreach (var candidate in columns)
            {
                if (candidate.RefId.Value.AsString() != refId)
                {
                    continue;
                }

                var name = candidate.Name.Value;
                return name == null ? null : name.Value.AsString();
            }

            return null;
        }

        /// <summary>
        /// Returns at most one join, chosen by an exact, case-sensitive switch on the class ID.
        /// Merge joins and lookups give a join when their keys resolve. OLE DB sources in query
        /// mode give a keyless source join. Every other class ID gives an empty list.
        /// </summary>
        public IReadOnlyList<EtlMiningJoin> GetMiningJoins()
        {
            var joins = new List<EtlMiningJoin>();
            var componentClassId = ComponentClassID.Value.AsString();
            switch (componentClassId)
            {
                case "Microsoft.MergeJoin":
                {
                    var join = MergeJoin();
                    if (join != null)
                    {
                        joins.Add(join);
                    }

                    break;
                }
                case "Microsoft.Lookup":
                {
                    var join = Lookup();
                    if (join != null)
                    {
                        joins.Add(join);
                    }

                    break;
                }
                case "Microsoft.OLEDBSource":
                {
                    // A source is in query mode when it carries a non-empty SqlCommand or reads its
                    // command from a variable; the property name is matched exactly.
                    var sqlCommand = ExactPropertyText(Properties, SqlCommandProperty);
                    if (!string.IsNullOrWhiteSpace(sqlCommand)
                        || IsMiningSqlCommandFromVariableMode())
                    {
                        // The source join carries no key pairs and no names. Its query is the
                        // SqlCommand text as found, so in variable mode it may be null or blank.
                        joins.Add(new EtlMiningJoin(
                            EtlMiningJoinKind.Source,
                            InnerJoinType,
                            new List<EtlMiningKeyPair>(),
                            new List<string>(),
                            sqlCommand,
                            false,
                            null));
                    }

                    break;
                }
            }

            return joins;
        }

        /// <summary>
        /// Reads the input's name, or returns null when the input has none. InputNamed compares
        /// this with the fixed merge-join and lookup input names.
        /// </summary>
        public static string? GetMiningInputName(DtsxInput input)
        {
            var value = input.Name.Value;
            return value == null ? null : value.Value.AsString();
        }

        /// <summary>
        /// Builds a pairwise join from the two inputs found by their fixed names. Both inputs must
        /// exist and both must have sort key columns, otherwise the result is null. Keys pair by
        /// sort position and extra keys on the longer side are dropped. For example, left keys [A,
        /// B, C] and right keys [X, Y] give the pairs A=X and B=Y.
        /// </summary>
        private EtlMiningJoin? MergeJoin()
        {
            var leftInput = InputNamed(LeftInputName);
            var rightInput = InputNamed(RightInputName);
            if (leftInput == null || rightInput == null)
            {
                return null;
            }

            // SortedKeyColumns skips columns without a sort position, so an unsorted input yields
            // no join.
            var leftKeys = SortedKeyColumns(leftInput);
            var rightKeys = SortedKeyColumns(rightInput);
            if (leftKeys.Count == 0 || rightKeys.Count == 0)
            {
                return null;
            }

            // Each side records the upstream component named in the lineage of its first column,
            // or null when that cannot be read.
            var leftSource = UpstreamSource(leftInput);
            var rightSource = UpstreamSource(rightInput);
            var keyPairs = new List<EtlMiningKeyPair>();
            for (var index = 0; index < Math.Min(leftKeys.Count, rightKeys.Count); index++)
            {
                keyPairs.Add(new EtlMiningKeyPair(
                    new EtlMiningPortRef(LeftInputName, leftKeys[index], leftSource),
                    new EtlMiningPortRef(RightInputName, rightKeys[index], rightSource)));
            }

            // JoinType text "0" maps to a full join and "1" to a left join. Any other value, or a
            // missing property, keeps the inner join.
            var joinType = InnerJoinType;
            var raw = ExactPropertyText(Properties, JoinTypeProperty);
            if (raw == FullJoinTypeValue)
            {
                joinType = FullJoinType;
            }
            else if (raw == LeftJoinTypeValue)
            {
                joinType = LeftJoinType;
            }

            return new EtlMiningJoin(EtlMiningJoinKind.Pairwise, joinType, keyPairs, new List<string>(), null, false, null);
        }

        /// <summary>
        /// Builds a lookup join from the input named "Lookup Input". Returns null when that input
        /// or its column list is missing, or when no column names a reference column.
        /// </summary>
        private EtlMiningJoin? Lookup()
        {
            var lookupInput = InputNamed(LookupInputName);
            if (lookupInput?.InputColumns == null)
            {
                return null;
            }

            // All key pairs share the upstream source read from the first column of the lookup
            // input.
            var lookupSource = UpstreamSource(lookupInput);
            var keyPairs = new List<EtlMiningKeyPair>();
            foreach (var column in lookupInput.InputColumns.Columns)
            {
                // A column without a JoinToReferenceColumn property, or without a cached name, is
                // not a join key.
                var referenceColumn = ExactPropertyText(column.Properties, JoinToReferenceColumnProperty);
                var lookupPort = column.CachedName.Value;
                if (string.IsNullOrWhiteSpace(referenceColumn) || lookupPort == null)
                {
                    continue;
                }

                // JoinToReferenceColumn names the reference column; pair it with the lookup input
                // column it matches.
                keyPairs.Add(new EtlMiningKeyPair(
                    new EtlMiningPortRef(null, referenceColumn, null),
                    new EtlMiningPortRef(LookupInputName, lookupPort.Value.AsString(), lookupSource)));
            }

            if (keyPairs.Count == 0)
            {
                return null;
            }

            // NoMatchBehavior "1" sets the join's no-match flag. The reference query is the
            // component's SqlCommand. Both properties are matched by exact name.
            var noMatch = ExactPropertyText(Properties, NoMatchBehaviorProperty) == RedirectToNoMatchValue;
            var reference = ExactPropertyText(Properties, SqlCommandProperty);
            return new EtlMiningJoin(
                EtlMiningJoinKind.Lookup,
                InnerJoinType,
                keyPairs,
                new List<string>(),
                null,
                noMatch,
                reference);
        }

        /// <summary>
        /// Derives the upstream component name from the lineage ID of the input's first column
        /// only. It takes the text before ".Outputs[" (matched ignoring case) and drops everything
        /// up to the last backslash. Example: "Package\Flow\Src.Outputs[Out].Columns[Id]" gives
        /// "Src", and a path with no backslash is returned whole. An input with no columns, an
        /// empty lineage, or no marker gives null.
        /// </summary>
        private static string? UpstreamSource(DtsxInput input)
        {
            if (input.InputColumns == null)
            {
                return null;
            }

            string? lineage = null;
            foreach (var column in input.InputColumns.Columns)
            {
                lineage = column.LineageId.Value.AsString();
                break;
            }

            if (string.IsNullOrEmpty(lineage))
            {
                return null;
            }

            var index = lineage.IndexOf(OutputsMarker, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                return null;
            }

            var packagePath = lineage.Substring(0, index);
            var backslash = packagePath.LastIndexOf('\\');
            return backslash < 0 ? packagePath : packagePath.Substring(backslash + 1);
        }

        /// <summary>
        /// Returns the first input whose name equals the given one exactly, with case counting, or
        /// null when none does.
        /// </summary>
        private DtsxInput? InputNamed(string name)
        {
            foreach (var input in Inputs)
            {
                if (GetMiningInputName(input) == name)
                {
                    return input;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an input's key column names ordered by their sort key position. Columns without a
        /// position are skipped; positions that do not parse as integers sort last.
        /// </summary>
        private static List<string> SortedKeyColumns(DtsxInput input)
        {
            var keyed = new List<KeyValuePair<int, string>>();
            if (input.InputColumns == null)
            {
                return new List<string>();
            }

            foreach (var column in input.InputColumns.Columns)
            {
                var name = column.CachedName.Value;
                var position = column.CachedSortKeyPosition.Value;
                // Columns without a sort key position are not keys.
                if (position == null || name == null)
                {
                    continue;
                }

                // Unparsable positions get int.MaxValue, so they follow every numeric position.
                // OrderBy is stable, so ties keep column order. Example: positions "2", "x", "1"
                // on columns A, B, C yield [C, A, B].
                var ordering = int.MaxValue;
                if (int.TryParse(position.Value.AsString(), out var parsed))
                {
                    ordering = parsed;
                }

                keyed.Add(new KeyValuePair<int, string>(ordering, name.Value.AsString()));
            }

            return keyed.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();
        }

        /// <summary>
        /// Declines a binding when the output is not copied from a reference column. Otherwise it
        /// binds the trimmed reference column name within the Lookup's SqlCommand, which is read by
        /// exact property name.
        /// </summary>
        private EtlMiningPortBinding? LookupPortBinding(DtsxOutputColumn output)
        {
            // A lookup output copied from a reference column binds to that column of the
            // reference query stored on the Lookup component.
            var reference = GetMiningCopiedReferenceColumn(output);
            if (reference == null)
            {
                return null;
            }

            return new EtlMiningPortBinding(
                Table: null,
                Query: ExactPropertyText(Properties, SqlCommandProperty),
                Column: reference.Trim());
        }

        /// <summary>
        /// Case-sensitive counterpart of GetMiningProperty over any property list. Returns the text
        /// of the first property whose name matches exactly, or null.
        /// </summary>
        private static string? ExactPropertyText(IEnumerable<DtsxProperty> properties, string name)
        {
            foreach (var property in properties)
            {
                if (property.Name.Value.AsString() == name)
                {
                    return property.TextContents.Value.AsString();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the raw, unstripped lineage ID that an output column is bridged to, chosen by
        /// class ID. Returns null when the class does not bridge or nothing matches. Pivot and
        /// aggregate outputs store the ID in a column property. Union and merge outputs are traced
        /// through the input column that points at them. Merge join outputs name an input column
        /// whose lineage is then read.
        /// </summary>
        private string? BridgedLineage(DtsxOutputColumn outputColumn)
        {
            var componentClassId = ComponentClassID.Value.AsString();
            if (string.Equals(componentClassId, "Microsoft.Pivot", StringComparison.OrdinalIgnoreCase))
            {
                return OutputColumnProperty(outputColumn, SourceColumnProperty);
            }

            if (string.Equals(componentClassId, "Microsoft.Aggregate", StringComparison.OrdinalIgnoreCase))
            {
                return OutputColumnProperty(outputColumn, AggregationColumnIdProperty);
            }

            if (string.Equals(componentClassId, "Microsoft.UnionAll", StringComparison.OrdinalIgnoreCase)
                || string.Equals(componentClassId, "Microsoft.Merge", StringComparison.OrdinalIgnoreCase))
            {
                // Each union or merge input column records the output column it feeds in
                // OutputColumnLineageID. The first input column whose stripped value equals the
                // output's stripped refId, and that has a lineage ID, supplies the answer.
                var outputRefId = StripMiningLineage(outputColumn.RefId.Value.AsString());
                return Inputs.Where(input => input.InputColumns != null).SelectMany(input => input.InputColumns.Columns)
                    .Where(column => MatchesStrippedProperty(InputColumnProperty(column, OutputColumnLineageIdProperty), outputRefId))
                    .Select(column => column.LineageId.Value.AsString())
                    .FirstOrDefault(id => !string.IsNullOrEmpty(id));
            }

            if (string.Equals(componentClassId, "Microsoft.MergeJoin", StringComparison.OrdinalIgnoreCase))
            {
                // A merge join output names its source input column through InputColumnID. That
                // input column is found by comparing stripped refIds ignoring case.
                var inputColumnId = OutputColumnProperty(outputColumn, InputColumnIdProperty);
                if (string.IsNullOrEmpty(inputColumnId))
                {
                    return null;
                }

                var stripped = StripMiningLineage(inputColumnId);
                return Inputs.Where(input => input.InputColumns != null).SelectMany(input => input.InputColumns.Columns)
                    .Where(column => string.Equals(
                        StripMiningLineage(column.RefId.Value.AsString()),
                        stripped,
                        StringComparison.OrdinalIgnoreCase))
                    .Select(column => column.LineageId.Value.AsString())
                    .FirstOrDefault(id => !string.IsNullOrEmpty(id));
            }

            return null;
        }

        /// <summary>
        /// Returns the cached name text of an input column, or null when it has none.
        /// </summary>
        private static string? CachedNameOf(DtsxInputColumn column)
        {
            var name = column.CachedName.Value;
            return name == null ? null : name.AsString();
        }

        /// <summary>
        /// A missing or empty property value never matches. Otherwise both sides are compared
        /// stripped and ignoring case.
        /// </summary>
        private static bool MatchesStrippedProperty(string? propertyValue, string strippedTarget)
        {
            if (string.IsNullOrEmpty(propertyValue))
            {
                return false;
            }

            return string.Equals(StripMiningLineage(propertyValue), strippedTarget, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the text of the first output-column property whose name matches ignoring case.
        /// Returns null when the column has no property list or nothing matches.
        /// </summary>
        private static string? OutputColumnProperty(DtsxOutputColumn outputColumn, string propertyName)
        {
            if (!outputColumn.Properties.HasValue)
            {
                return null;
            }

            var candidate = outputColumn.Properties.Value.Properties.FirstOrDefault(prop =>
                string.Equals(prop.Name.Value.AsString(), propertyName, StringComparison.OrdinalIgnoreCase));
            return candidate == null ? null : candidate.TextContents.Value.AsString();
        }

        /// <summary>
        /// Same case-insensitive lookup, run over an input column's property list.
        /// </summary>
        private static string? InputColumnProperty(DtsxInputColumn inputColumn, string propertyName)
        {
            var candidate = inputColumn.Properties.FirstOrDefault(prop =>
                string.Equals(prop.Name.Value.AsString(), propertyName, StringComparison.OrdinalIgnoreCase));
            return candidate == null ? null : candidate.TextContents.Value.AsString();
        }

        /// <summary>
        /// A component is an ADO.NET source when it has the dedicated source class, or when it is
        /// the managed component host configured with the data reader source adapter type name.
        /// Both checks ignore case.
        /// </summary>
        private bool IsMiningAdoNetSource()
        {
            var componentClassId = ComponentClassID.Value.AsString();
            if (string.Equals(componentClassId, "Microsoft.ADONETSource", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return string.Equals(componentClassId, "Microsoft.ManagedComponentHost", StringComparison.OrdinalIgnoreCase)
                   && string.Equals(
                       GetMiningProperty(UserComponentTypeNameProperty),
                       "Microsoft.DataReaderSourceAdapter",
                       StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares the untrimmed AccessMode text ordinally.
        /// </summary>
        private bool IsMiningAdoNetSqlCommandMode()
        {
            // AccessMode "2" means the statement is stored in the component's own SqlCommand.
            return string.Equals(GetMiningProperty(AccessModeProperty), AdoNetSqlCommandAccessMode, StringComparison.Ordinal);
        }

        /// <summary>
        /// Query-from-variable mode is AccessMode "3" after trimming. A missing AccessMode is never
        /// this mode.
        /// </summary>
        private bool IsMiningSqlCommandFromVariableMode()
        {
            var accessMode = GetMiningProperty(AccessModeProperty);
            return accessMode != null
                   && string.Equals(accessMode.Trim(), SqlCommandFromVariableAccessMode, StringComparison.Ordinal);
        }

        /// <summary>
        /// Finds the table text a component declares. Non-ADO.NET components use OpenRowset.
        /// ADO.NET sources use TableOrViewName with double-quoted segments rewritten in brackets.
        /// </summary>
        private string? MiningDeclaredTableText()
        {
            if (!IsMiningAdoNetSource())
            {
                return GetMiningProperty(OpenRowsetProperty);
            }

            // In SqlCommand mode the adapter declares no table.
            if (IsMiningAdoNetSqlCommandMode())
            {
                return null;
            }

            return BracketQuotedMiningName(GetMiningProperty(TableOrViewNameProperty));
        }

        /// <summary>
        /// Rewrites each double-quoted segment of a dotted name as a bracket-quoted segment.
        /// </summary>
        private static string? BracketQuotedMiningName(string? name)
        {
            if (name == null)
            {
                return null;
            }

            // Example: "dbo"."Orders" becomes [dbo].[Orders], and Orders stays as it is. A segment
            // is rewritten only when its trimmed text has at least two characters and starts and
            // ends with a double quote. Untouched segments keep their surrounding whitespace.
            var segments = name.Split('.');
            for (var index = 0; index < segments.Length; index++)
            {
                var trimmed = segments[index].Trim();
                if (trimmed.Length >= 2 && trimmed.StartsWith("\"", StringComparison.Ordinal) && trimmed.EndsWith("\"", StringComparison.Ordinal))
                {
                    segments[index] = "[" + trimmed.Substring(1, trimmed.Length - 2) + "]";
                }
            }

            return string.Join(".", segments);
        }

        /// <summary>
        /// True when the name is not blank and at least one dot-separated segment still has a
        /// character after trimming brackets, double quotes, spaces and tabs. Example: "[dbo].[]"
        /// passes on its first segment, while "[]." fails.
        /// </summary>
        private static bool HasMiningIdentifier(string? name)
        {
            return !string.IsNullOrWhiteSpace(name)
                   && name!.Split('.').Any(segment => segment.Trim(new[] { '[', ']', '"', ' ', '\t' }).Length > 0);
        }

        /// <summary>
        /// Null and whitespace count as absent; the check below adds the quoted literal case.
        /// </summary>
        public static bool IsAbsentMiningText(string? text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }

            // An empty string literal counts as absent.
            var trimmed = text!.Trim();
            return string.Equals(trimmed, "\"\"", StringComparison.Ordinal);
        }

        /// <summary>
        /// Accepts "true" in any case, or exactly "1". Null and everything else, including "true "
        /// with a trailing space, are false.
        /// </summary>
        private static bool IsMiningTrue(string? value)
        {
            return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "1";
        }

        /// <summary>
        /// Looks up an output property ignoring case. SingleOrDefault makes a duplicated name throw
        /// InvalidOperationException rather than pick one.
        /// </summary>
        private static string? PropertyText(DtsxOutputProperties properties, string name)
        {
            var property = properties.Properties.SingleOrDefault(candidate =>
                string.Equals(candidate.Name.Value.AsString(), name, StringComparison.OrdinalIgnoreCase));
            return property?.TextContents.Value.AsString();
        }

        public const string NodeName = "Component";

        /// <summary>
        /// Builds a node from a component element. componentClassID is required: if it is missing,
        /// Attribute returns null and the .Value access throws NullReferenceException. DTSID and
        /// CreationName are not read from the element; both get the same fixed literal. Missing
        /// optional attributes stay null, and missing child containers become empty lists, which
        /// matches what WriteTo omits.
        /// </summary>
        public static DtsxComponent ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            var dtsId = DtsxEmit.Instance.LiteralString("\"\"");
            var creationName = DtsxEmit.Instance.LiteralString("\"\"");
            var componentClassId = DtsxEmit.Instance.LiteralString(element.Attribute("componentClassID").Value);
            // The class ID is checked before any property is read, and the result is passed to
            // every property reader as its OpenRowset flag.
            var openRowsetAsSqlName = TreatOpenRowsetAsSqlName(componentClassId);
            var refId = element.Attribute("refId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var name = element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var objectName = element.Attribute("ObjectName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var description = element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var localeId = element.Attribute("localeId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var usesDispositions = element.Attribute("usesDispositions")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var validateExternalMetadata = element.Attribute("validateExternalMetadata")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var version = element.Attribute("version")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var pipelineVersion = element.Attribute("pipelineVersion")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var contactInfo = element.Attribute("contactInfo")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // Each child list is read in document order. The embedded SQL parser goes to
            // properties, inputs and outputs, while connections are read without it.
            var properties = element.Element("properties")?.Elements("property").Select(e => DtsxProperty.ReadFrom(e, embeddedSqlParser, openRowsetAsSqlName)).ToList() ?? new List<DtsxProperty>();
            var components = element.Element("connections")?.Elements("connection").Select(e => DtsxComponentConnection.ReadFrom(e)).ToList() ?? new List<DtsxComponentConnection>();
            var inputs = element.Element("inputs")?.Elements("input").Select(e => DtsxInput.ReadFrom(e, embeddedSqlParser)).ToList() ?? new List<DtsxInput>();
            var outputs = element.Element("outputs")?.Elements("output").Select(e => DtsxOutput.ReadFrom(e, embeddedSqlParser)).ToList() ?? new List<DtsxOutput>();
            return DtsxEmit.Instance.Component(dtsId, creationName, componentClassId, description, objectName, refId, name, localeId, usesDispositions, validateExternalMetadata, version, pipelineVersion, contactInfo, properties, components, inputs, outputs);
        }

        /// <summary>
        /// False only for the Excel source and destination class IDs, compared exactly. Every other
        /// class ID gets true.
        /// </summary>
        private static bool TreatOpenRowsetAsSqlName(DtsxLiteral componentClassId)
        {
            var value = componentClassId.AsString();
            if (value == ExcelSourceClassId)
            {
                return false;
            }

            if (value == ExcelDestinationClassId)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the component element back. The three required attributes are always written, and
        /// optional attributes only when set. Each child container is written only when non-empty,
        /// and ReadFrom turns an omitted container back into an empty list.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("component");
            writer.WriteAttributeString("DTSID", this.DTSID.Value.AsString());
            writer.WriteAttributeString("CreationName", this.CreationName.Value.AsString());
            writer.WriteAttributeString("componentClassID", this.ComponentClassID.Value.AsString());
            // IfSome writes nothing for an absent member, so no empty attribute appears.
            this.RefId.IfSome(v => writer.WriteAttributeString("refId", v.Value.AsString()));
            this.Name.IfSome(v => writer.WriteAttributeString("name", v.Value.AsString()));
            this.ObjectName.IfSome(v => writer.WriteAttributeString("ObjectName", v.Value.AsString()));
            this.Description.IfSome(v => writer.WriteAttributeString("description", v.Value.AsString()));
            this.LocaleId.IfSome(v => writer.WriteAttributeString("localeId", v.Value.AsString()));
            this.UsesDispositions.IfSome(v => writer.WriteAttributeString("usesDispositions", v.Value.AsString()));
            this.ValidateExternalMetadata.IfSome(v => writer.WriteAttributeString("validateExternalMetadata", v.Value.AsString()));
            this.Version.IfSome(v => writer.WriteAttributeString("version", v.Value.AsString()));
            this.PipelineVersion.IfSome(v => writer.WriteAttributeString("pipelineVersion", v.Value.AsString()));
            this.ContactInfo.IfSome(v => writer.WriteAttributeString("contactInfo", v.Value.AsString()));
            if (this.Properties.Any())
            {
                writer.WriteStartElement("properties");
                foreach (var property in this.Properties)
                {
                    property.WriteTo(writer);
                }

                writer.WriteEndElement();
            }

            if (this.Connections.Any())
            {
                writer.WriteStartElement("connections");
                foreach (var connection in this.Connections)
                {
                    connection.WriteTo(writer);
                }

                writer.WriteEndElement();
            }

            if (this.Inputs.Any())
            {
                writer.WriteStartElement("inputs");
                foreach (var input in this.Inputs)
                {
                    input.WriteTo(writer);
                }

                writer.WriteEndElement();
            }

            if (this.Outputs.Any())
            {
                writer.WriteStartElement("outputs");
                foreach (var output in this.Outputs)
                {
                    output.WriteTo(writer);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Every component reports the SqlFunction element kind.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.SqlFunction;
        }

        /// <summary>
        /// On the first call, builds the name from the refId text, or from "NONAME" when there is
        /// none, and caches it in cachedName. The members are readonly, so later calls return the
        /// same object.
        /// </summary>
        ISqlName ISqlNamedElement.GetName()
        {
            return cachedName ??= DtsxEmit.Instance.Name(DtsxEmit.Instance.LiteralString(RefId.Value?.AsString() ?? "NONAME").Value);
        }

        /// <summary>
        /// Looks up a string decoration stored for this node under a fixed key. On success its
        /// value becomes the connection string; otherwise the out value is empty and false is
        /// returned.
        /// </summary>
        public bool TryGetConnectionString(IDecorable decorable, out string connectionString)
        {
            connectionString = String.Empty;

            if (decorable.GetDecoration<string>(639040974284104370L).TryGetValue(this, out var value))
            {
                connectionString = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Succeeds only when a connection string is recorded and Utils extracts an initial catalog
        /// from it; that catalog then names the implicit lineage context. The out value is null
        /// when no connection string is found.
        /// </summary>
        bool IImplicitLineageContext.TryGetImplicitContextName(IDecorable decorable, out string implicitLineageContextName)
        {
            implicitLineageContextName = null;
            return TryGetConnectionString(decorable, out var connectionString) &&
                   Utils.TryGetInitialCatalogFromConnectionString(connectionString, out implicitLineageContextName);
        }

        /// <summary>
        /// Returns true, or throws ArgumentNullException naming the first null required member.
        /// Members are checked in parameter order: DTSID, CreationName, ComponentClassID, then the
        /// four sequences. Optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral DTSID, DtsxLiteral CreationName, DtsxLiteral ComponentClassID, Sequence<DtsxProperty> Properties, Sequence<DtsxComponentConnection> Connections, Sequence<DtsxInput> Inputs, Sequence<DtsxOutput> Outputs)
        {
            var nullMemberName = (DTSID is null) ? nameof(DTSID) :
                (CreationName is null) ? nameof(CreationName) :
                (ComponentClassID is null) ? nameof(ComponentClassID) :
                (Properties is null) ? nameof(Properties) :
                (Connections is null) ? nameof(Connections) :
                (Inputs is null) ? nameof(Inputs) :
                (Outputs is null) ? nameof(Outputs) :
                null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, "DtsxComponent must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int parameter only sets this constructor apart from the located one so the
        /// serializer can call it. Its value is ignored and the node is built with no location.
        /// </summary>
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxComponent(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> refId, Option<DtsxLiteral> name, DtsxLiteral componentClassID, Option<DtsxLiteral> localeId, Option<DtsxLiteral> usesDispositions, Option<DtsxLiteral> validateExternalMetadata, Option<DtsxLiteral> version, Option<DtsxLiteral> pipelineVersion, Option<DtsxLiteral> contactInfo, Sequence<DtsxProperty> properties, Sequence<DtsxComponentConnection> connections, Sequence<DtsxInput> inputs, Sequence<DtsxOutput> outputs) : this(description, dTSID, creationName, objectName, refId, name, componentClassID, localeId, usesDispositions, validateExternalMetadata, version, pipelineVersion, contactInfo, properties, connections, inputs, outputs, 0) { }
        /// <summary>
        /// Forwards to the located constructor, moving the location to the front of the argument
        /// list.
        /// </summary>
        internal DtsxComponent(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> refId, Option<DtsxLiteral> name, DtsxLiteral componentClassID, Option<DtsxLiteral> localeId, Option<DtsxLiteral> usesDispositions, Option<DtsxLiteral> validateExternalMetadata, Option<DtsxLiteral> version, Option<DtsxLiteral> pipelineVersion, Option<DtsxLiteral> contactInfo, Sequence<DtsxProperty> properties, Sequence<DtsxComponentConnection> connections, Sequence<DtsxInput> inputs, Sequence<DtsxOutput> outputs, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, description, dTSID, creationName, objectName, refId, name, componentClassID, localeId, usesDispositions, validateExternalMetadata, version, pipelineVersion, contactInfo, properties, connections, inputs, outputs) { }

        /// <summary>
        /// Assigns every member as given, with no null checks, on a base built from 0 instead of a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxComponent(Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> refId, Option<DtsxLiteral> name, DtsxLiteral componentClassID, Option<DtsxLiteral> localeId, Option<DtsxLiteral> usesDispositions, Option<DtsxLiteral> validateExternalMetadata, Option<DtsxLiteral> version, Option<DtsxLiteral> pipelineVersion, Option<DtsxLiteral> contactInfo, Sequence<DtsxProperty> properties, Sequence<DtsxComponentConnection> connections, Sequence<DtsxInput> inputs, Sequence<DtsxOutput> outputs, int __filler) : base(0)
        {
            this.Description = description;
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.ObjectName = objectName;
            this.RefId = refId;
            this.Name = name;
            this.ComponentClassID = componentClassID;
            this.LocaleId = localeId;
            this.UsesDispositions = usesDispositions;
            this.ValidateExternalMetadata = validateExternalMetadata;
            this.Version = version;
            this.PipelineVersion = pipelineVersion;
            this.ContactInfo = contactInfo;
            this.Properties = properties;
            this.Connections = connections;
            this.Inputs = inputs;
            this.Outputs = outputs;
        }

        /// <summary>
        /// Makes the same assignments as the unlocated constructor, but also records the parse
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxComponent(ref LocationInfo locationInfo, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral creationName, Option<DtsxLiteral> objectName, Option<DtsxLiteral> refId, Option<DtsxLiteral> name, DtsxLiteral componentClassID, Option<DtsxLiteral> localeId, Option<DtsxLiteral> usesDispositions, Option<DtsxLiteral> validateExternalMetadata, Option<DtsxLiteral> version, Option<DtsxLiteral> pipelineVersion, Option<DtsxLiteral> contactInfo, Sequence<DtsxProperty> properties, Sequence<DtsxComponentConnection> connections, Sequence<DtsxInput> inputs, Sequence<DtsxOutput> outputs) : base(ref locationInfo, false)
        {
            this.Description = description;
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.ObjectName = objectName;
            this.RefId = refId;
            this.Name = name;
            this.ComponentClassID = componentClassID;
            this.LocaleId = localeId;
            this.UsesDispositions = usesDispositions;
            this.ValidateExternalMetadata = validateExternalMetadata;
            this.Version = version;
            this.PipelineVersion = pipelineVersion;
            this.ContactInfo = contactInfo;
            this.Properties = properties;
            this.Connections = connections;
            this.Inputs = inputs;
            this.Outputs = outputs;
        }

        /// <summary>
        /// Location-only constructors build nodes without members. This one takes the error flag
        /// from the caller, while the ref-location one below always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxComponent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxComponent(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxComponent(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        /// Builds the base from a single atom; every member keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxComponent(PlainAtom node) : base(node) { }
        /// <summary>
        /// Member order here matches the constructor parameters, the GetSlot indices, Copy, Replace
        /// and the serializer. Option members may be absent. DTSID, CreationName, ComponentClassID
        /// and the four sequences are required.
        /// </summary>
        readonly public Option<DtsxLiteral> Description;
        readonly public DtsxLiteral DTSID;
        readonly public DtsxLiteral CreationName;
        readonly public Option<DtsxLiteral> ObjectName;
        readonly public Option<DtsxLiteral> RefId;
        readonly public Option<DtsxLiteral> Name;
        readonly public DtsxLiteral ComponentClassID;
        readonly public Option<DtsxLiteral> LocaleId;
        readonly public Option<DtsxLiteral> UsesDispositions;
        readonly public Option<DtsxLiteral> ValidateExternalMetadata;
        readonly public Option<DtsxLiteral> Version;
        readonly public Option<DtsxLiteral> PipelineVersion;
        readonly public Option<DtsxLiteral> ContactInfo;
        readonly public Sequence<DtsxProperty> Properties;
        readonly public Sequence<DtsxComponentConnection> Connections;
        readonly public Sequence<DtsxInput> Inputs;
        readonly public Sequence<DtsxOutput> Outputs;

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.Component;

        /// <summary>
        /// Exposes members by index 0 to 16 in declared order. SlotCount must stay in step with
        /// this switch, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Description.Fill(ref slot);
                case 1: return slot.Fill(DTSID);
                case 2: return slot.Fill(CreationName);
                case 3: return ObjectName.Fill(ref slot);
                case 4: return RefId.Fill(ref slot);
                case 5: return Name.Fill(ref slot);
                case 6: return slot.Fill(ComponentClassID);
                case 7: return LocaleId.Fill(ref slot);
                case 8: return UsesDispositions.Fill(ref slot);
                case 9: return ValidateExternalMetadata.Fill(ref slot);
                case 10: return Version.Fill(ref slot);
                case 11: return PipelineVersion.Fill(ref slot);
                case 12: return ContactInfo.Fill(ref slot);
                case 13: return Properties.Fill(ref slot);
                case 14: return Connections.Fill(ref slot);
                case 15: return Inputs.Fill(ref slot);
                case 16: return Outputs.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 17;

        /// <summary>
        /// Class IDs, property names and property values that the mining methods compare against.
        /// </summary>
        private const string ExcelSourceClassId = "Microsoft.ExcelSource";
        private const string ExcelDestinationClassId = "Microsoft.ExcelDestination";
        private const string OpenRowsetProperty = "OpenRowset";
        private const string TableOrViewNameProperty = "TableOrViewName";
        private const string UserComponentTypeNameProperty = "UserComponentTypeName";
        /// <summary>
        /// AccessMode text for ADO.NET SqlCommand mode, compared untrimmed in
        /// IsMiningAdoNetSqlCommandMode.
        /// </summary>
        private const string AdoNetSqlCommandAccessMode = "2";
        public const string SqlCommandProperty = "SqlCommand";
        private const string FallbackSourceName = "SOURCE";
        private const string AccessModeProperty = "AccessMode";
        /// <summary>
        /// AccessMode values compared after trimming in GetMiningPortBinding and
        /// IsMiningSqlCommandFromVariableMode.
        /// </summary>
        private const string TableOrViewAccessMode = "0";
        private const string SqlCommandAccessMode = "2";
        private const string SqlCommandFromVariableAccessMode = "3";
        private const string OutputColumnLineageIdProperty = "OutputColumnLineageID";
        private const string SourceColumnProperty = "SourceColumn";
        private const string AggregationColumnIdProperty = "AggregationColumnId";
        private const string InputColumnIdProperty = "InputColumnID";
        private const string JoinTypeProperty = "JoinType";
        private const string JoinToReferenceColumnProperty = "JoinToReferenceColumn";
        private const string CopyFromReferenceColumnProperty = "CopyFromReferenceColumn";
        private const string NoMatchBehaviorProperty = "NoMatchBehavior";
        /// <summary>
        /// NoMatchBehavior value that sets the lookup join's no-match flag.
        /// </summary>
        private const string RedirectToNoMatchValue = "1";
        /// <summary>
        /// Input names that InputNamed looks up exactly. They also label the port references of
        /// merge join and lookup key pairs.
        /// </summary>
        private const string LeftInputName = "Merge Join Left Input";
        private const string RightInputName = "Merge Join Right Input";
        private const string LookupInputName = "Lookup Input";
        private const string InnerJoinType = "inner";
        /// <summary>
        /// Separator that UpstreamSource searches for, ignoring case, to cut the component path out
        /// of a lineage ID.
        /// </summary>
        private const string OutputsMarker = ".Outputs[";
        private const string LeftJoinType = "left";
        private const string FullJoinType = "full";
        /// <summary>
        /// JoinType property values that MergeJoin maps to join kinds.
        /// </summary>
        private const string FullJoinTypeValue = "0";
        private const string LeftJoinTypeValue = "1";

        /// <summary>
        /// Created on first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxComponent, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Makes error nodes through the error constructors, and builders from existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxComponent, Builder>
        {
            protected override DtsxComponent CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxComponent(ref location);
            }

            protected override DtsxComponent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxComponent(text);
            }

            public override Builder CreateBuilder(DtsxComponent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Rebuilds the node through DtsxEmit, keeping each member whose argument is omitted.
        /// Option arguments are nullable so that "not given" differs from "given as absent": an
        /// Option with no value clears the member, while passing nothing keeps it. The result is
        /// then registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new DtsxComponent Copy(
            Option<DtsxLiteral>? description = null,
            DtsxLiteral dTSID = null,
            DtsxLiteral creationName = null,
            Option<DtsxLiteral>? objectName = null,
            Option<DtsxLiteral>? refId = null,
            Option<DtsxLiteral>? name = null,
            DtsxLiteral componentClassID = null,
            Option<DtsxLiteral>? localeId = null,
            Option<DtsxLiteral>? usesDispositions = null,
            Option<DtsxLiteral>? validateExternalMetadata = null,
            Option<DtsxLiteral>? version = null,
            Option<DtsxLiteral>? pipelineVersion = null,
            Option<DtsxLiteral>? contactInfo = null,
            Sequence<DtsxProperty> properties = null,
            Sequence<DtsxComponentConnection> connections = null,
            Sequence<DtsxInput> inputs = null,
            Sequence<DtsxOutput> outputs = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DtsxEmit.Instance.CreateComponent(
                description: description.HasValue ? description.Value : Description,
                dTSID: dTSID ?? DTSID,
                creationName: creationName ?? CreationName,
                objectName: objectName.HasValue ? objectName.Value : ObjectName,
                refId: refId.HasValue ? refId.Value : RefId,
                name: name.HasValue ? name.Value : Name,
                componentClassID: componentClassID ?? ComponentClassID,
                localeId: localeId.HasValue ? localeId.Value : LocaleId,
                usesDispositions: usesDispositions.HasValue ? usesDispositions.Value : UsesDispositions,
                validateExternalMetadata: validateExternalMetadata.HasValue ? validateExternalMetadata.Value : ValidateExternalMetadata,
                version: version.HasValue ? version.Value : Version,
                pipelineVersion: pipelineVersion.HasValue ? pipelineVersion.Value : PipelineVersion,
                contactInfo: contactInfo.HasValue ? contactInfo.Value : ContactInfo,
                properties: properties ?? Properties,
                connections: connections ?? Connections,
                inputs: inputs ?? Inputs,
                outputs: outputs ?? Outputs
            );

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from the context's result for every member, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateComponent(
                description: ctx.Apply(Description),
                dTSID: ctx.Apply(DTSID),
                creationName: ctx.Apply(CreationName),
                objectName: ctx.Apply(ObjectName),
                refId: ctx.Apply(RefId),
                name: ctx.Apply(Name),
                componentClassID: ctx.Apply(ComponentClassID),
                localeId: ctx.Apply(LocaleId),
                usesDispositions: ctx.Apply(UsesDispositions),
                validateExternalMetadata: ctx.Apply(ValidateExternalMetadata),
                version: ctx.Apply(Version),
                pipelineVersion: ctx.Apply(PipelineVersion),
                contactInfo: ctx.Apply(ContactInfo),
                properties: ctx.Apply(Properties),
                connections: ctx.Apply(Connections),
                inputs: ctx.Apply(Inputs),
                outputs: ctx.Apply(Outputs)
            );
        }

        /// <summary>
        /// Exported as a serializer delegate for this node type. WriteChildren and CreateObject
        /// must walk the members in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxComponent>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(DtsxComponent node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Description.Serialize(ctx);
                ctx.Write(node.DTSID);
                ctx.Write(node.CreationName);
                node.ObjectName.Serialize(ctx);
                node.RefId.Serialize(ctx);
                node.Name.Serialize(ctx);
                ctx.Write(node.ComponentClassID);
                node.LocaleId.Serialize(ctx);
                node.UsesDispositions.Serialize(ctx);
                node.ValidateExternalMetadata.Serialize(ctx);
                node.Version.Serialize(ctx);
                node.PipelineVersion.Serialize(ctx);
                node.ContactInfo.Serialize(ctx);
                node.Properties.Serialize(ctx);
                node.Connections.Serialize(ctx);
                node.Inputs.Serialize(ctx);
                node.Outputs.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in WriteChildren order and uses the int-filler constructor,
            /// so deserialized nodes carry no location.
            /// </summary>
            protected override DtsxComponent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DtsxComponent(Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Sequence<DtsxProperty>.Read(ctx), Sequence<DtsxComponentConnection>.Read(ctx), Sequence<DtsxInput>.Read(ctx), Sequence<DtsxOutput>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DtsxComponent>
        {
            private Member<DtsxLiteral> description;
            private Member<DtsxLiteral> dTSID;
            private Member<DtsxLiteral> creationName;
            private Member<DtsxLiteral> objectName;
            private Member<DtsxLiteral> refId;
            private Member<DtsxLiteral> name;
            private Member<DtsxLiteral> componentClassID;
            private Member<DtsxLiteral> localeId;
            private Member<DtsxLiteral> usesDispositions;
            private Member<DtsxLiteral> validateExternalMetadata;
            private Member<DtsxLiteral> version;
            private Member<DtsxLiteral> pipelineVersion;
            private Member<DtsxLiteral> contactInfo;
            private Sequence<DtsxProperty> properties;
            private SequenceBuilder<DtsxProperty> propertiesBuilder;
            private Sequence<DtsxComponentConnection> connections;
            private SequenceBuilder<DtsxComponentConnection> connectionsBuilder;
            private Sequence<DtsxInput> inputs;
            private SequenceBuilder<DtsxInput> inputsBuilder;
            private Sequence<DtsxOutput> outputs;
            private SequenceBuilder<DtsxOutput> outputsBuilder;
            /// <summary>
            /// Seeds the builder from an existing node. Required members are always copied and
            /// optional ones only when present. The four sequences are taken as they are, and no
            /// sequence builder exists yet.
            /// </summary>
            public Builder(DtsxComponent origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Description.HasValue)
                    {
                        this.description.Value = origin.Description.Value;
                    }

                    this.dTSID.Value = origin.DTSID;
                    this.creationName.Value = origin.CreationName;
                    if (origin.ObjectName.HasValue)
                    {
                        this.objectName.Value = origin.ObjectName.Value;
                    }

                    if (origin.RefId.HasValue)
                    {
                        this.refId.Value = origin.RefId.Value;
                    }

                    if (origin.Name.HasValue)
                    {
                        this.name.Value = origin.Name.Value;
                    }

                    this.componentClassID.Value = origin.ComponentClassID;
                    if (origin.LocaleId.HasValue)
                    {
                        this.localeId.Value = origin.LocaleId.Value;
                    }

                    if (origin.UsesDispositions.HasValue)
                    {
                        this.usesDispositions.Value = origin.UsesDispositions.Value;
                    }

                    if (origin.ValidateExternalMetadata.HasValue)
                    {
                        this.validateExternalMetadata.Value = origin.ValidateExternalMetadata.Value;
                    }

                    if (origin.Version.HasValue)
                    {
                        this.version.Value = origin.Version.Value;
                    }

                    if (origin.PipelineVersion.HasValue)
                    {
                        this.pipelineVersion.Value = origin.PipelineVersion.Value;
                    }

                    if (origin.ContactInfo.HasValue)
                    {
                        this.contactInfo.Value = origin.ContactInfo.Value;
                    }

                    this.properties = origin.Properties; ;
                    this.connections = origin.Connections; ;
                    this.inputs = origin.Inputs; ;
                    this.outputs = origin.Outputs;
                }
            }

            public override int TypeId => DtsxConstants.Component;
            public DtsxLiteral Description
            {
                get => description.Value;
                set => description.SetValue(value, this);
            }

            /// <summary>
            /// Each member has a value, a getter and setter for a nested builder, and a slot proxy.
            /// When a nested builder is set, BuildImpl prefers its output to the stored value.
            /// </summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref description);

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => description.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetDescriptionSlot() => CreateMemberProxy(this, (builder) => ref builder.description);

            public DtsxLiteral DTSID
            {
                get => dTSID.Value;
                // Required members reject null here with ArgumentNullException. Optional setters
                // accept null.
                set => dTSID.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DTSID value can't be null."), this);
            }

            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref dTSID);

            public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => dTSID.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetDTSIDSlot() => CreateMemberProxy(this, (builder) => ref builder.dTSID);

            public DtsxLiteral CreationName
            {
                get => creationName.Value;
                set => creationName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CreationName value can't be null."), this);
            }

            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref creationName);

            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => creationName.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetCreationNameSlot() => CreateMemberProxy(this, (builder) => ref builder.creationName);

            public DtsxLiteral ObjectName
            {
                get => objectName.Value;
                set => objectName.SetValue(value, this);
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref objectName);

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => objectName.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetObjectNameSlot() => CreateMemberProxy(this, (builder) => ref builder.objectName);

            public DtsxLiteral RefId
            {
                get => refId.Value;
                set => refId.SetValue(value, this);
            }

            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref refId);

            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => refId.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetRefIdSlot() => CreateMemberProxy(this, (builder) => ref builder.refId);

            public DtsxLiteral Name
            {
                get => name.Value;
                set => name.SetValue(value, this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => name.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetNameSlot() => CreateMemberProxy(this, (builder) => ref builder.name);

            public DtsxLiteral ComponentClassID
            {
                get => componentClassID.Value;
                set => componentClassID.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ComponentClassID value can't be null."), this);
            }

            public TBuilder GetComponentClassIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref componentClassID);

            public void SetComponentClassIDBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => componentClassID.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetComponentClassIDSlot() => CreateMemberProxy(this, (builder) => ref builder.componentClassID);

            public DtsxLiteral LocaleId
            {
                get => localeId.Value;
                set => localeId.SetValue(value, this);
            }

            public TBuilder GetLocaleIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref localeId);

            public void SetLocaleIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => localeId.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetLocaleIdSlot() => CreateMemberProxy(this, (builder) => ref builder.localeId);

            public DtsxLiteral UsesDispositions
            {
                get => usesDispositions.Value;
                set => usesDispositions.SetValue(value, this);
            }

            public TBuilder GetUsesDispositionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref usesDispositions);

            public void SetUsesDispositionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => usesDispositions.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetUsesDispositionsSlot() => CreateMemberProxy(this, (builder) => ref builder.usesDispositions);

            public DtsxLiteral ValidateExternalMetadata
            {
                get => validateExternalMetadata.Value;
                set => validateExternalMetadata.SetValue(value, this);
            }

            public TBuilder GetValidateExternalMetadataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref validateExternalMetadata);

            public void SetValidateExternalMetadataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => validateExternalMetadata.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetValidateExternalMetadataSlot() => CreateMemberProxy(this, (builder) => ref builder.validateExternalMetadata);

            public DtsxLiteral Version
            {
                get => version.Value;
                set => version.SetValue(value, this);
            }

            public TBuilder GetVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref version);

            public void SetVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => version.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetVersionSlot() => CreateMemberProxy(this, (builder) => ref builder.version);

            public DtsxLiteral PipelineVersion
            {
                get => pipelineVersion.Value;
                set => pipelineVersion.SetValue(value, this);
            }

            public TBuilder GetPipelineVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref pipelineVersion);

            public void SetPipelineVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => pipelineVersion.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetPipelineVersionSlot() => CreateMemberProxy(this, (builder) => ref builder.pipelineVersion);

            public DtsxLiteral ContactInfo
            {
                get => contactInfo.Value;
                set => contactInfo.SetValue(value, this);
            }

            public TBuilder GetContactInfoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref contactInfo);

            public void SetContactInfoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => contactInfo.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetContactInfoSlot() => CreateMemberProxy(this, (builder) => ref builder.contactInfo);

            /// <summary>
            /// Created from the current sequence on first use and then cached. Assigning Properties
            /// drops it, so later edits start from the assigned sequence.
            /// </summary>
            public SequenceBuilder<DtsxProperty> PropertiesBuilder => propertiesBuilder ?? (propertiesBuilder = CreateSequenceBuilder(properties));
            public Sequence<DtsxProperty> Properties
            {
                get => properties;
                // Replacing the whole sequence marks the builder modified and discards any pending
                // sequence builder along with its unbuilt edits.
                set
                {
                    properties = value;
                    SetModified();
                    propertiesBuilder = null;
                }
            }

            public SequenceBuilder<DtsxComponentConnection> ConnectionsBuilder => connectionsBuilder ?? (connectionsBuilder = CreateSequenceBuilder(connections));
            public Sequence<DtsxComponentConnection> Connections
            {
                get => connections;
                set
                {
                    connections = value;
                    SetModified();
                    connectionsBuilder = null;
                }
            }

            public SequenceBuilder<DtsxInput> InputsBuilder => inputsBuilder ?? (inputsBuilder = CreateSequenceBuilder(inputs));
            public Sequence<DtsxInput> Inputs
            {
                get => inputs;
                set
                {
                    inputs = value;
                    SetModified();
                    inputsBuilder = null;
                }
            }

            public SequenceBuilder<DtsxOutput> OutputsBuilder => outputsBuilder ?? (outputsBuilder = CreateSequenceBuilder(outputs));
            public Sequence<DtsxOutput> Outputs
            {
                get => outputs;
                set
                {
                    outputs = value;
                    SetModified();
                    outputsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, every member goes to Copy, taken from its nested builder when one
            /// exists and otherwise from its stored value. Sequences likewise prefer a sequence
            /// builder once one has been created. Without an origin a fresh node is emitted.
            /// </summary>
            protected override DtsxComponent BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        description: Zenletia.Common.AST.Option.New(description.Builder?.Build() ?? description.Value),
                        dTSID: dTSID.GetValue(),
                        creationName: creationName.GetValue(),
                        objectName: Zenletia.Common.AST.Option.New(objectName.Builder?.Build() ?? objectName.Value),
                        refId: Zenletia.Common.AST.Option.New(refId.Builder?.Build() ?? refId.Value),
                        name: Zenletia.Common.AST.Option.New(name.Builder?.Build() ?? name.Value),
                        componentClassID: componentClassID.GetValue(),
                        localeId: Zenletia.Common.AST.Option.New(localeId.Builder?.Build() ?? localeId.Value),
                        usesDispositions: Zenletia.Common.AST.Option.New(usesDispositions.Builder?.Build() ?? usesDispositions.Value),
                        validateExternalMetadata: Zenletia.Common.AST.Option.New(validateExternalMetadata.Builder?.Build() ?? validateExternalMetadata.Value),
                        version: Zenletia.Common.AST.Option.New(version.Builder?.Build() ?? version.Value),
                        pipelineVersion: Zenletia.Common.AST.Option.New(pipelineVersion.Builder?.Build() ?? pipelineVersion.Value),
                        contactInfo: Zenletia.Common.AST.Option.New(contactInfo.Builder?.Build() ?? contactInfo.Value),
                        properties: propertiesBuilder?.Build() ?? properties,
                        connections: connectionsBuilder?.Build() ?? connections,
                        inputs: inputsBuilder?.Build() ?? inputs,
                        outputs: outputsBuilder?.Build() ?? outputs,
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                // A missing required member surfaces as ArgumentNullException from DtsxEmit and is
                // rethrown through GetMissingMemberException.
                try
                {
                    return DtsxEmit.Instance.Component(
                        dTSID: dTSID.GetValue(),
                        creationName: creationName.GetValue(),
                        componentClassID: componentClassID.GetValue(),
                        description: description.Builder?.Build() ?? description.Value,
                        objectName: objectName.Builder?.Build() ?? objectName.Value,
                        refId: refId.Builder?.Build() ?? refId.Value,
                        name: name.Builder?.Build() ?? name.Value,
                        localeId: localeId.Builder?.Build() ?? localeId.Value,
                        usesDispositions: usesDispositions.Builder?.Build() ?? usesDispositions.Value,
                        validateExternalMetadata: validateExternalMetadata.Builder?.Build() ?? validateExternalMetadata.Value,
                        version: version.Builder?.Build() ?? version.Value,
                        pipelineVersion: pipelineVersion.Builder?.Build() ?? pipelineVersion.Value,
                        contactInfo: contactInfo.Builder?.Build() ?? contactInfo.Value,
                        properties: propertiesBuilder?.Build() ?? properties,
                        connections: connectionsBuilder?.Build() ?? connections,
                        inputs: inputsBuilder?.Build() ?? inputs,
                        outputs: outputsBuilder?.Build() ?? outputs
                    );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        /// <summary>
        /// Returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723910220302L;
    }
}
