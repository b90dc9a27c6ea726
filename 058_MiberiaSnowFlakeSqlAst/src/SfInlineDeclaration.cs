/*
 * Defines the syntax node for an inline declaration: a keyword held in Let and a declaration item,
 * together with its factory, serializer and builder. The validating constructors check both
 * members for null and then chain to protected constructors that only assign them. The error
 * constructors leave the members unset. Slots, Copy, Replace, the serializer and the builder all
 * handle Let before Declaration, and they rebuild nodes through SfEmit.Instance, so a change to
 * one member has to be repeated on each of these paths.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public class SfInlineDeclaration : SqlStat, ISfCompound
	{
		public readonly SfKeyword Let;
		public readonly ISqlDeclarationItem Declaration;
		public const string NodeName = "InlineDeclaration";

		/// <summary>
		/// MemberValidation runs inside the constructor initializer because no statement can run
		/// before this(...). The ternary always yields let, since the check either returns true or
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]internal SfInlineDeclaration(Miberia.SnowFlake.Sql.Ast.SfKeyword let, ISqlDeclarationItem declaration): this(MemberValidation(let, declaration) ? let : default(Miberia.SnowFlake.Sql.Ast.SfKeyword), declaration, 0) {}
		[ExcludeFromCodeCoverage]private static bool MemberValidation(Miberia.SnowFlake.Sql.Ast.SfKeyword let, ISqlDeclarationItem declaration)
		{
			// Only the first null member is reported: if both are null, the exception names Let,
			// not Declaration.
			string argName = let == null ? "Let" : declaration == null ? "Declaration" : null;
			if (argName != null) { throw new System.ArgumentNullException(argName, $"{nameof(SfInlineDeclaration)} must not contain null members."); }
			return true;
		}
		/// <summary>
		/// The unused int parameter only separates this non-validating overload from the internal
		/// one with the same member types. The serializer calls it directly, so deserialized nodes
		/// skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]protected SfInlineDeclaration(Miberia.SnowFlake.Sql.Ast.SfKeyword let, ISqlDeclarationItem declaration, int __filler): base(0)
		{_ = InitToken;
			Let = let;
			Declaration = declaration;
		}
		
		[ExcludeFromCodeCoverage]internal SfInlineDeclaration(Miberia.SnowFlake.Sql.Ast.SfKeyword let, ISqlDeclarationItem declaration, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(let, declaration) ? let : default(Miberia.SnowFlake.Sql.Ast.SfKeyword), declaration) {}
		[ExcludeFromCodeCoverage]protected SfInlineDeclaration(ref LocationInfo locationInfo, Miberia.SnowFlake.Sql.Ast.SfKeyword let, ISqlDeclarationItem declaration): base(ref locationInfo, false)
		{_ = InitToken;
			Let = let;
			Declaration = declaration;
		}
		
		/// <summary>
		/// Error constructors pass the error flag to the base and leave Let and Declaration null,
		/// so those slots of an error node are filled with null.
		/// </summary>
		[ExcludeFromCodeCoverage]protected SfInlineDeclaration(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]protected internal SfInlineDeclaration(Sequence<PlainAtom> text) : base(text)
		{_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]protected internal SfInlineDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]protected SfInlineDeclaration(PlainAtom node): base(node)
		{_ = InitToken;
		}

		[ExcludeFromCodeCoverage]protected override int AstType
		{
			get { return SfConstants.InlineDeclaration; }
		}

		/// <summary>
		/// Index 0 is Let and index 1 is Declaration, matching SlotCount of 2; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Let);
				case 1: return slot.Fill(Declaration);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]private class NodeFactory : Factory<SfInlineDeclaration, Builder>
		{
			protected override SfInlineDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new SfInlineDeclaration(ref location);
			}
			protected override SfInlineDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfInlineDeclaration(text);
			}
			public override Builder CreateBuilder(SfInlineDeclaration node)
			{
				return new Builder(node);
			}
		}
		private static readonly Nil InitToken = SfLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Creates the NodeFactory on first access and reuses it afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]public static Factory<SfInlineDeclaration, Builder> Factory
		{
			get 
			{ 				return factory ?? (factory = new NodeFactory()); 
			}
		}
		
		/// <summary>
		/// A null declaration keeps the current one, and Let is always carried over unchanged.
		/// TrackCopy links the copy to this node through the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]public SfInlineDeclaration Copy(ISqlDeclarationItem declaration = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SfInlineDeclaration copy = SfEmit.Instance.CreateInlineDeclaration(Let, declaration ?? Declaration);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Applies the context to each child and builds a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]protected override Compound Replace(ReplacerContext ctx)
		{
			return SfEmit.Instance.CreateInlineDeclaration(ctx.Apply(Let), ctx.Apply(Declaration));
		}

		[ExcludeFromCodeCoverage]public override LanguageServices Services
		{
			get { return SfLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]internal class Serializer : CompoundSerializer<SfInlineDeclaration>
		{
			public override long Key
			{
				get {return uniqueKey;}
			}
			
			/// <summary>
			/// Let is written before Declaration, and CreateObject reads them back in that same
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(SfInlineDeclaration node, SerializerContext ctx)
			{
				ctx.Write(node.Let);
				ctx.Write(node.Declaration);
			
			}
			
			protected override SfInlineDeclaration CreateObject(SerializerContext ctx)
			{
				return new SfInlineDeclaration((SfKeyword)ctx.Read(), (ISqlDeclarationItem)ctx.Read(), 0);
			}
		}
		
		/// Builds new instances of SfInlineDeclaration.
		[ExcludeFromCodeCoverage]public class Builder : CompoundBuilder<SfInlineDeclaration>
		{
			/// <summary>
			/// The builder tracks no Let member; when there is an origin, Let comes from it through
			/// Copy.
			/// </summary>
			private Member<ISqlDeclarationItem> declaration;
	
			public Builder(SfInlineDeclaration origin = null): base(origin)
			{
				if (origin != null)
				{
					@declaration.Value = origin.Declaration;
				}
			}
	
			public override int TypeId
			{
				get { return SfConstants.InlineDeclaration; }
			}
			///
			/// The property <c>Declaration</c> gets and sets the value associated with the member <c>declaration</c>.
			///
			public ISqlDeclarationItem Declaration
			{
				get
				{
					return @declaration.Value; 
				}
				set
				{
					@declaration.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Declaration value can't be null."), this); 
				}
			}
			public TBuilder GetDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlDeclarationItem where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{return GetBuilder(factory, ref declaration);
			}
			public void SetDeclarationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlDeclarationItem
			{declaration.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlDeclarationItem> GetDeclarationSlot()
			{
				return CreateMemberProxy(this, x => ref x.@declaration);
			}
			/// <summary>
			/// With an origin, the node is copied with the current declaration, which keeps the
			/// origin's Let. Otherwise a new node is emitted with the collected Comments, and a
			/// null-argument failure becomes the builder's missing-member exception.
			/// </summary>
			protected override SfInlineDeclaration BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(@declaration.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SfEmit.Instance.InlineDeclaration(@declaration.GetValue(), Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		private const long uniqueKey = 639276724023045916L;
	}
}
