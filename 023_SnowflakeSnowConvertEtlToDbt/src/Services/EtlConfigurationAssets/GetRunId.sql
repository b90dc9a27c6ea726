-- Written from its callers: the run id SetRunContext recorded for this session.
CREATE OR REPLACE FUNCTION public.GetRunId()
RETURNS VARCHAR
AS
$$
  SELECT ANY_VALUE(run_id) FROM public.run_context WHERE session_id = CURRENT_SESSION()
$$;
