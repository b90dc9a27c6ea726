// Added: the first commit uses this node class (Db2Emit.CreateLongDataType, Db2Constants.LongDataType, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// LONG type (LONG VARCHAR, LONG VARGRAPHIC): a long string data type.
	/// </summary>
	public class Db2LongDataType : SqlDataType, IDb2Ast
	{
		/// <summary>
		/// The keyword token. Copy reuses it unchanged, and the Builder has no member for it.
		/// </summary>
		public readonly SqlKeyword Long;
		/// <summary>
		/// The inner data type after the keyword; GetName puts LONG before its name.
		/// </summary>
		public readonly SqlDataType DataType;

		public const string NodeName = "LongDataType";

		/// <summary>
		/// Read in each constructor that sets members. Reading it requires this class's static
		/// initializer to have run, and that initializer reads Db2LanguageServices.InitToken.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key. It differs from the keys of Db2GtEqC and Db2LtEqB.
		/// </summary>
		private const long uniqueKey = 639276723799143033L;

		[ExcludeFromCodeCoverage]
		internal Db2LongDataType(SqlKeyword @long, SqlDataType dataType)
			: this(MemberValidation(@long, dataType) ? @long : null, dataType, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @long, SqlDataType dataType)
		{
			// Example: with Long present and DataType null, the exception names "DataType".
			string missing =
				@long == null ? "Long" :
				dataType == null ? "DataType" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2LongDataType must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no validation. The int parameter keeps it apart from the internal two-member
		/// constructor, and the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2LongDataType(SqlKeyword @long, SqlDataType dataType, int __filler)
			: base(0)
		{
			// Only the read matters; the value is discarded.
			_ = InitToken;
			Long = @long;
			DataType = dataType;
		}

		/// <summary>
		/// Validates like the two-member constructor and also passes the source location to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2LongDataType(SqlKeyword @long, SqlDataType dataType, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@long, dataType) ? @long : null, dataType)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2LongDataType(ref LocationInfo locationInfo, SqlKeyword @long, SqlDataType dataType)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Long = @long;
			DataType = dataType;
		}

		/// <summary>
		/// Error constructors never assign Long or DataType, so those fields stay null on error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2LongDataType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2LongDataType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes the error flag as true; NodeFactory uses it for an error node at a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2LongDataType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2LongDataType(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Node kind id; the Builder's TypeId returns the same value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.LongDataType;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Long);
				case 1:
					return slot.Fill(DataType);
				default:
					// Any index other than 0 or 1 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Creates the NodeFactory on first access and reuses it after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2LongDataType, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2LongDataType Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Example: Copy(x) gives a node with the same Long token and x as its DataType. Copy()
			// with no arguments rebuilds it with both current members.
			var copy = Db2Emit.Instance.CreateLongDataType(Long, dataType ?? DataType);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer is also applied to Long.
			return Db2Emit.Instance.CreateLongDataType(ctx.Apply(Long), ctx.Apply(DataType));
		}

		/// <summary>
		/// Example: a DataType whose name is VARCHAR gives "LONG VARCHAR".
		/// </summary>
		public override string GetName(NameFormat format) => "LONG " + DataType.GetName(format);

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2LongDataType, Builder>
		{
			protected override Db2LongDataType CreateErrorNode(ref LocationInfo location)
			{
				return new Db2LongDataType(ref location);
			}

			protected override Db2LongDataType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2LongDataType(text);
			}

			public override Builder CreateBuilder(Db2LongDataType node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate; Key ties it to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2LongDataType>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject and the slot order.
			/// </summary>
			protected override void WriteChildren(Db2LongDataType node, SerializerContext ctx)
			{
				ctx.Write(node.Long);
				ctx.Write(node.DataType);
			}

			protected override Db2LongDataType CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2LongDataType((SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2LongDataType>
		{
			/// <summary>
			/// Only DataType is held. The builder supplies no keyword, so BuildImpl without an
			/// origin passes just DataType and Comments to the emitter.
			/// </summary>
			private Member<SqlDataType> dataType;

			public Builder(Db2LongDataType origin = null) : base(origin)
			{
				if (origin != null)
				{
					dataType.Value = origin.DataType;
				}
			}

			public override int TypeId => Db2Constants.LongDataType;

			public SqlDataType DataType
			{
				get => dataType.Value;
				// Null is rejected on assignment; an unset DataType surfaces when BuildImpl runs.
				set => dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				// The ref-returning lambda lets the proxy reach the dataType field of the builder
				// it is given.
				return CreateMemberProxy(this, builder => ref builder.dataType);
			}

			/// <summary>
			/// With an origin, Copy reuses the origin's Long, and a DataType that comes back null
			/// keeps the origin's value through Copy's ?? fallback. Without an origin, any
			/// ArgumentNullException from the emitter is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override Db2LongDataType BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(dataType.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.LongDataType(dataType.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
