/*
 * Decides whether names met while the replacer walks an SQL syntax tree point into the dbc
 * database. A name can qualify as a dotted object name, as a field reached through a qualifier
 * bound to a dbc source, or as a bare column listed in KnownColumns. IsDbcReference is the main
 * entry: it splits the name and sends single-part names to TryGetFieldQualifier and then to either
 * IsCorrelatedDbcField or IsUnqualifiedColumnUnsupported. The qualifier lookups walk the contexts
 * from GetVisibleQueryContexts in the order given, and the first context that mentions the
 * qualifier decides, so an earlier context's binding hides a later one with the same qualifier.
 * Nothing is kept between calls except the fixed KnownColumns set; everything else is read from
 * the T12ToSnowReplacerContext passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Static and stateless apart from KnownColumns, so its methods need no setup and can be called at
/// any point of the walk; each answer depends only on the arguments and the context state they
/// read.
/// </summary>
public static class T12DbcInventory
{
    /// <summary>
    /// Lower-case database name, matched case-insensitively against the first part of a dotted
    /// name, so "DBC", "Dbc" and "dbc" all match. Because it is a public const, its value is copied
    /// into code compiled against it, so a change reaches other assemblies only when they are
    /// rebuilt.
    /// </summary>
    public const string Dbc = "dbc";
    /// <summary>
    /// Object under dbc that is never reported as preserved, even though it sits in the dbc
    /// database; the match on it ignores case.
    /// </summary>
    private const string SysExecSql = "SysExecSQL";

    /// <summary>
    /// Returns true when a dotted object name has at least two parts, its first part is dbc in any
    /// case, and its second part is neither SysExecSQL nor a key that
    /// T12ReservedWordsMapping.DictionariesContainsKey accepts. For example, "DBC.TablesV" splits
    /// into ["DBC", "TablesV"] and passes when TablesV is not a mapping key. "dbc.sysexecsql" fails
    /// on the second-part test, and "dbc" alone or "" fails on the part count. Parts after the
    /// second are ignored, and a null objectName throws at the Split call.
    /// </summary>
    public static bool IsPreservedDbcObject(string objectName)
    {
        // A plain character split in which each dot starts a new part, so "a..b" yields three
        // parts with an empty middle one, and an empty string yields a single empty part.
        var parts = objectName.Split('.');
        // Both checks must pass before parts[1] is read. The length test keeps that index in
        // range, and the prefix test rejects objects of any other database.
        if (parts.Length < 2 || !parts[0].Equals(Dbc, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Only the second part is examined. A second part that the reserved-words mapping reports
        // as a key makes the result false, exactly as SysExecSQL does.
        return !parts[1].Equals(SysExecSql, StringComparison.OrdinalIgnoreCase)
            && !T12ReservedWordsMapping.DictionariesContainsKey(parts[1]);
    }

    /// <summary>
    /// Tells whether a qualifier is bound to a preserved dbc object in a join, looking through the
    /// visible query contexts. The first context that knows the qualifier decides the result. It
    /// returns true if that context lists the qualifier in PreservedJoinQualifiers, and false if it
    /// lists it only as a dbc reference or a source. Outside a query, or when no context knows the
    /// qualifier, the answer is false.
    /// </summary>
    public static bool IsQualifierOfPreservedDbcObject(string qualifier, T12ToSnowReplacerContext context)
    {
        // GetVisibleQueryContexts is reached only inside a query; outside any query context the
        // answer is false without consulting it.
        if (!context.IsWithinQueryWithContext())
        {
            return false;
        }

        // Contexts are visited in the order the context yields them, and the loop stops at the
        // first one that names the qualifier, so a later context with the same qualifier never
        // overrides an earlier one.
        foreach (var queryContext in context.GetVisibleQueryContexts())
        {
            // This set is checked before the other two, so a context that lists the qualifier both
            // as preserved and as a dbc reference still yields true.
            if (queryContext.PreservedJoinQualifiers.Contains(qualifier))
            {
                // The qualifier was found as preserved in this context, so later contexts are not
                // examined.
                return true;
            }

            // A context that binds the qualifier to anything other than a preserved join ends the
            // search with false. Without this stop, a same-named preserved qualifier in a later
            // context would be reported instead.
            if (queryContext.DbcReferenceNames.Contains(qualifier) || queryContext.SourceQualifiers.Contains(qualifier))
            {
                return false;
            }
        }

        // Reached when no visible context names the qualifier, including when the sequence of
        // contexts is empty.
        return false;
    }

    /// <summary>
    /// Main test for whether a name node refers to dbc. The full name is split on dots. Multi-part
    /// names are judged by their first part alone: "DBC.Columns" or "dbc.x.y" qualifies directly,
    /// and "t.ColumnName" qualifies when t is among the current query context's DbcReferenceNames.
    /// Single-part names go through the field-qualifier path or the bare-column path below.
    /// </summary>
    public static bool IsDbcReference(ISqlName referenceName, T12ToSnowReplacerContext context)
    {
        // The flags request the full name with quotes; the split and all comparisons below work on
        // exactly that text.
        var name = referenceName.GetName(NameFormat.Full | NameFormat.Quotes);
        var parts = name.Split('.');

        // A single part means the node holds only a column or object name. Whether a qualifier
        // stands in front of it is learned from the parent node, not from the text.
        if (parts.Length == 1)
        {
            // When the node is the right side of a qualified expression such as t.ColumnName, it
            // is judged through what the qualifier t resolves to in the visible contexts, not only
            // by the column list.
            if (TryGetFieldQualifier(referenceName, context, out var qualifier))
            {
                // The single-part name is passed as the field name, and KnownColumns matches it
                // without regard to case when it is consulted.
                return IsCorrelatedDbcField(qualifier, name, context);
            }

            // With no qualifier, a bare column counts as dbc only when its name is in KnownColumns
            // and the surrounding contexts carry the flags checked in
            // IsUnqualifiedColumnUnsupported.
            return IsUnqualifiedColumnUnsupported(name, context);
        }

        // The literal "DBC" matches the same names as the Dbc constant because case is ignored.
        // The second test reads only the current query context from GetQueryContext, not the wider
        // visible set. Because of the short-circuit &&, it is skipped when there is no query
        // context, so GetQueryContext is not called then.
        return parts[0].Equals("DBC", StringComparison.OrdinalIgnoreCase)
            || (context.IsWithinQueryWithContext() && context.GetQueryContext().DbcReferenceNames.Contains(parts[0]));
    }

    /// <summary>
    /// Reports the qualifier of a field when referenceName is the right-hand side of its parent
    /// SqlQualifiedNameExpr. For t.ColumnName, the node ColumnName yields "t" and true, while the
    /// node t itself, being the left side, yields false. The out value is empty on every false
    /// return.
    /// </summary>
    public static bool TryGetFieldQualifier(ISqlName referenceName, T12ToSnowReplacerContext context, out string qualifier)
    {
        // Assigned first because an out parameter must be set on every path; callers receive an
        // empty string on failure.
        qualifier = string.Empty;
        // ReferenceEquals compares node identity, so a left-side node whose text equals the right
        // side still fails. A parent of any other type fails the pattern match, and qualified is
        // read only after the match succeeds.
        if (context.Parent is not SqlQualifiedNameExpr qualified || !ReferenceEquals(qualified.Right, referenceName))
        {
            // This path is taken for nodes with no qualified-name parent and for the left side of
            // one.
            return false;
        }

        // The qualifier is taken in unquoted form, which is the text then looked up in the
        // context's qualifier sets.
        qualifier = qualified.Left.GetName(NameFormat.Unquoted);
        return true;
    }

    /// <summary>
    /// Finds which dbc object a qualifier stands for by walking the visible query contexts. The
    /// first context that lists the qualifier as a dbc reference returns true with its mapped
    /// object name. The first context that lists it as a source returns false, so that source hides
    /// any dbc binding of the same qualifier further on. Outside a query, or when no context knows
    /// the qualifier, the result is false with an empty object name.
    /// </summary>
    public static bool TryResolveVisibleDbcQualifier(string qualifier, T12ToSnowReplacerContext context, out string objectName)
    {
        // Empty on every false return. It can also be empty on a true return when the qualifier
        // has no entry in DbcQualifierToObject.
        objectName = string.Empty;
        if (!context.IsWithinQueryWithContext())
        {
            return false;
        }

        // Within one context, DbcReferenceNames is tested before SourceQualifiers, so a qualifier
        // present in both counts as dbc.
        foreach (var queryContext in context.GetVisibleQueryContexts())
        {
            if (queryContext.DbcReferenceNames.Contains(qualifier))
            {
                // GetValueOrDefault falls back to an empty string, so a qualifier known as a dbc
                // reference still returns true without a recorded object name; callers must accept
                // an empty object name here.
                objectName = queryContext.DbcQualifierToObject.GetValueOrDefault(qualifier, string.Empty);
                return true;
            }

            // Stops the search at a non-dbc binding, so a qualifier used in this context for a
            // source is not resolved to a dbc object of a later context.
            if (queryContext.SourceQualifiers.Contains(qualifier))
            {
                return false;
            }
        }

        // No visible context names the qualifier.
        return false;
    }

    /// <summary>
    /// Accepts a qualified field when its qualifier resolves to a dbc object and one of two
    /// conditions holds. Either TdDatabasesCatalogFieldMapping.IsDatabasesCatalogObject accepts
    /// that object, in which case any field name passes, or the field name is in KnownColumns. For
    /// example, with qualifier d bound to a dbc object that is not such a catalog object,
    /// d.TableName passes because TableName is listed, while d.Amount fails.
    /// </summary>
    private static bool IsCorrelatedDbcField(string qualifier, string fieldName, T12ToSnowReplacerContext context)
    {
        // A qualifier that resolves to nothing, or first to a source, ends the test here with
        // false.
        if (!TryResolveVisibleDbcQualifier(qualifier, context, out var objectName))
        {
            return false;
        }

        // The object test runs first, so for such an object the column list is not consulted; an
        // empty object name from the resolution is passed to it unchanged.
        return TdDatabasesCatalogFieldMapping.IsDatabasesCatalogObject(objectName) || KnownColumns.Contains(fieldName);
    }

    /// <summary>
    /// Judges a bare column that has no qualifier. It needs a query context and a name in
    /// KnownColumns. It is then true in three cases: the current query context already has a
    /// translated dbc reference; any visible context has a translated reference outside the
    /// databases catalog; or any visible context has a databases catalog object and the column is
    /// one of that catalog's columns. For example, a bare TableName returns true in a query whose
    /// current context has HasTranslatedDbcReference set, and a bare Amount returns false at the
    /// first check whatever the flags.
    /// </summary>
    private static bool IsUnqualifiedColumnUnsupported(string columnName, T12ToSnowReplacerContext context)
    {
        // The cheap checks come first. The flags are never read for names outside the list or
        // outside a query, and GetQueryContext is called only when a query context exists.
        if (!context.IsWithinQueryWithContext() || !KnownColumns.Contains(columnName))
        {
            return false;
        }

        // The current context alone decides this shortcut; the visible contexts are consulted only
        // when it is false.
        if (context.GetQueryContext().HasTranslatedDbcReference)
        {
            return true;
        }

        // Any stops at the first context that meets either condition and returns false for an
        // empty sequence. The second condition needs both the context's flag and a column that
        // IsDatabasesCatalogColumn accepts. A listed column outside that catalog's columns can
        // therefore pass only through the first condition.
        return context.GetVisibleQueryContexts().Any(queryContext =>
            queryContext.HasTranslatedReferenceOutsideDatabasesCatalog
            || (queryContext.HasDatabasesCatalogObject && TdDatabasesCatalogFieldMapping.IsDatabasesCatalogColumn(columnName)));
    }

    /// <summary>
    /// Fixed set of column names used by both the qualified-field test and the bare-column test.
    /// The comparer ignores case, so a lookup of "tablename" finds "TableName". For the same
    /// reason, entries that differ only in case collapse into one, because the collection
    /// initializer's Add returns false on a duplicate instead of throwing. The getter-only property
    /// returns the same HashSet on every access, created once with the class's static state, and
    /// nothing here adds to or removes from it.
    /// </summary>
    private static HashSet<string> KnownColumns { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        "AbortFlag", "AccessCount", "Accesskind", "AccessRight", "AccessType", "AccLogResult", "AccLogRules", "AccLogUsrRules",
        "AccountName", "AcctString", "AcctStringDate", "AcctStringHour", "AcctStringTime", "ActionTime", "Active", "ActiveSessions", "ActiveStat",
        "ActualProcessTime", "AddMapCount", "AddMapSeq", "AllnessFlag", "AllNullCount", "AllocatedPerm", "AllocatedSpool", "AllocatedTemp",
        "AllocatorExtentAllocReqs", "AllocatorExtentFreeReqs", "AllocatorMapIOsDone", "AllocatorMapIOsStarted", "AMPcount", "AMPCPUTime", "AMPCPUTimeNorm",
        "AmpsFlowControlled", "AppCat1Revision", "AppCat2Revision", "AppCat3Revision", "AppCat4Revision", "AppID", "AppProxyUser", "ApprovedStat",
        "ArrayColElementType", "ArrayColElementUdtName", "ArrayColNumberOfDimensions", "ArrayColScope", "ArrayName", "AuditTrailId", "AuthIdUsed", "AuthMethod",
        "AuthName", "AuthorizationSubType", "AuthorizationType", "AuthServiceType", "AuthUser", "AutoColumn", "AutoDBA", "AutoDBAData",
        "AutoDBAStartTime", "AutomateId", "Available", "AvailableForWork00", "AvailableForWork00Min", "AvailableForWork08", "AvailableForWork08Min", "AvailableMin",
        "AvgRowSize", "AwtInuse", "AwtInuseMax", "AwtReleases", "AWTsConfigured", "AWTTime", "BaseTVMId", "BLCCompFactor",
        "BLCCompRatio", "BlockCompression", "BlockCompressionAlgorithm", "BlockCompressionLevel", "BlockSize", "CabinetID", "CacheFlag", "CalendarName",
        "CallNestingLevel", "CentiSecs", "CharacterType", "CharSetID", "CharType", "CheckCount", "CheckOpt", "CheckpointNum",
        "CheckSum", "Child", "ChildCount", "ChildDB", "ChildDbID", "ChildKeyColumn", "ChildKeyFID", "ChildTable",
        "ChildTID", "ClientAddr", "ClientAttributesEx", "ClientCLIv2ReleaseId", "ClientConfCipherSuite", "ClientConfType", "ClientConfVersion", "ClientConnectionType",
        "ClientCoordName", "ClientCOPSuffixedHostName", "ClientEnvName", "ClientID", "ClientInterfaceKind", "ClientInterfaceVersion", "ClientIPAddrByClient", "ClientIPAddrByUnity",
        "ClientIpAddress", "ClientJavaVersion", "ClientJDBCDriverVersion", "ClientJobData", "ClientJobId", "ClientJobName", "ClientNetDataProviderVersion", "ClientNetFrameworkVersion",
        "ClientODBCDriverManagerVersion", "ClientODBCDriverVersion", "ClientOsName", "ClientPortByClient", "ClientPortByUnity", "ClientProcThreadId", "ClientProgramName", "ClientReconnectTimeout",
        "ClientSecProdGrp", "ClientSecProdUserId", "ClientSessionDesc", "ClientSystemUserId", "ClientTcpPortNumber", "ClientTdHostName", "ClientTDPReleaseId", "ClientTDSessionPoolName",
        "ClientTerminalId", "ClientTransactionId", "ClientUserOperId", "ClientVmName", "ClientVmUserId", "ClientWorkload", "CmdAlterStmts", "CmdArchUtilityStmts",
        "CmdCreateStmts", "CmdDDLStmts", "CmdDeleteStmts", "CmdGrantStmts", "CmdInsertStmts", "CmdLoadUtilityStmts", "CmdOtherStmts", "CmdRequests",
        "CmdSelectStmts", "CmdStmtErrors", "CmdStmtFailures", "CmdStmtSuccesses", "CmdTransactions", "CmdUpdateStmts", "CmdUtilityStmts", "CodPotentialIota",
        "CollationFlag", "CollationName", "CollectTimeStamp", "CollName", "ColocationName", "ColumnAccRules", "ColumnCheck", "ColumnConstraint",
        "ColumnFormat", "ColumnId", "ColumnLength", "ColumnName", "ColumnPartitionAC", "ColumnPartitionFormat", "ColumnPartitioningLevel", "ColumnPartitionNumber",
        "ColumnPosition", "ColumnTitle", "ColumnType", "ColumnUDTName", "CommentString", "CommitOpt", "ComplexStatInfo", "Compressible",
        "CompressValue", "CompressValueList", "ConcurrentMax", "ConcurrentReadMax", "ConcurrentWriteMax", "ConstraintCollation", "ConstraintCount", "ConstraintId",
        "ConstraintText", "ConstraintType", "CostProfName", "CPUDecayLevel", "CPUFrequencyMHz", "cpuid", "CPUIdle", "CPUIoWait",
        "CPUProcSwitches", "CPURunDelay", "CpuThrottleCount", "CpuThrottleTime", "CPUTime", "CPUtimeNorm", "CPUUExec", "CPUUExecOther",
        "CPUUExecPart00", "CPUUExecPart01", "CPUUExecPart02", "CPUUExecPart03", "CPUUExecPart04", "CPUUExecPart05", "CPUUExecPart06", "CPUUExecPart07",
        "CPUUExecPart08", "CPUUExecPart09", "CPUUExecPart10", "CPUUExecPart11", "CPUUExecPart12", "CPUUExecPart13", "CPUUExecPart14", "CPUUExecPart15",
        "CPUUExecPart16", "CPUUExecPart17", "CPUUExecPart18", "CPUUExecPart19", "CPUUExecPart20", "CPUUExecPart21", "CPUUExecPart22", "CPUUExecPart23",
        "CPUUExecPart24", "CPUUExecPart25", "CPUUExecPart26", "CPUUExecPart27", "CPUUExecPart28", "CPUUExecPart29", "CPUUExecPart30", "CPUUExecPart31",
        "CPUUExecPart32", "CPUUExecPart33", "CPUUExecPart34", "CPUUExecPart35", "CPUUExecPart36", "CPUUExecPart37", "CPUUExecPart38", "CPUUExecPart39",
        "CPUUExecPart40", "CPUUExecPart41", "CPUUExecPart42", "CPUUExecPart43", "CPUUExecPart44", "CPUUExecPart45", "CPUUExecPart46", "CPUUExecPart47",
        "CPUUServ", "CPUUServOther", "CPUUServPart00", "CPUUServPart01", "CPUUServPart02", "CPUUServPart03", "CPUUServPart04", "CPUUServPart05",
        "CPUUServPart06", "CPUUServPart07", "CPUUServPart08", "CPUUServPart09", "CPUUServPart10", "CPUUServPart11", "CPUUServPart12", "CPUUServPart13",
        "CPUUServPart14", "CPUUServPart15", "CPUUServPart16", "CPUUServPart17", "CPUUServPart18", "CPUUServPart19", "CPUUServPart20", "CPUUServPart21",
        "CPUUServPart22", "CPUUServPart23", "CPUUServPart24", "CPUUServPart25", "CPUUServPart26", "CPUUServPart27", "CPUUServPart28", "CPUUServPart29",
        "CPUUServPart30", "CPUUServPart31", "CPUUServPart32", "CPUUServPart33", "CPUUServPart34", "CPUUServPart35", "CPUUServPart36", "CPUUServPart37",
        "CPUUServPart38", "CPUUServPart39", "CPUUServPart40", "CPUUServPart41", "CPUUServPart42", "CPUUServPart43", "CPUUServPart44", "CPUUServPart45",
        "CPUUServPart46", "CPUUServPart47", "CpuVpThrottleCount", "CpuVpThrottleTime", "CreateText", "CreateTimeStamp", "CreateTxtOverflow", "CreateUID",
        "CreatorName", "ctlid", "CurIsolationLevel", "CurrentCollation", "CurrentLoadId", "CurrentPerm", "CurrentPersistentSpool", "CurrentRole",
        "CurrentSpool", "CurrentTemp", "CurrMapCount", "DatabaseId", "DatabaseName", "DatabaseNameI", "DataCollectAlg", "DatasetSchemaId",
        "DatasetSchemaName", "DateFld", "DBA", "DBaseId", "DBKind", "DBLockBlocks", "DBLockDeadlocks", "DBLockEnters",
        "DBMergeDone", "DBMergeElim", "DBMergeExtraIO", "DBMergeTried", "DBQLStatus", "DBSVersion", "DecayLevel1CPU", "DecayLevel1IO",
        "DecayLevel2CPU", "DecayLevel2IO", "DecimalFractionalDigits", "DecimalTotalDigits", "DefaultAccount", "DefaultCharType", "DefaultCollation", "DefaultDataBase",
        "DefaultDateForm", "DefaultDB", "DefaultDBCacheUsed", "DefaultMapName", "DefaultMapNo", "DefaultRole", "DefaultValue", "DefaultValueI",
        "DeferRuleID", "DeferTime", "DefinedCombinedPartitions", "DelayedJI", "DelayTime", "DeleteCount", "DestMapNo", "DirNetGroupNetCompression",
        "DirNetGroupNetConfidentiality", "DirNetGroupNetPolicyLevel", "DirProfileNetCompression", "DirProfileNetConfidentiality", "DirProfileNetPolicyLevel", "DirUserNetCompression",
        "DirUserNetConfidentiality", "DirUserNetPolicyLevel", "DisCPUTime", "DisCPUTimeNorm", "DiskCacheFillCnt", "DiskCacheInUseKB", "DiskCacheReadCnt", "DiskCacheReadHitCnt",
        "DiskCacheTotalKB", "DiskCacheWriteCnt", "DiskCacheWriteHitCnt", "DiskIO", "DispatchSeq", "DistributeStrategy", "DMLLoadID", "EffectiveSessionNetCompression",
        "EffectiveSessionNetConf", "EffectiveSessionNetPolicyLevel", "ElapsedTime", "EnabledFlag", "EncryptedPassword", "EncryptionFlag", "Entropy", "ErrorCode",
        "ErrorMsg", "ErrorText", "EstCPUCost", "EstErrFrequency", "EstHRCost", "EstimateError", "EstIOCost", "EstMaxRowCount",
        "EstMaxStepTime", "EstNetCost", "EstPercentDataChange", "EstProcessTime", "EstProcTime", "EstResultRows", "EstRowCount", "EstRowCountSkew",
        "EstRowCountSkewMatch", "Event", "EventCount", "ExceptionValue", "ExecProtectionMode", "ExpandAcctString", "ExpiredPassword", "ExpirePassword",
        "ExplainText", "ExportDefinitionName", "ExportWidthRuleSet", "ExpressionCount", "ExpressionList", "ExpRowNo", "ExtAllocHot", "ExtAllocNonPacing",
        "ExtAllocStatic", "ExtAllocSystemPacing", "ExtAllocTotal", "ExtAllocWarm", "ExtendedLogonSource", "ExtMigrateFaster", "ExtMigrateIOTimeBenefit", "ExtMigrateIOTimeCost",
        "ExtMigrateIOTimeImprove", "ExtMigrateReadRespTot", "ExtMigrateTotal", "ExtMigrateWriteRespTot", "ExtraField1", "ExtraField10", "ExtraField11", "ExtraField12",
        "ExtraField13", "ExtraField14", "ExtraField15", "ExtraField16", "ExtraField17", "ExtraField18", "ExtraField19", "ExtraField2",
        "ExtraField20", "ExtraField21", "ExtraField22", "ExtraField23", "ExtraField24", "ExtraField25", "ExtraField26", "ExtraField27",
        "ExtraField28", "ExtraField29", "ExtraField3", "ExtraField30", "ExtraField31", "ExtraField32", "ExtraField33", "ExtraField34",
        "ExtraField35", "ExtraField36", "ExtraField37", "ExtraField38", "ExtraField39", "ExtraField4", "ExtraField40", "ExtraField41",
        "ExtraField42", "ExtraField43", "ExtraField44", "ExtraField45", "ExtraField46", "ExtraField47", "ExtraField48", "ExtraField49",
        "ExtraField5", "ExtraField50", "ExtraField51", "ExtraField52", "ExtraField53", "ExtraField54", "ExtraField55", "ExtraField56",
        "ExtraField57", "ExtraField58", "ExtraField59", "ExtraField6", "ExtraField60", "ExtraField61", "ExtraField62", "ExtraField63",
        "ExtraField7", "ExtraField8", "ExtraField9", "ExtraNVP", "ExtRole", "FastAlterTable", "FeatureUsage", "FieldFormat",
        "FieldId", "FieldIdList", "FieldName", "FieldNames", "FieldPosition", "FieldTitle", "FieldType", "FileACPCylsMigr",
        "FileACPCylsPostponed", "FileACPCylsSkipped", "FileACPCylsUnFSEOnly", "FileAcqKB", "FileAcqOtherKB", "FileAcqReadKB", "FileAcqReads",
        "FileAcqs", "FileAcqsOther", "FileAPtAcqKB", "FileAPtAcqOtherKB", "FileAPtAcqReadKB", "FileAPtAcqReads", "FileAPtAcqs", "FileAPtAcqsOther",
        "FileAPtBlkRead", "FileAPtBlkReplace", "FileAPtCnADrpKB", "FileAPtCnADrps", "FileAPtCnRRelKB", "FileAPtCnRRels", "FileAPtDyAWriteKB", "FileAPtDyAWrites",
        "FileAPtDyRRelKB", "FileAPtDyRRels", "FileAPtFDrpKB", "FileAPtFDrps", "FileAPtFWriteKB", "FileAPtFWrites", "FileAPtPreReadKB", "FileAPtPreReads",
        "FileAPtPres", "FileAPtPresKB", "FileAPtRelOtherKB", "FileAPtRelsOther", "FileAPtRowAppend", "FileAPtRowDelete", "FileAPtRowInsert", "FileAPtRowNDel",
        "FileAPtRownins", "FileAPtRowNUpd", "FileAPtRowReadCont", "FileAPtRowReadInit", "FileAPtRowReplace", "FileAPtSortable", "FileAPtTabdelete", "FileAPtTabdelra",
        "FileAPtTabmrows", "FileAPtTabrblocks", "FileCiUpd0IO", "FileCiUpd1IO", "FileCiUpd2IO", "FileCiUpd3IO", "FileCiUpdNIO", "FileCompCPU",
        "FileCompCylMigrs", "FileCompDBs", "FileCompDBs_HW", "FileCompFerretDBs", "FileCompTempDBs", "FileContigWBlocks", "FileContigWIos", "FileContigWKB",
        "FileCylAllocs", "FileCylDefrags", "FileCylFrees", "FileCylMigrs", "FileDbCylDefragIO", "FileDbCylDefragKB", "FileDbCylMigrIO", "FileDbCylMigrKB",
        "FileDbUpd0IO", "FileDbUpd0KB", "FileDbUpd1IO", "FileDbUpd1KB", "FileDbUpd2IO", "FileDbUpd2KB", "FileDbUpd3IO", "FileDbUpd3KB",
        "FileDbUpdNIO", "FileDbUpdNKB", "FileDbUpdNoWAL", "FileFcrBlocksDeniedCache", "FileFcrBlocksDeniedKern", "FileFcrBlocksDeniedThreshKern", "FileFcrBlocksDeniedThreshUser", "FileFcrBlocksDeniedUser",
        "FileFcrBlocksRead", "FileFcrDeniedCache", "FileFcrDeniedKern", "FileFcrDeniedThreshKern", "FileFcrDeniedThreshUser", "FileFcrDeniedUser", "FileFcrRequests", "FileFcrRequestsAdaptive",
        "FileLargeDepotBlocks", "FileLargeDepotBusy", "FileLargeDepotWrites", "FileLargeMemSorts", "FileLargeMemSortsDenied", "FileLockBlocks", "FileLockDeadlocks", "FileLockEnters",
        "FileMCylPacks", "FilePBlkRead", "FilePBlkReplace", "FilePCiAcqKB", "FilePCiAcqOtherKB", "FilePCiAcqReadKB", "FilePCiAcqReads", "FilePCiAcqs",
        "FilePCiAcqsOther", "FilePCiCnADrpKB", "FilePCiCnADrps", "FilePCiCnRRelKB", "FilePCiCnRRels", "FilePCiDyAWriteKB", "FilePCiDyAWrites", "FilePCiDyRRelKB",
        "FilePCiDyRRels", "FilePCiFDrpKB", "FilePCiFDrps", "FilePCiFWriteKB", "FilePCiFWrites", "FilePCiMCylPackIO", "FilePCiPreReadKB", "FilePCiPreReads",
        "FilePCiPres", "FilePCiPresKB", "FilePCiRelOtherKB", "FilePCiRelsOther", "FilePDbAcqKB", "FilePDbAcqOtherKB", "FilePDbAcqReadKB", "FilePDbAcqReads",
        "FilePDbAcqs", "FilePDbAcqsOther", "FilePDbCnADrpKB", "FilePDbCnADrps", "FilePDbCnRRelKB", "FilePDbCnRRels", "FilePDbCreateKB", "FilePDbCreates",
        "FilePDbDyAWriteKB", "FilePDbDyAWrites", "FilePDbDyRRelKB", "FilePDbDyRRels", "FilePDbFDrpKB", "FilePDbFDrps", "FilePDbFWriteKB", "FilePDbFWrites",
        "FilePDbMCylPackIO", "FilePDbMCylPackKB", "FilePDbPreReadKB", "FilePDbPreReads", "FilePDbPres", "FilePDbPresKB", "FilePDbRelOtherKB", "FilePDbRelsOther",
        "FilePostCompMB", "FilePostUnCompMB", "FilePreCompMB", "FilePreKB", "FilePreReadKB", "FilePreReads", "FilePres", "FilePreUnCompMB",
        "FilePRowAppend", "FilePRowDelete", "FilePRowInsert", "FilePRowNDel", "FilePRownins", "FilePRowNUpd", "FilePRowReadCont", "FilePRowReadInit",
        "FilePRowReplace", "FilePSortable", "FilePTabdelete", "FilePTabdelra", "FilePTabmrows", "FilePTabrblocks", "FileRelKB", "FileRelOtherKB",
        "FileRels", "FileRelsOther", "FileSBlkRead", "FileSBlkReplace", "FileSCiAcqKB", "FileSCiAcqOtherKB", "FileSCiAcqReadKB", "FileSCiAcqReads",
        "FileSCiAcqs", "FileSCiAcqsOther", "FileSCiCnADrpKB", "FileSCiCnADrps", "FileSCiCnRRelKB", "FileSCiCnRRels", "FileSCiDyAWriteKB", "FileSCiDyAWrites",
        "FileSCiDyRRelKB", "FileSCiDyRRels", "FileSCiFDrpKB", "FileSCiFDrps", "FileSCiFWriteKB", "FileSCiFWrites", "FileSCiPreReadKB", "FileSCiPreReads",
        "FileSCiPres", "FileSCiPresKB", "FileSCiRelOtherKB", "FileSCiRelsOther", "FileSDbAcqKB", "FileSDbAcqOtherKB", "FileSDbAcqReadKB", "FileSDbAcqReads",
        "FileSDbAcqs", "FileSDbAcqsOther", "FileSDbCnADrpKB", "FileSDbCnADrps", "FileSDbCnRRelKB", "FileSDbCnRRels", "FileSDbCreateKB", "FileSDbCreates",
        "FileSDbDyAWriteKB", "FileSDbDyAWrites", "FileSDbDyRRelKB", "FileSDbDyRRels", "FileSDbFDrpKB", "FileSDbFDrps", "FileSDbFWriteKB", "FileSDbFWrites",
        "FileSDbPreReadKB", "FileSDbPreReads", "FileSDbPres", "FileSDbPresKB", "FileSDbRelOtherKB", "FileSDbRelsOther", "FileSmallDepotBusy", "FileSmallDepotWrites",
        "FileSorts", "FileSRowAppend", "FileSRowDelete", "FileSRowInsert", "FileSRowNDel", "FileSRownins", "FileSRowNUpd", "FileSRowReadCont",
        "FileSRowReadInit", "FileSRowReplace", "FileSSortable", "FileSTabdelete", "FileSTabdelra", "FileSTabmrows", "FileSTabrblocks", "FileSyncGroups",
        "FileSyncScanners", "FileSyncScans", "FileSyncSubtables", "FileTempCPU", "FileTJAppends", "FileTJBufUpdates", "FileTJCalls", "FileTJDbUpdates",
        "FileTJFlush", "FileTJtAcqKB", "FileTJtAcqOtherKB", "FileTJtAcqReadKB", "FileTJtAcqReads", "FileTJtAcqs", "FileTJtAcqsOther", "FileTJtCnADrpKB",
        "FileTJtCnADrps", "FileTJtCnRRelKB", "FileTJtCnRRels", "FileTJtDyAWriteKB", "FileTJtDyAWrites", "FileTJtDyRRelKB", "FileTJtDyRRels", "FileTJtFDrpKB",
        "FileTJtFDrps", "FileTJtFWriteKB", "FileTJtFWrites", "FileTJtPreReadKB", "FileTJtPreReads", "FileTJtPres", "FileTJtPresKB", "FileTJtRelOtherKB",
        "FileTJtRelsOther", "FileUnCompCPU", "FileUnCompCylMigrs", "FileUnCompDBs", "FileUnCompDBs_HW", "FileUnCompFerretDBs", "FileUncompTempDBs", "FileWALBufBusy",
        "FileWALSize", "FileWAppends", "FileWCylAllocs", "FileWCylFrees", "FileWDbCreates", "FileWFlush", "FileWriteKB", "FileWrites",
        "FileWRowDelete", "FileWTabDelRa", "FinalWDID", "FinalWDName", "FirstRespTime", "FirstStepTime", "FlexThrottle", "FlowControlled",
        "FlowCtlCnt", "FlowCtlTime", "FragmentNum", "FreeSpacePercent", "FreqofUse", "Frequency", "FsgCacheInuseKB", "FsgCacheKB",
        "FsgCacheWaits", "FsgCacheWaitTime", "FsgCacheWaitTimeMax", "FullPotentialIota", "GmtTime", "GPLLibRevision", "GrantAuthority", "Grantee",
        "GranteeId", "GranteeKind", "Grantor", "GrantorId", "GrantorName", "GrantStatus", "GroupByList", "GtwVproc",
        "HashFlag", "HighHist", "HighModeFreq", "Histogram", "HostBlockReads", "HostBlockWrites", "HostIdNetCompression", "HostIdNetConfidentiality",
        "HostIdNetPolicyLevel", "HostMessageReads", "HostMessageWrites", "HostNo", "HostReadFails", "HostReadKB", "HostWriteFails", "HostWriteKB",
        "hstid", "HstType", "Id", "IdColType", "IFPNo", "IgnoreQuerybandValues", "ImpliedPoint", "InActivatedOn",
        "InActiveRecommended", "InconsistencyFlag", "IncrementalRestoreEnabled", "IndexDatabaseName", "IndexID", "IndexMode", "IndexName", "IndexNumber",
        "IndexParameterString", "IndexType", "IndexTypeID", "IndexVersion", "InfoData", "InfoKey", "InlineLength", "InMemBulkQualStatus",
        "InsertCount", "InternalRequestNum", "InuseMax", "InvalidatedJI", "IOCompleted", "IOCompletedKB", "IOcount", "IOCriticalSubmitted",
        "IOCriticalSubmittedKB", "IODecayLevel", "IOKB", "IoRespMax", "IOSubmitted", "IOSubmittedKB", "IoThrottleCntInsuffIotas", "IoThrottleCntInsuffIotasHL",
        "IoThrottleCntMaxQD", "IoThrottleCntZeroIotas", "IoThrottleCount", "IoThrottleTime", "IoThrottleTimeMax", "IPaddr0", "IPaddr1", "IterationCount",
        "JarLibRevision", "JoinIndexTableID", "JournalFlag", "JournalId", "KeepFlag", "KernMemInuseKB", "Kind", "LastAccessedByOpt",
        "LastAccessTimeStamp", "LastAlterName", "LastAlterTimeStamp", "LastAlterUID", "LastArchiveId", "LastCollectTimeStamp", "LastCollectUID", "LastEvaluationTimeStamp",
        "LastFullArchiveId", "LastRespTime", "LastStateChange", "LastSysAccessCntResetTimeStamp", "LastSysUDIResetTimeStamp", "LastUsrAccessCntResetTimeStamp", "LastUsrUDIResetTimeStamp", "LDAP",
        "LDIType", "ldvid", "LdvKind", "LdvName", "LdvOutReqDiv", "LdvOutReqSum", "LdvOutReqTime", "LdvReadKB",
        "LdvReadRespTot", "LdvReads", "LdvType", "LdvWriteKB", "LdvWriteRespTot", "LdvWrites", "LineNo", "LoadIdLayout",
        "LoadingOp", "LoadProperty", "LobSequenceNo", "LockDelay", "LockedCount", "LockedDate", "LockedTime", "LockedUserExpire",
        "LockLevel", "LogDate", "LogicalHostID", "LogonAcct", "LogonDate", "LogonDateTime", "LogonRedrive", "LogonRules",
        "LogonSequenceNo", "LogonSource", "LogonTime", "LogTime", "LowHist", "LSN", "MACFlag", "MailBoxDepth",
        "Major", "MapCopyStatus", "MapName", "MapNo", "MapOverride", "MaxAMPCPUTime", "MaxAMPCPUTimeNorm", "MaxAmpIO",
        "MaxAMPPerm", "MaxAmpsMapNo", "MaxAMPSpool", "MaxAWTTime", "MaxAWTTimeAmpNum", "MaxCombinedPartitions", "MaxCPUAmpNumber", "MaxCPUAmpNumberNorm",
        "MaxIntervals", "MaxIOAmpNumber", "MaxLength", "MaxLogonAttempts", "MaxNumMapAMPs", "MaxOneMBRowSize", "MaxPerm", "MaxPermAmpNumber",
        "MaxProfileSpool", "MaxProfileTemp", "MaxReqAwtTime", "MaxReqAWTTimeAmpNum", "MaxReqUDFMemUsage", "MaxReqUDFMemUsageAmpNum", "MaxSpaceDelayAmpNumber", "MaxSpool",
        "MaxSpoolAmpNumber", "MaxStepMemory", "MaxStepsInPar", "MaxTemp", "MaxUDFMemUsage", "MaxUDFMemUsageAmpNum", "MaxValueLength", "MechanismName",
        "MechanismOid", "MemAllocKB", "MemAllocs", "MemAPtKBResCA", "MemAPtKBResCU", "MemAPtKBResDA", "MemAPtKBResDU", "MemCtxtAccesses",
        "MemCtxtAccessKB", "MemCtxtAllocs", "MemCtxtDeaccesses", "MemCtxtDeaccessKB", "MemCtxtDestroyKB", "MemCtxtDestroys", "MemCtxtPageReads", "MemCtxtPageWrites",
        "MemFreeKB", "MemPCiKBResCA", "MemPCiKBResCU", "MemPCiKBResDA", "MemPCiKBResDU", "MemPDbKBResCA", "MemPDbKBResCU", "MemPDbKBResDA",
        "MemPDbKBResDU", "MemSCiKBResCA", "MemSCiKBResCU", "MemSCiKBResDA", "MemSCiKBResDU", "MemSDbKBResCA", "MemSDbKBResCU", "MemSDbKBResDA",
        "MemSDbKBResDU", "MemSize", "MemTextPageReads", "MemTJtKBResCA", "MemTJtKBResCU", "MemTJtKBResDA", "MemTJtKBResDU", "MemVprAllocKB",
        "MergeBlockRatio", "MigrationBlockedIos", "MinAmpCPUTime", "MinAmpCPUTimeNorm", "MinAmpIO", "MinAMPSpool", "MinAWTTime", "MinNumMapAMPs",
        "Minor", "MinReqAWTTime", "MinRespHoldTime", "MISleeps", "MISleepTime", "MISleepTimeMax", "MissingFrequency", "MIWriteLocks",
        "MIWriteLockTime", "MIWriteLockTimeMax", "Model", "ModuleID", "MonAllocates", "MonBlocks", "MonEnters", "MonYields",
        "MsgBrdReadKB", "MsgBrdReads", "MsgBrdWriteKB", "MsgBrdWrites", "MsgChanReads", "MsgChanWrites", "MsgChnLastDone", "MsgGroupMDelivery",
        "MsgGroupPDelivery", "MsgGroupReads", "MsgGroupWrites", "MsgHashMDelivery", "MsgHashPDelivery", "MsgHashReads", "MsgHashWrites", "MsgLocalMDelivery",
        "MsgLocalPDelivery", "MsgLocalReads", "MsgLocalWrites", "MsgMboxReads", "MsgMboxWrites", "MsgProcMDelivery", "MsgProcPDelivery", "MsgProcReads",
        "MsgProcWrites", "MsgPtPReadKB", "MsgPtPReads", "MsgPtPWriteKB", "MsgPtPWrites", "MsgWorkQLen", "MsgWorkQLenMax", "Name",
        "NamedTblCheckCount", "NCPUs", "NegotiatingMechanismName", "NegotiatingMechanismOid", "NetActiveMrg", "NetActiveMrgKB", "NetBackoffs", "NetBlockQueue",
        "NetBlockQueueMax", "NetBlockQueueTotal", "NetBrdReadKB", "NetBrdReads", "NetBrdWriteKB", "NetBrdWrites", "NetChanInUse", "NetChanInUseMax",
        "NetCompression", "NetConfidentiality", "NetGroupInUse", "NetGroupInUseMax", "NetHWBackoffs", "NetMrgBlock", "NetMrgCompleted", "NetMrgRxKB",
        "NetMrgRxRows", "NetMrgTxKB", "NetMrgTxRows", "NetMsgBrdReadKB", "NetMsgBrdReads", "NetMsgBrdWriteKB", "NetMsgBrdWrites", "NetMsgChannelBlock",
        "NetMsgFCBlock", "NetMsgGroupBlock", "NetMsgPtPReadKB", "NetMsgPtPReads", "NetMsgPtPWriteKB", "NetMsgPtPWrites", "NetMsgResourceBlock", "NetMsgRxBlock",
        "NetPolicyLevel", "NetPtPReadKB", "NetPtPReads", "NetPtPWriteKB", "NetPtPWrites", "NetRxCircBrd", "NetRxCircPtP", "NetRxConnected",
        "NetRxIdle", "NetRxKBBrd", "NetRxKBPtP", "NetSamples", "NetSemInUse", "NetSemInUseMax", "NetTxCircBrd", "NetTxCircHPBrd",
        "NetTxCircHPPtP", "NetTxCircPtP", "NetTxConnected", "NetTxIdle", "NetTxKBBrd", "NetTxKBPtP", "NetTxRouting", "NewFlag",
        "NextFieldId", "NextIndexId", "NLBActiveSessionsMax", "NLBMsgFlowControlled", "NLBMsgFlowControlledKB", "NLBSessionsCompleted", "NLBSessionsInuse", "NoClassification",
        "NodeAgentMigrationsDone", "NodeAgentMigrationsStarted", "NodeAgentStatProcessed", "NodeID", "NodeNormFactor", "NodeType", "NominalSecs", "NosCPUTime",
        "NosFiles", "NosFilesSkipped", "NosMaxIOWaitTime", "NosPhysReadIO", "NosPhysReadIOKB", "NosPhysReadIOs", "NosRecordsReturned", "NosRecordsReturnedKB",
        "NosRecordsSkipped", "NosTables", "NosTotalIOWaitTime", "Nullable", "NullCount", "NumAmpsImpacted", "NumCombinedPartitions", "NumContexts",
        "NumCPReferences", "NumFallBackTables", "NumFragments", "NumJoinSteps", "NumLogProtTables", "NumOfActiveAMPs", "NumRequestCtx", "NumRequests",
        "NumResultOneMBRows", "NumResultRows", "NumSteps", "NumStepswPar", "NumSumSteps", "NumTasks", "ObjectColumnName", "ObjectDatabaseName",
        "ObjectId", "ObjectLevel", "ObjectName", "ObjectNum", "ObjectTableName", "ObjectType", "OneMBRowCount", "OpEnvID",
        "OpEnvName", "OrderNumber", "OSDomainName", "OSUserName", "OtherSecInfo", "OtherUserName", "OutReqTime", "OwneeId",
        "OwnerId", "OwnerName", "PageCacheKB", "PageMajorFaults", "PageMinorFaults", "PageScanDirects", "PageScanKswapds", "ParamInfo",
        "ParamQuery", "Parent", "ParentCount", "ParentDB", "ParentDbID", "ParentId", "ParentKeyColumn", "ParentKeyFID",
        "ParentTable", "ParentTID", "ParserCPUTime", "ParserCPUTimeNorm", "ParserExpReq", "Partition", "PartitioningColumn", "PartitioningLevels",
        "PasswordChgDate", "PasswordDigits", "PasswordLastModDate", "PasswordLastModTime", "PasswordMaxChar", "PasswordMinChar", "PasswordModTime", "PasswordRestrictWords",
        "PasswordReuse", "PasswordSalt", "PasswordSpecChar", "PdiskDeviceId", "PdiskGlobalId", "PdiskType", "PeakPerm", "PeakPersistentSpool",
        "PeakSpool", "PeakTemp", "PendingCurrentOnly", "PendingForCurrentOnly", "PendingMaxIntervals", "PendingMaxValueLength", "PendingSampleSignature", "PendingSummaryOnly",
        "PendingThresholdSignature", "PermanentlyActive", "PermSkew", "PermSkewLimit", "PermSpace", "PermUsage", "PersistentSpool", "PGRCTgtPENum",
        "PGRCTimeToGetPlan", "PhysIO", "PhysIOKB", "PIColumnCount", "Platform", "PM_COD_CPU", "PM_COD_IO", "PNullHighModeFreq",
        "PNullUniqueValueCount", "PPid", "PreserveAfterRecreate", "PrimaryKeyIndexId", "ProcBlksCpuThrottle", "ProcBlksDBLock", "ProcBlksFlowControl", "ProcBlksFsgLock",
        "ProcBlksFsgNIOs", "ProcBlksFsgRead", "ProcBlksFsgWrite", "ProcBlksMemAlloc", "ProcBlksMisc", "ProcBlksMonitor", "ProcBlksMonResume", "ProcBlksMsgRead",
        "ProcBlksNetThrottle", "ProcBlksQnl", "ProcBlksSegLock", "ProcBlksSegMDL", "ProcBlksSegNoVirtual", "ProcBlksTime", "ProcBlocked", "ProcID",
        "ProcPendDBLock", "ProcPendFsgLock", "ProcPendFsgRead", "ProcPendFsgWrite", "ProcPendMemAlloc", "ProcPendMisc", "ProcPendMonitor", "ProcPendMonResume",
        "ProcPendNetRead", "ProcPendNetThrottle", "ProcPendQnl", "ProcPendSegLock", "ProcReady", "ProcReadyMax", "ProcWaitCpuThrottle", "ProcWaitDBLock",
        "ProcWaitFlowControl", "ProcWaitFsgLock", "ProcWaitFsgNIOs", "ProcWaitFsgRead", "ProcWaitFsgWrite", "ProcWaitMemAlloc", "ProcWaitMisc", "ProcWaitMonitor",
        "ProcWaitMonResume", "ProcWaitMsgRead", "ProcWaitNetThrottle", "ProcWaitPageRead", "ProcWaitQnl", "ProcWaitSegLock", "ProcWaitSegMDL", "ProcWaitSegNoVirtual",
        "ProcWaitTime", "ProfileId", "ProfileName", "ProfileNameI", "ProtectionType", "ProxyCurRole", "ProxyLogon", "ProxyRole",
        "ProxyRole1", "ProxyRole10", "ProxyRole11", "ProxyRole12", "ProxyRole13", "ProxyRole14", "ProxyRole15", "ProxyRole2",
        "ProxyRole3", "ProxyRole4", "ProxyRole5", "ProxyRole6", "ProxyRole7", "ProxyRole8", "ProxyRole9", "ProxyUser",
        "ProxyUserID", "ProxyUserType", "PseudoUDTFieldId", "PseudoUDTFieldType", "PSNumRequests", "PSQWaitTime", "PSServiceTime", "QryUsageFrequency",
        "Queryband", "QuerybandDefault", "QueryCount", "QueryID", "QueryRedriven", "QuerySeconds", "QueryText", "QueueFlag",
        "QWaitTime", "QWaitTimeMax", "RawReadRespMax", "RawReadRespTot", "RawWriteRespMax", "RawWriteRespTot", "ReadCnt", "ReadKB",
        "ReadRespMax", "ReadResponseColdMax", "ReadResponseColdMin", "ReadResponseColdTotal", "ReadResponseHotMax", "ReadResponseHotMin", "ReadResponseHotTotal", "ReadResponseWarmMax",
        "ReadResponseWarmMin", "ReadResponseWarmTotal", "ReadRespSq", "ReadRespTot", "ReadsCold", "ReadsHot", "ReadsWarm", "RecoverableNetworkProtocol",
        "ReDriveKind", "RefColumns", "RefObjects", "RemoteQualifiedTableName", "RemoteQuery", "ReplacementCharacterOptions", "RepStatus", "ReqAWTTime",
        "ReqIOKB", "ReqMaxSpool", "ReqPhysIO", "ReqPhysIOKB", "RequestMode", "RequestNum", "RequestText", "RequestTxtOverflow",
        "Reserved00", "Reserved3", "Reserved4", "ReservedS0", "ReservedS1", "ReservedS2", "ResolvedCurrent_Date", "ResolvedCurrent_Timestamp",
        "ResponseTimeMet", "RestoreState", "RFU1", "RFU2", "RFU3", "RFU4", "RFU5", "RoleId",
        "RoleName", "RoleNameI", "RowCount", "RowCount2", "RowCount3", "RowIndex1", "RowSizeFormat", "RowsWComprColumns",
        "RowType", "RowTypeDatabaseName", "RowTypeTableName", "RowVersionNo", "RRDHCascAll", "RRDHCascMost", "RRDHCascSome", "RRDHCount",
        "RSGroupID", "RTBoostCount", "RTCpuTime", "RTTasksMax", "SampleSignature", "SampleSizePct", "SCOID", "SecInfo",
        "Secs", "SecurityPolicy", "SegCacheMB", "SegInuseMB", "SegMaxAvailMB", "SegMDLAlloc", "SegMDLAllocKB", "SegMDLFree",
        "SegMDLFreeKB", "SegMDLInuseKB", "SegMDLRecycle", "SegMDLRecycleKB", "SegMDLRelease", "SegMDLReleaseKB", "SeqInHash", "SeqRespTime",
        "ServerByteCount", "ServerConfType", "ServerIPAddrByClient", "ServerIPAddrByServer", "ServerIPAddrByUnity", "ServerPortByClient", "ServerPortByServer", "ServerPortByUnity",
        "ServerUnityConfType", "ServiceTime", "ServiceTimeMax", "SessionID", "SessionMode", "SessionNo", "SessionTemporalQualifier", "SessionWDID",
        "SessionWDName", "SlabCacheKB", "SoftLimitPercent", "SourceMapNo", "SpaceAllocated", "SpaceDeallocated", "SpaceDelay", "SpaceGroupAllocs",
        "SpaceMapNo", "SpaceMsgsCnt", "SpaceProactiveAllocs", "SpaceReactiveCnt", "SpaceReactiveWaitTime", "Spare00", "Spare01", "Spare02",
        "Spare03", "Spare04", "Spare05", "Spare06", "Spare07", "Spare08", "Spare09", "Spare10",
        "Spare11", "Spare12", "Spare13", "Spare14", "Spare15", "Spare16", "Spare17", "Spare18",
        "Spare19", "Spare20", "Spare21", "Spare22", "Spare23", "Spare24", "Spare25", "Spare26",
        "Spare27", "Spare28", "Spare29", "SpareInt", "SPObjectCodeRows", "SpoolSkew", "SpoolSkewLimit", "SpoolSpace",
        "SpoolUsage", "SPParameterType", "SqlRowNo", "SqlTextInfo", "SSRReceiverCount", "StartTime", "StartupString", "StatementGroup",
        "StatementKind", "StatementNum", "Statements", "StatementText", "StatementType", "StatsId", "StatsName", "StatsOrigin",
        "StatsRequestText", "StatsSkipCount", "StatsSource", "StatsState", "StatsType", "StatsUsageCountSignature", "StepCacheHash", "StepInstance",
        "StepLev1Num", "StepLev2Num", "StepName", "StepObjectInfo", "StepStartTime", "StepStatus", "StepStopTime", "StepWD",
        "StmtDMLRowCount", "StopTime", "StorageFormat", "Stream_Metrics", "SubjectTableDataBaseName", "SubmissionSkipCnt", "SummaryFlag", "SysAccessCnt",
        "SysConID", "SysConName", "SysDefNumMapAMPs", "SysDeleteCnt", "SysInsertCnt", "SystemDefinedJI", "SystemImportance", "SysUpdateCnt",
        "TableCheck", "TableHeaderFormat", "TableId", "TableKind", "TableName", "TacticalCPUException", "TacticalExceptionCPU", "TacticalExceptionIO",
        "TacticalIOException", "TacticalRequest", "TblRole", "TblStatus", "TDEnabled", "TDEnabledCPUs", "TDWMAdmissionTime", "TDWMAllAmpFlag",
        "TDWMConfLevelUsed", "TDWMEstLastRows", "TDWMEstMaxRows", "TDWMEstMemUsage", "TDWMEstTotalTime", "TDWMMSRCount", "TDWMRuleID", "TempFlag",
        "TemporalProperty", "TemporalQualifier", "TempSkew", "TempSkewLimit", "TempSpace", "TextId", "TextString", "TextType",
        "TheDate", "TheTime", "TheTimestamp", "ThresholdSignature", "ThresholdSkipCnt", "ThrottleBypassed", "TIER_FACTOR", "TimeBucketUnit",
        "TimeBucketValue", "TimeDimension", "TimeFld", "TimeZero", "TimeZoneHour", "TimeZoneMinute", "TimeZoneString", "TJDbPurgeDeletes",
        "TJDbPurgeReads", "TJPurges", "TotalDigits", "TotalFirstRespTime", "TotalIOCount", "TotalServerByteCount", "TotalUDFMemUsage", "Transaction_Mode",
        "TransformGroupIDs", "TransLog", "TriggerComment", "TriggerCount", "TriggerKind", "TriggerName", "TriggerNestLevel", "TrustOnly",
        "TrustUser", "TrustUserName", "TSColumnType", "TSExtraField1", "TSExtraField2", "TSExtraField3", "TSExtraField4", "TSFlags",
        "TTCheckType", "TTConstraintType", "TTEventType", "TTFKType", "TTGranularity", "TTPKType", "TTQualifier", "TVMFlavor",
        "TVMId", "TVMName", "TVMNameI", "TvsReadCnt", "TvsReadRespMax", "TvsReadRespTot", "TvsWriteCnt", "TvsWriteRespMax",
        "TvsWriteRespTot", "TwoPCMode", "TxnMode", "TxnUniq", "TypeOfUse", "UAFInternalId", "UAFLayerCount", "UAFName",
        "UdfExec", "UdfExecOther", "UDFLibRevision", "UdfMemInuseKB", "UDFMemUsage", "UdfServ", "UdfServOther", "UDFVMData",
        "UDFVMPeak", "UdfVmSizeKB", "UDTName", "UDTypeId", "UnicodePassThrough", "UniqueFlag", "UniqueOrPK", "UniqueValueCount",
        "Unity_AuthUser", "UnityAuthMechName", "UnityAuthUser", "UnityClientSideIPAddr", "UnityClientSidePort", "UnityConfCipherSuite", "UnityConfType", "UnityConfVersion",
        "UnityIpAddress", "UnityMechanismName", "UnityNetCompression", "UnityNetConfidentiality", "UnityNetPolicyLevel", "UnityQueryForeignInfo", "UnityQueryType", "UnitySecurityPolicy",
        "UnityServerSideIPAddr", "UnityServerSidePort", "UnitySessNo", "UnitySQL", "UnityTcpPortNumber", "UnityTime", "UnityVersion", "UnnamedTblCheckExist",
        "UnReservedAwtPoolSize", "UnResolvedRICount", "UpdateCount", "UpperCaseFlag", "UsageType", "UsedIota", "UserAccessCnt", "UserAuthenticatedBy",
        "UserDeleteCnt", "UserID", "UserImportance", "UserInsertCnt", "UserName", "UserNetCompression", "UserNetConfidentiality", "UserNetPolicyLevel",
        "UserProfileNetCompression", "UserProfileNetConfidentiality", "UserProfileNetworkConfLevel", "UserUpdateCnt", "UtilityByteCount", "UtilityInfoAvailable", "UtilityRowCount", "UtilityTableID",
        "UtilVersion", "ValidStats", "ValueType", "Version", "VHAgedOut", "VHAgedOutKB", "VHCacheInuseKB", "VHCacheKB",
        "VHLogicalDBRead", "VHLogicalDBReadKB", "VHLogicalIO", "VHLogicalIOKB", "VHPhysicalDBRead", "VHPhysicalDBReadKB", "VHPhysIO", "VHPhysIOKB",
        "VPid", "vprid", "Vproc", "Vproc1", "Vproc2", "Vproc3", "Vproc4", "Vproc5",
        "Vproc6", "Vproc7", "VprocType", "VprocType1", "VprocType2", "VprocType3", "VprocType4", "VprocType5",
        "VprocType6", "VprocType7", "VprType", "VTCheckType", "VTConstraintType", "VTEventType", "VTFKType", "VTPKType",
        "VTQualifier", "WaitIO", "WarningOnly", "WDid", "WDName", "WDOverride", "WhenGranted", "WithAdmin",
        "WithGrant", "WithoutRole", "WM_COD_CPU", "WM_COD_IO", "WorkMsgReceiveDelay", "WorkMsgReceiveDelayCnt", "WorkMsgReceiveDelayMax", "WorkMsgSendDelay",
        "WorkMsgSendDelayCnt", "WorkMsgSendDelayMax", "WorkTimeInuse", "WorkTimeInuseMax", "WorkTypeAWTExhausted00", "WorkTypeAWTExhausted01", "WorkTypeAWTExhausted02", "WorkTypeAWTExhausted03",
        "WorkTypeAWTExhausted04", "WorkTypeAWTExhausted05", "WorkTypeAWTExhausted06", "WorkTypeAWTExhausted07", "WorkTypeAWTExhausted08", "WorkTypeAWTExhausted09", "WorkTypeAWTExhausted10", "WorkTypeAWTExhausted11",
        "WorkTypeAWTExhausted12", "WorkTypeAWTExhausted13", "WorkTypeAWTExhausted14", "WorkTypeAWTExhausted15", "WorkTypeInuse00", "WorkTypeInuse01", "WorkTypeInuse02", "WorkTypeInuse03",
        "WorkTypeInuse04", "WorkTypeInuse05", "WorkTypeInuse06", "WorkTypeInuse07", "WorkTypeInuse08", "WorkTypeInuse09", "WorkTypeInuse10", "WorkTypeInuse11",
        "WorkTypeInuse12", "WorkTypeInuse13", "WorkTypeInuse14", "WorkTypeInuse15", "WorkTypeMax00", "WorkTypeMax01", "WorkTypeMax02", "WorkTypeMax03",
        "WorkTypeMax04", "WorkTypeMax05", "WorkTypeMax06", "WorkTypeMax07", "WorkTypeMax08", "WorkTypeMax09", "WorkTypeMax10", "WorkTypeMax11",
        "WorkTypeMax12", "WorkTypeMax13", "WorkTypeMax14", "WorkTypeMax15", "WriteCnt", "WriteKB", "WriteRespMax", "WriteResponseColdMax",
        "WriteResponseColdMin", "WriteResponseColdTotal", "WriteResponseHotMax", "WriteResponseHotMin", "WriteResponseHotTotal", "WriteResponseWarmMax",
        "WriteResponseWarmMin", "WriteResponseWarmTotal", "WriteRespSq", "WriteRespTot", "WritesCold", "WritesHot", "WritesWarm", "XMLDocType",
        "XMLRowNo", "XMLTextDoc", "XMLTextInfo", "XSPExternalName", "XSPExtFileReference", "XSPOptions", "ZoneID",
    };
}
