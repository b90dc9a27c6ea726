/*
 * Turns lexer enum values back into their source text. Punctuators go through an explicit switch.
 * Operators and keywords are looked up in string arrays indexed by the enum's integer value. Each
 * array is checked by a static constructor that compares its length with a fixed count when the
 * class is first used, so every array must list its spellings in exactly the order of its
 * enumeration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Operator text is found by position in Values, the same scheme KeywordExt uses.
    /// </summary>
    public static class OperatorExt
    {
        // IMPORTANT: Remind the developer to keep the values in sync, out of sync is happening when we try to define the Values.Length + 1
        private static readonly string[] Values = new string[0];

        static OperatorExt()
        {
            if (Values.Length != 18)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }

        public static string ToText(this Operator @operator)
        {
            // The operator's integer value is used directly as the array index; a value outside
            // the array raises IndexOutOfRangeException.
            return Values[(int)@operator];
        }
    }

    public static class PunctuatorExt
    {
        public static string ToText(this Punctuator punctuator)
        {
            // Only these twelve punctuators have text. Any other value, including a Punctuator
            // member with no case here, falls out of the switch to the exception below.
            switch (punctuator)
            {
                case Punctuator.Comma: return ",";
                case Punctuator.Lpar: return "(";
                case Punctuator.Rpar: return ")";
                case Punctuator.Semicolon: return ";";
                case Punctuator.Slash: return "/";
                case Punctuator.Dollar: return "$";
                case Punctuator.Lbrack: return "[";
                case Punctuator.Rbrack: return "]";
                case Punctuator.Apostrophe: return "'";
                case Punctuator.Dot: return ".";
                case Punctuator.Pipe: return "|";
                case Punctuator.Colon: return ":";
            }

            // The message uses the enum's string form: the member name for a defined value, or
            // just its number for an undefined one.
            throw new InvalidOperationException("Missing case for " + punctuator + ".");
        }
    }

    /// <summary>
    /// Keywords map to text by array position, not by name lookup. Aliases such as Char, Character,
    /// Characters and Chars each take their own slot. The list is not sorted throughout (Auto sits
    /// last), so its order must follow the Keyword enumeration rather than the alphabet.
    /// </summary>
    public static class KeywordExt
    {
        // IMPORTANT: Remind the developer to keep the values in sync, out of sync is happening when we try to define the Values.Length + 1
        private static readonly string[] Values = new[]
        {
            "Accept"
            ,"ActivityCount"
            ,"Acquisition"
            ,"Adjust"
            ,"All"
            ,"Ampcheck"
            ,"And"
            ,"Ansi"
            ,"Ansidate"
            ,"Append"
            ,"Apply"
            ,"Array"            
            ,"ArraySupport"
            ,"As"
            ,"Attr"
            ,"Attributes"
            ,"AutoKeyRetrieve"
            ,"AutoKeyRetrieveParameter"
            ,"Axsmod"
            ,"Begin"
            ,"Binary"
            ,"Blanks"
            ,"BOM"
            ,"BomOrNoBom"
            ,"Both"
            ,"Bteq"
            ,"Btet"
            ,"By"
            ,"Case"
            ,"Cast"
            ,"Char","Character","Characters","Chars"
            ,"Charset"
            ,"Checkpoint"
            ,"Clear"
            ,"CMD"
            ,"collect"
            ,"Column","Columns"
            ,"Command"
            ,"Compatible"
            ,"Compile"
            ,"ConfigurationKeyword"
            ,"Consumer"
            ,"Control" //original control?? in documentation is Control
            ,"Controls"
            ,"ContinueIf"
            ,"Create"
            ,"Data"
            ,"DataConnector"
            ,"DataEncryption"
            ,"DataLables"
            ,"DateForm"
            ,"DD"
            ,"DDL"
            ,"DDName"
            ,"DecimalDigits"            
            ,"Dif"
            ,"Do"
            ,"Def","Default","Defaults"
            ,"Define"
            ,"DeferCols"
            ,"DeferLimits"
            ,"Deferred"
            ,"Del","Delete" //Original tokente DelCond and DelCmd
            ,"Delimited"
            ,"Delimiter"
            ,"Description"
            ,"Display"
            ,"DML"
            ,"Drop"
            ,"Duplicate"
            ,"Echo"
            ,"Echoreq"
            ,"EchoreqParameters"
            ,"Efile"
            ,"EjectOrNoEject"
            ,"Else"
            ,"End"
            ,"EndIf"
            ,"Encryption"
            ,"Entry"
            ,"Env","Environment"
            ,"Eoc"
            ,"EqualWidth"
            ,"ErrLimit"
            ,"ErrorCode"
            ,"ErrorFiles"
            ,"ErrorLevel"
            ,"ErrorMap"
            ,"ErrorOnDBSWarning"
            ,"ErrorOnly"
            ,"ErrorOut"
            ,"ErrorOutParameter"
            ,"Errors"
            ,"ErrorParsing"
            ,"ErrorTable"
            ,"ErrorTables"
            ,"Exec","Execute"
            ,"Exit"
            ,"Exit64"
            ,"Exiteon"
            ,"ExitOnDelay"
            ,"ExitOrQuit"
            ,"Export"
            ,"ExportEject"
            ,"External"
            ,"Extra"
            ,"FastExport"
            ,"FastLoad"
            ,"Field"
            ,"File"
            ,"FileKeyword"
            ,"Filler"
            ,"Filter"
            ,"FoldLine"
            ,"Footing"
            ,"For"
            ,"Format"
            ,"Formatted"
            ,"Formchar"
            ,"Free"
            ,"From"
            ,"Fullyear"
            ,"Goto"
            ,"Hang"
            ,"Head","Heading"
            ,"Help"
            ,"High"
            ,"Hold"
            ,"If"
            ,"Ignore"
            ,"Import"
            ,"In"
            ,"IndicatorMode"
            ,"Indicators"
            ,"IndicData"
            ,"Infile"
            ,"Inmod"
            ,"Input"
            ,"Ins"
            ,"Insert"
            ,"Inserter"
            ,"Integer"
            ,"IntegerDate"
            ,"Intermediate"
            ,"Is"
            ,"Job"
            ,"Key"
            ,"Label"
            ,"LargeDataMode"
            ,"Latency"
            ,"Layout"
            ,"Leading"
            ,"Limit","Limits"
            ,"Load","Loading"
            ,"Logdata"
            ,"Logmech"
            ,"LogOff"
            ,"LogOn"
            ,"LogonPrompt"
            ,"LogTable"
            ,"Low"
            ,"Macrocharset"
            ,"MacroDB"
            ,"Mark"
            ,"Max16Mb"
            ,"Max1Mb"
            ,"Max32"
            ,"Max64"
            ,"MaxError"
            ,"MaxReqTime"
            ,"Medium"
            ,"MessageOut"
            ,"Messages"
            ,"Metadata"
            ,"Missing"
            ,"Mload"
            ,"Mode"
            ,"Msg"
            ,"Msg64"
            ,"Msgeon"
            ,"MultiLoad"
            ,"Name"
            ,"No"
            ,"NoAtomicUpsert"
            ,"NoBOM"
            ,"NoMonitor"
            ,"NoDrop"
            ,"None"
            ,"Nostop"
            ,"NOSPL"
            ,"Not"
            ,"Notify"
            ,"NotifyFirstParameter"
            ,"NotifySecondKeywordParameter"
            ,"NoTimerProcess"
            ,"Null"
            ,"NullIf"
            ,"Nulls"
            ,"ODBC"
            ,"Of"
            ,"Off"
            ,"Omit"
            ,"On"
            ,"OnOrOff"
            ,"Operator"
            ,"Optional"
            ,"OptionalCMD" // .OPTIONAL,CMD
            ,"Os"
            ,"Out_dir"
            ,"Outfile"
            ,"Outmod"
            ,"Output"
            ,"Pack"
            ,"PackMaximum"
            ,"PageBreak" //Original PageBrk
            ,"PageLength" //Original PageLen
            ,"Partition"
            ,"Pause"
            ,"PrepareMode"
            ,"Producer"
            ,"Query"
            ,"Queue"
            ,"QueueTable"
            ,"Quiet"
            ,"Quit"
            ,"Quote"
            ,"Rate"
            ,"RC" 
            ,"Record"
            ,"RecordLength"
            ,"RecordMode"
            ,"Recs"
            ,"Release"
            ,"Remark"
            ,"Repeat"
            ,"RepeatStop"
            ,"Replace"
            ,"Report"
            ,"ReportAlign" //.ReportAlign,0
            ,"ReportAlignParameter" //(Mode,0|Run,1)
            ,"ReqBufLen" //.ReqBufLen,KB|MB
            ,"Reset"
            ,"RespBufLen" //.RespBufLen,KB|MB
            ,"RetCancel" 
            ,"RetLimit"
            ,"Retry" //Original tokente RetCancel, RetLimit & RetryTimes
            ,"RetryTimes"
            ,"Robust"
            ,"Route"
            ,"Rows"
            ,"RTitle"
            ,"Run"
            ,"RunCommand" //no start and end - singleline mode
            ,"Schema" //Original Schema
            ,"SchemaMapper" //Original SchemaMapper
            ,"Select"
            ,"Selector"
            ,";"//Original Selector unlimited size mode
            ,"Separator"
            ,"SerializeOn" //Original SerializeOn
            ,"Serialize"
            ,"Session"
            ,"Sessions"
            ,"Set"
            ,"Severity" 
            ,"Show"
            ,"SideTitles"
            ,"Skip"
            ,"SkipDouble"
            ,"SkipLine"
            ,"Sleep"
            ,"SPL"
            ,"SqlFlag"//Original SqlFlag
            ,"Standalone"//Original Standalone
            ,"StatementIndependence", "Step"
            ,"StdErr"
            ,"StdOut"
            ,"Stream"
            ,"Support"
            ,"Suppress"
            ,"System"
            ,"S_system" //.S_System - Allow ".s[tatement] System" to be entered on two lines.
            ,"SystemReturnCode"
            ,"Table","Tables"
            ,"Tablewait"
            ,"Tdp"
            ,"Tenacity"
            ,"Text"
            ,"Then"
            ,"Thru"
            ,"Timemsg"
            ,"TimemsgParameter"
            ,"TitleDashes" //used with .on pattern (TitleDashes|Off)
            ,"Titles"
            ,"Tmsmmsg"
            ,"To"
            ,"TotCols"
            ,"Trailing"
            ,"Trans"
            ,"Transaction"
            ,"Trim"
            ,"TrimTrailingSpaces"
            ,"Tso"
            ,"Type"
            ,"Tworespbufs"
            ,"Ultra"
            ,"UnderLine" //(OnOrOff| "-")
            ,"Unformat"
            ,"Unformatted"
            ,"Unicode"
            ,"Union"
            ,"Unknown"
            ,"Upd"
            ,"Update"
            ,"Ups","Upsert"
            ,"Use"
            ,"Using"
            ,"UsingExtension"
            ,"Value"
            ,"Var"
            ,"Varchar"
            ,"Variable"
            ,"Vartext"
            ,"Version"
            ,"Versions"
            ,"Via"
            ,"WarningCode"
            ,"When"
            ,"Where"
            ,"Width"
            ,"With"
            ,"WorkTables"
            ,"Yes"
            ,"Auto"
        };

        /// <summary>
        /// Runs once, before the first ToText call, so a mismatch is found before any lookup can
        /// return a shifted spelling.
        /// </summary>
        static KeywordExt()
        {
            // When the count is not 349, the InvalidOperationException is raised during type
            // initialization. Callers then get a TypeInitializationException, and every later use
            // of KeywordExt fails the same way.
            if (Values.Length != 349)
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }

        public static string ToText(this Keyword keyword)
        {
            // A Keyword whose integer value is 0 returns "Accept", and value 1 returns
            // "ActivityCount". Any value below 0 or at or above the array length throws
            // IndexOutOfRangeException.
            return Values[(int)keyword];
        }
    }

}
