/*
 * Holds the result of analysing a row-style SET operand. The result is a disposition that says
 * whether to expand the operand, treat it as unsupported or report a missing object. It also
 * carries the operand itself and, when expanding, the target-to-source column name pairs. The
 * constructor is private, so the three factory methods are the only way to build an analysis, and
 * each disposition arrives with matching extra data.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    internal sealed class OraSetRowAnalysis
    {
        private OraSetRowAnalysis(
            OraSetRowDisposition disposition,
            OraSetRowOperand operand,
            IEnumerable<OraSetRowColumnMapping> mappings,
            string missingObjectName)
        {
            Disposition = disposition;
            Operand = operand;
            // Copies the incoming sequence into an immutable array, so later changes to the
            // caller's collection don't alter this result.
            Mappings = System.Collections.Immutable.ImmutableArray.ToImmutableArray(mappings);
            MissingObjectName = missingObjectName;
        }

        public OraSetRowDisposition Disposition { get; }

        public OraSetRowOperand Operand { get; }

        public System.Collections.Immutable.ImmutableArray<OraSetRowColumnMapping> Mappings { get; }

        /// <summary>
        /// This is an empty string unless the disposition is MissingObject.
        /// </summary>
        public string MissingObjectName { get; }

        public static OraSetRowAnalysis Expand(
            OraSetRowOperand operand,
            IEnumerable<OraSetRowColumnMapping> mappings) =>
            new(OraSetRowDisposition.Expand, operand, mappings, string.Empty);

        /// <summary>
        /// Unsupported and MissingObject results carry an empty mapping list.
        /// </summary>
        public static OraSetRowAnalysis Unsupported(OraSetRowOperand operand) =>
            new(OraSetRowDisposition.Unsupported, operand, Array.Empty<OraSetRowColumnMapping>(), string.Empty);

        public static OraSetRowAnalysis MissingObject(OraSetRowOperand operand, string missingObjectName) =>
            new(OraSetRowDisposition.MissingObject, operand, Array.Empty<OraSetRowColumnMapping>(), missingObjectName);
    }

    internal readonly struct OraSetRowColumnMapping
    {
        public OraSetRowColumnMapping(string targetName, string sourceName)
        {
            TargetName = targetName;
            SourceName = sourceName;
        }

        public string TargetName { get; }

        public string SourceName { get; }
    }

    internal readonly struct OraSetRowOperand
    {
        /// <summary>
        /// canBind defaults to true, so callers that omit it get an operand marked as bindable.
        /// </summary>
        public OraSetRowOperand(
            string name,
            bool isQuoted,
            Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolType recordType,
            bool canBind = true)
        {
            Name = name;
            IsQuoted = isQuoted;
            RecordType = recordType;
            CanBind = canBind;
        }

        public string Name { get; }

        public bool IsQuoted { get; }

        public Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolType RecordType { get; }

        public bool CanBind { get; }
    }
}
