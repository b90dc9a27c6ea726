namespace Snowflake.SnowConvert.Scala.AST;

using System;
using Zenletia.Common.AST;

using SclLocation = Zenletia.Common.AST.LocationInfo;

/// <summary>Tmpl.Def represents a written template grammar description.</summary>
/// <example>
/// This is an example of Tmpl.Def usage:
///
/// Trait installration 
///<code>
/// trait Installration {
///   val complexity: Int
///   def Install(): Unit
/// }
/// </code>
///
/// Class Definition
///<code>
/// class Cooker(name:String) extends Person
///     with Installration {
///   def Install() {
///     Console.println(name + 
///                       " the maker is cooking instructions")
///   }
/// }
/// </code>
/// </example>
public abstract partial class SclTmplDef : SclCompound
{
    /// <summary>
    /// The C# integration define this name as the string to use when representing a
    /// Def node.
    /// </summary>
    public const string NodeName = "TmplDef";

    /// <summary>
    /// Subclasses return every name the template defines; callers must not assume the array is
    /// non-empty.
    /// </summary>
    public abstract string[] GetNames();

    /// <summary>
    /// Subclasses must override this; the base class supplies no default type name.
    /// </summary>
    public abstract string GetTypeName();

    /// <summary>
    /// Templates without parameters keep this default and return an empty array, never null.
    /// </summary>
    public virtual string[] GetParamTypes() => [];

    public virtual string[] GetTypeParamNames() => [];
}
