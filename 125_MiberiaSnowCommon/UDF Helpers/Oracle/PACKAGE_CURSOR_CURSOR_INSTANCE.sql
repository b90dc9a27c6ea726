-- The project's helper definition of PACKAGE_CURSOR.CURSOR_INSTANCE, written from its callers: the state of a package cursor in one session (Oracle keeps package state per session), set by OPEN_CURSOR, FETCH_CURSOR and CLOSE_CURSOR and read by IS_CURSOR_OPEN and GET_ROW_COUNT.
-- QUERY_ID is the query that OPEN_CURSOR ran (its result is the cursor's snapshot, read back through RESULT_SCAN), FETCHED_ROWS the rows fetched so far and TOTAL_ROWS the rows of the snapshot.
CREATE TABLE IF NOT EXISTS PACKAGE_CURSOR.CURSOR_INSTANCE (
    SESSION_ID VARCHAR NOT NULL,
    CURSOR_NAME VARCHAR NOT NULL,
    QUERY_ID VARCHAR,
    FETCHED_ROWS NUMBER NOT NULL DEFAULT 0,
    TOTAL_ROWS NUMBER NOT NULL DEFAULT 0,
    IS_OPEN BOOLEAN NOT NULL DEFAULT FALSE,
    PRIMARY KEY (SESSION_ID, CURSOR_NAME)
)
<SnowConvertVersionComment>;
