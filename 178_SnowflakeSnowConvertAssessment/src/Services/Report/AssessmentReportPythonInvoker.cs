using CSnakes.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Calls generate_report through the generated strongly typed module client
/// (<see cref="AssessmentReportDotnetApiExtensions.AssessmentReportDotnetApi"/>);
/// no manual Func&lt;object[], object?&gt; bridge, no reflection on the Python object returned.
/// </summary>
public sealed class AssessmentReportPythonInvoker : IAssessmentReportPythonInvoker
{
    private readonly Lazy<IPythonEnvironment> _env;

    public AssessmentReportPythonInvoker(IServiceProvider serviceProvider)
    {
        ArgumentNullException.ThrowIfNull(serviceProvider);
        // The environment is resolved on first Invoke, not at construction, so building this
        // invoker never starts Python; a missing registration surfaces as the ASM0028 failure on
        // that first call.
        _env = new Lazy<IPythonEnvironment>(() => serviceProvider.GetRequiredService<IPythonEnvironment>());
    }

    public Result<string> Invoke(string configJson)
    {
        try
        {
            var json = _env.Value.AssessmentReportDotnetApi().GenerateReport(configJson);
            return Result<string>.Success(json);
        }
        catch (Exception ex)
        {
            // Any exception, including Python-side errors, is turned into a failure result so
            // callers never see a throw from here.
            return Result<string>.Failure("ASM0028", "Python environment error: " + ex.Message);
        }
    }
}
