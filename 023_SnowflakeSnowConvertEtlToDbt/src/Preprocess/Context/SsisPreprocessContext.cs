/*
 * Tracks a stack of the SSIS control-flow executables being visited, plus a set of variable names
 * reported as modified. Both push and pop clear the set, so it holds only names added since the
 * latest push or pop, and readers must copy it before popping.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;

using Zenletia.Common.Tools;
using SnowConvert.Dtsx.AST;
using System.Collections.Generic;

public class SsisPreprocessContext : EtlPreprocessContext
{
    private readonly HashSet<string> modifiedVariables = [];
    private readonly Stack<DtsxControlFlowExecutable> currentExecutableStack = new();
    
    public SsisPreprocessContext(ExceptionHandler exceptionHandler) : base(exceptionHandler) { }
    
    public SsisPreprocessContext() : base(exceptionHandler: null!) { }

    public void PushCurrentExecutable(DtsxControlFlowExecutable executable)
    {
        modifiedVariables.Clear();
        currentExecutableStack.Push(executable);
    }

    public DtsxControlFlowExecutable PopCurrentExecutable()
    {
        modifiedVariables.Clear();
        // Popping an empty stack returns null rather than throwing.
        return currentExecutableStack.Count > 0 ? currentExecutableStack.Pop() : null;
    }
    
    public IEnumerable<string> GetModifiedVariables()
    {
        return modifiedVariables;
    }

    public void AddModifiedVariable(string varName)
    {
        modifiedVariables.Add(varName);
    }
}
