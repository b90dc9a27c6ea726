/*
 * Models a table-option node in a SQL syntax tree whose only child is the SqlKeyword in Queue,
 * deriving directly from TdTableOption. The internal constructors refuse a null keyword. Protected
 * constructors accept it unchecked or make error nodes from a location or text. The keyword is
 * reachable through slot 0 and is what Copy, Replace, the Serializer and the Builder pass along,
 * with TdEmit creating the new nodes.
 */
namespace Miberia.T12Data.Sql.Ast
{
   using System;
   using Miberia.AnsiSql.AST;
   
   public class TdTableQueueOption : TdTableOption
   {
      /// <summary>
      /// Readonly, so only constructors can set it; once built, a node keeps its keyword.
      /// </summary>
      public readonly SqlKeyword Queue;
      public const string NodeName = "TableQueueOption";

      /// <summary>
      /// Null check happens in the argument to the chained call, before base construction. The 0
      /// argument routes to the overload that assigns without checking.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdTableQueueOption(SqlKeyword queue)
         :
         this(MemberValidation(queue) ? queue : null, 0)
      { }

      /// <summary>
      /// Never returns false: a null keyword throws ArgumentNullException with parameter name
      /// "Queue", anything else returns true.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword queue)
      {
         string missingMembers =
            (queue == null ? "Queue" : null);
         if (missingMembers != null)
         {
            throw new ArgumentNullException(missingMembers, "TdTableQueueOption must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// Assigns the keyword unchecked. Serializer.CreateObject relies on it, so nodes read from a
      /// stream skip MemberValidation.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableQueueOption(SqlKeyword queue, int __filler)
         :
         base(0)
      {
         Queue = queue;
      }

      /// <summary>
      /// Checked construction with a recorded location; forwards to the overload that passes
      /// isError false.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal TdTableQueueOption(SqlKeyword queue, ref Zenletia.Common.AST.LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(queue) ? queue : null)
      { }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableQueueOption(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword queue)
         : base(ref locationInfo, false)
      {
         Queue = queue;
      }

      /// <summary>
      /// Subclass hook that sets the error flag explicitly; Queue remains null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableQueueOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
      {
      }

      /// <summary>
      /// Error node from raw text, created by NodeFactory; Queue is null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdTableQueueOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         : base(text)
      {
      }

      /// <summary>
      /// Error node with only a location: isError true, Queue null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal TdTableQueueOption(ref Zenletia.Common.AST.LocationInfo locationInfo)
         : base(ref locationInfo, true)
      {}

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected TdTableQueueOption(Zenletia.Common.AST.PlainAtom node)
         : base(node)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => TdConstants.TableQueueOption;

      /// <summary>
      /// Only index 0 is valid and returns the slot filled from Queue; other indexes throw,
      /// consistent with SlotCount of 1.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
      {
         if (index == 0)
         {
            return slot.Fill(Queue);
         }
         throw new ArgumentException("Index out of bounds");
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 1;

      /// <summary>
      /// Error nodes come from the two error constructors; CreateBuilder sets the node as the
      /// builder's Origin.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<TdTableQueueOption, Builder>
      {
         protected override TdTableQueueOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
         {
            return new TdTableQueueOption(ref location);
         }

         protected override TdTableQueueOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
         {
            return new TdTableQueueOption(text);
         }

         public override Builder CreateBuilder(TdTableQueueOption node)
         {
            return new Builder(node);
         }
      }

      /// <summary>
      /// Set on first access to Factory and cached afterwards; the lazy assignment is not locked.
      /// </summary>
      private static NodeFactory factory;
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<TdTableQueueOption, Builder> Factory =>
          factory ?? (factory = new NodeFactory());

      /// <summary>
      /// Emits a new node with the same Queue keyword, passes the replacement and the optional
      /// token source to TrackCopy, then returns it.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public TdTableQueueOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var replacement = TdEmit.Instance.CreateTableQueueOption(Queue);
         this.TrackCopy(replacement, trackerTokenSource);
         return replacement;
      }

      /// <summary>
      /// Runs ctx.Apply on Queue and emits a new node from the result; the current node keeps its
      /// own keyword.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
      {
         return TdEmit.Instance.CreateTableQueueOption(ctx.Apply(Queue));
      }

      /// <summary>
      /// Exposed as the Serializer's Key.
      /// </summary>
      private const long uniqueKey = 639276723624217803L;
      /// <summary>
      /// Exported by MEF under ISerializerDelegate. One value is written and one is read back and
      /// cast to SqlKeyword; a non-null value of another type makes the cast throw.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdTableQueueOption>
      {
         public override long Key => uniqueKey;

         protected override void WriteChildren(TdTableQueueOption node, Zenletia.Common.Serialization.SerializerContext ctx)
         {
            ctx.Write(node.Queue);
         }
         protected override TdTableQueueOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
         {
            return new TdTableQueueOption((SqlKeyword)ctx.Read(), 0);
         }
      }
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public class Builder : Zenletia.Common.AST.CompoundBuilder<TdTableQueueOption>
      {
         public Builder(TdTableQueueOption origin = null)
            : base(origin)
         {
         }
         public override int TypeId => TdConstants.TableQueueOption;
         /// <summary>
         /// An Origin is copied with CopyTrackerToken; without one, the emitter builds the node
         /// from Comments.
         /// </summary>
         protected override TdTableQueueOption BuildImpl()
         {
            if (Origin != null)
            {
               return Origin.Copy(CopyTrackerToken);
            }

            try
            {
               return TdEmit.Instance.TableQueueOption(Comments);
            }
            catch (ArgumentNullException e)
            {
               throw GetMissingMemberException(e);
            }
         }
      }
   }
}
