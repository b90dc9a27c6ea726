/*
 * Keeps the SQL for two Snowflake stored procedures as string constants and hands them out, in a
 * fixed order, through CommandSequenceStatements so a caller can run each CREATE OR REPLACE script
 * in turn. GET_CHATBOT_RESPONSE first embeds the question and joins up to three of the closest
 * documentation texts as context. It asks a Cortex model for a SQL query filtered by the execution
 * id, then asks the model again whether that query fits. It then either runs the query and has the
 * model phrase the rows as one sentence, or falls back to the stored report text and then to a
 * general answer. GET_CURRENT_REGION_DETAILS returns the SHOW REGIONS row whose Snowflake region
 * equals CURRENT_REGION(). Both procedures read the previous statement's output with
 * RESULT_SCAN(LAST_QUERY_ID()), so the statement just before each scan must stay where it is.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.Chatbot.constants
{
    /// <summary>
    /// The scripts are C# verbatim strings, so each doubled quote becomes one double quote in the
    /// SQL: the procedure name is sent as a quoted identifier, and the prompts wrap the question in
    /// double quotes. In GET_CHATBOT_RESPONSE a model reply counts as no when, trimmed and
    /// lower-cased, it starts with no, so No. or NONE both take the report fallback and any other
    /// reply runs the generated SQL. Zero result rows return a fixed message, one row keeps its
    /// first column, and two or more rows become a JSON array such as [{"A":1},{"A":2}].
    /// </summary>
    public class StoredProcedureStatements
    {
        /// <summary>
        /// Typed as IEnumerable&lt;string&gt;, so callers only enumerate it; the order is the order
        /// the scripts appear in the list below, with the chat procedure first.
        /// </summary>
        public static IEnumerable<string> CommandSequenceStatements => commandSequenceStatements.Value;

        /// <summary>
        /// Lazy with its default thread-safe mode builds the list once, on the first read of
        /// CommandSequenceStatements. Referring to the constants declared further down is fine
        /// because const values are fixed at compile time.
        /// </summary>
        private static readonly Lazy<IList<string>> commandSequenceStatements = new(
            () =>
            {
                // A procedure constant that is not added here is not part of the sequence, even
                // though it stays public and can still be read directly.
                var commandSequenceStatements = new List<string>
                {
                    // ++++ SP GET_CHATBOT_RESPONSE ++++
                    GetChatResponse,

                    GetCurrentRegionDetails
                };
                // The cached list is returned, so every read of CommandSequenceStatements yields
                // this same instance.
                return commandSequenceStatements;
            });

        //Get Chatbot Response
        public const string GetChatResponse = @"CREATE OR REPLACE PROCEDURE ""GET_CHATBOT_RESPONSE""(""AI_MODEL"" VARCHAR, ""QUESTION"" VARCHAR, ""EXECUTION_ID"" VARCHAR)
RETURNS VARCHAR
LANGUAGE SQL
COMMENT='user-defined procedure'
EXECUTE AS CALLER
AS $$
DECLARE
    generated_sql STRING;
    generated_sql_make_sense STRING;
    yes_no_answer STRING;
    context STRING;
    report_context STRING;
    prompt STRING;
    query_result STRING;
    row_count INTEGER;
    final_prompt STRING;
    final_answer STRING;
BEGIN
    -- Step 1: Get the relevant context for the question

    SELECT LISTAGG(documentation_text, '\n---\n') INTO :context
    FROM (
        SELECT documentation_text
        FROM documentation_metadata
        ORDER BY VECTOR_COSINE_SIMILARITY(
            embedding,
            SNOWFLAKE.CORTEX.EMBED_TEXT_768('e5-base-v2', :question)
        ) DESC
        LIMIT 3
    );

    -- Step 2: Create the first prompt based on the searched documentation as context to generate SQL query to answer the question
    prompt := 'Context: ' || :context ||
                  '. Based ONLY on the context, write a single Snowflake SQL query using this executionid ' || :execution_id || ' as a condition to answer this question. Do not explain and do not wrap the query in sql code block. Question: ' ||
                  :question;

    -- Step 3: Call Cortex to get the SQL query
    SELECT SNOWFLAKE.CORTEX.COMPLETE(:ai_model, :prompt) INTO :generated_sql;

    -- Step 4: Create prompt to check if the generated SQL query makes sense
    prompt := 'Generated SQL: ' || :generated_sql ||
                  '. Based on the question made by the user does the given generated sql query answers the question? Do not explain and give a yes or no answer. Question: ' ||
                  :question;

    -- Step 5: Call Cortex to check if the generated SQL query makes sense
    SELECT SNOWFLAKE.CORTEX.COMPLETE(:ai_model, :prompt) INTO :generated_sql_make_sense;

    -- Step 6 Check if the generated SQL query answers the question
    IF (STARTSWITH(LOWER(TRIM(:generated_sql_make_sense)), 'no')) THEN
        -- Step 6.1: Get the report context from the detailed report
        SELECT report_text INTO :report_context FROM DetailedReports WHERE execution_id = :execution_id;

        -- Step 6.2: Create the prompt to answer the question using the report context
        prompt := 'Context: ' || :report_context ||
        '. The answer for the question: ""' || :question || '"" is not found in the context/assessment information. We will answer the question: '|| :question || ' using the given context. Formulate a friendly, direct response in a single sentence and do not offer to help';

        -- Step 6.3: Call Cortex to get the final answer
        SELECT SNOWFLAKE.CORTEX.COMPLETE(:ai_model, :prompt) INTO :final_answer;

        -- Step 6.4: Check if the answer based on the report context answers the question
        prompt := 'Final answer: ' || :final_answer ||
                  '. Was the question answered? Do not explain and give a yes or no answer. Question: ' ||
                  :question;

        -- Step 6.5: Call Cortex to check if the answer based on the report context answers the question
        SELECT SNOWFLAKE.CORTEX.COMPLETE(:ai_model, :prompt) INTO :yes_no_answer;

        -- Step 6.6: If the answer based on the report context does not answer the question, answer the question using cortex as a general answer
        IF (STARTSWITH(LOWER(TRIM(:yes_no_answer)), 'no')) THEN
            prompt := 'No answer was found with the given context/assessment information. Now the question: '|| :question || ' needs to be answered as a general answer without no context or assessment information. Formulate a friendly, direct response in a single sentence and do not offer to help';
            SELECT SNOWFLAKE.CORTEX.COMPLETE(:ai_model, :prompt) INTO :final_answer;
        END IF;

        -- Step 6.7: Return the final answer
        RETURN :final_answer;
    END IF;

    -- Step 7: Execute the generated SQL and process the results
    EXECUTE IMMEDIATE :generated_sql;

    -- Step 8: Store the result in a temporary table for reuse
    CREATE OR REPLACE TEMPORARY TABLE temp_result AS
    SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()));

    -- Step 9: Get row count from last query
    SELECT COUNT(*) INTO :row_count
    FROM temp_result;

    -- Step 10: Check if the query returned exactly one result
    IF (:row_count = 1) THEN
        -- Step 10.1: The query returned exactly one result
        SELECT $1 INTO :query_result
        FROM temp_result;

    ELSEIF (:row_count > 1) THEN
        -- Step 10.2: The query returned multiple results; aggregate them 3
        SELECT '['||LISTAGG(T.$1, ',') || ']'
        INTO :query_result
        FROM (SELECT OBJECT_CONSTRUCT(*)::TEXT AS json_row FROM temp_result) as T;

    ELSE -- Step 10.3: row_count is 0
        RETURN 'I could not find any data that matched your request.';
    END IF;

    -- Step 11: Check if query_result is empty or null
    IF (:query_result IS NULL OR TRIM(:query_result) = '' OR :query_result = '[]') THEN
        RETURN 'I found matching records but the data values were empty. Please check if the assessment data was properly uploaded.';
    END IF;

    -- Step 12: Create a second prompt to format the answer into a sentence
    final_prompt := 'Based on the user question ""' || :question || '"" and the data result ""' || :query_result || '"", formulate a friendly, direct response in a single sentence and do not offer to help.';

    -- Step 13: Call Cortex again to get the final sentence
    SELECT SNOWFLAKE.CORTEX.COMPLETE(:ai_model, :final_prompt) INTO :final_answer;

    -- Step 14: Ensure we don't return empty
    IF (:final_answer IS NULL OR TRIM(:final_answer) = '') THEN
        RETURN 'I found the data but could not formulate a response. Raw result: ' || :query_result;
    END IF;

    -- Step 15: Return the human-readable sentence
    RETURN :final_answer;
END;
$$;";

        // Current Region Details
        public const string GetCurrentRegionDetails = @"-- 1. Create the Stored Procedure
CREATE OR REPLACE PROCEDURE GET_CURRENT_REGION_DETAILS()
RETURNS TABLE (
    CLOUD_PROVIDER VARCHAR,
    CLOUD_REGION_NAME VARCHAR,
    CLOUD_REGION_DISPLAY_NAME VARCHAR
)
LANGUAGE SQL
AS
$$
DECLARE
    -- Variable to hold the result set of the dynamic query
    res RESULTSET;
BEGIN
    -- Step 1: Execute SHOW REGIONS to populate the temporary result set cache.
    -- This statement's ID is captured by LAST_QUERY_ID() in the next step.
    EXECUTE IMMEDIATE 'SHOW REGIONS';

    -- Step 2: Query the result set from the previous command (SHOW REGIONS).
    -- We filter this result set to only include the row where the
    -- ""snowflake_region"" matches the output of CURRENT_REGION().
    res := (
        SELECT
            ""cloud"" AS CLOUD_PROVIDER,
            ""region"" AS CLOUD_REGION_NAME,
            ""display_name"" AS CLOUD_REGION_DISPLAY_NAME
        FROM
            TABLE(RESULT_SCAN(LAST_QUERY_ID()))
        WHERE
            ""snowflake_region"" = (SELECT CURRENT_REGION())
    );

    -- Step 3: Return the filtered result set as a table.
    RETURN TABLE(res);
END;
$$;";
    }
}
