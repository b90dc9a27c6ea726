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
/// Syntax-tree node for one ExcludeOperator value, stored as a base Operator rather than a Keyword.
/// </summary>
public class PgExcludeOperatorProcessor : PgOperator, IUnfixedAtom
{
   [ExcludeFromCodeCoverage]
   protected override int AstType { get { return PgConstants.ExcludeOperatorProcessor; } }
   [ExcludeFromCodeCoverage]
   protected override int NodeIndex { get { return PgExcludeOperatorProcessor.nodeIndex; } }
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
   /// Initialized after InitToken because static readonly fields run in textual order.
   /// </summary>
   static readonly int nodeIndex = GetNodeIndex ();
   /// <summary>
   /// Stable serialization key for this type. It must not change or collide with other keys.
   /// </summary>
   private const long uniqueKey = 639276723732264699;

   /// <summary>
   /// Reached only through the nested serializer, which restores the fields afterwards.
   /// </summary>
   private PgExcludeOperatorProcessor ()
   {
   }

   /// <summary>
   /// The cast to Operator is numeric, so ExcludeOperator values must line up with Operator values.
   /// </summary>
   internal PgExcludeOperatorProcessor (Miberia.Pg.Sql.Ast.Enum.ExcludeOperator kind, ref EmitMetadata md)
       :base((Operator)kind, ref md)
   {
   }

   internal  PgExcludeOperatorProcessor (string text, Miberia.Pg.Sql.Ast.Enum.ExcludeOperator kind, ref AtomMetadata md)
       :base(text, (Operator)kind, ref md)
   {
   }

	/// <summary>
	/// Converts an ExcludeOperator value into a node through PgEmit.Instance, with no comments.
	/// </summary>
	public static implicit operator PgExcludeOperatorProcessor (Miberia.Pg.Sql.Ast.Enum.ExcludeOperator modifier)
	{
		return PgEmit.Instance.ExcludeOperatorProcessor(modifier, default(Comments));
	}
   #region Serialization support code
   /// <summary>
   /// The serializer is typed on PgOperator, but it always creates a PgExcludeOperatorProcessor. It
   /// is exported through MEF.
   /// </summary>
   [Export(typeof(ISerializerDelegate))]
   new private class Serializer : Atom.Serializer<PgOperator>
   {
   protected override PgOperator CreateObject (SerializerContext ctx)
   {
      return new PgExcludeOperatorProcessor();
   }
   override   public long Key { get { return uniqueKey; } }

   }
   #endregion
}
}
