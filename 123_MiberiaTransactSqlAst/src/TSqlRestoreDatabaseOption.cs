/*
 * Restore options as an enum; all 35 members take the value of the Keyword member with the same
 * name, so a parsed option keyword casts directly into this enum and back to Keyword without any
 * lookup table.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlRestoreDatabaseOption
    {
        Checksum = Keyword.Checksum,
        /// <summary>
        /// Options often come in positive and negative pairs, such as Compression and
        /// No_compression, and each side of a pair is a separate member.
        /// </summary>
        Compression = Keyword.Compression,
        Continue_after_error = Keyword.Continue_after_error,
        Copy_only = Keyword.Copy_only,
        Credential = Keyword.Credential,
        Encryption = Keyword.Encryption,
        File_snapshot = Keyword.File_snapshot,
        Format = Keyword.Format,
        Init = Keyword.Init,
        Keep_cdc = Keyword.Keep_cdc,
        Keep_replication = Keyword.Keep_replication,
        /// <summary>
        /// Negative forms use two spellings, NO-prefixed words like Noformat and underscore forms
        /// like No_checksum, and each is bound to its own Keyword spelling.
        /// </summary>
        Noformat = Keyword.Noformat,
        Noinit = Keyword.Noinit,
        Norecovery = Keyword.Norecovery,
        Norewind = Keyword.Norewind,
        Noskip = Keyword.Noskip,
        Nounload = Keyword.Nounload,
        No_checksum = Keyword.No_checksum,
        No_compression = Keyword.No_compression,
        No_log = Keyword.No_log,
        No_truncate = Keyword.No_truncate,
        Password = Keyword.Password,
        Read_Write_Filegroups = Keyword.Read_Write_Filegroups,
        Replace = Keyword.Replace,
        Restart = Keyword.Restart,
        Restricted_user = Keyword.Restricted_user,
        Rewind = Keyword.Rewind,
        Skip = Keyword.Skip,
        Stats = Keyword.Stats,
        Stop_on_error = Keyword.Stop_on_error,
        Truncate_only = Keyword.Truncate_only,
        Unload = Keyword.Unload,
        /// <summary>
        /// Loadhistory, Recovery and Standby come after Unload, out of alphabetical order; since
        /// every value is explicit, the order has no effect.
        /// </summary>
        Loadhistory = Keyword.Loadhistory,
        Recovery = Keyword.Recovery,
        Standby = Keyword.Standby

    }
}
