/*
 * An immutable syntax node for a parenthesized target made of five children in fixed order: Lpar,
 * the keyword in Self, the keyword in Aas, the name in SuperType and Rpar. The nested Builder
 * edits only SuperType; it either copies an origin node with the new name or has OraEmit create a
 * node. The Serializer writes the five children in constructor order and reads them back the same
 * way. GetSlot, Copy and Replace expose or rebuild the same five children, and NodeFactory makes
 * error nodes that carry a location or raw text instead of children.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraGeneralizedInvocationTarget : SqlExpr, IOraAst
{
	public readonly SqlPunctuator Lpar;
	public readonly OraKeyword Self;
	public readonly SqlKeyword Aas;
	public readonly SqlName SuperType;
	public readonly SqlPunctuator Rpar;

	public const string NodeName = "GeneralizedInvocationTarget";
	/// <summary>
	/// Filled once by the static constructor from OraLanguageServices.InitToken, so that type's
	/// static setup runs before any node of this type is made.
	/// </summary>
	private static readonly Nil InitToken;

	static OraGeneralizedInvocationTarget()
	{
		InitToken = OraLanguageServices.InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	public class Builder : CompoundBuilder<OraGeneralizedInvocationTarget>
	{
		/// <summary>
		/// Backing member for SuperType, reached by the property, the builder accessors and the
		/// slot proxy below.
		/// </summary>
		private Member<SqlName> superType;

		public Builder(OraGeneralizedInvocationTarget? origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Only SuperType is taken from the origin here; BuildImpl gets the other four
				// children through Origin.Copy.
				this.superType.Value = origin.SuperType;
			}
		}

	    public override int TypeId => OraConstants.GeneralizedInvocationTarget;

	    public SqlName SuperType
		{
			get { return this.superType.Value; }
			set {
				// Nulls are rejected here, when set, not later at build time.
				if (value is null) throw new System.ArgumentNullException(nameof(value), "SuperType value can't be null.");
			this.superType.SetValue(value, this); }
		}
		public TBuilder GetSuperTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : global::Miberia.AnsiSql.AST.SqlName
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{

		    // The field is passed by reference so GetBuilder can update the stored member in
		    // place.
		    var result = GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.superType);
		    return result;
		}

		public void SetSuperTypeBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : global::Miberia.AnsiSql.AST.SqlName
		{
			this.superType.SetBuilder(builder, this);
		}

		public MemberProxy<SqlName> GetSuperTypeSlot()
		{
			// The static lambda returns the field by reference without capturing state, so the
			// proxy can read and write superType on whichever builder it is given.
			return CreateMemberProxy<Builder, SqlName>(
				this,
				static builder => ref builder.superType);
		}

	    protected override OraGeneralizedInvocationTarget BuildImpl()
		{
			// With an origin, the node is rebuilt by Copy, which keeps the origin's Lpar, Self,
			// Aas and Rpar and passes CopyTrackerToken to link the copy to its source.
			if (Origin != null)
			{
				return Origin.Copy(this.superType.GetValue(), this.CopyTrackerToken);
			}

            try
            {
				// With no origin, only superType and comments are supplied. If a member is still
				// null, the resulting ArgumentNullException is turned into the builder's
				// missing-member exception.
				return OraEmit.Instance.GeneralizedInvocationTarget(superType : this.superType.GetValue(), comments: Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	private class NodeFactory : Factory<OraGeneralizedInvocationTarget, OraGeneralizedInvocationTarget.Builder>
	{
		/// <summary>
		/// Error nodes carry a location or raw text and no children.
		/// </summary>
		protected override OraGeneralizedInvocationTarget CreateErrorNode(ref LocationInfo location)
		{
			return new OraGeneralizedInvocationTarget(ref location);
		}

		protected override OraGeneralizedInvocationTarget CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraGeneralizedInvocationTarget(text);
		}

		public override OraGeneralizedInvocationTarget.Builder CreateBuilder(OraGeneralizedInvocationTarget node)
		{
			return new OraGeneralizedInvocationTarget.Builder(node);
		}
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraGeneralizedInvocationTarget>
	{
		public override long Key => OraGeneralizedInvocationTarget.uniqueKey;

	    protected override void WriteChildren(OraGeneralizedInvocationTarget node, SerializerContext ctx)
		{
			// This write order must match the read order in CreateObject.
			ctx.Write(node.Lpar);
			ctx.Write(node.Self);
			ctx.Write(node.Aas);
			ctx.Write(node.SuperType);
			ctx.Write(node.Rpar);
		}

	    protected override OraGeneralizedInvocationTarget CreateObject(SerializerContext ctx)
		{
			// The trailing 0 selects the protected constructor that skips MemberValidation, so
			// deserialized children are not null-checked here.
			var node = new global::Miberia.Ora.Sql.Ast.OraGeneralizedInvocationTarget((global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (global::Miberia.Ora.Sql.Ast.OraKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
			return node;
		}
	}

	private const long uniqueKey = 639310995637916785L;

	/// <summary>
	/// MemberValidation either throws or returns true, so the conditional always passes lpar. It is
	/// there only to run validation before the chained constructor.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	internal OraGeneralizedInvocationTarget(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.Ora.Sql.Ast.OraKeyword self, global::Miberia.AnsiSql.AST.SqlKeyword aas, global::Miberia.AnsiSql.AST.SqlName superType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
				: this(MemberValidation(lpar, self, aas, superType, rpar) ? lpar : null, self, aas, superType, rpar, 0)
	{

	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.Ora.Sql.Ast.OraKeyword self, global::Miberia.AnsiSql.AST.SqlKeyword aas, global::Miberia.AnsiSql.AST.SqlName superType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
	{
		string? __name = null;
		// Checks run in field order and only the first null is reported. For example, if both Self
		// and Rpar are null, the exception names "Self".
		if(lpar is null) __name = "Lpar";
		else
		if(self is null) __name = "Self";
		else
		if(aas is null) __name = "Aas";
		else
		if(superType is null) __name = "SuperType";
		else
		if(rpar is null) __name = "Rpar";

		if(__name != null) throw new System.ArgumentNullException(__name, "OraGeneralizedInvocationTarget must not contain null members.");
		return true;
	}

	/// <summary>
	/// The unused __filler parameter makes this unchecked overload distinct from the validating one
	/// with the same five children.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected OraGeneralizedInvocationTarget(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.Ora.Sql.Ast.OraKeyword self, global::Miberia.AnsiSql.AST.SqlKeyword aas, global::Miberia.AnsiSql.AST.SqlName superType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
		: base(0)
	{
		// Reads InitToken so the type's static constructor has run.
		var _ = InitToken;
		this.Lpar = lpar;
		this.Self = self;
		this.Aas = aas;
		this.SuperType = superType;
		this.Rpar = rpar;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	internal OraGeneralizedInvocationTarget(global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.Ora.Sql.Ast.OraKeyword self, global::Miberia.AnsiSql.AST.SqlKeyword aas, global::Miberia.AnsiSql.AST.SqlName superType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(lpar, self, aas, superType, rpar) ? lpar : null, self, aas, superType, rpar)
	{

	}

	/// <summary>
	/// Passes false so a node built from real children is not marked as an error.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected OraGeneralizedInvocationTarget(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.Ora.Sql.Ast.OraKeyword self, global::Miberia.AnsiSql.AST.SqlKeyword aas, global::Miberia.AnsiSql.AST.SqlName superType, global::Miberia.AnsiSql.AST.SqlPunctuator rpar)
		: base(ref locationInfo, false)
	{
		var _ = InitToken;
		this.Lpar = lpar;
		this.Self = self;
		this.Aas = aas;
		this.SuperType = superType;
		this.Rpar = rpar;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected OraGeneralizedInvocationTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		var _ = InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected internal OraGeneralizedInvocationTarget(Sequence<PlainAtom> text) : base(text)
	{
		var _ = InitToken;
	}

	/// <summary>
	/// Always builds an error node and leaves all five children null.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected internal OraGeneralizedInvocationTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		var _ = InitToken;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected OraGeneralizedInvocationTarget(PlainAtom node) : base(node)
	{
		var _ = InitToken;
	}

	protected override Precedence Precedence => Precedence.Primary;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected override int AstType => OraConstants.GeneralizedInvocationTarget;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Indices 0 to 4 follow the token order Lpar, Self, Aas, SuperType, Rpar. Any other index
		// throws ArgumentException.
		switch(index)
		{
			case 0:
				return slot.Fill(Lpar);
			case 1:
				return slot.Fill(Self);
			case 2:
				return slot.Fill(Aas);
			case 3:
				return slot.Fill(SuperType);
			case 4:
				return slot.Fill(Rpar);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// Must equal the number of cases GetSlot handles.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected override int SlotCount => 5;

	private static NodeFactory? factory;

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	public static new Factory<OraGeneralizedInvocationTarget, Builder> Factory
	{
		// Created on first access and reused after that.
		get { return (factory ?? (factory = new NodeFactory())); }
	}


	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	public OraGeneralizedInvocationTarget Copy(global::Miberia.AnsiSql.AST.SqlName? superType = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
	{
		// Only SuperType can be replaced; passing null keeps the current one. TrackCopy then
		// records the copy with the given token source.
		var result = OraEmit.Instance.CreateGeneralizedInvocationTarget(this.Lpar, this.Self, this.Aas, superType ?? this.SuperType, this.Rpar);
		TrackCopy(result, trackerTokenSource);
		return result;
	}


	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Applies the context to each child in slot order and builds a new node from the results
		// through OraEmit.
		return OraEmit.Instance.CreateGeneralizedInvocationTarget(ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<global::Miberia.Ora.Sql.Ast.OraKeyword>(this.Self), ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Aas), ctx.Apply<global::Miberia.AnsiSql.AST.SqlName>(this.SuperType), ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar));
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	public override LanguageServices Services => OraLanguageServices.Instance;
}
