using Miberia.Snow.Issues;
using System.Collections.Generic;
using Miberia.SnowFlake.Sql.Ast;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Represents a diagnostic message related to COPY INTO operations.
    /// </summary>
    public record RSCopyIntoDiagnostic(IssueName Issue, params string[] Arguments);

    /// <summary>
    /// Base class for COPY INTO plan results with common properties.
    /// </summary>
    public abstract class RSCopyIntoPlanBase
    {
        /// <summary>
        /// If non-null, reason why this COPY INTO is not translatable.
        /// </summary>
        public string? UntranslatableReason { get; set; }

        /// <summary>
        /// Whether the COPY INTO is translatable.
        /// </summary>
        public bool IsTranslatable => UntranslatableReason is null;

        /// <summary>
        /// The COPY INTO options as SfCopyIntoOption items for SfCopyIntoStructure.
        /// </summary>
        public List<ISfCopyIntoOption> Options { get; } = [];

        /// <summary>
        /// The file format options as SqlNameExprValue for SfCopyIntoStructure.
        /// </summary>
        public List<SqlNameExprValue> FileFormatOptions { get; } = [];

        /// <summary>
        /// The diagnostics (warnings/errors) generated during planning.
        /// </summary>
        public List<RSCopyIntoDiagnostic> Diagnostics { get; } = [];

        /// <summary>
        /// The determined file format type.
        /// </summary>
        public FileType? FormatType { get; set; }

        /// <summary>
        /// The resolved storage integration name.
        /// </summary>
        public string StorageIntegrationName { get; set; } = string.Empty;
    }
}
