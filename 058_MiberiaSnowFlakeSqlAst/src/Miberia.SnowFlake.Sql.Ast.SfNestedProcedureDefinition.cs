/*
 * An immutable syntax-tree node for a nested procedure definition, with three required children: a
 * heading, a returns clause and a routine body. The internal constructors pass through
 * MemberValidation, so a null child raises ArgumentNullException naming the first missing member.
 * The error constructors build childless nodes from a location or from raw text. GetSlot,
 * SlotCount and the Serializer all visit the children in one fixed order. Changes are made either
 * through Copy, which replaces only the arguments given, or through Builder, whose members hold
 * values or nested builders and which produces a new node in BuildImpl.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class SfNestedProcedureDefinition : SfCompound, Miberia.AnsiSql.AST.ISqlDeclarationItem, Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.ISqlStatement, Zenletia.Common.AST.IStatement, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, Miberia.AnsiSql.AST.ISqlCompound, Zenletia.Common.AST.ICompound, Miberia.AnsiSql.AST.ISql, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement
	{
		public const string NodeName = "NestedProcedureDefinition";

		public readonly SfNestedProcedureHeading Heading;

		public readonly Miberia.AnsiSql.AST.SqlReturnsClause ReturnsClause;

		public readonly Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody;

		private static NodeFactory factory;

		/// <summary>
		/// Returned as Key by the nested Serializer, which is exported for composition as an
		/// ISerializerDelegate.
		/// </summary>
		private const long uniqueKey = 639276724022929179L;

		[ExcludeFromCodeCoverage]
		internal SfNestedProcedureDefinition(SfNestedProcedureHeading heading, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Miberia.AnsiSql.AST.SqlRoutineBody routineBody)
			: this(MemberValidation(heading, returnsClause, routineBody) ? heading : null, returnsClause, routineBody, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SfNestedProcedureHeading heading, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Miberia.AnsiSql.AST.SqlRoutineBody routineBody)
		{
			// Checks run in parameter order, so only the first null member is reported. For
			// example, a non-null heading with a null returnsClause throws with parameter name
			// "ReturnsClause", whatever routineBody holds.
			string n = ((heading == null) ? "Heading" : ((returnsClause == null) ? "ReturnsClause" : ((routineBody == null) ? "RoutineBody" : null)));
			if (n != null)
			{
				throw new global::System.ArgumentNullException(n, "SfNestedProcedureDefinition must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureDefinition(SfNestedProcedureHeading heading, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Miberia.AnsiSql.AST.SqlRoutineBody routineBody, int __filler)
			: base(0)
		{
			Heading = heading;
			ReturnsClause = returnsClause;
			RoutineBody = routineBody;
		}

		[ExcludeFromCodeCoverage]
		internal SfNestedProcedureDefinition(SfNestedProcedureHeading heading, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Miberia.AnsiSql.AST.SqlRoutineBody routineBody, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(heading, returnsClause, routineBody) ? heading : null, returnsClause, routineBody)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureDefinition(ref LocationInfo locationInfo, SfNestedProcedureHeading heading, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause, Miberia.AnsiSql.AST.SqlRoutineBody routineBody)
			: base(ref locationInfo, isError: false)
		{
			Heading = heading;
			ReturnsClause = returnsClause;
			RoutineBody = routineBody;
		}

		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureDefinition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfNestedProcedureDefinition(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Marks the node as an error through isError: true. Heading, ReturnsClause and RoutineBody
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SfNestedProcedureDefinition(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfNestedProcedureDefinition(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.NestedProcedureDefinition;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0, 1 and 2 map to Heading, ReturnsClause and RoutineBody, matching SlotCount
			// of 3. Any other index throws ArgumentException.
			return index switch
			{
				0 => slot.Fill(Heading), 
				1 => slot.Fill(ReturnsClause), 
				2 => slot.Fill(RoutineBody), 
				_ => throw new global::System.ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<SfNestedProcedureDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public SfNestedProcedureDefinition Copy(SfNestedProcedureHeading heading = null, Miberia.AnsiSql.AST.SqlReturnsClause returnsClause = null, Miberia.AnsiSql.AST.SqlRoutineBody routineBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means "keep the current child", so Copy can never clear a child. For
			// example, Copy(routineBody: b) keeps Heading and ReturnsClause and swaps only the
			// body. The new node comes from SfEmit rather than a constructor, and TrackCopy then
			// links it to this node through the optional token source.
			SfNestedProcedureDefinition n = SfEmit.Instance.CreateNestedProcedureDefinition(heading ?? Heading, returnsClause ?? ReturnsClause, routineBody ?? RoutineBody);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through ctx.Apply, and a new node is created from the results.
			return SfEmit.Instance.CreateNestedProcedureDefinition(ctx.Apply(Heading), ctx.Apply(ReturnsClause), ctx.Apply(RoutineBody));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfNestedProcedureDefinition, Builder>
		{
			/// <summary>
			/// Supplies error nodes by location or by text to the Factory machinery, and builders
			/// seeded from an existing node.
			/// </summary>
			protected override SfNestedProcedureDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new SfNestedProcedureDefinition(ref location);
			}

			protected override SfNestedProcedureDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfNestedProcedureDefinition(text);
			}

			public override Builder CreateBuilder(SfNestedProcedureDefinition node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfNestedProcedureDefinition>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfNestedProcedureDefinition node, SerializerContext ctx)
			{
				// This write order must match the read order in CreateObject, or the casts there
				// would receive the wrong child types.
				ctx.Write(node.Heading);
				ctx.Write(node.ReturnsClause);
				ctx.Write(node.RoutineBody);
			}

			protected override SfNestedProcedureDefinition CreateObject(SerializerContext ctx)
			{
				// Reads the children back in the order WriteChildren wrote them, using the
				// unvalidated constructor.
				return new SfNestedProcedureDefinition((SfNestedProcedureHeading)ctx.Read(), (Miberia.AnsiSql.AST.SqlReturnsClause)ctx.Read(), (Miberia.AnsiSql.AST.SqlRoutineBody)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfNestedProcedureDefinition>
		{
			private BaseBuilder.Member<SfNestedProcedureHeading> heading;

			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlReturnsClause> returnsClause;

			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlRoutineBody> routineBody;

			public override int TypeId => SfConstants.NestedProcedureDefinition;

			public SfNestedProcedureHeading Heading
			{
				get
				{
					return heading.Value;
				}
				set
				{
					// Null is rejected here, so the value of a set member can't be cleared through
					// this property.
					heading.SetValue((value == null) ? throw new global::System.ArgumentNullException("value", "Heading value can't be null.") : value, this);
				}
			}

			public Builder(SfNestedProcedureDefinition origin = null)
				: base(origin)
			{
				// Seeding from origin lets an unchanged builder rebuild the same children. The
				// origin also steers BuildImpl toward Copy.
				if (origin != null)
				{
					heading.Value = origin.Heading;
					returnsClause.Value = origin.ReturnsClause;
					routineBody.Value = origin.RoutineBody;
				}
			}

			public TBuilder GetHeadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfNestedProcedureHeading where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by ref so it can switch from a plain value to a nested
				// builder in place.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref heading);
			}

			public SfNestedProcedureHeading.Builder GetHeadingBuilder()
			{
				return GetHeadingBuilder(SfNestedProcedureHeading.Factory);
			}

			public void SetHeadingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfNestedProcedureHeading
			{
				heading.SetBuilder(builder, this);
			}

			public MemberProxy<SfNestedProcedureHeading> GetHeadingSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's own
				// heading field rather than a copy of it.
				return CreateMemberProxy(this, (Builder builder) => ref builder.heading);
			}

			public Miberia.AnsiSql.AST.SqlReturnsClause ReturnsClause
			{
				get
				{
					return returnsClause.Value;
				}
				set
				{
					returnsClause.SetValue((value == null) ? throw new global::System.ArgumentNullException("value", "ReturnsClause value can't be null.") : value, this);
				}
			}

			public TBuilder GetReturnsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlReturnsClause where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				// Same value-or-builder mechanism as GetHeadingBuilder, here for the returns
				// clause member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref returnsClause);
			}

			public void SetReturnsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlReturnsClause
			{
				returnsClause.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlReturnsClause> GetReturnsClauseSlot()
			{
				// Proxy over the returnsClause field, built the same way as GetHeadingSlot.
				return CreateMemberProxy(this, (Builder builder) => ref builder.returnsClause);
			}

			public Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody
			{
				get
				{
					return routineBody.Value;
				}
				set
				{
					routineBody.SetValue((value == null) ? throw new global::System.ArgumentNullException("value", "RoutineBody value can't be null.") : value, this);
				}
			}

			public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody where TBuilder : global::Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				// Same value-or-builder mechanism, here for the routine body member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref routineBody);
			}

			public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlRoutineBody
			{
				routineBody.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlRoutineBody> GetRoutineBodySlot()
			{
				// Proxy over the routineBody field, built the same way as GetHeadingSlot.
				return CreateMemberProxy(this, (Builder builder) => ref builder.routineBody);
			}

			protected override SfNestedProcedureDefinition BuildImpl()
			{
				// With an origin, the build goes through Copy. Any member whose GetValue is null
				// therefore falls back to the origin's child, and the builder's copy tracker token
				// is passed along.
				if (base.Origin != null)
				{
					return base.Origin.Copy(heading.GetValue(), returnsClause.GetValue(), routineBody.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					// Without an origin, all three members must resolve. A null reaches SfEmit as
					// an ArgumentNullException, which is rethrown as the builder's missing-member
					// exception.
					return SfEmit.Instance.NestedProcedureDefinition(heading.GetValue(), returnsClause.GetValue(), routineBody.GetValue());
				}
				catch (global::System.ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
