using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Constants = Miberia.Netezza.Sql.Ast.NzConstants;
using System.Collections.Generic;

namespace Miberia.Netezza.Sql.Ast
{
	/// <summary>
	/// Represents a two-part SQL name of form:
	/// <para>
	/// &lt;schema&gt; <see cref="NzConstants.DoubleDotIdentifier"/> &lt;simple name&gt;
	/// </para>
	/// <para>
	/// The <c>..</c> corresponds to the Postgres alias for
	/// <c>.public.</c>,
	/// </para>
	/// <para>
	/// The <c>..</c> here is recognized by the lexer as a single operator.
	/// If whitespace was introduced between the dots, then it becomes two distinct operators
	/// </para>
	/// </summary>
	public class NzDoubleDotIdentifier : SqlName, INzAst
	{
		/// <summary>
		/// Represents a two-part SQL name of form:
		/// <para>
		/// &lt;schema&gt; <see cref="NzConstants.DoubleDotIdentifier"/> &lt;simple name&gt;
		/// </para>
		/// <para>
		/// The <c>..</c> corresponds to the Postgres alias for
		/// <c>.public.</c>,
		/// </para>
		/// <para>
		/// The <c>..</c> here is recognized by the lexer as a single operator.
		/// If whitespace was introduced between the dots, then it becomes two distinct operators
		/// </para>
		/// </summary>
		public readonly SqlSimpleName Left;

		/// <summary>
		/// Represents a two-part SQL name of form:
		/// <para>
		/// &lt;schema&gt; <see cref="NzConstants.DoubleDotIdentifier"/> &lt;simple name&gt;
		/// </para>
		/// <para>
		/// The <c>..</c> corresponds to the Postgres alias for
		/// <c>.public.</c>,
		/// </para>
		/// <para>
		/// The <c>..</c> here is recognized by the lexer as a single operator.
		/// If whitespace was introduced between the dots, then it becomes two distinct operators
		/// </para>
		/// </summary>
		public readonly SqlOperator DoubleDot;

		/// <summary>
		/// Represents a two-part SQL name of form:
		/// <para>
		/// &lt;schema&gt; <see cref="NzConstants.DoubleDotIdentifier"/> &lt;simple name&gt;
		/// </para>
		/// <para>
		/// The <c>..</c> corresponds to the Postgres alias for
		/// <c>.public.</c>,
		/// </para>
		/// <para>
		/// The <c>..</c> here is recognized by the lexer as a single operator.
		/// If whitespace was introduced between the dots, then it becomes two distinct operators
		/// </para>
		/// </summary>
		public readonly SqlSimpleName Right;

		/// <summary>
		/// Name of this node kind.
		/// </summary>
		public const string NodeName = "DoubleDotIdentifier";

		/// <inheritdoc/>
		public override IEnumerable<string> Names
		{
			get
			{
				// Always yields three parts, with the implicit "public" schema in the middle, so
				// callers see the same shape as for an explicit three-part name.
				yield return Left.Name.Text;
				yield return "public";
				yield return Right.Name.Text;
			}
		}

		/// <inheritdoc/>
		public override string GetName(NameFormat format)
		{
			// Without the Simple flag only the right-hand part is returned; with Unquote it is
			// also reduced to its simple form.
			if ((format & NameFormat.Simple) == 0)
			{
				return Right.GetName((format & NameFormat.Qualified) != 0
					? format | NameFormat.Simple
					: format);
			}

			// With both Simple and Unquote the double dot is expanded, so "sales..orders" becomes
			// "sales.public.orders".
			if ((format & NameFormat.Qualified) != 0)
				return Left.GetName(format)
					+ "." + "public" + "."
					+ Right.GetName(format);

			// Simple without Unquote keeps only the right-hand part, as written in the source.
			return Right.GetName(format);
		}

