/*
 * Chooses which TPT DEFINE OPERATOR nodes become Python and hands them to
 * TptOperatorTypeTransformer. IsApplicable classifies the operator type and stores the result in
 * OperatorStruct, which Transform receives by reference. In Transform, the chosen kind drives the
 * conversion, and the node's original comments are attached to the appended result. HasMethod
 * reuses the same classification to ask whether a job defines a named operator of a supported
 * kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System;
using System.Linq;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython;

/// <summary>
/// Carries the operator kind found by IsApplicable over to Transform.
/// </summary>
public struct OperatorStruct
{
    public TptOperatorTypes OperatorType { get; set; }
}

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTptDefineOperatorTransformer  :
    TdBaseTransformAstDelegate<TdsTptDefineOperator, T12ToPythonContext, OperatorStruct>
{
    private const string Update = "update";
    private const string Producer = "producer";

    protected override bool IsApplicable(
        TdsTptDefineOperator delegator,
        T12ToPythonContext context,
        out OperatorStruct localCtx)
    {
        localCtx = new OperatorStruct();

        // Only the first alternative of the operator type is examined, and a missing or null type
        // makes the node not applicable.
        return delegator.OperatorType.HasValue1 &&
            delegator.OperatorType.Value1?.OperatorType is { } operatorType &&
            IdentifyValidOperatorType(operatorType, ref localCtx);
    }

    protected override void Transform(
        TdsTptDefineOperator node,
        IBuilderSlot target,
        T12ToPythonContext ctx,
        ref OperatorStruct localCtx)
    {
        var transformed = TptOperatorTypeTransformer.TransformOperator(node,localCtx.OperatorType,ctx);
        ISequenceBuilder<PyStat> scriptStats = (target as ISequenceBuilder<PyStat>)!;
        var originalComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);
        scriptStats.Add(transformed.AddOriginalComments(originalComments));
    }

    /// <summary>
    /// True when the job defines the named operator as a kind this transformer turns into a method.
    /// </summary>
    internal static bool HasMethod(TdsTptDefineJob job, string operatorName)
    {
        var localCtx = new OperatorStruct();
        // The name comparison ignores case, so an operator defined as LOAD_OP matches a lookup for
        // load_op. Here localCtx is only scratch space for the classifier and is then discarded.
        return job is null || job.SchemaOperatorSeq.Any(item => item.SchemaOrOperator.HasValue2
            && item.SchemaOrOperator.Value2.OperatorName.ProducerOperatorName.Name.Text.Equals(operatorName, StringComparison.OrdinalIgnoreCase)
            && item.SchemaOrOperator.Value2.OperatorType.HasValue1 && item.SchemaOrOperator.Value2.OperatorType.Value1?.OperatorType is { } operatorType
            && IdentifyValidOperatorType(operatorType, ref localCtx));
    }

    /// <summary>
    /// Accepts three shapes: DDL, a standard type whose text is UPDATE, and a data connector marked
    /// PRODUCER, with both texts compared case-insensitively. A CONSUMER data connector, or any
    /// other type, returns false and leaves localCtx at its default.
    /// </summary>
    private static bool IdentifyValidOperatorType(TdsTptOperatorTypeOption operatorType, ref OperatorStruct localCtx)
    {
        var isValid = false;

        if (operatorType is TdsTptDdl)
        {
            isValid = true;
            localCtx.OperatorType = TptOperatorTypes.Ddl;
        }
        else if (operatorType is TdsTptOperatorTypeWithSchema { Operatortype: TdsTptStandardOperatorTypes operatorTypeWithSchema  } &&
                 operatorTypeWithSchema.Type.Text.Equals(Update, StringComparison.OrdinalIgnoreCase))
        {
            isValid = true;
            localCtx.OperatorType = TptOperatorTypes.Update;
        }
        else if (operatorType is TdsTptOperatorTypeWithSchema { Operatortype: TdsTptDataConnector dataConnectorType } &&
                 dataConnectorType.ConsumerOrProducer.Text.Equals(Producer, StringComparison.OrdinalIgnoreCase))
        {
            isValid = true;
            localCtx.OperatorType = TptOperatorTypes.DataConnectorProducer;
        }
        
        return isValid;
    }
}
