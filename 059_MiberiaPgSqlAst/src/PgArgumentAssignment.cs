/*
 * Defines an immutable syntax-tree node for a parenthesized argument assignment. It has four
 * children: an opening punctuator, a name, a local-variable assignment expression and a closing
 * punctuator. Nodes come from the validating internal constructors, the error-node factory, the
 * serializer, or the nested Builder, which goes through PgEmit.Instance. Slot lookup, Replace and
 * the serializer all visit the children in the same order: Lpar, Name, VariableAssigment, Rpar.
 * Copy and the Builder only let Name and VariableAssigment change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgArgumentAssignment : PgCompound
	{
		public readonly SqlPunctuator Lpar;
		public readonly SqlName Name;
		public readonly SqlLocalVariableAssignExpression VariableAssigment;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "ArgumentAssignment";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag the serialized form of this node type.
		/// </summary>
		private const long uniqueKey = 639276723732009526L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, before the base constructor
		/// and before any field is stored. It either throws or returns true, so the conditional
		/// always hands lpar through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgArgumentAssignment(SqlPunctuator lpar, SqlName name, SqlLocalVariableAssignExpression variableAssigment, SqlPunctuator rpar)
			: this(MemberValidation(lpar, name, variableAssigment, rpar) ? lpar : null, name, variableAssigment, rpar, 0)
		{
		}

		/// <summary>
		/// Checks the children in declaration order and names only the first null one. For example,
		/// a null name together with a null rpar gives an ArgumentNullException whose parameter
		/// name is "Name".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, SqlName name, SqlLocalVariableAssignExpression variableAssigment, SqlPunctuator rpar)
		{
			var invalidMember =
				lpar == null ? "Lpar" :
				name == null ? "Name" :
				variableAssigment == null ? "VariableAssigment" :
				rpar == null ? "Rpar" :
				null;
			if (invalidMember != null)
			{
				throw new System.ArgumentNullException(invalidMember, "PgArgumentAssignment must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the children without any null check. The unused __filler argument only keeps this
		/// signature apart from the validating internal constructor, which takes the same four node
		/// parameters. The serializer builds nodes through this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgArgumentAssignment(SqlPunctuator lpar, SqlName name, SqlLocalVariableAssignExpression variableAssigment, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Lpar = lpar;
			this.Name = name;
			this.VariableAssigment = variableAssigment;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Validates like the first constructor, but also records the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgArgumentAssignment(SqlPunctuator lpar, SqlName name, SqlLocalVariableAssignExpression variableAssigment, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, name, variableAssigment, rpar) ? lpar : null, name, variableAssigment, rpar)
		{
		}

		/// <summary>
		/// Non-validating storing overload that carries a location and passes false as isError to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgArgumentAssignment(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlName name, SqlLocalVariableAssignExpression variableAssigment, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.Name = name;
			this.VariableAssigment = variableAssigment;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected PgArgumentAssignment(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node made from raw atoms. None of the four child fields is assigned, so all of
		/// them stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgArgumentAssignment(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node for a location only. It passes true as isError and leaves every child null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgArgumentAssignment(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgArgumentAssignment(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.ArgumentAssignment; }
		}

		/// <summary>
		/// Index 0 to 3 map to Lpar, Name, VariableAssigment and Rpar, and any other index throws.
		/// This switch and SlotCount have to change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Lpar);
				case 1: return slot.Fill(this.Name);
				case 2: return slot.Fill(this.VariableAssigment);
				case 3: return slot.Fill(this.Rpar);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		/// <summary>
		/// The factory is created on first access and reused by later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<PgArgumentAssignment, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current child, so Copy() with no arguments reproduces this
		/// node's children. Lpar and Rpar are always taken from this node. The new node is passed
		/// to TrackCopy together with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgArgumentAssignment Copy(SqlName name = default, SqlLocalVariableAssignExpression variableAssigment = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = PgEmit.Instance.CreateArgumentAssignment(Lpar, name ?? Name, variableAssigment ?? VariableAssigment, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, every child, including both punctuators, goes through the replacer context.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateArgumentAssignment(ctx.Apply(Lpar), ctx.Apply(Name), ctx.Apply(VariableAssigment), ctx.Apply(Rpar));
		}

		/// <summary>
		/// Supplies error nodes and builders to the generic factory. Both error-node paths leave
		/// the children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgArgumentAssignment, Builder>
		{
			protected override PgArgumentAssignment CreateErrorNode(ref LocationInfo location)
			{
				return new PgArgumentAssignment(ref location);
			}

			protected override PgArgumentAssignment CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgArgumentAssignment(text);
			}

			public override Builder CreateBuilder(PgArgumentAssignment node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so it can be found through composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgArgumentAssignment>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(PgArgumentAssignment node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Name);
				ctx.Write(node.VariableAssigment);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Reads the four children back in the order WriteChildren wrote them. It rebuilds
			/// through the non-validating filler constructor.
			/// </summary>
			protected override PgArgumentAssignment CreateObject(SerializerContext ctx)
			{
				var lpar = (SqlPunctuator)ctx.Read();
				var name = (SqlName)ctx.Read();
				var variableAssigment = (SqlLocalVariableAssignExpression)ctx.Read();
				var rpar = (SqlPunctuator)ctx.Read();
				return new PgArgumentAssignment(lpar, name, variableAssigment, rpar, 0);
			}
		}

		/// <summary>
		/// Mutable builder that edits only Name and VariableAssigment. When started from an
		/// existing node, it preloads those two members from it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgArgumentAssignment>
		{
			private Member<SqlName> name;
			private Member<SqlLocalVariableAssignExpression> variableAssigment;

			public Builder(PgArgumentAssignment origin = default) : base(origin)
			{
				if (origin != default)
				{
					this.name.Value = origin.Name;
					this.variableAssigment.Value = origin.VariableAssigment;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.ArgumentAssignment; }
			}

			public SqlName Name
			{
				get
				{
					return name.Value;
				}
				set
				{
					// Null is rejected here, so the only way to leave the name unset is never to
					// assign it.
					this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
				}
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
			}

			public SqlLocalVariableAssignExpression VariableAssigment
			{
				get
				{
					return variableAssigment.Value;
				}
				set
				{
					this.variableAssigment.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "VariableAssigment value can't be null."), this);
				}
			}

			public TBuilder GetVariableAssigmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLocalVariableAssignExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.variableAssigment);
			}

			public void SetVariableAssigmentBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLocalVariableAssignExpression
			{
				this.variableAssigment.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLocalVariableAssignExpression> GetVariableAssigmentSlot()
			{
				return CreateMemberProxy<Builder, SqlLocalVariableAssignExpression>(this, static builder => ref builder.variableAssigment);
			}

			/// <summary>
			/// With an origin, the build goes through Origin.Copy, which keeps the original
			/// punctuators; a null from GetValue falls back to the origin's child. Without an
			/// origin, PgEmit.Instance.ArgumentAssignment builds from the two members plus the
			/// builder's Comments. An ArgumentNullException from that call is rethrown as the
			/// exception GetMissingMemberException returns.
			/// </summary>
			protected override PgArgumentAssignment BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(this.name.GetValue(), this.variableAssigment.GetValue(), CopyTrackerToken);
				}
				try
				{
					return PgEmit.Instance.ArgumentAssignment(this.name.GetValue(), this.variableAssigment.GetValue(), Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
