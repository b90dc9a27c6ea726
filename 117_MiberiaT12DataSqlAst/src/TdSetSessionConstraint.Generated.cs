/*
 * Defines an immutable syntax-tree node that pairs a session-setting clause with a comma-separated
 * list of constraints, along with the code that builds, stores and rebuilds it. The internal
 * constructors null-check both children before chaining to a protected constructor that assigns
 * the readonly fields. Other constructors produce error nodes from a location or from raw text.
 * GetSlot and SlotCount expose the two children by index, and the nested Serializer writes and
 * reads them in the same order. The mutable Builder gathers values or child builders and makes a
 * fresh node through TdEmit, either directly or by copying its origin node.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;
using Helpers = Zenletia.Common.AST.SequenceExt;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Represents the AST node for TdSetSessionConstraint.
	/// </summary>
	public class TdSetSessionConstraint : SqlStat, IT12DataAst
	{
		/// <summary>
		/// Validates both children first: MemberValidation runs inside the chaining call and either
		/// throws or yields true, so setSession always reaches the field unchanged. The
		/// default(int) argument just selects the assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionConstraint(
			SqlSetSession setSession
			, Sequence<TdConstraint, SqlComma> constraintExpression
			)
			: this(MemberValidation(setSession, constraintExpression)
				? setSession
				: default
			, constraintExpression
			, default(int))
		{
			return;
		}

		/// <summary>
		/// Checks members in declaration order and reports the first null one by its member name,
		/// so if both are null the exception names SetSession. It returns true so it can sit in a
		/// conditional expression inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlSetSession setSession
			, Sequence<TdConstraint, SqlComma> constraintExpression)
		{
			string? nullMember = null;
			if (setSession is null)
				nullMember = "SetSession";
			else if (constraintExpression is null)
				nullMember = "ConstraintExpression";
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "TdSetSessionConstraint must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns without any null check. The int parameter exists to tell this overload apart
		/// from the validating one with the same two leading parameters, and the serializer calls
		/// it directly with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSetSessionConstraint(
			SqlSetSession setSession
			, Sequence<TdConstraint, SqlComma> constraintExpression
			, int __filler)
			: base(0)
		{
			// Touches the static token, which the static constructor fills from
			// TdLanguageServices.InitToken, and discards the value.
			_ = InitToken;
			SetSession = setSession;
			ConstraintExpression = constraintExpression;
		}

		/// <summary>
		/// Same validation as the other internal constructor, but the node also records the source
		/// location passed by reference and is created as a non-error node by passing false to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSetSessionConstraint(
			SqlSetSession setSession
			, Sequence<TdConstraint, SqlComma> constraintExpression
			, ref LocationInfo locationInfo
			)
			: this(ref locationInfo
					, MemberValidation(setSession, constraintExpression) ? setSession : default
					, constraintExpression)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected TdSetSessionConstraint(ref LocationInfo locationInfo
			, SqlSetSession setSession
			, Sequence<TdConstraint, SqlComma> constraintExpression)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			SetSession = setSession;
			ConstraintExpression = constraintExpression;
		}

		[ExcludeFromCodeCoverage]
		protected TdSetSessionConstraint(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionConstraint(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes true to the base, so a node made from a location alone is an error node;
		/// NodeFactory uses this for CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSetSessionConstraint(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdSetSessionConstraint(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Both children are readonly, so a changed node is produced through Copy, Replace or a
		/// Builder rather than by mutation.
		/// </summary>
		public readonly SqlSetSession SetSession;
		public readonly Sequence<TdConstraint, SqlComma> ConstraintExpression;

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.SetSessionConstraint; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is fixed: 0 is SetSession and 1 is the constraint list, which fills the
			// slot itself. SlotCount must stay at 2 to match, and any other index throws.
			switch (index)
			{
				case 0:
				return slot.Fill(SetSession);
				case 1:
				return ConstraintExpression.Fill(ref slot);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdSetSessionConstraint>
		{
			/// <summary>
			/// Returns the class constant uniqueKey, which identifies this node type's serializer.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdSetSessionConstraint node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.SetSession);
				Helpers.Serialize(node.ConstraintExpression, ctx);
			}

			/// <summary>
			/// Reads children in the same order WriteChildren wrote them, session then sequence. It
			/// then calls the assigning constructor with filler 0; changing one order without the
			/// other would misapply the casts.
			/// </summary>
			protected override TdSetSessionConstraint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdSetSessionConstraint(
					(SqlSetSession)ctx.Read()
					, Zenletia.Common.AST.Sequence<TdConstraint, SqlComma>.Read(ctx)
					, 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdSetSessionConstraint, Builder>
		{
			protected override TdSetSessionConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TdSetSessionConstraint(ref location);
			}

			protected override TdSetSessionConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSetSessionConstraint(text);
			}

			public override Builder CreateBuilder(TdSetSessionConstraint node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdSetSessionConstraint>
		{
			/// <summary>
			/// When editing an existing node, this seeds the member values from it. With no origin,
			/// every member starts empty and BuildImpl relies on the emitter to reject the missing
			/// ones.
			/// </summary>
			public Builder(TdSetSessionConstraint origin = null) : base(origin)
			{
				if(origin is not null)
				{
					setSession.Value = origin.SetSession;
					constraintExpression = origin.ConstraintExpression;
				}
			}
			public override int TypeId
			{
				get { return TdConstants.SetSessionConstraint; }
			}

			private Zenletia.Common.AST.BaseBuilder.Member<SqlSetSession> setSession;

			public SqlSetSession SetSession
			{
				get
				{
					return setSession.Value;
				}
				set
				{
					setSession.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetSession value can't be null."), this);
				}
			}

			public TBuilder GetSetSessionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSetSession
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlSetSession, TNode, TBuilder>(factory, ref this.setSession);
			}

			public void SetSetSessionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlSetSession
			{
				this.setSession.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlSetSession> GetSetSessionSlot()
			{
				return CreateMemberProxy<Builder, SqlSetSession>(this,
				static (Builder builder) => ref builder.setSession);
			}

			private Zenletia.Common.AST.SequenceBuilder<TdConstraint, SqlComma> constraintExpressionBuilder;

			public Zenletia.Common.AST.SequenceBuilder<TdConstraint, SqlComma> ConstraintExpressionBuilder
			{
				get
				{
// Created on first use from the current list and cached. Later edits go through this builder until
// the ConstraintExpression setter replaces the list.
return constraintExpressionBuilder ??= CreateSequenceBuilder<TdConstraint, SqlComma> (constraintExpression);
				}
			}

			public Sequence<TdConstraint, SqlComma> ConstraintExpression
			{
				get
				{
					return constraintExpression;
				}
				set
				{
					// Clearing the cached sequence builder after storing the list makes BuildImpl
					// use the new value, since BuildImpl prefers a builder's output whenever one
					// exists.
					constraintExpression = value;
					SetModified();
					constraintExpressionBuilder = default;
				}
			}
			private Sequence<TdConstraint, SqlComma> constraintExpression;

			/// <summary>
			/// Prefers each member's child-builder output over its stored value. With an origin, it
			/// copies that node through Copy so copy tracking applies. Otherwise it emits a new
			/// node through TdEmit and turns an ArgumentNullException into the base builder's
			/// missing-member exception.
			/// </summary>
			protected override TdSetSessionConstraint BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(setSession.Builder?.Build() ?? setSession.Value, constraintExpressionBuilder?.Build() ?? constraintExpression, CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.SetSessionConstraint(setSession.Builder?.Build() ?? setSession.Value, constraintExpressionBuilder?.Build() ?? constraintExpression);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

	    private static NodeFactory factory;
		private static readonly Zenletia.Common.Nil InitToken;
		static TdSetSessionConstraint()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		public const string NodeName = "SetSessionConstraint";
		private const long uniqueKey = 639276723623882458L;

		[ExcludeFromCodeCoverage]
		public static Factory<TdSetSessionConstraint, TdSetSessionConstraint.Builder> Factory
		{
			get
			{
				 // Created on first access and kept in the static field for later calls.
				 return factory ??= new NodeFactory();
			}
		}

		/// <summary>
		/// A null argument keeps this node's current child; for example, Copy(constraintExpression:
		/// list) reuses SetSession. The result is a new node registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdSetSessionConstraint Copy(
		        SqlSetSession setSession = null
		        , Sequence<TdConstraint, SqlComma> constraintExpression = null
		        , ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var result = TdEmit.Instance.CreateSetSessionConstraint(setSession ?? SetSession
			        , constraintExpression ?? ConstraintExpression);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs the replacer context over each child and emits a new node from the results
			// instead of modifying this one.
			return TdEmit.Instance.CreateSetSessionConstraint(ctx.Apply(SetSession)
			        , ctx.Apply(ConstraintExpression));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
	}
}
