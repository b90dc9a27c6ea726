-- The project's helper definition of PACKAGE_CURSOR._APPLY_PARAMS, written from its callers (GET_CURSOR_DEFINITION and OPEN_CURSOR, which receive the cursor's arguments as OBJECT_CONSTRUCT('p_id', 1, ...)).
-- Each @@name@@ slot of the query (the cursor's parameter, 186 OraPlPackageCursorDefinitionReplacer) takes its argument as a SQL literal: a number as written, a boolean as TRUE/FALSE, any other value as a quoted string.
-- OBJECT_CONSTRUCT leaves out a NULL argument, so a slot with no argument becomes NULL.
CREATE OR REPLACE FUNCTION PACKAGE_CURSOR._APPLY_PARAMS(QUERY VARCHAR, PARAMS OBJECT)
RETURNS VARCHAR
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
AS
$$
if (QUERY === undefined || QUERY === null) {
    return null;
}
function literal(value) {
    if (value === undefined || value === null) {
        return 'NULL';
    }
    if (typeof value === 'number') {
        return String(value);
    }
    if (typeof value === 'boolean') {
        return value ? 'TRUE' : 'FALSE';
    }
    var text = typeof value === 'object' && !(value instanceof Date) ? JSON.stringify(value) : String(value);
    return "'" + text.replace(/\\/g, '\\\\').replace(/'/g, "''") + "'";
}
var lowered = {};
if (PARAMS !== undefined && PARAMS !== null) {
    Object.keys(PARAMS).forEach(function (name) {
        lowered[name.toLowerCase()] = PARAMS[name];
    });
}
return QUERY.replace(/@@([^@]+)@@/g, function (slot, name) {
    return literal(lowered[name.toLowerCase()]);
});
$$;
