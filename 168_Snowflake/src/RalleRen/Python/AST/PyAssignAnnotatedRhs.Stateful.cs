/*
 * Declares the node's two children, the assignment operator and the annotated right side, and
 * reports the right side's name as the node's name.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    partial class PyAssignAnnotatedRhs
    {
        public readonly PyOperator Assign;
        public readonly PyAnnotatedRhs AnnottatedRhs;
        public override string GetName() { return AnnottatedRhs.GetName(); }
    }
}
