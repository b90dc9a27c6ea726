-- Written from its callers: CALL public.LoadParameterFile(stage_path or NULL, :scope, ARRAY_CONSTRUCT(ancestor scopes)[, 'prefix']) loads name=value lines of the [Global] section and of sections named after the scope or an ancestor into the scope; a name starting with the prefix is loaded without it.
CREATE OR REPLACE PROCEDURE public.LoadParameterFile(p_paramfile_path VARCHAR, p_scope VARCHAR, p_ancestor_scopes ARRAY, p_variable_name_prefix VARCHAR DEFAULT NULL)
RETURNS VARCHAR
LANGUAGE PYTHON
RUNTIME_VERSION = '3.11'
PACKAGES = ('snowflake-snowpark-python')
HANDLER = 'load'
AS
$$
from snowflake.snowpark.files import SnowflakeFile

def last_part(name):
    return name.split('.')[-1].split(':')[-1]

def load(session, path, scope, ancestors, prefix):
    path = path or session.sql("SELECT public.GetRunParameterFile()").collect()[0][0]
    if not path:
        return 'no parameter file'
    sections = {last_part(s) for s in [scope, *(ancestors or [])] if s}
    applies, count = True, 0
    with SnowflakeFile.open(path, 'r', require_scoped_url=False) as f:
        for line in f:
            line = line.strip()
            if line.startswith('['):
                header = line.strip('[]')
                applies = header.lower() == 'global' or last_part(header) in sections
            elif applies and '=' in line and not line.startswith(('#', '--')):
                name, value = (part.strip() for part in line.split('=', 1))
                if prefix and name.startswith(prefix):
                    name = name[len(prefix):]
                session.sql("CALL public.InsertControlVariable(?, ?, TO_VARIANT(?), 'VARCHAR')", params=[name, scope, value]).collect()
                count += 1
    return f'{count} variables loaded'
$$;
