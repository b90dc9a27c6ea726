/*
 * Models an Oracle-script create statement whose body is wrapped, as a compound node with two
 * children: the Oracle declaration and the wrapped body. Name, element kind and grammar element
 * are all delegated to the declaration, while the node reports itself as out of scope and excluded
 * from lineage. Nodes come from OrasEmit.Instance; the nested serializer writes and reads the two
 * children in a fixed order, and the Builder either copies its origin with edited members or emits
 * a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Script.Ast
{
	  /// <summary>
	  /// Models a create statement whose body is wrapped.
	  /// </summary>
	  public class OrasCreateWrappedElement : OrasStat, ISqlTopLevelObject, ISqlOutOfScopeTopLevelCodeUnit, IDynamicGrammarElement, SnowFlake.Common.Script.Ast.IScriptTopLevelElement
	  {
		public const string NodeName = "CreateWrappedElement";
  
		/// <summary>
		/// Slot 0; the validating constructors require it, and the error constructors leave it
		/// unset.
		/// </summary>
		public readonly OraCreateWrappedElement Declaration;
  
		/// <summary>
		/// Slot 1; follows the same null rules as Declaration.
		/// </summary>
		public readonly OrasWrappedBody WrappedBody;
		  
		private static NodeFactory factory;
		  
		private const long uniqueKey = 639276724017933473L;
  
		  /// <summary>
		  /// Constant answers for the code-unit interfaces: every wrapped create statement is
		  /// reported as an out-of-scope unit and excluded from lineage.
		  /// </summary>
		  public string CodeUnitCategory => "OUT OF SCOPE";

		  public bool ExcludeFromLineage => true;

		  /// <summary>
		  /// These three lookups read Declaration directly, so they need a node whose Declaration
		  /// is set.
		  /// </summary>
		  public string GetGrammarElement(IElementsContext elementsContext) => Declaration.GetPartialGrammarElement(elementsContext);

		  public ElementKind GetElementKind() => Declaration.GetElementKind();

		  public ISqlName GetName() => Declaration.Name;

		  [ExcludeFromCodeCoverage]
	  internal OrasCreateWrappedElement(OraCreateWrappedElement declaration, OrasWrappedBody wrappedBody)
		  : this(MemberValidation(declaration, wrappedBody) ? declaration : default, wrappedBody, 0) { }
  
	  [ExcludeFromCodeCoverage]
	  private static bool MemberValidation(OraCreateWrappedElement declaration, OrasWrappedBody wrappedBody)
	  {
		// Declaration is checked first, so when both arguments are null the exception names
		// Declaration.
		if (declaration == null)
		{
			throw new ArgumentNullException(nameof(Declaration), "OrasCreateWrappedElement must not contain null members.");
		}

		if (wrappedBody == null)
		{
			throw new ArgumentNullException(nameof(WrappedBody), "OrasCreateWrappedElement must not contain null members.");
		}
		return true;
	  }
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCreateWrappedElement(OraCreateWrappedElement declaration, OrasWrappedBody wrappedBody, int __filler)
		  : base(0) 
	  {
		Declaration = declaration;
		WrappedBody = wrappedBody;
	}
  
	  [ExcludeFromCodeCoverage]
	  internal OrasCreateWrappedElement(OraCreateWrappedElement declaration, OrasWrappedBody wrappedBody, ref LocationInfo locationInfo)
		  : this(ref locationInfo, MemberValidation(declaration, wrappedBody) ? declaration : default, wrappedBody)  {}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCreateWrappedElement(ref LocationInfo locationInfo, OraCreateWrappedElement declaration, OrasWrappedBody wrappedBody)
		  : base(ref locationInfo, false)
	  {
		Declaration = declaration;
		WrappedBody = wrappedBody;
	  }
  
	  /// <summary>
	  /// Error-node path: the children stay unset and isError goes to the base; the location-only
	  /// and text overloads below are the ones the factory uses for error nodes.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  protected OrasCreateWrappedElement(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError) {}
  
	  [ExcludeFromCodeCoverage]
	  protected internal OrasCreateWrappedElement(Sequence<PlainAtom> text)
		: base(text){}
  
	  [ExcludeFromCodeCoverage]
	  protected internal OrasCreateWrappedElement(ref LocationInfo locationInfo)
		: base(ref locationInfo, true){}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCreateWrappedElement(PlainAtom node)
		: base(node){}

	  [ExcludeFromCodeCoverage]
	  protected override int AstType
	  {
		get { return OrasConstants.CreateWrappedElement; }
	  }
  
	  [ExcludeFromCodeCoverage]
	  protected override int GetSlot(int index, ref Slot slot)
	  {
		// Index 0 is Declaration and 1 is WrappedBody, matching SlotCount of 2; any other index
		// throws ArgumentException.
		switch (index)
		{
		  case 0: return slot.Fill(Declaration);
	  
		  case 1: return slot.Fill(WrappedBody);
	  
		default: throw new ArgumentException("Index out of bounds");
	 }
	}
  
	  [ExcludeFromCodeCoverage]
	  protected override int SlotCount { get { return 2; } }
  
	  /// <summary>
	  /// The factory that allows for OrasCreateWrappedElement creation.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  public static Factory<OrasCreateWrappedElement, Builder> Factory
	  {
		get
		{
		  // Created on first access and reused afterward.
		  if (factory == null)
		  {
			factory = new NodeFactory();
		  }
		  return factory;
		}
	  }

	  [ExcludeFromCodeCoverage]
	  public OrasCreateWrappedElement Copy(OraCreateWrappedElement declaration = default, OrasWrappedBody wrappedBody = default, ICopyTrackerTokenSource trackerTokenSource = default)
	  {
		// A null argument keeps this node's current child, so Copy() with no arguments passes this
		// node's own Declaration and WrappedBody, and Copy(declaration: d) replaces only the
		// declaration; the result then goes to TrackCopy with the token source.
		OrasCreateWrappedElement copy = OrasEmit.Instance.CreateCreateWrappedElement(declaration ?? Declaration, wrappedBody ?? WrappedBody);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	  }
  
	  [ExcludeFromCodeCoverage]
	  protected override Compound Replace(ReplacerContext ctx)
	  {
		// Each child passes through the replacer context before a new node is emitted.
		return OrasEmit.Instance.CreateCreateWrappedElement(ctx.Apply<OraCreateWrappedElement>(Declaration), ctx.Apply<OrasWrappedBody>(WrappedBody));
	  }
  
	  [ExcludeFromCodeCoverage]
	  private class NodeFactory : Factory<OrasCreateWrappedElement, Builder>
	  {
		protected override OrasCreateWrappedElement CreateErrorNode(ref LocationInfo location) { return new OrasCreateWrappedElement(ref location); }
  
		protected override OrasCreateWrappedElement CreateErrorNode(Sequence<PlainAtom> text) { return new OrasCreateWrappedElement(text); }
  
		public override Builder CreateBuilder(OrasCreateWrappedElement node) { return new Builder(node); }
	  }
	  /// <summary>
	  /// The Serializer for OrasCreateWrappedElement.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  [Export(typeof(ISerializerDelegate))]
	  internal class Serializer : CompoundSerializer<OrasCreateWrappedElement>
	  {
		public override long Key => uniqueKey;
  
		protected override void WriteChildren(OrasCreateWrappedElement node,SerializerContext ctx)
		{
		  // Declaration is written before WrappedBody; CreateObject reads them in that same order
		  // and calls the unchecked filler constructor.
		  ctx.Write(node.Declaration);
		  ctx.Write(node.WrappedBody);
		}
		protected override OrasCreateWrappedElement CreateObject(SerializerContext ctx)
		{
		  return new OrasCreateWrappedElement((OraCreateWrappedElement)ctx.Read(),(OrasWrappedBody)ctx.Read(),0);
		}
	  }
	  /// <summary>
	  /// The builder for OrasCreateWrappedElement that allows for node editing and replacing.
	  /// </summary>
	  [ExcludeFromCodeCoverage]
	  public class Builder : CompoundBuilder<OrasCreateWrappedElement>
	  {
		/// <summary>
		/// Each member holds either a plain value or a child builder.
		/// </summary>
		private BaseBuilder.Member<OraCreateWrappedElement> declaration;
		private BaseBuilder.Member<OrasWrappedBody> wrappedBody;

		/// <summary>
		/// Initializes a new instance of the <see cref="OrasCreateWrappedElement.Builder"/> class.
		/// </summary>
		public Builder(OrasCreateWrappedElement origin = default) : base(origin)
		{
		 // Seeded from the origin so that members left untouched still hold the original children.
		 if (origin != null)
		 {
			declaration.Value = origin.Declaration;
			wrappedBody.Value = origin.WrappedBody;
		 }
		}
		public override int TypeId { get { return OrasConstants.CreateWrappedElement; } }
 
		/// <summary>
		/// A generalized type reference to a node.
		/// </summary>
		public OraCreateWrappedElement Declaration
		{
		  get { return declaration.Value; }
		  // Null is rejected at assignment, before it reaches the member.
		  set { declaration.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Declaration value can't be null."), this); }
		}
		public TBuilder GetDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : OraCreateWrappedElement
			=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraCreateWrappedElement, TNode, TBuilder>(factory, ref declaration);
 
		public void SetDeclarationBuilder<TNode>(IAstBuilder<TNode> builder)
	  where TNode : OraCreateWrappedElement
		  => declaration.SetBuilder((IAstBuilder<OraCreateWrappedElement>)builder, this);
		public MemberProxy<OraCreateWrappedElement> GetDeclarationSlot()
		=> CreateMemberProxy<Builder, OraCreateWrappedElement>(this, builder => ref builder.declaration);
		/// <summary>
		/// A generalized type reference to a node.
		/// </summary>
		public OrasWrappedBody WrappedBody
		{
		  get { return wrappedBody.Value; }
		  // Null is rejected at assignment, before it reaches the member.
		  set { wrappedBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "WrappedBody value can't be null."), this); }
		}
		public TBuilder GetWrappedBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			where TNode : OrasWrappedBody
			=> ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasWrappedBody, TNode, TBuilder>(factory, ref wrappedBody);
		/// <summary>
		/// Convenience overload that creates the body builder through OrasWrappedBody.Factory.
		/// </summary>
		public OrasWrappedBody.Builder GetWrappedBodyBuilder()
			=> GetWrappedBodyBuilder<OrasWrappedBody, OrasWrappedBody.Builder>(OrasWrappedBody.Factory);
 
		public void SetWrappedBodyBuilder<TNode>(IAstBuilder<TNode> builder)
	  where TNode : OrasWrappedBody
		  => wrappedBody.SetBuilder((IAstBuilder<OrasWrappedBody>)builder, this);
		public MemberProxy<OrasWrappedBody> GetWrappedBodySlot()
		=> CreateMemberProxy<Builder, OrasWrappedBody>(this, builder => ref builder.wrappedBody);
		protected override OrasCreateWrappedElement BuildImpl()
		{
		  // With an origin, the node is rebuilt through Origin.Copy, whose null defaults fill any
		  // empty member from the origin, and CopyTrackerToken is passed for tracking; the body
		  // comes from its child builder if one was set, otherwise from the stored value.
		  if (Origin != null)
		  {
			return Origin.Copy(declaration.GetValue(), ((IBuilder<OrasWrappedBody>)wrappedBody.Builder)?.Build() ?? wrappedBody.Value, CopyTrackerToken);
		  }
		  try
		  {
			// Without an origin, a new node is emitted; an ArgumentNullException for a missing
			// member is rethrown as the builder's missing-member exception.
			return OrasEmit.Instance.CreateWrappedElement(declaration.GetValue(), ((IBuilder<OrasWrappedBody>)wrappedBody.Builder)?.Build() ?? wrappedBody.Value);
		  }
		  catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
		}
	  }
	}
}
