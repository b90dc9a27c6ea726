-- The project's helper definition of CAST_MULTISET_UDF, written from its callers (186 OraCastMultisetFunctionReplacer: CAST(MULTISET(query) AS type) outside a table function becomes (SELECT CAST_MULTISET_UDF(ARRAY_AGG(column)) FROM ...)).
-- It returns the aggregated rows as the collection value. A row of several columns arrives as the text '{a,b,c}' (CONCAT('{', CONCAT_WS(',', ...), '}')) and becomes the array of its parts.
CREATE OR REPLACE FUNCTION CAST_MULTISET_UDF(INPUT ARRAY)
RETURNS ARRAY
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
AS
$$
if (INPUT === undefined || INPUT === null) {
    return null;
}
return INPUT.map(function (item) {
    if (typeof item === 'string' && item.length >= 2 && item.charAt(0) === '{' && item.charAt(item.length - 1) === '}') {
        return item.substring(1, item.length - 1).split(',');
    }
    return item;
});
$$;
