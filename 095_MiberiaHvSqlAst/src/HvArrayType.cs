/*
 * Defines the syntax tree node for an ARRAY data type: an Array keyword followed by an
 * HvDataTypeArray holding the element types. Construction from parsed members goes through
 * MemberValidation, which rejects nulls before the fields are set. Error nodes, serialization and
 * copying use constructors that skip that check. GetSlot and SlotCount expose the two children in
 * a fixed order. Copy, Replace and Builder.BuildImpl all produce new nodes through HvEmit.Instance
 * and never change an existing node. Serializer writes the children in the same order it reads
 * them back.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
	[Category("Data Type", true, false)]
	[GrammarElement("ARRAY", true, false)]
	public class HvArrayType : SqlDataType, IHvAst
	{
		/// <summary>
		/// Both members are readonly, so any change of child means a new node, made by Copy,
		/// Replace or Builder.
		/// </summary>
		public readonly SqlKeyword Array;
		public readonly HvDataTypeArray DataTypeArray;

		public const string NodeName = "ArrayType";

		private static readonly Nil InitToken;

		private const long uniqueKey = 639276723729568551L;
	
		public override SqlType Value => SqlType.Array;
	
		public override IEnumerable<string> Names => 
			new [] { string.Empty }; 
		
		public override string GetName(NameFormat format) {
			return "Array";
		}

		[ExcludeFromCodeCoverage]
		internal HvArrayType(SqlKeyword array, HvDataTypeArray dataTypeArray)
			: this(MemberValidation(array, dataTypeArray) ? array : null, dataTypeArray, 0) 
		{ }
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword array, HvDataTypeArray dataTypeArray) {
			// The first null member picked here becomes the exception's parameter name. For
			// example, (keyword, null) throws ArgumentNullException with parameter name
			// "DataTypeArray".
			string message = 
				array == null ? "Array" :
				dataTypeArray == null ? "DataTypeArray" :
				null;
			if (message != null)
				 throw new System.ArgumentNullException(message, "HvArrayType must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvArrayType(SqlKeyword array, HvDataTypeArray dataTypeArray, int __filler)
			: base(0) 
		{
			// Reading InitToken makes sure the static constructor has run, and with it the read of
			// HvLanguageServices.InitToken.
			_ = InitToken;
			Array = array;
			DataTypeArray = dataTypeArray;
			
		}		

		[ExcludeFromCodeCoverage]
		internal HvArrayType(SqlKeyword array, HvDataTypeArray dataTypeArray, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(array, dataTypeArray) ? array : null, dataTypeArray) { }

		[ExcludeFromCodeCoverage]
		protected HvArrayType(ref LocationInfo locationInfo, SqlKeyword array, HvDataTypeArray dataTypeArray) 
			: base(ref locationInfo, false) 
		{
			_ = InitToken;
			Array = array;
			DataTypeArray = dataTypeArray;
			
		}

		[ExcludeFromCodeCoverage]
		protected HvArrayType(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError) { _ = InitToken; }
			
		[ExcludeFromCodeCoverage]
		protected internal HvArrayType(Sequence<PlainAtom> text)
			: base(text) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal HvArrayType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected HvArrayType(PlainAtom node)
			: base(node) { _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.ArrayType; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order is Array, then DataTypeArray; SlotCount below must stay equal to the
			// number of cases.
			switch (index) {
				case 0: return slot.Fill(Array);
				case 1: return slot.Fill(DataTypeArray);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		[ExcludeFromCodeCoverage]
		public new static Factory<HvArrayType, Builder> Factory {
			// The NodeFactory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<HvArrayType, Builder> {
			protected override HvArrayType CreateErrorNode(ref LocationInfo location)
				{ return new HvArrayType(ref location); }
			protected override HvArrayType CreateErrorNode(Sequence<PlainAtom> text)
				{ return new HvArrayType(text); }
			public override Builder CreateBuilder(HvArrayType node)
				{ return new Builder(node); }
		}
		// HvArrayType factory will be a singleton
		private static NodeFactory factory;
				
		[ExcludeFromCodeCoverage]
		public HvArrayType Copy(
			HvDataTypeArray dataTypeArray = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Array keyword is always reused from this node; only DataTypeArray can be
			// swapped, and null keeps the current one.
			var node = HvEmit.Instance.CreateArrayType(Array, dataTypeArray ?? DataTypeArray);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Each child passes through the replacer context before a new node is built from the
			// results.
			return HvEmit.Instance.CreateArrayType(ctx.Apply(Array), ctx.Apply(DataTypeArray));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return HvLanguageServices.Instance; }
		}

		static HvArrayType() {
			// Copies the token from HvLanguageServices, which runs that type's static
			// initialization if it has not run yet.
			InitToken = HvLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvArrayType> {
			public override long Key { get { return HvArrayType.uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(HvArrayType node, SerializerContext ctx) {
				ctx.Write(node.Array);
				ctx.Write(node.DataTypeArray);
			}
			protected override HvArrayType CreateObject(SerializerContext ctx) {
				// Uses the filler constructor, so deserialized members are not null-checked.
				return new HvArrayType((SqlKeyword)ctx.Read(), (HvDataTypeArray)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvArrayType> {
			/// <summary>
			/// Only the element-type child is held here; the Array keyword comes from Origin or
			/// from HvEmit.ArrayType.
			/// </summary>
			private BaseBuilder.Member<HvDataTypeArray> dataTypeArray;

			public Builder(HvArrayType origin = null) : base(origin) {
				if (origin != null) {
					this.dataTypeArray.Value = origin.DataTypeArray;
				}
			}

			public override int TypeId { get { return HvConstants.ArrayType; } }

			public HvDataTypeArray DataTypeArray {
				get { return this.dataTypeArray.Value; }
				// Null is rejected at once instead of being left for BuildImpl to report.
				set { this.dataTypeArray.SetValue(value ?? throw new System.ArgumentNullException("value", "DataTypeArray value can't be null."), this); }
			}

			public TBuilder GetDataTypeArrayBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : HvDataTypeArray where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.dataTypeArray);
			}

			public HvDataTypeArray.Builder GetDataTypeArrayBuilder() {
				return GetDataTypeArrayBuilder<HvDataTypeArray, HvDataTypeArray.Builder>(HvDataTypeArray.Factory);
			}
			
			public void SetDataTypeArrayBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvDataTypeArray {
				this.dataTypeArray.SetBuilder(builder, this);
			}

			public MemberProxy<HvDataTypeArray> GetDataTypeArraySlot() {
				return CreateMemberProxy<Builder, HvDataTypeArray>(this, builder => ref builder.dataTypeArray);
			}
			
			protected override HvArrayType BuildImpl() {
				if (Origin != null) {
					// With an origin, a child builder's result wins over the stored value, and the
					// node is built by Copy with the copy-tracker token.
					return Origin.Copy(this.dataTypeArray.Builder?.Build() ?? this.dataTypeArray.Value, CopyTrackerToken);
				}
				try {
					// ArgumentNullException from HvEmit, for example when no DataTypeArray was
					// set, is turned into the builder's missing-member exception.
					return HvEmit.Instance.ArrayType(this.dataTypeArray.Builder?.Build() ?? this.dataTypeArray.Value, Comments);
				}
				catch (System.ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
