namespace Miberia.Snow.Common.Utils.UdfsEntities;

using System.Collections.Generic;

/// <summary>
/// Definition of a language UdfHelper.
/// </summary>
public abstract class LanguageUdf
{
    /// <summary>
    /// Gets the Language.
    /// </summary>
    /// <value>
    /// The Language.
    /// </value>
    public abstract string Language { get; }

    /// <summary>
    /// Gets the Helpers.
    /// </summary>
    /// <value>
    /// The Helpers.
    /// </value>
    public abstract List<UdfHelper> Helpers { get; }

    /// <summary>
    /// Gets mappings for UdfHelpers.
    /// </summary>
    /// <value>
    /// The mapping to Udfs.
    /// </value>
    public Dictionary<string, UdfHelper> Mappings
    {
        // Builds a fresh dictionary on every read, so callers should cache it rather than read it
        // repeatedly in a loop.
        get
        {
            var mappings = new Dictionary<string, UdfHelper>();

            foreach (var helper in this.Helpers)
            {
                // Replace removes every occurrence of "_UDF" and "_UDP", not just a trailing one.
                // If two helpers map to the same key, the later one in Helpers wins.
                var key = helper.UdfName.Replace("_UDF", string.Empty).Replace("_UDP", string.Empty);
                mappings[key] = helper;
            }

            return mappings;
        }
    }
}
