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
/// API Emitter for node "CreateSqlProfileGrant".
/// </summary>
public class OraCreateSqlProfileGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
{
	/// <summary>
	/// Member Create of CreateSqlProfileGrant
	/// </summary>
	public readonly SqlKeyword Create;

	/// <summary>
	/// Member Any of CreateSqlProfileGrant
	/// </summary>
	public readonly SqlKeyword Any;

	/// <summary>
	/// Member Sql of CreateSqlProfileGrant
	/// </summary>
	public readonly new SqlKeyword Sql;

	/// <summary>
	/// Member Profile of CreateSqlProfileGrant
	/// </summary>
	public readonly SqlKeyword Profile;

	/// <summary>
	/// Name string of node type
	/// </summary>
	public const string NodeName = "CreateSqlProfileGrant";

	/// <summary>
	/// Created on first access of Factory and reused for every later access.
	/// </summary>
	private static NodeFactory factory;

	/// <summary>
	/// Key that identifies this node type to the serializer; it has to stay the same for data
	/// written earlier to keep reading back.
	/// </summary>
	private const long uniqueKey = 639276723779383618L;

	/// <summary>
	/// Provides construction capabilities for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraCreateSqlProfileGrant(SqlKeyword create, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
		: this(MemberValidation(create, any, sql, profile) ? create : null, any, sql, profile, 0)
	{
	}

