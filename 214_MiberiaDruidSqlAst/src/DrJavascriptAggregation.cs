/*
 * An aggregation node with a required OutputName expression and an optional FieldName held as
 * Option<SqlExpr>; the base DrAggregation stores both. Monitored constructors validate only
 * OutputName before chaining to unmonitored ones, which the serializer uses. CopyAggregation sends
 * base-level copies through this type's Copy, so the result keeps its concrete type. The
 * serializer writes OutputName, then lets FieldName serialize itself, and reads both back in that
 * order. The nested Builder keeps FieldName unset when the origin has none and wraps whatever it
 * resolves back into an Option when it builds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Druid.Sql.Ast
{
	#region class DrJavascriptAggregation
	public class DrJavascriptAggregation : DrAggregation
	{
		public const string NodeName = "JavascriptAggregation";
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const Int64 uniqueKey = 639276723716756379L;
		#region Constructors
		#region Monitored
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr outputName)
		{
			// Only OutputName is checked; FieldName is an Option struct and is passed through
			// without validation.
			string __paramName = outputName == null ? "OutputName" : null;
			if (__paramName != null)
				throw new ArgumentNullException(__paramName, "DrJavascriptAggregation must not contain null members.");
			// Always true when it returns, which lets the constructor chains use it inside a
			// conditional.
			return true;
		}
		#endregion //Monitored
		#endregion //Constructors

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DrJavascriptAggregation, DrJavascriptAggregation.Builder>
		{
			protected override DrJavascriptAggregation CreateErrorNode(ref LocationInfo location)
			{
				return new DrJavascriptAggregation(ref location);
			}
			protected override DrJavascriptAggregation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DrJavascriptAggregation(text);
			}

			public override DrJavascriptAggregation.Builder CreateBuilder(DrJavascriptAggregation node)
			{
				return new DrJavascriptAggregation.Builder(node);
			}
		}
		private static DrJavascriptAggregation.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<DrJavascriptAggregation, DrJavascriptAggregation.Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field.
				return DrJavascriptAggregation.factory ?? (DrJavascriptAggregation.factory = new DrJavascriptAggregation.NodeFactory());
			}
		}
		#endregion //Factory

		#region Splicing
		/// <summary>
		/// Null for outputName keeps the current one. Null for the nullable fieldName keeps the
		/// current Option, while any supplied Option, even one without a value, replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DrJavascriptAggregation Copy(SqlExpr outputName = null, Option<SqlExpr>? fieldName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var clone = DrEmit.Instance.CreateJavascriptAggregation(outputName ?? this.OutputName, fieldName ?? this.FieldName);
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}
		[ExcludeFromCodeCoverage]
		override protected Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to both the expression and the optional field, producing a new
			// node.
			return DrEmit.Instance.CreateJavascriptAggregation(ctx.Apply(OutputName),ctx.Apply(FieldName));
		}
		/// <summary>
		/// Lets code that works on DrAggregation copy this node and still get a
		/// DrJavascriptAggregation back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override DrAggregation CopyAggregation(SqlExpr outputName, Option<SqlExpr>? fieldName, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(outputName, fieldName, trackerTokenSource);
		}
		#endregion //Splicing

		#region Constructors
		#region Constructors
		#region Monitored
		/// <summary>
		/// Validates outputName and then delegates to the unmonitored constructor; the filler value
		/// only selects the overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DrJavascriptAggregation(SqlExpr outputName, Option<SqlExpr> fieldName) : this(DrJavascriptAggregation.MemberValidation(outputName) ? outputName : null, fieldName, 0)
		{
		}
		#endregion //Monitored

		#region Unmonitored
		/// <summary>
		/// Does no null check; Serializer.CreateObject rebuilds nodes through here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrJavascriptAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, Int32 __filler) : base(outputName,fieldName,0)
		{
		}
		#endregion //Unmonitored
		#endregion //Constructors
		#region Constructors
		#region Monitored
		[ExcludeFromCodeCoverage]
		internal DrJavascriptAggregation(SqlExpr outputName, Option<SqlExpr> fieldName, ref LocationInfo locationInfo) : this(ref locationInfo, DrJavascriptAggregation.MemberValidation(outputName) ? outputName : null, fieldName)
		{
		}
		#endregion //Monitored

		#region Unmonitored
		[ExcludeFromCodeCoverage]
		protected DrJavascriptAggregation(ref LocationInfo locationInfo, SqlExpr outputName, Option<SqlExpr> fieldName) : base(ref locationInfo,outputName,fieldName)
		{
		}
		#endregion //Unmonitored
		#endregion //Constructors
		#region Deserializer's Constructors
		/// <summary>
		/// This constructor and the three below pass no members to the base; the factory's
		/// CreateErrorNode overloads use the text and location ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DrJavascriptAggregation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrJavascriptAggregation(Sequence<PlainAtom> text) : base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal DrJavascriptAggregation(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected DrJavascriptAggregation(PlainAtom node)
			: base(node)
		{
		}
		#endregion //Deserializer's Constructors
		#endregion //Constructors

		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DrJavascriptAggregation>
		{
			public override Int64 Key { get { return DrJavascriptAggregation.uniqueKey; } }
			protected override void WriteChildren(DrJavascriptAggregation node, SerializerContext ctx)
			{
				ctx.Write<SqlExpr>(node.OutputName);
				// FieldName writes its own encoding, which Option<SqlExpr>.Read in CreateObject
				// must mirror.
				node.FieldName.Serialize(ctx);
			}
			protected override DrJavascriptAggregation CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so OutputName is read before the option,
				// matching WriteChildren.
				return new DrJavascriptAggregation((SqlExpr) ctx.Read(), Option<SqlExpr>.Read(ctx), 0);
			}
		}
		#endregion //Serialization

		#region Implementation
		[ExcludeFromCodeCoverage]
		protected override Int32 AstType
		{
			get
			{
				return DrConstants.JavascriptAggregation;
			}
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			// Valid indexes are 0 and 1, matching SlotCount; any other index throws.
			if (index == 0)
				return slot.Fill(OutputName);
			// The option fills the slot itself, so this covers both the present and the absent
			// case.
			if (index == 1)
				return FieldName.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override Int32 SlotCount
		{
			get
			{
				return 2;
			}
		}
		#endregion //Implementation

		#region Builder class : DrJavascriptAggregation.Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DrJavascriptAggregation>
		{
			private BaseBuilder.Member<SqlExpr> outputName;
			private BaseBuilder.Member<SqlExpr> fieldName;
			#region Constructors
			public Builder(DrJavascriptAggregation origin = null) : base(origin)
			{
				if (origin != null)
				{
					outputName.Value = origin.OutputName;
					// An absent FieldName leaves the builder member unset rather than assigning a
					// value.
					if (origin.FieldName.HasValue)
					{
						fieldName.Value = origin.FieldName.Value;
					}
				}
			}
			#endregion //Constructors

			#region Properties
			public override Int32 TypeId
			{
				get
				{
					return DrConstants.JavascriptAggregation;
				}
			}
			#region Member1 OutputName: SqlExpr
			public SqlExpr OutputName
			{
				get
				{
					return outputName.Value;
				}
				set
				{
					outputName.SetValue(value ?? throw new ArgumentNullException("value", "OutputName value can't be null."), this);
				}
			}
			public TBuilder GetOutputNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref outputName);
			}
			public void SetOutputNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				outputName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetOutputNameSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(__ => ref __.outputName));
			}
			#endregion //Member1 OutputName: SqlExpr
			#region Member2 FieldName: Option<SqlExpr>
			public SqlExpr FieldName
			{
				get
				{
					return fieldName.Value;
				}
				set
				{
					// Unlike OutputName, null is accepted here because the member is optional.
					fieldName.SetValue(value, this);
				}
			}
			/// <summary>
			/// The member is passed by reference so the factory's builder is attached to this
			/// field.
			/// </summary>
			public TBuilder GetFieldNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref fieldName);
			}
			public void SetFieldNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				fieldName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetFieldNameSlot()
			{
				// The accessor returns a reference to the field, so the proxy works on this
				// builder's member directly.
				return BaseBuilder.CreateMemberProxy(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(__ => ref __.fieldName));
			}
			#endregion //Member2 FieldName: Option<SqlExpr>
			#endregion //Properties

			#region Build
			protected override DrJavascriptAggregation BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(outputName.GetValue(), Option.New<SqlExpr>(fieldName.Builder?.Build() ?? fieldName.Value), CopyTrackerToken);
				try
				{
					// FieldName is passed as a plain expression. Only a missing OutputName is
					// expected to raise ArgumentNullException, which is turned into the
					// missing-member exception.
					return DrEmit.Instance.JavascriptAggregation(outputName.GetValue(), fieldName.Builder?.Build() ?? fieldName.Value);
				}
				catch (ArgumentNullException __e)
				{
					throw GetMissingMemberException(__e);
				}
			}
			#endregion //Build
		}
		#endregion //Builder class
	}
	#endregion //DrJavascriptAggregation
}
