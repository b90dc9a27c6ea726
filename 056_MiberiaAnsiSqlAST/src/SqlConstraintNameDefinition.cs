/*
 * Represents a named-constraint clause in the ANSI SQL syntax tree, holding the constraint keyword
 * and the constraint name as two children. The internal constructors reject a null keyword or
 * name, while the filler constructor used by the Serializer assigns both directly. Copy, Replace
 * and the nested Builder all produce new nodes through SqlEmit. Copy and the Builder can only
 * change the name, and Copy always takes the keyword from the existing node. The Serializer writes
 * the keyword and then the name, and reads them back in that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	[ExcludeFromCodeCoverage]
	public class SqlConstraintNameDefinition : SqlCompound
	{
		/// <summary>
		/// Non-null on nodes built through the validating constructors; error nodes leave both
		/// fields at their defaults.
		/// </summary>
		public readonly SqlKeyword Constraint;
		public readonly SqlName Name;
		public const string NodeName = "ConstraintNameDefinition";
		static NodeFactory factory;
		
		const long uniqueKey = 639276723485270583L;

		/// <summary>
		/// Validation runs inside the chained argument list, so a null member throws before any
		/// field is set.
		/// </summary>
		internal SqlConstraintNameDefinition(
			SqlKeyword constraint,
			SqlName name
		) : this(MemberValidation(constraint, name) ? constraint : default(SqlKeyword),  name, 0)
		{}

		/// <summary>
		/// Checks Constraint before Name, so when both are null the exception names Constraint. For
		/// example, a present keyword with a null name throws ArgumentNullException with parameter
		/// name "Name".
		/// </summary>
		static bool MemberValidation(SqlKeyword constraint, SqlName name)
		{
			var missingMember = constraint == null ? "Constraint" : name == null ? "Name" : null;

			if (missingMember != null)
            {
				throw new ArgumentNullException(missingMember, "SqlConstraintNameDefinition must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns both children without validation. The filler argument only separates this
		/// overload from the validating one, and the Serializer relies on it.
		/// </summary>
		protected SqlConstraintNameDefinition(SqlKeyword constraint, SqlName name, int __filler)
			: base(0)
		{
			this.Constraint = constraint;
			this.Name = name;
		}

		internal SqlConstraintNameDefinition(SqlKeyword constraint, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(constraint, name) ? constraint : default(SqlKeyword),  name) {}
		
		protected SqlConstraintNameDefinition(ref LocationInfo locationInfo, SqlKeyword constraint, SqlName name)
			: base(ref locationInfo, false)
		{
			this.Constraint = constraint;
			this.Name = name;
		}


		/// <summary>
		/// Error-node constructors leave Constraint and Name at their defaults.
		/// </summary>
		protected SqlConstraintNameDefinition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected internal SqlConstraintNameDefinition(Sequence<PlainAtom> text) : base(text) { }

		protected internal SqlConstraintNameDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SqlConstraintNameDefinition(PlainAtom node) : base(node) { }

		protected override int AstType => SqlConstants.ConstraintNameDefinition;

		/// <summary>
		/// Children are exposed in source order: index 0 is the keyword and index 1 is the name.
		/// Any other index throws, matching SlotCount 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return (slot.Fill(this.Constraint));
				case 1: return (slot.Fill(this.Name));
			}
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;

		

		/// <summary>
		/// Created on first access and cached in the static field.
		/// </summary>
		public static Factory<SqlConstraintNameDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

		
		/// <summary>
		/// A null name, the default, keeps the current one. The keyword always comes from this
		/// node.
		/// </summary>
		public SqlConstraintNameDefinition Copy(
			SqlName name = default(SqlName),
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			var result = SqlEmit.Instance.CreateConstraintNameDefinition(
				constraint: this.Constraint,
				name: (name ?? this.Name));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Runs ctx.Apply over both children, so a replacer can substitute the keyword as well as
		/// the name.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateConstraintNameDefinition(
				constraint: ctx.Apply(this.Constraint),
				name: ctx.Apply(this.Name));
		}

		private class NodeFactory : Factory<SqlConstraintNameDefinition, Builder>
		{
			protected override SqlConstraintNameDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new SqlConstraintNameDefinition(ref location);
			}
			
			protected override SqlConstraintNameDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlConstraintNameDefinition(text);
			}

			public override Builder CreateBuilder(SqlConstraintNameDefinition node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as a serializer delegate.
		/// </summary>
		[System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlConstraintNameDefinition>
		{
			public override long Key
			{
				get { return SqlConstraintNameDefinition.uniqueKey; }
			}

			/// <summary>
			/// Writes the keyword and then the name. CreateObject reads and casts them in this same
			/// order, so the two methods must stay aligned.
			/// </summary>
			protected override void WriteChildren(SqlConstraintNameDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Constraint);
				ctx.Write(node.Name);
			}

			protected override SqlConstraintNameDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new SqlConstraintNameDefinition(
					constraint: (SqlKeyword)ctx.Read(),
					name: (SqlName)ctx.Read(),
					__filler: 0);
			}
		}

		/// <summary>
		/// Edits only the name; the keyword has no builder member.
		/// </summary>
		public class Builder : CompoundBuilder<SqlConstraintNameDefinition>
		{
			private BaseBuilder.Member<SqlName> name;
			
			public Builder(SqlConstraintNameDefinition origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The name is copied from the origin without a presence check.
					name.Value = origin.Name;
				}
			}

			public override int TypeId => SqlConstants.ConstraintNameDefinition;

			public SqlName Name
			{
				get => name.Value;
				// Rejects null at assignment. A name that was never set is left for BuildImpl to
				// deal with.
				set => name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, x => ref x.name);
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's keyword and swaps in the name from the
			/// builder member. Without one, SqlEmit builds the node from the name and the builder's
			/// Comments. Any ArgumentNullException it raises is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlConstraintNameDefinition BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						name: name.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.ConstraintNameDefinition(
							name: name.GetValue(),
							comments: Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}

			}
		}
	}
}
