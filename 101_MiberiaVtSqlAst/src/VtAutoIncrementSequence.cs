using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	/// <summary>
	/// Syntax node for an auto-increment column option: a required keyword followed by an optional
	/// parenthesized argument. Its two slots are the keyword at index 0 and the argument at index
	/// 1.
	/// </summary>
	public class VtAutoIncrementSequence
		: VtCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption, ISqlIdentityColumnOption
	{
		/// <summary>
		/// Represents the tag of this node type.
		/// </summary>
		public const string NodeName = "AutoIncrementSequence";

		/// <summary>
		/// Auto_Increment
		/// </summary>
		public readonly VtKeyword Auto_Increment;
		/// <summary>
		/// ParenthesizedExpr
		/// </summary>
		public readonly Option<SqlParenthesizedExpr> ParenthesizedExpr;

		/// <summary>
		/// Created lazily by the Factory property. The null check there is not locked, so
		/// concurrent first calls may each build a factory and one of them is kept.
		/// </summary>
		static NodeFactory factory;

	/// <summary>
	/// Public entry for building a node without location. Validation runs inside the chained call,
	/// so a null keyword throws before any field is assigned.
	/// </summary>
	[ExcludeFromCodeCoverage]
		internal VtAutoIncrementSequence(VtKeyword auto_Increment, Option<SqlParenthesizedExpr> parenthesizedExpr)
			: this(MemberValidation(auto_Increment) ? auto_Increment : null, parenthesizedExpr, 0)
		{
		}

	[ExcludeFromCodeCoverage]
		static bool MemberValidation(VtKeyword auto_Increment
)
		{
			// Only the keyword is checked. The argument is an Option, and its absence is a valid
			// state rather than a null member.
			string paramName = null;
			if (auto_Increment == null) paramName = "Auto_Increment";
			
			if (paramName != null)
				throw new ArgumentNullException(paramName, "VtAutoIncrementSequence must not contain null members.");

			return true;
		}

	/// <summary>
	/// The unused int parameter only separates this overload's signature from the validating one,
	/// so the serializer and other trusted paths can construct nodes without a null check.
	/// </summary>
	[ExcludeFromCodeCoverage]
		protected VtAutoIncrementSequence(VtKeyword auto_Increment, Option<SqlParenthesizedExpr> parenthesizedExpr, int __filler) : base(0)
		{
			Auto_Increment = auto_Increment;
			ParenthesizedExpr = parenthesizedExpr;
		}

	[ExcludeFromCodeCoverage]
		internal VtAutoIncrementSequence(VtKeyword auto_Increment, Option<SqlParenthesizedExpr> parenthesizedExpr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(auto_Increment) ? auto_Increment : null, parenthesizedExpr)
		{ }

	[ExcludeFromCodeCoverage]
		protected VtAutoIncrementSequence(ref LocationInfo locationInfo, VtKeyword auto_Increment, Option<SqlParenthesizedExpr> parenthesizedExpr)
			: base(ref locationInfo, false)
		{
			Auto_Increment = auto_Increment;
			ParenthesizedExpr = parenthesizedExpr;
		}

	/// <summary>
	/// Error-node constructor. It leaves both members unset, so slot access on such a node can
	/// yield null.
	/// </summary>
	[ExcludeFromCodeCoverage]
		protected VtAutoIncrementSequence(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

	[ExcludeFromCodeCoverage]
		protected internal VtAutoIncrementSequence(Sequence<PlainAtom> text) : base(text)
		{
		}

	[ExcludeFromCodeCoverage]
		protected internal VtAutoIncrementSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

	[ExcludeFromCodeCoverage]
		protected VtAutoIncrementSequence(PlainAtom node) : base(node)
		{
		}

	[ExcludeFromCodeCoverage]
		protected override int AstType { get { return VtConstants.AutoIncrementSequence; } }

	[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(Auto_Increment);
			// The Option fills the slot itself, which lets an absent argument be represented
			// without a null child.
			if (index == 1) return ParenthesizedExpr.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

	[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

	[ExcludeFromCodeCoverage]
		public static Factory<VtAutoIncrementSequence, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Creates a copy of this instance. By overriding this method, languages
		/// complying with the canonical ast pattern can customize the
		/// build process of any instance, while the ast rewriter can properly
		/// copy a node without any previous knowledge about the implementing
		/// classes.
		/// </summary>
	[ExcludeFromCodeCoverage]
		public VtAutoIncrementSequence Copy(Option<SqlParenthesizedExpr>? parenthesizedExpr = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The keyword is always carried over unchanged. A null argument means "keep the
			// current one", while passing an empty Option explicitly removes the argument.
			var result = VtEmit.Instance.CreateAutoIncrementSequence(
			Auto_Increment, parenthesizedExpr == null ? ParenthesizedExpr 
				: parenthesizedExpr.Value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

	[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return VtEmit.Instance.CreateAutoIncrementSequence(ctx.Apply(Auto_Increment), ctx.Apply(ParenthesizedExpr));
		}

	[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<VtAutoIncrementSequence, Builder>
		{
			protected override VtAutoIncrementSequence CreateErrorNode(ref LocationInfo location)
			{
				return new VtAutoIncrementSequence(ref location);
			}

			protected override VtAutoIncrementSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtAutoIncrementSequence(text);
			}

			public override VtAutoIncrementSequence.Builder CreateBuilder(VtAutoIncrementSequence node)
			{
				return new VtAutoIncrementSequence.Builder(node);
			}
		}

		/// <summary>
		/// Identifies this node type in serialized data. Changing it makes previously written data
		/// unreadable as this type.
		/// </summary>
		const long uniqueKey = 639276723730555552L;

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtAutoIncrementSequence>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(VtAutoIncrementSequence node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: keyword first, then the
				// Option.
				ctx.Write(node.Auto_Increment);
				node.ParenthesizedExpr.Serialize(ctx);
			}

			protected override VtAutoIncrementSequence CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so a stream holding a null keyword produces
				// a node rather than throwing.
				return new VtAutoIncrementSequence ((VtKeyword) ctx.Read(), Option<SqlParenthesizedExpr>.Read(ctx), 0);
			}
		}

	[ExcludeFromCodeCoverage]
 	public class Builder : CompoundBuilder<VtAutoIncrementSequence>
 	{
		private Member<SqlParenthesizedExpr> parenthesizedExpr;

		/// <summary>
		/// Creates a builder for the given node. If the node is not null,
		//	  the builder populates their slots with such node's ones.
		/// </summary>
		/// <param name="origin"></param>
		public Builder(VtAutoIncrementSequence origin = null) : base(origin)
		{
			if (origin != null)
			{
				// Only a present argument is copied. An absent one leaves the member unset, so a
				// build from this origin keeps it absent.
				if (origin.ParenthesizedExpr.HasValue) parenthesizedExpr.Value = origin.ParenthesizedExpr.Value;
			}
		}

		/// <summary>
		/// Returns the node type the builder is associated to.
		/// </summary>
		/// <value>The node type.</value>
		public override int TypeId 
		{
			get { return VtConstants.AutoIncrementSequence; } 
		}

		/// <summary>
		/// ParenthesizedExpr
		/// </summary>
		public SqlParenthesizedExpr ParenthesizedExpr
		{
			get { return parenthesizedExpr.Value; }
			set { parenthesizedExpr.SetValue(value, this); }
		}

		/// <summary>
		/// Gets a builder for ParenthesizedExpr known to be of the given type.
		/// </summary>
		/// <typeparam name="TNode">The type of the node.</typeparam>
		/// <typeparam name="TBuilder">The builder type parameter.</typeparam>
		/// <returns></returns>
	[ExcludeFromCodeCoverage]
		public TBuilder GetParenthesizedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder(factory, ref parenthesizedExpr);
		}

	[ExcludeFromCodeCoverage]
		public SqlParenthesizedExpr.Builder GetParenthesizedExprBuilder()
		{
			return GetParenthesizedExprBuilder(
			SqlParenthesizedExpr.Factory);
		}

		/// <summary>
		/// Sets the given builder to be used by this builder.
		/// </summary>
		/// <typeparam name="TNode">The type of the node.</typeparam>
		/// <param name="builder">ParenthesizedExpr's builder.</param>
	[ExcludeFromCodeCoverage]
		public void SetParenthesizedExprBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlParenthesizedExpr
		{
			parenthesizedExpr.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a proxy for member ParenthesizedExpr.
		/// </summary>
		public MemberProxy<SqlParenthesizedExpr> GetParenthesizedExprSlot()
		{
			return CreateMemberProxy(this, b => ref b.parenthesizedExpr);
		}

 		protected override VtAutoIncrementSequence BuildImpl()
 		{
			// With an origin, the node is rebuilt through Copy, which preserves the origin
			// keyword. A pending child builder takes precedence over the stored value.
			if (Origin != null)
				return Origin.Copy(Option.New(((IBuilder<SqlParenthesizedExpr>)parenthesizedExpr.Builder)?.Build() ?? parenthesizedExpr.Value), CopyTrackerToken);

			// An ArgumentNullException from construction is converted into the builder's
			// missing-member exception.
			try
			{
				return VtEmit.Instance.AutoIncrementSequence(
					((IBuilder<SqlParenthesizedExpr>)parenthesizedExpr.Builder)?.Build()
						?? parenthesizedExpr.Value
				, Comments);
			}
			catch (ArgumentNullException retargeted)
			{
				throw GetMissingMemberException(retargeted);
			}
 		}
 	}
	}
}
