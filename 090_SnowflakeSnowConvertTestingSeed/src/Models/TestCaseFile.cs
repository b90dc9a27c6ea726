namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Represents metadata for a generated alternating migration test-case file.
/// </summary>
/// <remarks>
/// Replay capture produces transaction logs; this generator emits an
/// alternating source/target SQL script from them.
/// </remarks>
public class TestCaseFile
{
    /// <summary>
    /// Gets or sets the file path of the generated test-case script.
    /// </summary>
    public string FilePath { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the schema-qualified name of the source procedure covered by the file.
    /// </summary>
    public string ProcedureName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the number of immutable test cases encoded in the file's <c>MIGRATION_TEST_CASES</c>
    /// metadata block.
    /// </summary>
    public int TestCaseCount { get; set; }

    /// <summary>
    /// Gets or sets whether the file describes an unsupported/stubbed code unit rather than executable
    /// migration test cases.
    /// </summary>
    public bool IsStub { get; set; }

    /// <summary>
    /// Gets or sets the machine-readable reason the code unit could not be verified, when it has one.
    /// </summary>
    /// <remarks>
    /// When set — independently of the kind marker — the description leads with
    /// <c>NOT TESTABLE [reason]</c> and the file carries a <c>--@ NOT-TESTABLE: &lt;reason&gt;</c> line, so the TC collector can
    /// route it into <c>NOT_TESTABLE</c>, never <c>NO_REPLAY</c>.
    /// </remarks>
    public string? NotTestableReason { get; set; }

    /// <summary>
    /// <c>True</c> when <see cref="NotTestableReason"/> is set.
    /// </summary>
    public bool IsNotTestable => NotTestableReason is not null;

    /// <summary>
    /// Gets or sets the path to the xUnit seed report (Seed*.cs) generated when validation is enabled.
    /// Null when deferred validation is not requested or the code unit was too complex.
    /// </summary>
    public string? SeedReportPath { get; set; }
}
