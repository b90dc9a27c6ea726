/*
 * Connects the node to the framework's shared plumbing. NodeFactory makes error nodes from a
 * location or from raw text, and it makes builders seeded from a node. The serializer is exported
 * through MEF as an ISerializerDelegate, and its Key is the constant uniqueKey. It writes the
 * single child and reads it back into the constructor that skips MemberValidation.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	partial class TdProcedureParameterCharacterSetAttribute
	{
		static private Factory<TdProcedureParameterCharacterSetAttribute, Builder> factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdProcedureParameterCharacterSetAttribute, Builder>
		{
			protected override TdProcedureParameterCharacterSetAttribute CreateErrorNode(ref LocationInfo location)
			{
				return new TdProcedureParameterCharacterSetAttribute(ref location);
			}

			protected override TdProcedureParameterCharacterSetAttribute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdProcedureParameterCharacterSetAttribute(text);
			}

			public override Builder CreateBuilder(TdProcedureParameterCharacterSetAttribute node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdProcedureParameterCharacterSetAttribute, Builder> Factory
		{
			// The factory is created on first access and kept in the static field after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal partial class Serializer : CompoundSerializer<TdProcedureParameterCharacterSetAttribute>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdProcedureParameterCharacterSetAttribute node, SerializerContext ctx)
			{
				// One Write here must match the one Read in CreateObject, in the same order.
				ctx.Write(node.CharacterSetPhrase);
			}

			protected override TdProcedureParameterCharacterSetAttribute CreateObject(SerializerContext ctx)
			{
				// The cast throws InvalidCastException if the stream yields some other type; a
				// null child is passed on unchecked because this overload skips MemberValidation.
				return new TdProcedureParameterCharacterSetAttribute((global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType)ctx.Read(), 0);
			}
		}

		private const Int64 uniqueKey =  639276723623850248L;
	}
}
