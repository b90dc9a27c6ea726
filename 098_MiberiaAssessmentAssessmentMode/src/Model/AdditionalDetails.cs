/*
 * Keeps string pairs in a dictionary and records in Keys the order in which each key was first
 * added, so Values and the serializer walk the pairs in that order. The serializer is exported
 * through MEF as an ISerializerDelegate. It writes a count followed by each key and value string,
 * and reads them back through Add, which rebuilds the same order.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Assessment.AssessmentMode.Model;

public class AdditionalDetails
{
    private Dictionary<string, string> Dictionary { get; set; } = new();
    public List<string> Keys { get; set; } = new();

    /// <summary>
    /// Adding a key that already exists replaces its value without appending it to Keys again, so
    /// each key appears in Keys once, at the position of its first Add.
    /// </summary>
    public void Add(string key, string value)
    {
        if (!Dictionary.ContainsKey(key))
        {
            Keys.Add(key);
            Dictionary.Add(key, value);
        }
        else
        {
            Dictionary[key] = value;
        }
    }

    public string this[string i] { get => Dictionary[i]; set => Dictionary[i] = value; }
    /// <summary>
    /// Returns the underlying dictionary itself rather than a new one; a null AdditionalDetails
    /// converts to null.
    /// </summary>
    public static implicit operator Dictionary<string, string>(AdditionalDetails details) { return details?.Dictionary!; }

    [Export(typeof(ISerializerDelegate))]
    static readonly ISerializerDelegate AdditionalDetailsSerializer =
        new ObjectSerializer<AdditionalDetails>(
            623123456654321326,
            (details, context) =>
            {
                context.Writer.Write(details.Keys.Count);
                foreach (var key in details.Keys)
                {
                    context.Writer.Write(key);
                    context.Writer.Write(details[key]);
                }
            },
            (context) =>
            {
                var details = new AdditionalDetails();
                int count = context.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    var key = context.Reader.ReadString();
                    var value = context.Reader.ReadString();
                    details.Add(key, value);
                }
                return details;
            }
        );

    /// <summary>
    /// Yields values in Keys order; for example, Add("b", "1") followed by Add("a", "2") yields "1"
    /// and then "2".
    /// </summary>
    public IEnumerable<string> Values
    {
        get
        {
            foreach (var key in Keys)
                yield return Dictionary[key];
        }
    }

    public bool TryGetValue(string key, out string value)
    {
        return Dictionary.TryGetValue(key, out value!);
    }
}
