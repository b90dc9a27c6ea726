using System.Runtime.CompilerServices;
using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia;

using Miberia.Transact;
namespace Miberia.Sybase.Sql.Ast
{
    public enum CurrentValueKeyword
    {
        Database = 137,
        Date = 138,
        Publisher = 1008,
        Time = 559,
        User = 608}

    public enum FileValue
    {
        File = 739,
        Value = 611}

    public enum Keyword
    {
        AllPages = 988,
        Bcp = 989,
        Byte = 990,
        Client = 991,
        Comments_ = 992,
        Console = 993,
        DataPages = 994,
        DataRows = 995,
        Dbspace = 996,
        Delimited = 997,
        Encoding = 998,
        Escapes = 999,
        Event = 1000,
        Hexadecimal = 1001,
        Info = 1002,
        IQ = 1003,
        Introduced = 1004,
        Lock = 1005,
        Ltrim = 1006,
        OpenString = 1007,
        Publisher = 1008,
        Quote = 1009,
        Quotes = 1010,
        RLV = 1011,
        Rtrim = 1012,
        Start = 1013,
        Status = 1014,
        Store = 1015,
        Strip = 1016,
        SubPartition = 1017,
        Utc = 1018,
        Variable = 1019,
        Warning = 1020,
        LAST = 1021,
        Action = 4,
        Both = 48,
        Column = 88,
        Database = 137,
        Date = 138,
        File = 739,
        Off = 386,
        On = 390,
        Partition = 418,
        Procedure = 437,
        Service = 902,
        Text = 556,
        Time = 559,
        Trigger = 584,
        User = 608,
        System = 546,
        Value = 611}

    public enum ObjectNameKeywords
    {
        Column = 88,
        Dbspace = 996,
        Event = 1000,
        Procedure = 437,
        Service = 902,
        Trigger = 584,
        User = 608}

    public enum Operator
    {
        LAST = 78}

    public enum PartitionSubpartition
    {
        Partition = 418,
        Subpartition = 1017}

    public enum Punctuator
    {
        LAST = 28}

    public enum StripMode
    {
        On = 390,
        Off = 386,
        Ltrim = 1006,
        Rtrim = 1012,
        Both = 48}

    public enum SyLockType
    {
        AllPages = 988,
        DataPages = 994,
        DataRows = 995}

    public enum SyMessageLogType
    {
        Event = 1000,
        System = 546}

    public enum SyMessageType
    {
        Info = 1002,
        Action = 4,
        Status = 1014,
        Warning = 1020}

    public enum TextBcp
    {
        Text = 556,
        Bcp = 989}
}
