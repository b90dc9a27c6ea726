/*
 * Pairs a process id with the path of its log file.
 */
using System.Text.Json.Nodes;

using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

public sealed record DetachedLocalProcess (int Pid, string LogPath);
