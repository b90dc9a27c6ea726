using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Sequence = Zenletia.Common.AST.Sequence;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	/// <summary>
	/// Syntax node for a DBPROPERTIES clause, holding the keyword and an argument list as its two
	/// children; GetSlot, the serializer and the builder all handle them in the same order, keyword
	/// first.
	/// </summary>
	[GrammarElement("DBPROPERTIES", true, false)]
	[Category("DDL Content", true, false)]
	public class SparkDatabaseProperties : SparkCompound
	{
		public readonly SparkKeyword DbProperties;
		public readonly SqlArgumentList ArgumentList;
		#region Constructors

		/// <summary>
		/// Validation runs inside the constructor chain, so a null member throws before any field
		/// is set; when it returns, the ternary always picks dbProperties, and the extra 0 selects
		/// the protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList) : this(MemberValidation(dbProperties, argumentList) ? dbProperties : default(SparkKeyword), argumentList, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkKeyword dbProperties, SqlArgumentList argumentList)
		{
			// The parameter name in each exception reports which member was null.
			if (dbProperties == null) throw new ArgumentNullException("DbProperties", "SparkDatabaseProperties must not contain null members.");
			if (argumentList == null) throw new ArgumentNullException("ArgumentList", "SparkDatabaseProperties must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler argument only tells this overload apart from the validating one; the
		/// serializer's CreateObject calls it directly, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList, int __filler) : base(0)
		{
			DbProperties = dbProperties;
			ArgumentList = argumentList;
		}


		/// <summary>
		/// Same validate-then-forward pattern, but it also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkDatabaseProperties(SparkKeyword dbProperties, SqlArgumentList argumentList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dbProperties, argumentList) ? dbProperties : default(SparkKeyword), argumentList)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkDatabaseProperties(ref LocationInfo locationInfo, SparkKeyword dbProperties, SqlArgumentList argumentList) : base(ref locationInfo, false)
		{
			DbProperties = dbProperties;
			ArgumentList = argumentList;
		}


		/// <summary>
		/// Error-node constructors leave both members null; the factory creates error nodes through
		/// the location and text overloads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDatabaseProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkDatabaseProperties(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkDatabaseProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkDatabaseProperties(PlainAtom node) : base(node)
		{
		}
		#endregion


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.DatabaseProperties; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow field order, 0 for the keyword and 1 for the argument list, and
			// match SlotCount of 2; any other index throws.
			switch(index)
			{
				case 0:
					return slot.Fill(DbProperties);
				case 1:
					return slot.Fill(ArgumentList);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		public const string NodeName = "DatabaseProperties";
		private static Factory1146 factory;
		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 638421378753969900L;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkDatabaseProperties, Builder> Factory
		{
			get
			{
				// The factory is created on first access and reused after that.
				return factory ?? (factory = new Factory1146());
			}
		}

		#region SyntacticFactoryMethods

		/// <summary>
		/// Only the argument list can be swapped; the keyword always comes from this node, and a
		/// null argument keeps the current list, so Copy() with no arguments clones the node as it
		/// is.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public SparkDatabaseProperties Copy(SqlArgumentList argumentList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SparkEmit.Instance.CreateDatabaseProperties(DbProperties, argumentList ?? ArgumentList);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

		/// <summary>
		/// Both children pass through the replacer context and the node is rebuilt from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		 => SparkEmit.Instance.CreateDatabaseProperties(ctx.Apply(DbProperties), ctx.Apply(ArgumentList));

		[ExcludeFromCodeCoverage]
		private class Factory1146 : Factory<SparkDatabaseProperties, Builder>
		{
			protected override SparkDatabaseProperties CreateErrorNode(ref LocationInfo location)
			{
				return new SparkDatabaseProperties(ref location);
			}

			protected override SparkDatabaseProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkDatabaseProperties(text);
			}

			public override Builder CreateBuilder(SparkDatabaseProperties node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SparkDatabaseProperties>
		{
			public override long Key => SparkDatabaseProperties.uniqueKey;
			/// <summary>
			/// The write order must match the read order in CreateObject, keyword first and then
			/// argument list, or the casts on read will fail.
			/// </summary>
			protected override void WriteChildren(SparkDatabaseProperties node, SerializerContext ctx)
			{
				ctx.Write(node.DbProperties);
				ctx.Write(node.ArgumentList);
			}

			protected override SparkDatabaseProperties CreateObject(SerializerContext ctx)
			{
				return new SparkDatabaseProperties((SparkKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
			}
		}
		#endregion

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkDatabaseProperties>
		{
			/// <summary>
			/// Only the argument list is a builder member; the keyword is never set here and comes
			/// from Origin or from SparkEmit at build time.
			/// </summary>
			public Builder(SparkDatabaseProperties origin = null) : base(origin)
			{
				if (origin != null)
				{
					argumentList.Value = origin.ArgumentList;
				}
			}

			public override int TypeId => SparkConstants.DatabaseProperties;
			private Member<SqlArgumentList> argumentList;
			public SqlArgumentList ArgumentList
			{
				get { return argumentList.Value; }
				// Null is rejected at assignment, so a missing list shows up here rather than at
				// build time.
				set { argumentList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this); }
			}

			public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlArgumentList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref argumentList);

			public SqlArgumentList.Builder GetArgumentListBuilder()
				=> GetArgumentListBuilder(SqlArgumentList.Factory);

			public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlArgumentList
				=> argumentList.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the field by reference, so writes through it change this builder's
			/// member.
			/// </summary>
			public MemberProxy<SqlArgumentList> GetArgumentListSlot()
				=> CreateMemberProxy<Builder, SqlArgumentList>(this, _ => ref _.argumentList);

			[ExcludeFromCodeCoverage]
			protected override SparkDatabaseProperties BuildImpl()
			{
				// With an origin, a nested builder's output wins over the stored value; for
				// example, after GetArgumentListBuilder() is called, the list it builds replaces
				// origin.ArgumentList in the copy.
				if (Origin != null)
					return Origin.Copy(argumentList.Builder?.Build() ?? argumentList.Value, CopyTrackerToken);
				
				try
				{
					// Without an origin, a fresh node is created with the builder's comments, and
					// a null member becomes a missing-member error.
					return SparkEmit.Instance.DatabaseProperties(argumentList.Builder?.Build() ?? argumentList.Value, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
