/*
 * Models a DB2 typed element that wraps one table constraint definition between optional left and
 * right parentheses, and supports slot access, copying, replacement, serialization and a mutable
 * builder. The internal constructors run MemberValidation before chaining, so a null constraint
 * throws ArgumentNullException before any field is stored. The protected and error constructors
 * store their values without that check. GetSlot, the serializer and Replace all take Lpar,
 * Constraint and Rpar in that same order. Changes go through Copy or the Builder, which create the
 * new node through Db2Emit, and TrackCopy links each clone to its source.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using System.Collections.Immutable;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using static Zenletia.Common.AST.Compound;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using SnowFlake.Common.Script.Ast;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Represents a typed element that holds a table constraint definition.
	/// </summary>
	public class Db2TypedElementConstraint : Db2TypedElement
	{
		/// <summary>
		/// Represents a DB2 specific node name. Value: TypedElementConstraint
		/// </summary>
		public const string NodeName = "TypedElementConstraint";
		/// <summary>
		/// Represents the SQL constraint definition (i.e. PRIMARY KEY).
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Lpar")]
		public readonly SqlTableConstraintDefinition Constraint;

		/// <summary>
		/// Returns true only when the constraint is non-null, and otherwise throws naming the
		/// Constraint member. It returns a bool so constructors can call it inside a conditional in
		/// their this(...) initializer, which runs before the chained constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTableConstraintDefinition constraint)
		{
			string nullParameter = null;
			if (constraint == null) { nullParameter = "Constraint"; }
			if (nullParameter != null)
			{
				throw new ArgumentNullException(nullParameter, "Db2TypedElementConstraint must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes lpar
		/// through. The trailing 0 selects the overload that stores the fields without checking
		/// them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypedElementConstraint(Option<SqlPunctuator> lpar, SqlTableConstraintDefinition constraint, Option<SqlPunctuator> rpar) : this(MemberValidation(constraint) ? lpar : default, constraint, rpar, 0) { }

		/// <summary>
		/// Runs the same check, but keeps the given source location by chaining to the ref
		/// LocationInfo overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypedElementConstraint(Option<SqlPunctuator> lpar, SqlTableConstraintDefinition constraint, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraint) ? lpar : default, constraint, rpar) { }

		/// <summary>
		/// The __filler argument only tells this overload apart from the internal one with the same
		/// first three parameters. The serializer calls it directly, so read values are not checked
		/// again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TypedElementConstraint(Option<SqlPunctuator> lpar, SqlTableConstraintDefinition constraint, Option<SqlPunctuator> rpar, int __filler) : base(lpar, rpar, 0)
		{
			this.Constraint = constraint;
		}

		[ExcludeFromCodeCoverage]
		protected Db2TypedElementConstraint(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlTableConstraintDefinition constraint, Option<SqlPunctuator> rpar) : base(ref locationInfo, lpar, rpar)
		{
			this.Constraint = constraint;
		}

		/// <summary>
		/// The error-node constructors leave Constraint unassigned and pass any error state on to
		/// the base type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TypedElementConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{		}

		[ExcludeFromCodeCoverage]
		protected internal Db2TypedElementConstraint(Sequence<PlainAtom> text) : base(text)
		{		}

		/// <summary>
		/// Passes true for isError. NodeFactory.CreateErrorNode builds error nodes from a location
		/// through this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TypedElementConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{		}

		[ExcludeFromCodeCoverage]
		protected Db2TypedElementConstraint(PlainAtom node) : base(node)
		{		}


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.TypedElementConstraint; } }

		/// <summary>
		/// Indices 0, 1 and 2 map to Lpar, Constraint and Rpar. The parentheses are Option values
		/// and fill the slot through their own Fill method. Any other index throws, so callers must
		/// stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Lpar.Fill(ref slot);
				case 1: return slot.Fill(Constraint);
				case 2: return Rpar.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		private static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<Db2TypedElementConstraint, Builder>
		{
			protected override Db2TypedElementConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TypedElementConstraint(ref location);
			}

			protected override Db2TypedElementConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TypedElementConstraint(text);
			}

			public override Builder CreateBuilder(Db2TypedElementConstraint node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Represents the factory of Db2TypedElementConstraint builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2TypedElementConstraint, Builder> Factory
		{
			// The first read creates a NodeFactory and stores it, and later reads return the
			// stored instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passes null for the constraint so Copy keeps the current one. This lets the base type
		/// copy the parentheses without knowing about this subclass's member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Db2TypedElement CopyTypedElement(bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(lpar, null, rpar, trackerTokenSource);
		}



		/// <summary>
		/// Each bool? parenthesis argument has three meanings: null keeps the current Lpar or Rpar,
		/// true sets the standard punctuator, and false removes it. For example, Copy(lpar: false)
		/// gives a node with no left parenthesis but the same Constraint and Rpar. A null
		/// constraint keeps this.Constraint, so Copy cannot clear it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2TypedElementConstraint Copy(bool? lpar = default(bool?), SqlTableConstraintDefinition constraint = null, bool? rpar = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2TypedElementConstraint clone = Db2Emit.Instance.CreateTypedElementConstraint((lpar.HasValue ? (lpar.Value ? ((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar) : Option.Empty)  : Lpar), (constraint != null ? constraint : this.Constraint), (rpar.HasValue ? (rpar.Value ? ((SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar) : Option.Empty)  : Rpar));
			// Records the clone against this node through the optional tracker token source.
			base.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Lets the replacer context substitute each of the three children, in slot order,
			// before rebuilding through Db2Emit.
			return Db2Emit.Instance.CreateTypedElementConstraint(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlTableConstraintDefinition>(this.Constraint), ctx.Apply<SqlPunctuator>(this.Rpar));
		}

		/// <summary>
		/// Represents the serializer of Db2TypedElementConstraint nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TypedElementConstraint>
		{
			public override long Key
			{
				get { return Db2TypedElementConstraint.uniqueKey; }
			}

			protected override void WriteChildren(Db2TypedElementConstraint node, SerializerContext ctx)
			{
				// Writes in the same order that CreateObject reads: Lpar, then Constraint, then
				// Rpar. Changing the order on only one side breaks the round trip.
				node.Lpar.Serialize(ctx);
				ctx.Write(node.Constraint);
				node.Rpar.Serialize(ctx);
			}

			protected override Db2TypedElementConstraint CreateObject(SerializerContext ctx)
			{
				return new Db2TypedElementConstraint(Option<SqlPunctuator>.Read(ctx), (SqlTableConstraintDefinition)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// The key Serializer.Key reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740246478L;


		/// <summary>
		/// Represents a builder of Db2TypedElementConstraint.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2TypedElementConstraint>
		{
			public Builder(Db2TypedElementConstraint origin = null) : base(origin)
			{
				// The flags are set only when the origin has that parenthesis. An origin without
				// Lpar leaves lpar null, which Copy reads as keeping the current value, and that
				// value is also absent.
				if (origin != null)
				{
					if (origin.Lpar.HasValue)
						this.lpar = (origin.Lpar.HasValue);
					this.constraint.Value = origin.Constraint;
					if (origin.Rpar.HasValue)
						this.rpar = (origin.Rpar.HasValue);
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.TypedElementConstraint; }
			}

			/// <summary>
			/// A three-state flag handed to Copy or Db2Emit. Null leaves the choice open, and true
			/// or false asks for or drops the parenthesis.
			/// </summary>
			private bool? lpar;
			public bool? Lpar
			{
				get { return this.lpar; }
				set
				{
					this.lpar = value;
					SetModified();
				}
			}
			/// <summary>
			/// Wrapped in BaseBuilder.Member so the constraint can be set either as a node or
			/// through a child builder.
			/// </summary>
			private BaseBuilder.Member<SqlTableConstraintDefinition> constraint;
			public SqlTableConstraintDefinition Constraint
			{
				get { return this.constraint.Value; }
				set
				{
					// Null is refused. Leaving the member unset is instead reported as missing by
					// BuildImpl.
					if (value == null) throw new ArgumentNullException("value", "Constraint value can't be null.");
					this.constraint.SetValue(value, this);
				}
			}
			public TBuilder GetConstraintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTableConstraintDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a child builder from the given factory and ties it to the constraint member
				// by reference.
				return this.GetBuilder<SqlTableConstraintDefinition, TNode, TBuilder>(factory, ref this.constraint);
			}
			public SqlTableConstraintDefinition.Builder GetConstraintBuilder()
			{
				return this.GetConstraintBuilder(SqlTableConstraintDefinition.Factory);
			}
			public void SetConstraintBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlTableConstraintDefinition
			{
				this.constraint.SetBuilder(builder, this);
			}
			public MemberProxy<SqlTableConstraintDefinition> GetConstraintSlot()
			{
				// The lambda returns the member by ref, so the proxy reads and writes the
				// builder's own field.
				return BaseBuilder.CreateMemberProxy<Builder, SqlTableConstraintDefinition>(this, member => ref member.constraint);
			}
			private bool? rpar;
			public bool? Rpar
			{
				get { return this.rpar; }
				set
				{
					this.rpar = value;
					SetModified();
				}
			}

			protected override Db2TypedElementConstraint BuildImpl()
			{
				// With an Origin, the node is built by copying it, so null flags keep the origin's
				// parentheses and comments are not passed on.
				if (this.Origin != null) return this.Origin.Copy(this.lpar, this.constraint.GetValue(), this.rpar, base.CopyTrackerToken);
				try
				{
					// Without an Origin, a missing constraint surfaces from Db2Emit as
					// ArgumentNullException. GetMissingMemberException turns that into the
					// builder's missing-member error.
					return Db2Emit.Instance.TypedElementConstraint(this.constraint.GetValue(), this.lpar, this.rpar, base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
