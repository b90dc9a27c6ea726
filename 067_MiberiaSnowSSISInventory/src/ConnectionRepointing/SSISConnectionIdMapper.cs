using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

/// <summary>
/// Generates and maintains a mapping between SSIS refId values (for example, Package\OLE_DST_ST)
/// and the corresponding connection GUID values (DTSID) used in the package XML.
/// This mapping is required so that OLE DB components can be replaced with ODBC equivalents
/// while preserving the original connection references.
/// </summary>
public class SSISConnectionIdMapper
{
	/// <summary>
	/// Keyed by package document and refId, so the same refId in two packages keeps each package's
	/// own GUID.
	/// </summary>
	private readonly Dictionary<(XDocument?, string), string> refIdToGuidMap = [];
	/// <summary>
	/// Connection managers and their DTSID/refId attributes are matched only in this namespace;
	/// unprefixed attributes are not found.
	/// </summary>
	private readonly XNamespace sqlServerDts = "www.microsoft.com/SqlServer/Dts";

	/// <summary>
	/// Initializes the mapping by scanning all packages for connection manager elements.
	/// Creates mappings between refIds and their corresponding GUIDs.
	/// </summary>
	/// <param name="packages">The collection of packages to scan for connections</param>
	public void Initialize(IEnumerable<Package> packages)
	{
		// Process all packages
		foreach (var package in packages)
		{
			// Find all connection managers in this package
			foreach (var element in package.Document.Descendants(sqlServerDts + "ConnectionManager").ToList())
			{
				// Get the connection manager GUID (DTSID)
				string? guid = element.Attribute(sqlServerDts + "DTSID")?.Value;
				
				// Get the refId
				string? refId = element.Attribute(sqlServerDts + "refId")?.Value;
				
				// Skip if either is missing
				if (string.IsNullOrEmpty(guid) || string.IsNullOrEmpty(refId))
					continue;
				
				// Store the mapping from refId to GUID
				refIdToGuidMap[(package.Document, refId)] = guid;
			}
		}
	}

	/// <summary>
	/// Gets the GUID for a given refId within the given package document
	/// </summary>
	/// <param name="document">The package document the refId is used in</param>
	/// <param name="refId">The refId to look up</param>
	/// <returns>The corresponding GUID or the refId itself if not found</returns>
	public string GetGuidFromRefId(XDocument? document, string refId) => refIdToGuidMap.GetValueOrDefault((document, refId), refId);
}
