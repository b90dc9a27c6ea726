/*
 * Supplies the JSON-specific lookup table that the TemplateReader base class builds from Setup.
 * Each category name is mapped to the JsonConstants kind numbers listed under it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Json.AST;

[ExcludeFromCodeCoverage]
public class JsonTemplateReader : TemplateReader
{
    /// <summary>
    /// The dictionary is created anew on every call and returned to the caller.
    /// </summary>
    protected override Dictionary<string, int[]> Setup()
    {
        Dictionary<string, int[]> spaceOutField = new Dictionary<string, int[]>();
        spaceOutField.Add("Atom", new int[]
        {
      JsonConstants.Punctuator,
      JsonConstants.Comma,
      JsonConstants.Keyword,
      JsonConstants.Literal,
      JsonConstants.Number,
      JsonConstants.String
        });
        spaceOutField.Add("Punctuator", new int[]
        {
      JsonConstants.Comma
        });
        // Lists all seven value element kinds, from Array through TrueElement.
        spaceOutField.Add("Element", new int[]
        {
      JsonConstants.Array,
      JsonConstants.FalseElement,
      JsonConstants.NullElement,
      JsonConstants.NumberElement,
      JsonConstants.Object,
      JsonConstants.StringElement,
      JsonConstants.TrueElement
        });
        // Holds every kind listed under Element, plus Elements, Document, Member and Members.
        spaceOutField.Add("Compound", new int[]
        {
      JsonConstants.Array,
      JsonConstants.Elements,
      JsonConstants.FalseElement,
      JsonConstants.NullElement,
      JsonConstants.NumberElement,
      JsonConstants.Object,
      JsonConstants.StringElement,
      JsonConstants.TrueElement,
      JsonConstants.Document,
      JsonConstants.Member,
      JsonConstants.Members
        });
        return spaceOutField;
    }
}
