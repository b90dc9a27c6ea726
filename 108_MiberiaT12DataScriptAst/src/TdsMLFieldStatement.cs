using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using CategoryAttribute = Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// The position and data type part of a Multi Load field definition. Both members are required.
	/// </summary>
	public class TdsMLFieldStatement
		: TdsStat, IMLoadAst
	{
		public const string NodeName = "MLFieldStatement";

		public readonly TdsStartPosition StartPosition;

		public readonly TdsDataType DataType;

		#region Construction

		#region Constructors

		/// <summary>
		/// Runs the validation inside the constructor chain so it throws before the base
		/// constructor runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLFieldStatement(
			TdsStartPosition startPosition,
			TdsDataType dataType)
			: this(MemberValidation(startPosition, dataType) ? startPosition : null, dataType, 0) { }

		#endregion

		#region Validation

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsStartPosition startPosition, TdsDataType dataType)
		{
			// Reports only the first null member, checked in the order StartPosition, DataType.
			string nullMember = (startPosition == null) ? "StartPosition" : (dataType == null) ? "DataType" : null;
			if (nullMember != null)
				throw new System.ArgumentNullException(nullMember, "TdsMLFieldStatement must not contain null members.");
			return true;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Used by deserialization: no validation and no location info; the int only selects this
		/// overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLFieldStatement(
			TdsStartPosition startPosition,
			TdsDataType dataType,
			int __filler)
			: base(0)
		{
			this.StartPosition = startPosition;
			this.DataType = dataType;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLFieldStatement(TdsStartPosition startPosition,
			TdsDataType dataType, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(startPosition, dataType) ? startPosition : null, dataType) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLFieldStatement(ref LocationInfo locationInfo,
			TdsStartPosition startPosition,
			TdsDataType dataType)
			: base(ref locationInfo, false)
		{
			this.StartPosition = startPosition;
			this.DataType = dataType;
		}

		/// <summary>
		/// Error nodes leave both members null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLFieldStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLFieldStatement(Sequence<PlainAtom> text)
			: base(text) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLFieldStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLFieldStatement(PlainAtom node) : base(node) { }

		#endregion

		#endregion

		#region Overrides

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.MLFieldStatement; } }

		/// <summary>
		/// Slot indices 0 and 1 must match the write order in the serializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(this.StartPosition);
			if (index == 1)
				return slot.Fill(this.DataType);
			throw new System.ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		#endregion

		#region Factory

		private static NodeFactory factory;

		/// <summary>Returns a factory object capable of generating nodes of type TdsMLFieldStatement</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsMLFieldStatement, Builder> Factory
		{
			// Lazy and unsynchronized; a race can create more than one factory, and this has no
			// effect on the result.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLFieldStatement, Builder>
		{
			protected override TdsMLFieldStatement CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLFieldStatement(ref location);
			}

			protected override TdsMLFieldStatement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLFieldStatement(text);
			}

			public override Builder CreateBuilder(TdsMLFieldStatement node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Copy and Replace Support

		/// <summary>
		/// Null arguments keep the current value. Since both members are required, a member cannot
		/// be cleared through Copy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsMLFieldStatement Copy(
			TdsStartPosition startPosition = null,
			TdsDataType dataType = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdsEmit.Instance.CreateMLFieldStatement(
				startPosition ?? this.StartPosition,
				dataType ?? this.DataType
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLFieldStatement(
				ctx.Apply(this.StartPosition),
				ctx.Apply(this.DataType)
			);
		}

		#endregion

		#region Serialization

		/// <summary>Exports a serializer instance for this node type.</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsMLFieldStatement>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// CreateObject reads in this same order; the two must change together.
			/// </summary>
			protected override void WriteChildren(
				TdsMLFieldStatement node,
				SerializerContext ctx)
			{
				ctx.Write(node.StartPosition);
				ctx.Write(node.DataType);
			}

			protected override TdsMLFieldStatement CreateObject(SerializerContext ctx)
			{
				return new TdsMLFieldStatement(
					(TdsStartPosition)ctx.Read(),
					(TdsDataType)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// This serialization key must stay stable and must not match the key of any other node
		/// type.
		/// </summary>
		const long uniqueKey = 639276723739016121L;

		#endregion

		#region Builder

		/// <summary>
		/// Builder class for type TdsMLFieldStatement.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLFieldStatement>
		{
			#region Constructors

			public Builder(TdsMLFieldStatement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.startPosition.Value = origin.StartPosition;
					this.dataType.Value = origin.DataType;
				}
			}

			#endregion

			#region Overrides

			public override int TypeId { get { return TdsConstants.MLFieldStatement; } }

			#endregion

			#region Members

			private Member<TdsStartPosition> startPosition;
			/// <summary>
			/// Member accessor.
			/// </summary>
			public TdsStartPosition StartPosition
			{
				get { return this.startPosition.Value; }
				set
				{
					// Refuses null even when the builder has an origin.
					this.startPosition.SetValue(value ?? throw new ArgumentNullException("value", "StartPosition value can't be null."), this);
				}
			}

			/// <summary>
			/// Return a builder that allows to modify StartPosition. If a builder is already associated to this member, the builder is reused. 
			/// Otherwise a new builder is created from the factory parameter. 
			/// </summary>
			public TBuilder GetStartPositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsStartPosition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.startPosition);
			}

			/// <summary>
			/// Sets the value of StartPosition to the value returned by the builder argument.
			/// </summary>
			public void SetStartPositionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsStartPosition
			{
				this.startPosition.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy object which is written each time that the inner tree nodes finishes to build.
			/// </summary>
			public MemberProxy<TdsStartPosition> GetStartPositionSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.startPosition);
			}

			private Member<TdsDataType> dataType;
			/// <summary>
			/// Member accessor.
			/// </summary>
			public TdsDataType DataType
			{
				get { return this.dataType.Value; }
				set
				{
					this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
				}
			}

			/// <summary>
			/// Return a builder that allows to modify DataType. If a builder is already associated to this member, the builder is reused. 
			/// Otherwise a new builder is created from the factory parameter. 
			/// </summary>
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.dataType);
			}

			/// <summary>
			/// Sets the value of DataType to the value returned by the builder argument.
			/// </summary>
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsDataType
			{
				this.dataType.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy object which is written each time that the inner tree nodes finishes to build.
			/// </summary>
			public MemberProxy<TdsDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.dataType);
			}

			#endregion

			#region Build

			/// <summary>
			/// Creates a tree node from the data that the builder contains. 
			/// </summary>
			protected override TdsMLFieldStatement BuildImpl()
			{
				// Copy treats null as "keep origin's value", so members never set fall back to the
				// origin's values.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.startPosition.GetValue(),
						this.dataType.GetValue(),
						this.CopyTrackerToken
					);
				// Without an origin, a missing member shows up as ArgumentNullException from
				// validation and is reported as a missing member.
				try
				{
					return TdsEmit.Instance.MLFieldStatement(
						this.startPosition.GetValue(),
						this.dataType.GetValue()
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

			#endregion
		}

		#endregion
	}
}
