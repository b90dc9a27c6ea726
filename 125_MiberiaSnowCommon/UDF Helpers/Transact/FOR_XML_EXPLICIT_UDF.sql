-- The project's helper definition of FOR_XML_EXPLICIT_UDF, written from its callers (099 TSqlForXmlExplicitLowering: a FOR XML EXPLICIT query becomes
-- SELECT FOR_XML_EXPLICIT_UDF(ARRAY_AGG(OBJECT_CONSTRUCT('tag', Tag, 'parent', Parent, 'element', 'name', 'attrs', ARRAY_CONSTRUCT(OBJECT_CONSTRUCT('k', attribute, 'v', text), ...),
-- 'elements', ARRAY_CONSTRUCT(OBJECT_CONSTRUCT('k', element, 'v', text), ...)[, 'raw_elements', ARRAY_CONSTRUCT(element, ...)])) WITHIN GROUP (ORDER BY ...)) FROM ...).
-- It serializes the universal table in its row order as FOR XML EXPLICIT does: each row opens its element inside the open element whose tag is its parent (a NULL or 0 parent is top level),
-- closing the elements opened after that one; attribute and element values are escaped, a NULL value is left out, an element listed in raw_elements (a cdata value) is written as it is.
-- No rows give NULL; a parent tag that is not open raises an error, as SQL Server does.
CREATE OR REPLACE FUNCTION FOR_XML_EXPLICIT_UDF(ROWS_ARRAY ARRAY)
RETURNS VARCHAR
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
AS
$$
if (ROWS_ARRAY === undefined || ROWS_ARRAY === null) {
    return null;
}
function escape(value, inAttribute) {
    var text = String(value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
    return inAttribute ? text.replace(/"/g, '&quot;') : text;
}
var xml = '';
var open = [];
function closeTop() {
    var top = open.pop();
    if (xml.length === top.openTagEnd) {
        xml = xml.substring(0, xml.length - 1) + '/>';
    } else {
        xml += '</' + top.element + '>';
    }
}
ROWS_ARRAY.forEach(function (row) {
    if (row === undefined || row === null) {
        return;
    }
    var tag = Number(row.tag);
    var parent = row.parent === undefined || row.parent === null ? 0 : Number(row.parent);
    while (open.length > 0 && open[open.length - 1].tag !== parent) {
        closeTop();
    }
    if (parent !== 0 && open.length === 0) {
        throw new Error('FOR XML EXPLICIT: parent tag ' + parent + ' of tag ' + tag + ' is not open');
    }
    var raw = row.raw_elements || [];
    xml += '<' + row.element;
    (row.attrs || []).forEach(function (pair) {
        if (pair.v !== undefined && pair.v !== null) {
            xml += ' ' + pair.k + '="' + escape(pair.v, true) + '"';
        }
    });
    xml += '>';
    open.push({ tag: tag, element: row.element, openTagEnd: xml.length });
    (row.elements || []).forEach(function (pair) {
        if (pair.v !== undefined && pair.v !== null) {
            var text = raw.indexOf(pair.k) >= 0 ? String(pair.v) : escape(pair.v, false);
            xml += '<' + pair.k + '>' + text + '</' + pair.k + '>';
        }
    });
});
while (open.length > 0) {
    closeTop();
}
return xml === '' ? null : xml;
$$;
