using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.DataMigrator.Core.Infrastructure;

/// <summary>
/// Provides SQL Server-specific query building functionality with compatibility awareness.
/// </summary>
public interface ISqlServerQueryBuilder
{
}
