using System.Diagnostics.CodeAnalysis;
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion;

/// <summary>
/// SMA Conversion ElectronCGI Server implementation.
/// Handles bidirectional communication between SnowConvert and SMA Desktop Electron
/// using the ElectronCGI library for SMA integration.
/// </summary>
[ExcludeFromCodeCoverage]
public class SmaConversionServer(ISmaConversionOrchestrator smaConversionOrchestrator) : Snowflake.SnowConvert.Jobs.Infrastructure.Common.JobServerBase<SmaConversionOptions, SmaConversionResult, SmaConversionStateData>(smaConversionOrchestrator)
{
    private static class Messages
    {
        public const string ValidateAndGetCodeDescriptor = "validateAndGetCodeDescriptor";
    }

    /// <inheritdoc />
    public override string Prefix => "smaConversion";

    /// <inheritdoc />
    public override void SubscribeConnection(IExecutionConnection connection)
    {
        // Keeps the base subscriptions and adds the validation message on top of them.
        base.SubscribeConnection(connection);
        SubscribeValidateAndGetCodeDescriptor(connection);
    }

    /// <summary>
    /// Subscribes to the ValidateAndGetCodeDescriptor message.
    /// </summary>
    private void SubscribeValidateAndGetCodeDescriptor(IExecutionConnection connection)
    {
        // The desktop front end calls this before the job starts. The orchestrator stores the
        // parameters from this call, and the job run then uses them.
        connection.On<SmaConversionOptions, StatusDto>(
            Messages.ValidateAndGetCodeDescriptor,
            smaConversionOrchestrator.ValidateAndGetCodeDescriptor);
    }
}
