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
/// Syntax-tree node for one keyword from PgDataTableKeywords, stored as a base Keyword.
/// </summary>
public class PgDataTableKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.DataTableKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgDataTableKeyword.nodeIndex; } }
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
   /// Ordered after InitToken because static readonly fields initialize top to bottom.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Stable serialization key. It must not change or collide with any other node key.
   /// </summary>
   private const long uniqueKey = 639276723732264070;

   /// <summary>
   /// Protected rather than private, so derived types may also build an empty instance. The
   /// serializer uses it too.
   /// </summary>
   protected PgDataTableKeyword ()
   {
   }

   internal  PgDataTableKeyword (string text, PgDataTableKeywords kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

   /// <summary>
   /// The cast to Keyword is numeric, so PgDataTableKeywords values must match Keyword values.
   /// </summary>
   internal PgDataTableKeyword (PgDataTableKeywords kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Implicit conversion that builds the node through PgEmit.Instance with no comments.
	/// </summary>
	public static implicit operator PgDataTableKeyword (PgDataTableKeywords kind)
	{
		return PgEmit.Instance.DataTableKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// MEF export registers this serializer as an ISerializerDelegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgDataTableKeyword>
   {
   protected override PgDataTableKeyword CreateObject (SerializerContext ctx)
   {
      return new PgDataTableKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
