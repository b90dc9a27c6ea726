/*
 * Represents an SQL keyword followed by a security clause as a syntax node with read-only fields,
 * usable wherever a routine characteristic, a DDL option or an order-sensitive option is expected.
 * Both children are required: the internal constructors throw ArgumentNullException naming the
 * first null one. The nested serializer reads and writes the node, and Copy and Replace rebuild it
 * through SqlEmit. It is edited through the Builder, which exposes only the security clause, held
 * either as a value or as a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	[ExcludeFromCodeCoverage]
	public class SqlRightClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption
	{
		public readonly SqlKeyword Sql;
		public readonly SqlSecurityClause SecurityClause;
		public const string NodeName = "RightClause";

		/// <summary>
		/// Running MemberValidation in the initializer makes the null check happen before the
		/// chained constructor; it returns true or throws, so sql passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRightClause(SqlKeyword sql, SqlSecurityClause securityClause) : 
			this(MemberValidation(sql, securityClause) ? sql : null, securityClause, 0)
		{
		}

		/// <summary>
		/// Sql is checked first, so when both are null the exception names Sql.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword sql, SqlSecurityClause securityClause)
		{
			var pName = sql is null ? nameof(Sql) : 
				securityClause is null ? nameof(SecurityClause) : null;
			if (pName != null)
				throw new ArgumentNullException(pName, "SqlRightClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated path used by CreateObject; the int parameter only selects this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRightClause(SqlKeyword sql, SqlSecurityClause securityClause, int __filler) : base(0) 
		{
			Sql = sql;
			SecurityClause = securityClause;
		}

		[ExcludeFromCodeCoverage]
		internal SqlRightClause(SqlKeyword sql, SqlSecurityClause securityClause, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(sql, securityClause) ? sql : null, securityClause)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRightClause(ref LocationInfo locationInfo, SqlKeyword sql, SqlSecurityClause securityClause) : base(ref locationInfo, false) 
		{
			Sql = sql;
			SecurityClause = securityClause;
		}

		[ExcludeFromCodeCoverage]
		protected SqlRightClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlRightClause(Sequence<PlainAtom> text) : base(text) 
		{
		}

		/// <summary>
		/// Error node at a location; Sql and SecurityClause stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlRightClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRightClause(PlainAtom node) : base(node) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{
			get 
			{
				return (int) SqlConstants.RightClause;
			}
		}

		/// <summary>
		/// Slot 0 is Sql and slot 1 is SecurityClause, matching SlotCount 2; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) 
		{
			switch (index)
			{
				case 0:
				{
					return slot.Fill(Sql);
					
				}
				case 1:
				{
					return slot.Fill(SecurityClause);
					
				}
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{
			get 
			{
				return 2;
			}
		}

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlRightClause, SqlRightClause.Builder> Factory 
		{ 
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlRightClause, SqlRightClause.Builder>
		{
			protected override SqlRightClause CreateErrorNode(ref LocationInfo location) 
			{
				return new SqlRightClause(ref location);
			}

			protected override SqlRightClause CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new SqlRightClause(text);
			}
			
			public override SqlRightClause.Builder CreateBuilder(SqlRightClause node) 
			{
				return new SqlRightClause.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlRightClause>
		{
			public override long Key 
			{
				get 
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order here must equal the read order in CreateObject, keyword first and
			/// then security clause; the casts there throw InvalidCastException if the stream holds
			/// other node types.
			/// </summary>
			protected override void WriteChildren(SqlRightClause node, SerializerContext ctx) 
			{
				ctx.Write(node.Sql);
				ctx.Write(node.SecurityClause);
			}

			protected override SqlRightClause CreateObject(SerializerContext ctx) 
			{
				return new SqlRightClause((SqlKeyword) ctx.Read(), (SqlSecurityClause) ctx.Read(), 0);
			}

		}
		
		private const long uniqueKey = 639276723485621068;

		/// <summary>
		/// Sql is always carried over from this node, and a null securityClause keeps the current
		/// one, so Copy() with no arguments yields an equivalent node that is passed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRightClause Copy(SqlSecurityClause securityClause = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var node = SqlEmit.Instance.CreateRightClause(
				Sql,
				securityClause ?? SecurityClause);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) 
		{
			return SqlEmit.Instance.CreateRightClause(ctx.Apply(Sql), ctx.Apply(SecurityClause));
		}



		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRightClause>
		{
			/// <summary>
			/// Holds the security clause either as a value, set through SetValue, or as a nested
			/// builder, set through SetBuilder.
			/// </summary>
			private Member<SqlSecurityClause> securityClause;

			public Builder(SqlRightClause origin = null) : 
				base(origin)
			{
				if(origin != null) 
				{
					securityClause.Value = origin.SecurityClause;
				}
			}

			public override int TypeId 
			{
				get 
				{
					return (int)SqlConstants.RightClause;
				}
			}
			public SqlSecurityClause SecurityClause
			{
				get 
				{
					return securityClause.Value;
				}
				set 
				{
					// Null is rejected here with the parameter named "value".
					securityClause.SetValue(value ?? throw new ArgumentNullException("value", "SecurityClause value can't be null."), this);
				}
			}

			/// <summary>
			/// Delegates to GetBuilder, passing the securityClause member by reference, so the
			/// nested builder it yields is tied to that member.
			/// </summary>
			public TBuilder GetSecurityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlSecurityClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlSecurityClause, TNode, TBuilder>(factory, ref securityClause);
			}

			public void SetSecurityClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSecurityClause
			{
				securityClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSecurityClause> GetSecurityClauseSlot() 
			{
				// The lambda returns the field by reference, so the proxy works on this builder's
				// own member rather than on a copy.
				return CreateMemberProxy(this, (builder) => ref builder.securityClause);
			}
			/// <summary>
			/// With an origin, Sql comes from the origin through Copy. Without one, only the
			/// security clause and the comments reach SqlEmit.RightClause. An ArgumentNullException
			/// thrown there becomes a missing-member error.
			/// </summary>
			protected override SqlRightClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(securityClause.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.RightClause(
						securityClause.GetValue(), Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw this.GetMissingMemberException(exc);
				}
			}
		} // Builder

	}
}
