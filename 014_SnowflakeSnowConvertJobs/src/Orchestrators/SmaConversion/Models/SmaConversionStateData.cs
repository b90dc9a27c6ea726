using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion.Models;

/// <summary>
/// State data for SMA Conversion job execution
/// </summary>
public class SmaConversionStateData : ICloneable<SmaConversionStateData>
{
    /// <summary>
    /// Progress descriptor for the conversion
    /// </summary>
    public IProgressDescriptor? Descriptor { get; set; }

    /// <inheritdoc />
    public SmaConversionStateData Clone()
    {
        // Shallow copy: the clone shares the same progress descriptor instance with the original.
        return new SmaConversionStateData
        {
            Descriptor = Descriptor
        };
    }
}
