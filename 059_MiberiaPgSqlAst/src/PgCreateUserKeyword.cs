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
/// Syntax-tree node for one keyword from PgCreateUserKeywords, held as a base Keyword.
/// </summary>
public class PgCreateUserKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.CreateUserKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgCreateUserKeyword.nodeIndex; } }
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
   /// Runs after InitToken because static readonly fields initialize in textual order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Fixed key identifying this type in serialized trees. Altering it breaks loading of earlier
   /// output.
   /// </summary>
   private const long uniqueKey = 639276723732263918;

   /// <summary>
   /// Reserved for the serializer, which restores the fields after construction.
   /// </summary>
   private PgCreateUserKeyword ()
   {
   }

   /// <summary>
   /// The enum is cast numerically to Keyword, so its values must correspond to Keyword entries.
   /// </summary>
   internal PgCreateUserKeyword (PgCreateUserKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgCreateUserKeyword (string text, PgCreateUserKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Lets an enum value be used directly as a node. It is created through PgEmit with default
	/// comments.
	/// </summary>
	public static implicit operator PgCreateUserKeyword (PgCreateUserKeywords kind)
	{
		return PgEmit.Instance.CreateUserKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Exported through MEF so that serialization can locate it.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgCreateUserKeyword>
   {
   protected override PgCreateUserKeyword CreateObject (SerializerContext ctx)
   {
      return new PgCreateUserKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
