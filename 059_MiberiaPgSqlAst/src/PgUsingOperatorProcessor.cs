/*
 * Wraps a UsingOperator value as a PgOperator atom in the Pg syntax tree. Instances come from the
 * two internal constructors, using either emit metadata or atom metadata plus source text, or from
 * the implicit conversion, which hands the value to PgEmit. The nested serializer rebuilds
 * instances through the private parameterless constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Pg.Sql.Ast
{
	public class PgUsingOperatorProcessor : PgOperator, Zenletia.Common.AST.ILocatable
	{
		private PgUsingOperatorProcessor(){}

		/// <summary>
		/// The kind is cast to Operator for the base class, so each UsingOperator value is stored
		/// as the Operator value of the same number.
		/// </summary>
		internal PgUsingOperatorProcessor(UsingOperator kind, ref EmitMetadata md)
			:base((Operator)kind, ref md)
		{
		}

		internal PgUsingOperatorProcessor(string text, UsingOperator kind, ref AtomMetadata md)
			:base(text, (Operator)kind, ref md)
		{
		}

        /// <summary>
        /// Lets a bare UsingOperator be passed wherever a processor is expected, such as the
        /// operator argument of PgUsingOperator.Copy.
        /// </summary>
        public static implicit operator PgUsingOperatorProcessor(UsingOperator modifier)
        {
		    return PgEmit.Instance.UsingOperatorProcessor(modifier);
        }
		/// <summary>
		/// Returns the ast type specific to this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.UsingOperatorProcessor; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		/// <summary>
		/// Computed once, when the type is first initialized, and shared by every instance.
		/// </summary>
		static readonly int nodeIndex = GetNodeIndex();

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        private class Serializer : Atom.Serializer<PgOperator>
        {
           protected override PgOperator CreateObject(SerializerContext ctx)
           {
               // The parameterless constructor exists only so that deserialization can create an
               // instance here.
               return new PgUsingOperatorProcessor();
           }
           public override long Key { get { return uniqueKey; } }
        }
        
        private const long uniqueKey = 639276723732269399L;
        
	}
}
