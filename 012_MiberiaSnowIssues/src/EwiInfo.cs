using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Miberia.Snow.Issues
{
    /// <summary>
    /// Contains the issue information from the issue.
    /// </summary>
    public readonly struct EwiInfo
    {
        /// <summary>
        /// Compared case-insensitively, so "yes" or "YES" also count as a mass manual fix.
        /// </summary>
        private const string Yes = "Yes";
        #region Fields
        /// <summary>
        /// Contains the session id for the current session.
        /// </summary>
        private readonly string sessionId;

        /// <summary>
        /// Contains the issue name.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Contains the issue description.
        /// </summary>
        private readonly string description;

        /// <summary>
        /// Contains the issue severity.
        /// </summary>
        private readonly string severity;

        /// <summary>
        /// Contains the issue line.
        /// </summary>
        private readonly string line;

        /// <summary>
        /// Contains the issue column.
        /// </summary>
        private readonly string column;

        /// <summary>
        /// Contains the issue parent file.
        /// </summary>
        private readonly string parentFile;

        /// <summary>
        /// Contains the issue transformation code.
        /// </summary>
        private readonly string code;

        /// <summary>
        /// Contains the issue Snow code unit database.
        /// </summary>
        private readonly string? codeUnitDatabase;

        /// <summary>
        /// Contains the issue Snow code unit schema.
        /// </summary>
        private readonly string codeUnitSchema;

        /// <summary>
        /// Contains the issue Snow code unit package.
        /// </summary>
        private readonly string codeUnitPackage;

        /// <summary>
        /// Contains the issue Snow code unit name.
        /// </summary>
        private readonly string codeUnitName;

        /// <summary>
        /// Contains the issue Snow code unit type.
        /// </summary>
        private readonly string codeUnitType;

        /// <summary>
        /// Contains the issue Snow code unit id.
        /// </summary>
        private readonly string codeUnitId;

        /// <summary>
        /// Contains the issue Snow code unit size.
        /// </summary>
        private readonly string? codeUnitSize;

        /// <summary>
        /// Contains the issue source language.
        /// </summary>
        private readonly string? sourceLanguage;

        /// <summary>
        /// Contains the issue migration id.
        /// </summary>
        private readonly string migrationId;

        /// <summary>
        /// Contains the issue manual effort.
        /// </summary>
        private readonly string manualEffort;

        /// <summary>
        /// Contains the issue mass manual fix status.
        /// </summary>
        private readonly string massManualFix;

        /// <summary>
        /// Represents whether the current EWI refers to a Source Element that no longer exists
        /// in the source code.
        /// </summary>
        private readonly bool sourceElementIsEphemeral;

        /// <summary>
        /// Contains the issue name.
        /// </summary>
        private readonly IssueName kind = IssueName._first_conversion_issue;

        /// <summary>
        /// Contains the issue documentation url.
        /// </summary>
        private readonly string? documentationUrl;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EwiInfo"/> class.
        /// </summary>
        public EwiInfo()
        {
            // Every string starts empty rather than null so ToString and the comparisons work on a
            // default-built instance.
            sessionId = string.Empty;
            name = string.Empty;
            description = string.Empty;
            severity = string.Empty;
            line = string.Empty;
            column = string.Empty;
            parentFile = string.Empty;
            code = string.Empty;
            codeUnitDatabase = string.Empty;
            codeUnitSchema = string.Empty;
            codeUnitPackage = string.Empty;
            codeUnitName = string.Empty;
            codeUnitType = string.Empty;
            codeUnitId = string.Empty;
            codeUnitSize = string.Empty;
            sourceLanguage = string.Empty;
            migrationId = string.Empty;
            manualEffort = string.Empty;
            massManualFix = string.Empty;

            sourceElementIsEphemeral = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the session ID for the current EWI.
        /// </summary>
        public string SessionId
        {
            get => this.sessionId;
            init => this.sessionId = value;
        }

        /// <summary>
        /// Gets the issue name.
        /// </summary>
        public string Name
        {
            get => this.name;
            init => this.name = value;
        }

        /// <summary>
        /// Gets the issue description.
        /// </summary>
        public string Description
        {
            get => this.description;
            init => this.description = value;
        }

        /// <summary>
        /// Gets the issue severity.
        /// </summary>
        public string Severity
        {
            get => this.severity;
            init => this.severity = value;
        }

        /// <summary>
        /// Gets the issue line.
        /// </summary>
        public string Line
        {
            get => this.line;
            init => this.line = value;
        }

        /// <summary>
        /// Gets the issue column.
        /// </summary>
        public string Column
        {
            get => this.column;
            init => this.column = value;
        }

        /// <summary>
        /// Gets the issue parent file.
        /// </summary>
        public string ParentFile
        {
            get => this.parentFile;
            init => this.parentFile = value;
        }

        /// <summary>
        /// Gets the issue transformation code.
        /// </summary>
        public string Code
        {
            get => this.code;
            init => this.code = value;
        }

        /// <summary>
        /// Gets the Snow code unit ddl database.
        /// After Snowconvert6, this is discontinued.
        /// </summary>
        public string? CodeUnitDatabase
        {
            get => this.codeUnitDatabase;
            init => this.codeUnitDatabase = value;
        }

        /// <summary>
        /// Gets the Snow code unit ddl schema.
        /// After Snowconvert6, it will contain the schema and/or package.
        /// </summary>
        public string CodeUnitSchema
        {
            get => this.codeUnitSchema;
            init => this.codeUnitSchema = value;
        }

        /// <summary>
        /// Gets the Snow code unit ddl package.
        /// After Snowconvert6, this is discontinued.
        /// </summary>
        public string CodeUnitPackage
        {
            get => this.codeUnitPackage;
            init => this.codeUnitPackage = value;
        }

        /// <summary>
        /// Gets the Snow code unit ddl name.
        /// </summary>
        public string CodeUnitName
        {
            get => this.codeUnitName;
            init => this.codeUnitName = value;
        }

        /// <summary>
        /// Gets the Snow code unit type.
        /// </summary>
        public string CodeUnitType
        {
            get => this.codeUnitType;
            init => this.codeUnitType = value;
        }

        /// <summary>
        /// Gets the Snow code unit id.
        /// </summary>
        public string CodeUnitId
        {
            get => this.codeUnitId;
            init => this.codeUnitId = value;
        }

        /// <summary>
        /// Gets the Snow code unit size.
        /// </summary>
        public string? CodeUnitSize
        {
            get => this.codeUnitSize;
            init => this.codeUnitSize = value;
        }

        /// <summary>
        /// Gets the source language.
        /// </summary>
        public string? SourceLanguage
        {
            get => this.sourceLanguage;
            init => this.sourceLanguage = value;
        }

        /// <summary>
        /// Gets the Migration id.
        /// </summary>
        public string MigrationId
        {
            get => this.migrationId;
            init => this.migrationId = value;
        }

        /// <summary>
        /// Gets the manual effort.
        /// </summary>
        public string ManualEffort
        {
            get => this.manualEffort;
            init => this.manualEffort = value;
        }

        /// <summary>
        /// Gets the mass manual fix status.
        /// </summary>
        public string MassManualFix
        {
            get => this.massManualFix;
            init => this.massManualFix = value;
        }

        /// <summary>
        /// Gets the issue effort in hours.
        /// </summary>
        public double ManualEffortHours =>
            double.TryParse(ManualEffort, NumberStyles.Float, CultureInfo.InvariantCulture, out var minutes) ? minutes / 60 : 0;

        /// <summary>
        /// Gets a value indicating whether the current EWIs has Mass Manual Fix.
        /// </summary>
        public bool HasMassManualFix => MassManualFix.Equals(Yes, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Gets a value indicating whether the current EWI refers to a Source Element that no longer exists
        /// in the source code.
        /// </summary>
        public bool SourceElementIsEphemeral
        {
            get => this.sourceElementIsEphemeral;
            init => this.sourceElementIsEphemeral = value;
        }

        /// <summary>
        /// Gets the issue name.
        /// </summary>
        public IssueName Kind
        {
            get => this.kind;
            init => this.kind = value;
        }

        /// <summary>
        /// The custom issue documentation url.
        /// </summary>
        public string? DocumentationUrl
        {
            get => this.documentationUrl;
            init => this.documentationUrl = value;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Overloads == operator.
        /// </summary>
        /// <param name="left">The left <see cref="EwiInfo"/> object.</param>
        /// <param name="right">The right <see cref="EwiInfo"/> object.</param>
        /// <returns>Whether both <see cref="EwiInfo"/> are equal.</returns>
        public static bool operator ==(EwiInfo left, EwiInfo right) => left.Equals(right);

        /// <summary>
        /// Overloads != operator.
        /// </summary>
        /// <param name="left">The left <see cref="EwiInfo"/> object.</param>
        /// <param name="right">The right <see cref="EwiInfo"/> object.</param>
        /// <returns>Whether both <see cref="EwiInfo"/> are not equal.</returns>
        public static bool operator !=(EwiInfo left, EwiInfo right) => !(left == right);
        #endregion

        #region Methods

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            bool result;

            // Equality skips the code unit database, schema, package, name, size, migration id,
            // ephemeral flag, kind and documentation url, so records differing only there compare
            // equal.
            if (!(obj is EwiInfo))
            {
                result = false;
            }
            else
            {
                var info = (EwiInfo)obj;
                result = this.SessionId == info.SessionId
                    && this.Name == info.Name
                    && this.Description == info.Description
                    && this.Severity == info.Severity
                    && this.Line == info.Line
                    && this.Column == info.Column
                    && this.ParentFile == info.ParentFile
                    && this.Code == info.Code
                    && this.CodeUnitType == info.CodeUnitType
                    && this.CodeUnitId == info.CodeUnitId
                    && this.ManualEffort == info.ManualEffort
                    && this.MassManualFix == info.MassManualFix
                    && this.SourceLanguage == info.SourceLanguage;
            }

            return result;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            var code = string.IsNullOrWhiteSpace(this.Code) ? string.Empty : $"Code: {this.Code} ";
            var name = string.IsNullOrWhiteSpace(this.Name) ? string.Empty : $"Name: {this.Name} ";
            var description = string.IsNullOrWhiteSpace(this.Description) ? string.Empty :
                $"Description: {this.Description} ";
            var severity = string.IsNullOrWhiteSpace(this.Severity) ? string.Empty : $"Severity: {this.Severity} ";
            var line = string.IsNullOrWhiteSpace(this.Line) ? string.Empty : $"Line: {this.Line} ";
            var column = string.IsNullOrWhiteSpace(this.Column) ? string.Empty : $"Column: {this.Column} ";
            var parentFile = string.IsNullOrWhiteSpace(this.ParentFile) ? string.Empty :
                $"Parent file: {this.ParentFile} ";
            var sessionId = string.IsNullOrWhiteSpace(this.SessionId) ? string.Empty : $"Session ID: {this.SessionId} ";
            var codeUnitType = string.IsNullOrWhiteSpace(this.CodeUnitType) ? string.Empty :
                $"Code Unit: {this.CodeUnitType} ";
            var codeUnitId = string.IsNullOrWhiteSpace(this.CodeUnitId) ? string.Empty :
                $"Code Unit Id: {this.CodeUnitId} ";
            var manualEffort = string.IsNullOrWhiteSpace(this.ManualEffort) ? string.Empty :
                $"Manual Effort: {this.ManualEffort} ";
            var massManualFix = string.IsNullOrWhiteSpace(this.MassManualFix) ? string.Empty :
                $"Mass Manual Fix: {this.MassManualFix} ";
            var sourceLanguage = string.IsNullOrWhiteSpace(this.SourceLanguage) ? string.Empty :
                $"Source language: {this.SourceLanguage} ";

            // The hash is built from this text, which drops blank fields, so every value that
            // reaches the hash is also checked by Equals, keeping equal records on equal hashes.
            return code + name + description + severity + line + column + parentFile + sessionId + codeUnitType +
                codeUnitId + manualEffort + massManualFix + sourceLanguage;
        }

        /// <inheritdoc/>
        public override int GetHashCode() => EqualityComparer<object>.Default.GetHashCode(ToString());
        #endregion

        /// <summary>
        /// Issue information builder model.
        /// </summary>
        public class Builder
        {
            private const string ArgSeparator = ":";
            /// <summary>
            /// Read once for the whole type; reflection returns only public properties, so the
            /// private code, line and column fields never appear in BuildAsArray.
            /// </summary>
            private static readonly PropertyInfo[] Properties = typeof(Builder).GetProperties();

            private readonly string[] ewiArguments;
            private readonly string? code;
            private readonly string? line;
            private readonly string? column;

            /// <summary>
            /// Gets or sets the session ID for the current EWI.
            /// </summary>
            public string SessionId { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the migration id.
            /// </summary>
            public string MigrationId { private get; set; } = string.Empty;

            /// <summary>
            /// Gets the issue name.
            /// </summary>
            public string Name { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the issue description.
            /// </summary>
            public string Description { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the issue severity.
            /// </summary>
            public string Severity { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit type.
            /// </summary>
            public string CodeUnitType { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit id.
            /// </summary>
            public string CodeUnitId { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit database.
            /// </summary>
            public string CodeUnitDatabase { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit schema.
            /// </summary>
            public string CodeUnitSchema { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit package.
            /// </summary>
            public string CodeUnitPackage { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit name.
            /// </summary>
            public string CodeUnitName { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the code unit size.
            /// </summary>
            public string CodeUnitSize { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the manual effort.
            /// </summary>
            public string ManualEffort { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the fix status.
            /// </summary>
            public string MassManualFix
            {
                private get;
                set;
            } = string.Empty;

            /// <summary>
            /// Gets or sets the source language.
            /// </summary>
            public string SourceLanguage
            {
                private get;
                set;
            } = string.Empty;

            /// <summary>
            /// Gets or sets a representation of whether the current EWI points to a
            /// Source Element that was removed from the source code.
            /// </summary>
            public string SourceElementIsEphemeral { private get; set;} = "false";

            /// <summary>
            /// Gets or sets the file from app input folder where the issue was detected..
            /// </summary>
            public string RelativeParentFile { private get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the issue kind.
            /// </summary>
            public string Kind { private get; set; } = ((int)IssueName.ExecutionNotSupported).ToString();

            /// <summary>
            /// Gets or sets the custom issue documentation url.
            /// </summary>
            public string? DocumentationUrl { private get; set; } = string.Empty;

            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="code">The issue code.</param>
            /// <param name="line">The issue line.</param>
            /// <param name="column">The issue column.</param>
            /// <param name="ewiArguments">The issue arguments.</param>
            public Builder(string? code, string? line = "0", string? column = "0", params string[] ewiArguments)
            {
                this.code = code;
                this.line = line;
                this.column = column;
                this.ewiArguments = ewiArguments;
            }

            /// <summary>
            /// Builds the EWI as an array.
            /// </summary>
            /// <returns>The issue as arrays.</returns>
            public object[] BuildAsArray()
            {
                // Each entry reads "Name:value", the same shape BuildAsEwiInfo parses from its
                // arguments.
                var rowList = new object[Properties.Length];
                for (var i = 0; i < Properties.Length; i++)
                {
                    var property = Properties[i];
                    rowList[i] = $"{property.Name}{ArgSeparator}{property.GetValue(this)}";
                }

                return rowList;
            }

            /// <summary>
            /// Builds the EWI as a <see cref="EwiInfo"/> object.
            /// </summary>
            /// <returns>The issue as <see cref="EwiInfo"/>.</returns>
            public EwiInfo BuildAsEwiInfo()
            {
                var reflection = GetType();

                foreach (var ewiArgument in ewiArguments)
                {
                    // Only the first colon splits, so a value may itself contain colons, e.g.
                    // "Description:a:b" sets Description to "a:b".
                    var separatorIndex = ewiArgument.IndexOf(ArgSeparator, StringComparison.Ordinal);

                    // Arguments with no colon are skipped.
                    if (separatorIndex != -1)
                    {
                        var key = ewiArgument.Substring(0, separatorIndex);
                        var value = ewiArgument.Substring(separatorIndex + 1);
                        // An unknown key is ignored; a known key with an empty value is stored as
                        // "N/A". SetValue throws when the key names a property without a setter.
                        reflection.GetProperty(key)?.SetValue(
                            this,
                            string.IsNullOrEmpty(value) ? "N/A" : value,
                            null);
                    }
                }

                // Properties are applied in argument order, so a later duplicate key overwrites an
                // earlier one.
                return new EwiInfo
                {
                    SessionId = this.SessionId,
                    Code = this.code,
                    ParentFile = this.RelativeParentFile,
                    Name = this.Name,
                    Description = this.Description,
                    Severity = this.Severity,
                    Line = this.line,
                    Column = this.column,
                    CodeUnitDatabase = this.CodeUnitDatabase,
                    CodeUnitSchema = this.CodeUnitSchema,
                    CodeUnitPackage = this.CodeUnitPackage,
                    CodeUnitName = this.CodeUnitName,
                    CodeUnitId = this.CodeUnitId,
                    CodeUnitSize = this.CodeUnitSize,
                    CodeUnitType = this.CodeUnitType,
                    ManualEffort = this.ManualEffort,
                    MassManualFix = this.MassManualFix,
                    SourceElementIsEphemeral = bool.TryParse(this.SourceElementIsEphemeral, out var isEphemeral) && isEphemeral,
                    Kind = (IssueName)int.Parse(this.Kind),
                    DocumentationUrl = this.DocumentationUrl,
                    SourceLanguage = this.SourceLanguage,
                    MigrationId = this.MigrationId,
                };
            }
        }
    }
}
