-- Written from its callers: CALL public.UpdateControlVariable('name', scope, TO_VARIANT(value)).
CREATE OR REPLACE PROCEDURE public.UpdateControlVariable(p_variable_name VARCHAR, p_scope VARCHAR, p_value VARIANT)
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  UPDATE public.control_variables
  SET variable_value = :p_value, last_updated_at = CURRENT_TIMESTAMP()
  WHERE variable_name = :p_variable_name AND variable_scope = :p_scope;
  RETURN 'OK';
END;
$$;
