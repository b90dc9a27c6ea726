/*
 * Settings ON, OFF, PRIMARY, WHEN_SUPPORTED and FAIL_UNSUPPORTED, each numerically equal to its
 * Keyword member.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlAlterDatabaseScopedEnum
    {
        On = Keyword.On,
        Off = Keyword.Off,
        Primary = Keyword.Primary,
        When_Supported = Keyword.When_Supported,
        Fail_Unsupported = Keyword.Fail_Unsupported,
    }
}
