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
/// Syntax-tree node for one keyword taken from PgCommentOnTextKeywords. Its value is stored as a
/// base Keyword.
/// </summary>
public class PgCommentOnTextKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.CommentOnTextKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgCommentOnTextKeyword.nodeIndex; } }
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
   /// Static readonly fields run in textual order, so this runs after InitToken has been read.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Stable serializer key. Changing it stops trees already saved with this key from being read
   /// back.
   /// </summary>
   private const long uniqueKey = 639276723732263609;

   /// <summary>
   /// Used only by the serializer, which fills in the state afterwards.
   /// </summary>
   private PgCommentOnTextKeyword ()
   {
   }

   /// <summary>
   /// The enum value is cast to Keyword by its number, so PgCommentOnTextKeywords values must line
   /// up with Keyword values.
   /// </summary>
   internal PgCommentOnTextKeyword (PgCommentOnTextKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgCommentOnTextKeyword (string text, PgCommentOnTextKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Lets a bare enum value stand where a node is expected. The node is built through PgEmit with
	/// no comments attached.
	/// </summary>
	public static implicit operator PgCommentOnTextKeyword (PgCommentOnTextKeywords kind)
	{
		return PgEmit.Instance.CommentOnTextKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Exported through MEF so the serialization layer finds it as an ISerializerDelegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgCommentOnTextKeyword>
   {
   protected override PgCommentOnTextKeyword CreateObject (SerializerContext ctx)
   {
      return new PgCommentOnTextKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
