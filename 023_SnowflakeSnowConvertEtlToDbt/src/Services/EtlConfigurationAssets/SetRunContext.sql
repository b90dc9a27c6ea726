-- Written from its callers: CALL public.SetRunContext() opens every task body; it records this run's id, scope prefix and parameter file for the session.
CREATE OR REPLACE PROCEDURE public.SetRunContext()
RETURNS VARCHAR
LANGUAGE SQL
AS
$$
BEGIN
  MERGE INTO public.run_context t
  USING (SELECT CURRENT_SESSION() AS session_id,
                COALESCE(SYSTEM$TASK_RUNTIME_INFO('CURRENT_TASK_GRAPH_RUN_GROUP_ID'), UUID_STRING()) AS run_id,
                COALESCE(SYSTEM$GET_TASK_GRAPH_CONFIG('scope_prefix'), '') AS scope_prefix,
                SYSTEM$GET_TASK_GRAPH_CONFIG('paramfile') AS paramfile_path) s
  ON t.session_id = s.session_id
  WHEN MATCHED THEN UPDATE SET run_id = s.run_id, scope_prefix = s.scope_prefix, paramfile_path = s.paramfile_path, last_updated_at = CURRENT_TIMESTAMP()
  WHEN NOT MATCHED THEN INSERT (session_id, run_id, scope_prefix, paramfile_path) VALUES (s.session_id, s.run_id, s.scope_prefix, s.paramfile_path);
  RETURN 'OK';
END;
$$;
