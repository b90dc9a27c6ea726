-- The project's helper definition of JSON_EXTRACT_DOT_NOTATION_UDF, written from its callers (032 JsonDotNotationHelper: a Teradata JSON dot-notation access,
-- j.a.b, j.a.*, j..b, j[0], j[*], j[1:3], becomes JSON_EXTRACT_DOT_NOTATION_UDF(j, '$.a.b') with the access as a JSON path).
-- A path of names and single indexes gives the one value it reaches; a path with a wildcard, a recursive descent (..) or a range gives the array of
-- every value it reaches; either gives NULL when nothing is reached. A range a:b[:c] takes the indexes from a up to b, b included, by steps of c;
-- a list a,b,... takes each listed index.
CREATE OR REPLACE FUNCTION JSON_EXTRACT_DOT_NOTATION_UDF(INPUT VARIANT, PATH VARCHAR)
RETURNS VARIANT
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
AS
$$
var root = typeof INPUT === 'string' ? JSON.parse(INPUT) : INPUT;
if (root === undefined || root === null || PATH === undefined || PATH === null) {
    return null;
}
var steps = [];
var many = false;
var re = /(\.\.|\.)(\*|[^.\[]+)|(\.\.)?\[([^\]]*)\]/g;
var match;
while ((match = re.exec(PATH.substring(1))) !== null) {
    var deep = match[1] === '..' || match[3] === '..';
    var key = match[2] !== undefined ? match[2] : match[4];
    var isIndex = match[2] === undefined;
    if (deep || key === '*' || (isIndex && /[:,]/.test(key))) {
        many = true;
    }
    steps.push({ deep: deep, key: key, isIndex: isIndex });
}
function children(value) {
    if (Array.isArray(value)) {
        return value;
    }
    return value !== null && typeof value === 'object' ? Object.keys(value).map(function (k) { return value[k]; }) : [];
}
function descendants(value) {
    var all = [value];
    children(value).forEach(function (child) { all = all.concat(descendants(child)); });
    return all;
}
function select(value, step) {
    if (step.key === '*') {
        return children(value);
    }
    if (!step.isIndex) {
        return value !== null && typeof value === 'object' && !Array.isArray(value) && step.key in value ? [value[step.key]] : [];
    }
    if (!Array.isArray(value)) {
        return [];
    }
    if (step.key.indexOf(',') >= 0) {
        return step.key.split(',').map(function (p) { return value[parseInt(p, 10)]; }).filter(function (v) { return v !== undefined; });
    }
    var parts = step.key.split(':').map(function (p) { return parseInt(p, 10); });
    if (parts.length === 1) {
        return parts[0] < value.length ? [value[parts[0]]] : [];
    }
    var picked = [];
    for (var i = parts[0]; i <= parts[1] && i < value.length; i += (parts[2] > 0 ? parts[2] : 1)) {
        picked.push(value[i]);
    }
    return picked;
}
var current = [root];
steps.forEach(function (step) {
    var next = [];
    current.forEach(function (value) {
        (step.deep ? descendants(value) : [value]).forEach(function (v) { next = next.concat(select(v, step)); });
    });
    current = next;
});
if (many) {
    return current.length > 0 ? current : null;
}
return current.length > 0 ? current[0] : null;
$$;
