/*
 * Backup device kinds DISK, TAPE and URL, valued as their Keyword counterparts.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlBackupDeviceOption
    {
        Disk = Keyword.Disk,
        Tape = Keyword.Tape,
        Url = Keyword.Url
    }
}
