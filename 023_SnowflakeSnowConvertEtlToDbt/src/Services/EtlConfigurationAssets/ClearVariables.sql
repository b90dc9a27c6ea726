-- Written from its callers: CALL public.ClearVariables(:scope) drops the scope's non-persistent variables before a run.
CREATE OR REPLACE PROCEDURE public.ClearVariables(p_scope VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  DELETE FROM public.control_variables WHERE variable_scope = :p_scope AND NOT is_persistent;
  RETURN 'OK';
END;
$$;
