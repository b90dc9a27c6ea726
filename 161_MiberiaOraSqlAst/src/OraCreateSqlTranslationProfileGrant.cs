using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// API Emitter for node "CreateSqlTranslationProfileGrant".
/// </summary>
public class OraCreateSqlTranslationProfileGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
{
	/// <summary>
	/// Member Create of CreateSqlTranslationProfileGrant
	/// </summary>
	public readonly SqlKeyword Create;

	/// <summary>
	/// Represents Any optional member of CreateSqlTranslationProfileGrant
	/// </summary>
	public readonly Option<SqlKeyword> Any;

	/// <summary>
	/// Member TranslationProfile of CreateSqlTranslationProfileGrant
	/// </summary>
	public readonly OraSqlTranslationProfileObject TranslationProfile;

	/// <summary>
	/// Name string of node type
	/// </summary>
	public const string NodeName = "CreateSqlTranslationProfileGrant";

	private static NodeFactory factory;

	/// <summary>
	/// Serializer key for this node type; it has to stay stable and must not equal the key of
	/// another node type.
	/// </summary>
	private const long uniqueKey = 639276723779386744L;

	/// <summary>
	/// Provides construction capabilities for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraCreateSqlTranslationProfileGrant(SqlKeyword create, Option<SqlKeyword> any, OraSqlTranslationProfileObject translationProfile)
		: this(MemberValidation(create, translationProfile) ? create : null, any, translationProfile, 0)
	{
	}

