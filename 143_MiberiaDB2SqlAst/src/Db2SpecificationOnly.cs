/*
 * Models the two-keyword DB2 index option Specification Only as an immutable syntax-tree node with
 * no editable parts. It follows the same layout as its sibling nodes: validating internal
 * constructors, unchecked protected ones for deserialization and error nodes, an ordered slot
 * view, and a serializer keyed by uniqueKey. The Builder therefore only copies an existing node or
 * emits a new one from its comments.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2SpecificationOnly : Db2Compound, ISqlCreateIndexOption
	{
		public readonly SqlKeyword Specification;
		
		public readonly SqlKeyword Only;

		public const string NodeName = "SpecificationOnly";

		/// <summary>
		/// The validation call sits in the initializer because a chained constructor cannot be
		/// preceded by statements. It returns true or throws, so specification is passed through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SpecificationOnly(SqlKeyword specification, SqlKeyword only)
			: this(MemberValidation(specification, only)? specification: null, only, 0)
		{
		}

		/// <summary>
		/// If both keywords are null, the exception names Specification, since it is tested first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword specification, SqlKeyword only) {
			var invalidArg =
				(specification==null)? "Specification" :
				(only==null)? "Only" :
				null;
			if(invalidArg != null)
				throw new ArgumentNullException(invalidArg, "Db2SpecificationOnly must not contain null members.");
			return true;
		}

		/// <summary>
		/// This overload skips null checks. The filler argument exists only to keep its signature
		/// distinct, and CreateObject relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SpecificationOnly(SqlKeyword specification, SqlKeyword only, int __filler) : base(0)
		{
			Specification = specification;
			Only = only;
		}

		[ExcludeFromCodeCoverage]
		internal Db2SpecificationOnly(SqlKeyword specification, SqlKeyword only, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(specification, only)? specification : null, only)
		{
		}
		[ExcludeFromCodeCoverage]
		protected Db2SpecificationOnly(ref LocationInfo locationInfo, SqlKeyword specification, SqlKeyword only) : base(ref locationInfo, false)
		{
			Specification = specification;
			Only = only;
		}

		/// <summary>
		/// These overloads produce nodes whose keywords stay null. NodeFactory uses them for error
		/// nodes built from a location or from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SpecificationOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2SpecificationOnly(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
		{ }
		[ExcludeFromCodeCoverage]
		protected internal Db2SpecificationOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ }
		[ExcludeFromCodeCoverage]
		protected Db2SpecificationOnly(PlainAtom node) : base(node)
		{ }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.SpecificationOnly; } }
		/// <summary>
		/// Slot 0 is Specification and slot 1 is Only. Indexes outside 0 to 1 throw, matching
		/// SlotCount 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Specification);
				case 1:
					return slot.Fill(Only);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		static Factory<Db2SpecificationOnly, Db2SpecificationOnly.Builder> factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2SpecificationOnly, Db2SpecificationOnly.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2SpecificationOnly, Db2SpecificationOnly.Builder>
		{
			protected override Db2SpecificationOnly CreateErrorNode(ref LocationInfo location)
			{
				return new Db2SpecificationOnly(ref location);
			}
			protected override Db2SpecificationOnly CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new Db2SpecificationOnly(text);
			}
			public override Db2SpecificationOnly.Builder CreateBuilder(Db2SpecificationOnly node)
			{
				return new Db2SpecificationOnly.Builder(node);
			}
		}

		/// <summary>
		/// Key for the Serializer below; its Export attribute lets MEF composition discover the
		/// serializer.
		/// </summary>
		const long uniqueKey = 639276723740072344L;
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2SpecificationOnly>
		{
			public override long Key { get { return Db2SpecificationOnly.uniqueKey; } }

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2SpecificationOnly node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Specification);
				ctx.Write<SqlKeyword>(node.Only);
			}

			/// <summary>
			/// Reads both keywords in the order WriteChildren wrote them.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override Db2SpecificationOnly CreateObject(SerializerContext ctx)
			{
				return new Db2SpecificationOnly((SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
				0
				);
			}
		}
		
		/// <summary>
		/// Neither keyword can be overridden, so a copy always reuses both keywords and only adds
		/// copy tracking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SpecificationOnly Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2SpecificationOnly result = Db2Emit.Instance.CreateSpecificationOnly(Specification, Only);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Lets the replacer context substitute either keyword, producing a new node rather than
		/// mutating this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSpecificationOnly(
				ctx.Apply<SqlKeyword>(Specification),
				ctx.Apply<SqlKeyword>(Only));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2SpecificationOnly>
		{
			/// <summary>
			/// No member fields are kept, because nothing in this node is editable through the
			/// builder.
			/// </summary>
			public Builder(Db2SpecificationOnly origin = null) : base(origin)
			{
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return Db2Constants.SpecificationOnly; } }

			[ExcludeFromCodeCoverage]
			protected override Db2SpecificationOnly BuildImpl()
			{
				// Building from an Origin is a tracked copy. Otherwise the node is emitted from
				// Comments alone, and any ArgumentNullException becomes the exception
				// GetMissingMemberException creates.
				if(Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return Db2Emit.Instance.SpecificationOnly(
				Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
