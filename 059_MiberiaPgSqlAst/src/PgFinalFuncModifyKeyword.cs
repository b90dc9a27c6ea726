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
/// Syntax-tree node for one PgFinalFuncModifyKeywords value, kept as a base Keyword.
/// </summary>
public class PgFinalFuncModifyKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.FinalFuncModifyKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgFinalFuncModifyKeyword.nodeIndex; } }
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
   /// Follows InitToken because static readonly fields initialize in declaration order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Fixed key for serializing this type. Editing it breaks loading of trees saved earlier.
   /// </summary>
   private const long uniqueKey = 639276723732264842;

   /// <summary>
   /// Empty instance for the serializer, which fills in the state afterwards.
   /// </summary>
   private PgFinalFuncModifyKeyword ()
   {
   }

   /// <summary>
   /// The enum value is cast to Keyword by number, so the two enums must agree.
   /// </summary>
   internal PgFinalFuncModifyKeyword (PgFinalFuncModifyKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgFinalFuncModifyKeyword (string text, PgFinalFuncModifyKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Lets a bare enum value stand in for the node, built through PgEmit with default comments.
	/// </summary>
	public static implicit operator PgFinalFuncModifyKeyword (PgFinalFuncModifyKeywords kind)
	{
		return PgEmit.Instance.FinalFuncModifyKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// MEF export registers this serializer.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgFinalFuncModifyKeyword>
   {
   protected override PgFinalFuncModifyKeyword CreateObject (SerializerContext ctx)
   {
      return new PgFinalFuncModifyKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
