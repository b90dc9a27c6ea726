/*
 * Wraps a single top-level script element as a Snowflake sentence node with one child, Statement.
 * The public constructors reject a null statement before chaining to protected ones that store it,
 * while the serializer rebuilds nodes through the unchecked overload. Copy, Replace and the nested
 * Builder all produce new nodes through SfEmit. Slot index 0 is the only child, and Replace and
 * the serializer both walk it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfQuery : SfSentence
	{
		public readonly IScriptTopLevelElement Statement;

		public const string NodeName = "Query";

		private static NodeFactory factory;
		private const long uniqueKey = 639276724023063665L;

		#region Constructors

		/// <summary>
		/// MemberValidation runs inside the initializer argument. It throws an
		/// ArgumentNullException naming "Statement" when the statement is null, and otherwise
		/// returns true so the statement is passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfQuery(IScriptTopLevelElement statement)
			: this(MemberValidation(statement) ? statement : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(IScriptTopLevelElement statement)
		{
			string name = statement == null ? "Statement" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "SfQuery must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the statement without a null check; the int parameter only makes the signature
		/// distinct, and the serializer relies on this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfQuery(IScriptTopLevelElement statement, int __filler) : base(0)
		{
			this.Statement = statement;
		}

		[ExcludeFromCodeCoverage]
		internal SfQuery(IScriptTopLevelElement statement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(statement) ? statement : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfQuery(ref LocationInfo locationInfo, IScriptTopLevelElement statement) : base(ref locationInfo, false)
		{
			this.Statement = statement;
		}

		/// <summary>
		/// The overloads from here on leave Statement null; the factory uses the location and text
		/// forms to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfQuery(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfQuery(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Node Properties

		[ExcludeFromCodeCoverage]
		protected override int AstType => SfConstants.Query;

		/// <summary>
		/// Index 0 is the statement, cast to ICompound to fill the slot; SlotCount is 1, and any
		/// other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) =>
			index switch
			{
				0 => slot.Fill((ICompound) this.Statement),
				_ => throw new ArgumentException("Index out of bounds")
			};

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfQuery, Builder>
		{
			protected override SfQuery CreateErrorNode(ref LocationInfo location)
			{
				return new SfQuery(ref location);
			}

			protected override SfQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfQuery(text);
			}

			public override Builder CreateBuilder(SfQuery node)
			{
				return new Builder(node);
			}
		} 

		[ExcludeFromCodeCoverage]
		public static Factory<SfQuery, Builder> Factory =>
			factory ?? (factory = new NodeFactory());

		#endregion

		#region Clone method

		/// <summary>
		/// Passing null keeps the current statement, so calling Copy with no arguments gives a new
		/// node holding the same statement, registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfQuery Copy(
			IScriptTopLevelElement statement = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SfEmit.Instance.CreateQuery(statement ?? this.Statement);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		#endregion

		#region ReplaceChild method

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateQuery(
				ctx.Apply(this.Statement));
		}

		#endregion

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfQuery>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SfQuery node, SerializerContext ctx)
			{
				ctx.Write(node.Statement);
			}

			/// <summary>
			/// Reads back exactly the one child that WriteChildren wrote, and does not reject null.
			/// </summary>
			protected override SfQuery CreateObject(SerializerContext ctx)
			{
				var scStatement = (IScriptTopLevelElement) ctx.Read();
				return new SfQuery(scStatement, 0);
			}
		}

		#endregion

		#region Builder

		/// <summary>
		/// Mutable counterpart of SfQuery; its constructor seeds Statement from origin so that an
		/// unchanged builder reproduces the same statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfQuery>
		{
			private Member<IScriptTopLevelElement> statement;

			public Builder(SfQuery origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.statement.Value = origin.Statement;
				}
			}

			public override int TypeId => SfConstants.Query;

			public IScriptTopLevelElement Statement
			{
				get => statement.Value;
				set => statement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null."), this);
			}

			public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, IScriptTopLevelElement 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref statement);
			}

			public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IScriptTopLevelElement
			{
				statement.SetBuilder(builder, this);
			}

			public MemberProxy<IScriptTopLevelElement> GetStatementSlot()
			{
				return CreateMemberProxy(this, static b => ref b.statement);
			}

			/// <summary>
			/// With an origin, it returns a copy holding the builder's statement. Otherwise it asks
			/// SfEmit for a new query, passing no comments, and turns an ArgumentNullException into
			/// the missing-member exception.
			/// </summary>
			protected override SfQuery BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(statement.GetValue(), CopyTrackerToken);
				}

				try
				{
					return SfEmit.Instance.Query(statement.GetValue());
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}

	#endregion
}
