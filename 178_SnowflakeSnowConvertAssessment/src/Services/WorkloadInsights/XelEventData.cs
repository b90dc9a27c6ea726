using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// One Extended Events event read from an XEL file - name, timestamp, fields, and actions.
/// The production reader builds these from the XELite event stream, and tests build them without an XEL file.
/// </summary>
internal readonly record struct XelEventData(
    string Name,
    DateTimeOffset Timestamp,
    IReadOnlyDictionary<string, object> Fields,
    IReadOnlyDictionary<string, object> Actions);
