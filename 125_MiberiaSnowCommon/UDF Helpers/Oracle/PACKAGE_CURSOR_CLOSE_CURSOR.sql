-- The project's helper definition of PACKAGE_CURSOR.CLOSE_CURSOR, written from its callers (186 OraToSSPackageCursorCloseReplacer: CLOSE of a package cursor becomes CALL PACKAGE_CURSOR.CLOSE_CURSOR('"PKG.C"')).
-- It closes the cursor in the current session; as in Oracle, closing a cursor that is not open raises INVALID_CURSOR.
CREATE OR REPLACE PROCEDURE PACKAGE_CURSOR.CLOSE_CURSOR(NAME VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
<SnowConvertVersionComment>
EXECUTE AS CALLER
AS
$$
DECLARE
    invalid_cursor EXCEPTION (-20003, 'INVALID_CURSOR: PACKAGE CURSOR IS NOT OPEN');
BEGIN
    UPDATE PACKAGE_CURSOR.CURSOR_INSTANCE SET IS_OPEN = FALSE
    WHERE SESSION_ID = CURRENT_SESSION() AND CURSOR_NAME = :NAME AND IS_OPEN;
    IF (SQLROWCOUNT = 0) THEN
        RAISE invalid_cursor;
    END IF;
    RETURN NAME;
END;
$$;
