-- Written from its callers: CALL public.StageParentVariableHandoff('ParentScope', 'ChildScope') copies the parent's variables to the child's handoff scope ('ChildScope::handoff').
CREATE OR REPLACE PROCEDURE public.StageParentVariableHandoff(p_parent_scope VARCHAR, p_child_scope VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  DELETE FROM public.control_variables WHERE variable_scope = :p_child_scope || '::handoff';
  INSERT INTO public.control_variables (variable_name, variable_value, variable_type, variable_scope, is_parameter)
    SELECT variable_name, variable_value, variable_type, :p_child_scope || '::handoff', is_parameter
    FROM public.control_variables WHERE variable_scope = :p_parent_scope;
  RETURN 'OK';
END;
$$;
