/*
 * Routes variable-reference detection for an SSIS component to one extractor from a fixed, ordered
 * list built in the constructor. The constructor fills the list through RegisterExtractors and
 * logs how many were added. FindVariableReferences picks the first extractor whose IsApplicable
 * accepts the component and materializes its references into an extraction result. If that
 * extractor throws, the error is logged with the component's name and an empty result is returned
 * with its second constructor argument set to true. If no extractor accepts the component, a plain
 * empty sequence is returned.
 */
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables
{
    [Export("SsisToDbt", typeof(IEtlVariableReferenceExtractionService))]
	public class
		SsisEtlVariableReferenceExtractionService : IEtlVariableReferenceExtractionService
	{
		/// <summary>
		/// The list is ordered, so an extractor's position decides which one claims a component
		/// that several could accept.
		/// </summary>
		private readonly IList<IEtlVariableReferenceExtractor> extractors;
		private readonly ILogger logger;
		private readonly IFileSystemService fileSystemService;

		[ImportingConstructor]
		public SsisEtlVariableReferenceExtractionService(ILogger logger, IFileSystemService fileSystemService)
		{
			this.logger = logger;
			this.fileSystemService = fileSystemService;
			extractors = new List<IEtlVariableReferenceExtractor>();

			// Register all extractors
			RegisterExtractors();

			if (extractors.Count == 0)
			{
				logger.LogWarning("No variable extractors were registered. Variable reference detection will not work correctly.");
			}
			else
			{
				logger.LogInformation("Initialized {ClassName} with {ExtractorCount} extractors",
					nameof(SsisEtlVariableReferenceExtractionService), extractors.Count);
			}
		}

		public IEnumerable<EtlVariableReference> FindVariableReferences(
			IEtlComponent component,
			IReadOnlyList<EtlVariableDefinition> availableVariables,
			string containerName)
		{
			if (!extractors.Any())
			{
				logger.LogWarning("No variable extractors are available. Variable reference detection will not work.");
				return Enumerable.Empty<EtlVariableReference>();
			}

			// Find the first extractor that can handle this component
			var applicableExtractor = extractors.FirstOrDefault(e => e.IsApplicable(component));
			if (applicableExtractor != null)
			{
				try
				{
					// ToList forces the extractor's sequence to be enumerated inside the try.
					// Errors thrown during lazy enumeration are therefore caught here instead of
					// surfacing later at the caller.
					var result = new EtlVariableReferenceExtractionResult(
						applicableExtractor.FindVariableReferences(component, availableVariables, containerName).ToList(),
						false);
					return result;
				}
				catch (Exception ex)
				{
					logger.LogError(ex, "Error finding variable references in component {ComponentName} using {ExtractorType}: {ErrorMessage}",
						GetComponentName(component), applicableExtractor.GetType().Name, ex.Message);
					// The failure does not propagate. The caller gets an empty result whose second
					// argument is true instead of an exception.
					return new EtlVariableReferenceExtractionResult(Array.Empty<EtlVariableReference>(), true);
				}
			}

			return Enumerable.Empty<EtlVariableReference>();
        }

		/// <summary>
		/// This name is used only for the error log. A DtsxComponent reports its name text, and a
		/// null anywhere in that chain gives Unknown. Other component types report their CLR type
		/// name, and a null component also gives Unknown.
		/// </summary>
		private static string GetComponentName(IEtlComponent component)
		{
			if (component is DtsxComponent dtsxComponent)
			{
				return dtsxComponent.Name.Value?.Value?.Text ?? "Unknown";
			}

			return component?.GetType().Name ?? "Unknown";
		}
    
		private void RegisterExtractors()
		{
			// Register extractors in priority order, with more specialized extractors first
			extractors.Add(new OleDbSourceVariableReferenceExtractor(logger));
			extractors.Add(new RowCountVariableReferenceExtractor(logger));
			extractors.Add(new ExecuteSqlTaskVariableReferenceExtractor(logger));
			extractors.Add(new DerivedColumnVariableReferenceExtractor(logger));
			extractors.Add(new ConditionalSplitVariableReferenceExtractor(logger));
		}
    }
}
