/*
 * Runs static checks over code-deploy command settings, project metadata, the planned object list
 * and database reference bindings. Each check returns a Result that either succeeds or fails with
 * an error code and named arguments. ValidateInputSettings first blocks source-only flag conflicts
 * and WHERE clauses on conversion-only projects, and only then gathers non-blocking warnings. The
 * remaining methods are independent checks that keep no state between calls: the parallelism
 * range, an empty or source-inconsistent plan, the ETL target database, unbound database tokens,
 * unedited or contradicting bindings, and whether the source dialect is supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.Cli.Commands.Code;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using CodeDeploymentObject = Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models.CodeDeploymentOptions.CodeDeploymentObject;

namespace Snowflake.SnowConvert.Cli.Services.Validation
{
    public static class CodeDeploymentValidation
    {
        /// <summary>
        /// Immutable code-and-message pair with value equality. Both strings are compared with the
        /// default string comparer, which is ordinal and case-sensitive.
        /// </summary>
        public readonly struct Warning : IEquatable<Warning>
        {
            public Warning(string Code, string Message)
            {
                this.Code = Code;
                this.Message = Message;
            }

            public string Code { get; init; }

            public string Message { get; init; }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("Warning");
                builder.Append(" { ");
                // PrintMembers always returns true, so a space always goes before the closing
                // brace, giving text like "Warning { Code = X, Message = Y }".
                if (PrintMembers(builder))
                {
                    builder.Append(' ');
                }

                builder.Append('}');
                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                builder.Append("Code = ");
                builder.Append(((object)Code));
                builder.Append(", Message = ");
                builder.Append(((object)Message));
                return true;
            }

            public static bool operator !=(Warning left, Warning right)
            {
                return !(left == right);
            }

            public static bool operator ==(Warning left, Warning right)
            {
                return left.Equals(right);
            }

            public override int GetHashCode()
            {
                // Combines the two string hashes by multiplying the first by a fixed factor and
                // adding the second, so swapping Code and Message usually changes the hash; a null
                // string hashes to 0 through the default comparer.
                return EqualityComparer<string>.Default.GetHashCode(Code) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Message);
            }

            public override bool Equals(object obj)
            {
                // A null or a boxed value of any other type yields false rather than throwing.
                return obj is Warning && Equals((Warning)obj);
            }

            public bool Equals(Warning other)
            {
                return EqualityComparer<string>.Default.Equals(Code, other.Code) && EqualityComparer<string>.Default.Equals(Message, other.Message);
            }

            public void Deconstruct(out string Code, out string Message)
            {
                Code = this.Code;
                Message = this.Message;
            }
        }

        /// <summary>
        /// Outcome of ValidateInputSettings: the blocking Result plus the warnings gathered when
        /// that Result succeeded.
        /// </summary>
        public readonly struct InputCheck : IEquatable<InputCheck>
        {
            public InputCheck(Result Result, IReadOnlyList<Warning> Warnings)
            {
                this.Result = Result;
                this.Warnings = Warnings;
            }

            public Result Result { get; init; }

            public IReadOnlyList<Warning> Warnings { get; init; }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("InputCheck");
                builder.Append(" { ");
                if (PrintMembers(builder))
                {
                    builder.Append(' ');
                }

                builder.Append('}');
                return builder.ToString();
            }

            private bool PrintMembers(StringBuilder builder)
            {
                builder.Append("Result = ");
                builder.Append(Result);
                builder.Append(", Warnings = ");
                // Appends the list through its own ToString, so for arrays and List<T> the text
                // shows the collection's type name rather than the individual warnings.
                builder.Append(Warnings);
                return true;
            }

            public static bool operator !=(InputCheck left, InputCheck right)
            {
                return !(left == right);
            }

            public static bool operator ==(InputCheck left, InputCheck right)
            {
                return left.Equals(right);
            }

            public override int GetHashCode()
            {
                return EqualityComparer<Result>.Default.GetHashCode(Result) * -1521134295 + EqualityComparer<IReadOnlyList<Warning>>.Default.GetHashCode(Warnings);
            }

            public override bool Equals(object obj)
            {
                return obj is InputCheck && Equals((InputCheck)obj);
            }

            public bool Equals(InputCheck other)
            {
                // The warning lists are compared with the default comparer for the interface type,
                // which for arrays and List<T> is reference equality, so two checks holding
                // separate but identical lists are not equal.
                return EqualityComparer<Result>.Default.Equals(Result, other.Result) && EqualityComparer<IReadOnlyList<Warning>>.Default.Equals(Warnings, other.Warnings);
            }

            public void Deconstruct(out Result Result, out IReadOnlyList<Warning> Warnings)
            {
                Result = this.Result;
                Warnings = this.Warnings;
            }
        }

        /// <summary>
        /// Stable identifiers attached to each Warning so callers can tell warnings apart without
        /// parsing message text.
        /// </summary>
        public static class WarningCodes
        {
            public const string ReplaceRedundantOnSnowflake = "DEPLOY_REPLACE_REDUNDANT";

            public const string ReplaceModeEnabled = "DEPLOY_REPLACE_ENABLED";

            public const string DependenciesWithWhere = "DEPLOY_DEPS_WITH_WHERE";

            public const string DependenciesWithoutWhere = "DEPLOY_DEPS_NO_EFFECT";

            public const string DatabaseBindingLooksUnedited = "DEPLOY_BINDING_UNEDITED";

            public const string RetryWithoutContinueOnError = "DEPLOY_RETRY_STOPS_ON_ERROR";

            public const string DynamicSqlCheckSkipNoEffect = "DEPLOY_SKIP_DYNAMIC_SQL_CHECK_NO_EFFECT";

            public const string LocalDbtProjectSkipped = "DEPLOY_LOCAL_DBT_SKIPPED";

            public const string EtlCrossPackagePlaceholdersNoEffect = "DEPLOY_ETL_CROSS_PACKAGE_PLACEHOLDERS_NO_EFFECT";
        }

        /// <summary>
        /// Order matters: the source-flag check runs first and only for a source target, then the
        /// WHERE-on-conversion-only check; warnings are collected only after both pass, so a failed
        /// InputCheck always carries an empty warning list.
        /// </summary>
        public static InputCheck ValidateInputSettings(
            CodeDeployCommandSettings settings,
            ProjectMetadata metadata)
        {
            if (settings.Target == DeployTarget.Source)
            {
                var flagValidation = ValidateSourceOverrideFlags(settings, metadata.SourceDialect);
                if (!flagValidation.Ok)
                {
                    return new InputCheck(flagValidation, Array.Empty<Warning>());
                }
            }

            if (!string.IsNullOrWhiteSpace(settings.WhereClause) &&
                metadata.EffectiveProjectType == ProjectType.CodeConversionOnly)
            {
                return new InputCheck(
                    Result.Failure("PRJ0020", Array.Empty<(string, object)>()),
                    Array.Empty<Warning>());
            }

            return new InputCheck(Result.Success(), CollectInputWarnings(settings));
        }

        public static Result ValidateParallelismSettings(CodeDeployCommandSettings settings)
        {
            // The pattern leaves a null Parallelism unmatched, so an unset value passes; only 1
            // through 10 are accepted, e.g. 0 or 11 fail and 10 passes. Value is safe to read
            // because a match implies a non-null value.
            if (settings.Parallelism is <= 0 or > 10)
            {
                return Result.Failure("DEP0016", ("Parallelism", settings.Parallelism.Value.ToString()));
            }

            return Result.Success();
        }

        public static Result ValidateDeploymentPlan(
            CodeDeployCommandSettings settings,
            IReadOnlyList<CodeDeploymentObject> objects)
        {
            // An empty plan fails here before any target-specific check runs.
            if (objects.Count == 0)
            {
                return Result.Failure("DEP0001", Array.Empty<(string, object)>());
            }

            if (settings.Target == DeployTarget.Source)
            {
                return ValidateSourceDatabaseContext(settings, objects);
            }

            return Result.Success();
        }

        public static Result ValidateEtlTargetDatabase(
            CodeDeployCommandSettings settings,
            int etlPackageCount,
            string? selectedDatabase = null)
        {
            // Requires a database only when at least one ETL package exists and the target is
            // Snowflake. A non-null selectedDatabase takes precedence, so selectedDatabase "" with
            // TargetDatabase "DB1" still fails with DEP0014.
            if (etlPackageCount > 0 &&
                settings.Target == DeployTarget.Snowflake)
            {
                var databaseName = selectedDatabase ?? settings.TargetDatabase;
                if (string.IsNullOrWhiteSpace(databaseName))
                {
                    return Result.Failure("DEP0014", Array.Empty<(string, object)>());
                }
            }

            return Result.Success();
        }

        public static Result ValidateSourceDatabaseTokensBound(
            CodeDeployCommandSettings settings,
            IReadOnlyList<CodeDeploymentObject> objects,
            IReadOnlyDictionary<string, string>? bindings)
        {
            // The reference-binding check applies only when deploying onto the
            // source account (-t source) without a --target-database.
            if (settings.Target != DeployTarget.Source ||
                !string.IsNullOrWhiteSpace(settings.TargetDatabase))
            {
                return Result.Success();
            }

            // Database objects themselves are skipped; only objects that live inside a database
            // are checked for a bound token.
            foreach (var deploymentObject in objects
                         .Where(o => o.Type != TopLevelObjectType.Database))
            {
                var databaseName = deploymentObject.Database;
                // Objects with no database, or whose database name is not a canonical binding
                // token, need no binding and are passed over.
                if (databaseName == null ||
                    !TargetDatabaseBindingResolver.TryGetCanonical(databaseName, out _))
                {
                    continue;
                }

                // Fails on the first offending object, so at most one object and token is
                // reported. A null or empty bindings map counts as unbound for every token.
                if (bindings == null ||
                    bindings.Count <= 0 ||
                    TargetDatabaseBindingResolver.FindUnboundTokens(
                            new[] { databaseName },
                            bindings)
                        .Count > 0)
                {
                    return Result.Failure(
                        "DEP0026",
                        ("ObjectName", deploymentObject.Name),
                        ("Token", databaseName));
                }
            }

            return Result.Success();
        }

        /// <summary>
        /// Flags reference bindings that still look unedited: on a Snowflake target a value equal to
        /// its key, on a source target a value that is still bracketed or quoted.
        /// </summary>
        public static Warning? FindUneditedBindings(
            IReadOnlyDictionary<string, string> bindings,
            DeployTarget target)
        {
            // Keeps the bindings that LooksUnedited flags and formats each as "'key' -> 'value'"
            // in the dictionary's enumeration order.
            List<string> unedited = bindings
                .Where(binding => LooksUnedited(binding.Key, binding.Value, target))
                .Select(binding => $"'{binding.Key}' -> '{binding.Value}'")
                .ToList();

            if (unedited.Count == 0)
            {
                return null;
            }

            // Picks singular or plural wording from the count; with 2 hits the message reads "2
            // bindings look like unedited values ... edit them ... database names".
            var countText = unedited.Count == 1 ? "1 binding looks" : $"{unedited.Count} bindings look";
            var noun = unedited.Count == 1 ? "an unedited value" : "unedited values";
            var pronoun = unedited.Count == 1 ? "it" : "them";
            var nameNoun = unedited.Count == 1 ? "name" : "names";
            return new Warning(
                "DEPLOY_BINDING_UNEDITED",
                $"{countText} like {noun} from database-bindings.yaml: {string.Join(", ", unedited)}. " +
                $"Did you forget to edit {pronoun} to the real target database {nameNoun}?");
        }

        internal static bool LooksUnedited(string canonical, string realName, DeployTarget target)
        {
            // On Snowflake a binding whose value equals its key ignoring case counts as unedited,
            // e.g. key "SRC_DB" with value "src_db".
            if (target == DeployTarget.Snowflake)
            {
                return string.Equals(canonical, realName, StringComparison.OrdinalIgnoreCase);
            }

            // On any other target, a value containing '[' or a single or double quote anywhere is
            // flagged: "[MyDb]" and "'MyDb'" are flagged, while "MyDb" is not.
            return realName.Contains('[') || realName.Contains('\'') || realName.Contains('"');
        }

        public static Result ValidateSourceDialectForTarget(
            CodeDeployCommandSettings settings,
            ProjectMetadata metadata)
        {
            // Dialect support matters only when deploying back onto the source; every other target
            // passes.
            if (settings.Target != DeployTarget.Source)
            {
                return Result.Success();
            }

            var dialect = metadata.SourceDialect;
            if (DatabaseCapabilities.SourceDeploymentDialects.Contains(dialect))
            {
                return Result.Success();
            }

            // Reports the unsupported dialect together with the display list of supported
            // dialects.
            return Result.Failure(
                "DEP0008",
                ("SourceLanguage", dialect.ToString()),
                ("SupportedLanguages", DatabaseCapabilities.SourceDeploymentDialectsDisplayString));
        }

        /// <summary>
        /// On a Snowflake target, fails when the selected <c>--target-database</c>
        /// contradicts the database already bound in the reference bindings.
        /// No-op for other targets and when no database is selected.
        /// </summary>
        public static Result ValidateSelectedDatabaseAgainstBindings(
            CodeDeployCommandSettings settings,
            IReadOnlyDictionary<string, string> bindings)
        {
            var selected = settings.TargetDatabase;
            // Short-circuits to success for non-Snowflake targets and a null selection; bound is
            // read only on the path where AimSelectionContradicts returned true.
            if (settings.Target != DeployTarget.Snowflake ||
                selected == null ||
                !new EtlPackageDatabase().AimSelectionContradicts(selected, bindings, out var bound))
            {
                return Result.Success();
            }

            return Result.Failure(
                "DEP0021",
                ("BoundDatabase", bound!),
                ("SelectedDatabase", selected));
        }

        private static Result ValidateSourceOverrideFlags(
            CodeDeployCommandSettings settings,
            SourceDialect sourceDialect)
        {
            // Local factory that builds the shared DEP0009 failure, naming the flag, what kind of
            // override it is, and the source dialect.
            Result UnsupportedOverride(string flag, string kind) => Result.Failure(
                "DEP0009",
                ("Flag", flag),
                ("OverrideKind", kind),
                ("SourceLanguage", sourceDialect.ToString()));

            // Flags are checked in the order warehouse, schema, role, and the first one set is the
            // only one reported.
            if (!string.IsNullOrWhiteSpace(settings.Warehouse))
            {
                return UnsupportedOverride("--warehouse", "warehouses");
            }

            if (!string.IsNullOrWhiteSpace(settings.Schema))
            {
                return UnsupportedOverride("--schema", "a connection-level schema override");
            }

            if (!string.IsNullOrWhiteSpace(settings.Role))
            {
                return UnsupportedOverride("--role", "roles");
            }

            return Result.Success();
        }

        /// <summary>
        /// Fails only when all three hold: the plan contains database objects, some other object
        /// has no database name, and --target-database matches none of those database objects
        /// (ignoring case).
        /// </summary>
        private static Result ValidateSourceDatabaseContext(
            CodeDeployCommandSettings settings,
            IReadOnlyList<CodeDeploymentObject> objects)
        {
            var databaseObjects = objects.Where(o => o.Type == TopLevelObjectType.Database).ToList();
            if (databaseObjects.Count == 0)
            {
                return Result.Success();
            }

            // If every non-database object names its own database, there is no ambiguity about
            // where to create it, so the target database does not matter.
            if (!objects.Any(o => o.Type != TopLevelObjectType.Database && string.IsNullOrEmpty(o.Database)))
            {
                return Result.Success();
            }

            if (databaseObjects.Any(d =>
                    string.Equals(settings.TargetDatabase, d.Name, StringComparison.OrdinalIgnoreCase)))
            {
                return Result.Success();
            }

            // Example: databases A and B, a table with no database, and no --target-database gives
            // DEP0010 with "A, B".
            return Result.Failure(
                "DEP0010",
                ("DatabaseName", string.Join(", ", databaseObjects.Select(d => d.Name))));
        }

        /// <summary>
        /// Builds warnings in a fixed order (replace, dependencies, retry, dynamic SQL, ETL
        /// placeholders); none of them blocks deployment.
        /// </summary>
        private static IReadOnlyList<Warning> CollectInputWarnings(CodeDeployCommandSettings settings)
        {
            var warnings = new List<Warning>();

            // --replace on a Snowflake target is redundant: that deploy path
            // already uses CREATE OR REPLACE.
            if (settings.Replace)
            {
                // Exactly one of the two replace warnings is added, chosen by target; any
                // non-Snowflake target gets the drop-before-recreate notice.
                warnings.Add(
                    settings.Target == DeployTarget.Snowflake
                        ? new Warning(
                            WarningCodes.ReplaceRedundantOnSnowflake,
                            "--replace is redundant on -t snowflake; the Snowflake deploy path uses CREATE OR REPLACE natively. Proceeding with deployment.")
                        : new Warning(
                            WarningCodes.ReplaceModeEnabled,
                            "Replace mode enabled: existing objects in selected database will be dropped before recreation."));
            }

            var hasWhereClause = !string.IsNullOrWhiteSpace(settings.WhereClause);

            // The two dependency warnings are mutually exclusive, and neither is added when
            // IncludeDependencies is false.
            if (hasWhereClause && settings.IncludeDependencies)
            {
                warnings.Add(
                    new Warning(
                        WarningCodes.DependenciesWithWhere,
                        "Dependencies for code units filtered by WHERE clause will be included (if matching filter criteria)"));
            }
            else if (!hasWhereClause && settings.IncludeDependencies)
            {
                warnings.Add(
                    new Warning(
                        WarningCodes.DependenciesWithoutWhere,
                        "The --include-dependencies flag has no effect without a --where filter. All code units are already included when no filter is applied."));
            }

            // With --continue-on-error false the deploy stops at the first failure,
            // so retries happen only within each object's own rank layer.
            if (settings.RetryAttempts > 1 && !settings.ContinueOnError)
            {
                warnings.Add(
                    new Warning(
                        WarningCodes.RetryWithoutContinueOnError,
                        "With --continue-on-error false, -r/--retry only retries each object " +
                        "within its own rank layer; the deploy stops at the first failure, so " +
                        "failed objects are not tried again after the other layers deploy."));
            }

            // --skip-dynamic-sql-check has effect only on -t snowflake.
            if (settings.SkipDynamicSqlCheck && settings.Target != DeployTarget.Snowflake)
            {
                warnings.Add(
                    new Warning(
                        WarningCodes.DynamicSqlCheckSkipNoEffect,
                        "The --skip-dynamic-sql-check flag has no effect on -t source. " +
                        "The dynamic SQL check runs only on -t snowflake."));
            }

            // --etl-cross-package-placeholders is Snowflake-only. On -t source ETL packages
            // are skipped, so the flag is a no-op.
            if (settings.EtlCrossPackagePlaceholders &&
                settings.Target != DeployTarget.Snowflake)
            {
                warnings.Add(
                    new Warning(
                        WarningCodes.EtlCrossPackagePlaceholdersNoEffect,
                        "The --etl-cross-package-placeholders flag has no effect on -t source. " +
                        "ETL packages deploy only on -t snowflake."));
            }

            return warnings;
        }
    }
}
