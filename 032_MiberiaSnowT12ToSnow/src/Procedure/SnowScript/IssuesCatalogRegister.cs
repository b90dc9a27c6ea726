using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript;

/// <summary>
/// The names the Teradata condition handler rewrite (TdSqlExceptionSectionHandlerReplacer) reports its issues
/// under, over the 012 names of the same meaning.
/// </summary>
internal static class IssuesCatalogRegister
{
    /// <summary>An EXIT section built beside CONTINUE handlers that could not be kept apart from it.</summary>
    public const IssueName NonExecutableNestedExceptionHandler = IssueName.MixedContinueExitHandlersNotSupported;

    /// <summary>A CONTINUE handler for SQLWARNING, kept as a decoration: its body never runs on a warning.</summary>
    public const IssueName TeradataWarningHandler = IssueName.SQLWarningMayNotBeCaptured;

    /// <summary>A named condition handler turned into a WHEN arm of a declared Snowflake exception.</summary>
    public const IssueName TeradataNamedConditionHandler = IssueName.TeradataConditionNameHandledAsSnowflakeException;

    /// <summary>A statement covered by CONTINUE handlers, wrapped in its own guarded sub-block.</summary>
    public const IssueName NestedExceptionHandler = IssueName.TeradataContinueHandlerMaterializedAsSubBlock;

    /// <summary>A CONTINUE handler section kept as it is, untranslated.</summary>
    public const IssueName ExceptionHandlerNotTranslated = IssueName.ContinueHandlerCodeNotSupported;

    /// <summary>A handler for a condition name, dispatched as a WHEN arm on the name's Snowflake exception.</summary>
    public const IssueName TeradataConditionHandlerDispatch = IssueName.TeradataConditionNameHandledAsSnowflakeException;

    /// <summary>A Teradata SQLSTATE with no Snowflake error code, dispatched on its SQLSTATE text.</summary>
    public const IssueName DiagnosticArithmetic = IssueName.WarningErrorCodeMismatch;

    /// <summary>A dispatch on the empty cursor SQLSTATE, which Snowflake Scripting does not raise.</summary>
    public const IssueName TeradataSubBlockException = IssueName.SnowflakeScriptingDoesNotRaiseEmptyCursorSqlState;

    /// <summary>A SQLSTATE class comparison (not an equality), kept inline.</summary>
    public const IssueName SqlErrorStateWarningClass = IssueName.SemanticWarningInlineConversion;
}
