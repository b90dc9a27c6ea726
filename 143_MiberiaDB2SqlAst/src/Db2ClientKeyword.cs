/*
 * Defines a DB2 syntax-tree expression node with two required children: a keyword token (CLIENT)
 * and a client keyword value (Keyword). The public-facing constructors run MemberValidation before
 * chaining, so those nodes always have both children. The error-node constructors skip validation
 * and leave both children null. GetSlot, the Serializer and Replace all visit the children in the
 * same order, CLIENT then Keyword. The Builder holds only Keyword, and it produces nodes either by
 * copying its origin or by asking Db2Emit to create a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public class Db2ClientKeyword : Miberia.AnsiSql.AST.SqlExpr, IDb2Ast
{
	#region Members
	public readonly Db2Keyword CLIENT;

	public readonly Db2ClientKeywordValue Keyword;

	#endregion
	protected override Miberia.AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Primary;
	public const string NodeName = "ClientKeyword";
	[ExcludeFromCodeCoverage()]
	internal Db2ClientKeyword(Db2Keyword cLIENT, Db2ClientKeywordValue keyword) : this(MemberValidation(cLIENT, keyword) ? cLIENT : null, keyword, 0) { }
	[ExcludeFromCodeCoverage()]
	private static bool MemberValidation(Db2Keyword cLIENT, Db2ClientKeywordValue keyword)
	{
		// The checks run in declaration order, so if both arguments are null the exception names
		// CLIENT.
		string parameterName = cLIENT == null ? "CLIENT" : keyword == null ? "Keyword" : null;
		if (parameterName != null)
		{
			throw new System.ArgumentNullException(parameterName, "Db2ClientKeyword must not contain null members.");
		}
		return true;
	}
	[ExcludeFromCodeCoverage()]
	protected Db2ClientKeyword(Db2Keyword cLIENT, Db2ClientKeywordValue keyword, int __filler) : base(0)
	{
		_ = InitToken;
		this.CLIENT = cLIENT;
		this.Keyword = keyword;
	}
	[ExcludeFromCodeCoverage()]
	internal Db2ClientKeyword(Db2Keyword cLIENT, Db2ClientKeywordValue keyword, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cLIENT, keyword) ? cLIENT : null, keyword) { }
	[ExcludeFromCodeCoverage()]
	protected Db2ClientKeyword(ref Zenletia.Common.AST.LocationInfo locationInfo, Db2Keyword cLIENT, Db2ClientKeywordValue keyword) : base(ref locationInfo, false)
	{
		_ = InitToken;
		this.CLIENT = cLIENT;
		this.Keyword = keyword;
	}
	[ExcludeFromCodeCoverage()]
	protected Db2ClientKeyword(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
	[ExcludeFromCodeCoverage()]
	protected internal Db2ClientKeyword(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { _ = InitToken; }
	[ExcludeFromCodeCoverage()]
	protected internal Db2ClientKeyword(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
	[ExcludeFromCodeCoverage()]
	protected Db2ClientKeyword(Zenletia.Common.AST.PlainAtom node) : base(node) { _ = InitToken; }
	[ExcludeFromCodeCoverage()]
	protected override int AstType => Db2Constants.ClientKeyword;
	[ExcludeFromCodeCoverage()]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(CLIENT);
		}
		if (index == 1)
		{
			return slot.Fill(Keyword);
		}
		throw new System.ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage()]
	protected override int SlotCount => 2;
	#region Factory
	[ExcludeFromCodeCoverage()]
	public static new Zenletia.Common.AST.Factory<Db2ClientKeyword, Db2ClientKeyword.Builder> Factory => factory ?? (factory = new Db2ClientKeyword.NodeFactory());
	[ExcludeFromCodeCoverage()]
	private class NodeFactory : Zenletia.Common.AST.Factory<Db2ClientKeyword, Db2ClientKeyword.Builder>
	{
		protected override Db2ClientKeyword CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
		{
			return new Db2ClientKeyword(ref location);
		}
		protected override Db2ClientKeyword CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		{
			return new Db2ClientKeyword(text);
		}
		public override Db2ClientKeyword.Builder CreateBuilder(Db2ClientKeyword node)
		{
			return new Db2ClientKeyword.Builder(node);
		}
	}
	/// <summary>
	/// Serializer.Key returns this value to identify this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723740588150L;
	private static Db2ClientKeyword.NodeFactory factory;

	#endregion
	#region Serializer
	[ExcludeFromCodeCoverage()]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2ClientKeyword>
	{
		public override long Key => uniqueKey;
		protected override void WriteChildren(Db2ClientKeyword node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write<Db2Keyword>(node.CLIENT);
			ctx.Write<Db2ClientKeywordValue>(node.Keyword);
		}
		protected override Db2ClientKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			// The values are read back in the order WriteChildren wrote them, and the filler
			// constructor skips member validation.
			return new Db2ClientKeyword((Db2Keyword)ctx.Read(), (Db2ClientKeywordValue)ctx.Read(), 0);
		}
	}
	#endregion
	#region Builder
	[ExcludeFromCodeCoverage()]
	public new class Builder : Zenletia.Common.AST.CompoundBuilder<Db2ClientKeyword>
	{
		/// <summary>
		/// Only Keyword is taken from the origin; the builder has no CLIENT member, so CLIENT comes
		/// from the origin in Copy or from Db2Emit otherwise.
		/// </summary>
		public Builder(Db2ClientKeyword origin = null) : base(origin)
		{
			if (origin != null)
			{
				this.keyword = origin.Keyword;
			}
		}
		public override int TypeId => Db2Constants.ClientKeyword;
		#region Keyword
		private Db2ClientKeywordValue keyword;
		public Db2ClientKeywordValue Keyword
		{
			get
			{
				return this.keyword;
			}
			set
			{
				// Null is refused only for a builder without an origin; with an origin, a null
				// keyword reaches Copy, which then keeps the origin's Keyword.
				if (this.Origin == null && value == null)
				{
					throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");
				}
				this.keyword = value;
				SetModified();
			}
		}
		#endregion
		protected override Db2ClientKeyword BuildImpl()
		{
			if (this.Origin != null)
			{
				return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
			}
			try
			{
				// Db2Emit receives only the keyword and comments; its ArgumentNullException is
				// turned into a missing-member error by GetMissingMemberException.
				return Db2Emit.Instance.ClientKeyword(this.keyword, this.Comments);
			}
			catch (System.ArgumentNullException e)
			{
				throw this.GetMissingMemberException(e);
			}
		}
	}
	#endregion
	#region Public API

	[ExcludeFromCodeCoverage()]
	public Db2ClientKeyword Copy(Db2ClientKeywordValue keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument keeps the current Keyword; CLIENT is always reused, and the new node is
		// created through Db2Emit rather than a constructor.
		Db2ClientKeyword copy = global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateClientKeyword(this.CLIENT, keyword == null ? this.Keyword : keyword);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	#endregion
	#region Replacement Support

	[ExcludeFromCodeCoverage()]
	protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	{
		// Each child goes through ctx.Apply, and a new node is built from the results.
		return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.CreateClientKeyword(ctx.Apply(this.CLIENT), ctx.Apply(this.Keyword));
	}
	#endregion
	#region Visitor Support

	#endregion
	#region Services

	[ExcludeFromCodeCoverage()]
	public override Zenletia.Common.AST.LanguageServices Services => global::Miberia.DB2.Sql.Ast.Db2LanguageServices.Instance;
	private static readonly Zenletia.Common.Nil InitToken;
	#endregion
	/// <summary>
	/// Copies the language services' init token into the static field that every constructor reads.
	/// </summary>
	static Db2ClientKeyword(
	) {
		InitToken = Db2LanguageServices.InitToken;
	}
}
