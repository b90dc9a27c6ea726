// The SSIS inventory (067) turns a Derived Column expression into SQL Server text; a DT_DECIMAL cast
// carries only its scale.
using Miberia.Snow.SSISInventory.Parsers;

namespace EtlGrammar.Tests;

public sealed class SsisExpressionConverterTests
{
    [Fact]
    public void DecimalCastWithOneArgumentKeepsItAsTheScale()
    {
        Assert.Equal("CONVERT(DECIMAL(18,2), Amount)", SSISExpressionConverter.ConvertToSql("(DT_DECIMAL,2)Amount"));
    }
}
