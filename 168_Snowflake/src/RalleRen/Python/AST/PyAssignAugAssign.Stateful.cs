/*
 * Declares the three children of an augmented assignment, the target, the operator and the right
 * side, and names the node after its target.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    partial class PyAssignAugAssign
    {
        public readonly PySingleTarget SingleTarget;
        public readonly PyAugAssign AugAssign;
        public readonly PyAnnotatedRhs Annotated;
        public override string GetName() { return SingleTarget.GetName(); }
    }
}
