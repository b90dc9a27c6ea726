using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>Auto-Generated Code. Do not Remove!</summary>
	public class OraOverAnalyticClauseExpr : SqlExpr, IOraAst
	{
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public readonly OraOverAnalyticClause OverAnalyticClause;
		
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		public const string NodeName = "OverAnalyticClauseExpr";

		/// <summary>
		/// Holds the initialization token for this compound.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Ad-Hoc: Overridden for fidelity.
		/// </summary>
		protected override Precedence Precedence => Precedence.Primary;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		internal OraOverAnalyticClauseExpr(OraOverAnalyticClause overAnalyticClause) : this(MemberValidation(overAnalyticClause) ? overAnalyticClause : null, 0)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraOverAnalyticClause overAnalyticClause)
		{
			// Only the analytic clause is checked here, so a missing clause is named in the
			// exception before any base constructor runs.
			var paramName = overAnalyticClause == null ? "OverAnalyticClause" : null;
			if (paramName != null) { throw new ArgumentNullException(paramName, "OraOverAnalyticClauseExpr must not contain null members."); }
			return true;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverAnalyticClauseExpr(OraOverAnalyticClause overAnalyticClause, int __filler) : base(0)
		{
			// Reading the token forces the language services' static setup to run before any node
			// of this type exists; removing the read would let a node be built with that setup
			// still pending.
			_ = InitToken;
			OverAnalyticClause = overAnalyticClause;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		internal OraOverAnalyticClauseExpr(OraOverAnalyticClause overAnalyticClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(overAnalyticClause) ? overAnalyticClause : null)
		{
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverAnalyticClauseExpr(ref LocationInfo locationInfo, OraOverAnalyticClause overAnalyticClause) : base(ref locationInfo, false)
		{
			// Same forced setup as in the other constructors; this path keeps the caller's
			// location and marks the node as not being an error.
			_ = InitToken;
			OverAnalyticClause = overAnalyticClause;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverAnalyticClauseExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			// Error-flavoured constructor: no member is assigned, so the analytic clause stays
			// null on nodes built here.
			_ = InitToken;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOverAnalyticClauseExpr(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOverAnalyticClauseExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			// Error nodes built from a location alone pass true for the error flag and leave the
			// analytic clause null.
			_ = InitToken;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected OraOverAnalyticClauseExpr(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OverAnalyticClauseExpr;

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child; the slot count of 1 below must match this switch, or tree
			// walks hit the exception.
			if (index == 0) return slot.Fill(OverAnalyticClause);
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		private class NodeFactory : Factory<OraOverAnalyticClauseExpr, OraOverAnalyticClauseExpr.Builder>
		{
			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override OraOverAnalyticClauseExpr CreateErrorNode(ref LocationInfo location)
			{
				return new OraOverAnalyticClauseExpr(ref location);
			}

			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override OraOverAnalyticClauseExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOverAnalyticClauseExpr(text);
			}
			
			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			public override Builder CreateBuilder(OraOverAnalyticClauseExpr node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Created lazily on first access; two threads racing may each create one, which only
		/// wastes an instance because the factory holds no state.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraOverAnalyticClauseExpr, OraOverAnalyticClauseExpr.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public OraOverAnalyticClauseExpr Copy(Option<OraAnalyticClause>? analaytiClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The clause copy gets the optional replacement analytic clause, so this node itself
			// never holds a separate override; passing null keeps the clause's own value.
			var copy = OraEmit.Instance.CreateOverAnalyticClauseExpr(OverAnalyticClause.Copy(analaytiClause, trackerTokenSource));
			// Records the copy against the tracker source so later passes can map the new node
			// back to this one.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds through the emitter so a replaced child is validated again and a null
			// result throws instead of producing a hollow node.
			return OraEmit.Instance.CreateOverAnalyticClauseExpr(
				ctx.Apply(OverAnalyticClause)
			);
		}
		
		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraOverAnalyticClauseExpr>
		{
			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			public override long Key => uniqueKey;

			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override void WriteChildren(OraOverAnalyticClauseExpr node, SerializerContext ctx)
			{
				ctx.Write(node.OverAnalyticClause);
			}

			/// <summary>Auto-Generated Code. Do not Remove!</summary>
			protected override OraOverAnalyticClauseExpr CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor because the child was checked when first built;
				// the read order must match WriteChildren.
				return new OraOverAnalyticClauseExpr((OraOverAnalyticClause)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Identifies this node's serializer in the stream; changing it makes previously serialized
		/// trees unreadable as this type.
		/// </summary>
		private const long uniqueKey = 639276723780701742L;

		/// <summary>Auto-Generated Code. Do not Remove!</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOverAnalyticClauseExpr>
		{
			public Builder(OraOverAnalyticClauseExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the builder from an existing node so unchanged members survive an
					// edit.
					overAnalyticClause.Value = origin.OverAnalyticClause;
				}
			}

			public override int TypeId { get { return OraConstants.OverAnalyticClauseExpr; } }

			private BaseBuilder.Member<OraOverAnalyticClause> overAnalyticClause;
			public OraOverAnalyticClause OverAnalyticClause
			{
				get { return overAnalyticClause.Value; }
				// Null is refused at assignment time, so a builder cannot silently drop a required
				// clause.
				set { this.overAnalyticClause.SetValue(value ?? throw new ArgumentNullException("value", "OverAnalyticClause value can't be null."), this); }
			}

			public TBuilder GetOverAnalyticClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraOverAnalyticClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref overAnalyticClause);
			}
			
			public void SetOverAnalyticClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraOverAnalyticClause
			{
				overAnalyticClause.SetBuilder(builder, this);
			}

			public MemberProxy<OraOverAnalyticClause> GetOverAnalyticClauseSlot()
			{
				return CreateMemberProxy<Builder, OraOverAnalyticClause>(this, b => ref b.overAnalyticClause);
			}
			
			protected override OraOverAnalyticClauseExpr BuildImpl()
			{
				try
				{
					// A child builder, when present, takes priority over a stored value; a null
					// result from both reaches the emitter, whose ArgumentNullException is turned
					// into a missing-member error.
					return OraEmit.Instance.OverAnalyticClauseExpr((overAnalyticClause.Builder as IBuilder<OraOverAnalyticClause>)?.Build() ?? overAnalyticClause.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
