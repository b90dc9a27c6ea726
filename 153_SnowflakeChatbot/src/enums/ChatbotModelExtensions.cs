/*
 * Extension method that turns a ChatbotModel value into a lowercase, hyphenated model identifier
 * string; for example, Claude35Sonnet becomes "claude-3-5-sonnet". C# member names cannot contain
 * dots, so versions with dots are written with underscores: Llama31_8b maps to "llama3.1-8b".
 */
namespace Snowflake.Chatbot.enums;

/// <summary>
/// Chatbot Model Helpers for enums
/// </summary>
public static class ChatbotModelExtensions
{
    /// <summary>
    /// Return model name representation in string
    /// </summary>
    /// <param name="model">ChatbotModel enum</param>
    /// <returns>Model string</returns>
    public static string ToModelString(this ChatbotModel model)
    {
        // The switch expression returns the string of the first arm that matches. Any value with
        // no arm falls to the discard and returns model.ToString(). A member without an arm
        // therefore comes back as its mixed-case C# name; a member named Foo would give "Foo"
        // rather than a hyphenated identifier. A newly added enum member needs its own arm here to
        // get its identifier string.
        return model switch
        {
            // Anthropic Models
            ChatbotModel.Claude4Opus => "claude-4-opus",
            ChatbotModel.Claude4Sonnet => "claude-4-sonnet",
            ChatbotModel.Claude37Sonnet => "claude-3-7-sonnet",
            ChatbotModel.Claude35Sonnet => "claude-3-5-sonnet",
            
            // DeepSeek Models
            ChatbotModel.DeepseekR1 => "deepseek-r1",
            
            // Google Models
            ChatbotModel.Gemma7b => "gemma-7b",
            
            // AI21 Models
            ChatbotModel.Jamba15Mini => "jamba-1.5-mini",
            ChatbotModel.Jamba15Large => "jamba-1.5-large",
            ChatbotModel.JambaInstruct => "jamba-instruct",
            
            
            // Meta Models
            ChatbotModel.Llama270bChat => "llama2-70b-chat",
            ChatbotModel.Llama38b => "llama3-8b",
            ChatbotModel.Llama370b => "llama3-70b",
            ChatbotModel.Llama31_8b => "llama3.1-8b",
            ChatbotModel.Llama31_70b => "llama3.1-70b",
            ChatbotModel.Llama31_405b => "llama3.1-405b",
            ChatbotModel.Llama32_1b => "llama3.2-1b",
            ChatbotModel.Llama32_3b => "llama3.2-3b",
            ChatbotModel.Llama33_70b => "llama3.3-70b",
            ChatbotModel.Llama4Maverick => "llama4-maverick",
            ChatbotModel.Llama4Scout => "llama4-scout",
            
            // Mistral Models
            ChatbotModel.MistralLarge => "mistral-large",
            ChatbotModel.MistralLarge2 => "mistral-large2",
            ChatbotModel.Mistral7b => "mistral-7b",
            ChatbotModel.Mixtral8x7b => "mixtral-8x7b",
            
            // OpenAI Models
            ChatbotModel.OpenAIGpt41 => "openai-gpt-4.1",
            ChatbotModel.OpenAIO4Mini => "openai-o4-mini",
            
            // Reka Models
            ChatbotModel.RekaCore => "reka-core",
            ChatbotModel.RekaFlash => "reka-flash",
            
            // Snowflake Models
            ChatbotModel.SnowflakeArctic => "snowflake-arctic",
            ChatbotModel.SnowflakeLlama31_405b => "snowflake-llama-3.1-405b",
            ChatbotModel.SnowflakeLlama33_70b => "snowflake-llama-3.3-70b",
            
            _ => model.ToString()
        };
    }
}
