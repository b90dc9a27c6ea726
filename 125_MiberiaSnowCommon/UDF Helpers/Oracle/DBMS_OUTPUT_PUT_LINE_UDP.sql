-- The project's helper definition of DBMS_OUTPUT.PUT_LINE_UDP, written from its callers (186 OraBuiltInPackageTransformationUtils: DBMS_OUTPUT.PUT_LINE(text) becomes CALL DBMS_OUTPUT.PUT_LINE_UDP(text)).
-- The line goes to the event table at INFO level (Snowflake has no client output buffer) and is the call's result.
CREATE SCHEMA IF NOT EXISTS DBMS_OUTPUT;

CREATE OR REPLACE PROCEDURE DBMS_OUTPUT.PUT_LINE_UDP(LINE VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
<SnowConvertVersionComment>
EXECUTE AS CALLER
AS
$$
BEGIN
    SYSTEM$LOG_INFO(COALESCE(LINE, ''));
    RETURN LINE;
END;
$$;
