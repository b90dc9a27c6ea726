using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Issues
{
    /// <summary>
    /// A custom issue item used to create an EWI DOCX Table and to sum them with other custom issue items. 
    /// </summary>
    public class CustomIssueItem
    {
        /// <summary>
        /// Gets or sets an issue error code.
        /// </summary>
        public string ErrorCode { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the issue description.
        /// </summary>
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the number of times the issue is found.
        /// </summary>
        public int Instances { get; set; }

        /// <summary>
        /// Gets or sets the issue level.
        /// </summary>
        public string Level { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether the issue level in the issues table.
        /// </summary>
        public bool ShowLevel { get; set; } = true;

        /// <summary>
        /// The custom issue documentation url.
        /// </summary>
        public string DocumentationUrl { get; init; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIssueItem"/> class.
        /// </summary>
        public CustomIssueItem(string errorCode, string description, int instance, string level, bool showLevel = true)
        {
            ErrorCode = errorCode;
            Description = description;
            Instances = instance;
            Level = level;
            ShowLevel = showLevel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIssueItem"/> class.
        /// </summary>
        public CustomIssueItem()
        {
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // ShowLevel and DocumentationUrl take no part in equality, so items differing only
            // there compare equal.
            return obj is CustomIssueItem item && item.ErrorCode.Equals(ErrorCode) && item.Description.Equals(Description)
                                               && item.Instances.Equals(Instances) && item.Level.Equals(Level);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The hash comes from ToString, which covers the same four fields Equals compares,
            // keeping equal items on equal hashes.
            return EqualityComparer<object>.Default.GetHashCode(ToString());
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            var errorCode = string.IsNullOrWhiteSpace(ErrorCode) ? string.Empty : $"Code: {ErrorCode} ";
            var description = string.IsNullOrWhiteSpace(Description) ? string.Empty : $"Description: {Description} ";
            // An int never formats to whitespace, so the instances part is always present, even
            // when it is zero.
            var instances = string.IsNullOrWhiteSpace(Instances.ToString()) ? string.Empty : $"Instances: {Instances} ";
            var level = string.IsNullOrWhiteSpace(Level) ? string.Empty : $"Level: {Level} ";

            return $"{errorCode}{description}{instances}{level}";
        }

        /// <summary>
        /// Gets the enumerable as a list.
        /// </summary>
        /// <returns>Gets the list.</returns>
        public IList<string> GetAsList() => Enumerate().ToList();

        /// <summary>
        /// Mark the current instance of <see cref="CustomIssueItem"/> as hidden level.
        /// </summary>
        /// <returns>The current issue item with a hidden level.</returns>
        public CustomIssueItem WithHiddenLevel()
        {
            // Mutates and returns this same instance so it can be chained; it does not copy.
            ShowLevel = false;

            return this;
        }

        /// <summary>
        /// Order must match the report table's columns: code, description, instances, then level
        /// only when shown, so a hidden-level item yields three values instead of four.
        /// </summary>
        private IEnumerable<string> Enumerate()
        {
            yield return ErrorCode;
            yield return Description;
            yield return Instances.ToString();


            if (ShowLevel)
            {
                yield return Level;
            }
        }
    }
}
