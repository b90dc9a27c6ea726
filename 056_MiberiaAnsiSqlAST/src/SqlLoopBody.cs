/*
 * Represents a parsed LOOP ... END LOOP body as a syntax node. It holds the opening LOOP keyword,
 * the statement sequence, an optional END keyword, the closing LOOP keyword and an optional end
 * label; the statements, END keyword and label are passed to the base class. Constructors check
 * members before storing them, and GetSlot and SlotCount expose the five children in grammar
 * order. Copy, Replace and the Builder each produce a new node through SqlEmit.Instance instead of
 * altering this one. The nested Serializer writes and reads the children in the same order GetSlot
 * lists them, so the two must change together.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#pragma warning disable 1591

namespace Miberia.AnsiSql.AST
{
   /// <summary>
   /// 33.*
   /// <para>Loop_Body :<br/>
   /// [&lt; Label &gt; ':' ] <br/> 
   /// LOOP &lt; TopLevelStat &gt;... <br/> 
   /// END LOOP [&lt; Label &gt; ] <br/>
   /// </para>
   ///
   /// </summary>
   public class SqlLoopBody : SqlBaseLoopBody
   {
      /// <summary>
      /// Keyword that opens the loop; it is slot 0 in GetSlot and the first child the serializer
      /// writes.
      /// </summary>
      [FirstAttribute()]
      public readonly SqlKeyword Loop;
      /// <summary>
      /// Keyword that follows END in the closing clause; it is slot 3 in GetSlot, between End_ and
      /// EndLabelName.
      /// </summary>
      [AfterAttribute("End_")]
      public readonly SqlKeyword Loop2;
      
      public const string NodeName = "LoopBody";

      /// <summary>
      /// Runs MemberValidation before delegating, so a null loop, statement sequence or closing
      /// keyword throws before any field is set; the ternary always yields loop because validation
      /// either returns true or throws.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      internal SqlLoopBody(SqlKeyword loop, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword loop2, Option<SqlName> endLabelName) : this(MemberValidation(loop, statements, loop2) ? loop : null, statements, end_, loop2, endLabelName, 0)
      {
      }

      /// <summary>
      /// Checks members in the order Loop, Statements, Loop2 and reports only the first null one;
      /// for example, with both statements and loop2 null the exception names Statements.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      static bool MemberValidation(SqlKeyword loop, Sequence<ISqlStatement> statements, SqlKeyword loop2)
      {
         string param = null;
         if (loop == null) param = nameof(Loop);
         else if (statements == null) param = nameof(Statements);
         else if (loop2 == null) param = nameof(Loop2);
         if (param != null) throw new ArgumentNullException(param, "SqlLoopBody must not contain null members.");
         return true;
      }

      /// <summary>
      /// Stores members without validation; the unused int only separates this signature from the
      /// validating internal constructor, and the serializer calls it with 0.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlLoopBody(SqlKeyword loop, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword loop2, Option<SqlName> endLabelName, int __filler) : base(statements, end_, endLabelName, 0)
      {
         Loop = loop;
         Loop2 = loop2;
      }

      #region Additional Constructors
      
      /// <summary>
      /// Same validation as the first internal constructor, but it also passes source location
      /// information to the base class.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      internal SqlLoopBody(SqlKeyword loop, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword loop2, Option<SqlName> endLabelName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(loop, statements, loop2) ? loop : null, statements, end_, loop2, endLabelName)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlLoopBody(ref LocationInfo locationInfo, SqlKeyword loop, Sequence<ISqlStatement> statements, Option<SqlKeyword> end_, SqlKeyword loop2, Option<SqlName> endLabelName) : base(ref locationInfo, statements, end_, endLabelName)
      {
      Loop = loop;
      Loop2 = loop2;
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlLoopBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Error-node constructor built from raw text atoms; NodeFactory uses it for text that did
      /// not parse as a loop body.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected internal SqlLoopBody(Sequence<PlainAtom> text) : base(text)
      {
      }

      /// <summary>
      /// Error-node constructor for a location; it passes isError as true to the base class.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected internal SqlLoopBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
      {
      }
   
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected SqlLoopBody(PlainAtom node) : base(node)
      {
      }

      #endregion
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override int AstType => SqlConstants.LoopBody;
      
      /// <summary>
      /// Maps child indexes 0 to 4 to Loop, Statements, End_, Loop2 and EndLabelName; any other
      /// index throws, so the range must stay in step with SlotCount.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override int GetSlot(int index, ref Slot slot)
      {
         switch (index)
         {
         case 0: return slot.Fill(Loop);
         case 1: return Statements.Fill(ref slot);
         case 2: return End_.Fill(ref slot);
         case 3: return slot.Fill(Loop2);
         case 4: return EndLabelName.Fill(ref slot);
         default: throw new System.ArgumentException("Index out of bounds");
         }
      }
      
      /// <summary>
      /// Must equal the number of cases handled in GetSlot.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override int SlotCount => 5;
      
      /// <summary>
      /// The factory is created on first access and then reused.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      public static Factory<SqlLoopBody, Builder> Factory => factory ?? (factory = new NodeFactory());
      private static NodeFactory factory;

      /// <summary>
      /// Lets code holding the base type copy this node; it forwards to Copy, so Loop and Loop2
      /// carry over unchanged.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override SqlBaseLoopBody CopyBaseLoopBody(Sequence<ISqlStatement> statements, bool? end_, Option<SqlName>? endLabelName, ICopyTrackerTokenSource trackerTokenSource)
      {
         return Copy(statements, end_, endLabelName, trackerTokenSource);
      }

      /// <summary>
      /// A null argument keeps this node's current value, and Loop and Loop2 are always taken from
      /// this node.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      public SqlLoopBody Copy(Sequence<ISqlStatement> statements = null, bool? end_ = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // For end_, true gives an END keyword, false gives an empty option and null keeps the
         // existing End_; for example, Copy(end_: false) yields a body with no END keyword but the
         // same statements and label.
         var copy = SqlEmit.Instance.CreateLoopBody(Loop, statements ?? Statements, end_.HasValue ? (end_.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.End_ : Option.Empty) : End_, Loop2, endLabelName ?? EndLabelName);
         TrackCopy(copy, trackerTokenSource);
         return copy;
      }

      /// <summary>
      /// Applies the context to each of the five children and builds a fresh node from the results,
      /// keeping the GetSlot order.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      protected override Compound Replace(ReplacerContext ctx)
      {
         return SqlEmit.Instance.CreateLoopBody(ctx.Apply<SqlKeyword>(Loop), ctx.Apply<ISqlStatement>(Statements), ctx.Apply<SqlKeyword>(End_), ctx.Apply<SqlKeyword>(Loop2), ctx.Apply<SqlName>(EndLabelName));
      }
      
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      private class NodeFactory : Factory<SqlLoopBody, Builder>
      {
          protected override SqlLoopBody CreateErrorNode(ref LocationInfo location)
          {
              return new SqlLoopBody(ref location);
          }
          protected override SqlLoopBody CreateErrorNode(Sequence<PlainAtom> text)
          {
              return new SqlLoopBody(text);
          }

          public override SqlLoopBody.Builder CreateBuilder(SqlLoopBody node)
          {
              return new SqlLoopBody.Builder(node);
          }
      }
      
      /// <summary>
      /// Exported as an ISerializerDelegate so it can be discovered through composition; its Key
      /// identifies this node type.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
      internal class Serializer : Compound.CompoundSerializer<SqlLoopBody>
      {
         public override long Key => uniqueKey;
         
         protected override void WriteChildren(SqlLoopBody node, SerializerContext ctx)
         {
            ctx.Write(node.Loop);
            SequenceExt.Serialize<ISqlStatement>(node.Statements, ctx);
            node.End_.Serialize(ctx);
            ctx.Write(node.Loop2);
            node.EndLabelName.Serialize(ctx);
         }
         
         /// <summary>
         /// Reads the children back in the order WriteChildren wrote them and uses the
         /// non-validating constructor.
         /// </summary>
         protected override SqlLoopBody CreateObject(SerializerContext ctx)
         {
            return new SqlLoopBody((SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
         }
      }
      /// <summary>
      /// Fixed key returned by the serializer's Key.
      /// </summary>
      private const long uniqueKey = 639276723486466635L;
      /// <summary>
      /// Mutable builder that collects members and produces a node in BuildImpl.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
      public class Builder : CompoundBuilder<SqlLoopBody>
      {
          private Sequence<ISqlStatement> statements;
          private SequenceBuilder<ISqlStatement> statementsBuilder;
          private bool? end_;
          private BaseBuilder.Member<SqlName> endLabelName;
          public Builder(SqlLoopBody origin = null) : base(origin)
          {
              if (origin != null)
              {
                 statements = origin.Statements;
                 // Stores true when the origin has an END keyword; when it does not, end_ stays
                 // null, so a copy keeps the origin's End_.
                 if (origin.End_.HasValue) end_ = origin.End_.HasValue;
                 if (origin.EndLabelName.HasValue) endLabelName.Value = origin.EndLabelName.Value;
              }
          }
          public override int TypeId => SqlConstants.LoopBody;
          /// <summary>
          /// Created on first use from the current statements; when present, BuildImpl prefers its
          /// result over the plain statements field.
          /// </summary>
          public SequenceBuilder<ISqlStatement> StatementsBuilder
          {
             get
                 {
                    return statementsBuilder ?? (statementsBuilder = CreateSequenceBuilder(statements));
             }
          }
          
          public Sequence<ISqlStatement> Statements
          {
             get => statements;
             // Clears any existing sequence builder so that BuildImpl uses the newly assigned
             // sequence.
             set
             {
                statements = value;
                SetModified();
                statementsBuilder = null;
             }
          }
          
          public bool? End_
          {
             get => end_;
             set
             {
                end_ = value;
                SetModified();
             }
          }
          
          public SqlName EndLabelName
          {
             get => endLabelName.Value;
             set => endLabelName.SetValue(value, this);
          }
          public TBuilder GetEndLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
          {
             return (this as IBaseBuilder).GetBuilder(factory, ref endLabelName);
          }

          public void SetEndLabelNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
          {
             endLabelName.SetBuilder(builder, this);
          }

          public MemberProxy<SqlName> GetEndLabelNameSlot()
          {
             return CreateMemberProxy(this, (Builder builder) => ref builder.endLabelName);
          }
          
          
          /// <summary>
          /// With an origin, the builder copies that node so its Loop and Loop2 keywords carry
          /// over; without one, it emits a new body through SqlEmit.Instance.
          /// </summary>
          protected override SqlLoopBody BuildImpl()
          {
             if (Origin != null)
             {
                 // A sub-builder's result wins over the stored value for both the statements and
                 // the end label.
                 return Origin.Copy(statementsBuilder?.Build() ?? statements, end_, Option.New<SqlName>(endLabelName.Builder?.Build() ?? endLabelName.Value), CopyTrackerToken);
             }
             try
             {
                 return SqlEmit.Instance.LoopBody(statementsBuilder?.Build() ?? statements, end_, endLabelName.Builder?.Build() ?? endLabelName.Value, Comments);
             }
             catch (ArgumentNullException e)
             {
                 // Converts a missing-argument error from SqlEmit into the builder's
                 // missing-member exception.
                 throw GetMissingMemberException(e);
             }
          }
       }
   }
}
