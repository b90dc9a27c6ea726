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
/// Syntax-tree node for one PgGlobalOrLocalKeywords value, kept as a base Keyword.
/// </summary>
public class PgGlobalOrLocalKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.GlobalOrLocalKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgGlobalOrLocalKeyword.nodeIndex; } }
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
   /// Set after InitToken because static readonly fields initialize in declaration order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Fixed serialization key. It must not change or repeat another type's key.
   /// </summary>
   private const long uniqueKey = 639276723732265292;

   /// <summary>
   /// For the serializer, which restores the fields after construction.
   /// </summary>
   private PgGlobalOrLocalKeyword ()
   {
   }

   /// <summary>
   /// The enum is cast to Keyword by its number, so the values must correspond.
   /// </summary>
   internal PgGlobalOrLocalKeyword (PgGlobalOrLocalKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgGlobalOrLocalKeyword (string text, PgGlobalOrLocalKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Lets an enum value be used as the node. It is built through PgEmit with default comments.
	/// </summary>
	public static implicit operator PgGlobalOrLocalKeyword (PgGlobalOrLocalKeywords kind)
	{
		return PgEmit.Instance.GlobalOrLocalKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Exported through MEF so the serialization layer can find it.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgGlobalOrLocalKeyword>
   {
   protected override PgGlobalOrLocalKeyword CreateObject (SerializerContext ctx)
   {
      return new PgGlobalOrLocalKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
