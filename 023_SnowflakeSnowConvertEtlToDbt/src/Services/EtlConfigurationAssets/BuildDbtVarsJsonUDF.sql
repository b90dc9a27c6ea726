-- Written from its callers: the variables of a scope as the JSON object passed to dbt as --vars.
CREATE OR REPLACE FUNCTION public.BuildDbtVarsJsonUDF(p_scope VARCHAR)
RETURNS VARCHAR
AS
$$
  SELECT COALESCE(TO_JSON(OBJECT_AGG(variable_name, variable_value)), '{}')
  FROM public.control_variables WHERE variable_scope = p_scope
$$;
