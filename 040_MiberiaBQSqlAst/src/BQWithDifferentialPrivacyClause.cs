/*
 * Represents a query clause made of a WITH keyword, a DIFFERENTIAL PRIVACY keyword and an options
 * list as an immutable syntax-tree node. The public-facing constructors check all three members
 * and throw ArgumentNullException on the first null one, while the protected ones skip that check
 * or build error nodes from a location or raw text. The children are exposed in a fixed order
 * (With, DifferentialPrivacy, OptionsList) through GetSlot, and the nested Serializer writes and
 * reads them in that same order. Copy, Replace and the nested Builder produce new instances
 * through BQEmit.Instance, and only the options list can be swapped out.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.BQ.Sql.Ast
{
   [Category("Query")]
   [GrammarElement("WITH DIFFERENTIAL PRIVACY")]
   public class BQWithDifferentialPrivacyClause : BQCompound, ISqlSelectBodyStartOption
   {
      /// <summary>
      /// The three children are non-null after a validating constructor, but the error-node
      /// constructors never assign them, so they stay null there.
      /// </summary>
      public readonly SqlKeyword With;
      public readonly BQKeyword DifferentialPrivacy;
      public readonly BQOptions OptionsList;
      public new const string NodeName = "WithDifferentialPrivacyClause";
      /// <summary>
      /// Created by the Factory property on first access and reused afterwards.
      /// </summary>
      private static NodeFactory factory = null;
      /// <summary>
      /// Returned as Serializer.Key to identify this node type when serialized data is read back.
      /// </summary>
      private const long uniqueKey = 639276723730190280L;

      /// <summary>
      /// The unused __filler parameter only separates this signature from the validating
      /// constructor; it skips MemberValidation, which is why Serializer.CreateObject calls it.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected BQWithDifferentialPrivacyClause(SqlKeyword with, BQKeyword differentialPrivacy, BQOptions optionsList, int __filler) : base(0)
      {
         With = with;
         DifferentialPrivacy = differentialPrivacy;
         OptionsList = optionsList;
      }

      /// <summary>
      /// MemberValidation runs inside the this(...) argument list, so it throws before any field is
      /// assigned; it returns true only so that `with` passes through unchanged.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal BQWithDifferentialPrivacyClause(SqlKeyword with, BQKeyword differentialPrivacy, BQOptions optionsList)
         : this(MemberValidation(with, differentialPrivacy, optionsList) ? with : null, differentialPrivacy, optionsList, 0)
      { }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword with, BQKeyword differentialPrivacy, BQOptions optionsList)
      {
         // Checks run in member order, so if both With and OptionsList are null the exception
         // names "With".
         string param = with == null ? "With" : differentialPrivacy == null ? "DifferentialPrivacy" : optionsList == null ? "OptionsList" : null;
         if (param != null)
         {
            throw new System.ArgumentNullException(param, $"{nameof(BQWithDifferentialPrivacyClause)} must not contain null members.");
         }
         return true;
      }

      /// <summary>
      /// Builds a non-error node at the given location without checking members.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected BQWithDifferentialPrivacyClause(ref LocationInfo locationInfo, SqlKeyword with, BQKeyword differentialPrivacy, BQOptions optionsList) : base(ref locationInfo, false)
      {
         With = with;
         DifferentialPrivacy = differentialPrivacy;
         OptionsList = optionsList;
      }

      /// <summary>
      /// Validating counterpart of the location constructor; ref LocationInfo comes last so the
      /// signature differs from the protected one.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      internal BQWithDifferentialPrivacyClause(SqlKeyword with, BQKeyword differentialPrivacy, BQOptions optionsList, ref LocationInfo locationInfo)
         : this(ref locationInfo, MemberValidation(with, differentialPrivacy, optionsList) ? with : null, differentialPrivacy, optionsList)
      { }

      /// <summary>
      /// Lets a subclass choose the error flag itself.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected BQWithDifferentialPrivacyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal BQWithDifferentialPrivacyClause(Sequence<PlainAtom> text) : base(text)
      {
      }

      /// <summary>
      /// Location-only nodes are always marked as errors, with all three children left null.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected internal BQWithDifferentialPrivacyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected BQWithDifferentialPrivacyClause(PlainAtom node) : base(node)
      {
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType => BQConstants.WithDifferentialPrivacyClause;

      /// <summary>
      /// Slot indices 0, 1 and 2 map to With, DifferentialPrivacy and OptionsList; any other index
      /// throws, so this must agree with SlotCount.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int GetSlot(int index, ref Slot slot)
      {
         switch (index)
         {
            case 0:
               return slot.Fill(With);
            case 1:
               return slot.Fill(DifferentialPrivacy);
            case 2:
               return slot.Fill(OptionsList);
         }
         throw new System.ArgumentException("Index out of bounds");
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int SlotCount => 3;

      /// <summary>
      /// Lazily creates the shared NodeFactory used to build error nodes and builders.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public static Zenletia.Common.AST.Factory<BQWithDifferentialPrivacyClause, Builder> Factory => factory ?? (factory = new NodeFactory());

      /// <summary>
      /// Create a copy of current instanceBQWithDifferentialPrivacyClause
      /// TrackerTokenSource will be the tokensource that this copy is coming from
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public BQWithDifferentialPrivacyClause Copy(BQOptions optionsList = null, ICopyTrackerTokenSource trackerTokenSource = null)
      {
         // A null optionsList keeps the current one, so Copy() with no arguments reproduces the
         // clause; the two keywords are always carried over.
         var result = BQEmit.Instance.CreateWithDifferentialPrivacyClause(With, DifferentialPrivacy, optionsList ?? OptionsList);
         // Records where the copy came from, using trackerTokenSource when it is given.
         TrackCopy(result, trackerTokenSource);
         return result;
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override Compound Replace(ReplacerContext ctx)
      {
         // Each child goes through the replacer context, and the result is rebuilt through BQEmit,
         // so a replacement that yields null for a member is rejected there.
         return BQEmit.Instance.CreateWithDifferentialPrivacyClause(ctx.Apply(With), ctx.Apply<BQKeyword>(DifferentialPrivacy), ctx.Apply<BQOptions>(OptionsList));
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      private class NodeFactory : Zenletia.Common.AST.Factory<BQWithDifferentialPrivacyClause, Builder>
      {
         /// <summary>
         /// Error nodes from a location come from the constructor that sets isError to true.
         /// </summary>
         protected override BQWithDifferentialPrivacyClause CreateErrorNode(ref LocationInfo location)
         {
            return new BQWithDifferentialPrivacyClause(ref location);
         }

         protected override BQWithDifferentialPrivacyClause CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new BQWithDifferentialPrivacyClause(text);
         }

         public override Builder CreateBuilder(BQWithDifferentialPrivacyClause node)
         {
            return new Builder(node);
         }
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<BQWithDifferentialPrivacyClause>
      {
         public override long Key => uniqueKey;

         /// <summary>
         /// Write order must match the Read order in CreateObject.
         /// </summary>
         protected override void WriteChildren(BQWithDifferentialPrivacyClause node, SerializerContext ctx)
         {
            ctx.Write(node.With);
            ctx.Write(node.DifferentialPrivacy);
            ctx.Write(node.OptionsList);
         }

         /// <summary>
         /// The final 0 selects the unvalidated constructor, so children are restored as read
         /// without null checks.
         /// </summary>
         protected override BQWithDifferentialPrivacyClause CreateObject(SerializerContext ctx)
         {
            return new BQWithDifferentialPrivacyClause(
               (SqlKeyword)ctx.Read(), (BQKeyword)ctx.Read(), (BQOptions)ctx.Read(),
               0);
         }
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public new class Builder : Zenletia.Common.AST.CompoundBuilder<BQWithDifferentialPrivacyClause>
      {
         /// <summary>
         /// Only OptionsList is a builder member; the keywords come from Origin or are supplied by
         /// BQEmit when built.
         /// </summary>
         public Builder(BQWithDifferentialPrivacyClause origin = null) : base(origin)
         {
            if (origin != null)
            {
               optionsList.Value = origin.OptionsList;
            }
         }

         public override int TypeId { get => BQConstants.WithDifferentialPrivacyClause; }
         /// <summary>
         /// Null is rejected here rather than at Build time.
         /// </summary>
         public BQOptions OptionsList { get => optionsList.Value; set => optionsList.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "OptionsList value can't be null."), this); }
         public TBuilder GetOptionsListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : BQOptions where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref optionsList);
         public BQOptions.Builder GetOptionsListBuilder() => GetOptionsListBuilder(BQOptions.Factory);
         public void SetOptionsListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQOptions => optionsList.SetBuilder(builder, this);
         /// <summary>
         /// The static lambda returns a ref to the optionsList field, so the proxy reads and writes
         /// this builder's own member.
         /// </summary>
         public MemberProxy<BQOptions> GetOptionsListSlot() => CreateMemberProxy<Builder, BQOptions>(this, static (Builder builder) => ref builder.optionsList);
         Member<BQOptions> optionsList;

         protected override BQWithDifferentialPrivacyClause BuildImpl()
         {
            if (Origin != null)
            {
               // A pending nested builder takes priority over a stored value, and copying from
               // Origin keeps its keywords.
               return Origin.Copy(optionsList.Builder?.Build() ?? optionsList.Value, CopyTrackerToken);
            }
            try
            {
               // Without an origin, BQEmit creates the clause from the options and attached
               // comments; if the options are missing, its ArgumentNullException is turned into a
               // missing-member error.
               return BQEmit.Instance.WithDifferentialPrivacyClause(optionsList.Builder?.Build() ?? optionsList.Value, this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
               throw GetMissingMemberException(ex);
            }
         }
      }
   }
}
