-- Written from its callers: CALL public.InsertControlVariable('name', scope, TO_VARIANT(value), 'TYPE') adds or replaces a variable.
CREATE OR REPLACE PROCEDURE public.InsertControlVariable(p_variable_name VARCHAR, p_scope VARCHAR, p_value VARIANT, p_type VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  MERGE INTO public.control_variables t
  USING (SELECT :p_variable_name AS variable_name, :p_scope AS variable_scope, :p_value AS variable_value, :p_type AS variable_type) s
  ON t.variable_name = s.variable_name AND t.variable_scope = s.variable_scope
  WHEN MATCHED THEN UPDATE SET variable_value = s.variable_value, variable_type = s.variable_type, last_updated_at = CURRENT_TIMESTAMP()
  WHEN NOT MATCHED THEN INSERT (variable_name, variable_value, variable_type, variable_scope)
    VALUES (s.variable_name, s.variable_value, s.variable_type, s.variable_scope);
  RETURN 'OK';
END;
$$;
