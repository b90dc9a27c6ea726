using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{

[Category("Statement", true, false)]
[GrammarElement("COVERAGE PRAGMA", true, false)]
public class OraPlPragmaCoverage : OraPlPragma
{
	public readonly OraKeyword Coverage;
	public readonly SqlPunctuator Lpar;
	/// <summary>
	/// The only child that Copy and the Builder let callers replace.
	/// </summary>
	public readonly SqlLiteralExpr PragmaArgument;
	public readonly SqlPunctuator Rpar;

	public const string NodeName = "PlPragmaCoverage";

	[ExcludeFromCodeCoverage]
	[SuppressMessage("Style", "IDE0060")]
	internal OraPlPragmaCoverage(OraKeyword pragma, OraKeyword coverage, SqlPunctuator lpar, SqlLiteralExpr pragmaArgument, SqlPunctuator rpar) : 
			this(MemberValidation(pragma, coverage, lpar, pragmaArgument, rpar) ? pragma : default, coverage, lpar, pragmaArgument, rpar, default)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(OraKeyword pragma, OraKeyword coverage, SqlPunctuator lpar, SqlLiteralExpr pragmaArgument, SqlPunctuator rpar)
	{
		// Reports the first null child in declaration order; for example, if lpar and rpar are
		// both null, the exception names Lpar.
		var param_name = pragma == null ? nameof(Pragma) :
							coverage == null ? nameof(Coverage) :
							lpar == null ? nameof(Lpar) :
							pragmaArgument == null ? nameof(PragmaArgument) :
							rpar == null ? nameof(Rpar) :
                            null;
		if (param_name != null)
			throw new ArgumentNullException(param_name, $"OraPlPragmaCoverage must not contain null members.");
		return true;
	}

	/// <summary>
	/// The __filler parameter only keeps this overload apart from the validating internal
	/// constructor with the same five parameters. This overload stores values without null checks.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaCoverage(OraKeyword pragma, OraKeyword coverage, SqlPunctuator lpar, SqlLiteralExpr pragmaArgument, SqlPunctuator rpar, int __filler):
				base(pragma, default)
	{
		this.Coverage = coverage;
		this.Lpar = lpar;
		this.PragmaArgument = pragmaArgument;
		this.Rpar = rpar;
	}
	[ExcludeFromCodeCoverage]
	internal OraPlPragmaCoverage(OraKeyword pragma, OraKeyword coverage, SqlPunctuator lpar, SqlLiteralExpr pragmaArgument, SqlPunctuator rpar, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(pragma, coverage, lpar, pragmaArgument, rpar) ? pragma : default, coverage, lpar, pragmaArgument, rpar)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraPlPragmaCoverage(ref LocationInfo locationInfo, OraKeyword pragma, OraKeyword coverage, SqlPunctuator lpar, SqlLiteralExpr pragmaArgument, SqlPunctuator rpar):
				base(ref locationInfo, pragma)
	{
		this.Coverage = coverage;
		this.Lpar = lpar;
		this.PragmaArgument = pragmaArgument;
		this.Rpar = rpar;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlPragmaCoverage(ref LocationInfo locationInfo, bool isError):
		base(ref locationInfo, isError) {}

	[ExcludeFromCodeCoverage]
	protected internal OraPlPragmaCoverage(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal OraPlPragmaCoverage(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaCoverage(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.PlPragmaCoverage; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
		    case 0: return slot.Fill(this.Pragma);
		    case 1: return slot.Fill(this.Coverage);
		    case 2: return slot.Fill(this.Lpar);
		    case 3: return slot.Fill(this.PragmaArgument);
		    case 4: return slot.Fill(this.Rpar);
		    default:
				throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 5; } }

	private static NodeFactory factory;

	[ExcludeFromCodeCoverage]
	public static Factory<OraPlPragmaCoverage, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	private const long uniqueKey = 639276723780625626L;

	[ExcludeFromCodeCoverage]
	protected override OraPlPragma CopyPlPragma(ICopyTrackerTokenSource trackerTokenSource)
	{
		return this.Copy(null, trackerTokenSource);
	}

	[ExcludeFromCodeCoverage]
	public OraPlPragmaCoverage Copy(SqlLiteralExpr pragmaArgument = default, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = OraEmit.Instance.CreatePlPragmaCoverage(this.Pragma, this.Coverage, this.Lpar, pragmaArgument ?? PragmaArgument, this.Rpar);
		this.TrackCopy(result, trackerTokenSource); return result;
	}
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreatePlPragmaCoverage(
			ctx.Apply(Pragma),
			ctx.Apply(Coverage),
			ctx.Apply(Lpar),
			ctx.Apply(PragmaArgument),
			ctx.Apply(Rpar)
		);
	}
	
	
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraPlPragmaCoverage, Builder>
	{
		protected override OraPlPragmaCoverage CreateErrorNode(ref LocationInfo location) => new OraPlPragmaCoverage(ref location);

		protected override OraPlPragmaCoverage CreateErrorNode(Sequence<PlainAtom> text) => new OraPlPragmaCoverage(text);

		public override Builder CreateBuilder(OraPlPragmaCoverage node) => new Builder(node);
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraPlPragmaCoverage>
	{
		public override long Key => uniqueKey;

		protected override void WriteChildren(OraPlPragmaCoverage node, SerializerContext ctx)
		{
			ctx.Write(node.Pragma);
			ctx.Write(node.Coverage);
			ctx.Write(node.Lpar);
			ctx.Write(node.PragmaArgument);
			ctx.Write(node.Rpar);
		}

		/// <summary>
		/// The reads must follow the order used by WriteChildren; each cast assumes the child at
		/// that position, for example the fourth read is the literal argument.
		/// </summary>
		protected override OraPlPragmaCoverage CreateObject(SerializerContext ctx)
		{
			return new OraPlPragmaCoverage(
				pragma: (OraKeyword)ctx.Read(), 
				coverage: (OraKeyword)ctx.Read(), 
				lpar: (SqlPunctuator)ctx.Read(), 
				pragmaArgument: (SqlLiteralExpr)ctx.Read(), 
				rpar: (SqlPunctuator)ctx.Read(), __filler: default
			);
		}
	}

	
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraPlPragmaCoverage>
	{
		/// <summary>
		/// Holds either a direct value or a nested builder for the argument. It is preloaded from
		/// origin, so a builder that is never changed reproduces the origin's argument.
		/// </summary>
		private BaseBuilder.Member<SqlLiteralExpr> pragmaArgument;

		public Builder(OraPlPragmaCoverage origin = null) : base(origin)
		{
			if (origin != null)
			{
				this.pragmaArgument.Value = origin.PragmaArgument;
			}
		}

		public override int TypeId => OraConstants.PlPragmaCoverage;

		public SqlLiteralExpr PragmaArgument
		{
			get { return pragmaArgument.Value; }
			// Null is rejected at assignment, so a set argument is never null; to leave the member
			// unset, simply don't assign it.
			set { pragmaArgument.SetValue(value ?? throw new ArgumentNullException("value", "PragmaArgument value can't be null."), this); }
		}
		public TBuilder GetPragmaArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref pragmaArgument);
		}

		public void SetPragmaArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
		{
			pragmaArgument.SetBuilder(builder, this);
		}

		public MemberProxy<SqlLiteralExpr> GetPragmaArgumentSlot()
		{
			// The static lambda returns a ref to the field, so the proxy can read and write this
			// builder's member slot without capturing any state.
			return CreateMemberProxy(this, static builder => ref builder.pragmaArgument);
		}

		/// <summary>
		/// When there is an origin, the member's current value replaces the origin's argument in a
		/// copy. Otherwise OraEmit builds the node from the argument and the comments, and an
		/// ArgumentNullException is turned into a missing-member error.
		/// </summary>
		protected override OraPlPragmaCoverage BuildImpl()
		{
			if (this.Origin != null)
			{
				return Origin.Copy(pragmaArgument.GetValue(), CopyTrackerToken);
			}
			
			try { return OraEmit.Instance.PlPragmaCoverage(pragmaArgument.GetValue(), this.Comments); }
			catch (ArgumentNullException e)
			{
				throw GetMissingMemberException(e);
			}
		}
	}
}
}
