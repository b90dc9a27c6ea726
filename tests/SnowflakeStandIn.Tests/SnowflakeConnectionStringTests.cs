using System.Data.Common;
using Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

namespace SnowflakeStandIn.Tests;

/// <summary>The Snowflake connection string that the data migration rebuilds from the one the user gives.</summary>
public sealed class SnowflakeConnectionStringTests
{
    [Fact]
    public void A_quoted_password_with_a_semicolon_reaches_the_driver_whole()
    {
        var built = new SnowflakeConnectionStringBuilder(
            "account=acme;user=loader;authenticator=username_password_mfa;password=\"pa;ss\"").Build();

        var driver = new DbConnectionStringBuilder { ConnectionString = built };
        Assert.Equal("pa;ss", driver["password"]);
    }
}
