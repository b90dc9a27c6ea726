/*
 * Defines an immutable syntax-tree node for one copy option: a required name, an optional Aas
 * keyword and an optional literal value, together with its factory, serializer and builder. The
 * internal constructors reject a null name and then hand off to protected constructors that only
 * assign fields. GetSlot, WriteChildren and CreateObject all visit name, Aas and value in the same
 * order. Builder turns edits into a node either by calling Copy on an origin node or by creating a
 * new one through RSEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    [ExcludeFromCodeCoverage]
	public class RSCopyOption : RSCompound, IRSCopyOption
	{
		private static NodeFactory factory = null;

		public readonly SqlName Name;
		public readonly Option<SqlKeyword> Aas;
		public readonly Option<SqlLiteral> Value;

		/// <summary>
		/// Given to the serialization framework through Serializer.Key as the identifier for this
		/// node type.
		/// </summary>
		private const long uniqueKey = 639276723832739938L;
		public const string NodeName = "CopyOption";

		/// <summary>
		/// MemberValidation returns true or throws, so the conditional always passes name on
		/// unchanged while checking it before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSCopyOption(SqlName name, Option<SqlKeyword> aas, Option<SqlLiteral> value)
			: this(MemberValidation(name) ? name : null, aas, value, 0)
		{
		}

		/// <summary>
		/// Only Name is required; Aas and Value may be empty options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName name)
		{
			string error = null;
			if (name == null) error = "Name";

			if (error != null) throw new System.ArgumentNullException(error, "RSCopyOption must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused __filler parameter only separates this overload from the validating one; no
		/// checks run, and the serializer's CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSCopyOption(SqlName name, Option<SqlKeyword> aas, Option<SqlLiteral> value, int __filler)
			: base(/* Fillers */ 0)
		{
			this.Name = name;
			this.Aas = aas;
			this.Value = value;
		}

		/// <summary>
		/// Same null check on name, but also records the source location and passes isError false
		/// to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSCopyOption(SqlName name, Option<SqlKeyword> aas, Option<SqlLiteral> value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(name) ? name : null, aas, value)
        {
        }

		[ExcludeFromCodeCoverage]
		protected RSCopyOption(ref LocationInfo locationInfo, SqlName name, Option<SqlKeyword> aas, Option<SqlLiteral> value)
			: base(ref locationInfo, false)
        {
			this.Name = name;
			this.Aas = aas;
			this.Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected RSCopyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal RSCopyOption(Sequence<PlainAtom> text)
			: base(text)
        {
        }

		/// <summary>
		/// Used by NodeFactory to make an error node at a location; all member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSCopyOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected RSCopyOption(PlainAtom node)
			: base(node)
        {
        }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get	{ return RSConstants.CopyOption; }
		}

		/// <summary>
		/// Index 0 is Name, 1 is Aas and 2 is Value; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Name);
				case 1: return Aas.Fill(ref slot);
				case 2: return Value.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<RSCopyOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Null arguments keep the current members; aas true gives the Aas keyword, false gives an
		/// empty option. For example, Copy(aas: false) returns the same name and value without Aas.
		/// The result is registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public RSCopyOption Copy(SqlName name = null, bool? aas = null, Nullable<Option<SqlLiteral>> value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			RSCopyOption result = RSEmit.Instance.CreateCopyOption(name ?? Name, aas.HasValue ? (aas.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : Option.Empty) : Aas, value.HasValue ? value.Value : Value);

			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the node after applying the replacer context to name, Aas and value, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return RSEmit.Instance.CreateCopyOption(ctx.Apply(Name), ctx.Apply(Aas), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<RSCopyOption, Builder>
		{
			protected override RSCopyOption CreateErrorNode(ref LocationInfo location)
			{
				return new RSCopyOption(ref location);
			}

			protected override RSCopyOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSCopyOption(text);
			}

			public override Builder CreateBuilder( RSCopyOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<RSCopyOption>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(RSCopyOption node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				node.Aas.Serialize(ctx);
				node.Value.Serialize(ctx);
			}

			/// <summary>
			/// Uses the non-validating constructor, so a null name read from the stream is not
			/// rejected here.
			/// </summary>
			protected override RSCopyOption CreateObject(SerializerContext ctx)
			{
				return new RSCopyOption((SqlName)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlLiteral>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSCopyOption>
		{
			private Member<SqlName> name = new Member<SqlName>();
			/// <summary>
			/// Null means "keep the origin's setting"; it is set to true only when the origin has
			/// Aas.
			/// </summary>
			private Nullable<bool> aas = null;
			private SqlLiteral value = null;

			/// <summary>
			/// Unlike the optional members, the name is always taken from the origin.
			/// </summary>
			public Builder(RSCopyOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.name.Value = origin.Name;
					if (origin.Aas.HasValue) { this.aas = origin.Aas.HasValue; }
					if (origin.Value.HasValue) { this.value = origin.Value.Value; }
				}
			}

			public override int TypeId { get { return RSConstants.CopyOption; } }

			public SqlName Name
			{
				get { return this.name.Value; }
				// Refuses null at once, so a missing name is reported when it is set rather than
				// at build time.
				set { this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name); }
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.name.SetBuilder((IAstBuilder<SqlName>)builder, this); }
			public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy(this, builder => ref builder.name); }
			public Nullable<bool> Aas
			{
				get { return this.aas; }
				set { this.aas = value; SetModified(); }
			}

			public SqlLiteral Value
			{
				get { return this.value; }
				set { this.value = value; SetModified(); }
			}

			/// <summary>
			/// name.GetValue() gives the member's value for both paths. With an origin, Copy keeps
			/// any member passed as null; without one, RSEmit builds the node with comments, and an
			/// ArgumentNullException becomes a missing-member error.
			/// </summary>
			protected override RSCopyOption BuildImpl()
			{
				if (Origin != null) return Origin.Copy(this.name.GetValue(), this.aas, this.value, this.CopyTrackerToken);
				try
				{
					return RSEmit.Instance.CopyOption(this.name.GetValue(), this.aas, this.value, this.Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
