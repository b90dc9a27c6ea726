/*
 * Immutable syntax-tree node made of three children: a keyword (Describe), an operator (Equal) and
 * a name (DescribeFunctionName). Public constructors reject any null child, and the error
 * constructors create childless nodes from a location or raw text. GetSlot, the Serializer and
 * Replace share the child order Describe, Equal, DescribeFunctionName. Copy can swap in a
 * different name while keeping the other two children. The nested Builder tracks only the name as
 * an editable member and passes it to GPEmit when no origin node exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPDescribeFunction : GPCompound
	{
		public readonly SqlKeyword Describe;
		public readonly SqlOperator Equal;
		public readonly SqlName DescribeFunctionName;
		public const string NodeName = "DescribeFunction";
		private static GPDescribeFunction.NodeFactory factory = null;
		/// <summary>
		/// Value reported by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723827883534L;

		/// <summary>
		/// MemberValidation runs in the constructor initializer and returns true or throws, so
		/// describe passes through unchanged when all three children are present.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPDescribeFunction(Miberia.AnsiSql.AST.SqlKeyword describe, SqlOperator equal, Miberia.AnsiSql.AST.SqlName describeFunctionName)
			: this(GPDescribeFunction.MemberValidation(describe, equal, describeFunctionName) ? describe : null, equal, describeFunctionName, 0)
		{
		}

		/// <summary>
		/// Nulls are checked left to right and the first one wins. With describe present but equal
		/// and the name both null, ParamName is "Equal".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword describe, SqlOperator equal, Miberia.AnsiSql.AST.SqlName describeFunctionName)
		{
			var memberName = (describe == null) ? "Describe" : (equal == null) ? "Equal" : (describeFunctionName == null) ? "DescribeFunctionName" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "GPDescribeFunction must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only distinguishes this unchecked constructor from the validating one.
		/// The Serializer uses it to rebuild nodes from stored children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected GPDescribeFunction(Miberia.AnsiSql.AST.SqlKeyword describe, SqlOperator equal, Miberia.AnsiSql.AST.SqlName describeFunctionName, int __filler)
			: base(0)
		{
			this.Describe = describe;
			this.Equal = equal;
			this.DescribeFunctionName = describeFunctionName;
		}

		/// <summary>
		/// Validating counterpart that also forwards a source location to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPDescribeFunction(Miberia.AnsiSql.AST.SqlKeyword describe, SqlOperator equal, Miberia.AnsiSql.AST.SqlName describeFunctionName, ref LocationInfo locationInfo)
			: this(ref locationInfo, (GPDescribeFunction.MemberValidation(describe, equal, describeFunctionName) ? describe : null), equal, describeFunctionName)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPDescribeFunction(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword describe, SqlOperator equal, Miberia.AnsiSql.AST.SqlName describeFunctionName)
			: base(ref locationInfo, false)
		{
			this.Describe = describe;
			this.Equal = equal;
			this.DescribeFunctionName = describeFunctionName;
		}

		[ExcludeFromCodeCoverage]
		protected GPDescribeFunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal GPDescribeFunction(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node: isError is true and all three children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal GPDescribeFunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected GPDescribeFunction(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return GPConstants.DescribeFunction;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes map to Describe, Equal, DescribeFunctionName in that order, matching
			// SlotCount 3.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Describe);
				case 1:
					return slot.Fill(this.Equal);
				case 2:
					return slot.Fill(this.DescribeFunctionName);
			}
			// Reached for any index outside 0 to 2.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<GPDescribeFunction, GPDescribeFunction.Builder> Factory
		{
			get
			{
				// The factory is built lazily on first access and reused afterwards.
				return GPDescribeFunction.factory ?? (GPDescribeFunction.factory = new GPDescribeFunction.NodeFactory());
			}
		}

		/// <summary>
		/// Passing a name replaces DescribeFunctionName in the copy, while null keeps the current
		/// one. Describe and Equal are always reused as they are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public GPDescribeFunction Copy(Miberia.AnsiSql.AST.SqlName describeFunctionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For example, Copy(null) yields a node equal in children to this one, while Copy(n)
			// differs only in its third child.
			GPDescribeFunction gPDescribeFunction = GPEmit.Instance.CreateDescribeFunction(this.Describe, this.Equal, describeFunctionName ?? this.DescribeFunctionName);
			base.TrackCopy(gPDescribeFunction, trackerTokenSource);
			return gPDescribeFunction;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the three children goes through ctx.Apply, so any of them can be substituted
			// in the rebuilt node.
			return GPEmit.Instance.CreateDescribeFunction(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Describe), ctx.Apply<SqlOperator>(this.Equal), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.DescribeFunctionName));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<GPDescribeFunction, GPDescribeFunction.Builder>
		{
			protected override GPDescribeFunction CreateErrorNode(ref LocationInfo location)
			{
				return new GPDescribeFunction(ref location);
			}

			protected override GPDescribeFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPDescribeFunction(text);
			}

			public override GPDescribeFunction.Builder CreateBuilder(GPDescribeFunction node)
			{
				return new GPDescribeFunction.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPDescribeFunction>
		{
			public override long Key
			{
				get
				{
					return GPDescribeFunction.uniqueKey;
				}
			}

			protected override void WriteChildren(GPDescribeFunction node, SerializerContext ctx)
			{
				// Written in slot order, and CreateObject must read them back in the same order
				// for its casts to line up.
				ctx.Write(node.Describe);
				ctx.Write(node.Equal);
				ctx.Write(node.DescribeFunctionName);
			}

			protected override GPDescribeFunction CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so deserialized children are not null-tested
				// here.
				return new GPDescribeFunction
				(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(SqlOperator)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<GPDescribeFunction>
		{
			/// <summary>
			/// Editable slot for the name. It can hold either a node value or a nested builder, as
			/// the Get/Set builder methods below show.
			/// </summary>
			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> describeFunctionName;

			public Builder(GPDescribeFunction origin = null)
				: base(origin)
			{
				// Seeding from the origin lets a builder created from an existing node start with
				// that node's name.
				if (origin != null)
				{
					this.describeFunctionName.Value = origin.DescribeFunctionName;
				}
			}

			public override int TypeId
			{
				get
				{
					return GPConstants.DescribeFunction;
				}
			}

			public Miberia.AnsiSql.AST.SqlName DescribeFunctionName
			{
				get
				{
					return this.describeFunctionName.Value;
				}
				set
				{
					// Null is rejected at assignment, so a missing name can only come from a
					// builder never being given one.
					this.describeFunctionName.SetValue(value ?? throw new System.ArgumentNullException("value", "DescribeFunctionName value can't be null."), this);
				}
			}

			/// <summary>
			/// Obtains a builder for the name slot from the given factory, working through the base
			/// builder's shared member handling on the same field.
			/// </summary>
			public TBuilder GetDescribeFunctionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.describeFunctionName);
			}

			public void SetDescribeFunctionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
			{
				// Attaches a child builder to the name slot, registered with this builder as its
				// owner.
				this.describeFunctionName.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetDescribeFunctionNameSlot()
			{
				// The proxy reaches the field by reference, so writes through it change this
				// builder's slot directly.
				return BaseBuilder.CreateMemberProxy<GPDescribeFunction.Builder, Miberia.AnsiSql.AST.SqlName>(this, (@this) => ref @this.describeFunctionName);
			}

			protected override GPDescribeFunction BuildImpl()
			{
				// With an origin, the current name value is passed to Copy. If GetValue yields
				// null, Copy keeps the origin's name.
				if (base.Origin != null)
				{
					return base.Origin.Copy(this.describeFunctionName.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					// Only the name and comments are supplied. A missing required value surfaces
					// as ArgumentNullException, which is converted into the base builder's
					// missing-member exception.
					return GPEmit.Instance.DescribeFunction(this.describeFunctionName.GetValue(), base.Comments);
				}
				catch (System.ArgumentNullException innerException)
				{
					throw base.GetMissingMemberException(innerException);
				}
			}
		}
	}
}
