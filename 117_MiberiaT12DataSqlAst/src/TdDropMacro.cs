/*
 * Models a parsed DROP MACRO statement as a syntax node holding the DROP keyword, the MACRO
 * keyword and the macro's name, together with copying, replacing, serializing and editing support.
 * The internal constructors null-check all three members before chaining to protected ones that
 * only store them. The error and raw-text constructors leave every member null. New nodes come
 * from TdEmit when a node is copied, replaced or built, and the nested Builder edits only the
 * macro name.
 */
namespace Miberia.T12Data.Sql.Ast
{
     using Miberia.AnsiSql.AST;
     using System.Collections.Generic;
     using System;
     using System.Diagnostics.CodeAnalysis;
     using System.ComponentModel.Composition;
     using Zenletia.Common;
     using Zenletia.Common.AST;
     using Zenletia.Common.Serialization;
     using Zenletia.Common.Tools;
     using SnowFlake.Common.Script.Ast;
      using Miberia.Assessment.AssessmentMode.Attributes;
     
     [Category("DDL", true, false)]
     [GrammarElement("DROP MACRO", true, false)]
     public class TdDropMacro : SqlDropStatement 
     {
         public readonly SqlKeyword Drop;
         public readonly TdKeyword Macro;
         public readonly SqlName MacroName;
         /// <summary>
         /// Yields a single name, the macro being dropped.
         /// </summary>
         public override IEnumerable<ISqlName> GetObjectNames(){ yield return MacroName ;}
         public const string NodeName = "DropMacro";
         private static readonly Nil InitToken;
         public override ElementKind GetElementKind() { return ElementKind.DropMacro; }
          public string CodeUnitCategory { get { return "MACRO"; } }

         /// <summary>
         /// Reading TdLanguageServices.InitToken here makes that type's static initialization run
         /// before this class is first used.
         /// </summary>
         static TdDropMacro()
         {
             InitToken = TdLanguageServices.InitToken;
         }

         /// <summary>
         /// Validation runs while the this(...) arguments are evaluated, so bad input throws before
         /// the base constructor. drop is always forwarded because MemberValidation returns true or
         /// throws.
         /// </summary>
         [ExcludeFromCodeCoverage]
         internal TdDropMacro(SqlKeyword drop, TdKeyword macro, SqlName macroName) : this(MemberValidation(drop, macro, macroName) ? drop : default (SqlKeyword), macro, macroName, 0)
         {
         }
     
         [ExcludeFromCodeCoverage]
         static bool MemberValidation(SqlKeyword drop, TdKeyword macro, SqlName macroName)
         {
              // Reports the first null in the order Drop, Macro, MacroName; for example, macro and
              // macroName both null gives the parameter name "Macro".
              var arg = drop is null ? "Drop" : macro is null ? "Macro" : macroName is null ? "MacroName" : null;
               if(arg != null) { throw new ArgumentNullException(arg, "TdDropMacro must not contain null members."); }
               return true;
         }
     
         /// <summary>
         /// The unused int only separates this signature from the validating one; fields are set
         /// unchecked, as deserialization requires.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected TdDropMacro(SqlKeyword drop, TdKeyword macro, SqlName macroName, int __filler) : base(0)
         {
               Drop = drop;
               Macro = macro;
               MacroName = macroName;
              _ = InitToken;
         }
     
         /// <summary>
         /// Validates like the overload above and keeps the caller's location, reaching a base call
         /// made with isError false.
         /// </summary>
         [ExcludeFromCodeCoverage]
         internal TdDropMacro(SqlKeyword drop, TdKeyword macro, SqlName macroName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, macro, macroName) ? drop : default (SqlKeyword), macro, macroName)
         {
         }
     
         [ExcludeFromCodeCoverage]
         protected TdDropMacro(ref LocationInfo locationInfo, SqlKeyword drop, TdKeyword macro, SqlName macroName) : base(ref locationInfo, false)
         {
               Drop = drop;
               Macro = macro;
               MacroName = macroName;
              _ = InitToken;
         }
     
         /// <summary>
         /// Forwards the given error flag and stores no members.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected TdDropMacro(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
         {
              _ = InitToken;
         }
     
         [ExcludeFromCodeCoverage]
         protected internal TdDropMacro(Sequence<PlainAtom> text) : base(text)
         {
              _ = InitToken;
         }
     
         /// <summary>
         /// Always passes true to the base, so this yields an error node with null members.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected internal TdDropMacro(ref LocationInfo locationInfo) : base(ref locationInfo, true)
         {
              _ = InitToken;
         }
     
         [ExcludeFromCodeCoverage]
         protected TdDropMacro(PlainAtom node) : base(node)
         {
              _ = InitToken;
         }
     
         [ExcludeFromCodeCoverage]
         protected override int AstType => TdConstants.DropMacro;
     
         /// <summary>
         /// Slots run Drop, Macro, MacroName in that order, matching SlotCount 3; any other index
         /// throws.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected override int GetSlot(int index, ref Slot slot)
         {
             switch(index)
             {
                 case 0: return slot.Fill(Drop);
                 case 1: return slot.Fill(Macro);
                 case 2: return slot.Fill(MacroName);
                 default: throw new System.ArgumentException("Index out of bounds");
             }
         }
     
