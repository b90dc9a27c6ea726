// A package variable of the SSIS inventory (067) becomes a T-SQL DECLARE in the generated scripts.
using Miberia.Snow.SSISInventory.Models;
using Miberia.Snow.SSISInventory.Models.Enums;

namespace EtlGrammar.Tests;

public sealed class SsisVariableDeclarationTests
{
    [Fact]
    public void StringDefaultWithAnApostropheIsDeclaredAsOneLiteral()
    {
        var variable = new Variable { Namespace = "User", Name = "Owner", DataType = DtsxDataType.WChar, DefaultValue = "O'Brien" };

        Assert.Equal("DECLARE @User_Owner NVARCHAR(MAX) = 'O''Brien';", variable.GetDeclaration());
    }
}
