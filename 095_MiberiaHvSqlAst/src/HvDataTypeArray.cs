/*
 * Defines the syntax tree node for a delimited list of data types: an opening punctuator, a
 * comma-separated sequence of SqlDataType, and a closing punctuator. Like HvArrayType, the
 * validating constructors reject null members, while the error, text and serialization paths skip
 * that check. GetSlot gives the three children in source order, and the sequence fills its own
 * slot. Copy and Replace build new nodes through HvEmit. Builder lets the Types sequence be set
 * whole or edited through a lazily created sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
	public class HvDataTypeArray : HvCompound
	{
		public readonly SqlPunctuator Ltype;
		/// <summary>
		/// Holds the element types and the commas between them as one sequence, so separators stay
		/// with the list.
		/// </summary>
		public readonly Sequence<SqlDataType, SqlComma> Types;
		public readonly SqlPunctuator Rtype;

		public const string NodeName = "DataTypeArray";

		private const long uniqueKey = 639276723729569741L;
	
		[ExcludeFromCodeCoverage]
		internal HvDataTypeArray(SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> types, SqlPunctuator rtype)
			: this(MemberValidation(ltype, types, rtype) ? ltype : null, types, rtype, 0) 
		{ }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> types, SqlPunctuator rtype) {
			string message = 
				ltype == null ? "Ltype" :
				types == null ? "Types" :
				rtype == null ? "Rtype" :
				null;
			if (message != null)
				 throw new System.ArgumentNullException(message, "HvDataTypeArray must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvDataTypeArray(SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> types, SqlPunctuator rtype, int __filler)
			: base(0) 
		{
			Ltype = ltype;
			Types = types;
			Rtype = rtype;
			
		}		

		[ExcludeFromCodeCoverage]
		internal HvDataTypeArray(SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> types, SqlPunctuator rtype, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(ltype, types, rtype) ? ltype : null, types, rtype) { }

		[ExcludeFromCodeCoverage]
		protected HvDataTypeArray(ref LocationInfo locationInfo, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> types, SqlPunctuator rtype) 
			: base(ref locationInfo, false) 
		{
			Ltype = ltype;
			Types = types;
			Rtype = rtype;
			
		}

		[ExcludeFromCodeCoverage]
		protected HvDataTypeArray(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError) {}
			
		[ExcludeFromCodeCoverage]
		protected internal HvDataTypeArray(Sequence<PlainAtom> text)
			: base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal HvDataTypeArray(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected HvDataTypeArray(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.DataTypeArray; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(Ltype);
				// The sequence fills the slot itself, so SlotCount counts it as a single child.
				case 1: return Types.Fill(ref slot);
				case 2: return slot.Fill(Rtype);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		[ExcludeFromCodeCoverage]
		public new static Factory<HvDataTypeArray, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<HvDataTypeArray, Builder> {
			protected override HvDataTypeArray CreateErrorNode(ref LocationInfo location)
				{ return new HvDataTypeArray(ref location); }
			protected override HvDataTypeArray CreateErrorNode(Sequence<PlainAtom> text)
				{ return new HvDataTypeArray(text); }
			public override Builder CreateBuilder(HvDataTypeArray node)
				{ return new Builder(node); }
		}
		// HvDataTypeArray factory will be a singleton
		private static NodeFactory factory;
				
		[ExcludeFromCodeCoverage]
		public HvDataTypeArray Copy(
			Sequence<SqlDataType, SqlComma> types = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Ltype and Rtype are always reused from this node; a null types argument keeps the
			// current sequence.
			var node = HvEmit.Instance.CreateDataTypeArray(Ltype, types ?? Types, Rtype);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return HvEmit.Instance.CreateDataTypeArray(ctx.Apply(Ltype), ctx.Apply(Types), ctx.Apply(Rtype));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvDataTypeArray> {
			public override long Key { get { return HvDataTypeArray.uniqueKey; } }

			protected override void WriteChildren(HvDataTypeArray node, SerializerContext ctx) {
				ctx.Write(node.Ltype);
				// The sequence serializes itself, and CreateObject reads it back with
				// Sequence.Read in the same position.
				node.Types.Serialize(ctx);
				ctx.Write(node.Rtype);
			}
			protected override HvDataTypeArray CreateObject(SerializerContext ctx) {
				return new HvDataTypeArray((SqlPunctuator)ctx.Read(), Sequence<SqlDataType, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvDataTypeArray> {
			public Builder(HvDataTypeArray origin = null) : base(origin) {
				if (origin != null) {
					// Starts from the origin's sequence; a TypesBuilder created later is seeded
					// from it.
					this.types = origin.Types;
				}
			}

			public override int TypeId { get { return HvConstants.DataTypeArray; } }
			public SequenceBuilder<SqlDataType, SqlComma> TypesBuilder {
				// Created on first access from whatever types holds at that moment; later edits go
				// to this builder.
				get { return this.typesBuilder ?? (this.typesBuilder = CreateSequenceBuilder(this.types)); }
			}

			private Sequence<SqlDataType, SqlComma> types;
			private SequenceBuilder<SqlDataType, SqlComma> typesBuilder;

			public Sequence<SqlDataType, SqlComma> Types {
				get { return this.types; }
				set {
					this.types = value;
					base.SetModified();
					// Dropping the sequence builder makes sure the assigned sequence is what
					// BuildImpl uses and older builder edits are discarded.
					this.typesBuilder = null;
				}
			}

			protected override HvDataTypeArray BuildImpl() {
				if (Origin != null) {
					// When a sequence builder exists, its result replaces types; otherwise the
					// stored sequence, possibly the origin's, is copied.
					return Origin.Copy(this.typesBuilder?.Build() ?? this.types, CopyTrackerToken);
				}
				try {
					// Without an origin, a null types value reaches HvEmit and is reported as a
					// missing member through the catch below.
					return HvEmit.Instance.DataTypeArray(this.typesBuilder?.Build() ?? this.types, Comments);
				}
				catch (System.ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}

	}	
}
