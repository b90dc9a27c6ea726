/*
 * Identifies an inventory item by element, project, file and an ordered attribute list. It has
 * value equality so it can serve as a dictionary or set key. Equals and GetHashCode compare the
 * attributes position by position, so keys that compare equal also hash alike.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class InventoryKey
{
    #region Ctors

    public InventoryKey(string element, string projectId, string fileId, params string[] attributes)
    {
        Element = element;
        ProjectId = projectId;
        FileId = fileId;
        Attributes = attributes;
    }

    #endregion

    #region Fields

    private string[] attributes;

    #endregion

    #region Properties

    public string Element { get; }
    public string ProjectId { get; }
    public string FileId { get; }

    public string[] Attributes
    {
        get
        {
            return attributes;
        }

        private set
        {
            // A null array is stored as a one-element array holding null. So Attributes is never
            // null, and Count and Length work without checks.
            if (value != null)
            {
                attributes = value;
            }
            else
            {
                attributes = new string[] { null };
            }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Two keys are equal when all three IDs match and the attributes match pairwise in order, with
    /// null equal to null. So a key built with null attributes equals one built with { null }.
    /// </summary>
    public override bool Equals(object obj)
    {
        var key = obj as InventoryKey;

        if (obj == this)
        {
            return true;
        }
        else if (key != null && key.Element.Equals(Element) && key.ProjectId.Equals(ProjectId) && key.FileId.Equals(FileId)
            && key.Attributes.Count().Equals(Attributes.Count()))
        {
            foreach (var a in key.Attributes.Zip(Attributes, (p, q) => new { FirstAtt = p, SecondAtt = q }))
            {
                if (!string.Equals(a.FirstAtt, a.SecondAtt))
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Each field is folded in with a multiplier; int arithmetic wraps on overflow in the
        // default unchecked context. The attribute count is mixed in with 17, and null attributes
        // add nothing beyond that count.
        var hash = 13;
        hash = (hash * 7) + Element.GetHashCode();
        hash = (hash * 7) + ProjectId.GetHashCode();
        hash = (hash * 7) + FileId.GetHashCode();
        hash = (hash * 17) + Attributes.Length;

        foreach (var att in Attributes)
        {
            if (att != null)
            {
                hash = (hash * 7) + att.GetHashCode();
            }
        }

        return hash;
    }

    #endregion
}
