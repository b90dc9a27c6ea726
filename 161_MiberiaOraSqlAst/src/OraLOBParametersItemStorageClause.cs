/*
 * Models a LOB parameter item as a syntax-tree node with exactly one child, an OraStorageClause.
 * Validating constructors reject a null clause and then hand off to protected constructors that
 * only assign the field. Other constructors build error placeholders from a location or from raw
 * text. The node exposes its child through GetSlot, is copied and rewritten through OraEmit, and
 * is persisted by the nested Serializer under a fixed key. The nested Builder assembles it from
 * either a finished clause or a child builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Ordinal = System.Int32;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraLOBParametersItemStorageClause : OraModifyLOBParameterItem
	{
		public readonly OraStorageClause Clause;
		public new const string NodeName = "LOBParametersItemStorageClause";

		/// <summary>
		/// Runs validation first, then chains to the filler overload; MemberValidation either
		/// throws or returns true, so the conditional always passes the original clause through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLOBParametersItemStorageClause(OraStorageClause clause)
			: this(MemberValidation(clause) ? clause : null, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming "Clause" when the clause is null; the bool return
		/// exists only so the check can run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraStorageClause clause)
		{
			var nullParam = clause == null ? "Clause"
			: null;
			if (nullParam != null) throw new ArgumentNullException(nullParam, "OraLOBParametersItemStorageClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only separates this non-validating overload from the validating one with
		/// the same clause parameter; the serializer also calls it, so deserialized nodes skip
		/// validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLOBParametersItemStorageClause(OraStorageClause clause, int __filler)
			: base(0)
		{
			this.Clause = clause;
		}

		[ExcludeFromCodeCoverage]
		internal OraLOBParametersItemStorageClause(OraStorageClause clause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(clause) ? clause : null)
		{
		}

		/// <summary>
		/// Passes false for the error flag, unlike the location-only constructor below, which
		/// passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLOBParametersItemStorageClause(ref LocationInfo locationInfo, OraStorageClause clause)
		: base(ref locationInfo, false)
		{
			this.Clause = clause;
		}

		[ExcludeFromCodeCoverage]
		protected OraLOBParametersItemStorageClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLOBParametersItemStorageClause(Sequence<PlainAtom> text)
		: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLOBParametersItemStorageClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLOBParametersItemStorageClause(PlainAtom node)
		: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override Ordinal AstType
		{
			get { return OraConstants.LOBParametersItemStorageClause; }
		}

		/// <summary>
		/// Index 0 is the clause; any other index throws, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Ordinal GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Clause);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLOBParametersItemStorageClause, OraLOBParametersItemStorageClause.Builder>
		{
			protected override OraLOBParametersItemStorageClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLOBParametersItemStorageClause(ref location);
			}
			protected override OraLOBParametersItemStorageClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLOBParametersItemStorageClause(text);
			}
			public override OraLOBParametersItemStorageClause.Builder CreateBuilder(OraLOBParametersItemStorageClause node)
			{
				return new OraLOBParametersItemStorageClause.Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static OraLOBParametersItemStorageClause.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraLOBParametersItemStorageClause, OraLOBParametersItemStorageClause.Builder> Factory
		{
			get { return factory ?? (factory = new OraLOBParametersItemStorageClause.NodeFactory()); }
		}

		const long uniqueKey = 639276723778234641L;

		/// <summary>
		/// Deep-copies the clause, forwarding items and the tracker source to it, then records the
		/// new node as a copy of this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraLOBParametersItemStorageClause Copy(Sequence<OraStorageClauseItem> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateLOBParametersItemStorageClause(Clause.Copy(items, trackerTokenSource));
			base.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Lets the replacer context substitute or rewrite the clause, then emits a new node around
		/// the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLOBParametersItemStorageClause(
				ctx.Apply<OraStorageClause>(Clause));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLOBParametersItemStorageClause>
		{

			public override long Key
			{
				get { return OraLOBParametersItemStorageClause.uniqueKey; }
			}

			/// <summary>
			/// The single clause written here is the one CreateObject reads back, so both sides
			/// must stay in step.
			/// </summary>
			protected override void WriteChildren(OraLOBParametersItemStorageClause node, SerializerContext ctx)
			{
				ctx.Write<OraStorageClause>(node.Clause);
			}

			protected override OraLOBParametersItemStorageClause CreateObject(SerializerContext ctx)
			{
				return new OraLOBParametersItemStorageClause(
						(OraStorageClause)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraLOBParametersItemStorageClause>
		{
			/// <summary>
			/// Holds either a plain clause value or a nested builder for it; BuildImpl prefers the
			/// builder.
			/// </summary>
			private BaseBuilder.Member<OraStorageClause> clause;

			/// <summary>
			/// An origin's clause is seeded as the member value, so building without changes
			/// reproduces it.
			/// </summary>
			public Builder(OraLOBParametersItemStorageClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.clause.Value = origin.Clause;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.LOBParametersItemStorageClause; }
			}

			public OraStorageClause Clause
			{
				get
				{
					return clause.Value;
				}
				set
				{
					clause.SetValue(value ?? throw new ArgumentNullException("value", "Clause value can't be null."),
						this);
				}
			}

			/// <summary>
			/// Gets a typed builder for the clause from the given factory; the member is passed by
			/// reference so GetBuilder can update it in place.
			/// </summary>
			public TBuilder GetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraStorageClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<OraStorageClause, TNode, TBuilder>(factory, ref clause);
			}

			public OraStorageClause.Builder GetClauseBuilder()
			{
				return this.GetClauseBuilder<OraStorageClause, OraStorageClause.Builder>(OraStorageClause.Factory);
			}

			public void SetClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraStorageClause
			{
				clause.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns a proxy that reaches the clause member by reference, so edits through it
			/// change this builder.
			/// </summary>
			public MemberProxy<OraStorageClause> GetClauseSlot()
			{
				return CreateMemberProxy(this, b => ref b.clause);
			}

			/// <summary>
			/// Builds an attached child builder if there is one, otherwise uses the plain value; an
			/// ArgumentNullException raised while emitting is rethrown as a missing-member
			/// exception.
			/// </summary>
			protected override OraLOBParametersItemStorageClause BuildImpl()
			{
				try
				{
					return OraEmit.Instance.LOBParametersItemStorageClause(
						clause.Builder != null ? clause.Builder.Build() : clause.Value);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
