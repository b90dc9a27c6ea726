namespace Snowflake.SnowConvert.Json.AST;

/// <summary>
/// General interface for Json atoms (the terminals: keywords, literals, punctuators), the
/// counterpart of <see cref="IJsonCompound"/>; JsonCompound.GetLine asks the first atom of a node
/// for its line.
/// </summary>
public interface IJsonAtom : IJson
{
}
