#nullable enable

using System.Collections.Generic;

namespace Miberia.Snow.Common;

public interface IObjectTaggingContext
{
    /// <summary>
    /// Maps a key to a list of comment values.
    /// </summary>
    IReadOnlyDictionary<string, IList<string>> AdditionalComments { get; set; }

    /// <summary>
    /// Likely mirrors ListExtensions.TryAddComment: false means the value was not added.
    /// </summary>
    bool TryAddComment(string key, string value);

    /// <summary>
    /// Determines whether the dynamic SQL tag <c>EntireConstruct</c> should be added to the generated output
    /// for this Dynamic SQL usage.
    /// <para>
    /// The default implementation returns <see langword="false"/>; implementing contexts may override it.
    /// </para>
    /// </summary>
    bool ShouldObjectBeTagged() => false;
}
