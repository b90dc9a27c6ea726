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
/// Syntax-tree node for one PgFirstOrLastKeywords value, stored as a base Keyword.
/// </summary>
public class PgFirstOrLastKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.FirstOrLastKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgFirstOrLastKeyword.nodeIndex; } }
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
   /// Runs after InitToken because static readonly fields initialize top to bottom.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Serialization key. It must stay fixed and distinct from every other node's key.
   /// </summary>
   private const long uniqueKey = 639276723732264992;

   /// <summary>
   /// Only the serializer constructs through this; fields are restored later.
   /// </summary>
   private PgFirstOrLastKeyword ()
   {
   }

   /// <summary>
   /// The cast to Keyword is by number, so PgFirstOrLastKeywords values must match Keyword.
   /// </summary>
   internal PgFirstOrLastKeyword (PgFirstOrLastKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgFirstOrLastKeyword (string text, PgFirstOrLastKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Implicit conversion that creates the node through PgEmit.Instance without comments.
	/// </summary>
	public static implicit operator PgFirstOrLastKeyword (PgFirstOrLastKeywords kind)
	{
		return PgEmit.Instance.FirstOrLastKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Exported through MEF so serialization discovers it.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgFirstOrLastKeyword>
   {
   protected override PgFirstOrLastKeyword CreateObject (SerializerContext ctx)
   {
      return new PgFirstOrLastKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
