-- Written from its callers: public.GetControlVariableUDF('name', scope) returns the variable's value, which callers cast to its type.
CREATE OR REPLACE FUNCTION public.GetControlVariableUDF(p_variable_name VARCHAR, p_scope VARCHAR)
RETURNS VARIANT
AS
$$
  SELECT ANY_VALUE(variable_value) FROM public.control_variables
  WHERE variable_name = p_variable_name AND variable_scope = p_scope
$$;
