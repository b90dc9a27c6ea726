/*
 * Defines a syntax-tree node, deriving from Db2ImportingOption, that pairs a DATE_FORMAT keyword
 * with a Name expression. Checked constructors throw on a null member, while the filler
 * constructor used by deserialization and the error constructors assign without checking. GetSlot,
 * Replace and the serializer all treat the keyword as child 0 and Name as child 1. The nested
 * Builder exposes only Name; building from an origin node goes through Copy, while building from
 * scratch asks Db2Emit for a new node with the builder's comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2DateFormatOption : Db2ImportingOption
	{
		public readonly Db2Keyword DATE_FORMAT;
		public readonly SqlExpr Name;
		public const string NodeName = "DateFormatOption";
		/// <summary>
		/// Filled lazily by the Factory getter and shared by later callers.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serves as the serializer's Key; it differs from the keys of the other option classes
		/// shown.
		/// </summary>
		private const long uniqueKey = 639276723740346126L;

		/// <summary>
		/// Validation is evaluated inside the chained call, so a null member throws before
		/// construction begins; when it returns, the argument is unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DateFormatOption(Db2Keyword dATE_FORMAT, SqlExpr name) : this(MemberValidation(dATE_FORMAT, name) ? dATE_FORMAT : null, name, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword dATE_FORMAT, SqlExpr name)
		{
			// The checks run in order, so with both members null the reported name is
			// "DATE_FORMAT", not "Name".
			string missing = dATE_FORMAT == null ? "DATE_FORMAT" : name == null ? "Name" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2DateFormatOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this unchecked overload apart from the checked two-argument
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DateFormatOption(Db2Keyword dATE_FORMAT, SqlExpr name, int __filler) : base(0)
		{
			DATE_FORMAT = dATE_FORMAT;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal Db2DateFormatOption(Db2Keyword dATE_FORMAT, SqlExpr name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dATE_FORMAT, name) ? dATE_FORMAT : null, name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2DateFormatOption(ref LocationInfo locationInfo, Db2Keyword dATE_FORMAT, SqlExpr name) : base(ref locationInfo, false)
		{
			DATE_FORMAT = dATE_FORMAT;
			Name = name;
		}

		/// <summary>
		/// Error nodes come from here and the next two constructors; no members are set, so both
		/// fields remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DateFormatOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2DateFormatOption(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2DateFormatOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2DateFormatOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.DateFormatOption; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Children are read by position: 0 gives the keyword, 1 gives Name, and any other
			// index throws.
			if (index == 0)
			{
				return slot.Fill((Atom)DATE_FORMAT);
			}
			if (index == 1)
			{
				return slot.Fill((ICompound)Name);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<Db2DateFormatOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passing no name reuses the existing Name, so the result is a plain duplicate; the copy
		/// is recorded through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2DateFormatOption Copy(SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2DateFormatOption copy = Db2Emit.Instance.CreateDateFormatOption(DATE_FORMAT, name ?? Name);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is mapped through the context before a fresh node is emitted, leaving
			// this instance untouched.
			return Db2Emit.Instance.CreateDateFormatOption(ctx.Apply<Db2Keyword>(DATE_FORMAT), ctx.Apply<SqlExpr>(Name));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2DateFormatOption, Builder>
		{
			protected override Db2DateFormatOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2DateFormatOption(ref location);
			}

			protected override Db2DateFormatOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2DateFormatOption(text);
			}

			public override Builder CreateBuilder(Db2DateFormatOption node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The MEF Export lets composition discover this serializer as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2DateFormatOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2DateFormatOption node, SerializerContext ctx)
			{
				// CreateObject reads children back in this same order, so the two writes must not
				// be swapped.
				ctx.Write<Db2Keyword>(node.DATE_FORMAT);
				ctx.Write<SqlExpr>(node.Name);
			}

			protected override Db2DateFormatOption CreateObject(SerializerContext ctx)
			{
				return new Db2DateFormatOption((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2DateFormatOption>
		{
			private BaseBuilder.Member<SqlExpr> name;

			/// <summary>
			/// Seeding from origin lets an edit that leaves Name alone rebuild with the same Name.
			/// </summary>
			public Builder(Db2DateFormatOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.DateFormatOption; }
			}

			public SqlExpr Name
			{
				get { return name.Value; }
				// The throw expression makes null fail at the moment it is assigned.
				set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a typed builder for the Name slot, created through the given factory and
				// tracked in the name member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				name.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.name);
			}

			protected override Db2DateFormatOption BuildImpl()
			{
				// With an origin, the node's own keyword is kept and Copy applies the builder's
				// Name.
				if (Origin != null)
				{
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.DateFormatOption(name.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// A missing member surfaces from the emitter as ArgumentNullException and is
					// converted into the builder's own exception type.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

}
