/*
 * Supplies construction, copying, rewriting, serialization and building for the EVERY partition
 * element, and declares the fields and slots of the parenthesized partition spec. The EVERY node
 * follows the same pattern as the spec node. Validating constructors reject null children and then
 * forward to field-assigning ones. Copy and Replace emit new nodes through GPEmit, and a
 * MEF-exported Serializer writes and reads the children in one fixed order. DataType is an Option,
 * so it is exempt from the null check, is serialized by the Option itself and is copied through a
 * nullable Option parameter that tells "keep" from "set".
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;


namespace Miberia.GP.Sql.Ast
{
	public partial class GPEveryPartitionElement : GPCompound
	{
		#region Constructors
		/// <summary>
		/// dataType is left out of validation because an absent Option is valid; every other child
		/// is required.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPEveryPartitionElement(SqlKeyword every, SqlPunctuator lpar, Option<SqlDataType> dataType, SqlExpr value, SqlPunctuator rpar)
		: this(MemberValidation(every, lpar, value, rpar) ? every : null, lpar, dataType, value, rpar, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword every, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar)
		{
			// Nulls are tested in field order: with every and value both null, the exception names
			// "Every".
			string as_ = every == null? "Every" : lpar == null? "Lpar" : value == null? "Value" : rpar == null? "Rpar" : null;
			if (as_ != null)
			{
				throw new System.ArgumentNullException(as_, "GPEveryPartitionElement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns the fields without validation. The Serializer uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPEveryPartitionElement(SqlKeyword every, SqlPunctuator lpar, Option<SqlDataType> dataType, SqlExpr value, SqlPunctuator rpar, int __filler)
		: base(0)		{
			Every = every;
			Lpar = lpar;
			DataType = dataType;
			Value = value;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		internal GPEveryPartitionElement(SqlKeyword every, SqlPunctuator lpar, Option<SqlDataType> dataType, SqlExpr value, SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(every, lpar, value, rpar) ? every : null, lpar, dataType, value, rpar)
		{
		}
		[ExcludeFromCodeCoverage]
		protected GPEveryPartitionElement(ref LocationInfo locationInfo, SqlKeyword every, SqlPunctuator lpar, Option<SqlDataType> dataType, SqlExpr value, SqlPunctuator rpar)
		: base(ref locationInfo, false)		{
			Every = every;
			Lpar = lpar;
			DataType = dataType;
			Value = value;
			Rpar = rpar;
		}
		[ExcludeFromCodeCoverage]
		protected GPEveryPartitionElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal GPEveryPartitionElement(Sequence<PlainAtom> text) : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal GPEveryPartitionElement(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected GPEveryPartitionElement(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Footprint

		/// <summary>
		/// Returned as this node's Serializer Key, which ties serialized data to this type.
		/// </summary>
		private const long uniqueKey = 639276723828010084L;

		private static Factory<GPEveryPartitionElement, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<GPEveryPartitionElement, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null dataType keeps this.DataType. Any supplied Option replaces it, so passing an
		/// empty Option is how a copy can drop the data type. A null value keeps the current
		/// expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPEveryPartitionElement Copy(Option<SqlDataType>? dataType = null, SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = GPEmit.Instance.CreateEveryPartitionElement(
				every: this.Every, lpar: this.Lpar, dataType: dataType.HasValue ? dataType.Value : this.DataType, value: value ?? this.Value, rpar: this.Rpar);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		#endregion


		#region Accept / Replace

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			var _every = ctx.Apply(Every);
			var _lpar = ctx.Apply(Lpar);
			// DataType is passed to ctx.Apply as a whole Option, in the same field order as the
			// other children.
			var _dataType = ctx.Apply(DataType);
			var _value = ctx.Apply(Value);
			var _rpar = ctx.Apply(Rpar);
			return GPEmit.Instance.CreateEveryPartitionElement(
				every: _every, lpar: _lpar, dataType: _dataType, value: _value, rpar: _rpar);
		}
		#endregion

		#region Nested types

		#region NodeFactory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPEveryPartitionElement, Builder>
		{
			protected override GPEveryPartitionElement CreateErrorNode(ref LocationInfo location)
			{
				return new GPEveryPartitionElement(ref location);
			}
			protected override GPEveryPartitionElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPEveryPartitionElement(text);
			}

			public override Builder CreateBuilder(GPEveryPartitionElement node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPEveryPartitionElement>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(GPEveryPartitionElement node, SerializerContext ctx)
			{
				ctx.Write(node.Every);
				ctx.Write(node.Lpar);
				// The Option serializes itself. CreateObject reads it back at the same position
				// with Option<SqlDataType>.Read.
				node.DataType.Serialize(ctx);
				ctx.Write(node.Value);
				ctx.Write(node.Rpar);
			}

			protected override GPEveryPartitionElement CreateObject(SerializerContext ctx)
			{
				var Every = (SqlKeyword) ctx.Read();
				var Lpar = (SqlPunctuator) ctx.Read();
				var DataType = Option<SqlDataType>.Read(ctx);
				var Value = (SqlExpr) ctx.Read();
				var Rpar = (SqlPunctuator) ctx.Read();
				// Uses the filler overload, so deserialized nodes bypass MemberValidation.
				return new GPEveryPartitionElement(Every, Lpar, DataType, Value, Rpar, 0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPEveryPartitionElement>
		{
			/// <summary>
			/// Only the data type and the value are editable. The keyword and punctuators come from
			/// the origin when a copy is built.
			/// </summary>
			Member<SqlDataType> dataType;
			Member<SqlExpr> value;

			public Builder(GPEveryPartitionElement origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// The data type is copied in only when present, so an origin without one
					// leaves the member unset.
					if (origin.DataType.HasValue)
					{
						this.dataType.Value = origin.DataType.Value;
					}
					this.value.Value = origin.Value;
				}
			}

			public override int TypeId => GPConstants.EveryPartitionElement;

			public SqlDataType DataType
			{
				get => dataType.Value;
				// Unlike Value, this setter does not reject null, because the data type is
				// optional.
				set => dataType.SetValue(value, this);
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.dataType);

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
				=> this.dataType.SetBuilder(builder, this);

			public MemberProxy<SqlDataType> GetDataTypeSlot()
				=> this.CreateMemberProxy<Builder, SqlDataType>(_ => ref _.dataType);

			public SqlExpr Value
			{
				get => value.Value;
				// Value is required, so null is rejected here at assignment.
				set => this.value.SetValue(value ?? throw new System.ArgumentNullException("value", $"Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.value);

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
				=> this.value.SetBuilder(builder, this);

			public MemberProxy<SqlExpr> GetValueSlot()
				=> this.CreateMemberProxy<Builder, SqlExpr>(_ => ref _.value);

			protected override GPEveryPartitionElement BuildImpl()
			{
				if (Origin != null)
				{
					// The data type is always wrapped with Option.New and passed as a non-null
					// Option, so this Copy replaces the origin's data type instead of keeping it.
					// The result comes from a nested builder if one is set, otherwise from the
					// stored value.
					return this.Origin.Copy(
						dataType: Option.New<SqlDataType>((this.dataType.Builder as IBuilder<SqlDataType>)?.Build() ?? this.dataType.Value), value: this.value.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
			    
				// Without an origin, only the value, the data type and Comments reach GPEmit. An
				// ArgumentNullException raised while emitting is converted through
				// GetMissingMemberException.
				try { return GPEmit.Instance.EveryPartitionElement(value: this.value.GetValue(), dataType: (this.dataType.Builder as IBuilder<SqlDataType>)?.Build() ?? this.dataType.Value, comments: Comments); } catch (ArgumentNullException extex) { throw GetMissingMemberException(extex); }
			}
		}
		#endregion

		#endregion
	}

	// ParenthesizedPartitionSpec: '(' partition_spec ')'
	public partial class GPParenthesizedPartitionSpec : GPCompound, IGPPartitionOption
	{
		public const string NodeName = "ParenthesizedPartitionSpec";
        
		public readonly SqlPunctuator Lpar;
		public readonly GPPartitionOrSubpartitionSpec PartitionSpec;
		public readonly SqlPunctuator Rpar;


		[ExcludeFromCodeCoverage]
		protected override int AstType => GPConstants.ParenthesizedPartitionSpec;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order: Lpar is 0, PartitionSpec is 1 and Rpar is 2. Any other
			// index throws, which matches a SlotCount of 3.
			return index switch
			{
				0 => slot.Fill(this.Lpar),
				1 => slot.Fill(this.PartitionSpec),
				2 => slot.Fill(this.Rpar),
				_ => throw new System.ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
	}
}
