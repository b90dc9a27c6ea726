/*
 * Contracts for Python AST nodes: each node returns a name and a line for a locator, compound
 * nodes several names, and scope statements a scope name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST;
public interface IPy : IAst
    {
        string GetLine(AstLocatorToken locator);
        string GetName();
    }
public interface IPyCompound :  ICompound, IPy
    {
        string[] GetNames();
    }
public interface IPyScopeStatement : IPy
    {
        string GetScopeName(AstLocatorToken locator);
    }
