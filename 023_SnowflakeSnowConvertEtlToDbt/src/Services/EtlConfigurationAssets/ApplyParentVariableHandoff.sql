-- Written from its callers: CALL public.ApplyParentVariableHandoff(scope) moves what StageParentVariableHandoff staged for the scope into it.
CREATE OR REPLACE PROCEDURE public.ApplyParentVariableHandoff(p_scope VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  MERGE INTO public.control_variables t
  USING (SELECT variable_name, variable_value, variable_type FROM public.control_variables
         WHERE variable_scope = :p_scope || '::handoff') s
  ON t.variable_name = s.variable_name AND t.variable_scope = :p_scope
  WHEN MATCHED THEN UPDATE SET variable_value = s.variable_value, last_updated_at = CURRENT_TIMESTAMP()
  WHEN NOT MATCHED THEN INSERT (variable_name, variable_value, variable_type, variable_scope)
    VALUES (s.variable_name, s.variable_value, s.variable_type, :p_scope);
  DELETE FROM public.control_variables WHERE variable_scope = :p_scope || '::handoff';
  RETURN 'OK';
END;
$$;
