-- The project's helper definition of the PACKAGE_CURSOR schema, written from its callers (186's package cursor replacers call PACKAGE_CURSOR.CREATE_CURSOR, OPEN_CURSOR, FETCH_CURSOR, CLOSE_CURSOR, IS_CURSOR_OPEN and GET_CURSOR_DEFINITION, unqualified by database: they live in the converted code's database).
CREATE SCHEMA IF NOT EXISTS PACKAGE_CURSOR
<SnowConvertVersionComment>;
