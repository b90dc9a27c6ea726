/*
 * OFF or OFF_WITHOUT_DATA_RECOVERY, each valued as its Keyword counterpart.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlOffWithoutDataRecovery
    {
        Off = Keyword.Off,
        Off_Without_Data_Recovery = Keyword.Off_Without_Data_Recovery
    }
}
