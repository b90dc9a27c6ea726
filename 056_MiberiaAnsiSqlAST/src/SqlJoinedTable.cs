/*
 * Represents a join as a table reference: a left-hand SqlTableReference plus a SqlJoinElement.
 * Because the class itself derives from SqlTableReference, a joined table can be the left side of
 * another one, forming nested chains. Besides the slot, builder, factory, copy and serialization
 * members, it exposes lineage and grammar helpers that inspect the Join slot. The grammar text
 * defers to the join element when it can, and the ON condition and declared join type are read
 * only when Join is a SqlNaturalQualifiedJoin. The internal constructors validate members, while
 * the serializer bypasses validation through the ValidationFiller constructor.
 */
namespace Miberia.AnsiSql.AST
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.Assessment.AssessmentMode.Attributes;
  using Miberia.Assessment.AssessmentMode.Model;
  using SnowFlake.Common.Script.Ast;
  using System;
  using System.Collections.Immutable;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  //============================================================================
  //       Generated class for "JoinedTable" node
  //============================================================================
  [Category("Query", false)]
  public class SqlJoinedTable : SqlTableReference, IDynamicGrammarElement, IScriptLineageRelation, ISqlJoinConditionSource
  {
    #region ----------  slots  ----------

    /// <summary>
    /// Slot 0: the left side of the join, which may itself be a SqlJoinedTable.
    /// </summary>
    public readonly SqlTableReference TableReference;

    /// <summary>
    /// Slot 1: its concrete type decides what the grammar, condition and join-type helpers return.
    /// </summary>
    public readonly SqlJoinElement Join;

    #endregion ////// //////// /////////// //////// ////////////

    /// <summary>
    /// The lineage relation kind of this node.
    /// Represents the join type for downstream consumption.
    /// </summary>
    public RelationKind RelationKind => RelationKind.SelectJoin;

    /// <summary>
    /// The relation kinds that can immediately precede this one.
    /// </summary>
    public ImmutableHashSet<RelationKind> PrecededBy =>
      ImmutableHashSet.Create<RelationKind>()
        .Add(RelationKind.SelectFrom)
        .Add(RelationKind.SelectJoin);

    /// <summary>
    /// Gets the grammar element representation of this joined table.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext) {
      // Any join element that implements IPartialGrammarElement supplies its own text; all others
      // fall back to the literal "JOIN".
      if (Join is IPartialGrammarElement partial) {
        return partial.GetPartialGrammarElement(elementsContext);
      }
      return "JOIN";
    }

    /// <summary>
    /// Gets the ON condition expression from the underlying join element if present.
    /// </summary>
    public SqlExpr GetJoinCondition() {
      // Check for SqlNaturalQualifiedJoin which has Specification with SqlOnCondition
      if (Join is SqlNaturalQualifiedJoin naturalJoin) {
        // Null is returned for a natural qualified join without a specification, for one whose
        // specification is not a SqlOnCondition, and for any other join element type.
        if (naturalJoin.Specification.HasValue) {
          if (naturalJoin.Specification.Value is SqlOnCondition onCondition) {
            return onCondition.Condition;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the declared join type (Left, Right, Full, Inner) from the underlying join element.
    /// </summary>
    /// <returns>The SqlJoinType, or null if not specified.</returns>
    public SqlJoinType GetDeclaredJoinType() {
      // Null is returned both when the join element is not a SqlNaturalQualifiedJoin and when it
      // is one with no Type set, so callers cannot tell these cases apart.
      if (Join is SqlNaturalQualifiedJoin naturalJoin) {
        if (naturalJoin.Type.HasValue) {
          return naturalJoin.Type.Value;
        }
      }
      return null;
    }

    // ----------  Internal constructors    -----------------------------------
    [ExcludeFromCodeCoverage]
    internal SqlJoinedTable(SqlTableReference tableReference, SqlJoinElement join)
      : this(SqlJoinedTable.MemberValidation(tableReference, join) ? tableReference : null, join, ValidationFiller.Validated)
    {}

    // ----------  Private constructors    ------------------------------------
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlTableReference tableReference, SqlJoinElement join) {
      // Checks tableReference first and, when it is null, uses SqlTableReference.NodeName as the
      // parameter name; only then is join checked under the name "Join".
      var __name = tableReference == null ? SqlTableReference.NodeName : join == null ? "Join" : null;
      if (__name != null)
        throw new ArgumentNullException(__name, $"{nameof(SqlJoinedTable)} must not contain null members.");
      // Always true when reached, so the constructor's ternary always keeps tableReference; the
      // ternary only serves to run the check before chaining.
      return true;
    }

    /// <summary>
    /// Stores both members without checks; Serializer.CreateObject reaches the node through this
    /// path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlJoinedTable(SqlTableReference tableReference, SqlJoinElement join, ValidationFiller __filler)
      : base(__filler) {
      this.TableReference = tableReference;
      this.Join = join;
    }

    [ExcludeFromCodeCoverage]
    internal SqlJoinedTable(SqlTableReference tableReference, SqlJoinElement join, ref LocationInfo locationInfo)
      : this(ref locationInfo, SqlJoinedTable.MemberValidation(tableReference, join) ? tableReference : null, join)
    {}

    /// <summary>
    /// Non-error node with a source location; validation has already run in the internal overload
    /// that chains here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlJoinedTable(ref LocationInfo locationInfo, SqlTableReference tableReference, SqlJoinElement join)
      : base(ref locationInfo, false) {
      this.TableReference = tableReference;
      this.Join = join;
    }

    // ----------  Protected error constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinedTable(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    // ----------  Internal error constructors    -----------------
    [ExcludeFromCodeCoverage]
    protected internal SqlJoinedTable(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Error node: the error flag is true and both slots remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlJoinedTable(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlJoinedTable(PlainAtom node)
      : base(node) {
    }

    public const string NodeName = "JoinedTable";

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.JoinedTable;

    #region ////////  Private/Protected/Non public    ////////////

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Valid indices are 0 and 1, matching SlotCount; any other index throws ArgumentException.
      switch (index) {
        case 0:
          return slot.Fill(this.TableReference);
        case 1:
          return slot.Fill(this.Join);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    #endregion ////// /////////////// //////// ////////////

    // ----------  Builder    -------------
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlJoinedTable>
    {
      /// <summary>
      /// Each Member holds either a node assigned through the property or a builder attached
      /// through the builder accessors, and BuildImpl reads it through GetValue.
      /// </summary>
      private Member<SqlTableReference> tableReference;

      private Member<SqlJoinElement> join;

      /// <summary>
      /// Copies both members from the origin so that unchanged members carry over when the builder
      /// is built.
      /// </summary>
      public Builder(SqlJoinedTable origin = null) : base(origin) {
        if (origin != null) {
          this.tableReference.Value = origin.TableReference;
          this.join.Value = origin.Join;
        }
      }

      public override int TypeId => SqlConstants.JoinedTable;

      public SqlTableReference TableReference {
        get { return tableReference.Value; }
        // Null is rejected with ArgumentNullException, so this property cannot clear the member.
        set { this.tableReference.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableReference value can't be null."), this); }
      }

      /// <summary>
      /// Returns a builder for a specific subtype of SqlTableReference, obtained through the given
      /// factory and bound to the tableReference member.
      /// </summary>
      public TBuilder GetTableReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlTableReference
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder) this).GetBuilder<SqlTableReference, TNode, TBuilder>(factory, ref tableReference);
      }

      public void SetTableReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlTableReference {
        // Attaches an external builder as the source of this member in place of a fixed node.
        this.tableReference.SetBuilder(builder, this);
      }

      public MemberProxy<SqlTableReference> GetTableReferenceSlot() {
        // Exposes the tableReference field by reference so the proxy can read and write the member
        // in place.
        return CreateMemberProxy<Builder, SqlTableReference>(this, b => ref b.tableReference);
      }

      public SqlJoinElement Join {
        get { return join.Value; }
        // As with TableReference, a null value throws instead of clearing the member.
        set { this.join.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Join value can't be null."), this); }
      }

      /// <summary>
      /// Same pattern as the table reference accessors, applied to the join member.
      /// </summary>
      public TBuilder GetJoinBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlJoinElement
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder) this).GetBuilder<SqlJoinElement, TNode, TBuilder>(factory, ref join);
      }

      public void SetJoinBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlJoinElement {
        this.join.SetBuilder(builder, this);
      }

      public MemberProxy<SqlJoinElement> GetJoinSlot() {
        return CreateMemberProxy<Builder, SqlJoinElement>(this, b => ref b.join);
      }

      protected override SqlJoinedTable BuildImpl() {
        if (Origin != null) {
          // Origin.Copy replaces any null argument with the origin's value, so a member whose
          // GetValue yields null keeps the origin's child.
          return Origin.Copy(
            tableReference.GetValue(),
            join.GetValue(),
            CopyTrackerToken);
        }
        else {
          try {
            // Without an origin, any ArgumentNullException from node creation is rethrown as the
            // builder's missing-member exception.
            return SqlEmit.Instance.JoinedTable(
              tableReference.GetValue(),
              join.GetValue());
          }
          catch (ArgumentNullException ex) {
            throw GetMissingMemberException(ex);
          }
        }
      }
    } // of class Builder

    // ----------  Factory    ------------
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlJoinedTable, Builder>
    {
      protected override SqlJoinedTable CreateErrorNode(ref LocationInfo location) {
        return new SqlJoinedTable(ref location);
      }

      protected override SqlJoinedTable CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlJoinedTable(text);
      }

      public override Builder CreateBuilder(SqlJoinedTable node) {
        return new SqlJoinedTable.Builder(node);
      }
    }

    /// <summary>
    /// The NodeFactory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlJoinedTable, Builder> Factory => (factory ?? (factory = new NodeFactory()));

    #region ////////  Copying and Equality    ////////////

    [ExcludeFromCodeCoverage]
    public SqlJoinedTable Copy(
      SqlTableReference tableReference = null,
      SqlJoinElement join = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      // Null arguments keep the current children, so Copy can replace the table reference, the
      // join or both, but never clear them.
      SqlJoinedTable result = SqlEmit.Instance.CreateJoinedTable(
        tableReference ?? this.TableReference,
        join ?? this.Join);
      // Records the copy relationship, using the optional token source.
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Both children go through the replacer context in slot order before the new node is built.
      return SqlEmit.Instance.CreateJoinedTable(
        ctx.Apply(this.TableReference),
        ctx.Apply(this.Join));
    }

    #endregion ////// //////// ////////////

    // Serialization support
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlJoinedTable>
    {
      public override long Key => uniqueKey;

      protected override void WriteChildren(SqlJoinedTable node, SerializerContext ctx) {
        // The write order TableReference then Join must match the read order and casts in
        // CreateObject.
        ctx.Write(node.TableReference);
        ctx.Write(node.Join);
      }

      protected override SqlJoinedTable CreateObject(SerializerContext ctx) {
        // Reads the children in write order and casts them; the Filler constructor skips
        // MemberValidation.
        return new SqlJoinedTable(
          (SqlTableReference) ctx.Read(),
          (SqlJoinElement) ctx.Read(),
          ValidationFiller.Filler);
      }
    }  // of SqlJoinedTable.Serializer class
    #region ----------  Hash  ----------

    /// <summary>
    /// Value returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723485840762L;

    #endregion // of Hash ////////////////////////////////////////////////////////


  } // of class SqlJoinedTable

} // of namespace Miberia.AnsiSql.AST
