-- Written from its callers: LET paramfile_path VARCHAR := public.GetRunParameterFile(); the parameter file stage path of this run.
CREATE OR REPLACE FUNCTION public.GetRunParameterFile()
RETURNS VARCHAR
AS
$$
  SELECT ANY_VALUE(paramfile_path) FROM public.run_context WHERE session_id = CURRENT_SESSION()
$$;
