-- The project's helper definition of PACKAGE_CURSOR.OPEN_CURSOR, written from its callers (186 OraToSSCursorForLoopReplacer: OPEN of a package cursor becomes CALL PACKAGE_CURSOR.OPEN_CURSOR('"PKG.C"'[, OBJECT_CONSTRUCT('p', value, ...)])).
-- It runs the registered numbered query with the arguments in its slots; that query's result is the cursor's snapshot, which FETCH_CURSOR reads row by row.
-- As in Oracle, opening a cursor that is open raises CURSOR_ALREADY_OPEN; a cursor never registered raises an error too.
CREATE OR REPLACE PROCEDURE PACKAGE_CURSOR.OPEN_CURSOR(NAME VARCHAR, PARAMS OBJECT DEFAULT NULL)
RETURNS VARCHAR
LANGUAGE SQL
<SnowConvertVersionComment>
EXECUTE AS CALLER
AS
$$
DECLARE
    numbered_query VARCHAR;
    query_id VARCHAR;
    total_rows NUMBER;
    is_open BOOLEAN;
    rows_snapshot RESULTSET;
    cursor_not_defined EXCEPTION (-20001, 'PACKAGE CURSOR IS NOT DEFINED');
    cursor_already_open EXCEPTION (-20002, 'CURSOR_ALREADY_OPEN: PACKAGE CURSOR IS ALREADY OPEN');
BEGIN
    SELECT COALESCE(BOOLOR_AGG(IS_OPEN), FALSE) INTO :is_open
    FROM PACKAGE_CURSOR.CURSOR_INSTANCE
    WHERE SESSION_ID = CURRENT_SESSION() AND CURSOR_NAME = :NAME;
    IF (is_open) THEN
        RAISE cursor_already_open;
    END IF;
    SELECT MAX(PACKAGE_CURSOR._APPLY_PARAMS(NUMBERED_QUERY, :PARAMS)) INTO :numbered_query
    FROM PACKAGE_CURSOR.CURSOR_DEFINITION
    WHERE CURSOR_NAME = :NAME;
    IF (numbered_query IS NULL) THEN
        RAISE cursor_not_defined;
    END IF;
    rows_snapshot := (EXECUTE IMMEDIATE :numbered_query);
    query_id := SQLID;
    SELECT COUNT(*) INTO :total_rows FROM TABLE(RESULT_SCAN(:query_id));
    MERGE INTO PACKAGE_CURSOR.CURSOR_INSTANCE i
    USING (SELECT CURRENT_SESSION() AS SESSION_ID, :NAME AS CURSOR_NAME) s
    ON i.SESSION_ID = s.SESSION_ID AND i.CURSOR_NAME = s.CURSOR_NAME
    WHEN MATCHED THEN UPDATE SET QUERY_ID = :query_id, FETCHED_ROWS = 0, TOTAL_ROWS = :total_rows, IS_OPEN = TRUE
    WHEN NOT MATCHED THEN INSERT (SESSION_ID, CURSOR_NAME, QUERY_ID, FETCHED_ROWS, TOTAL_ROWS, IS_OPEN)
        VALUES (s.SESSION_ID, s.CURSOR_NAME, :query_id, 0, :total_rows, TRUE);
    RETURN NAME;
END;
$$;
