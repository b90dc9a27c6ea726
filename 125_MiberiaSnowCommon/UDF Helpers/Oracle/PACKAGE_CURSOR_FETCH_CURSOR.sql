-- The project's helper definition of PACKAGE_CURSOR.FETCH_CURSOR, written from its callers (186 OraToSSCursorForLoopReplacer: FETCH c INTO v of a package cursor becomes
-- "PKG.C.fetch_result_1" := (CALL PACKAGE_CURSOR.FETCH_CURSOR('"PKG.C"')), a cursor over that result and FETCH ... INTO v).
-- It returns the cursor's next row (the snapshot's row numbered one past those fetched, without its _row_num column) and counts it as fetched; past the last row it returns no row.
-- As in Oracle, fetching from a cursor that is not open raises INVALID_CURSOR.
CREATE OR REPLACE PROCEDURE PACKAGE_CURSOR.FETCH_CURSOR(NAME VARCHAR)
RETURNS TABLE()
LANGUAGE SQL
<SnowConvertVersionComment>
EXECUTE AS CALLER
AS
$$
DECLARE
    query_id VARCHAR;
    fetched_rows NUMBER;
    total_rows NUMBER;
    next_row RESULTSET;
    invalid_cursor EXCEPTION (-20003, 'INVALID_CURSOR: PACKAGE CURSOR IS NOT OPEN');
BEGIN
    SELECT MAX(QUERY_ID), MAX(FETCHED_ROWS), MAX(TOTAL_ROWS) INTO :query_id, :fetched_rows, :total_rows
    FROM PACKAGE_CURSOR.CURSOR_INSTANCE
    WHERE SESSION_ID = CURRENT_SESSION() AND CURSOR_NAME = :NAME AND IS_OPEN;
    IF (query_id IS NULL) THEN
        RAISE invalid_cursor;
    END IF;
    fetched_rows := fetched_rows + 1;
    next_row := (EXECUTE IMMEDIATE 'SELECT * EXCLUDE (_ROW_NUM) FROM TABLE(RESULT_SCAN(?)) WHERE _ROW_NUM = ?' USING (query_id, fetched_rows));
    IF (fetched_rows <= total_rows) THEN
        UPDATE PACKAGE_CURSOR.CURSOR_INSTANCE SET FETCHED_ROWS = :fetched_rows
        WHERE SESSION_ID = CURRENT_SESSION() AND CURSOR_NAME = :NAME;
    END IF;
    RETURN TABLE(next_row);
END;
$$;
