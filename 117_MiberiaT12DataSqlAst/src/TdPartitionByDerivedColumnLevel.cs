/*
 * Represents one partitioning level that partitions by a derived column: a required column name
 * and data type, plus an optional add-constant held by the TdPartitioningLevel base. Nodes come
 * from validating constructors, from the Builder (which either copies an origin node or creates a
 * fresh one through TdEmit), or from the Serializer. Copy and Replace also build new nodes through
 * TdEmit.Instance. GetSlot and the serializer share one member order: ColName, DataType, then
 * AddConstant.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdPartitionByDerivedColumnLevel : TdPartitioningLevel
	{
		public const string NodeName = "PartitionByDerivedColumnLevel";

		[FirstAttribute]
		public readonly SqlName ColName;

		public readonly SqlDataType DataType;

		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized output.
		/// </summary>
		private const long uniqueKey = 639276723624230701L;

		/// <summary>
		/// Validation runs inside the constructor-chain argument because C# allows no statements
		/// before : this(...). MemberValidation either throws or returns true, so colName always
		/// passes through unchanged and the null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdPartitionByDerivedColumnLevel(SqlName colName, SqlDataType dataType, Option<TdAddConstant> addConstant): 
			this(MemberValidation(colName, dataType)? colName: null, dataType, addConstant, 0)
		{
		}

		/// <summary>
		/// Checks the members in declaration order and reports only the first null one, so when
		/// both are null the exception names ColName.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName colName, SqlDataType dataType)
		{
			string paramName = null;
			if (colName == null)
				paramName = "ColName";
			else if (dataType == null)
				paramName = "DataType";

			if (paramName != null)
				throw new ArgumentNullException(paramName, "TdPartitionByDerivedColumnLevel must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unvalidated constructor; the unused int only keeps this signature apart from the
		/// validating internal one with the same member types. The Serializer calls it directly, so
		/// deserialized nodes skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdPartitionByDerivedColumnLevel(SqlName colName, SqlDataType dataType, Option<TdAddConstant> addConstant, int __filler) : 
			base(addConstant, 0)
		{
			this.ColName = colName;
			this.DataType = dataType;
		}

		/// <summary>
		/// Same null check as the first constructor, but the base also receives the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdPartitionByDerivedColumnLevel(SqlName colName, SqlDataType dataType, Option<TdAddConstant> addConstant, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(colName, dataType)? colName: null, dataType, addConstant)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdPartitionByDerivedColumnLevel(ref LocationInfo locationInfo, SqlName colName, SqlDataType dataType, Option<TdAddConstant> addConstant) : 
			base(ref locationInfo, addConstant)
		{
			this.ColName = colName;
			this.DataType = dataType;
		}

		[ExcludeFromCodeCoverage]
		protected TdPartitionByDerivedColumnLevel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; used by NodeFactory, and ColName and DataType stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdPartitionByDerivedColumnLevel(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node at a location: the base receives isError true and the members stay null, so
		/// code reading an error node must not assume ColName or DataType are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdPartitionByDerivedColumnLevel(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdPartitionByDerivedColumnLevel(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.PartitionByDerivedColumnLevel;
			}
		}
		/// <summary>
		/// Index 0 is ColName, 1 is DataType and 2 is AddConstant, which matches SlotCount of 3;
		/// any other index throws ArgumentException. Adding a member means changing both this
		/// switch and SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.ColName);
				case 1:
					return slot.Fill(this.DataType);
				case 2:
					return this.AddConstant.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Created on first access and cached in the static field, so later calls return the same
		/// instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdPartitionByDerivedColumnLevel, TdPartitionByDerivedColumnLevel.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdPartitionByDerivedColumnLevel.NodeFactory());
			}
		}

		/// <summary>
		/// Lets base-class code change only the add-constant: the omitted name and type arguments
		/// are null, which Copy treats as keeping the current values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdPartitioningLevel CopyPartitioningLevel(Nullable<Option<TdAddConstant>> addConstant, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(
				addConstant: addConstant,
				trackerTokenSource: trackerTokenSource
			);
		}

		/// <summary>
		/// A null colName or dataType keeps the current member, so neither can be cleared through
		/// Copy. A missing Nullable addConstant keeps the current Option, while any supplied
		/// Option, even an empty one, replaces it. TrackCopy then links the new node to this one
		/// through the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdPartitionByDerivedColumnLevel Copy(SqlName colName = null, SqlDataType dataType = null, Nullable<Option<TdAddConstant>> addConstant = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreatePartitionByDerivedColumnLevel(colName ?? this.ColName, dataType ?? this.DataType, addConstant.HasValue? addConstant.Value: this.AddConstant);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreatePartitionByDerivedColumnLevel(
				colName: ctx.Apply(ColName),
				dataType: ctx.Apply(DataType),
				addConstant: ctx.Apply(AddConstant)
			);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdPartitionByDerivedColumnLevel, TdPartitionByDerivedColumnLevel.Builder>
		{
			protected override TdPartitionByDerivedColumnLevel CreateErrorNode(ref LocationInfo location)
			{
				return new TdPartitionByDerivedColumnLevel(ref location);
			}

			protected override TdPartitionByDerivedColumnLevel CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdPartitionByDerivedColumnLevel(text);
			}

			public override TdPartitionByDerivedColumnLevel.Builder CreateBuilder(TdPartitionByDerivedColumnLevel node)
			{
				return new TdPartitionByDerivedColumnLevel.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdPartitionByDerivedColumnLevel>
		{
			public override long Key
			{
				get
				{
					return TdPartitionByDerivedColumnLevel.uniqueKey;
				}
			}

			/// <summary>
			/// The write order must match the read order in CreateObject; swapping two lines would
			/// cast the wrong child.
			/// </summary>
			protected override void WriteChildren(TdPartitionByDerivedColumnLevel node, SerializerContext ctx)
			{
				ctx.Write(node.ColName);
				ctx.Write(node.DataType);
				node.AddConstant.Serialize(ctx);
			}

			/// <summary>
			/// Reads the members back in the order they were written and uses the unvalidated
			/// constructor, so no null check runs here.
			/// </summary>
			protected override TdPartitionByDerivedColumnLevel CreateObject(SerializerContext ctx)
			{
				return new TdPartitionByDerivedColumnLevel(
					(SqlName) ctx.Read(),
					(SqlDataType) ctx.Read(),
					Option<TdAddConstant>.Read(ctx),
					0
				);
			}
		}
		

		/// <summary>
		/// Each member holds either a value or a nested builder. The ColName and DataType setters
		/// reject null, but the AddConstant setter accepts null because the constant is optional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdPartitionByDerivedColumnLevel>
		{
			private BaseBuilder.Member<SqlName> colName;
			
			public SqlName ColName
			{
				get
				{
					return this.colName.Value;
				}
				set
				{
					this.colName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColName value can't be null."), this);
				}
			}
			public TBuilder GetColNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.colName);
			}

			public void SetColNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				this.colName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The static lambda returns a ref to the field, so the proxy reads and writes this
			/// builder's member in place.
			/// </summary>
			public MemberProxy<SqlName> GetColNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdPartitionByDerivedColumnLevel.Builder, SqlName>(this, static builder => ref builder.colName);
			}
			

			private BaseBuilder.Member<SqlDataType> dataType;
			
			public SqlDataType DataType
			{
				get
				{
					return this.dataType.Value;
				}
				set
				{
					this.dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
				}
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataType where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlDataType
			{
				this.dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdPartitionByDerivedColumnLevel.Builder, SqlDataType>(this, static builder => ref builder.dataType);
			}
			

			private BaseBuilder.Member<TdAddConstant> addConstant;
			
			public TdAddConstant AddConstant
			{
				get
				{
					return this.addConstant.Value;
				}
				set
				{
					this.addConstant.SetValue(value, this);
				}
			}
			public TBuilder GetAddConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdAddConstant where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<TdAddConstant, TNode, TBuilder>(factory, ref this.addConstant);
			}

			public void SetAddConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdAddConstant
			{
				this.addConstant.SetBuilder(builder, this);
			}

			public MemberProxy<TdAddConstant> GetAddConstantSlot()
			{
				return BaseBuilder.CreateMemberProxy<TdPartitionByDerivedColumnLevel.Builder, TdAddConstant>(this, static builder => ref builder.addConstant);
			}
			

			/// <summary>
			/// A builder made from an origin starts with that origin's values. The constant is
			/// copied only when present; otherwise that member stays unset.
			/// </summary>
			public Builder(TdPartitionByDerivedColumnLevel origin = null) : base(origin)
			{
				if (origin != null)
				{
					
				this.colName.Value = origin.ColName;
				
				this.dataType.Value = origin.DataType;
				if (origin.AddConstant.HasValue)
				{
					this.addConstant.Value = origin.AddConstant.Value;
				}
				}
			}
			
			public override int TypeId 
			{
				get
				{
					return TdConstants.PartitionByDerivedColumnLevel;
				}
			}

			/// <summary>
			/// With an origin, the result is a copy of it. A nested constant builder takes
			/// precedence over a stored value, and the result is wrapped in Option.New, so Copy
			/// always replaces the origin's constant. Without an origin, TdEmit creates the node,
			/// and an ArgumentNullException for an unset required member is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override TdPartitionByDerivedColumnLevel BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(
						colName: this.colName.GetValue(),
						dataType: this.dataType.GetValue(),
						addConstant: Option.New(this.addConstant.Builder?.Build() ?? this.addConstant.Value),
						trackerTokenSource: CopyTrackerToken
					);

				try
				{
					return TdEmit.Instance.PartitionByDerivedColumnLevel(
						colName: this.colName.GetValue(),
						dataType: this.dataType.GetValue(),
						addConstant: this.addConstant.Builder?.Build() ?? this.addConstant.Value
					);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
