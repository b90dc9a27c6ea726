/*
 * Models a union in which one optional pivot input is kept apart from the additional inputs.
 * AllInputs yields the pivot first, when set, and then each additional input in list order. It is
 * computed lazily on every enumeration, so it reflects later changes to either property.
 */
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class UnionTransformation : Transformation
{
    public UnionInput? PivotInput { get; set; }

    public IEnumerable<UnionInput> AllInputs
    {
        get
        {
            if (PivotInput is not null)
                yield return PivotInput;
            foreach (var input in AdditionalInputs)
                yield return input;
        }
    }
    public List<UnionInput> AdditionalInputs { get; set; } = [];
    public List<Column> UnionOutputColumns { get; set; } = [];
    public IssueName[] IssuesToAdd { get; set; } = [];
}

public class UnionInput
{
    public string InputName { get; set; } = string.Empty;

    public string LineageId { get; set; } = string.Empty;

    public List<Column> Columns { get; set; } = [];
}
