-- The project's helper definition of RAISE_MESSAGE_UDP, written from its callers (211 RaiseStatementReplaceAstDelegate: RAISE level 'format'[, arg ...] becomes CALL PUBLIC.RAISE_MESSAGE_UDP('level', 'format'[, ARRAY_CONSTRUCT(arg, ...)])).
-- The message is the format with its arguments (STRING_FORMAT_UDF, in the helper database). RAISE EXCEPTION stops with the message as its error (outside a handler the call is all the RAISE becomes);
-- the other levels (NOTICE, WARNING, INFO, LOG) write it to the event table (WARNING as warn, the others as info) and return it.
CREATE OR REPLACE PROCEDURE RAISE_MESSAGE_UDP(LEVEL VARCHAR, MESSAGE VARCHAR, ARGS ARRAY DEFAULT ARRAY_CONSTRUCT())
RETURNS VARCHAR
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
EXECUTE AS CALLER
AS
$$
var formatted = snowflake.execute({
    sqlText: 'SELECT AIM_DB.PUBLIC.STRING_FORMAT_UDF(?, PARSE_JSON(?)::ARRAY)',
    binds: [MESSAGE === undefined ? null : MESSAGE, JSON.stringify(ARGS === undefined || ARGS === null ? [] : ARGS)]
});
formatted.next();
var text = formatted.getColumnValue(1);
var level = (LEVEL === undefined || LEVEL === null ? '' : LEVEL).toUpperCase();
if (level === 'EXCEPTION') {
    throw new Error(text === null ? '' : text);
}
var logLevel = level === 'WARNING' ? 'warn' : 'info';
snowflake.log(logLevel, text === null ? '' : text);
return text;
$$;
