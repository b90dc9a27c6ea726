/*
 * Encryption states ON, OFF, SUSPEND and RESUME, each equal to its Keyword value.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlEncryptionOptionEnum
    {

        On = Keyword.On,
        Off = Keyword.Off,
        Suspend = Keyword.Suspend,
        Resume = Keyword.Resume
    }
}
