/*
 * Factory and serialization plumbing for the locator node. Factory lazily creates a NodeFactory,
 * which makes error nodes and builders seeded from a node. The MEF-exported serializer writes
 * LocatorIndication and reads it back into the constructor that skips MemberValidation. Its Key
 * returns the constant uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	partial class TdProcedureParameterLocatorAttribute
	{
		static private Factory<TdProcedureParameterLocatorAttribute, Builder> factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdProcedureParameterLocatorAttribute, Builder>
		{
			protected override TdProcedureParameterLocatorAttribute CreateErrorNode(ref LocationInfo location)
			{
				return new TdProcedureParameterLocatorAttribute(ref location);
			}

			protected override TdProcedureParameterLocatorAttribute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdProcedureParameterLocatorAttribute(text);
			}

			public override Builder CreateBuilder(TdProcedureParameterLocatorAttribute node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdProcedureParameterLocatorAttribute, Builder> Factory
		{
			// The factory is created on first access and then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal partial class Serializer : CompoundSerializer<TdProcedureParameterLocatorAttribute>
		{
			public override Int64 Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdProcedureParameterLocatorAttribute node, SerializerContext ctx)
			{
				// This must mirror CreateObject: one child is written here and one is read there.
				ctx.Write(node.LocatorIndication);
			}

			protected override TdProcedureParameterLocatorAttribute CreateObject(SerializerContext ctx)
			{
				// A wrongly typed value from the stream fails the cast with InvalidCastException,
				// while null passes unchecked into the non-validating overload.
				return new TdProcedureParameterLocatorAttribute((global::Miberia.AnsiSql.AST.SqlLocatorIndication)ctx.Read(), 0);
			}
		}

		private const Int64 uniqueKey =  639276723623851559L;
	}
}
