-- The project's helper definition of PACKAGE_CURSOR.CURSOR_DEFINITION, written from its callers: one row per package cursor that CALL PACKAGE_CURSOR.CREATE_CURSOR('"PKG.CURSOR"', query, numbered query) registers.
-- QUERY is the cursor's query and NUMBERED_QUERY the same query with a _row_num column; a cursor parameter stands in both as @@name@@.
CREATE TABLE IF NOT EXISTS PACKAGE_CURSOR.CURSOR_DEFINITION (
    CURSOR_NAME VARCHAR NOT NULL PRIMARY KEY,
    QUERY VARCHAR NOT NULL,
    NUMBERED_QUERY VARCHAR NOT NULL
)
<SnowConvertVersionComment>;
