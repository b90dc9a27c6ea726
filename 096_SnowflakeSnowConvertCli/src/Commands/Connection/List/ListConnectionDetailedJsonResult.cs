/*
 * Immutable record that groups the listing's mode, source language, database type, config path and
 * default connection name with a read-only list of per-connection entries.
 */
using System.Collections.Generic;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Connection.List;

public sealed record ListConnectionDetailedJsonResult(
    string Mode,
    string SourceLanguage,
    string DbType,
    string ConfigPath,
    string DefaultConnectionName,
    IReadOnlyList<ListConnectionDetailedConnectionJson> Connections
);
