using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// Representation of PowerCenter Sequence Generator transformation.
/// </summary>
public class InfPcSequenceGeneratorTransformation : Transformation
{
    /// <summary>
    /// PowerCenter's default <c>NEXTVAL</c> port name.
    /// </summary>
    public const string DefaultNextValPortName = "NEXTVAL";
    /// <summary>
    /// PowerCenter's default <c>CURRVAL</c> port name.
    /// </summary>
    public const string DefaultCurrValPortName = "CURRVAL";
    /// <summary>
    /// The start value of the sequence.
    /// </summary>
    public long StartValue { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether the sequence is reset for each run.
    /// </summary>
    public bool Reset { get; set; }
    /// <summary>
    /// Latest known current value of the sequence.
    /// </summary>
    public long CurrentValue { get; set; } = 1;
    /// <summary>
    /// The logical step size between generated values.
    /// </summary>
    public long IncrementBy { get; set; } = 1;
    /// <summary>
    /// Gets or sets a value indicating whether the sequence restarts at <see cref="StartValue"/> after reaching <see cref="EndValue"/>.
    /// </summary>
    public bool Cycle { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether repeated consumers of the same port share a value per row.
    /// </summary>
    public bool IsCurrentValueShared { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether multiple consumer ports are active for this row.
    /// </summary>
    public bool IsFanOut { get; set; }
    /// <summary>
    /// The highest value a generated sequence value can have.
    /// </summary>
    public long EndValue { get; set; } = long.MaxValue;
    /// <summary>
    /// Output port name for <c>NEXTVAL</c>.
    /// </summary>
    public string NextValPortName { get; set; } = DefaultNextValPortName;
    /// <summary>
    /// Output port name for <c>CURRVAL</c>.
    /// </summary>
    public string CurrValPortName { get; set; } = DefaultCurrValPortName;
    /// <summary>
    /// Gets or sets the order specifiers derived from <c>SQ_DataProcessingStrategy</c>; empty when not applicable.
    /// </summary>
    public IReadOnlyList<OrderSpecifier> OrderSpecifiers { get; set; } = Array.Empty<OrderSpecifier>();
    /// <summary>
    /// File paths used as the source row-order tie-breaker.
    /// </summary>
    public IReadOnlyList<string> FileRowOrderPath { get; set; } = Array.Empty<string>();
}
