/*
 * Turns a TPT DEFINE JOB into a Python class named after the job. The class is placed in the
 * script's statements together with an argparse import and a module-level args variable. The class
 * body gets the job description, if there is one, and a jobname attribute. SetTargetForStatements
 * then points the job's apply or step sequence, its job variable statements and its schema and
 * operator definitions at that body, so that their own transformers write into the class and not
 * into the script.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Python.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTptDefineJobTransformer :
    TdBaseTransformAstDelegate<TdsTptDefineJob, T12ToPythonContext>
{
    /// <summary>
    /// Index in the script statements where all three pieces are inserted. Each later insert goes
    /// to the same index and pushes the earlier ones down, so the final order is import argparse at
    /// 8, args = None at 9, then the class at 10.
    /// </summary>
    private const int PositionInScript = 8;
    private const string ArgParse = "argparse";
    private const string None = "None";
    private const string JobName = "jobname";

    protected override void Transform(
        TdsTptDefineJob node,
        IBuilderSlot target,
        T12ToPythonContext ctx)
    {
        PyEmit emit = PyEmit.Instance;

        ISequenceBuilder<PyStat> scriptStats = (target as ISequenceBuilder<PyStat>)!;

        Dictionary<CommentPos, List<IComment>> classComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);

        var pyClassBuilder = new PyClass.Builder
        {
            ClassName = emit.Name(node.JobName.Value.Name.Text)
        };

        ISequenceBuilder<PyStat> classBodyStatements = pyClassBuilder.GetBodyBuilder().StatementsBuilder;

        var description = node.Description.HasValue
            ? node.Description.Value.LiteralDescription.Literal.Text
            : string.Empty;

        // A missing description gives an empty string, so no description statement is added.
        if (!string.Equals(description, string.Empty))
        {
            classBodyStatements.Add(emit.EmptyStat( description, string.Empty));
        }

        // Assigns the job's name text as a literal to jobname; for a job named LOADJOB, jobname
        // holds LOADJOB.
        classBodyStatements.Add(emit.Assignment2(
            emit.SingleAccess(emit.Name(JobName)),
            emit.SimpleLiteralExpr(emit.Literal(node.JobName.Value.Name.Text))));

        // Redirects the output of the nested nodes into this class's body builder rather than into
        // the script.
        SetTargetForStatements(node, ctx, pyClassBuilder);
        var classDef = pyClassBuilder.AddOriginalComments<PyClass.Builder, PyClass>(classComments, PyLanguageServices.Instance);
        scriptStats.InsertWithBuilder(PositionInScript, classDef);

        var argsAssigment = emit.Assignment2(
            emit.SingleAccess(emit.Name("args")),
            emit.SingleAccess(emit.Name(None)));

        scriptStats.Insert(PositionInScript, argsAssigment);

        //Add argparse import
        var argParacceName = emit.DottedAsName(emit.DottedName(Sequence.Create<PyName, PyDot>(emit.Name(ArgParse))));
        var importStatement = emit.ImportName(Sequence.Create<PyDottedAsName, PyComma>(argParacceName));
        scriptStats.Insert(PositionInScript, importStatement);
    }

    private void SetTargetForStatements(
        TdsTptDefineJob node,
        T12ToPythonContext ctx,
        PyClass.Builder pyClassBuilder)
    {
        PyClassBody.Builder tptJobClassBodyBuilder = pyClassBuilder.GetBodyBuilder();
        // The sequence holds either apply statements or steps, and only the one that is present is
        // targeted.
        if (node.ApplyOrStepSequence.HasValue1)
        {
            node.ApplyOrStepSequence.Value1.SetTarget(tptJobClassBodyBuilder.StatementsBuilder,ctx);
        }
        else if (node.ApplyOrStepSequence.HasValue2)
        {
            node.ApplyOrStepSequence.Value2.Steps.SetTarget(tptJobClassBodyBuilder.StatementsBuilder, ctx);
        }

        if (node.SetJobVariableSeq.HasValue)
        {
            node.SetJobVariableSeq.Value.Statements.SetTarget(tptJobClassBodyBuilder.StatementsBuilder, ctx);
        }

        // Each schema-or-operator entry holds one of two alternatives, and whichever is present
        // writes into the class body.
        foreach (TdsTptSchemaOrOperator fieldDescription in node.SchemaOperatorSeq)
        {
            if(fieldDescription.SchemaOrOperator.HasValue1)
            {
                fieldDescription.SchemaOrOperator.Value1.SetTarget(tptJobClassBodyBuilder.StatementsBuilder, ctx);
            }
            else if (fieldDescription.SchemaOrOperator.HasValue2)
            {
                fieldDescription.SchemaOrOperator.Value2.SetTarget(tptJobClassBodyBuilder.StatementsBuilder, ctx);
            }
        }
    }
}
