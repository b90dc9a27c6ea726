using System.Xml.Linq;

namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

/// <summary>
/// Provides helper methods for working with XML properties in SSIS package components
/// </summary>
public static class XmlPropertyHelper
{
    /// <summary>
    /// Gets a property element from a parent element by property name
    /// </summary>
    /// <param name="element">The parent element containing properties</param>
    /// <param name="propertyName">The name of the property to find</param>
    /// <returns>The property element or null if not found</returns>
    public static XElement? GetPropertyByName(XElement element, string propertyName)
    {
        // Checked even though the parameter is non-nullable, so a null from a caller returns null
        // rather than throwing.
        if (element == null)
            return null;
            
        // Name matching is case-sensitive and returns the first match when names repeat.
        return element.Elements("property")
            .FirstOrDefault(p => p.Attribute("name")?.Value == propertyName);
    }
    
    /// <summary>
    /// Gets the value of a property by name
    /// </summary>
    /// <param name="element">The parent element containing properties</param>
    /// <param name="propertyName">The name of the property</param>
    /// <param name="defaultValue">Default value to return if property is not found</param>
    /// <returns>The property value or default value if not found</returns>
    public static string? GetPropertyValue(XElement element, string propertyName, string? defaultValue = null)
    {
        // A property present with an empty value returns "", not the default; the default applies
        // only when the element is missing.
        var property = GetPropertyByName(element, propertyName);
        return property?.Value ?? defaultValue;
    }
    
    /// <summary>
    /// Gets an attribute value from an element and handles default values if attribute does not exist
    /// </summary>
    /// <param name="element">The element to check for the attribute</param>
    /// <param name="attributeName">The name of the attribute to get</param>
    /// <param name="defaultResult">The default value to return if the attribute does not exist</param>
    /// <returns>The attribute value or the default value</returns>
    public static string GetAttributeValue(this XElement element, XName attributeName, string defaultResult = "")
    {
        // Returns "" by default, so a missing attribute and an empty one look alike.
        return element.Attribute(attributeName)?.Value ?? defaultResult;
    }
}
