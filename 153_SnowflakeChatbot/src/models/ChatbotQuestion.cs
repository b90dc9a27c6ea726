/*
 * Carries one askQuestion request: the question text, the execution id, the model and the
 * connection id. Required.Always makes JSON deserialization fail when any of these is missing or
 * null.
 */
using Newtonsoft.Json;
using System;
using Snowflake.Chatbot.enums;

namespace Snowflake.Chatbot.models;
[Serializable]
public class ChatbotQuestion
{
    [JsonProperty(PropertyName = "question", Required = Required.Always)]
    public required string Question { get; set; }

    [JsonProperty(PropertyName = "executionId", Required = Required.Always)]
    public required string ExecutionId { get; set; }

    [JsonProperty(PropertyName = "model", Required = Required.Always)]
    public required ChatbotModel Model { get; set; }

    [JsonProperty(PropertyName = "connectionId", Required = Required.Always)]
    public required Guid ConnectionId { get; set; }
}
