/*
 * Holds shared string constants that the Python generator uses for helper module paths, function
 * names, argument names and generated identifiers.
 */
namespace Miberia.Snow.T12ToPython
{
    // This file has the constants used by the Python transformation code
    public static class ToPythonConstants
    {

        public const string LabelUnderscore = "LABEL_";
        /// <summary>
        /// Constant interpolation can use SnowConvertHelpers even though it is declared further
        /// down, because constant order inside a class does not matter; this one yields
        /// "snowconvert.helpers.quit_application".
        /// </summary>
        public const string SnowConvertHelperQuitApplication = $"{SnowConvertHelpers}.quit_application";
        public const string SnowConvertHelperErrorCode = $"{SnowConvertHelpers}.error_code";
        public const string SnowConvertHelperErrorLevel = $"{SnowConvertHelpers}.error_level";
        public const string QueryConditions = "queryConditions";
        public const string Src = "SRC";
        public const string Tgt = "TGT";
        public const string TempTableName = "tempTableName";
        public const string InputDataPlaceHolder = "inputDataPlaceholder";
        public const string Format = "format";

        /// <summary>
        /// Module prefix that the three qualified helper constants above build on, so changing it
        /// renames all of them.
        /// </summary>
        public const string SnowConvertHelpers = "snowconvert.helpers";
        public const string BeginLoadingClass = "BeginLoading";
        /// <summary>
        /// Name of the Python function that runs SQL; Utilities.CreateExecuteStatement writes the
        /// same text directly instead of using this constant.
        /// </summary>
        public const string ExecuteSqlStatement = "exec";
        public const string Sql = "sql";
        public const string Con = "con";
        public const string ImportFileToTempTable = "import_file_to_temptable";
        public const string None = "None";
        public const string Close = "close";
        public const string Self = "self";
        public const string LogOn = "log_on";
        public const string User = "user";
        public const string Password = "password";
        public const string Args = "args";

        public const string QuitApplication = "quit_application";
        public const string ExecFile = "exec_file";

        public const string ApplyFunctionName = "apply";
        public const string TranslatedBelow = "TRANSLATED BELOW";

        /// <summary>
        /// Identifiers for the value and position used by repeat handling in the generated code.
        /// </summary>
        public const string SscRepeatValue = "ssc_repeat_value";
        public const string SscRepeatPos = "ssc_repeat_position";
    }
}
