-- Written from its callers: SetRunContext fills one row per session; GetRunId, GetRunScopePrefix and GetRunParameterFile read it.
CREATE TABLE IF NOT EXISTS public.run_context (
  session_id VARCHAR NOT NULL,
  run_id VARCHAR NOT NULL,
  scope_prefix VARCHAR DEFAULT '',
  paramfile_path VARCHAR,
  last_updated_at TIMESTAMP DEFAULT CURRENT_TIMESTAMP()
);
