/*
 * Holds one immutable DB2 syntax-tree node with three children: a keyword, a type name and a
 * nested view definition. The children are exposed in the fixed order Of, TypeName,
 * ViewDefinition, and that same order is used for traversal slots, for serialization and for
 * rebuilding through Db2Emit in Copy and Replace. Error nodes come from the location or text
 * constructors, reached through NodeFactory. The nested Builder edits only TypeName and
 * ViewDefinition. Building from an origin goes through Copy; building without one calls
 * Db2Emit.OfTypeViewDefinition.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
    public class Db2OfTypeViewDefinition : SqlViewSpecification, IDb2Ast, IAst, IVisitable<IAst>, ILocatable 
	{
		/// <summary>
		/// Neither Copy nor Builder can change this keyword; Copy passes the current instance's Of
		/// to the new node.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Of;
		public readonly Miberia.AnsiSql.AST.SqlName TypeName;
		public readonly Miberia.DB2.Sql.Ast.Db2ViewDefinition ViewDefinition;

		public const string NodeName = "OfTypeViewDefinition";

		static readonly Nil InitToken;
		/// <summary>
		/// Serializer.Key returns this value as the key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723740259399;

		static Db2OfTypeViewDefinition()
		{
			// Reading a static field of Db2LanguageServices here makes that class initialize no
			// later than this type does.
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal Db2OfTypeViewDefinition(Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName typeName, Miberia.DB2.Sql.Ast.Db2ViewDefinition viewDefinition) : this(MemberValidation(of, typeName, viewDefinition) ? of : null, typeName, viewDefinition, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName typeName, Miberia.DB2.Sql.Ast.Db2ViewDefinition viewDefinition) {
			// Only the first null member is reported, checked in declaration order; for example,
			// with of set and typeName null, the exception names "TypeName" even if viewDefinition
			// is also null.
			var missing = of is null ? nameof(Of) : typeName is null ? nameof(TypeName) : viewDefinition is null ? nameof(ViewDefinition) : null;
			if (missing is not null)
				throw new System.ArgumentNullException(missing, "Db2OfTypeViewDefinition must not contain null members.");
			return true;
		}
        [ExcludeFromCodeCoverage]
        protected Db2OfTypeViewDefinition(Miberia.AnsiSql.AST.SqlKeyword of, Miberia.AnsiSql.AST.SqlName typeName, Miberia.DB2.Sql.Ast.Db2ViewDefinition viewDefinition, int __filler) : base(0)
        {
            _ = InitToken;
			Of = of;
			TypeName = typeName;
			ViewDefinition = viewDefinition;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2OfTypeViewDefinition, Db2OfTypeViewDefinition.Builder> {
			/// <summary>
			/// This error node keeps only a location; its three children stay null.
			/// </summary>
			protected override Db2OfTypeViewDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new Db2OfTypeViewDefinition(
					ref location
				);
			}
			protected override Db2OfTypeViewDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2OfTypeViewDefinition(
					text
				);
			}

			public override Db2OfTypeViewDefinition.Builder CreateBuilder(Db2OfTypeViewDefinition node)
			{
				return new Db2OfTypeViewDefinition.Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2OfTypeViewDefinition, Db2OfTypeViewDefinition.Builder> Factory
		{
			// The factory is created on first access and reused after that.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer :
			CompoundSerializer<Db2OfTypeViewDefinition>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match the read order in CreateObject, because each ctx.Read()
			/// is cast positionally to the next member's type.
			/// </summary>
			protected override void WriteChildren(Db2OfTypeViewDefinition node, SerializerContext ctx) {
				ctx.Write(node.Of);
				ctx.Write(node.TypeName);
				ctx.Write(node.ViewDefinition);
			}
			protected override Db2OfTypeViewDefinition CreateObject(SerializerContext ctx) =>
				new Db2OfTypeViewDefinition(
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlName)ctx.Read(),
					(Miberia.DB2.Sql.Ast.Db2ViewDefinition)ctx.Read(),
					0
				);
		}

		[ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.OfTypeViewDefinition; } }

		[ExcludeFromCodeCoverage]
		public Db2OfTypeViewDefinition Copy(Miberia.AnsiSql.AST.SqlName typeName = null, Miberia.DB2.Sql.Ast.Db2ViewDefinition viewDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateOfTypeViewDefinition(
				Of,
				typeName ?? TypeName,
				viewDefinition ?? ViewDefinition
			);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow declaration order; any index outside 0 to 2 throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Of);
				case 1: return slot.Fill(TypeName);
				case 2: return slot.Fill(ViewDefinition);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => Db2Emit.Instance.CreateOfTypeViewDefinition(
				ctx.Apply(Of),
				ctx.Apply(TypeName),
				ctx.Apply(ViewDefinition)
			);
			[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return Db2LanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		protected Db2OfTypeViewDefinition(
			ref LocationInfo locationInfo,
			Miberia.AnsiSql.AST.SqlKeyword of,
			Miberia.AnsiSql.AST.SqlName typeName,
			Miberia.DB2.Sql.Ast.Db2ViewDefinition viewDefinition
		) : base(ref locationInfo, isError: false
)
		{
            _ = InitToken;
			Of = of;
			TypeName = typeName;
			ViewDefinition = viewDefinition;
		}[ExcludeFromCodeCoverage]
		protected Db2OfTypeViewDefinition(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
            _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2OfTypeViewDefinition(Sequence<PlainAtom> text)
			: base(text)
		{
            _ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal Db2OfTypeViewDefinition(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
            _ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected Db2OfTypeViewDefinition(PlainAtom node)
			: base(node)
		{
            _ = InitToken;
		}[ExcludeFromCodeCoverage]
		internal Db2OfTypeViewDefinition(
			Miberia.AnsiSql.AST.SqlKeyword of,
			Miberia.AnsiSql.AST.SqlName typeName,
			Miberia.DB2.Sql.Ast.Db2ViewDefinition viewDefinition, 
			ref LocationInfo locationInfo 
		) : this(ref locationInfo, MemberValidation(of, typeName, viewDefinition) ? of : null, typeName, viewDefinition)
		{
		}
    [ExcludeFromCodeCoverage]
    public class Builder :
        CompoundBuilder<Db2OfTypeViewDefinition>
    {
        Member<Miberia.AnsiSql.AST.SqlName>
          typeName;
Member<Miberia.DB2.Sql.Ast.Db2ViewDefinition>
          viewDefinition;
        public Builder(Db2OfTypeViewDefinition origin = null) : base(origin)
        {
            // With an origin, both editable members start as the origin's children; without one,
            // they stay unset until assigned.
            if (origin != null)
            {
typeName.Value = origin.TypeName;
viewDefinition.Value = origin.ViewDefinition;
            }
        }
	    [ExcludeFromCodeCoverage]
        override public int TypeId { get { return Db2Constants.OfTypeViewDefinition; } }

	    [ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlName TypeName
        {
            get { return typeName.Value; }
            set 
            {
                // The setter rejects null with ArgumentNullException, so the value stays non-null
                // once assigned.
                typeName.SetValue(value ?? throw new System.ArgumentNullException("value", "TypeName value can't be null."), this); 
            }
        }
	    [ExcludeFromCodeCoverage]
        public TBuilder GetTypeNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> 
        { 
            return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref typeName); 
        }
	    [ExcludeFromCodeCoverage]
        public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlName
        {
            typeName.SetBuilder(builder, this);
        }
	    [ExcludeFromCodeCoverage]
        public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTypeNameSlot()
        {
            // The static lambda returns a reference to the builder's own field, so the proxy reads
            // and writes typeName in place.
            return CreateMemberProxy(this, static builder =>  ref builder.typeName);
        }
	    [ExcludeFromCodeCoverage]
        public Miberia.DB2.Sql.Ast.Db2ViewDefinition ViewDefinition
        {
            get { return viewDefinition.Value; }
            set 
            {
                // Null is rejected here in the same way as in the TypeName setter.
                viewDefinition.SetValue(value ?? throw new System.ArgumentNullException("value", "ViewDefinition value can't be null."), this); 
            }
        }
	    [ExcludeFromCodeCoverage]
        public TBuilder GetViewDefinitionBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.DB2.Sql.Ast.Db2ViewDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> 
        { 
            return GetBuilder<Miberia.DB2.Sql.Ast.Db2ViewDefinition, TNode, TBuilder>(factory, ref viewDefinition); 
        }
	    [ExcludeFromCodeCoverage]
        public void SetViewDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.DB2.Sql.Ast.Db2ViewDefinition
        {
            viewDefinition.SetBuilder(builder, this);
        }
	    [ExcludeFromCodeCoverage]
        public MemberProxy<Miberia.DB2.Sql.Ast.Db2ViewDefinition> GetViewDefinitionSlot()
        {
            // The proxy works the same way as GetTypeNameSlot, reaching viewDefinition through a
            // ref-returning lambda.
            return CreateMemberProxy(this, static builder =>  ref builder.viewDefinition);
        }
        [ExcludeFromCodeCoverage]
        protected override Db2OfTypeViewDefinition BuildImpl()
        {
            // With an origin, a null from GetValue makes Copy keep the origin's child, and
            // CopyTrackerToken records that the result was copied from Origin.
            if (Origin is not null)
                return Origin.Copy(
                    typeName.GetValue(),
                    viewDefinition.GetValue(),
                    CopyTrackerToken
                );
            try
            {
                // Without an origin, the builder's Comments are passed to the new node along with
                // the two members.
                return Db2Emit.Instance.OfTypeViewDefinition(
                    typeName.GetValue(),
                    viewDefinition.GetValue(),
                    Comments
                );
            }
            catch (System.ArgumentNullException exception)
            {
                // An ArgumentNullException raised while emitting is converted by
                // GetMissingMemberException before it is rethrown.
                throw GetMissingMemberException(exception);
            }
        }
    }
	}//end Db2OfTypeViewDefinition
}
