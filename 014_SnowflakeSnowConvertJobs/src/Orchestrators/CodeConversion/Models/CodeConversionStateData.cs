/*
 * Holds the latest progress descriptor for a conversion job. Clone makes a new instance that
 * shares the same descriptor reference.
 */
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeConversion.Models;

public class CodeConversionStateData : ICloneable<CodeConversionStateData>
{
  public IProgressDescriptor? Descriptor { get; set; }

  public CodeConversionStateData Clone()
  {
    return new CodeConversionStateData
    {
      Descriptor = this.Descriptor
    };
  }
}
