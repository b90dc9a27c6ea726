using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using CSnakes.Runtime;
using Microsoft.Extensions.DependencyInjection;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SyntheticTestbed;

/// <summary>
///     Drives the Python Faker wrapper through the Faker .NET API of the bundled Python environment.
/// </summary>
public class FakerValueRunner
{
    /// <summary>
    /// Names are sent in camel case, and null arguments or tables are left out of the JSON.
    /// </summary>
    private static readonly JsonSerializerOptions SerializeOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    private readonly Lazy<IPythonEnvironment> _pythonEnvironment;

    public FakerValueRunner(IServiceProvider serviceProvider)
    {
        // The Python environment is resolved only on first use, so constructing the runner never
        // starts Python.
        _pythonEnvironment = new Lazy<IPythonEnvironment>(
            () => serviceProvider.GetRequiredService<IPythonEnvironment>());
    }

    /// <summary>
    ///     Streaming variant for the consumer-driven flow. The demands are sent to Python as JSON, and each
    ///     group of generated values, keyed by demand id, is yielded as Python produces it. A Faker error
    ///     surfaces out of the enumeration.
    /// </summary>
    public virtual IEnumerable<IReadOnlyDictionary<string, IReadOnlyList<string>>> FillStreaming(
        IReadOnlyList<FillDemand> demands)
    {
        // With no demands, Python is never touched.
        if (demands.Count == 0)
        {
            yield break;
        }

        var demandsJson = JsonSerializer.Serialize(demands, SerializeOptions);

        // Both the iterator and its enumerator are disposed when the caller stops enumerating or
        // an error escapes.
        using var iterator = _pythonEnvironment.Value.FakerDotnetApi().Fill(demandsJson);
        using var enumerator = iterator.GetEnumerator();

        while (enumerator.MoveNext())
        {
            yield return enumerator.Current;
        }
    }
}
