namespace Snowflake.Chatbot.constants
{
    /// <summary>
    /// SQL statements for updating documentation metadata table embeddings.
    /// These statements are used to generate embeddings for documentation content
    /// that can be used for similarity search and retrieval.
    /// </summary>
    public class TableDocumentationMetadataUpdateStatements
    {
        /// <summary>
        /// SQL statement to generate embeddings for documentation_metadata table.
        /// Updates records where embedding is null by generating embeddings from documentation_text
        /// using the Cortex EMBED_TEXT_768 function with the e5-base-v2 model.
        /// </summary>
        public const string Embedding = "  UPDATE documentation_metadata\nSET embedding = SNOWFLAKE.CORTEX.EMBED_TEXT_768('e5-base-v2', documentation_text)\nWHERE embedding IS NULL;";
    }
}
