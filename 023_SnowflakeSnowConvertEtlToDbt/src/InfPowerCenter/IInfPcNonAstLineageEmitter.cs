using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Non-AST lineage producer (parity with SSIS <c>ISsisPackageLineageEmitter</c>).
/// Failures here are swallowed — never fail the conversion.
/// </summary>
public interface IInfPcNonAstLineageEmitter
{
    /// <summary>
    /// Implementations must swallow their own failures, because lineage must never fail the
    /// conversion.
    /// </summary>
    void Emit(InfPcPowrmart powrmart, string sourceFileName);
}
