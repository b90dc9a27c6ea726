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
/// Syntax-tree node for one ConcurrentlyFinalize value. The value is kept as a base Keyword.
/// </summary>
public class PgConcurrentlyFinalizeKeyword : PgKeyword, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.ConcurrentlyFinalizeKeyword; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgConcurrentlyFinalizeKeyword.nodeIndex; } }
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
   /// Initialized after InitToken because static readonly fields run in the order they are written.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Serialization key for this node type. It must stay fixed and distinct from other serializer
   /// keys, or saved trees will not load.
   /// </summary>
   private const long uniqueKey = 639276723732263756;

   /// <summary>
   /// Parameterless constructor for the serializer only; fields are restored after creation.
   /// </summary>
   private PgConcurrentlyFinalizeKeyword ()
   {
   }

   /// <summary>
   /// The cast to Keyword keeps only the number, so ConcurrentlyFinalize values must match Keyword
   /// numbering.
   /// </summary>
   internal PgConcurrentlyFinalizeKeyword (ConcurrentlyFinalize kind, ref EmitMetadata md)
       :base((Keyword)kind, ref md)
   {
   }

   internal  PgConcurrentlyFinalizeKeyword (string text, ConcurrentlyFinalize kind, ref AtomMetadata md)
       :base(text, (Keyword)kind, ref md)
   {
   }

	/// <summary>
	/// Converts a bare enum value to a node through PgEmit.Instance, with empty comments.
	/// </summary>
	public static implicit operator PgConcurrentlyFinalizeKeyword (ConcurrentlyFinalize kind)
	{
		return PgEmit.Instance.ConcurrentlyFinalizeKeyword(kind, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   protected new class Serializer : Atom.Serializer<PgConcurrentlyFinalizeKeyword>
   {
   protected override PgConcurrentlyFinalizeKeyword CreateObject (SerializerContext ctx)
   {
      return new PgConcurrentlyFinalizeKeyword();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
