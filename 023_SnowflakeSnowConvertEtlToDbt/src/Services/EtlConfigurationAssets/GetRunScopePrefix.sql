-- Written from its callers: public.GetRunScopePrefix() || 'Scope' is the scope the SSIS orchestrations write and delete; empty when no prefix is set.
CREATE OR REPLACE FUNCTION public.GetRunScopePrefix()
RETURNS VARCHAR
AS
$$
  SELECT COALESCE(ANY_VALUE(scope_prefix), '') FROM public.run_context WHERE session_id = CURRENT_SESSION()
$$;
