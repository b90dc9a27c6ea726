/*
 * Extends the T-SQL parser with a table of recovery error code constants and a set of static
 * adapter delegates. Each delegate takes a parser and a token fragment, calls one element-parsing
 * method on that parser and returns the resulting syntax node, so list-parsing code can be given
 * one uniform callback per element kind. Because the parser arrives as an argument instead of
 * being captured, each delegate is created once for the type and shared by every TSqlParser
 * instance.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System;


namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// The codes are compile-time constants numbered consecutively from 63 to 82, with no gaps
        /// or repeats; since C# inlines const values into the code that reads them, any assembly
        /// using them must be recompiled after a value changes.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY = 63;
            public const int _STATEMENT_RECOVERY = 64;
            public const int _ALTER = 65;
            public const int _CREATE_INDEX = 66;
            public const int _CREATE_PROCEDURE = 67;
            public const int _CREATE_FUNCTION = 68;
            public const int _DECLARE = 69;
            public const int _FILE_STREAM_ON = 70;
            public const int _SET = 71;
            public const int _EXECUTE_AS_BODY = 72;
            public const int _IF = 73;
            public const int _TRY_CATCH = 74;
            public const int _INSERT = 75;
            public const int _ON = 76;
            public const int _OR_ALTER = 77;
            public const int _SELECT = 78;
            public const int _TEXT_IMAGE_ON = 79;
            public const int _WITH = 80;
            public const int _END_EXPECT = 81;
            /// <summary>
            /// Highest value in the table, one above _END_EXPECT.
            /// </summary>
            public const int _LAST_ERROR_CODE = 82;
        }

        #region Lists
        /// <summary>
        /// Name takes its fragment by ref, but the ref points at this lambda's own parameter, so
        /// any change Name makes to the fragment variable is not seen by whoever invoked the
        /// delegate, just as with the in-based adapters.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, SqlName> Named_Function_Name = (p, fragment) => p.Name(ref fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlIndexOption> List_Of_Option_List_Item = (p, fragment) => p.IndexOption(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, ITSqlExternalDataSourceOption> List_Of_External_Data_Source_Option = (p, fragment) => p.ExternalDataSourceOption(in fragment);
        /// <summary>
        /// Unlike the next adapter, this one calls ExternalFileFormatOption and returns the broader
        /// ISqlCreateTableOption type.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, ISqlCreateTableOption> List_Of_File_Format_Option_Item = (p, fragment) => p.ExternalFileFormatOption(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlFileFormatOptionItem> List_Of_File_Format_Option_List_Item1 = (p, fragment) => p.FileFormatOptionItem(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, SqlParenthesizedExpr> List_Of_Value_Expression_List = (p, fragment) => p.ParenthesizedValueExpressionValue(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlRestoreOption> List_Of_Option_List1_Item = (p, fragment) => p.RestoreVerifyOnlyOption(in fragment);
        /// <summary>
        /// Behaves the same as List_Of_File_Or_Filegroup_List1, yet the two fields hold distinct
        /// delegate objects, so comparing them by reference gives false.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, TSqlFileOrFilegroups> List_Of_File_Or_Filegroup_List = (p, fragment) => p.FileOrFilegroups(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlRestoreOption> List_Of_Option_List_Item1 = (p, fragment) => p.RestoreOption(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlMoveTo> List_Of_Move_List_Element = (p, fragment) => p.MoveTo(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlBulkOption> List_Of_With_Options_List = (p, fragment) => p.BulkOption(in fragment);
        /// <summary>
        /// The list is typed as column name elements, but each item is parsed by IndexColumnItem,
        /// passed by ref.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, SqlColumnNameElement> List_Of_Column_List = (p, fragment) => p.IndexColumnItem(ref fragment);
        static readonly Func<TSqlParser, Fragment<Token>, SqlNameExprValue> List_Of_Value_Expression_List1 = (p, fragment) => p.NameExprValue(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, SqlName> List_Of_Current_Only_Item = (p, fragment) => p.Name(ref fragment);
        /// <summary>
        /// Expression returns the general SqlExpr, so items of this list carry no narrower node
        /// type; the result-sets data type adapter further down works the same way.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, SqlExpr> List_Of_Value_Expression_Or_Default_List = (p, fragment) => p.Expression(ref fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlFileOrFilegroups> List_Of_File_Or_Filegroup_List1 = (p, fragment) => p.FileOrFilegroups(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlMirrorToClause> List_Of_Mirror_To_List_Element = (p, fragment) => p.MirrorToClause(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, SqlExpr> List_Of_With_RESULT_SETS_COLUMN_DATA_TYPE_List_Item = (p, fragment) => p.Expression(ref fragment);
        static readonly Func<TSqlParser, Fragment<Token>, ISqlRoutineCharacteristic> List_Of_Procedure_Option_List_Item = (p, fragment) => p.ProcedureOption(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, SqlTriggerEvent> List_Of_Trigger_Event = (p, fragment) => p.TriggerEvent(ref fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlTableHint> List_Of_Table_Hint_With_Commas = (p, fragment) => p.StandAloneTableHint(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlLimitedOptionsList> List_Of_Limited_Options_List_Item = (p, fragment) => p.LimitedOptionsList(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, ISqlSetOption> List_Of_Set_Option_List_Item = (p, fragment) => p.SetOption(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlDatabaseFileSpec> List_Of_File_Spec_List_Item = (p, fragment) => p.DatabaseFileSpec(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, ITSqlOptionSpec> List_Of_Database_Option_Spec_List_Item = (p, fragment) => p.OptionSpec(in fragment);
        static readonly Func<TSqlParser, Fragment<Token>, ITSqlChangeTrackingOptionList> List_Of_Change_Tracking_Option_List_Item = (p, fragment) => p.ChangeTrackingOptionListElement(in fragment);
        /// <summary>
        /// Elements here are parsed as literals only, through LiteralExpression, while still being
        /// typed as SqlExpr.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, SqlExpr> List_Of_Opaque_Property_List = (p, fragment) => p.LiteralExpression(ref fragment);
        static readonly Func<TSqlParser, Fragment<Token>, TSqlQueryCapturePolicyOptionList> List_Of_Query_Capture_Policy_Option_List_Item = (p, fragment) => p.QueryCapturePolicyOptionList(in fragment);
        /// <summary>
        /// Last of the adapters; each result type matches the return type of the parser method it
        /// wraps.
        /// </summary>
        static readonly Func<TSqlParser, Fragment<Token>, ITSqlQueryStoreOptionList> List_Of_Query_Store_Preferences_Option_List_Item = (p, fragment) => p.QueryStoreOptionListElement(in fragment);
        #endregion
    }
}
