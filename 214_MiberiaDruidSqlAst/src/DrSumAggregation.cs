/*
 * Defines an immutable syntax-tree node for a sum aggregation, with a required output-name
 * expression and an optional field-name expression. Both are stored by the DrAggregation base.
 * Nodes come from the validating internal constructors, from Copy, CopyAggregation and Replace
 * through DrEmit.Instance, or from the nested Builder. The Serializer writes the output name as a
 * plain child and the field name through its own Option serialization, and reads them back in the
 * same order. GetSlot exposes output name at 0 and field name at 1.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;


namespace Miberia.Druid.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class DrSumAggregation : DrAggregation
	{

		public const string NodeName = "SumAggregation";

		private static NodeFactory factory;

		/// <summary>
		/// Only OutputName is validated, because FieldName is an Option and may be empty. The
		/// conditional lets validation run inside the initializer; it either throws or yields
		/// outputName.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrSumAggregation(
			SqlExpr outputName,
			Option<SqlExpr> fieldName
		):this(
			 MemberValidation(
				outputName)? outputName : null, fieldName, 0)
		{}

		/// <summary>
		/// Throws ArgumentNullException when outputName is null; otherwise returns true for use in
		/// the constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
		SqlExpr outputName)
		{
			if (outputName == null)
				throw new ArgumentNullException(
					"OutputName",
					"DrSumAggregation must not contain null members.");
			return true;
		}


		/// <summary>
		/// Unvalidated path used by the Serializer. The int only separates this overload from the
		/// validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrSumAggregation(
			SqlExpr outputName,
			Option<SqlExpr> fieldName,
			int filler
		) : base(outputName, fieldName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal DrSumAggregation(
		SqlExpr outputName,
		Option<SqlExpr> fieldName,
		ref LocationInfo locationInfo
		) : this(
		ref locationInfo, 
		 MemberValidation(
			outputName)? outputName : null, fieldName)
		{}

		[ExcludeFromCodeCoverage]
		protected DrSumAggregation(
		ref LocationInfo locationInfo,
		SqlExpr outputName,
		Option<SqlExpr> fieldName
		) : base(ref locationInfo, outputName, fieldName)
		{
		}


		[ExcludeFromCodeCoverage]
		protected DrSumAggregation(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal DrSumAggregation(Sequence<PlainAtom> text)
			: base(text) {}

		/// <summary>
		/// Error node at a source location, passing true as the base error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DrSumAggregation(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected DrSumAggregation(PlainAtom node) : base(node)
		{
		}


        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return DrConstants.SumAggregation; } }

		/// <summary>
		/// Index 1 delegates to the Option itself, so an empty field name fills the slot in
		/// whatever way Option.Fill defines. Any index other than 0 or 1 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.OutputName);
			if (index == 1) return this.FieldName.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }


		[ExcludeFromCodeCoverage]
		public static Factory<DrSumAggregation, Builder> Factory
			{ get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Lets code that holds only a DrAggregation copy this node as its concrete type, through
		/// Copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override DrAggregation CopyAggregation(SqlExpr outputName, Option<SqlExpr>? fieldName, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(outputName, fieldName, trackerTokenSource);
		}

		/// <summary>
		/// Null arguments keep current values. For fieldName, null means keep this node's field
		/// name, while a supplied Option, even an empty one, replaces it. The result is linked to
		/// this node through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrSumAggregation Copy(SqlExpr outputName = null, Option<SqlExpr>? fieldName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copyReturnValue = DrEmit.Instance.CreateSumAggregation(
									 outputName ?? this.OutputName,
									 fieldName ?? this.FieldName);
			this.TrackCopy(copyReturnValue, trackerTokenSource);
			return copyReturnValue;
		}

		/// <summary>
		/// Rebuilds the node with ctx applied to the output name and to the optional field name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return
				DrEmit.Instance.CreateSumAggregation(
							ctx.Apply(OutputName),
							ctx.Apply(FieldName));
		}


        /// <summary>A factory that can create different kinds of nodes for DrSumAggregation</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrSumAggregation, Builder>
		{
			protected override DrSumAggregation CreateErrorNode(ref LocationInfo location)
				{ return new DrSumAggregation(ref location); }
			protected override DrSumAggregation CreateErrorNode(Sequence<PlainAtom> text)
				{ return new DrSumAggregation(text); }

			public override DrSumAggregation.Builder CreateBuilder(DrSumAggregation node)
				{ return new DrSumAggregation.Builder(node); }
		}

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<DrSumAggregation>
		{
			public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Output name first, then the field name through its own Serialize. CreateObject reads
            /// in this same order with Option.Read.
            /// </summary>
            protected override void WriteChildren(DrSumAggregation node, SerializerContext ctx)
			{
				ctx.Write(node.OutputName);
				node.FieldName.Serialize(ctx);
			}

			protected override DrSumAggregation CreateObject(SerializerContext ctx)
			{
				return new DrSumAggregation(
							(SqlExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0
						);
			}
		}
		private const long uniqueKey = 639276723716805753L;

		/// <summary>
		/// Holds a plain nullable member for the field name instead of an Option. An unset or null
		/// member stands for an absent field name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DrSumAggregation>
		{
			private Member<SqlExpr> outputName;
			private Member<SqlExpr> fieldName;
			public Builder(DrSumAggregation origin = null) : base(origin)
			{
				// Field name is copied only when the origin's Option has a value, so an empty
				// Option leaves the member unset.
				if (origin != null)
				{
					outputName.Value = origin.OutputName;
					if (origin.FieldName.HasValue)
						fieldName.Value = origin.FieldName.Value;
				}
			}

			public override int TypeId { get { return DrConstants.SumAggregation; } }

			private static MemberAccessor<SqlExpr, Builder> gOutputName =
				(Builder builder) => ref builder.outputName;

			public SqlExpr OutputName
			{
				get { return outputName.Value; }
				set { 
					outputName.SetValue(
						value ?? throw new ArgumentNullException("value", "OutputName value can't be null."), 
						this);
				}
			}
			public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref outputName); }
			public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr 
			{ outputName.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetOutputNameSlot()
			{
				return CreateMemberProxy(this, gOutputName ?? (gOutputName = (Builder builder) => ref builder.outputName)); 
			}

			private static MemberAccessor<SqlExpr, Builder> gFieldName =
				(Builder builder) => ref builder.fieldName;

			public SqlExpr FieldName
			{
				get { return fieldName.Value; }
				// Unlike the OutputName setter, this one accepts null, because the field name is
				// optional.
				set { 
					fieldName.SetValue(
						value, 
						this);
				}
			}
			public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return GetBuilder(factory, ref fieldName); }
			public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr 
			{ fieldName.SetBuilder(builder, this); }
			public MemberProxy<SqlExpr> GetFieldNameSlot()
			{
				return CreateMemberProxy(this, gFieldName ?? (gFieldName = (Builder builder) => ref builder.fieldName)); 
			}

			/// <summary>
			/// A nested field-name builder, if one is set, takes precedence over the stored value.
			/// On the origin path that result is wrapped with Option.New before it is passed to
			/// Copy. On the other path it is passed straight to DrEmit.Instance.SumAggregation, and
			/// any ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override DrSumAggregation BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(outputName.GetValue(), Option.New<SqlExpr>((this.fieldName.Builder?.Build() ?? this.fieldName.Value)), CopyTrackerToken);

				try
				{
					return DrEmit.Instance.SumAggregation
					(
						outputName.GetValue(), (this.fieldName.Builder?.Build() ?? this.fieldName.Value)
					);
				}
				catch (ArgumentNullException argNull)
				{
					throw GetMissingMemberException(argNull);
				}
			}

		}

	}
}
