using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// A parsed literal XQuery/XPath expression: its steps, whether it is rooted
    /// at the document root ({@code /}) or at the context node ({@code .}), and an
    /// optional trailing attribute in final {@code @name} position. Element steps
    /// are namespace-less local names.
    /// </summary>
    public class TSqlXmlPath
    {
        public TSqlXmlPath(List<TSqlXmlPathStep> steps, bool isAbsolute, string attributeName, bool isContextItem, bool hasTextTerminal = false, bool isDescendantAxis = false)
        {
            Steps = steps;
            IsAbsolute = isAbsolute;
            AttributeName = attributeName;
            IsContextItem = isContextItem;
            HasTextTerminal = hasTextTerminal;
            IsDescendantAxis = isDescendantAxis;
        }
        /// <summary>
        /// Zero-based attribute index when a parenthesized attribute path carries
        /// an explicit outer instance ({@code (/a/b/@x)[n]}). {@code null} selects the
        /// default attribute instance.
        /// </summary>
        public int? AttributeSequenceIndex { get; set; }

        /// <summary>
        /// Zero-based element index of the LAST step when a parenthesized
        /// multi-step path carries an explicit outer instance ({@code (/a/b)[n]}).
        /// </summary>
        public int? ElementSequenceIndex { get; set; }

        /// <summary>
        /// Zero-based index of the {@code text()}-terminated textual row selected
        /// by a parenthesized predicated {@code (...)[n]/text()} form.
        /// {@code null} while the terminal matches an ordinary node.
        /// </summary>
        public int? TextSequenceIndex { get; set; }

        public List<TSqlXmlPathStep> Steps { get; }

        public bool IsAbsolute { get; }

        public string AttributeName { get; }

        public bool IsContextItem { get; }

        public bool HasTextTerminal { get; }

        /// <summary>
        /// Whether the path's first step follows the descendant axis —
        /// XPath {@code //e}. Only ever set on a one-step absolute path whose
        /// step carries no instance and whose name filter is a plain unprefixed local name.
        /// </summary>
        public bool IsDescendantAxis { get; }

        /// <summary>
        /// True when any step, not only the last, filters on an attribute value.
        /// </summary>
        public bool UsesAttributeValuePredicate => Steps.Exists(step => step.HasAttributeValuePredicate);

        /// <summary>
        /// The steps the lowering must materialize tags for: the leading root
        /// marker of an absolute path is table-level, not a row step.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<TSqlXmlPathStep> StepsToEmit()
        {
            // Example: absolute /a/b stored as steps [root, a, b] emits [a, b]; a relative path
            // emits all its steps.
            return IsAbsolute && Steps.Count > 0 ? Steps.GetRange(1, Steps.Count - 1) : Steps;
        }
    }
}
