/*
 * Describes a command component that reaches a table through table, schema and database names, an
 * access mode, an SQL query or procedure name, and the unique-key, update and update-expression
 * column lists.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class OleDbCommandTransformation : Transformation, ITransformationWithTableAccess
    {
        public string? TableName { get; set; }
        public string? SchemaName { get; set; }
        public string? AccessMode { get; set; }
        public string? SqlQuery { get; set; }
        public bool UseTableNameAsFileName { get; set; }
        /// <summary>
        /// Only code in the same assembly can set DatabaseName.
        /// </summary>
        public string? DatabaseName { get; internal set; }
        public string? ProcedureName { get; set; }
        /// <summary>
        /// Stays Unknown until a command type is assigned.
        /// </summary>
        public OleDbCommandType CommandType { get; set; } = OleDbCommandType.Unknown;
        public List<string> UniqueKeyColumns { get; set; } = new();
        public List<string> UpdateColumns { get; set; } = new();
        public List<string> UpdateExpressionColumns { get; set; } = new();
    }
}
