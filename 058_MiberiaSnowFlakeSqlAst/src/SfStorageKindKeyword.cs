/*
 * Represents a SnowFlake keyword token whose value is a StorageKind, which it passes to the
 * SfKeyword base cast to Keyword. Instances come from the internal constructors, the implicit
 * conversion through SfEmit, or the serializer's empty constructor.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.SnowFlake.Sql.Ast;
public class SfStorageKindKeyword : SfKeyword 
{

	private const long uniqueKey = 639276724023096800L;

	#region Constructors/Destructors


	#endregion Constructors/Destructors

	#region Internal Constructors
	#region Normal Constructors

	/// <summary>
	/// The kind is stored as its Keyword cast, so each StorageKind value is read as the Keyword
	/// with the same underlying value.
	/// </summary>
	internal SfStorageKindKeyword(StorageKind kind, ref EmitMetadata md)
		: base((Keyword)kind, ref md)
	{
	} // constructor

	#endregion Normal Constructors

	internal SfStorageKindKeyword(String text, StorageKind kind, ref AtomMetadata md)
		: base(text, (Keyword)kind, ref md)
	{
	} // constructor
	#endregion Internal Constructors

	#region Serialization

	/// <summary>
	/// Leaves every field at its default; the nested Serializer's CreateObject is its only caller.
	/// </summary>
	private SfStorageKindKeyword()
	{		
	} // constructor
	#endregion Serialization

	#region Implicit Atom generators

	/// <summary>
	/// Lets a StorageKind be used wherever this keyword is expected, creating the atom through
	/// SfEmit.
	/// </summary>
	public static implicit operator SfStorageKindKeyword(StorageKind kind)
	{
		return SfEmit.Instance.StorageKindKeyword(kind);
	} // StorageKindKeyword
	#endregion Implicit Atom generators

	#region Protected Class Attributes and Methods
	[Export (typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<SfStorageKindKeyword>
    {
        protected override SfStorageKindKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SfStorageKindKeyword();
        } // CreateObject
        public override long Key => uniqueKey;
    } // class Serializer

	#endregion Protected Class Attributes and Methods
    #region Internal Overriden Methods

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.StorageKindKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	/// <summary>
	/// Computed once when the class is initialised and returned by NodeIndex for every instance.
	/// </summary>
	private static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion Internal Overriden Methods
}
