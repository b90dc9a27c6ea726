using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Result of applying remaining-mappings.yml via `scai code sync --continue`.
/// </summary>
public sealed record CodeSyncContinueResult(Dictionary<string, string> ResyncDetails);
