/*
 * Represents a partition option made of a keyword, an opening punctuator, a partition argument and
 * a closing punctuator, and connects it to the tree framework. The validating constructors reject
 * any null member: they check the members in source order and name the first one that is missing.
 * GetSlot, the serializer and Replace all handle the four members in that same order, numbered 0
 * to 3 as slots. The Builder tracks only the argument. It either copies an origin, which keeps the
 * origin's keyword and punctuators, or asks Db2Emit to build a new option from the argument and
 * the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
	public class Db2PartitionOption : Db2ImportingOption
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;

		public readonly SqlPunctuator Lpar;

		/// <summary>
		/// Typed as the base Db2PartitionArgument, so any subclass, such as Db2PartitionList, can
		/// fill the parentheses.
		/// </summary>
		public readonly Db2PartitionArgument Argument;

		public readonly SqlPunctuator Rpar;

		public const string NodeName = "PartitionOption";

		private static NodeFactory factory = null;

		private const long uniqueKey = 639276723740448245L;

		/// <summary>
		/// MemberValidation returns true or throws, so the conditional always forwards partition;
		/// the check must finish before chaining to the constructor that assigns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PartitionOption(Miberia.AnsiSql.AST.SqlKeyword partition, SqlPunctuator lpar, Db2PartitionArgument argument, SqlPunctuator rpar)
			: this(MemberValidation(partition, lpar, argument, rpar) ? partition : null, lpar, argument, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword partition, SqlPunctuator lpar, Db2PartitionArgument argument, SqlPunctuator rpar)
		{
			// Checks Partition, Lpar, Argument, then Rpar. For example, if lpar and rpar are both
			// null, the exception names only Lpar.
			string memberName = (partition == null) ? "Partition" : ((lpar == null) ? "Lpar" : ((argument == null) ? "Argument" : ((rpar == null) ? "Rpar" : null)));
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "Db2PartitionOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns all four members with no checks. The validating constructor and the serializer
		/// both use it, and the int argument is ignored.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PartitionOption(Miberia.AnsiSql.AST.SqlKeyword partition, SqlPunctuator lpar, Db2PartitionArgument argument, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Partition = partition;
			Lpar = lpar;
			Argument = argument;
			Rpar = rpar;
		}

		/// <summary>
		/// Does the same validation but keeps the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PartitionOption(Miberia.AnsiSql.AST.SqlKeyword partition, SqlPunctuator lpar, Db2PartitionArgument argument, SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(partition, lpar, argument, rpar) ? partition : null, lpar, argument, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2PartitionOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword partition, SqlPunctuator lpar, Db2PartitionArgument argument, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Partition = partition;
			Lpar = lpar;
			Argument = argument;
			Rpar = rpar;
		}

		/// <summary>
		/// The bool goes to the base as the error flag, and all four members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PartitionOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory for error nodes made from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2PartitionOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2PartitionOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2PartitionOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return Db2Constants.PartitionOption;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow source order. Because SlotCount returns 4, walkers ask for 0 to 3,
			// and any other index throws.
			switch (index)
			{
			case 0:
				return slot.Fill(Partition);
			case 1:
				return slot.Fill(Lpar);
			case 2:
				return slot.Fill(Argument);
			case 3:
				return slot.Fill(Rpar);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<Db2PartitionOption, Builder> Factory
		{
			get
			{
				// Creates the shared factory on first access and caches it in the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public Db2PartitionOption Copy(Db2PartitionArgument argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the argument can be replaced, and a null argument keeps the current one. The
			// keyword and both punctuators are always reused from this node.
			Db2PartitionOption db2PartitionOption = Db2Emit.Instance.CreatePartitionOption(Partition, Lpar, argument ?? Argument, Rpar);
			TrackCopy(db2PartitionOption, trackerTokenSource);
			return db2PartitionOption;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member goes through the replacer, so unlike Copy, a rewrite can also swap the
			// keyword or the punctuators.
			return Db2Emit.Instance.CreatePartitionOption(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Partition), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<Db2PartitionArgument>(Argument), ctx.Apply<SqlPunctuator>(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2PartitionOption, Builder>
		{
			protected override Db2PartitionOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2PartitionOption(ref location);
			}

			protected override Db2PartitionOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2PartitionOption(text);
			}

			public override Builder CreateBuilder(Db2PartitionOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2PartitionOption>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(Db2PartitionOption node, SerializerContext ctx)
			{
				// This write order must match the four reads and casts in CreateObject; reordering
				// either side would mis-cast children on reading.
				ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Partition);
				ctx.Write<SqlPunctuator>(node.Lpar);
				ctx.Write<Db2PartitionArgument>(node.Argument);
				ctx.Write<SqlPunctuator>(node.Rpar);
			}

			protected override Db2PartitionOption CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four reads take children in the
				// order they were written. The constructor that does not validate is used.
				return new Db2PartitionOption((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (Db2PartitionArgument)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2PartitionOption>
		{
			/// <summary>
			/// Holds either a finished argument node or a builder for one.
			/// </summary>
			private Member<Db2PartitionArgument> argument;

			public Builder(Db2PartitionOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Only the argument is carried over; BuildImpl gets the keyword and
					// punctuators back from the origin through Copy.
					argument.Value = origin.Argument;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.PartitionOption;
				}
			}

			public Db2PartitionArgument Argument
			{
				get
				{
					return argument.Value;
				}
				set
				{
					// Null is refused with a throw expression, so this setter can never clear the
					// argument.
					argument.SetValue(value ?? throw new ArgumentNullException("value", "Argument value can't be null."), this);
				}
			}

			public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2PartitionArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a typed builder for the argument. The Member field is passed by
				// reference, so the result is stored in this builder.
				return ((IBaseBuilder)this).GetBuilder<Db2PartitionArgument, TNode, TBuilder>(factory, ref argument);
			}

			public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2PartitionArgument
			{
				argument.SetBuilder(builder, this);
			}

			public MemberProxy<Db2PartitionArgument> GetArgumentSlot()
			{
				// The delegate returns the field by reference, so the proxy reads and replaces
				// this builder's own Member.
				return CreateMemberProxy<Db2PartitionOption.Builder, Db2PartitionArgument>(this, delegate(Db2PartitionOption.Builder builder)
				{
					return ref builder.argument;
				});
			}

			protected override Db2PartitionOption BuildImpl()
			{
				if (base.Origin != null)
				{
					// With an origin, the keyword and punctuators come from it and only the
					// argument comes from the builder; a null value keeps the origin's argument.
					return base.Origin.Copy(argument.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					// With no origin, Db2Emit builds the option from the argument and the
					// builder's Comments, and any ArgumentNullException is rethrown as a
					// missing-member exception.
					return Db2Emit.Instance.PartitionOption(argument.GetValue(), base.Comments);
				}
				catch (ArgumentNullException inner)
				{
					throw GetMissingMemberException(inner);
				}
			}
		}
	}
}
