/*
 * Exposes the conversion orchestrator over an execution connection. On top of the base class's
 * subscriptions, it registers a "validateAndGetCodeDescriptor" message. That message takes
 * ProductExecutionParameters and returns the StatusDto from the orchestrator's validation, which
 * also stores the parameters the next job run will use.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.ElectronCGIAdapter;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion;

[ExcludeFromCodeCoverage]
public class CodeConversionServer : JobServerBase<CodeConversionOptions, ControllerExecutionResult,
  CodeConversionStateData>
{
  public CodeConversionServer(ICodeConversionOrchestrator orchestrator) : base(orchestrator)
  {
    this.orchestrator = orchestrator;
  }

  public override string Prefix => "codeConversion";

  /// <summary>
  /// Kept with its ICodeConversionOrchestrator type so the validation handler can reach
  /// ValidateAndGetCodeDescriptor.
  /// </summary>
  private ICodeConversionOrchestrator orchestrator;

  public override void SubscribeConnection(IExecutionConnection connection)
  {
    base.SubscribeConnection(connection);
    // The base subscriptions are registered first, then the validation message.
    SubscribeValidateAndGetCodeDescriptor(connection);
  }

  private static class Messages
  {
    public const string ValidateAndGetCodeDescriptor = "validateAndGetCodeDescriptor";
  }

  private void SubscribeValidateAndGetCodeDescriptor(IExecutionConnection connection)
  {
    connection.On<ProductExecutionParameters, StatusDto>(
      Messages.ValidateAndGetCodeDescriptor, orchestrator.ValidateAndGetCodeDescriptor);
  }
}
