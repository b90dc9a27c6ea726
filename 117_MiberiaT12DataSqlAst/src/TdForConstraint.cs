/*
 * Represents a three-part clause as an immutable syntax node: a For keyword, a Constraint keyword
 * and a name. The validating internal constructors reject null members, while the filler, error
 * and text constructors skip the check. Children are exposed by index in declaration order, and
 * Copy and Replace rebuild through TdEmit. The Serializer writes and reads the three members in
 * that same order, and the Builder edits only Name, as a direct value or through a nested builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdForConstraint : TdCompound
	{
		public readonly SqlKeyword For;
		public readonly SqlKeyword Constraint;
		public readonly SqlName Name;
		public const string NodeName = "ForConstraint";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723623793110L;

		[ExcludeFromCodeCoverage]
		internal TdForConstraint(SqlKeyword @for, SqlKeyword constraint, SqlName name)
			: this(MemberValidation(@for, constraint, name) ? @for : null, constraint, name, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @for, SqlKeyword constraint, SqlName name)
		{
			// Names the first null member in order; for example, a null Constraint and a null Name
			// produce "Constraint".
			string missing = @for is null ? "For"
				: constraint is null ? "Constraint"
				: name is null ? "Name"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdForConstraint must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only separates this unchecked constructor from the validating one; the
		/// Serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdForConstraint(SqlKeyword @for, SqlKeyword constraint, SqlName name, int __filler)
			: base(0)
		{
			For = @for;
			Constraint = constraint;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal TdForConstraint(SqlKeyword @for, SqlKeyword constraint, SqlName name, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@for, constraint, name) ? @for : null, constraint, name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdForConstraint(ref LocationInfo locationInfo, SqlKeyword @for, SqlKeyword constraint, SqlName name)
			: base(ref locationInfo, false)
		{
			For = @for;
			Constraint = constraint;
			Name = name;
		}

		/// <summary>
		/// Error-node constructors leave For, Constraint and Name null; NodeFactory uses the
		/// located overload (isError true) and the text overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdForConstraint(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdForConstraint(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdForConstraint(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdForConstraint(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.ForConstraint; }
		}

		/// <summary>
		/// Indexes 0 to 2 follow field order and the Serializer's order; others throw, and
		/// SlotCount returns the matching count of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(For);
				case 1:
					return slot.Fill(Constraint);
				case 2:
					return slot.Fill(Name);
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
		public static Factory<TdForConstraint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null name keeps the current Name, so the name can be swapped but not cleared; both
		/// keywords are reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdForConstraint Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdForConstraint copy = TdEmit.Instance.CreateForConstraint(For, Constraint, name ?? Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateForConstraint(
				ctx.Apply<SqlKeyword>(For),
				ctx.Apply<SqlKeyword>(Constraint),
				ctx.Apply<SqlName>(Name));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdForConstraint, Builder>
		{
			protected override TdForConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TdForConstraint(ref location);
			}

			protected override TdForConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdForConstraint(text);
			}

			public override Builder CreateBuilder(TdForConstraint node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdForConstraint>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdForConstraint node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.For);
				ctx.Write<SqlKeyword>(node.Constraint);
				ctx.Write<SqlName>(node.Name);
			}

			protected override TdForConstraint CreateObject(SerializerContext ctx)
			{
				// Reads members in WriteChildren order and builds through the filler constructor,
				// which applies no null check.
				return new TdForConstraint((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdForConstraint>
		{
			/// <summary>
			/// Member wrapper used both for a direct value (Value, SetValue) and for a nested
			/// builder (GetBuilder, SetBuilder).
			/// </summary>
			private BaseBuilder.Member<SqlName> name;

			public Builder(TdForConstraint origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					name.Value = origin.Name;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.ForConstraint; }
			}

			public SqlName Name
			{
				get { return name.Value; }
				// Unlike the flush-options builder, this setter rejects null even when an origin
				// exists.
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}

			/// <summary>
			/// Returns a builder of the requested name subtype; the name field is passed by ref so
			/// GetBuilder can update it in place.
			/// </summary>
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				name.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			/// <summary>
			/// The ref-returning lambda gives the proxy direct access to this builder's name field.
			/// </summary>
			public MemberProxy<SqlName> GetNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
			}

			/// <summary>
			/// With an origin, copies it with the current name and tracker token. Otherwise TdEmit
			/// builds the clause from the name and comments, and an ArgumentNullException from a
			/// missing name goes through GetMissingMemberException.
			/// </summary>
			protected override TdForConstraint BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.ForConstraint(name.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
