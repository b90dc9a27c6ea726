/*
 * Extends a context item with a code model writer, the shared AssessmentState and an optional
 * callback that receives a source builder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentContext : IContextItem
{
	ICodeModelWriter CodeModelWriter { get; set; }
	AssessmentState AssessmentState { get; set; }
	Action<AstSourceBuilder>? OverrideInstanceAsFailed { get; set; }
}
