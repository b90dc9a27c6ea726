using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGen.Models;

/// <summary>
/// Job state data for tracking TestSeedJob execution.
/// </summary>
public class TestSeedJobStateData : ICloneable<TestSeedJobStateData>, IHasLastError
{
    /// <inheritdoc />
    public Snowflake.SnowConvert.Results.Error? LastError { get; set; }

    /// <summary>
    /// Cap on emitted cases per body.
    /// </summary>
    public int MaxCases { get; set; }

    /// <summary>Whether an execution log was provided for seeding.</summary>
    public bool HasExecutionLog { get; set; }

    /// <summary>Whether the job ran in append mode.</summary>
    public bool Append { get; set; }

    /// <summary>Whether a WHERE filter was applied.</summary>
    public bool HasWhereFilter { get; set; }

    /// <summary>Number of binding sources supplied.</summary>
    public int BindingsSourceCount { get; set; }

    /// <summary>Whether binding-wrapper arguments were supplied.</summary>
    public bool HasBindingWrappers { get; set; }

    /// <summary>Whether a database bindings source was supplied.</summary>
    public bool HasDatabaseBindings { get; set; }

    /// <inheritdoc />
    public TestSeedJobStateData Clone() => new()
    {
        LastError = this.LastError,
        MaxCases = this.MaxCases,
        HasExecutionLog = this.HasExecutionLog,
        Append = this.Append,
        HasWhereFilter = this.HasWhereFilter,
        BindingsSourceCount = this.BindingsSourceCount,
        HasBindingWrappers = this.HasBindingWrappers,
        HasDatabaseBindings = this.HasDatabaseBindings,
    };
}