		/// <inheritdoc cref="NzDoubleDotIdentifier"/>
		/// <inheritdoc cref="NzDoubleDotIdentifier" path="//members[@name=&quot;Left&quot;]/param" />
		/// <inheritdoc cref="NzDoubleDotIdentifier" path="//members[@name=&quot;DoubleDot&quot;]/param" />
		/// <inheritdoc cref="NzDoubleDotIdentifier" path="//members[@name=&quot;Right&quot;]/param" />
		/// <exception cref="System.ArgumentNullException">
		/// Is thrown when one or more arguments are null. All Ast nodes must have non-null child nodes, use <see cref="NzEmit.Identifier(string,string,StatementCommentGroup)"/>
		/// instead.
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal NzDoubleDotIdentifier(
			SqlSimpleName left, SqlOperator doubleDot, SqlSimpleName right)
				: this(MemberValidation(left, doubleDot, right) ? left : null, doubleDot, right, 0)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			SqlSimpleName left, SqlOperator doubleDot, SqlSimpleName right)
		{
			// Reports the first null member in declaration order, Left then DoubleDot then Right,
			// so only one name appears in the exception.
			string argumentNullMember = left == null
				? nameof(Left)
				: doubleDot == null
					? nameof(DoubleDot)
					: right == null
						? nameof(Right)
						: null;
			if (argumentNullMember != null)
				throw new ArgumentNullException(argumentNullMember,
				"NzDoubleDotIdentifier must not contain null members.");

			// Always true; the caller uses it inside a constructor initializer where a statement
			// cannot run, and a null argument has already thrown.
			return true;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzDoubleDotIdentifier(SqlSimpleName left, SqlOperator doubleDot, SqlSimpleName right, int __filler)
			: base(0)
		{
			// Touches the static token so the type is initialized before members are assigned.
			Nil __test = InitToken;

			Left = left;
			DoubleDot = doubleDot;
			Right = right;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		internal NzDoubleDotIdentifier(SqlSimpleName left, SqlOperator doubleDot, SqlSimpleName right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, doubleDot, right) ? left : null, doubleDot, right)
		{
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzDoubleDotIdentifier(ref LocationInfo locationInfo, SqlSimpleName left, SqlOperator doubleDot, SqlSimpleName right)
			: base(ref locationInfo, false)
		{
			Nil __test = InitToken;

			Left = left;
			DoubleDot = doubleDot;
			Right = right;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzDoubleDotIdentifier(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		    Nil __test = InitToken;
		}
		
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal NzDoubleDotIdentifier(Sequence<PlainAtom> text)
			: base(text)
		{
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected internal NzDoubleDotIdentifier(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected NzDoubleDotIdentifier(PlainAtom node)
			: base(node)
		{
		    Nil __test = InitToken;
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Constants.DoubleDotIdentifier; } }

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match the serializer's write order and the constructor parameter
			// order: Left, DoubleDot, Right.
			switch (index)
			{
				case 0: return slot.Fill(Left);
				case 1: return slot.Fill(DoubleDot);
				case 2: return slot.Fill(Right);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		static readonly Nil InitToken;

		static NodeFactory factory;
		
		/// <internalonly/>
		[ExcludeFromCodeCoverage]
		public static Factory<NzDoubleDotIdentifier, Builder> Factory
		{
			get
			{
				// Lazily created without locking; two threads may each build a factory, which is
				// harmless as the factory holds no state.
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public NzDoubleDotIdentifier Copy(SqlSimpleName left = null, SqlSimpleName right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// DoubleDot is always reused from this node; only the names can be replaced, and a
			// null argument keeps the current child.
			var copy = NzEmit.Instance.CreateDoubleDotIdentifier(left ?? Left, DoubleDot, right ?? Right);
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child passes through the replacer, including the operator, so the rebuilt node
			// may differ in any slot.
			return NzEmit.Instance.CreateDoubleDotIdentifier(ctx.Apply(Left), ctx.Apply(DoubleDot), ctx.Apply(Right));
		}

		static NzDoubleDotIdentifier()
		{
			InitToken = NzLanguageServices.InitToken;
		}

		private class NodeFactory : Factory<NzDoubleDotIdentifier, Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override NzDoubleDotIdentifier CreateErrorNode(ref LocationInfo location)
			{
				return new NzDoubleDotIdentifier(ref location);
			}
			[ExcludeFromCodeCoverage]
			protected override NzDoubleDotIdentifier CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new NzDoubleDotIdentifier(text);
			}
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(NzDoubleDotIdentifier node)
			{
				return new Builder(node);
			}
		}
		
		/// <inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return NzLanguageServices.Instance; } }
		
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<NzDoubleDotIdentifier>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(NzDoubleDotIdentifier node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject; changing one without the
				// other corrupts stored trees.
				ctx.Write(node.Left);
				ctx.Write(node.DoubleDot);
				ctx.Write(node.Right);
			}

			protected override NzDoubleDotIdentifier CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, which skips null checks, so deserialized nodes are
				// trusted to be complete.
				return new NzDoubleDotIdentifier((SqlSimpleName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlSimpleName)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Identifies this serializer in stored data; changing it makes previously serialized nodes
		/// unreadable.
		/// </summary>
		const long uniqueKey = 639276723820760598L;
		
		/// <summary>
		/// Creates NzDoubleDotIdentifier instances.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<NzDoubleDotIdentifier>
		{
			/// <summary>
			/// No member for the operator: the builder always lets the emitter produce the double
			/// dot.
			/// </summary>
			Member<SqlSimpleName> left;
			
			Member<SqlSimpleName> right;
			
			/// <summary>
			/// For internal use only.
			/// </summary>
			/// <param name="origin">For internal use only.</param>
			public Builder(NzDoubleDotIdentifier origin = null) : base(origin)
			{
				// A fresh builder starts empty; Build then fails for any member left unset.
				if (origin == null) return;

				left.Value = origin.Left;
				right.Value = origin.Right;
			}
			
			/// <internalonly/>
			public override int TypeId { get { return Constants.DoubleDotIdentifier; } }
			
			
			/// <inheritdoc cref="NzDoubleDotIdentifier" path="//members[@name=&quot;Left&quot;]/param" />
			/// <exception cref="ArgumentNullException">Thrown when assigning a null value.</exception>
			public SqlSimpleName Left
			{
				get { return left.Value; }
				set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
			}
			
			/// <summary>
			/// Gets the builder associated to the Left member
			/// </summary>
			/// <param name="factory">A builder factory used to create a new builder, in case the member has not yet one.</param>
			/// <exception cref="ArgumentNullException">Thrown when the specified factory is null.</exception>
			/// <exception cref="ArgumentException">Thrown when the AST associated to the builder's member has no builder.</exception>
			/// <exception cref="AstException">Thrown when the factory returns a null builder, or when the factory and the member result in a builder already being associated to this AST.</exception>
			/// <seealso cref="Left" />
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSimpleName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref left);
			}

			/// <summary>
			/// Sets the builder and its nested builders to be associated to the Left member.
			/// </summary>
			/// <exception cref="ArgumentNullException">Thrown when <paramref name="builder"/> is null.</exception>
			/// <exception cref="AstException">Thrown when the builder is already set to another AST.</exception>
			/// <seealso cref="Left" />
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlSimpleName
			{
				left.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// For internal use only.
			/// </summary>
			public MemberProxy<SqlSimpleName> GetLeftSlot()
			{
				return CreateMemberProxy(this, b => ref b.left);
			}
			
			/// <inheritdoc cref="NzDoubleDotIdentifier" path="//members[@name=&quot;Right&quot;]/param" />
			/// <exception cref="ArgumentNullException">Thrown when assigning a null value.</exception>
			public SqlSimpleName Right
			{
				get { return right.Value; }
				set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
			}
			
			/// <summary>
			/// Gets the builder associated to the Right member
			/// </summary>
			/// <param name="factory">A builder factory used to create a new builder, in case the member has not yet one.</param>
			/// <exception cref="ArgumentNullException">Thrown when the specified factory is null.</exception>
			/// <exception cref="ArgumentException">Thrown when the AST associated to the builder's member has no builder.</exception>
			/// <exception cref="AstException">Thrown when the factory returns a null builder, or when the factory and the member result in a builder already being associated to this AST.</exception>
			/// <seealso cref="Right" />
			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSimpleName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			/// <summary>
			/// Sets the builder and its nested builders to be associated to the Right member.
			/// </summary>
			/// <exception cref="ArgumentNullException">Thrown when <paramref name="builder"/> is null.</exception>
			/// <exception cref="AstException">Thrown when the builder is already set to another AST.</exception>
			/// <seealso cref="Right" />
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlSimpleName
			{
				right.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// For internal use only.
			/// </summary>
			public MemberProxy<SqlSimpleName> GetRightSlot()
			{
				return CreateMemberProxy(this, b => ref b.right);
			}

			/// <internalonly/>
			protected override NzDoubleDotIdentifier BuildImpl()
			{
				// When built from an existing node, unset members fall back to the original
				// through Copy instead of failing.
				if (Origin != null) return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					return NzEmit.Instance.DoubleDotIdentifier(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// Turns the emitter's null-argument error into an error naming the missing
					// builder member.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
