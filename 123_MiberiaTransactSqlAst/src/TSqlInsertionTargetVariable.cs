/*
 * TSqlInsertionTargetVariable is an immutable insertion-target node that wraps a single
 * expression, AtNameExpr. The internal constructors reject a null expression, while the serializer
 * restores nodes through a protected constructor that skips the check. Copy and Replace build new
 * nodes through TSqlEmit, and GetSlot exposes the expression as the only child. Builder holds the
 * expression as a value or as a nested builder, and on build it calls Copy when it has an origin
 * or the TSqlEmit factory otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlInsertionTargetVariable : SqlInsertionTarget
	{
		#region Node members

		/// <summary>
		/// The type is any SqlExpr; nothing here restricts it to at-names. It is non-null for nodes
		/// made through the validating constructors.
		/// </summary>
		public readonly SqlExpr AtNameExpr;

		public const string NodeName = "InsertionTargetVariable";

		#endregion

		#region Fields
		/// <summary>
		/// The static constructor copies this from TSqlLanguageServices.InitToken, and every
		/// instance constructor reads it through a discard.
		/// </summary>
		private static readonly Nil InitToken;
		private const long uniqueKey = 639276723842350588;

		static TSqlInsertionTargetVariable()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		#endregion

		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		internal TSqlInsertionTargetVariable(SqlExpr atNameExpr)
			: this((MemberValidation(atNameExpr)) ? atNameExpr : null, 0)
		{
		}
		/// <summary>
		/// Returns true so the constructor-initializer ternary always passes atNameExpr through
		/// once it is known to be non-null.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		private static bool MemberValidation(SqlExpr atNameExpr)
		{
			string nullMember =
				(atNameExpr == null) ? "AtNameExpr" :
				null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "TSqlInsertionTargetVariable must not contain null members.");
			return true;
		}

		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlInsertionTargetVariable(
			SqlExpr atNameExpr,
			int __filler
			): base(0)
		{
			_ = InitToken;
			this.AtNameExpr = atNameExpr;
		}
		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		internal TSqlInsertionTargetVariable(
			SqlExpr atNameExpr,
			ref LocationInfo locationInfo
			)
			: this(ref locationInfo, (MemberValidation(atNameExpr)) ? atNameExpr : null)
		{
		}
		/// <summary>
		/// Creates a new node with the specified members.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlInsertionTargetVariable(ref LocationInfo locationInfo, SqlExpr atNameExpr)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.AtNameExpr = atNameExpr;
		}

		/// <summary>
		/// Sets no member, so AtNameExpr stays null.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlInsertionTargetVariable(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlInsertionTargetVariable"/> class as an error node.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected internal TSqlInsertionTargetVariable(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlInsertionTargetVariable"/> class as an error node.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected internal TSqlInsertionTargetVariable(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlInsertionTargetVariable"/> class from a non-error atom.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected TSqlInsertionTargetVariable(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ ExcludeFromCodeCoverage ]
		protected override int AstType { get { return TSqlConstants.InsertionTargetVariable; } }
		/// <summary>
		/// Only index 0 exists, matching SlotCount 1; the expression is filled as an ICompound, and
		/// any other index throws ArgumentException.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((ICompound) AtNameExpr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ ExcludeFromCodeCoverage ]
		protected override int SlotCount { get { return 1; } }
		/// <summary>
		/// Gets the factory for this node.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		public static Factory< TSqlInsertionTargetVariable, Builder > Factory
		{
			// Created on first access and cached in the static field below.
			get { return TSqlInsertionTargetVariable.factory ?? (TSqlInsertionTargetVariable.factory = new NodeFactory()); }
		}
		/// <summary>
		/// Creates a new node based on this instance replacing any specified member.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		public TSqlInsertionTargetVariable Copy(SqlExpr atNameExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current expression, so Copy can change AtNameExpr but
			// never clear it; TrackCopy then links the replacement to this node.
			TSqlInsertionTargetVariable replacement = TSqlEmit.Instance.CreateInsertionTargetVariable((atNameExpr != null) ? atNameExpr : this.AtNameExpr);
			this.TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

		[ ExcludeFromCodeCoverage ]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context is applied to the single child, and the node is rebuilt through
			// CreateInsertionTargetVariable.
			return TSqlEmit.Instance.CreateInsertionTargetVariable(
				ctx.Apply(this.AtNameExpr)
				)
					;
		}

		[ExcludeFromCodeCoverage ]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

		/// <summary>
		/// Writes one child and reads it back in the same position; CreateObject uses the filler
		/// constructor, which skips MemberValidation.
		/// </summary>
		[ ExcludeFromCodeCoverage ]
		[ Export(typeof(ISerializerDelegate)) ]
		internal new class Serializer : CompoundSerializer<TSqlInsertionTargetVariable>
		{
			public override long Key { get { return TSqlInsertionTargetVariable.uniqueKey; } }
			protected override void WriteChildren(TSqlInsertionTargetVariable node, SerializerContext ctx)
			{
				ctx.Write(node.AtNameExpr);
			}
			protected override TSqlInsertionTargetVariable CreateObject(SerializerContext ctx)
			{
				return new TSqlInsertionTargetVariable(
					(SqlExpr) ctx.Read(),
					0
					);
			}
		}
		[ ExcludeFromCodeCoverage ]
		private class NodeFactory : Factory< TSqlInsertionTargetVariable, Builder >
		{
			/// <summary>
			/// Both overloads make error nodes that leave AtNameExpr unset.
			/// </summary>
			protected override TSqlInsertionTargetVariable CreateErrorNode(ref LocationInfo location) { return new TSqlInsertionTargetVariable(ref location); }
			protected override TSqlInsertionTargetVariable CreateErrorNode(Sequence< PlainAtom > text) { return new TSqlInsertionTargetVariable(text); }
			public override Builder CreateBuilder(TSqlInsertionTargetVariable node) { return new Builder(node); }
		}
		private static NodeFactory factory;

		#region Builder

		[ ExcludeFromCodeCoverage ]
		public new class Builder : CompoundBuilder< TSqlInsertionTargetVariable >
		{
			/// <summary>
			/// Creates a new <see cref="Builder"/> object based on the contents of the specified node.
			/// </summary>
			public Builder(TSqlInsertionTargetVariable origin = null): base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from the origin so that building without changes reproduces
					// the origin's expression.
					this.atNameExpr.Value = origin.AtNameExpr;
				}
			}

			public override int TypeId { get { return TSqlConstants.InsertionTargetVariable; } }
			public SqlExpr AtNameExpr
			{
				get { return this.atNameExpr.Value; }
				// Null is rejected whether or not the builder has an Origin, unlike the Name
				// setter of TSqlAtName.Builder.
				set { this.atNameExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AtNameExpr value can't be null."), this); }
			}

			[ ExcludeFromCodeCoverage ]
			public TBuilder GetAtNameExprBuilder< TNode, TBuilder >(IBuilderFactory< TNode, TBuilder > factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder< TNode >
			{
				return base.GetBuilder(
					factory,
					ref this.atNameExpr
					);
			}
			[ ExcludeFromCodeCoverage ]
			public void SetAtNameExprBuilder< TNode >(IAstBuilder< TNode > builder) where TNode : SqlExpr
			{
				this.atNameExpr.SetBuilder(builder, this);
			}
			[ ExcludeFromCodeCoverage ]
			public MemberProxy< SqlExpr > GetAtNameExprSlot()
			{
				return CreateMemberProxy< Builder, SqlExpr >(this, delegate(Builder builder)
				{
					return ref builder.atNameExpr;
				});
			}
			/// <summary>
			/// With an Origin, the member value goes to Copy, where a null value keeps the origin's
			/// expression. Without one, TSqlEmit builds the node, and an ArgumentNullException is
			/// turned into the builder's missing-member exception.
			/// </summary>
			protected override TSqlInsertionTargetVariable BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(
						this.atNameExpr.GetValue(),
						base.CopyTrackerToken
						);
				}

				try
				{
					return TSqlEmit.Instance.InsertionTargetVariable(
						this.atNameExpr.GetValue()
						);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			/// <summary>
			/// Holds either a direct value or a nested builder, set through SetAtNameExprBuilder or
			/// GetAtNameExprBuilder.
			/// </summary>
			Member< SqlExpr > atNameExpr = default(Member< SqlExpr >);
		}

		#endregion

	}
}
