/*
 * Represents a DB2 column option made of two keyword children, Read and Only, as an immutable AST
 * node that can also stand for an error. Outside code builds it through Db2Emit or the builder,
 * which reach the validating constructors, while the serializer and error paths use constructors
 * that skip validation. Slot access exposes the two keywords in source order. Copy and Replace
 * rebuild the node through Db2Emit.Instance, and the nested serializer writes and reads the
 * children in that same order.
 */
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	// DEFINITION:
	// + ColumnOptionReadOnly + 
	//
	// NODE:
	// > [slot 00] Read (1)
	// > [slot 01] Only (1)
	public class Db2ColumnOptionReadOnly : Db2Compound, ISqlColumnDefinitionOption
	{
		public readonly SqlKeyword Read;
		public readonly SqlKeyword Only;
		public new const string NodeName = "ColumnOptionReadOnly";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740257740L;
		
		/// <summary>
		/// Validates before chaining. MemberValidation either returns true or throws, so the
		/// ternary always forwards read and exists only to make the check run first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ColumnOptionReadOnly(
			SqlKeyword read,
			SqlKeyword only)
			: this((MemberValidation(read, only)) ? read : null, only, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlKeyword read,
			SqlKeyword only)
		{
			// Checks in slot order and reports only the first null; with both children null, the
			// exception names Read.
			string missingMember =
				(read == null) ? "Read" :
				(only == null) ? "Only" :
				null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "Db2ColumnOptionReadOnly must not contain null members.");
			
			bool validationResult = true;
			return validationResult;
		}

		/// <summary>
		/// Unchecked constructor. The trailing int only tells this overload apart from the
		/// validating one, and the serializer calls it with children it has already read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ColumnOptionReadOnly(
			SqlKeyword read,
			SqlKeyword only,
			int __filler)
			: base(0)
		{
			Read = read;
			Only = only;
		}
		
		[ExcludeFromCodeCoverage]
		internal Db2ColumnOptionReadOnly(
			SqlKeyword read,
			SqlKeyword only,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(read, only)) ? read : null, only)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2ColumnOptionReadOnly(
			ref LocationInfo locationInfo,
			SqlKeyword read,
			SqlKeyword only)
			: base(ref locationInfo, false)
		{
			Read = read;
			Only = only;
			
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2ColumnOptionReadOnly(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2ColumnOptionReadOnly(
			Sequence<PlainAtom> text)
			: base(text)
		{
			
		}

		/// <summary>
		/// Builds an error node at a location, with isError passed to the base as true; Read and
		/// Only are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ColumnOptionReadOnly(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			
		}

		[ExcludeFromCodeCoverage]
		protected Db2ColumnOptionReadOnly(PlainAtom node)
			: base(node)
		{
			
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.ColumnOptionReadOnly;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices follow the NODE layout above, and any index other than 0 or 1, negatives
			// included, throws.
			if (index == 0) return slot.Fill(Read); else
			if (index == 1) return slot.Fill(Only);
			else throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static new Factory<Db2ColumnOptionReadOnly, Builder> Factory
		{
			get
			{
				// Created on first access and reused for every later call.
				if (factory==null)
					factory = new NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public Db2ColumnOptionReadOnly Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds through the emitter with the same children, then links the copy to this
			// node via TrackCopy with the optional token source.
			var copy = Db2Emit.Instance.CreateColumnOptionReadOnly(
				Read,
				Only);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer before the node is rebuilt, so a replaced
			// keyword appears in the new node while this node's readonly fields stay as they were.
			return Db2Emit.Instance.CreateColumnOptionReadOnly(
				ctx.Apply(Read),
				ctx.Apply(Only));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory:Factory<Db2ColumnOptionReadOnly, Builder>
		{
			protected override Db2ColumnOptionReadOnly CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ColumnOptionReadOnly(ref location);
			}
			
			protected override Db2ColumnOptionReadOnly CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ColumnOptionReadOnly(text);
			}
			
			public override Builder CreateBuilder(Db2ColumnOptionReadOnly node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer:CompoundSerializer<Db2ColumnOptionReadOnly>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				// Returned as this serializer's type key; it ties serialized data to this node
				// type.
				get { return uniqueKey; }
			}

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(Db2ColumnOptionReadOnly node, SerializerContext ctx)
			{
				// Writes Read then Only. CreateObject reads them back in that same order, so the
				// two methods must change together.
				ctx.Write(node.Read);
				ctx.Write(node.Only);
			}

			[ExcludeFromCodeCoverage]
			protected override Db2ColumnOptionReadOnly CreateObject(SerializerContext ctx)
			{
				return new Db2ColumnOptionReadOnly(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0);
			}
		}

		// Builder: for Db2ColumnOptionReadOnly
		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<Db2ColumnOptionReadOnly>
		{
			
			public Builder(Db2ColumnOptionReadOnly origin=null)
				: base(origin)
			{
			}
			
			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get { return Db2Constants.ColumnOptionReadOnly; }
			}
			
			[ExcludeFromCodeCoverage]
			protected override Db2ColumnOptionReadOnly BuildImpl()
			{
				// With an origin, the builder copies it using its tracker token. Otherwise the
				// emitter builds a node from the comments alone, and an ArgumentNullException is
				// rethrown as the builder's missing-member exception.
				if (Origin != null)
				{
					return Origin.Copy(
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return Db2Emit.Instance.ColumnOptionReadOnly(
							Comments);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
