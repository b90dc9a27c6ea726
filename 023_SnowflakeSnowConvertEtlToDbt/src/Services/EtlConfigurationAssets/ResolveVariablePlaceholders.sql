-- Written from its callers: public.ResolveVariablePlaceholders(sql_text, :scope) replaces {{ var('name') }} and {{ var('name', 'default') }} with the scope's variable values.
CREATE OR REPLACE FUNCTION public.ResolveVariablePlaceholdersWith(p_text VARCHAR, p_variables OBJECT)
RETURNS VARCHAR
LANGUAGE PYTHON
RUNTIME_VERSION = '3.11'
HANDLER = 'resolve'
AS
$$
import re

def resolve(text, variables):
    variables = variables or {}
    def value(match):
        found = variables.get(match.group(1))
        return str(found) if found is not None else match.group(2) if match.group(2) is not None else match.group(0)
    return None if text is None else re.sub(r"\{\{\s*var\(\s*'([^']*)'\s*(?:,\s*'([^']*)'\s*)?\)\s*\}\}", value, text)
$$;

CREATE OR REPLACE FUNCTION public.ResolveVariablePlaceholders(p_text VARCHAR, p_scope VARCHAR)
RETURNS VARCHAR
AS
$$
  SELECT public.ResolveVariablePlaceholdersWith(p_text, OBJECT_AGG(variable_name, variable_value))
  FROM public.control_variables WHERE variable_scope = p_scope
$$;
