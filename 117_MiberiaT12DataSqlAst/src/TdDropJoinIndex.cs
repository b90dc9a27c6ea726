/*
 * Models a parsed DROP JOIN INDEX statement as a syntax node with three keyword tokens and the
 * index name, plus support for copying, replacing, serializing and editing it. The internal
 * constructors check every member for null and then chain to protected constructors that only
 * assign fields. The error and raw-text constructors leave all four members null. Copy and Replace
 * build new nodes through TdEmit, and the nested Builder lets only the name be changed before
 * producing a node.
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
     [GrammarElement("DROP JOIN INDEX", true, false)]
     public class TdDropJoinIndex : SqlDropStatement, IT12DataAst 
     {
         public readonly SqlKeyword Drop;
         public readonly SqlKeyword Join;
         public readonly SqlKeyword Index;
         public readonly SqlName Name;
         /// <summary>
         /// Yields exactly one name, the join index being dropped, so consumers never see the
         /// keyword tokens here.
         /// </summary>
         public override IEnumerable<ISqlName> GetObjectNames(){ yield return Name ;}
         public const string NodeName = "DropJoinIndex";
         private static readonly Nil InitToken;
         public override ElementKind GetElementKind() { return ElementKind.DropJoinIndex; }
          public string CodeUnitCategory { get { return "JOIN INDEX"; } }

         /// <summary>
         /// Reading TdLanguageServices.InitToken here makes that type's static initialization run
         /// before this class is first used.
         /// </summary>
         static TdDropJoinIndex()
         {
             InitToken = TdLanguageServices.InitToken;
         }

         /// <summary>
         /// MemberValidation runs inside the this(...) argument list, so a null member throws
         /// before any base constructor runs. It either throws or returns true, so drop is always
         /// what gets passed on, and the trailing 0 selects the field-assigning overload.
         /// </summary>
         [ExcludeFromCodeCoverage]
         internal TdDropJoinIndex(SqlKeyword drop, SqlKeyword join, SqlKeyword index, SqlName name) : this(MemberValidation(drop, join, index, name) ? drop : default (SqlKeyword), join, index, name, 0)
         {
         }
     
         [ExcludeFromCodeCoverage]
         static bool MemberValidation(SqlKeyword drop, SqlKeyword join, SqlKeyword index, SqlName name)
         {
              // Checks in declaration order and reports only the first null, so with join and name
              // both null the exception names "Join".
              var arg = drop is null ? "Drop" : join is null ? "Join" : index is null ? "Index" : name is null ? "Name" : null;
               if(arg != null) { throw new ArgumentNullException(arg, "TdDropJoinIndex must not contain null members."); }
               return true;
         }
     
         /// <summary>
         /// __filler only gives this overload a signature distinct from the internal one; it
         /// assigns without null checks, and the Serializer uses it.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected TdDropJoinIndex(SqlKeyword drop, SqlKeyword join, SqlKeyword index, SqlName name, int __filler) : base(0)
         {
               Drop = drop;
               Join = join;
               Index = index;
               Name = name;
              _ = InitToken;
         }
     
         /// <summary>
         /// Same validation as above, but keeps the caller's source location and reaches the
         /// overload that passes isError false.
         /// </summary>
         [ExcludeFromCodeCoverage]
         internal TdDropJoinIndex(SqlKeyword drop, SqlKeyword join, SqlKeyword index, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, join, index, name) ? drop : default (SqlKeyword), join, index, name)
         {
         }
     
         [ExcludeFromCodeCoverage]
         protected TdDropJoinIndex(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword join, SqlKeyword index, SqlName name) : base(ref locationInfo, false)
         {
               Drop = drop;
               Join = join;
               Index = index;
               Name = name;
              _ = InitToken;
         }
     
         /// <summary>
         /// Passes the caller's error flag to the base and leaves all four members null.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected TdDropJoinIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
         {
              _ = InitToken;
         }
     
         [ExcludeFromCodeCoverage]
         protected internal TdDropJoinIndex(Sequence<PlainAtom> text) : base(text)
         {
              _ = InitToken;
         }
     
         /// <summary>
         /// The base receives true here, so a node built from only a location is always flagged as
         /// an error, with null members.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected internal TdDropJoinIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
         {
              _ = InitToken;
         }
     
         [ExcludeFromCodeCoverage]
         protected TdDropJoinIndex(PlainAtom node) : base(node)
         {
              _ = InitToken;
         }
     
         [ExcludeFromCodeCoverage]
         protected override int AstType => TdConstants.DropJoinIndex;
     
         /// <summary>
         /// Slot indices follow source order Drop, Join, Index, Name, and SlotCount must stay 4 to
         /// match; any other index throws.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected override int GetSlot(int index, ref Slot slot)
         {
             switch(index)
             {
                 case 0: return slot.Fill(Drop);
                 case 1: return slot.Fill(Join);
                 case 2: return slot.Fill(Index);
                 case 3: return slot.Fill(Name);
                 default: throw new System.ArgumentException("Index out of bounds");
             }
         }
     
         [ExcludeFromCodeCoverage]
         protected override int SlotCount => 4;
     
         static NodeFactory factory;
         
         [ExcludeFromCodeCoverage]
         public static Factory<TdDropJoinIndex, TdDropJoinIndex.Builder> Factory => factory ?? (factory = new NodeFactory());
         
         /// <summary>
         /// Only the name can be swapped; passing null keeps the current Name, so a copy can never
         /// end up without one.
         /// </summary>
         [ExcludeFromCodeCoverage]
         public TdDropJoinIndex Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
         {
             var result = TdEmit.Instance.CreateDropJoinIndex(Drop, Join, Index, name ?? Name);
             // Records the new node as a copy of this one, using the optional token source.
             base.TrackCopy(result, trackerTokenSource);
             return result;
         }
     
         /// <summary>
         /// Applies the replacer to each child separately, so any of the four members may come back
         /// changed in the new node.
         /// </summary>
         [ExcludeFromCodeCoverage]
         protected override Compound Replace(ReplacerContext ctx)
         { return TdEmit.Instance.CreateDropJoinIndex(ctx.Apply<SqlKeyword>(Drop), ctx.Apply<SqlKeyword>(Join), ctx.Apply<SqlKeyword>(Index), ctx.Apply<SqlName>(Name)); }
         
         /// <summary>
         /// Returned as the Serializer's Key, identifying this node type in serialized data.
         /// </summary>
         const long uniqueKey = 639276723624017710L;
         
         [ExcludeFromCodeCoverage]
         [Export(typeof(ISerializerDelegate))]
         internal class Serializer : CompoundSerializer<TdDropJoinIndex>
         {
             public override long Key {get{ return uniqueKey;}}
             /// <summary>
             /// Children are written in the same order CreateObject reads them back; changing one
             /// side alone would mis-cast the values read.
             /// </summary>
             protected override void WriteChildren(TdDropJoinIndex node, SerializerContext ctx)
             {
                 ctx.Write(node.Drop);
                 ctx.Write(node.Join);
                 ctx.Write(node.Index);
                 ctx.Write(node.Name);
             }
     
             protected override TdDropJoinIndex CreateObject(SerializerContext ctx)
             { return new TdDropJoinIndex((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0); }
         }
     
         [ExcludeFromCodeCoverage]
         class NodeFactory : Factory<TdDropJoinIndex, Builder>
         {
             /// <summary>
             /// Builds error nodes either from a source location or from raw text, with all members
             /// null in both cases.
             /// </summary>
             protected override TdDropJoinIndex CreateErrorNode(ref LocationInfo location)
             {
                 return new TdDropJoinIndex(ref location);
             }
     
             protected override TdDropJoinIndex CreateErrorNode(Sequence<PlainAtom> text)
             {
                 return new TdDropJoinIndex(text);
             }
     
             public override Builder CreateBuilder(TdDropJoinIndex node)
             {
                 return new Builder(node);
             }
         }
         
         [ExcludeFromCodeCoverage]
         public override LanguageServices Services => TdLanguageServices.Instance;
         
         /// <summary>
         /// Exposes only the name for editing; the keyword tokens come either from the origin node
         /// or from TdEmit.
         /// </summary>
         [ExcludeFromCodeCoverage]
         public class Builder : CompoundBuilder<TdDropJoinIndex>
         {
             private BaseBuilder.Member<SqlName> name;

             public Builder(TdDropJoinIndex origin = default (TdDropJoinIndex)) : base(origin)
             {
                 if (origin is not null)
                 {
                     name.Value = origin.Name;
                 }
             }
     
             public override int TypeId
             {
                 get
                 {
                     return TdConstants.DropJoinIndex;
                 }
             }
     
             public SqlName Name
             {
                 get
                  { return name.Value; }
                 // A null value is rejected immediately rather than at build time.
                 set
                  { name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
             }
     
             public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : SqlName
                 where TBuilder : BaseBuilder, IAstBuilder<TNode>
             { return GetBuilder(factory, ref name); }
     
             public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlName
             { name.SetBuilder(builder, this); }
     
             /// <summary>
             /// The static lambda returns a reference to this builder's own name field, so the
             /// proxy reads and writes that member directly.
             /// </summary>
             public MemberProxy<SqlName> GetNameSlot()
             { return CreateMemberProxy(this, static builder => ref builder.name); }
     
             protected override TdDropJoinIndex BuildImpl()
             {
                 if (Origin is not null)
                 {
                     // With an origin, the result keeps the origin's keywords and gets the
                     // builder's name, tracked with CopyTrackerToken.
                     return Origin.Copy(name.GetValue(), CopyTrackerToken);
                 }
                 try
                 {
                     // Without an origin, TdEmit makes a fresh statement from the name and the
                     // builder's Comments.
                     return TdEmit.Instance.DropJoinIndex(name.GetValue(), Comments);
                 }
                 catch (System.ArgumentNullException e)
                 {
                     // An unset name surfaces here as ArgumentNullException and is turned into the
                     // builder's missing-member error.
                     throw GetMissingMemberException(e);
                 }
             }
         }
     }
}
