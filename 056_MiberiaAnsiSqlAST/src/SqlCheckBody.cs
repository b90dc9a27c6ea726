/*
 * Represents a parenthesised search condition as an immutable node with a left parenthesis, an
 * expression and a right parenthesis. Validating constructors reject null members, while the
 * filler constructor used by the serializer stores them unchecked. Copy, Replace and
 * Builder.BuildImpl rebuild nodes through SqlEmit. The order Lpar, SeachCondition, Rpar is shared
 * by GetSlot, WriteChildren and CreateObject, so all three must change together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public class SqlCheckBody :
		SqlCompound
	{
		public readonly SqlPunctuator Lpar;
		public readonly SqlExpr SeachCondition;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "CheckBody";

		private static SqlCheckBody.NodeFactory factory;
		private const long uniqueKey = 639276723486224967L;

		/// <summary>
		/// MemberValidation runs inside the conditional because an initializer cannot hold
		/// statements. It returns true or throws, so lpar always reaches the filler constructor
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCheckBody(SqlPunctuator lpar, SqlExpr seachCondition, SqlPunctuator rpar)
			: this((!SqlCheckBody.MemberValidation(lpar, seachCondition, rpar)) ? null : lpar, seachCondition, rpar, 0)
		{
		}

		/// <summary>
		/// Tests Lpar, then SeachCondition, then Rpar, and reports only the first null one. For
		/// example, with seachCondition and rpar both null, the exception names SeachCondition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlExpr seachCondition, SqlPunctuator rpar)
		{
			string text = (object)lpar == null ? "Lpar" : ((object)seachCondition == null ? "SeachCondition" : ((object)rpar == null ? "Rpar" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "SqlCheckBody must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns the members with no null check. The int argument only distinguishes this
		/// overload, and base(0) leaves the node without a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCheckBody(SqlPunctuator lpar, SqlExpr seachCondition, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Lpar = lpar;
			this.SeachCondition = seachCondition;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Validates the members, then attaches the source location with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCheckBody(SqlPunctuator lpar, SqlExpr seachCondition, SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, (!SqlCheckBody.MemberValidation(lpar, seachCondition, rpar)) ? null : lpar, seachCondition, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCheckBody(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlPunctuator lpar, SqlExpr seachCondition, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.SeachCondition = seachCondition;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected SqlCheckBody(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Creates an error node from text atoms. None of the three member fields is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCheckBody(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Creates an error node at a location. Lpar, SeachCondition and Rpar remain null, so
		/// readers of error nodes must allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCheckBody(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCheckBody(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

			[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.CheckBody;
			}
		}

			/// <summary>
			/// Index 0 yields Lpar, 1 yields SeachCondition and 2 yields Rpar. Every other index
			/// throws ArgumentException, which keeps callers within the SlotCount of 3.
			/// </summary>
			[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
			case 0:
								return slot.Fill(this.Lpar);
			case 1:
								return slot.Fill(this.SeachCondition);
			case 2:
								return slot.Fill(this.Rpar);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

			[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

			/// <summary>
			/// Builds the NodeFactory lazily on the first read and reuses it afterwards.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlCheckBody, SqlCheckBody.Builder> Factory
		{
			get
			{
				return SqlCheckBody.factory ?? (SqlCheckBody.factory = new SqlCheckBody.NodeFactory());
			}
		}

			/// <summary>
			/// Keeps both parentheses and swaps only the condition. Passing null, the default,
			/// keeps the current SeachCondition, so Copy() gives an equal-content duplicate. The
			/// copy is then registered through TrackCopy.
			/// </summary>
			[ExcludeFromCodeCoverage]
		public SqlCheckBody Copy(SqlExpr seachCondition = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlCheckBody sqlCheckBody = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCheckBody(this.Lpar, seachCondition ?? this.SeachCondition, this.Rpar);
			base.TrackCopy(sqlCheckBody, trackerTokenSource);
			return sqlCheckBody;
		}

			/// <summary>
			/// Applies the replacer to all three children in slot order and emits a new node from
			/// the replaced values.
			/// </summary>
			[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCheckBody(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlExpr>(this.SeachCondition), ctx.Apply<SqlPunctuator>(this.Rpar));
		}
		/// <summary>
		/// Gives Factory its error nodes, built from a location or from text, and builders that
		/// start from a given node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Zenletia.Common.AST.Factory<SqlCheckBody, SqlCheckBody.Builder>
		{
			protected override SqlCheckBody CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlCheckBody(ref location);
			}

			protected override SqlCheckBody CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlCheckBody(text);
			}

			public override SqlCheckBody.Builder CreateBuilder(SqlCheckBody node)
			{
				return new SqlCheckBody.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCheckBody>
		{
			public override long Key
			{
				get
				{
					return 639276723486224967L;
				}
			}

			/// <summary>
			/// The write order must match the read order in CreateObject, which relies on
			/// left-to-right argument evaluation.
			/// </summary>
			protected override void WriteChildren(SqlCheckBody node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlExpr>(node.SeachCondition);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			/// <summary>
			/// Goes through the filler constructor, so null members read back from the stream are
			/// not rejected here.
			/// </summary>
			protected override SqlCheckBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlCheckBody((SqlPunctuator)((object)ctx.Read()), (SqlExpr)((object)ctx.Read()), (SqlPunctuator)((object)ctx.Read()), 0);
			}
		}
		/// <summary>
		/// Exposes only the search condition for editing. The parentheses are not members of the
		/// builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCheckBody>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> seachCondition;

			public Builder(SqlCheckBody origin = null)
				: base(origin)
			{
				// Seeds SeachCondition from the origin. BuildImpl then copies that origin instead
				// of emitting a fresh node.
				if ((object)origin != null)
				{
					this.seachCondition.Value = origin.SeachCondition;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.CheckBody;
				}
			}

			public SqlExpr SeachCondition
			{
				get
				{
					return this.seachCondition.Value;
				}
				set
				{
					// Throws on null before the member is changed.
					this.seachCondition.SetValue(value ?? throw new ArgumentNullException("value", "SeachCondition value can't be null."), this);
				}
			}

			public TBuilder GetSeachConditionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Hands the seachCondition field by reference to the base GetBuilder, tying the
				// returned builder to that member.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.seachCondition);
			}

			public void SetSeachConditionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				this.seachCondition.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetSeachConditionSlot()
			{
				// The ref-returning delegate gives the proxy direct access to the builder's
				// seachCondition field.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCheckBody.Builder, SqlExpr>(this, delegate(SqlCheckBody.Builder builder)
				{
					return ref builder.seachCondition;
				});
			}

			/// <summary>
			/// If an origin exists, the result is Origin.Copy with the current condition value and
			/// the copy-tracker token. Otherwise SqlEmit.CheckBody builds the node from the
			/// condition and comments, and an ArgumentNullException from it becomes the base
			/// builder's missing-member exception.
			/// </summary>
			protected override SqlCheckBody BuildImpl()
			{
				if ((object)base.Origin != null)
				{
					return base.Origin.Copy(this.seachCondition.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return Miberia.AnsiSql.AST.SqlEmit.Instance.CheckBody(this.seachCondition.GetValue(), base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
