/*
 * Defines a syntax-tree node, deriving from Db2ImportingOption, that holds a DATESTYLE keyword
 * followed by a Name expression. Public creation goes through validating constructors that throw
 * on null members; deserialization uses an unchecked overload, and parse errors use constructors
 * that set no members. Positional slot access, replacement and serialization keep the keyword
 * before Name. The nested Builder edits only Name; with an origin node it copies that node,
 * keeping its keyword, and otherwise it asks Db2Emit to build a new node with the collected
 * comments.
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
	public class Db2DateStyleOption : Db2ImportingOption
	{
		public readonly Db2Keyword DATESTYLE;
		public readonly SqlExpr Name;
		public const string NodeName = "DateStyleOption";
		/// <summary>
		/// Set on the first Factory access and returned unchanged afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Used as this node type's serializer Key; the other classes shown carry different values.
		/// </summary>
		private const long uniqueKey = 639276723740348070L;

		/// <summary>
		/// Because validation runs in the argument list of the chained call, no partially built
		/// node exists when a member is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2DateStyleOption(Db2Keyword dATESTYLE, SqlExpr name) : this(MemberValidation(dATESTYLE, name) ? dATESTYLE : null, name, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword dATESTYLE, SqlExpr name)
		{
			// DATESTYLE is tested before Name, so only the first missing member is reported.
			string missing = dATESTYLE == null ? "DATESTYLE" : name == null ? "Name" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2DateStyleOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The filler argument separates this unchecked overload from the validating one;
		/// CreateObject calls it with values read from the stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DateStyleOption(Db2Keyword dATESTYLE, SqlExpr name, int __filler) : base(0)
		{
			DATESTYLE = dATESTYLE;
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		internal Db2DateStyleOption(Db2Keyword dATESTYLE, SqlExpr name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dATESTYLE, name) ? dATESTYLE : null, name)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2DateStyleOption(ref LocationInfo locationInfo, Db2Keyword dATESTYLE, SqlExpr name) : base(ref locationInfo, false)
		{
			DATESTYLE = dATESTYLE;
			Name = name;
		}

		/// <summary>
		/// This and the following error-node constructors leave DATESTYLE and Name null; only
		/// location, text or the wrapped node reaches the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2DateStyleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2DateStyleOption(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2DateStyleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2DateStyleOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.DateStyleOption; }
		}

		/// <summary>
		/// Slot 0 is DATESTYLE and slot 1 is Name, matching the SlotCount of 2; out-of-range
		/// indexes throw ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill((Atom)DATESTYLE);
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
		public static Factory<Db2DateStyleOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null name falls back to the current Name; the keyword always carries over, and the
		/// copy is registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2DateStyleOption Copy(SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2DateStyleOption copy = Db2Emit.Instance.CreateDateStyleOption(DATESTYLE, name ?? Name);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Replacement builds a new node from the mapped children instead of editing the
			// existing one.
			return Db2Emit.Instance.CreateDateStyleOption(ctx.Apply<Db2Keyword>(DATESTYLE), ctx.Apply<SqlExpr>(Name));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2DateStyleOption, Builder>
		{
			protected override Db2DateStyleOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2DateStyleOption(ref location);
			}

			protected override Db2DateStyleOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2DateStyleOption(text);
			}

			public override Builder CreateBuilder(Db2DateStyleOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2DateStyleOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The keyword is written before Name so that two successive reads in CreateObject
			/// restore them in order.
			/// </summary>
			protected override void WriteChildren(Db2DateStyleOption node, SerializerContext ctx)
			{
				ctx.Write<Db2Keyword>(node.DATESTYLE);
				ctx.Write<SqlExpr>(node.Name);
			}

			protected override Db2DateStyleOption CreateObject(SerializerContext ctx)
			{
				return new Db2DateStyleOption((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2DateStyleOption>
		{
			/// <summary>
			/// The builder tracks Name alone; the keyword comes either from the origin node or from
			/// the emitter.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> name;

			public Builder(Db2DateStyleOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					name.Value = origin.Name;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.DateStyleOption; }
			}

			public SqlExpr Name
			{
				get { return name.Value; }
				// Assigning null throws immediately, so a built node never gets a null Name from
				// this setter.
				set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				name.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			/// <summary>
			/// The proxy gives access to the name member by reference, so edits through it reach
			/// this builder's own field.
			/// </summary>
			public MemberProxy<SqlExpr> GetNameSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.name);
			}

			protected override Db2DateStyleOption BuildImpl()
			{
				// Starting from an origin routes through Copy, which keeps the origin's DATESTYLE
				// keyword and uses the current Name.
				if (Origin != null)
				{
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.DateStyleOption(name.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					// ArgumentNullException from the emitter is converted so the caller sees which
					// builder member was left unset.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

}
