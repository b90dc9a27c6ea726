namespace Miberia.Pg.Sql.Ast
{
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Miberia.AnsiSql.AST;
  using Miberia.AnsiSql.AST.Enums;
  using Zenletia.Common.Tools;


/// <summary>
/// Syntax-tree node for one PgGeometryTypeKeywords value, held as a base Keyword.
/// </summary>
public class PgGeometryTypeKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.GeometryTypeKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgGeometryTypeKeyword.nodeIndex; } }
   // Avoid that the Token member was initialized before assigning 
   // Keyword.Values array (when calling Keyword static constructor)
   // It seems that a weird optimization have the code doing:
   //      Token = new Nil();
   //      Values = new ....
   // Instead of the expected:
   //     Values = new ...
   //     Token = new Nil();
   static readonly Nil InitToken = PgLanguageServices.InitToken;
   /// <summary>
   /// Static readonly fields run in textual order, so this is set after InitToken.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Stable key for this type in serialized trees. Changing it stops earlier output from loading.
   /// </summary>
   private const long uniqueKey = 639276723732265137;

   /// <summary>
   /// Serializer-only constructor; state is filled in after creation.
   /// </summary>
   private PgGeometryTypeKeyword ()
   {
   }

   /// <summary>
   /// The numeric cast to Keyword requires the enum's values to align with Keyword.
   /// </summary>
   internal PgGeometryTypeKeyword (PgGeometryTypeKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgGeometryTypeKeyword (string text, PgGeometryTypeKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Builds the node from an enum value through PgEmit.Instance, with empty comments.
	/// </summary>
	public static implicit operator PgGeometryTypeKeyword (PgGeometryTypeKeywords kind)
	{
		return PgEmit.Instance.GeometryTypeKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// MEF export exposes this serializer as an ISerializerDelegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgGeometryTypeKeyword>
   {
   protected override PgGeometryTypeKeyword CreateObject (SerializerContext ctx)
   {
      return new PgGeometryTypeKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
