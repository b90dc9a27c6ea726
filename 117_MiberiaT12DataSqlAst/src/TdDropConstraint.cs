/*
 * Holds a parsed statement made of a Drop keyword, a Constraint keyword and an Ident name as an
 * immutable syntax tree node. The internal constructors check every child for null, then chain to
 * protected constructors that only store fields; the error-node constructors store no children.
 * GetSlot, Replace and the nested Serializer all handle the children in the same order. Copy and
 * the Builder let a caller change only Ident.
 */
#pragma warning disable

using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Reports ElementKind.DropConstraint and the category CONSTRAINT, and uses
	/// TdConstants.DropConstraint both as its AstType and as its builder TypeId.
	/// </summary>
	public class TdDropConstraint : Miberia.AnsiSql.AST.SqlDataDefinitionLanguage, IT12DataAst
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Constraint;
		public readonly SqlName Ident;

		public const string NodeName = "DropConstraint";

		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624012612L;

		public string CodeUnitCategory => "CONSTRAINT";

		public Miberia.AnsiSql.AST.ElementKind GetElementKind()
		{
			return ElementKind.DropConstraint;
		}

		/// <summary>
		/// Reads TdLanguageServices.InitToken when this type is first initialized, so
		/// TdLanguageServices is initialized before any TdDropConstraint exists.
		/// </summary>
		static TdDropConstraint()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		/// <summary>
		/// Validation runs inside the chained constructor's argument list, so a null child throws
		/// before any field is assigned. MemberValidation either returns true or throws, so drop is
		/// passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdDropConstraint(SqlKeyword drop, SqlKeyword constraint, SqlName ident)
			: this(MemberValidation(drop, constraint, ident) ? drop : null, constraint, ident, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, SqlKeyword constraint, SqlName ident)
		{
			// Names only the first null child, checked in the order Drop, Constraint, Ident; for
			// example, with constraint and ident both null, the exception names Constraint.
			string missing = drop is null ? "Drop" : constraint is null ? "Constraint" : ident is null ? "Ident" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdDropConstraint must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// __filler only tells this overload apart from the validating one. Nothing here checks for
		/// null, and this is the overload the Serializer uses to rebuild a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropConstraint(SqlKeyword drop, SqlKeyword constraint, SqlName ident, int __filler) : base(0)
		{
			_ = InitToken;
			Drop = drop;
			Constraint = constraint;
			Ident = ident;
		}

		[ExcludeFromCodeCoverage]
		internal TdDropConstraint(SqlKeyword drop, SqlKeyword constraint, SqlName ident, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, constraint, ident) ? drop : null, constraint, ident)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdDropConstraint(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword constraint, SqlName ident)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Drop = drop;
			Constraint = constraint;
			Ident = ident;
		}

		/// <summary>
		/// This constructor and the three below assign none of Drop, Constraint or Ident, so those
		/// fields stay null on nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdDropConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdDropConstraint(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdDropConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdDropConstraint(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DropConstraint;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 0 to 2 are Drop, Constraint and Ident, matching SlotCount of 3; any other
			// index throws ArgumentException. Keywords fill a slot as Atom, the name as ICompound.
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Drop);
				case 1:
					return slot.Fill((Atom)Constraint);
				case 2:
					return slot.Fill((ICompound)Ident);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdDropConstraint, Builder> Factory
		{
			// Creates the NodeFactory on first access and returns that same instance afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Keeps Drop and Constraint and uses the given ident, falling back to the current Ident
		/// when null is passed. The new node comes from TdEmit and is linked to this one through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdDropConstraint Copy(SqlName ident = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdDropConstraint copy = TdEmit.Instance.CreateDropConstraint(Drop, Constraint, ident ?? Ident);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each of the three children through the replacer context and builds a fresh
			// node from the results.
			return TdEmit.Instance.CreateDropConstraint(
				ctx.Apply<SqlKeyword>(Drop),
				ctx.Apply<SqlKeyword>(Constraint),
				ctx.Apply<SqlName>(Ident));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdDropConstraint, Builder>
		{
			protected override TdDropConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TdDropConstraint(ref location);
			}

			protected override TdDropConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdDropConstraint(text);
			}

			public override Builder CreateBuilder(TdDropConstraint node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdDropConstraint>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// WriteChildren writes the children in the order Drop, Constraint, Ident, and
			/// CreateObject reads them back in that same order, so the two must change together.
			/// </summary>
			protected override void WriteChildren(TdDropConstraint node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Drop);
				ctx.Write<SqlKeyword>(node.Constraint);
				ctx.Write<SqlName>(node.Ident);
			}

			protected override TdDropConstraint CreateObject(SerializerContext ctx)
			{
				return new TdDropConstraint((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdDropConstraint>
		{
			private BaseBuilder.Member<SqlName> ident;

			public Builder(TdDropConstraint origin = null) : base(origin)
			{
				if (origin is not null)
				{
					ident.Value = origin.Ident;
				}
			}

			public override int TypeId => TdConstants.DropConstraint;

			public SqlName Ident
			{
				get { return ident.Value; }
				set { ident.SetValue(value ?? throw new ArgumentNullException("value", "Ident value can't be null."), this); }
			}

			public TBuilder GetIdentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref ident);
			}

			public void SetIdentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				ident.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetIdentSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.ident);
			}

			/// <summary>
			/// With an origin node, the build copies it using the builder's Ident. Otherwise it
			/// creates a node from Ident and Comments through TdEmit and rethrows an
			/// ArgumentNullException as the builder's missing-member exception.
			/// </summary>
			protected override TdDropConstraint BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(ident.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.DropConstraint(ident.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

#pragma warning restore
