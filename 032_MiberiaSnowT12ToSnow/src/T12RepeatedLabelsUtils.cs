namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Hands out the unique names given to a label that is declared more than once; each label keeps a
/// queue of its names.
/// </summary>
public class T12RepeatedLabelsUtils
{
    // Fast, case-insensitive lookup:
    private readonly Dictionary<string, Queue<string>>      repeatedLabels     = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string>                        modifiedLabelNames = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Peeks at the next modified name for a label without dequeuing.
    /// </summary>
    public string GetNextLabelName(string currentLabelName)
    {
        // Throws if the label is known but its queue was emptied by a dequeue.
        if (repeatedLabels.TryGetValue(currentLabelName, out var queue))
        {
            return queue.Peek();
        }

        // An empty string means the label was never inserted.
        return string.Empty;
    }

    /// <summary>
    /// Checks if the label is in our dictionary.
    /// </summary>
    public bool ContainsLabel(string labelName)
    {
        return repeatedLabels.ContainsKey(labelName);
    }

    /// <summary>
    /// Adds a label and its modified name.
    /// </summary>
    public void InsertLabel(string labelName, string modifiedName)
    {
        // The first insert seeds the queue with the raw label name, so the first occurrence keeps
        // its own spelling.
        if (!ContainsLabel(labelName))
        {
            repeatedLabels.Add(labelName, new Queue<string>());

            // Only push the raw label name if it hasn’t already appeared in modifiedLabelNames:
            if (!modifiedLabelNames.Contains(labelName))
            {
                // Skipped when the raw name was already handed out as another label's modified
                // name, so one name is never used for two labels.
                repeatedLabels[labelName].Enqueue(labelName);
            }
        }

        modifiedLabelNames.Add(modifiedName);
        // Duplicate modified names are queued again; the set ignores them.
        repeatedLabels[labelName].Enqueue(modifiedName);
    }

    /// <summary>
    /// Retrieves and dequeues the next modified name for a label, then re-enqueues it at the end.
    /// </summary>
    public string GetNameForLabel(string labelName)
    {
        var nameForLabel = string.Empty;
        // Rotates the queue: with names [L, L_1], calls return L, L_1, L, and so on.
        if (repeatedLabels.TryGetValue(labelName, out var queue))
        {
            nameForLabel = queue.Dequeue();
            queue.Enqueue(nameForLabel);
        }
        return nameForLabel;
    }

    /// <summary>
    /// Dequeues one modified name for a label. If that queue becomes empty, we remove the label entirely.
    /// </summary>
    public string RemoveFromModifiedLabel(string labelName)
    {
        var dequeued = string.Empty;
        if (repeatedLabels.TryGetValue(labelName, out var queue))
        {
            dequeued = queue.Dequeue();
            // Once the last name is dequeued the label counts as unknown again, so a later insert
            // seeds it from scratch.
            if (queue.Count == 0)
            {
                repeatedLabels.Remove(labelName);
            }
        }
        return dequeued;
    }

    /// <summary>
    /// Clears the set of any “modified label names” we had been accumulating.
    /// </summary>
    public void ClearModifiedLabels()
    {
        modifiedLabelNames.Clear();
    }
}
