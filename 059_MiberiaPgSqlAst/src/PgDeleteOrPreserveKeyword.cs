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
/// Syntax-tree node for one PgDeleteOrPreserveKeywords value, held as a base Keyword.
/// </summary>
public class PgDeleteOrPreserveKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.DeleteOrPreserveKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgDeleteOrPreserveKeyword.nodeIndex; } }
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
   /// Static readonly fields initialize in written order, so this follows InitToken.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Serialization key for this type. It must remain unchanged and unique among serializer keys.
   /// </summary>
   private const long uniqueKey = 639276723732264541;

   /// <summary>
   /// For the serializer only; fields are populated after construction.
   /// </summary>
   private PgDeleteOrPreserveKeyword ()
   {
   }

   /// <summary>
   /// The numeric cast to Keyword requires PgDeleteOrPreserveKeywords values to match Keyword
   /// numbering.
   /// </summary>
   internal PgDeleteOrPreserveKeyword (PgDeleteOrPreserveKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgDeleteOrPreserveKeyword (string text, PgDeleteOrPreserveKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Builds the node from an enum value through PgEmit.Instance, with empty comments.
	/// </summary>
	public static implicit operator PgDeleteOrPreserveKeyword (PgDeleteOrPreserveKeywords kind)
	{
		return PgEmit.Instance.DeleteOrPreserveKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Exported through MEF as an ISerializerDelegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgDeleteOrPreserveKeyword>
   {
   protected override PgDeleteOrPreserveKeyword CreateObject (SerializerContext ctx)
   {
      return new PgDeleteOrPreserveKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
