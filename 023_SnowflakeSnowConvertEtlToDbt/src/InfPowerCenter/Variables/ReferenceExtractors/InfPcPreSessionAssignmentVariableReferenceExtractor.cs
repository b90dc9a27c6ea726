/*
 * Collects variable references from the pre-session variable assignment components of a
 * PowerCenter session, for use as a MEF-exported extractor. IsApplicable checks whether a session
 * has any such component, and FindVariableReferences then walks each matching component's
 * name/value pairs. The value side of each pair is resolved against the known variables, and the
 * result is recorded as an input reference labelled with the assigned variable's name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables.ReferenceExtractors
{
    /// <summary>
    /// Extracts variable references from Pre-session variable assignment components.
    /// Looks for components with type 'Pre-session variable assignment' and
    /// variable references in the session name.
    ///
    /// Example:
    /// - SessionName: 's_m_$$dbName'
    /// - Type: 'Pre-session variable assignment'
    ///
    /// In the Pre-session assignment the user can set values to variables
    /// depending on the current session name.
    /// For instance:
    /// - $$varBasic1=VariableValueAssignment_$$dbName
    /// - $$VAR1='value'
    /// </summary>
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlVariableReferenceExtractor))]
    public class InfPcPreSessionAssignmentVariableReferenceExtractor : BaseInfPcVariableReferenceExtractor<InfPcSession>
    {
        /// <summary>
        /// Compared with the component type using ordinal, case-sensitive string equality, so type
        /// strings that differ only in case do not match.
        /// </summary>
        private const string PreSessionVariableAssignmentTypeValue = "Pre-session variable assignment";

        [ImportingConstructor]
        public InfPcPreSessionAssignmentVariableReferenceExtractor(ILogger logger)
            : base(logger)
        {
        }

        /// <inheritdoc />
        public override bool IsApplicable(InfPcSession session)
        {
            // The comparison with true turns a null session or a null component list into false
            // rather than an exception.
            return session?.SessionComponents?.Any(sc =>
                sc.Type.Value?.AsString() == PreSessionVariableAssignmentTypeValue) == true;
        }

        /// <inheritdoc />
        public override IEnumerable<EtlVariableReference> FindVariableReferences(
            InfPcSession session,
            IReadOnlyList<EtlVariableDefinition> availableVariables,
            string containerName)
        {
            var references = new List<EtlVariableReference>();

            // This list holds the container name only when one is given; otherwise an empty list
            // is passed to resolution.
            var sessionNames = new List<string>();
            if (!string.IsNullOrEmpty(containerName))
            {
                sessionNames.Add(containerName);
            }

            // The session and its component list must be non-null here; only IsApplicable
            // tolerates nulls.
            foreach (var preSessionComponent in session.SessionComponents)
            {
                if (preSessionComponent.Type.Value?.AsString() != PreSessionVariableAssignmentTypeValue)
                {
                    continue;
                }

                foreach (var valuePair in preSessionComponent.ValuePairs)
                {
                    var valueName = valuePair.Name.Value?.AsString();
                    var value = valuePair.Value.Value?.AsString();
                    // Pairs missing either side are skipped, so they add no reference.
                    if (!string.IsNullOrEmpty(valueName) && !string.IsNullOrEmpty(value))
                    {
                        // Only the parsed variable name is kept; it labels the reference.
                        var (_, varName) = VariableReferenceSyntax.Parse(valueName);

                        // The value, not the name, is resolved. If the session has no name,
                        // "UnknownSession" is passed instead.
                        var resolvedVariable = SafeResolveVariableReference(
                            value,
                            availableVariables,
                            sessionNames,
                            session.Name.Value?.AsString() ?? "UnknownSession",
                            PreSessionVariableAssignmentTypeValue);

                        // Each kept pair yields one input-only reference, even when two pairs
                        // assign the same variable.
                        var reference = new EtlVariableReference
                        {
                            ReferencedVariable = resolvedVariable,
                            ReferenceContext = varName,
                            IsInput = true,
                            IsOutput = false,
                        };
                        references.Add(reference);
                    }
                }
            }

            return references;
        }
    }
}
