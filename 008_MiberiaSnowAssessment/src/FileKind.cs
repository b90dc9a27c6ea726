/*
 * Groups the file extension flags into broader kinds by OR-ing bits. For example, Unsupported =
 * 512 | 1024 = 1536 and Script = 380.
 */
namespace Miberia.Snow.Assessment;

public enum FileKind
{
    Sql  = FileExtensions.Sql,
    Hql  = FileExtensions.Hql,
    Script  = FileExtensions.BTEQ | FileExtensions.FastLoad | FileExtensions.MultiLoad | FileExtensions.TPT | FileExtensions.TPump | FileExtensions.ScriptSQL,
    Unsupported = FileExtensions.IgnoreExtension | FileExtensions.Unsupported
}
