using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Represents an USING item.
	/// </summary>
	public class SqlUsingItem: SqlCompound, ISqlUsingItem
	{
		/// <summary>The item argument.</summary>
		public readonly SqlExpr Argument;

		/// <summary>The node type name.</summary>
		public const string NodeName = "UsingItem";

		/// <summary>
		/// Created on first access to Factory and then reused; the lazy initialisation has no lock.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Serializer key for this node type; it must stay unique and unchanged so stored trees can
		/// still be read.
		/// </summary>
		private const long uniqueKey = 639276723486435011L;

		/// <summary>
		/// Gets a <see cref="Factory{TNode, TBuilder}"/> object
		/// which allows to create <see cref="SqlUsingItem"/> nodes
		/// and to obtain their corresponding builder objects of type
		/// <see cref="Builder"/> for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlUsingItem, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		/// <summary>
		/// Validation runs before chaining, so a null argument throws before the node exists.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlUsingItem(SqlExpr argument)
			: this(MemberValidation(argument)? argument : null, 0)
			{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr argument)
		{
			// Argument is the node's only member and the only thing checked.
			string __missingPart = argument == null ? "Argument" : null;
			if (__missingPart != null)
			{
				throw new ArgumentNullException(__missingPart, "SqlUsingItem must not contain null members.");
			}
			// The return value only lets the check run inside the constructor initializer.
			return true;
		}

		/// <summary>Constructs a new <see cref="SqlUsingItem"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsingItem(SqlExpr argument, int __filler)
			: base(0)
		{
			// Unvalidated path, used by the serializer.
			Argument = argument;
		}

		[ExcludeFromCodeCoverage]
		internal SqlUsingItem(SqlExpr argument, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(argument)? argument : null)
			{}
			
		/// <summary>Constructs a new <see cref="SqlUsingItem"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsingItem(ref LocationInfo locationInfo, SqlExpr argument)
			: base(ref locationInfo, false)
		{
			Argument = argument;
		}

		/// <summary>Constructs a new <see cref="SqlUsingItem"> node instance to represent a nodified syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsingItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlUsingItem"> node instance to represent a non-parseable syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUsingItem(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlUsingItem"> node instance to represent the old version syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlUsingItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		/// <summary>
		/// Wraps a single plain atom as this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlUsingItem(PlainAtom node)
			: base(node)
			{}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.UsingItem;

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The node has one slot only, which must agree with SlotCount of 1.
			switch (index)
			{
			case 0 : return slot.Fill(Argument);
			default : throw new ArgumentException("Index out of bounds");
			}
		}
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		
		/// <summary>Creates a new node instance exactly equal to this one, but containing the specified node as children.</summary>
		[ExcludeFromCodeCoverage]
		public SqlUsingItem Copy(SqlExpr argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current one, so Copy with no arguments duplicates the
			// node.
			SqlUsingItem copy_ = SqlEmit.Instance.CreateUsingItem(argument ?? Argument);
			// Records the copy relationship for callers following the node through rewrites.
			TrackCopy(copy_, trackerTokenSource);
			return copy_;
		}
		
		/// <summary>
		/// Rebuilds the node with the context's replacement for the argument.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SqlEmit.Instance.CreateUsingItem(ctx.Apply(Argument));

		/// <summary>
		/// Supplies error nodes and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlUsingItem, Builder>
		{
			protected override SqlUsingItem CreateErrorNode(ref LocationInfo location)
				=> new SqlUsingItem(ref location);

			protected override SqlUsingItem CreateErrorNode(Sequence<PlainAtom> text)
				=> new SqlUsingItem(text);

			public override Builder CreateBuilder(SqlUsingItem node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlUsingItem>
		{
			/// <summary>
			/// Links this serializer to the node through the fixed key.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Exactly one child is written, and CreateObject reads back exactly one.
			/// </summary>
			protected override void WriteChildren(SqlUsingItem node, SerializerContext ctx)
			{
				ctx.Write(node.Argument);
			}
			
			/// <summary>
			/// Skips null validation on read.
			/// </summary>
			protected override SqlUsingItem CreateObject(SerializerContext ctx)
				=> new SqlUsingItem((SqlExpr)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlUsingItem>
		{
			/// <summary>
			/// Holds either a plain value or a child builder for the argument.
			/// </summary>
			BaseBuilder.Member<SqlExpr> argument;
			
			public Builder(SqlUsingItem origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Seeds the builder from the existing node so that editing a copy starts from
					// the current argument.
					argument.Value = origin.Argument;
				}
			}
			
			public override int TypeId => SqlConstants.UsingItem;

			public SqlExpr Argument
			{
				get => argument.Value;
				set
				{
					// The argument is mandatory, so null is rejected at once instead of when the
					// node is built.
					if (value == null)
						throw new ArgumentNullException(nameof(value), "Argument value can't be null.");
				
					argument.SetValue(value, this);
				}
			}

			/// <summary>
			/// Gets the builder for the mandatory <see cref="Argument"/> child node element for this builder.
			/// </summary>
			/// <param name="factory">The factory for the child element builder.</param>
			/// <returns>The child element builder.</returns>
			public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a typed child builder for the argument, kept in the same member slot.
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref argument);
			}

			/// <summary>Sets the builder for the mandatory <see cref="Argument"/> child node element for this builder.</summary>
			public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
			{
				// Replaces any plain value with a builder that is built later, when the node is
				// built.
				argument.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetArgumentSlot()
			{
				// The static lambda returns the field by reference, so the proxy reads and writes
				// the builder's own slot.
				return CreateMemberProxy(this, static builder => ref builder.argument);
			}

			/// <summary>
			/// A child builder stored in the member is resolved by GetValue, so a pending child
			/// builder is built at this point.
			/// </summary>
			protected override SqlUsingItem BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(argument.GetValue(), CopyTrackerToken);
				}
				else try
				{
					return SqlEmit.Instance.UsingItem(argument.GetValue());
				}
				catch (ArgumentNullException exc)
				{
					// A builder with no argument set ends up here.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