         [ExcludeFromCodeCoverage]
         protected override int SlotCount => 3;
     
         static NodeFactory factory;
         
         /// <summary>
         /// Created on first use and returned on every later call.
         /// </summary>
         [ExcludeFromCodeCoverage]
         public static Factory<TdDropMacro, TdDropMacro.Builder> Factory => factory ?? (factory = new NodeFactory());
         
         /// <summary>
         /// Keeps both keywords and replaces only the name; a null argument means the current
         /// MacroName is reused.
         /// </summary>
         [ExcludeFromCodeCoverage]
         public TdDropMacro Copy(SqlName macroName = null, ICopyTrackerTokenSource trackerTokenSource = null)
         {
             var result = TdEmit.Instance.CreateDropMacro(Drop, Macro, macroName ?? MacroName);
             // Links the result to this node as its copy source through the optional token source.
             base.TrackCopy(result, trackerTokenSource);
             return result;
         }
     
         /// <summary>
         /// Each child passes through the replacer with its own type, so Macro must stay a
         /// TdKeyword.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected override Compound Replace(ReplacerContext ctx)
         { return TdEmit.Instance.CreateDropMacro(ctx.Apply<SqlKeyword>(Drop), ctx.Apply<TdKeyword>(Macro), ctx.Apply<SqlName>(MacroName)); }
         
         /// <summary>
         /// Serves as the Serializer's Key, identifying this node type in serialized data.
         /// </summary>
         const long uniqueKey = 639276723624018849L;
         
         [ExcludeFromCodeCoverage]
         [Export(typeof(ISerializerDelegate))]
         internal class Serializer : CompoundSerializer<TdDropMacro>
         {
             public override long Key {get{ return uniqueKey;}}
             /// <summary>
             /// The write order here must match the read and cast order in CreateObject.
             /// </summary>
             protected override void WriteChildren(TdDropMacro node, SerializerContext ctx)
             {
                 ctx.Write(node.Drop);
                 ctx.Write(node.Macro);
                 ctx.Write(node.MacroName);
             }
     
             protected override TdDropMacro CreateObject(SerializerContext ctx)
             { return new TdDropMacro((SqlKeyword) ctx.Read(), (TdKeyword) ctx.Read(), (SqlName) ctx.Read(), 0); }
         }
     
         [ExcludeFromCodeCoverage]
         class NodeFactory : Factory<TdDropMacro, Builder>
         {
             /// <summary>
             /// Error nodes come either from a location or from raw text, and neither sets any
             /// member.
             /// </summary>
             protected override TdDropMacro CreateErrorNode(ref LocationInfo location)
             {
                 return new TdDropMacro(ref location);
             }
     
             protected override TdDropMacro CreateErrorNode(Sequence<PlainAtom> text)
             {
                 return new TdDropMacro(text);
             }
     
             public override Builder CreateBuilder(TdDropMacro node)
             {
                 return new Builder(node);
             }
         }
         
         [ExcludeFromCodeCoverage]
         public override LanguageServices Services => TdLanguageServices.Instance;
         
         /// <summary>
         /// Only MacroName is editable; the keywords come from the origin node or from TdEmit.
         /// </summary>
         [ExcludeFromCodeCoverage]
         public class Builder : CompoundBuilder<TdDropMacro>
         {
             private BaseBuilder.Member<SqlName> macroName;

             public Builder(TdDropMacro origin = default (TdDropMacro)) : base(origin)
             {
                 if (origin is not null)
                 {
                     macroName.Value = origin.MacroName;
                 }
             }
     
             public override int TypeId
             {
                 get
                 {
                     return TdConstants.DropMacro;
                 }
             }
     
             public SqlName MacroName
             {
                 get
                  { return macroName.Value; }
                 // Null is refused at assignment time.
                 set
                  { macroName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "MacroName value can't be null."), this); }
             }
     
             public TBuilder GetMacroNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlName
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
             { return GetBuilder(factory, ref macroName); }
     
             public void SetMacroNameBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlName
             { macroName.SetBuilder(builder, this); }
     
             /// <summary>
             /// The static lambda hands back a reference to this builder's macroName field, so the
             /// proxy works on that field directly.
             /// </summary>
             public MemberProxy<SqlName> GetMacroNameSlot()
             { return CreateMemberProxy(this, static builder => ref builder.macroName); }
     
             protected override TdDropMacro BuildImpl()
             {
                 if (Origin is not null)
                 {
                     // Copying the origin keeps its keywords and attaches the builder's
                     // CopyTrackerToken.
                     return Origin.Copy(macroName.GetValue(), CopyTrackerToken);
                 }
                 try
                 {
                     // With no origin, TdEmit creates the statement from the name and the
                     // builder's Comments.
                     return TdEmit.Instance.DropMacro(macroName.GetValue(), Comments);
                 }
                 catch (System.ArgumentNullException e)
                 {
                     // Turns an ArgumentNullException, for example when no name was set, into the
                     // builder's missing-member error.
                     throw GetMissingMemberException(e);
                 }
             }
         }
     }
}