	/// <summary>
	/// Validates members not being null
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword create, OraSqlTranslationProfileObject translationProfile)
	{
		// Only Create and TranslationProfile are checked; Any is an Option and may be empty.
		if (create == null)
		{
			throw new ArgumentNullException("Create", "OraCreateSqlTranslationProfileGrant must not contain null members.");
		}
		if (translationProfile == null)
		{
			throw new ArgumentNullException("TranslationProfile", "OraCreateSqlTranslationProfileGrant must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlTranslationProfileGrant(SqlKeyword create, Option<SqlKeyword> any, OraSqlTranslationProfileObject translationProfile, int __filler)
		: base(0)
	{
		// This constructor skips validation; the int parameter only tells it apart from the
		// validating overload.
		Create = create;
		Any = any;
		TranslationProfile = translationProfile;
	}

	/// <summary>
	/// Provides construction capabilities for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraCreateSqlTranslationProfileGrant(SqlKeyword create, Option<SqlKeyword> any, OraSqlTranslationProfileObject translationProfile, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(create, translationProfile) ? create : null, any, translationProfile)
	{
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlTranslationProfileGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, OraSqlTranslationProfileObject translationProfile)
		: base(ref locationInfo, false)
	{
		Create = create;
		Any = any;
		TranslationProfile = translationProfile;
	}

	/// <summary>
	/// Creates an invalid instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
	/// </summary>
	/// <param name="locationInfo">
	/// Location of the invalid node
	/// </param>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlTranslationProfileGrant(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraCreateSqlTranslationProfileGrant(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraCreateSqlTranslationProfileGrant(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	/// <summary>
	/// Creates an instance of Sql Ora <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" /> from a member of ANTLR AST.
	/// This constructor should be called from <see cref="M:Miberia.Ora.Sql.OraSqlEmitter.Create(Zenletia.Common.AST.PlainAtom)" /> only.
	/// </summary>
	/// <param name="node">
	/// The ANTLR AST member.
	/// </param>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlTranslationProfileGrant(PlainAtom node)
		: base(node)
	{
	}

	/// <summary>
	/// Returns the type of this object.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.CreateSqlTranslationProfileGrant;

	/// <summary>
	/// Fills a slot of an Ast.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
		case 0:
			return slot.Fill(Create);
		case 1:
			// The optional Any fills its own slot, which covers the case where it is empty.
			return Any.Fill(ref slot);
		case 2:
			return slot.Fill(TranslationProfile);
		default:
			throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Gets the number of non missing slots in this Ast.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	/// <summary>
	/// Gets the factory for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<OraCreateSqlTranslationProfileGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Copies the current instance. Use the provided builder update some or all of it's properties.
	/// </summary>
	/// <returns>
	/// A new instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
	/// </returns>
	[ExcludeFromCodeCoverage]
	public OraCreateSqlTranslationProfileGrant Copy(bool? any = null, OraSqlTranslationProfileObject translationProfile = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null any keeps the current Any, false removes it, and true sets it to the Any keyword.
		Option<SqlKeyword> anyOption = ((!any.HasValue) ? Any : ((!any.Value) ? Option.Empty : (SqlKeyword)AnsiSql.AST.Keyword.Any));
		// A null translationProfile argument keeps the current member.
		OraCreateSqlTranslationProfileGrant copy = OraEmit.Instance.CreateCreateSqlTranslationProfileGrant(Create, anyOption, translationProfile ?? TranslationProfile);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Replaces members using the <paramref name="ctx" /> the replacer context.
	/// </summary>
	/// <returns>
	/// A new instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
	/// </returns>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreateCreateSqlTranslationProfileGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(TranslationProfile));
	}

	/// <summary>
	/// Provides creation functions for the ast class <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraCreateSqlTranslationProfileGrant, Builder>
	{
		protected override OraCreateSqlTranslationProfileGrant CreateErrorNode(ref LocationInfo location)
		{
			return new OraCreateSqlTranslationProfileGrant(ref location);
		}

		protected override OraCreateSqlTranslationProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraCreateSqlTranslationProfileGrant(text);
		}

		public override Builder CreateBuilder(OraCreateSqlTranslationProfileGrant node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Serializer for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraCreateSqlTranslationProfileGrant>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraCreateSqlTranslationProfileGrant node, SerializerContext ctx)
		{
			ctx.Write(node.Create);
			// Any is written through the Option's own serializer, so an empty Any is encoded too;
			// CreateObject must read it back in the same position.
			node.Any.Serialize(ctx);
			ctx.Write(node.TranslationProfile);
		}

		protected override OraCreateSqlTranslationProfileGrant CreateObject(SerializerContext ctx)
		{
			SqlKeyword create = (SqlKeyword)ctx.Read();
			// The read order must mirror WriteChildren: Create, then the optional Any, then
			// TranslationProfile.
			Option<SqlKeyword> any = Option<SqlKeyword>.Read(ctx);
			OraSqlTranslationProfileObject translationProfile = (OraSqlTranslationProfileObject)ctx.Read();
			return new OraCreateSqlTranslationProfileGrant(create, any, translationProfile, 0);
		}
	}

	/// <summary>
	/// Builder for Sql Ora <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraCreateSqlTranslationProfileGrant>
	{
		/// <summary>
		/// A null value means "leave Any as it is" when building from an origin, as Copy shows.
		/// </summary>
		private bool? any;

		private Member<OraSqlTranslationProfileObject> translationProfile;

		/// <summary>
		/// Gets the node type id.
		/// </summary>
		public override int TypeId => OraConstants.CreateSqlTranslationProfileGrant;

		/// <summary>
		/// Any option
		/// </summary>
		public bool? Any
		{
			get
			{
				return any;
			}
			set
			{
				any = value;
				// Marks the builder as changed even when the value assigned is the same.
				SetModified();
			}
		}

		/// <summary>
		/// Member TranslationProfile of CreateSqlTranslationProfileGrant
		/// </summary>
		public OraSqlTranslationProfileObject TranslationProfile
		{
			get
			{
				return translationProfile.Value;
			}
			set
			{
				// A null value is rejected here. A member that was never set stays empty, and the
				// emitter's null check reports that at build time.
				if (value == null)
				{
					throw new ArgumentNullException("value", "TranslationProfile value can't be null.");
				}
				translationProfile.SetValue(value, this);
			}
		}

		/// <summary>
		/// Creates an instance of the builder.
		/// </summary>
		/// <param name="origin">
		/// The origin node, if a not null value is provided, this behaves as a copy constructor
		/// </param>
		public Builder(OraCreateSqlTranslationProfileGrant origin = null)
			: base(origin)
		{
			if (origin != null)
			{
				// Only a present Any is carried over, as true; an absent one leaves the field
				// null, and Copy then keeps the origin's empty Any.
				if (origin.Any.HasValue)
				{
					any = origin.Any.HasValue;
				}
				// The value is stored directly, not through SetValue, so loading the origin does
				// not go through SetValue.
				translationProfile.Value = origin.TranslationProfile;
			}
		}

		/// <summary>
		/// Gets a builder that was set to the member TranslationProfile
		/// using <see cref="M:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant.Builder.SetTranslationProfileBuilder``1(Zenletia.Common.AST.IAstBuilder{``0})" />.
		/// If the member current value didn't came from a builder or
		/// no value is set this returns null.
		/// </summary>
		public TBuilder GetTranslationProfileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSqlTranslationProfileObject where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder<OraSqlTranslationProfileObject, TNode, TBuilder>(factory, ref translationProfile);
		}

		/// <summary>
		/// Allows to set a builder for the compound member TranslationProfile.
		/// </summary>
		public void SetTranslationProfileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSqlTranslationProfileObject
		{
			translationProfile.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a proxy to the slot for member TranslationProfile
		/// </summary>
		public MemberProxy<OraSqlTranslationProfileObject> GetTranslationProfileSlot()
		{
			// The proxy reaches the field by reference, so writes through it change this builder's
			// member.
			return CreateMemberProxy<Builder, OraSqlTranslationProfileObject>(this, (Builder builder) => ref builder.translationProfile);
		}

		/// <summary>
		/// Builds a copy of the original <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" /> node that initialized this builder.
		/// When there is not original node, creates a new instance.
		/// </summary>
		/// <returns>
		/// A new instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlTranslationProfileGrant" />.
		/// </returns>
		protected override OraCreateSqlTranslationProfileGrant BuildImpl()
		{
			if (base.Origin != null)
			{
				// A builder set for TranslationProfile takes precedence over the stored value and
				// is built first.
				return base.Origin.Copy(any, ((IBuilder<OraSqlTranslationProfileObject>)translationProfile.Builder)?.Build() ?? translationProfile.Value, base.CopyTrackerToken);
			}
			try
			{
				return OraEmit.Instance.CreateSqlTranslationProfileGrant(any, ((IBuilder<OraSqlTranslationProfileObject>)translationProfile.Builder)?.Build() ?? translationProfile.Value, base.Comments);
			}
			catch (ArgumentNullException innerException)
			{
				// An ArgumentNullException from the emitter, for example when TranslationProfile
				// was never set, is turned into a missing-member exception that keeps the original
				// as the inner exception.
				throw GetMissingMemberException(innerException);
			}
		}
	}
}