	/// <summary>
	/// Validates members not being null
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword create, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
	{
		// These checks run inside the constructor initializer, so a null member throws before any
		// field is assigned and before the base constructor runs.
		if (create == null)
		{
			throw new ArgumentNullException("Create", "OraCreateSqlProfileGrant must not contain null members.");
		}
		if (any == null)
		{
			throw new ArgumentNullException("Any", "OraCreateSqlProfileGrant must not contain null members.");
		}
		if (sql == null)
		{
			throw new ArgumentNullException("Sql", "OraCreateSqlProfileGrant must not contain null members.");
		}
		if (profile == null)
		{
			throw new ArgumentNullException("Profile", "OraCreateSqlProfileGrant must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlProfileGrant(SqlKeyword create, SqlKeyword any, SqlKeyword sql, SqlKeyword profile, int __filler)
		: base(0)
	{
		// This constructor does no null checks; the int parameter only separates it from the
		// validating overload, and the serializer calls it directly.
		Create = create;
		Any = any;
		Sql = sql;
		Profile = profile;
	}

	/// <summary>
	/// Provides construction capabilities for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraCreateSqlProfileGrant(SqlKeyword create, SqlKeyword any, SqlKeyword sql, SqlKeyword profile, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(create, any, sql, profile) ? create : null, any, sql, profile)
	{
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlProfileGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword any, SqlKeyword sql, SqlKeyword profile)
		: base(ref locationInfo, false)
	{
		Create = create;
		Any = any;
		Sql = sql;
		Profile = profile;
	}

	/// <summary>
	/// Creates an invalid instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
	/// </summary>
	/// <param name="locationInfo">
	/// Location of the invalid node
	/// </param>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlProfileGrant(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraCreateSqlProfileGrant(Sequence<PlainAtom> text)
		: base(text)
	{
	}

	/// <summary>
	/// Creates an instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal OraCreateSqlProfileGrant(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}

	/// <summary>
	/// Creates an instance of Sql Ora <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" /> from a member of ANTLR AST.
	/// This constructor should be called from <see cref="M:Miberia.Ora.Sql.OraSqlEmitter.Create(Zenletia.Common.AST.PlainAtom)" /> only.
	/// </summary>
	/// <param name="node">
	/// The ANTLR AST member.
	/// </param>
	[ExcludeFromCodeCoverage]
	protected OraCreateSqlProfileGrant(PlainAtom node)
		: base(node)
	{
	}

	/// <summary>
	/// Returns the type of this object.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.CreateSqlProfileGrant;

	/// <summary>
	/// Fills a slot of an Ast.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot order 0 to 3 has to match SlotCount and the write order in the serializer.
		switch (index)
		{
		case 0:
			return slot.Fill(Create);
		case 1:
			return slot.Fill(Any);
		case 2:
			return slot.Fill(Sql);
		case 3:
			return slot.Fill(Profile);
		default:
			// Any index outside 0 to 3 is rejected, since SlotCount is 4.
			throw new ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Gets the number of non missing slots in this Ast.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;

	/// <summary>
	/// Gets the factory for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<OraCreateSqlProfileGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Copies the current instance. Use the provided builder update some or all of it's properties.
	/// </summary>
	/// <returns>
	/// A new instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
	/// </returns>
	[ExcludeFromCodeCoverage]
	public OraCreateSqlProfileGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// All four members are keywords reused by reference, so the copy shares them with this
		// node; TrackCopy then records the copy against the token source.
		OraCreateSqlProfileGrant copy = OraEmit.Instance.CreateCreateSqlProfileGrant(Create, Any, Sql, Profile);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Replaces members using the <paramref name="ctx" /> the replacer context.
	/// </summary>
	/// <returns>
	/// A new instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
	/// </returns>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each member goes through the replacer context, and the result is a new node built
		// through the emitter; this node is not changed.
		return OraEmit.Instance.CreateCreateSqlProfileGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Sql), ctx.Apply(Profile));
	}

	/// <summary>
	/// Provides creation functions for the ast class <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraCreateSqlProfileGrant, Builder>
	{
		protected override OraCreateSqlProfileGrant CreateErrorNode(ref LocationInfo location)
		{
			return new OraCreateSqlProfileGrant(ref location);
		}

		protected override OraCreateSqlProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraCreateSqlProfileGrant(text);
		}

		public override Builder CreateBuilder(OraCreateSqlProfileGrant node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Serializer for <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraCreateSqlProfileGrant>
	{
		/// <summary>
		/// Must match the uniqueKey constant so this exported delegate is picked for this node
		/// type.
		/// </summary>
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraCreateSqlProfileGrant node, SerializerContext ctx)
		{
			ctx.Write(node.Create);
			ctx.Write(node.Any);
			ctx.Write(node.Sql);
			ctx.Write(node.Profile);
		}

		protected override OraCreateSqlProfileGrant CreateObject(SerializerContext ctx)
		{
			// Reads must follow the order WriteChildren uses: Create, Any, Sql, Profile.
			SqlKeyword create = (SqlKeyword)ctx.Read();
			SqlKeyword any = (SqlKeyword)ctx.Read();
			SqlKeyword sql = (SqlKeyword)ctx.Read();
			SqlKeyword profile = (SqlKeyword)ctx.Read();
			// The non-validating constructor is used, so null members read back are not rejected
			// here.
			return new OraCreateSqlProfileGrant(create, any, sql, profile, 0);
		}
	}

	/// <summary>
	/// Builder for Sql Ora <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraCreateSqlProfileGrant>
	{
		/// <summary>
		/// Gets the node type id.
		/// </summary>
		public override int TypeId => OraConstants.CreateSqlProfileGrant;

		/// <summary>
		/// Creates an instance of the builder.
		/// </summary>
		/// <param name="origin">
		/// The origin node, if a not null value is provided, this behaves as a copy constructor
		/// </param>
		public Builder(OraCreateSqlProfileGrant origin = null)
			: base(origin)
		{
		}

		/// <summary>
		/// Builds a copy of the original <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" /> node that initialized this builder.
		/// When there is not original node, creates a new instance.
		/// </summary>
		/// <returns>
		/// A new instance of <see cref="T:Miberia.Ora.Sql.Ast.CreateSqlProfileGrant" />.
		/// </returns>
		protected override OraCreateSqlProfileGrant BuildImpl()
		{
			// When the builder came from an existing node, the result is a plain copy, since this
			// builder exposes no members to change.
			if (base.Origin != null)
			{
				return base.Origin.Copy(base.CopyTrackerToken);
			}
			try
			{
				return OraEmit.Instance.CreateSqlProfileGrant(base.Comments);
			}
			catch (ArgumentNullException innerException)
			{
				// A null member raised by the emitter is reported as a missing builder member,
				// with the original exception kept as the inner exception.
				throw GetMissingMemberException(innerException);
			}
		}
	}
}
