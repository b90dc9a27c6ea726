/*
 * Carries the state that one replacement pass over SQL trees shares: the column collection, an
 * alias map, replacement flags, per-top-level information builders, a code-model writer,
 * assessment state, and EWI and location hooks. Nearly every member is a settable property that
 * the caller fills. The constructor only hands the exception handler to the base context.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
	public class AliasReferenceContext : ReplaceContext, IReplacerEwiProcessorContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, Miberia.Assessment.AssessmentMode.Interfaces.ILocationContext
	{
		public bool EnableEmbeddedCategory { get; set; } = true;

		public AliasReferenceContext(ExceptionHandler exceptionHandler)
			: base(exceptionHandler)
		{
		}

		#region Inheritance

		/// <summary>
		/// Hides the base Parent so that any exception thrown while reading it yields null instead.
		/// Callers must treat null as having no parent.
		/// </summary>
		public new ICompound Parent 
		{ 
			get 
			{ 
				try 
				{ 
					return base.Parent; 
				} 
				catch (Exception) 
				{ 
					return null; 
				} 
			} 
		}
		#endregion

		public QueryColumnCollection ColumnCollection { get; set; }
		public T12ToSnowReplacerContext TransformationContext { get; set; }

		public Dictionary<string, Tuple<SqlExpr, int>> AliasCollection { get; set; }

		public bool SomeColumnAliasReferenceMustBeReplaced { get; set; }

		public int ColumnIndex { get; set; }

		public bool ShouldReplacePotentialReplacement { get; set; }

		public Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; set; }

		public ICodeModelWriter CodeModelWriter { get; set; }
		public Miberia.Assessment.AssessmentMode.Interfaces.AssessmentState AssessmentState { get; set; }
		public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }


		public int EmbeddedCodeStartLine { get; set; }
		public CodeUnitInformationHierarchy CodeUnitInformationHierarchy { get; set; }


		/// <summary>
		/// Null when the current item has no source builder, or when that builder has no origin.
		/// </summary>
		public AstLocatorToken? LocatorToken
		{
			get
			{
				return CurrentItem.SourceBuilder?.Origin?.GetLocatorToken();
			}
		}


		public IEwiProcessor EwiManager { get; set; }
		public IDecorable ItemInstance { get; set; }
		public IAst GetOriginalNode()
		{
			return OriginalNode;
		}
	}
}
