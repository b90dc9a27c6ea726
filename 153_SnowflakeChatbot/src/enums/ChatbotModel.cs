using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Snowflake.Chatbot.enums
{
    /// <summary>
    /// Enumeration representing the available ChatBot AI model types.
    /// Each model has AI-specific capabilities, pricing, and performance characteristics optimized for different database analysis and SQL conversion scenarios.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChatbotModel
    {


        /// <summary>
        /// Claude 4 Opus model - most capable model in the Claude 4 family for complex tasks.
        /// </summary>
        [EnumMember(Value = "claude-4-opus")]
        Claude4Opus,
        

        /// <summary>
        /// Claude 4 Sonnet model - balanced capability model in the Claude 4 family.
        /// </summary>
        [EnumMember(Value = "claude-4-sonnet")]
        Claude4Sonnet,
        

        /// <summary>
        /// Claude 3.7 Sonnet model - balanced capability model in the Claude 3.7 family.
        /// </summary>
        [EnumMember(Value = "claude-3-7-sonnet")]
        Claude37Sonnet,
        

        /// <summary>
        /// Claude 3.5 Sonnet model - high performance model for complex database analysis and SQL conversion.
        /// </summary>
        [EnumMember(Value = "claude-3-5-sonnet")]
        Claude35Sonnet,
        

        /// <summary>
        /// Deepseek R1 model - reasoning-capable model optimized for database schema analysis and SQL generation.
        /// </summary>
        [EnumMember(Value = "deepseek-r1")]
        DeepseekR1,
        

        /// <summary>
        /// Google Gemma 7B model - efficient model for database analysis and SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "gemma-7b")]
        Gemma7b,
        

        /// <summary>
        /// Jamba 1.5 Mini model - compact model for general database chat and analysis purposes.
        /// </summary>
        [EnumMember(Value = "jamba-1.5-mini")]
        Jamba15Mini,
        

        /// <summary>
        /// Jamba 1.5 Large model - larger model with enhanced capabilities for complex database discussions.
        /// </summary>
        [EnumMember(Value = "jamba-1.5-large")]
        Jamba15Large,
        

        /// <summary>
        /// Jamba Instruct model - instruction-following model optimized for database analysis and SQL conversion.
        /// </summary>
        [EnumMember(Value = "jamba-instruct")]
        JambaInstruct,
        

        /// <summary>
        /// Llama 2 70B Chat model - advanced conversational model for database discussions and analysis.
        /// </summary>
        [EnumMember(Value = "llama2-70b-chat")]
        Llama270bChat,
        

        /// <summary>
        /// Llama 3 8B model - foundation model for database schema analysis and basic SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "llama3-8b")]
        Llama38b,
        

        /// <summary>
        /// Llama 3 70B model - mid-size model with improved database analysis capabilities.
        /// </summary>
        [EnumMember(Value = "llama3-70b")]
        Llama370b,
        

        /// <summary>
        /// Llama 3.1 8B model - advanced base model for database analysis and SQL conversion with enhanced capabilities.
        /// </summary>
        [EnumMember(Value = "llama3.1-8b")]
        Llama31_8b,
        

        /// <summary>
        /// Llama 3.1 70B model - high-performance model for complex database analysis and SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "llama3.1-70b")]
        Llama31_70b,
        

        /// <summary>
        /// Llama 3.1 405B model - largest model for most complex database analysis and intricate SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "llama3.1-405b")]
        Llama31_405b,
        

        /// <summary>
        /// Llama 3.2 1B model - compact model for basic database analysis and simple SQL conversion.
        /// </summary>
        [EnumMember(Value = "llama3.2-1b")]
        Llama32_1b,
        

        /// <summary>
        /// Llama 3.2 3B model - small model for moderate database analysis and basic SQL conversion capabilities.
        /// </summary>
        [EnumMember(Value = "llama3.2-3b")]
        Llama32_3b,
        

        /// <summary>
        /// Llama 3.3 70B model - advanced model with superior database schema analysis and SQL conversion capabilities.
        /// </summary>
        [EnumMember(Value = "llama3.3-70b")]
        Llama33_70b,
        

        /// <summary>
        /// Llama 4 Maverick model - advanced model with enhanced database analysis and SQL conversion capabilities.
        /// </summary>
        [EnumMember(Value = "llama4-maverick")]
        Llama4Maverick,
        

        /// <summary>
        /// Llama 4 Scout model - specialized model for database exploration and analysis tasks.
        /// </summary>
        [EnumMember(Value = "llama4-scout")]
        Llama4Scout,
        

        /// <summary>
        /// Mistral Large model - enterprise-grade model for complex database analysis and SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "mistral-large")]
        MistralLarge,
        

        /// <summary>
        /// Mistral Large 2 model - enhanced enterprise model with superior database chat and analysis capabilities.
        /// </summary>
        [EnumMember(Value = "mistral-large2")]
        MistralLarge2,
        

        /// <summary>
        /// Mistral 7B model - lightweight model for basic database analysis and SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "mistral-7b")]
        Mistral7b,
        

        /// <summary>
        /// Mixtral 8x7B model - mixture-of-experts model for database schema analysis and SQL conversion.
        /// </summary>
        [EnumMember(Value = "mixtral-8x7b")]
        Mixtral8x7b,
        

        /// <summary>
        /// OpenAI GPT-4.1 model - advanced model with strong database analysis and SQL conversion capabilities.
        /// </summary>
        [EnumMember(Value = "openai-gpt-4.1")]
        OpenAIGpt41,
        

        /// <summary>
        /// OpenAI GPT-O4 Mini model - efficient reasoning model optimized for quick database analysis and SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "openai-o4-mini")]
        OpenAIO4Mini,
        

        /// <summary>
        /// Reka Core model - core reasoning model for balanced database analysis and SQL conversion performance.
        /// </summary>
        [EnumMember(Value = "reka-core")]
        RekaCore,
        

        /// <summary>
        /// Reka Flash model - fast processing model optimized for quick database chat and basic analysis tasks.
        /// </summary>
        [EnumMember(Value = "reka-flash")]
        RekaFlash,
        

        /// <summary>
        /// Snowflake Arctic model - specialized model optimized for Snowflake database analysis and SQL conversion tasks.
        /// </summary>
        [EnumMember(Value = "snowflake-arctic")]
        SnowflakeArctic,
        

        /// <summary>
        /// Snowflake Llama 3.1 405B model - Snowflake-optimized version of Llama 3.1 405B for database analysis and SQL conversion.
        /// </summary>
        [EnumMember(Value = "snowflake-llama-3.1-405b")]
        SnowflakeLlama31_405b,
        

        /// <summary>
        /// Snowflake Llama 3.3 70B model - Snowflake-optimized version of Llama 3.3 70B for balanced database analysis and SQL conversion performance.
        /// </summary>
        [EnumMember(Value = "snowflake-llama-3.3-70b")]
        SnowflakeLlama33_70b,
    }
}
