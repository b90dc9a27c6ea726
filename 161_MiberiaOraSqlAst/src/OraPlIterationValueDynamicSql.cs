/*
 * Represents a parenthesized query used as a PL iteration value, as an immutable tree node holding
 * a left punctuator, a SqlQuery and a right punctuator. Code outside the assembly cannot call the
 * constructors, so new nodes come from Copy, Replace or the Builder, which go through OraEmit. The
 * internal constructors reject null children, while the protected ones store whatever they are
 * given. GetSlot, SlotCount and the Serializer all depend on the same child order: Lpar,
 * DynamicSql, Rpar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region Node

	public class OraPlIterationValueDynamicSql : OraPlIterationValue
	{
		public readonly SqlPunctuator Lpar;
		public readonly SqlQuery DynamicSql;
		public readonly SqlPunctuator Rpar;

		public const string NodeName = "PlIterationValueDynamicSql";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key; the expression node in the next file uses a different value.
		/// </summary>
		private const long uniqueKey = 639276723780517701L;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null child throws before
		/// any base constructor runs. It either returns true or throws, so lpar is always passed on
		/// unchanged and the null branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlIterationValueDynamicSql(SqlPunctuator lpar, SqlQuery dynamicSql, SqlPunctuator rpar)
			: this(MemberValidation(lpar, dynamicSql, rpar) ? lpar : null, dynamicSql, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlQuery dynamicSql, SqlPunctuator rpar)
		{
			// Checks run in field order, and only the first null is reported: with lpar present
			// and both dynamicSql and rpar null, the exception names DynamicSql.
			string missingMember = lpar is null ? "Lpar" : dynamicSql is null ? "DynamicSql" : rpar is null ? "Rpar" : null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "OraPlIterationValueDynamicSql must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler parameter only sets this overload apart from the validating
		/// three-argument constructor. The Serializer calls it to rebuild nodes without the null
		/// check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueDynamicSql(SqlPunctuator lpar, SqlQuery dynamicSql, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			DynamicSql = dynamicSql;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal OraPlIterationValueDynamicSql(SqlPunctuator lpar, SqlQuery dynamicSql, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, dynamicSql, rpar) ? lpar : null, dynamicSql, rpar)
		{
		}

		/// <summary>
		/// Makes the same base call as the isError constructor, passing false, so a node built here
		/// carries a location but is not flagged as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueDynamicSql(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlQuery dynamicSql, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			DynamicSql = dynamicSql;
			Rpar = rpar;
		}

		/// <summary>
		/// Error-node constructors assign no children, so Lpar, DynamicSql and Rpar stay null on
		/// these nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueDynamicSql(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlIterationValueDynamicSql(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraPlIterationValueDynamicSql(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlIterationValueDynamicSql(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.PlIterationValueDynamicSql; }
		}

		/// <summary>
		/// The index order must match SlotCount and the Serializer's write order; any index outside
		/// 0 to 2 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Lpar);
				case 1:
					return slot.Fill(DynamicSql);
				case 2:
					return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraPlIterationValueDynamicSql, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null dynamicSql keeps the current query, so Copy cannot clear it. Lpar and Rpar are
		/// always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlIterationValueDynamicSql Copy(SqlQuery dynamicSql = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlIterationValueDynamicSql copy = OraEmit.Instance.CreatePlIterationValueDynamicSql(Lpar, dynamicSql ?? DynamicSql, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Each child goes through ctx.Apply in slot order before the node is rebuilt.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreatePlIterationValueDynamicSql(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlQuery>(DynamicSql), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlIterationValueDynamicSql, Builder>
		{
			protected override OraPlIterationValueDynamicSql CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlIterationValueDynamicSql(ref location);
			}

			protected override OraPlIterationValueDynamicSql CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlIterationValueDynamicSql(text);
			}

			public override Builder CreateBuilder(OraPlIterationValueDynamicSql node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPlIterationValueDynamicSql>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraPlIterationValueDynamicSql node, SerializerContext ctx)
			{
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<SqlQuery>(node.DynamicSql);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override OraPlIterationValueDynamicSql CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the three Read calls return the
				// children in the order WriteChildren wrote them.
				return new OraPlIterationValueDynamicSql((SqlPunctuator)ctx.Read(), (SqlQuery)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlIterationValueDynamicSql>
		{
			private BaseBuilder.Member<SqlQuery> dynamicSql;

			public Builder(OraPlIterationValueDynamicSql origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					dynamicSql.Value = origin.DynamicSql;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.PlIterationValueDynamicSql; }
			}

			public SqlQuery DynamicSql
			{
				get { return dynamicSql.Value; }
				set { dynamicSql.SetValue(value ?? throw new ArgumentNullException("value", "DynamicSql value can't be null."), this); }
			}

			public TBuilder GetDynamicSqlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlQuery, TNode, TBuilder>(factory, ref dynamicSql);
			}

			public void SetDynamicSqlBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlQuery
			{
				dynamicSql.SetBuilder((IAstBuilder<SqlQuery>)builder, this);
			}

			public MemberProxy<SqlQuery> GetDynamicSqlSlot()
			{
				// The lambda returns a reference to this builder's own field, so writes through
				// the proxy change dynamicSql itself.
				return BaseBuilder.CreateMemberProxy<Builder, SqlQuery>(this, builder => ref builder.dynamicSql);
			}

			/// <summary>
			/// With an Origin, the result copies it, keeping its punctuators and taking the
			/// builder's query. Without one, only the query and Comments reach OraEmit, and an
			/// ArgumentNullException from that call becomes the builder's missing-member exception.
			/// </summary>
			protected override OraPlIterationValueDynamicSql BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(dynamicSql.GetValue(), CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.PlIterationValueDynamicSql(dynamicSql.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	#endregion Node
}
