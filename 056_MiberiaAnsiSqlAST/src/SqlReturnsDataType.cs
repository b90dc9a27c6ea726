/*
 * Represents a returned data type node made of a required SqlDataType and an optional
 * SqlLocatorIndication held in an Option. Only DataType is null-checked, and the locator may be
 * empty. Both empty and filled locators flow through every path, from Option.Fill in GetSlot to
 * Option.Serialize and Option<>.Read in the Serializer. Copy and Replace rebuild the node through
 * SqlEmit. The Builder keeps each member either as a value or as a nested builder, resolving
 * builders only when BuildImpl runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlReturnsDataType : SqlReturnsType
	{
		#pragma warning disable CS0108
		/// <summary>
		/// CS0108 is suppressed around these members and constructors, so they may share names with
		/// inherited members without the new keyword.
		/// </summary>
		public readonly SqlDataType DataType;

		/// <summary>
		/// An empty Option means there is no locator indication; the validating constructors accept
		/// either state.
		/// </summary>
		public readonly Option<SqlLocatorIndication> LocatorIndication;
		#pragma warning restore CS0108

		public const string NodeName = "ReturnsDataType";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723486376440L;

		#region Public constructors

		#pragma warning disable CS0108
		/// <summary>
		/// The validation call inside the argument list runs before chaining to the unchecked
		/// filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlReturnsDataType(SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication)
			: this((MemberValidation(dataType) ? dataType : null), locatorIndication, 0 /*filler*/)
		{}
		#pragma warning restore CS0108

		#pragma warning disable CS0108
		/// <summary>
		/// Throws ArgumentNullException naming DataType when it is null and otherwise returns true;
		/// the locator is not checked because the Option already covers its absence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType dataType)
		{
			string missingMemberName =
				dataType == null ? "DataType" :
				null;
			if (missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "SqlReturnsDataType must not contain null members.");
			}

			return true;
		}
		#pragma warning restore CS0108

		#endregion

		#region Protected constructors
		#pragma warning disable CS0108
		/// <summary>
		/// Assigns without checks; the int parameter only makes this overload distinct, and it is
		/// the one the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReturnsDataType(SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication, int __filler)
			: base(0 /*filler*/)
		{
			DataType = dataType;
			LocatorIndication = locatorIndication;
		}
		#pragma warning restore CS0108

		#pragma warning disable CS0108
		[ExcludeFromCodeCoverage]
		internal SqlReturnsDataType(SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(dataType) ? dataType : null), locatorIndication)
		{}
		#pragma warning restore CS0108

		#pragma warning disable CS0108
		/// <summary>
		/// Records the location with the error flag false; the location-only error constructor
		/// passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlReturnsDataType(ref LocationInfo locationInfo, SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication)
			: base(ref locationInfo, false)
		{
			DataType = dataType;
			LocatorIndication = locatorIndication;
		}
		#pragma warning restore CS0108

		[ExcludeFromCodeCoverage]
		protected SqlReturnsDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		#endregion

		#region Error constructors
		[ExcludeFromCodeCoverage]
		protected internal SqlReturnsDataType(Sequence<PlainAtom> text) : base(text) {}

		[ExcludeFromCodeCoverage]
		protected internal SqlReturnsDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected SqlReturnsDataType(PlainAtom node) : base(node) {}

		#endregion

		#region Ast methods
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ReturnsDataType; }}

		/// <summary>
		/// Slot 1 is filled by the Option itself, which handles the empty case; index 0 is
		/// DataType, and indexes past 1 throw, matching SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(DataType);
			if (index == 1) return LocatorIndication.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlReturnsDataType, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }}

		/// <summary>
		/// Each null argument keeps the current member. The locator parameter is a nullable Option,
		/// so null keeps LocatorIndication, while any supplied Option, even one holding no value,
		/// replaces it. For example, Copy(dataType: d) swaps only the data type and keeps the
		/// locator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnsDataType Copy(
			SqlDataType dataType = null,
			Option<SqlLocatorIndication>? locatorIndication = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateReturnsDataType(
				dataType ?? DataType,
				locatorIndication != null ? locatorIndication.Value : LocatorIndication);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// ctx.Apply is given the Option for the locator, so an empty locator reaches SqlEmit
		/// through the same call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) { return SqlEmit.Instance.CreateReturnsDataType(ctx.Apply<SqlDataType>(DataType), ctx.Apply<SqlLocatorIndication>(LocatorIndication)); }
		#endregion

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlReturnsDataType, Builder>
		{
			protected override SqlReturnsDataType CreateErrorNode (ref LocationInfo location) { return new SqlReturnsDataType(ref location); }

			protected override SqlReturnsDataType CreateErrorNode (Sequence<PlainAtom> text) { return new SqlReturnsDataType(text); }
			public override Builder CreateBuilder (SqlReturnsDataType node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlReturnsDataType>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The Option writes its own form, including the empty case, after DataType;
			/// CreateObject must read in this same order.
			/// </summary>
			protected override void WriteChildren(SqlReturnsDataType node, SerializerContext ctx)
			{
				ctx.Write(node.DataType);
				node.LocatorIndication.Serialize(ctx);
			}

			protected override SqlReturnsDataType CreateObject(SerializerContext ctx)
			{
				return new SqlReturnsDataType(
					(SqlDataType)ctx.Read(),
					Option<SqlLocatorIndication>.Read(ctx),
					0 /*filler*/);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlReturnsDataType>
		{
			private Member<SqlDataType> dataType;
			private Member<SqlLocatorIndication> locatorIndication;

			/// <summary>
			/// DataType is always copied from the origin, but the locator member is set only when
			/// the origin's Option has a value, so an empty locator leaves it unset.
			/// </summary>
			public Builder(SqlReturnsDataType origin = null) : base(origin)
			{
				if(origin != null)
				{
					dataType.Value = origin.DataType;
					if (origin.LocatorIndication.HasValue) locatorIndication.Value = origin.LocatorIndication.Value;
				}
			}

			public override int TypeId { get {return SqlConstants.ReturnsDataType;}}

			public SqlDataType DataType
			{
				get { return dataType.Value; }
				// Rejects null, whereas the LocatorIndication setter accepts null so the locator
				// can be left out.
				set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
			}

			/// <summary>
			/// GetBuilder receives the field by reference so a nested builder for the data type is
			/// stored in this builder.
			/// </summary>
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, b => ref b.dataType);
			}
			public SqlLocatorIndication LocatorIndication
			{
				get { return locatorIndication.Value; }
				set { locatorIndication.SetValue(value, this); }
			}

			public TBuilder GetLocatorIndicationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLocatorIndication where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref locatorIndication);
			}

			public void SetLocatorIndicationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocatorIndication
			{
				locatorIndication.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLocatorIndication> GetLocatorIndicationSlot()
			{
				return CreateMemberProxy(this, b => ref b.locatorIndication);
			}
			/// <summary>
			/// For the locator, a nested builder's Build result wins over the stored value, and the
			/// ?? falls back to Value if there is no builder or Build returns null. On the origin
			/// path that result is wrapped with Option.New before Copy. On the other path it goes
			/// to SqlEmit directly, and an ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlReturnsDataType BuildImpl()
			{
				if(Origin != null) return Origin.Copy(dataType.GetValue(),
					Option.New<SqlLocatorIndication>(locatorIndication.Builder?.Build() ?? locatorIndication.Value)
					, CopyTrackerToken);
				
				try
				{
					return SqlEmit.Instance.ReturnsDataType(dataType.GetValue(), locatorIndication.Builder?.Build() ?? locatorIndication.Value);
				}
				catch (ArgumentNullException ex){ throw GetMissingMemberException(ex); }
			}
		}
	}
}
