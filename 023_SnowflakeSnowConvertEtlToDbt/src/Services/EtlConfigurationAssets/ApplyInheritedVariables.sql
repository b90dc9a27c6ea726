-- Written from its callers: CALL public.ApplyInheritedVariables('Scope', :p_inherited_vars), the JSON object of variables a parent package passes to a child.
CREATE OR REPLACE PROCEDURE public.ApplyInheritedVariables(p_scope VARCHAR, p_inherited_vars VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  MERGE INTO public.control_variables t
  USING (SELECT f.key AS variable_name, f.value AS variable_value, :p_scope AS variable_scope
         FROM TABLE(FLATTEN(input => TRY_PARSE_JSON(:p_inherited_vars))) f) s
  ON t.variable_name = s.variable_name AND t.variable_scope = s.variable_scope
  WHEN MATCHED THEN UPDATE SET variable_value = s.variable_value, last_updated_at = CURRENT_TIMESTAMP()
  WHEN NOT MATCHED THEN INSERT (variable_name, variable_value, variable_type, variable_scope)
    VALUES (s.variable_name, s.variable_value, 'VARCHAR', s.variable_scope);
  RETURN 'OK';
END;
$$;
