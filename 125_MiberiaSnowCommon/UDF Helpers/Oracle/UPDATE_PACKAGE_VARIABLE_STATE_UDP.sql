-- The project's helper definition of UPDATE_PACKAGE_VARIABLE_STATE_UDP, written from its callers (186 OraPackageVariablesTransformationUtils: an assignment to a package variable becomes CALL UPDATE_PACKAGE_VARIABLE_STATE_UDP('PKG.VAR', TO_VARCHAR(value))).
-- A package variable is the session variable "PKG.VAR" (the package spec declares it with SET "PKG.VAR" = ..., its readers use GETVARIABLE('PKG.VAR')): this sets it to the new value.
-- Session variables can be set only by a caller's rights procedure.
CREATE OR REPLACE PROCEDURE UPDATE_PACKAGE_VARIABLE_STATE_UDP(VARIABLE VARCHAR, NEW_VALUE VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
<SnowConvertVersionComment>
EXECUTE AS CALLER
AS
$$
DECLARE
    set_statement VARCHAR DEFAULT 'SET "' || REPLACE(VARIABLE, '"', '""') || '" = ?';
BEGIN
    EXECUTE IMMEDIATE :set_statement USING (NEW_VALUE);
    RETURN NEW_VALUE;
END;
$$;
