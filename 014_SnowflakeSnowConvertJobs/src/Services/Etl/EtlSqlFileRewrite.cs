namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>The path and rewritten text of an emitted SQL file.</summary>
internal sealed record EtlSqlFileRewrite(string Path, string Text);
