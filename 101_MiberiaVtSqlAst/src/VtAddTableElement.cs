/*
 * Models an ADD table element of Vt SQL as an immutable syntax-tree node. It extends the ANSI base
 * node with an optional IF NOT EXISTS part placed after the Column keyword. The six members keep
 * one fixed order: Add, Column, IfNotExists, Lpar, Elements, Rpar. GetSlot, Replace, the
 * serializer's write and read, and Copy all follow that order. New nodes come either from the
 * constructors, which null-check Add and Elements, or from the nested Builder. BuildImpl turns a
 * Builder back into a node, either by copying its origin or by emitting a fresh node through
 * VtEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace  Miberia.Vt.Sql.Ast 
{ 

///<summary> A table add element. </summary>
public class VtAddTableElement : Miberia.AnsiSql.AST.SqlAddTableElement, IVtAst
{
   ///<summary>The node name. It is often used as an alias when overriden. </summary>
   public const string NodeName = "AddTableElement";
   ///<summary>The if not exists part of the add table element. </summary>
   [After("Column")]
   public readonly Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfNotExists;
   /// <summary>
   /// Reading this field in every constructor forces this type's static initializer to run, which
   /// reads VtLanguageServices.InitToken and so initializes that type first.
   /// </summary>
   static readonly Nil InitToken = VtLanguageServices.InitToken;

   ///<summary> Constructs a new instance of the AddTableElement class.</summary>
   ///<exception cref="System.ArgumentNullException">Occurs if any of the non optional or sequential members are null.</exception>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal VtAddTableElement(Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlKeyword> column, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
      : this((MemberValidation(add, elements))?add:null,column, ifNotExists, lpar,elements,rpar,0)
   {
   }

   /// <summary>
   /// This runs inside constructor argument lists, so a null member throws before the base
   /// constructor sees it.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword add, Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements)
   {
      // Add is checked before Elements, so when both are null the exception names Add. The pattern
      // matches only when one of the names was chosen.
      if ((add == null ? "Add" : elements == null ? "Elements" : null) is string s)
         throw new ArgumentNullException(s, "VtAddTableElement must not contain null members.");
      // It returns true so the call can sit in a conditional expression that always yields add.
      return (true);
   }

   /// <summary>
   /// The unused int only selects this overload. It skips MemberValidation and is the path the
   /// serializer takes.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected VtAddTableElement(Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlKeyword> column, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, int __filler): base(add,column,lpar,elements,rpar,0) 
   {
      _ = InitToken;
      this.IfNotExists = ifNotExists;
   }
   /// <summary>
   /// This overload validates and then forwards to the location-first protected constructor.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   internal VtAddTableElement(Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlKeyword> column, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, ref LocationInfo locationInfo): this(ref locationInfo,MemberValidation(add, elements)?add:null,column, ifNotExists, lpar,elements,rpar)
   {
   }

   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected VtAddTableElement(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword add, Option<Miberia.AnsiSql.AST.SqlKeyword> column, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements, Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar): base(ref locationInfo, add,column,lpar,elements,rpar) 
   {
      _ = InitToken;
      this.IfNotExists = ifNotExists;
   }
   /// <summary>
   /// The error-node form leaves IfNotExists at its default.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected VtAddTableElement(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) 
   {
      _ = InitToken;
   }
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal VtAddTableElement(Sequence<PlainAtom> text) : base(text) 
   {
      _ = InitToken;
   }
   /// <summary>
   /// NodeFactory uses this for error nodes made from a location, passing isError as true.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected internal VtAddTableElement(ref LocationInfo locationInfo): base(ref locationInfo, true) 
   {
      _ = InitToken;
   }
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected VtAddTableElement(PlainAtom node) : base(node) 
   {
      _ = InitToken;
   }
  
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int AstType { get { return VtConstants.AddTableElement; } }

   /// <summary>
   /// The index follows the member order, so index 2 is IfNotExists. Any index outside 0 to 5
   /// throws.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int GetSlot(int index, ref Slot slot)
   {
      switch (index)
      {
      case 0: return slot.Fill(Add);
      case 1: Option<Miberia.AnsiSql.AST.SqlKeyword> x1 = Column; return x1.Fill(ref slot);
      case 2: return IfNotExists.Fill(ref slot);
      case 3: Option<Miberia.AnsiSql.AST.SqlPunctuator> x3 = Lpar; return x3.Fill(ref slot);
      case 4: return Elements.Fill(ref slot);
      case 5: Option<Miberia.AnsiSql.AST.SqlPunctuator> x5 = Rpar; return x5.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
   }

   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override int SlotCount { get { return 6; } }
   
   /// <summary>
   /// The factory is created on the first read of Factory and cached after that.
   /// </summary>
   static NodeFactory factory;
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public static Factory<VtAddTableElement, Builder> Factory	
   {	
      get{ return factory??(factory = new NodeFactory());}	
   }

   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   private class NodeFactory : Factory<VtAddTableElement, Builder>
   {
      /// <summary>
      /// The two CreateErrorNode overrides map to the location-only and text-only constructors.
      /// </summary>
      protected override VtAddTableElement CreateErrorNode(ref LocationInfo location) { return new VtAddTableElement(ref location); }
      protected override VtAddTableElement CreateErrorNode(Sequence<PlainAtom> text) { return new VtAddTableElement(text); }
      public override Builder CreateBuilder(VtAddTableElement node) { return new Builder(node); }
   }

   /// <summary>
   /// Serializer.Key returns this constant as its identifying key.
   /// </summary>
   const long uniqueKey = 639276723730485759;
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   [Export(typeof(ISerializerDelegate))]
   internal class Serializer : CompoundSerializer<VtAddTableElement>
   {  
      public override long Key { get { return uniqueKey; } }  

      /// <summary>
      /// The write order here must match the read order in CreateObject, or the fields would be
      /// read back into the wrong members.
      /// </summary>
      protected override void WriteChildren(VtAddTableElement node, SerializerContext ctx)
      {
         ctx.Write(node.Add);
         Option<Miberia.AnsiSql.AST.SqlKeyword> column = node.Column;
         column.Serialize(ctx);
         node.IfNotExists.Serialize(ctx);
         Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar = node.Lpar;
         lpar.Serialize(ctx);
         node.Elements.Serialize(ctx);
         Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar = node.Rpar;
         rpar.Serialize(ctx);
      }

      /// <summary>
      /// The trailing 0 picks the filler constructor, so deserialized nodes are not null-checked.
      /// </summary>
      protected override VtAddTableElement CreateObject(SerializerContext ctx)
      {
         return new VtAddTableElement
         (
            (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
            Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
            Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx),
            Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx),
            Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
            Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0
         );
      }
   }
   
   /// <summary>
   /// A null argument keeps the current member. For Column, Lpar and Rpar, true inserts the
   /// standard keyword or punctuator and false removes it. For example, Copy(lpar: false) drops the
   /// left parenthesis but keeps Rpar. Add is always kept, and a null elements argument cannot
   /// clear Elements.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public VtAddTableElement Copy(bool? column = null, Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifNotExists = null, bool? lpar = null, Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
   {
      VtAddTableElement copy = VtEmit.Instance.CreateAddTableElement
      (
         Add,
         column.HasValue?column.Value?((Option<Miberia.AnsiSql.AST.SqlKeyword>)((Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column)):Option.Empty:Column,
         ifNotExists.HasValue?ifNotExists.Value:IfNotExists,
         lpar.HasValue?lpar.Value?(Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar):Option.Empty:Lpar,
         elements!=null?elements:Elements,
         rpar.HasValue?rpar.Value?(Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar):Option.Empty:Rpar
      );
      // The new node is registered with the optional tracker token source before it is returned.
      TrackCopy(copy, trackerTokenSource);
      return copy;
   }

   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
   {
      // Each member is passed through the replacer in member order, and the node is rebuilt with
      // VtEmit.
      return (VtEmit.Instance.CreateAddTableElement
      (
         ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Add),
         ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Column),
         ctx.Apply<Miberia.AnsiSql.AST.SqlIfNotExists>(IfNotExists),
         ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(Lpar),
         ctx.Apply<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma>(Elements),
         ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(Rpar)
      ));
   }

   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public override LanguageServices Services => VtLanguageServices.Instance;

   /// <summary>
   /// Column, Lpar and Rpar are kept as tri-state flags rather than nodes. IfNotExists can hold
   /// either a node or a nested builder, and Elements can be edited through a sequence builder.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public class Builder : CompoundBuilder<VtAddTableElement>
   {
      private bool? column;
      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists;
      private bool? lpar;
      private Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elements;
      private SequenceBuilder<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> elementsBuilder;
      private bool? rpar;
   
      /// <summary>
      /// Flags are set only for members the origin has. Absent ones stay null, which Copy also
      /// treats as keeping the origin's empty value.
      /// </summary>
      public Builder(VtAddTableElement origin = null) : base(origin)
      {
         if (origin != null)
         {
            if (origin.Column.HasValue) this.column = true;
            if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
            if (origin.Lpar.HasValue) this.lpar = true;
            this.elements = origin.Elements;
            if (origin.Rpar.HasValue) this.rpar = true;
         }
      }
   
      public override int TypeId => VtConstants.AddTableElement;
      public bool? Column { get { return column; } set { column = value; SetModified(); } }
      /// <summary>
      /// The getter returns only the stored node, not the output of a nested builder set through
      /// SetIfNotExistsBuilder.
      /// </summary>
      public Miberia.AnsiSql.AST.SqlIfNotExists IfNotExists { get { return ifNotExists.Value; } set { ifNotExists.SetValue(value, this); } }
      public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists); }
      public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists { ifNotExists.SetBuilder(builder, this); }
      public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfNotExistsSlot() { return CreateMemberProxy(this, builder => ref builder.ifNotExists); }
      public bool? Lpar { get { return lpar; } set { lpar = value; SetModified(); } }
      /// <summary>
      /// The sequence builder is made on first access from the current elements.
      /// </summary>
      public SequenceBuilder<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> ElementsBuilder { get { return elementsBuilder??(elementsBuilder = CreateSequenceBuilder(elements)); } }
      /// <summary>
      /// Setting Elements discards any sequence builder, so the new sequence is what gets built.
      /// </summary>
      public Sequence<Miberia.AnsiSql.AST.SqlAddColumnElement, Miberia.AnsiSql.AST.SqlComma> Elements { get { return elements; } set { elements = value; SetModified(); elementsBuilder=null; } }
      public bool? Rpar { get { return rpar; } set { rpar = value; SetModified(); } }

      /// <summary>
      /// When a nested builder exists, its output is used instead of a plain value. With an origin,
      /// the node is produced by Copy, which carries over Add and the tracker token. Without one, a
      /// new node is emitted along with the builder's comments.
      /// </summary>
      protected override VtAddTableElement BuildImpl()
      {
         if (Origin!=null)
         {
            return Origin.Copy(column:column, ifNotExists:Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(ifNotExists.Builder != null ? ifNotExists.Builder.Build() : ifNotExists.Value), lpar:lpar, elements:elementsBuilder != null ? elementsBuilder.Build() : elements, rpar:rpar, trackerTokenSource:CopyTrackerToken);
         }
         try
         {
            return VtEmit.Instance.AddTableElement(
               column:column,
               ifNotExists:ifNotExists.Builder != null ? ifNotExists.Builder.Build() : ifNotExists.Value,
               lpar:lpar,
               elements:elementsBuilder != null ? elementsBuilder.Build() : elements,
               rpar:rpar,
               comments:Comments);
         }
         catch (ArgumentNullException nullEx) { throw GetMissingMemberException(nullEx); }
      }
   }
}

} // end of namespace Miberia.Vt.Sql.Ast
