-- The project's helper definition of PACKAGE_CURSOR.IS_CURSOR_OPEN, written from its callers (186 OraToSSCursorPercentReplacer: cursor%ISOPEN on a package cursor becomes PACKAGE_CURSOR.IS_CURSOR_OPEN('"PKG.CURSOR"')).
-- TRUE while the cursor is open in the current session, FALSE otherwise.
CREATE OR REPLACE FUNCTION PACKAGE_CURSOR.IS_CURSOR_OPEN(NAME VARCHAR)
RETURNS BOOLEAN
LANGUAGE SQL
<SnowConvertVersionComment>
AS
$$
    SELECT COALESCE(BOOLOR_AGG(i.IS_OPEN), FALSE)
    FROM PACKAGE_CURSOR.CURSOR_INSTANCE i
    WHERE i.SESSION_ID = CURRENT_SESSION() AND i.CURSOR_NAME = NAME
$$;
