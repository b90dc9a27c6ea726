-- The project's helper definition of STRING_FORMAT_UDF, written from its callers (211 RaiseStatementReplaceAstDelegate registers it with RAISE_MESSAGE_UDP, which formats a RAISE message with it).
-- A RAISE format as PostgreSQL reads it: each % takes the next argument's text (a NULL argument prints <NULL>), %% is one %; a % with no argument left stays as written.
CREATE OR REPLACE FUNCTION STRING_FORMAT_UDF(FORMAT VARCHAR, ARGS ARRAY)
RETURNS VARCHAR
LANGUAGE JAVASCRIPT
<SnowConvertVersionComment>
AS
$$
if (FORMAT === undefined || FORMAT === null) {
    return null;
}
var args = ARGS === undefined || ARGS === null ? [] : ARGS;
var text = '';
var next = 0;
for (var i = 0; i < FORMAT.length; i++) {
    var c = FORMAT.charAt(i);
    if (c !== '%') {
        text += c;
    } else if (FORMAT.charAt(i + 1) === '%') {
        text += '%';
        i++;
    } else if (next < args.length) {
        var value = args[next++];
        if (value === undefined || value === null) {
            text += '<NULL>';
        } else if (typeof value === 'object' && !(value instanceof Date)) {
            text += JSON.stringify(value);
        } else {
            text += String(value);
        }
    } else {
        text += c;
    }
}
return text;
$$;
