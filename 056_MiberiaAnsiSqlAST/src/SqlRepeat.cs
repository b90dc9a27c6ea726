/*
 * Represents a REPEAT ... UNTIL ... END REPEAT statement as a syntax node made of the REPEAT
 * keyword and a SqlRepeatBody, which holds everything after that keyword. Within the scope
 * interface, the node marks its body as a loop-body coverage scope and exposes the body's
 * condition as the tested condition. Construction, copying, replacement, serialization and the
 * nested Builder follow the same two-slot layout: Repeat first, then Body. New nodes come from
 * SqlEmit.Instance, and the serializer writes and reads children in slot order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

#pragma warning disable 1591

namespace Miberia.AnsiSql.AST
{
   /// <summary>
   /// 33.*
   /// <para>Repeat_Statement :<br/>
   /// [ &lt; Label &gt; ':' ] <br/>
   /// REPEAT <br/>
   ///	&lt; TopLevelStat &gt;...<br/> 
   ///	UNTIL Condition_Searched<br/>
   /// END REPEAT [ &lt; Label &gt; ] <br/>
   /// </para>
   /// </summary>
   [Category("Statement - Control of Flow", true, false)]
   [GrammarElement("REPEAT", true, false)]
   public class SqlRepeat : SqlStat, ISqlTopLevelStatement, ISqlLoopStatement, ISqlControlOfFlowStatement, IScopeDefining, ISqlTestedCondition
   {
      /// <summary>
      /// Opening keyword, slot 0; Copy always reuses it from this node.
      /// </summary>
      public readonly SqlKeyword Repeat;
      /// <summary>
      /// Everything after REPEAT, including the UNTIL condition; slot 1.
      /// </summary>
      public readonly SqlRepeatBody Body;
      public const string NodeName = "Repeat";
      
      /// <summary>
      /// Returns a scope only for the direct Body child, and the scope is a loop body owned by this
      /// statement; for any other child it returns null.
      /// </summary>
      public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
      {
         if (childBelow != Body)
            return null;
         return (CoverageKind.LOOP_BODY, this);
      }
      
      /// <summary>
      /// Returns null when Body is null, as it can be on error nodes built by the error
      /// constructors.
      /// </summary>
      public SqlExpr GetTestedCondition()
      {
         return Body?.Condition;
      }
      
      /// <summary>
      /// Validates before delegating; the ternary always yields repeat because MemberValidation
      /// either returns true or throws.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      internal SqlRepeat(SqlKeyword repeat, SqlRepeatBody body) : this(MemberValidation(repeat, body) ? repeat : null, body, 0)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      static bool MemberValidation(SqlKeyword repeat, SqlRepeatBody body)
      {
         string param = null;
         if (repeat == null) param = nameof(Repeat);
         else if (body == null) param = nameof(Body);
         if (param != null) throw new ArgumentNullException(param, "SqlRepeat must not contain null members.");
         return true;
      }

      /// <summary>
      /// Stores members without checks; the int only separates this signature from the validating
      /// one, and the serializer passes 0.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlRepeat(SqlKeyword repeat, SqlRepeatBody body, int __filler) : base(0)
      {
         Repeat = repeat;
         Body = body;
      }

      #region Additional Constructors
      
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      internal SqlRepeat(SqlKeyword repeat, SqlRepeatBody body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(repeat, body) ? repeat : null, body)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlRepeat(ref LocationInfo locationInfo, SqlKeyword repeat, SqlRepeatBody body) : base(ref locationInfo, false)
      {
      Repeat = repeat;
      Body = body;
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlRepeat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected internal SqlRepeat(Sequence<PlainAtom> text) : base(text)
      {
      }

      /// <summary>
      /// Error-node constructor for a location; it passes isError as true.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected internal SqlRepeat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
      {
      }
   
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlRepeat(PlainAtom node) : base(node)
      {
      }

      #endregion
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override int AstType => SqlConstants.Repeat;
      
      /// <summary>
      /// Index 0 is Repeat and index 1 is Body; any other index throws, matching SlotCount.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override int GetSlot(int index, ref Slot slot)
      {
         switch (index)
         {
         case 0: return slot.Fill(Repeat);
         case 1: return slot.Fill(Body);
         default: throw new System.ArgumentException("Index out of bounds");
         }
      }
      
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override int SlotCount => 2;
      
      /// <summary>
      /// Created on first access and then reused.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      public static Factory<SqlRepeat, Builder> Factory => factory ?? (factory = new NodeFactory());
      private static NodeFactory factory;

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      public SqlRepeat Copy(SqlRepeatBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var copy = SqlEmit.Instance.CreateRepeat(Repeat, body ?? Body);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return SqlEmit.Instance.CreateRepeat(ctx.Apply<SqlKeyword>(Repeat), ctx.Apply<SqlRepeatBody>(Body));
      }
      
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      private class NodeFactory : Factory<SqlRepeat, Builder>
      {
          protected override SqlRepeat CreateErrorNode(ref LocationInfo location)
          {
              return new SqlRepeat(ref location);
          }
          protected override SqlRepeat CreateErrorNode(Sequence<PlainAtom> text)
          {
              return new SqlRepeat(text);
          }

          public override SqlRepeat.Builder CreateBuilder(SqlRepeat node)
          {
              return new SqlRepeat.Builder(node);
          }
      }
      
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : Compound.CompoundSerializer<SqlRepeat>
      {
         public override long Key => uniqueKey;
         
         protected override void WriteChildren(SqlRepeat node, SerializerContext ctx)
         {
            ctx.Write(node.Repeat);
            ctx.Write(node.Body);
         }
         
         /// <summary>
         /// Reads Repeat and then Body, the order WriteChildren writes them, and bypasses
         /// validation through the filler constructor.
         /// </summary>
         protected override SqlRepeat CreateObject(SerializerContext ctx)
         {
            return new SqlRepeat((SqlKeyword)ctx.Read(), (SqlRepeatBody)ctx.Read(), 0);
         }
      }
      /// <summary>
      /// Fixed key returned by the serializer's Key.
      /// </summary>
      private const long uniqueKey = 639276723486467743L;
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      public class Builder : CompoundBuilder<SqlRepeat>
      {
          private BaseBuilder.Member<SqlRepeatBody> body;
          public Builder(SqlRepeat origin = null) : base(origin)
          {
              if (origin != null)
              {
                 body.Value = origin.Body;
              }
          }
          public override int TypeId => SqlConstants.Repeat;
          public SqlRepeatBody Body
          {
             get => body.Value;
             // Rejects null straight away, so a missing body is caught at assignment and not only
             // at build time.
             set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
          }
          public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRepeatBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
          {
             return (this as IBaseBuilder).GetBuilder(factory, ref body);
          }

          /// <summary>
          /// Shortcut that obtains the body builder through SqlRepeatBody.Factory.
          /// </summary>
          public SqlRepeatBody.Builder GetBodyBuilder()
          {
              return GetBodyBuilder<SqlRepeatBody, SqlRepeatBody.Builder>(SqlRepeatBody.Factory);
          }
          public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRepeatBody
          {
             body.SetBuilder(builder, this);
          }

          public MemberProxy<SqlRepeatBody> GetBodySlot()
          {
             return CreateMemberProxy(this, (Builder builder) => ref builder.body);
          }
          
          
          /// <summary>
          /// With an origin, the builder copies it so the REPEAT keyword is reused; otherwise it
          /// emits a new statement with the builder's comments.
          /// </summary>
          protected override SqlRepeat BuildImpl()
          {
             if (Origin != null)
             {
                 return Origin.Copy(body.GetValue(), CopyTrackerToken);
             }
             try
             {
                 return SqlEmit.Instance.Repeat(body.GetValue(), Comments);
             }
             catch (ArgumentNullException e)
             {
                 // Turns a null-argument error from SqlEmit into the builder's missing-member
                 // exception.
                 throw GetMissingMemberException(e);
             }
          }
       }
   }
}
