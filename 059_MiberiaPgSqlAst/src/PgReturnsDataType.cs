using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.BaseBuilder;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// 6.28.#.#. PgReturnsDataTyp   ::= [ SetOf ] PgDataType [ LocatorIndication ]
/// </summary>
public class PgReturnsDataType : SqlReturnsDataType
{
	public const string NodeName = "ReturnsDataType";

	[FirstAttribute]
	public readonly Option<PgKeyword> SetOf;

	static readonly Zenletia.Common.Nil InitToken;

	const long uniqueKey = 639276723732118764;

	static PgReturnsDataType()
	{
		InitToken = PgLanguageServices.InitToken;
	}

	#region Creation

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlDataType dataType)
	{
		// Only DataType is required. SetOf and LocatorIndication are optional.
		var argumentName =
			dataType == null ? "DataType" :
			null;
		if (argumentName != null)
			throw new ArgumentNullException(argumentName, "PgReturnsDataType must not contain null members.");

		return true; //always valid
	}

	[ExcludeFromCodeCoverage]
	internal PgReturnsDataType(Option<PgKeyword> setOf, SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication) : this(MemberValidation(dataType) ? setOf : default, dataType, locatorIndication, 0) { }

	[ExcludeFromCodeCoverage]
	internal PgReturnsDataType(Option<PgKeyword> setOf, SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? setOf : default, dataType, locatorIndication) { }

	[ExcludeFromCodeCoverage]
	protected PgReturnsDataType(Option<PgKeyword> setOf, SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication, int __filler__)
		: base(dataType, locatorIndication, 0)
	{
		Debug.Assert(InitToken != null);
		this.SetOf = setOf;
	}

	[ExcludeFromCodeCoverage]
	protected PgReturnsDataType(ref LocationInfo locationInfo, Option<PgKeyword> setOf, SqlDataType dataType, Option<SqlLocatorIndication> locatorIndication)
		: base(ref locationInfo, dataType, locatorIndication)
	{
		Debug.Assert(InitToken != null);
		this.SetOf = setOf;
	}

	[ExcludeFromCodeCoverage]
	protected PgReturnsDataType(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) // unsets all properties
	{
		Debug.Assert(InitToken != null);
	}

	[ExcludeFromCodeCoverage]
	protected internal PgReturnsDataType(Sequence<PlainAtom> text)
		: base(text) // error node constructor
	{
		Debug.Assert(InitToken != null);
	}

	[ExcludeFromCodeCoverage]
	protected internal PgReturnsDataType(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
		Debug.Assert(InitToken != null);
	}

	[ExcludeFromCodeCoverage]
	protected PgReturnsDataType(PlainAtom node)
		: base(node) // just for incompatible nested nodes
	{
		Debug.Assert(InitToken != null);
	}

	#endregion Creation

	#region Language specific node interface
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PgConstants.ReturnsDataType; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			// Slot 0 is the optional SETOF marker, ahead of the inherited members, following the
			// grammar order. An empty option still takes its slot index.
			case 0: return this.SetOf.Fill(ref slot);
			case 1: return slot.Fill(this.DataType);
			case 2: return this.LocatorIndication.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

	#endregion Language specific node interface

	#region Pg Factory

	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<PgReturnsDataType, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}

	#region Pg Copy
	/// <summary>
	/// Copies this PgReturnsDataType replacing the given members
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgReturnsDataType Copy(
		Nullable<bool> setOf = default,
		SqlDataType dataType = null,
		Option<SqlLocatorIndication>? locatorIndication = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = PgEmit.Instance.CreateReturnsDataType(
			setOf.HasValue ? (setOf.Value ? Keyword.SetOf : Option.Empty) : SetOf,
			dataType ?? DataType,
			locatorIndication != null ? locatorIndication.Value : LocatorIndication);
		// Copies are tracked after creation, the same way as for other nodes, so tools can map the
		// new node back to this one.
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return PgEmit.Instance.CreateReturnsDataType(
			ctx.Apply(this.SetOf),
			ctx.Apply(this.DataType),
			ctx.Apply(this.LocatorIndication));
	}


	#endregion

	#endregion Pg Factory

	#region Node Factory class
	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<PgReturnsDataType, Builder>
	{
		protected override PgReturnsDataType CreateErrorNode(ref LocationInfo location)
			{ return new PgReturnsDataType(ref location); }
		protected override PgReturnsDataType CreateErrorNode(Sequence<PlainAtom> text)
			{ return new PgReturnsDataType(text); }

		public override Builder CreateBuilder(PgReturnsDataType node)
			{ return new Builder(node); }
	}
	#endregion Node Factory class

	#region Serializer class
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PgReturnsDataType>
	{
		/// <summary>
		/// This key must stay unique among the exported serializers and stable across stored data.
		/// </summary>
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(PgReturnsDataType node, SerializerContext ctx)
		{
			// The write order SetOf, DataType, LocatorIndication must match CreateObject exactly.
			node.SetOf.Serialize(ctx);
			ctx.Write(node.DataType);
			node.LocatorIndication.Serialize(ctx);
		}

		protected override PgReturnsDataType CreateObject(SerializerContext ctx)
		{
			return new PgReturnsDataType(
				Option<PgKeyword>.Read(ctx),
				(SqlDataType)ctx.Read(),
				Option<SqlLocatorIndication>.Read(ctx),
				0
			);
		}
	}
	#endregion Serializer class

	#region Builder class

	/// <summary>
	/// Builder for the PgReturnsDataType compound node
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PgReturnsDataType>
	{
		Nullable<bool> setOf;
		Member<SqlDataType> dataType;
		Member<SqlLocatorIndication> locatorIndication;

		#region Creation

		public Builder(PgReturnsDataType origin=null) : base(origin)
		{
			if (origin != null)
			{
				if (origin.SetOf.HasValue)
					this.setOf = origin.SetOf.HasValue;

				this.dataType.Value = origin.DataType;

				if (origin.LocatorIndication.HasValue)
					this.locatorIndication.Value = origin.LocatorIndication.Value;

			}
		}
		#endregion

		#region IBuilder MustImplements

		/// <summary>
		/// [T:PgConstants.ReturnsDataType]
		/// </summary>
		public override int TypeId { get { return PgConstants.ReturnsDataType; } }

		#endregion

		/// <summary>
		/// Gets or sets the SetOf member directly.
		/// </summary>
		public Nullable<bool> SetOf {
			get { return setOf; }
			// Setting null here means "leave as in origin" on copy. For a builder with no origin,
			// this value is passed to ReturnsDataType as it is.
			set { this.setOf = value; SetModified(); }
		}

		/// <summary>
		/// Gets or sets the DataType member directly.
		/// </summary>
		public SqlDataType DataType {
			get { return dataType.Value; }
			// DataType is required, so null is rejected immediately instead of only at build time.
			set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
		}

		/// <summary>
		/// Gets the builder associated with the DataType member when it has a node type.
		/// </summary>
		public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlDataType
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
				{ return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType); }

		/// <summary>
		/// Associates the DataType member with the given 'builder' when the member has node type.
		/// </summary>
		public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{ dataType.SetBuilder(builder, this); }
		/// <summary>
		/// Gets a member slot associated with the DataType member. (Getter checks Kind not null before delegation. Only works if the member has node type.)
		/// </summary>
		public MemberProxy<SqlDataType> GetDataTypeSlot()
			{ return CreateMemberProxy(this, (b) => ref b.dataType); }

		/// <summary>
		/// Gets or sets the LocatorIndication member directly.
		/// </summary>
		public SqlLocatorIndication LocatorIndication {
			get { return this.locatorIndication.Value; }
			set { this.locatorIndication.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder associated with the LocatorIndication member when it has a node type.
		/// </summary>
		public TBuilder GetLocatorIndicationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlLocatorIndication
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
				{ return GetBuilder<SqlLocatorIndication, TNode, TBuilder>(factory, ref locatorIndication); }

		/// <summary>
		/// Associates the LocatorIndication member with the given 'builder' when the member has node type.
		/// </summary>
		public void SetLocatorIndicationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocatorIndication
			{ locatorIndication.SetBuilder(builder, this); }
		/// <summary>
		/// Gets a member slot associated with the LocatorIndication member. (Getter checks Kind not null before delegation. Only works if the member has node type.)
		/// </summary>
		public MemberProxy<SqlLocatorIndication> GetLocatorIndicationSlot()
			{ return CreateMemberProxy(this, (b) => ref b.locatorIndication); }

		/// <summary>
		/// Builds a PgReturnsDataType node
		/// </summary>
		/// <exception cref="MissingMemberException">The DataType member has no value set.</exception>
		protected override PgReturnsDataType BuildImpl()
		{
			// With an origin, the node is copied so unchanged members and tracking are kept. A
			// pending locator builder takes precedence over the stored value.
			if (Origin != null)
				return Origin.Copy(
					setOf,
					dataType.GetValue(),
					Option.New(((IBuilder<SqlLocatorIndication>)this.locatorIndication.Builder)?.Build() ?? this.locatorIndication.Value),
					CopyTrackerToken
				);

			// A missing DataType surfaces here as ArgumentNullException and is rethrown as
			// MissingMemberException for that member.
			try {
				return PgEmit.Instance.ReturnsDataType(
					dataType.GetValue(),
					setOf,
					((IBuilder<SqlLocatorIndication>)this.locatorIndication.Builder)?.Build() ?? this.locatorIndication.Value,
					Comments
				);
			}
			catch(ArgumentNullException e)
				{ throw GetMissingMemberException(e); }
		}
	}
	#endregion Builder class
}
