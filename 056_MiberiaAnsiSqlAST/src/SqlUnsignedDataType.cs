/*
 * Models the UNSIGNED form of a data type as a compound node with two children: the UNSIGNED
 * keyword and the wrapped SqlDataType. It reports the wrapped type's value, size and name as its
 * own. The validating constructors reject null children, while the filler and error constructors
 * skip that check. Copy, Replace and the Builder rebuild nodes through SqlEmit, and the nested
 * Serializer writes and reads the two children in slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST {
	/// <summary>
	/// Unsigned data type
	/// </summary>
	/// <remarks>
	/// Unsigned data type: UNSIGNED DataType
	/// </remarks>
	public class SqlUnsignedDataType : SqlDataType {
		#region Members

		public new const string NodeName = "UnsignedDataType";

		public readonly SqlKeyword Unsigned;

		public readonly SqlDataType DataType;
		#endregion

		/// <summary>
		/// Value, GetSize and GetName all forward to DataType, so through these members an UNSIGNED
		/// node reports the same results as its inner type.
		/// </summary>
		public override SqlType Value
		{
			get
			{
				return DataType.Value;
			}
		}

		public override ITypeSize GetSize()
		{
			return DataType.GetSize();
		}

		public override string GetName(NameFormat format)
		{
			return DataType.GetName(format);
		}

		#region Constructors

		/// <summary>
		/// Validation runs inside the constructor initializer because the chained constructor
		/// assigns the fields. The ternary never yields null, since MemberValidation either returns
		/// true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUnsignedDataType(SqlKeyword unsigned, SqlDataType dataType)
			: this(MemberValidation(unsigned, dataType) ? unsigned : null , dataType, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword unsigned, SqlDataType dataType)
		{
			// Unsigned is checked before DataType, so when both are null the exception names only
			// Unsigned. A null DataType is reported under SqlDataType.NodeName.
			string missingMember =
				unsigned == null ? "Unsigned" :
				dataType == null ? SqlDataType.NodeName :
				null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "SqlUnsignedDataType must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int parameter only separates this overload from the validating one. It
		/// assigns the children unchecked and is the constructor the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUnsignedDataType(SqlKeyword unsigned, SqlDataType dataType, int __filler)
			: base(0)
		{
			Unsigned=unsigned;
			DataType=dataType;
		}

		[ExcludeFromCodeCoverage]
		internal SqlUnsignedDataType(SqlKeyword unsigned, SqlDataType dataType, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(unsigned, dataType) ? unsigned : null , dataType)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlUnsignedDataType(ref LocationInfo locationInfo, SqlKeyword unsigned, SqlDataType dataType)
			: base(ref locationInfo, false)
		{
			Unsigned=unsigned;
			DataType=dataType;
		}

		/// <summary>
		/// Error-node constructors forward isError to the base and leave Unsigned and DataType
		/// null. The single-argument ref LocationInfo overload always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUnsignedDataType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlUnsignedDataType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlUnsignedDataType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlUnsignedDataType(PlainAtom node)
			:base(node)
		{
		}
		#endregion Constructors

		#region Overridden properties

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SqlConstants.UnsignedDataType; }
		}

		#endregion Overridden properties

		#region Internal structure manipulation API

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Unsigned and index 1 is DataType; this order must agree with SlotCount
			// and with the Serializer's write order.
			switch(index) {
				case 0:
					return slot.Fill(Unsigned);
				case 1:
					return slot.Fill(DataType);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		#endregion Internal structure manipulation API

		#region Factory

		static NodeFactory factory;
		#endregion

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlUnsignedDataType, Builder> {
			protected override SqlUnsignedDataType CreateErrorNode(ref LocationInfo location)
			{
				return new SqlUnsignedDataType(ref location);
			}

			protected override SqlUnsignedDataType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlUnsignedDataType(text);
			}

			public override Builder CreateBuilder(SqlUnsignedDataType node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Factory of factories
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlUnsignedDataType, Builder> Factory {
			// The NodeFactory is created on first access and reused after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#region Copy

		/// <summary>
		/// A null dataType keeps the current DataType, so Copy cannot clear it. Unsigned is always
		/// carried over from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUnsignedDataType Copy(
			SqlDataType dataType = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateUnsignedDataType(
				Unsigned,
				dataType ?? DataType
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and a new node is emitted from
			// the results.
			return SqlEmit.Instance.CreateUnsignedDataType(
				ctx.Apply(Unsigned),
				ctx.Apply(DataType)
			);
		}
		#endregion

		#region Serializer

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlUnsignedDataType> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlUnsignedDataType node, SerializerContext ctx)
			{
				ctx.Write(node.Unsigned);
				ctx.Write(node.DataType);
			}

			protected override SqlUnsignedDataType CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields Unsigned and the
				// second yields DataType, matching WriteChildren.
				return new SqlUnsignedDataType((SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), 0);
			}
		}
		#endregion

		#region Unique key
		private const long uniqueKey = 639276723486567068L;
		#endregion Unique key

		#region Builder

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUnsignedDataType> {
			/// <summary>
			/// The builder tracks only the DataType child. Unsigned comes from Origin when copying
			/// and is not passed when emitting a new node.
			/// </summary>
			Member<SqlDataType> dataType;

			/// <exclude/>
			public Builder(SqlUnsignedDataType origin = null)
				: base((SqlUnsignedDataType)origin)
			{
				if (origin != null) {
					dataType.Value = origin.DataType;
				}
			}

			public override int TypeId {
				get { return SqlConstants.UnsignedDataType; }
			}


			/// <summary>
			/// Gets or sets the DataType value.
			/// </summary>
			/// <value>DataType value.</value>
			/// <exception cref="ArgumentNullException">Value can't be null.</exception>
			public SqlDataType DataType
			{
				get {
					return dataType.Value;
				}
				set {
					// A null value throws here, before the member is changed.
					dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
				}
			}

			/// <summary>
			/// Gets the builder instance for the sub-tree rooted 
			/// at the DataType child
			/// </summary>
			/// <param name="factory">Builder factory</param>
			/// <returns>
			/// same instance as builder
			/// </returns>
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dataType);
			}

			/// <summary>
			/// Sets the builder for the sub-tree rooted 
			/// at the DataType child.
			/// </summary>
			/// <param name="builder">Builder</param>
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			/// <summary>
			/// Retrieves a proxy object that provides dynamic access to the DataType slot.
			/// </summary>
			/// <returns>Proxy object</returns>
			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.dataType);
			}

			/// <summary>
			/// With an Origin, the node is copied using the builder's DataType and copy tracker
			/// token. Otherwise a new node is emitted with the builder's Comments, and an
			/// ArgumentNullException is turned into the builder's missing-member exception.
			/// </summary>
			protected override SqlUnsignedDataType BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						dataType.GetValue(),
						CopyTrackerToken
					);
				} else {
					try {
						return SqlEmit.Instance.UnsignedDataType(
							dataType.GetValue(),
							Comments
						);
					} catch (ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion
	}
}
