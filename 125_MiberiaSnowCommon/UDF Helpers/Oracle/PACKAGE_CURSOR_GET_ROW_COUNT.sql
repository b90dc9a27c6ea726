-- The project's helper definition of PACKAGE_CURSOR.GET_ROW_COUNT, written from its callers (PackageCursorHelperManager lists it with the cursor state it reads): cursor%ROWCOUNT of a package cursor.
-- The number of rows fetched so far from the cursor open in the current session; NULL when it is not open.
CREATE OR REPLACE FUNCTION PACKAGE_CURSOR.GET_ROW_COUNT(NAME VARCHAR)
RETURNS NUMBER
LANGUAGE SQL
<SnowConvertVersionComment>
AS
$$
    SELECT MAX(i.FETCHED_ROWS)
    FROM PACKAGE_CURSOR.CURSOR_INSTANCE i
    WHERE i.SESSION_ID = CURRENT_SESSION() AND i.CURSOR_NAME = NAME AND i.IS_OPEN
$$;
