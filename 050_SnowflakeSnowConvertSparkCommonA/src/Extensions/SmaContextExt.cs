using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
public static class SmaContextExt
{
    public static void OpenScope(this IPySclContext ctx, IPyCompound node)
    {
        var nodeName = node.GetName();
        ctx.OpenScope(nodeName);
    }
    
    /// <summary>
    /// Calls the resolver directly rather than through the context; a false result is turned into
    /// an exception naming the node.
    /// </summary>
    public static void OpenScope(this IPySclContext ctx, string nodeName)
    {
        // Note: Using the ctx.openscope, generate an error because the watcher sends a exception. the problem is that the openScope uses the openhandler, because it will be
        // using the exceptionHandler
        
        if (!ctx.PySymbolResolver.OpenScope(nodeName))
        {
            throw new InvalidOperationException($"Can't OpenScope for node named: '{nodeName}'");
        }
    }
    
    public static void CloseScope(this IPySclContext ctx, IPyCompound node)
    {
        var nodeName = node.GetName();
        ctx.CloseScope(nodeName);
    }
    
    /// <summary>
    /// nodeName appears only in the error message; the resolver closes whatever scope is innermost.
    /// </summary>
    public static void CloseScope(this IPySclContext ctx, string nodeName)
    {
        // Note: Using the ctx.closeScope, generate an error because the watcher sends a exception. the problem is that the openScope uses the openhandler, because it will be
        // using the exceptionHandler
        
        if (!ctx.PySymbolResolver.CloseScope())
        {
            throw new InvalidOperationException($"Can't CloseScope for node named: '{nodeName}'");
        }
    }

    /// <summary>
    /// A DataFrame attribute whose type is Column, such as df.age, is column access through
    /// __getattr__, so it takes that method's status instead of the attribute's own name.
    /// </summary>
    public static ConversionStatusItem GetConversionStatusItem(this IPySclContext ctx, IPySymbol symbol)
    {
        if (symbol is IPySymbolWithType pySymbol &&
            pySymbol.FullName.Equals($"pyspark.sql.dataframe.DataFrame.{pySymbol.Name}") &&
            pySymbol.TypeFullName.Equals("pyspark.sql.column.Column"))
        {
            return ctx.ConversionStatusData.GetConversionStatusItem("pyspark.sql.dataframe.DataFrame.__getattr__");
        }

        // A null symbol passes a null full name to the lookup.
        return ctx.ConversionStatusData.GetConversionStatusItem(symbol?.FullName);
    }

    public static IPySymbol GetSymbol(this IPySclContext ctx, IPyCompound node)
    {
        return ctx.PySymbolResolver.GetSymbol(node);
    }
    
    public static IPySymbol GetSymbolWithParent(this IPySclContext ctx, PyTail node, PyPrimary parent)
    {
        return ctx.PySymbolResolver.GetSymbolWithParent(node, parent);
    }
}
