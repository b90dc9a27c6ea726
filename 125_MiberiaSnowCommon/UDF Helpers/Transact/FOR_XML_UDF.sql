-- The project's helper definition of FOR_XML_UDF, written from its callers (099 TSqlSelectBodyToXmlFunctionReplacer: SELECT a, b FROM t FOR XML PATH('row')[, ROOT('rows')] becomes SELECT FOR_XML_UDF(OBJECT_CONSTRUCT('a', a, 'b', b), 'row'[, 'rows']) FROM t).
-- It renders one row as FOR XML PATH does: an element named after the row holding one child element per column (a column named @x is the attribute x), the text escaped;
-- a NULL column is left out (OBJECT_CONSTRUCT drops it). The root name, when given, wraps the row element.
CREATE OR REPLACE FUNCTION FOR_XML_UDF(ROW_OBJECT OBJECT, ELEMENT_NAME VARCHAR, ROOT_NAME VARCHAR DEFAULT NULL)
RETURNS VARCHAR
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
AS
$$
if (ROW_OBJECT === undefined || ROW_OBJECT === null) {
    return null;
}
function escape(value, inAttribute) {
    var text = typeof value === 'object' && !(value instanceof Date) ? JSON.stringify(value) : String(value);
    text = text.replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
    return inAttribute ? text.replace(/"/g, '&quot;') : text;
}
var attributes = '';
var children = '';
Object.keys(ROW_OBJECT).forEach(function (name) {
    var value = ROW_OBJECT[name];
    if (value === undefined || value === null) {
        return;
    }
    if (name.charAt(0) === '@') {
        attributes += ' ' + name.substring(1) + '="' + escape(value, true) + '"';
    } else {
        children += '<' + name + '>' + escape(value, false) + '</' + name + '>';
    }
});
var row = ELEMENT_NAME === undefined || ELEMENT_NAME === null || ELEMENT_NAME === ''
    ? children
    : '<' + ELEMENT_NAME + attributes + (children === '' ? '/>' : '>' + children + '</' + ELEMENT_NAME + '>');
if (ROOT_NAME === undefined || ROOT_NAME === null || ROOT_NAME === '') {
    return row;
}
return '<' + ROOT_NAME + '>' + row + '</' + ROOT_NAME + '>';
$$;
