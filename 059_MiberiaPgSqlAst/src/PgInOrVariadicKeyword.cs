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
/// Syntax-tree node for one PgInOrVariadicKeywords value, stored as a base Keyword.
/// </summary>
public class PgInOrVariadicKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.InOrVariadicKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgInOrVariadicKeyword.nodeIndex; } }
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
   /// Follows InitToken because static readonly fields initialize in written order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Serialization key for this type. It must stay constant for saved trees to load back.
   /// </summary>
   private const long uniqueKey = 639276723732265437;

   /// <summary>
   /// Used only by the serializer; fields are populated afterwards.
   /// </summary>
   private PgInOrVariadicKeyword ()
   {
   }

   /// <summary>
   /// The cast to Keyword is numeric, so PgInOrVariadicKeywords values must match Keyword values.
   /// </summary>
   internal PgInOrVariadicKeyword (PgInOrVariadicKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgInOrVariadicKeyword (string text, PgInOrVariadicKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Converts an enum value to a node through PgEmit.Instance, with no comments attached.
	/// </summary>
	public static implicit operator PgInOrVariadicKeyword (PgInOrVariadicKeywords kind)
	{
		return PgEmit.Instance.InOrVariadicKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Registered through the MEF Export attribute as an ISerializerDelegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgInOrVariadicKeyword>
   {
   protected override PgInOrVariadicKeyword CreateObject (SerializerContext ctx)
   {
      return new PgInOrVariadicKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
