using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.CodeDeployment;

/// <summary>
/// Reads and validates database binding mappings from a JSON file.
/// </summary>
public interface IDatabaseBindingsFileReader
{
    /// <summary>
    /// Loads bindings from <paramref name="path"/>. When the file has a <c>deploy.&lt;target&gt;</c>
    /// section, validates that every key belongs to the target's binding-key catalog.
    /// When the file has only a <c>tables.&lt;dialect&gt;</c> section, no key validation is performed
    /// here — instead, keys are validated downstream by the deploy orchestrator against the validation
    /// report. Returns <c>Result.Fail</c> when:
    /// - the file does not exist,
    /// - the file cannot be parsed,
    /// - a <c>deploy</c> section is present and any of its top-level keys is empty, unknown, or
    ///   belongs to a catalog other than the target's,
    /// - any value cannot be resolved (env var, JSON path, or literal).
    /// </summary>
    Result<IReadOnlyDictionary<string, string>> Read(string path, DeployTarget target);

    /// <summary>
    /// Reads the optional <c>tables.&lt;dialect&gt;.&lt;Schema&gt;.&lt;Table&gt;.&lt;col&gt;=value</c>
    /// section used by <c>scai code deploy --reuse-tables</c>. Returns an empty dictionary when
    /// the section (or the file) is absent — callers must distinguish "absent" from "malformed"
    /// only via the returned <c>Result.Fail</c>, never via empty key sets. No per-key validation
    /// is performed; downstream deployment validation owns that check.
    /// </summary>
    Result<IReadOnlyDictionary<string, string>> ReadOptionalSection(string path, DeployTarget target);

    /// <summary>
    /// Resolves a scai binding spec string against the current environment,
    /// a JSON file, or returning the value as a literal.
    /// Returns <c>Result.Fail</c> when an env or json spec cannot be resolved (missing var,
    /// unparseable path, JSON value not coercible to string, etc.). Literal specs never fail.
    /// </summary>
    Result<string> ResolveSpec(string spec, string projectRoot);
}
