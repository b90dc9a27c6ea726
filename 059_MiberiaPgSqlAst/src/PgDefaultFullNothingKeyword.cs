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
/// Syntax-tree node for one DefaultFullNothingKeyword value, kept as a base Keyword.
/// </summary>
public class PgDefaultFullNothingKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.DefaultFullNothingKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgDefaultFullNothingKeyword.nodeIndex; } }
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
   /// Initialized after InitToken because static readonly fields run in declaration order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Key under which this type is serialized. It must stay constant across builds for saved trees
   /// to load.
   /// </summary>
   private const long uniqueKey = 639276723732264226;

   /// <summary>
   /// Empty constructor for the serializer; state is filled in afterwards.
   /// </summary>
   private PgDefaultFullNothingKeyword ()
   {
   }

   /// <summary>
   /// Casting to Keyword uses the enum's number, so DefaultFullNothingKeyword values must align
   /// with Keyword.
   /// </summary>
   internal PgDefaultFullNothingKeyword (DefaultFullNothingKeyword kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgDefaultFullNothingKeyword (string text, DefaultFullNothingKeyword kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Turns an enum value into a node through PgEmit.Instance, with default comments.
	/// </summary>
	public static implicit operator PgDefaultFullNothingKeyword (DefaultFullNothingKeyword kind)
	{
		return PgEmit.Instance.DefaultFullNothingKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// Exported through MEF so the serialization layer discovers it automatically.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgDefaultFullNothingKeyword>
   {
   protected override PgDefaultFullNothingKeyword CreateObject (SerializerContext ctx)
   {
      return new PgDefaultFullNothingKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
