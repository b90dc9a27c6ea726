/*
 * Loads a project XML file and builds a Project summary from it: name and directory from the path,
 * ProductVersion and Database/Name from children of the root, and the protection level from a
 * manifest nested under DeploymentModelSpecificContent. It also counts the PackageMetaData entries
 * in the manifest namespace that carry a Name and stores that count as text under the PackageCount
 * key of Project.Properties. The package entries are gathered only for that count and are not kept
 * on the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;

namespace Miberia.Snow.SSISInventory.Parsers;

public class ProjectParser : BaseParser
{
    private class PackageInfo
    {
        public string Name { get; set; }
    }

    public Project Parse(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            // Unlike the other failures here, a null or empty path is thrown without being added
            // to ErrorMessages.
            throw new ArgumentException("File path cannot be null or empty", nameof(filePath));
        }

        if (!File.Exists(filePath))
        {
            var errorMessage = $"Project file not found: {filePath}";
            ErrorMessages.Add(errorMessage);
            throw new FileNotFoundException(errorMessage, filePath);
        }

        try
        {
            var doc = XDocument.Load(filePath);
            var projectElement = doc.Root;
            
            if (projectElement == null)
            {
                var errorMessage = "Invalid DTPROJ file format: root element not found";
                ErrorMessages.Add(errorMessage);
                throw new InvalidOperationException(errorMessage);
            }

            var project = CreateProject(filePath, doc, projectElement);
            ParseDatabaseInformation(projectElement, project);
            
            // Get package references and update count
            var packageReferences = FindPackageReferencesInProject(projectElement);
            project.Properties["PackageCount"] = packageReferences.Count.ToString();
            
            return project;
        }
        catch (Exception ex) when (!(ex is ArgumentException || ex is FileNotFoundException || ex is InvalidOperationException))
        {
            // The three exception types raised deliberately pass through unchanged; anything else,
            // such as malformed XML, is recorded and rethrown wrapped.
            var errorMessage = $"Error parsing project file: {ex.Message}";
            ErrorMessages.Add(errorMessage);
            throw new InvalidOperationException(errorMessage, ex);
        }
    }

    private Project CreateProject(string filePath, XDocument doc, XElement projectElement)
    {
        return new Project
        {
            FilePath = filePath,
            Name = Path.GetFileNameWithoutExtension(filePath),
            ProjectDirectory = Path.GetDirectoryName(filePath),
            Document = doc,
            ProductVersion = GetProjectProperty(projectElement, "ProductVersion"),
            ProtectionLevel = GetProtectionLevel(projectElement)
        };
    }

    private void ParseDatabaseInformation(XElement projectElement, Project project)
    {
        var databaseElement = projectElement.Element("Database");
        if (databaseElement != null)
        {
            project.DatabaseName = databaseElement.Element("Name")?.Value;
        }
    }

    private string GetProjectProperty(XElement projectElement, string propertyName)
    {
        // A missing element gives an empty string rather than null, so ProductVersion is never
        // null.
        return projectElement.Element(propertyName)?.Value ?? string.Empty;
    }

    private string GetProtectionLevel(XElement projectElement)
    {
        var protectionElement = projectElement
            .Element("DeploymentModelSpecificContent")?
            .Element("Manifest")?
            .Element(XName.Get("Project", "www.microsoft.com/SqlServer/SSIS"));
            
        // A break anywhere on the path DeploymentModelSpecificContent, Manifest, Project, or a
        // missing ProtectionLevel attribute, gives an empty string.
        return protectionElement?
            .Attribute(XName.Get("ProtectionLevel", "www.microsoft.com/SqlServer/SSIS"))?.Value ?? string.Empty;
    }

    private List<PackageInfo> FindPackageReferencesInProject(XElement projectElement)
    {
        var packages = new List<PackageInfo>();
        
        // Descendants searches the whole tree, so entries at any depth count and two entries with
        // the same name count twice; three PackageMetaData elements, one without a Name, give a
        // PackageCount of "2".
        foreach (var packageMetaData in projectElement.Descendants(XName.Get("PackageMetaData", "www.microsoft.com/SqlServer/SSIS")))
        {
            var packageInfo = ParsePackageInfo(packageMetaData);
            if (packageInfo != null)
            {
                packages.Add(packageInfo);
            }
        }

        return packages;
    }

    private PackageInfo ParsePackageInfo(XElement packageInfoElement)
    {
        var packageName = packageInfoElement.Attribute(XName.Get("Name", "www.microsoft.com/SqlServer/SSIS"))?.Value;
        if (string.IsNullOrEmpty(packageName))
            return null;

        return new PackageInfo
        {
            Name = packageName
        };
    }
}
