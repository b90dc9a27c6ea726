namespace Snowflake.Chatbot.constants
{
    /// <summary>
    /// Constants for AI model names supported by the Chatbot utility.
    /// </summary>
    public static class ModelNames
    {
        /// <summary>
        /// Claude 3.5 Sonnet model name.
        /// </summary>
        public const string Claude35Sonnet = "claude-3-5-sonnet";
        
        /// <summary>
        /// Deepseek R1 model name.
        /// </summary>
        public const string DeepseekR1 = "deepseek-r1";
        
        /// <summary>
        /// Llama 3.1 8B model name.
        /// </summary>
        public const string Llama31_8b = "llama3.1-8b";
        
        /// <summary>
        /// Llama 3.1 70B model name.
        /// </summary>
        public const string Llama31_70b = "llama3.1-70b";
        
        /// <summary>
        /// Llama 3.1 405B model name.
        /// </summary>
        public const string Llama31_405b = "llama3.1-405b";
        
        /// <summary>
        /// Llama 3.3 70B model name.
        /// </summary>
        public const string Llama33_70b = "llama3.3-70b";
        
        /// <summary>
        /// Llama 4 Maverick model name.
        /// </summary>
        public const string Llama4Maverick = "llama4-maverick";
        
        /// <summary>
        /// Llama 4 Scout model name.
        /// </summary>
        public const string Llama4Scout = "llama4-scout";
        
        /// <summary>
        /// Snowflake Llama 3.1 405B model name.
        /// </summary>
        public const string SnowflakeLlama31_405b = "snowflake-llama-3.1-405b";
        
        /// <summary>
        /// Snowflake Llama 3.3 70B model name.
        /// </summary>
        public const string SnowflakeLlama33_70b = "snowflake-llama-3.3-70b";
        
        /// <summary>
        /// Snowflake Arctic model name.
        /// </summary>
        public const string SnowflakeArctic = "snowflake-arctic";
        
        /// <summary>
        /// Mistral Large 2 model name.
        /// </summary>
        public const string MistralLarge2 = "mistral-large2";
        
        /// <summary>
        /// Mixtral 8x7B model name.
        /// </summary>
        public const string Mixtral8x7b = "mixtral-8x7b";
        
        /// <summary>
        /// Mistral 7B model name.
        /// </summary>
        public const string Mistral7b = "mistral-7b";
        
        /// <summary>
        /// OpenAI GPT 4.1 model name.
        /// </summary>
        public const string OpenAIGpt41 = "openai-gpt-4.1";
    }
}
