-- The project's helper definition of PACKAGE_CURSOR.GET_CURSOR_DEFINITION, written from its callers (186 OraToSSCursorForLoopReplacer: a FOR loop over a package cursor runs EXECUTE IMMEDIATE PACKAGE_CURSOR.GET_CURSOR_DEFINITION('"PKG.CURSOR"'[, OBJECT_CONSTRUCT(...)])).
-- It returns the registered query with the arguments in its parameter slots; NULL for a cursor never registered.
CREATE OR REPLACE FUNCTION PACKAGE_CURSOR.GET_CURSOR_DEFINITION(NAME VARCHAR, PARAMS OBJECT DEFAULT NULL)
RETURNS VARCHAR
LANGUAGE SQL
<SnowConvertVersionComment>
AS
$$
    SELECT MAX(PACKAGE_CURSOR._APPLY_PARAMS(d.QUERY, PARAMS))
    FROM PACKAGE_CURSOR.CURSOR_DEFINITION d
    WHERE d.CURSOR_NAME = NAME
$$;
