using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    /// <summary>
    /// Interface for Oracle built-in package utilities.
    /// Some built-in packages require manual conversion as no automatic conversion is available.
    /// The original code is best kept, or a semantic conversion would be needed issuing an EWI
    /// </summary>
    public interface IOraBuiltInPackageUtils
    {
        /// <summary>
        /// Formats the built-in package name.
        /// Removes the 'BUILTIN.' prefix if present.
        /// </summary>
        /// <param name="builtInPackageName">The package name to format.</param>
        /// <returns>The formatted package name.</returns>
        string FormatBuiltInPackageName(string builtInPackageName);
        
        /// <summary>
        /// If the names refers to a supported built-in package
        /// </summary>
        /// <param name="builtInPackageName">Built in package name.</param>
        /// <returns>true if the name refers to a supported built-in package</returns>
        bool IsSupportedBuiltInPackage(string builtInPackageName);

        /// <summary>
        /// Determines whether a built-in package (expectly a procedure) should be
        /// transformed as a NOOP.
        /// </summary>
        /// <param name="builtInPackageName">Built in package name.</param>
        /// <returns>true if the built-in package needs to be handled as a NOOP.</returns>
        bool IsNoOpBuiltInPackage(string builtInPackageName);

        /// <summary>
        /// Returns the removed NOOP builtin issue for a supported no-op package.
        /// </summary>
        /// <param name="builtInPackageName">Built in package name.</param>
        /// <param name="issue">Removed NOOP issue for the package.</param>
        /// <returns>True if the package is a supported no-op builtin.</returns>
        bool TryGetRemovedNoOpBuiltInPackageIssue(string? builtInPackageName, out IssueName issue);

        /// <summary>
        /// Determines whether a procedure call refers to a NOOP built-in package procedure.
        /// For supported NOOP packages, every procedure call is treated as NOOP.
        /// </summary>
        /// <param name="node">The procedure call node.</param>
        /// <param name="ctx">The symbol resolver context.</param>
        /// <returns>True if the procedure call is a NOOP built-in package procedure.</returns>
        bool IsNoOpBuiltInPackageProcedureCall(OraPlProcedureCall node, ISymbolResolverContext? ctx);

        /// <summary>
        /// If the function is from builtin package
        /// </summary>
        /// <param name="function">SQL function expression</param>
        /// <param name="ctx">Symbol resolver context</param>
        /// <returns>true if the function is from builtin package</returns>
        bool IsFunctionFromBuiltInPkg(SqlFunctionExpr function, ISymbolResolverContext ctx);

        /// <summary>
        /// Returns the normalized built-in package name if the name refers to a built-in package.
        /// Built-in package names are case-insensitive. If the package name starts with 'BUILTIN.', 
        /// the prefix is removed for comparison.
        /// </summary>
        /// <param name="functionName">Function name.</param>
        /// <returns>Normalized built in package name</returns>
        string GetBuiltInPackageName(string functionName);
        
        /// <summary>
        /// Determines if a package name refers to a built-in package.
        /// Built-in package names are case-insensitive. If the package name starts with 'BUILTIN.', 
        /// the prefix is removed for comparison.
        /// </summary>
        /// <param name="pkgName">Package name.</param>
        /// <param name="ctx">Symbol resolver context.</param>
        /// <returns>True if the package name refers to a built in package.</returns>
        bool IsBuiltInPkg(string pkgName, ISymbolResolverContext ctx);
        
        /// <summary>
        /// Checks if an identifier (e.g. owner part of constant case's expression such as owner.PI() or owner.LN10)
        /// is an owner from a range variable.
        /// </summary>
        /// <param name="ownerName">The owner name to check</param>
        /// <param name="ctx">The Oracle to Snowflake context</param>
        /// <returns>True if the identifier is a range variable, false otherwise</returns>
        bool OwnerIsFromRangeVariable(string ownerName, OraToSnowContext ctx);

        /// <summary>
        /// Adds warnings for the named built-in package. Both the original node and its converted
        /// node are passed.
        /// </summary>
        void AddWarnings(string builtInPackageName, IEwiProcessorContext ctx, IAst originalNode, ICompound convertedNode);

        /// <summary>
        /// Reads the package name from a SQL name node.
        /// </summary>
        string GetPackageName(ISqlName node);
    }
}
