namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Stored as a byte. GetVariableKind in the variable loader picks the value from the enclosing
/// scope: class scopes give Class, module scopes or no scope give Module, and everything else gives
/// Local.
/// </summary>
public enum PyVariableKind : byte
{
    /// <summary>
    /// Python local variables are bound within the scope of a code block, 
    /// often within functions or methods, and they do not persist beyond the execution of the block.
    /// </summary>
    Local,
    /// <summary>
    /// Python class variables are associated with a class, not with its instances. 
    /// Changes to a class variable affect all instances of the class, and they persist 
    /// throughout the program's execution unless explicitly modified.
    /// </summary>
    Class,
    /// <summary>
    /// Module variables in Python are accessible throughout the entire module where they are defined.
    /// They persist for the duration of the program's execution or until explicitly modified or deleted.
    /// This is the case for variables defined at the global part of the script/module.
    /// </summary>
    Module,
    /// <summary>
    /// Attributes of an object instance (e.g. a DataFrame column read as an attribute).
    /// </summary>
    Instance
}
