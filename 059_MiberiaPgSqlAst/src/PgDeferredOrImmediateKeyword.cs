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
/// Syntax-tree node for one PgDeferredOrImmediateKeywords value, stored as a base Keyword.
/// </summary>
public class PgDeferredOrImmediateKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.DeferredOrImmediateKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgDeferredOrImmediateKeyword.nodeIndex; } }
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
   /// Placed after InitToken because static readonly fields initialize in textual order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Fixed serialization key for this type. Changing it makes earlier saved trees unreadable.
   /// </summary>
   private const long uniqueKey = 639276723732264386;

   /// <summary>
   /// Only the serializer calls this; it restores fields after creating the object.
   /// </summary>
   private PgDeferredOrImmediateKeyword ()
   {
   }

   /// <summary>
   /// The enum is cast to Keyword by number, so its values must correspond to Keyword values.
   /// </summary>
   internal PgDeferredOrImmediateKeyword (PgDeferredOrImmediateKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgDeferredOrImmediateKeyword (string text, PgDeferredOrImmediateKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Allows a plain enum value where this node is expected. The node is built through PgEmit
	/// without comments.
	/// </summary>
	public static implicit operator PgDeferredOrImmediateKeyword (PgDeferredOrImmediateKeywords kind)
	{
		return PgEmit.Instance.DeferredOrImmediateKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// MEF export lets serialization find this delegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgDeferredOrImmediateKeyword>
   {
   protected override PgDeferredOrImmediateKeyword CreateObject (SerializerContext ctx)
   {
      return new PgDeferredOrImmediateKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
