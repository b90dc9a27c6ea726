/*
 * Represents the ADD-constraint clause of a DB2 ALTER NICKNAME statement as an immutable
 * syntax-tree node with two children: the ADD keyword and a table constraint definition. The
 * validating constructors reject null children. The filler constructor, which the serializer uses,
 * and the error-node constructors do not check for null. GetSlot exposes the children in a fixed
 * order, and the nested serializer writes and reads them in that same order. New or changed nodes
 * come from the Builder, which edits only the constraint and then either copies an origin node or
 * asks Db2Emit to create a fresh one.
 */
#pragma warning disable 1591
#pragma warning disable 279
#pragma warning disable 162
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2AlterNicknameAddConstraint : Db2AlterNicknameRequiredStatements {

    /// <summary>
    /// Both children are set once by a constructor; only the validating constructors guarantee that
    /// neither is null, and the error-node constructors leave both unset.
    /// </summary>
    public readonly SqlKeyword Add;
    public readonly SqlTableConstraintDefinition ConstraintStatements;

    public const string NodeName = "AlterNicknameAddConstraint";

    /// <summary>
    /// Created on the first read of Factory and reused for every later read.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key so the serialization framework can tell this node type's records
    /// apart from other node types.
    /// </summary>
    private const long uniqueKey = 639276723740024020L;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer because no statement can come
    /// before a chained this(...) call; it either returns true, so add passes through unchanged, or
    /// throws before any field is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAddConstraint(SqlKeyword add, SqlTableConstraintDefinition constraintStatements)
      : this(MemberValidation(add, constraintStatements) ? add : null, constraintStatements, 0) {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword add, SqlTableConstraintDefinition constraintStatements) {
      // Checks the members in declaration order, so when both are null the exception names Add,
      // not ConstraintStatements.
      var memberName =
        add == null ? "Add"
        : constraintStatements == null ? "ConstraintStatements"
        : null;
      if (memberName != null)
        throw new ArgumentNullException(memberName,  "Db2AlterNicknameAddConstraint must not contain null members.");
      return true;
    }

    /// <summary>
    /// Assigns without checks; the int parameter only separates this overload from the validating
    /// one, and Serializer.CreateObject calls it to rebuild stored nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAddConstraint(SqlKeyword add, SqlTableConstraintDefinition constraintStatements, int __filler)
      : base(0) {
      this.Add = add;
      this.ConstraintStatements = constraintStatements;
    }

    /// <summary>
    /// Same null check as the two-argument constructor, but also records the source location passed
    /// by reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAddConstraint(SqlKeyword add, SqlTableConstraintDefinition constraintStatements, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(add, constraintStatements) ? add : null, constraintStatements) {}

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAddConstraint(ref LocationInfo locationInfo, SqlKeyword add, SqlTableConstraintDefinition constraintStatements)
      : base(ref locationInfo, false) {
      this.Add = add;
      this.ConstraintStatements = constraintStatements;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAddConstraint(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {}

    /// <summary>
    /// Builds a node from raw text atoms instead of parsed children; NodeFactory uses it for error
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameAddConstraint(Sequence<PlainAtom> text)
      : base(text) {}

    /// <summary>
    /// Error node from a location: passes true for isError and leaves both children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameAddConstraint(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameAddConstraint(PlainAtom node)
      : base(node) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AlterNicknameAddConstraint; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 maps to Add and index 1 to ConstraintStatements, matching SlotCount of 2; any
      // other index throws.
      switch (index) {
        case 0: return slot.Fill(this.Add);
        case 1: return slot.Fill(this.ConstraintStatements);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static new Factory<Db2AlterNicknameAddConstraint,Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Keeps Add and replaces the constraint only when one is given, so a call with no arguments
    /// yields an equal new node, which TrackCopy then links to this node using the optional token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameAddConstraint Copy(SqlTableConstraintDefinition constraintStatements  = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var copy = Db2Emit.Instance.CreateAlterNicknameAddConstraint(this.Add, constraintStatements ?? this.ConstraintStatements);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Runs the replacer over each child in slot order and builds a new node from the results; this
    /// node is not changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return
        Db2Emit.Instance.CreateAlterNicknameAddConstraint(
          ctx.Apply((SqlKeyword)this.Add),
          ctx.Apply((SqlTableConstraintDefinition)this.ConstraintStatements)
        );
    }

    /// <summary>
    /// Backs the public Factory property, supplying error nodes and builders for this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<Db2AlterNicknameAddConstraint,Builder> {

      protected override Db2AlterNicknameAddConstraint CreateErrorNode(ref LocationInfo location) {
        return new Db2AlterNicknameAddConstraint(ref location);
      }

      protected override Db2AlterNicknameAddConstraint CreateErrorNode(Sequence<PlainAtom> text) {
        return new Db2AlterNicknameAddConstraint(text);
      }

      public override Builder CreateBuilder(Db2AlterNicknameAddConstraint node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterNicknameAddConstraint> {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes Add first and ConstraintStatements second; CreateObject reads in the same order, so
      /// the two methods must change together.
      /// </summary>
      protected override void WriteChildren(Db2AlterNicknameAddConstraint node, SerializerContext ctx) {
        ctx.Write(node.Add);
        ctx.Write(node.ConstraintStatements);
      }

      /// <summary>
      /// Goes through the unchecked filler constructor, so null children read from the stream are
      /// not rejected here.
      /// </summary>
      protected override Db2AlterNicknameAddConstraint CreateObject(SerializerContext ctx) {
        return new Db2AlterNicknameAddConstraint(
            (SqlKeyword)ctx.Read(),
            (SqlTableConstraintDefinition)ctx.Read(),
            0
          );
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<Db2AlterNicknameAddConstraint> {
      /// <summary>
      /// Only the constraint is editable; BuildImpl keeps the origin's Add when copying and passes
      /// no Add to Db2Emit when building from scratch.
      /// </summary>
      Member<SqlTableConstraintDefinition> constraintStatements;

      public Builder(Db2AlterNicknameAddConstraint origin = null):
        base(origin) {

        if (origin != null) {
          this.constraintStatements.Value = origin.ConstraintStatements;
        }
      }

      public override int TypeId { get { return Db2Constants.AlterNicknameAddConstraint; } }

      public SqlTableConstraintDefinition ConstraintStatements {
        get { return this.constraintStatements.Value; }
        set {
          // Null is rejected whether or not the builder has an origin.
          this.constraintStatements.SetValue(value ?? throw new ArgumentNullException("value", "ConstraintStatements value can't be null."), this);
        }
      }

      /// <summary>
      /// Gets a nested builder for the constraint from the given factory, working through the same
      /// member that BuildImpl reads.
      /// </summary>
      public TBuilder GetConstraintStatementsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
        where TNode : SqlTableConstraintDefinition
        where TBuilder : BaseBuilder,IAstBuilder<TNode> {
        return GetBuilder(factory, ref constraintStatements);
      }

      /// <summary>
      /// Shortcut that uses the constraint definition type's own factory.
      /// </summary>
      public SqlTableConstraintDefinition.Builder GetConstraintStatementsBuilder() {
        return this.GetConstraintStatementsBuilder(SqlTableConstraintDefinition.Factory);
      }

      public void SetConstraintStatementsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableConstraintDefinition {
        this.constraintStatements.SetBuilder(builder, this);
      }

      /// <summary>
      /// Exposes the constraint member by reference through a proxy bound to this builder.
      /// </summary>
      public MemberProxy<SqlTableConstraintDefinition> GetConstraintStatementsSlot() {
        return CreateMemberProxy(this,  (Builder builder) => ref builder.constraintStatements);
      }

      /// <summary>
      /// With an origin, copies it using the current constraint and this builder's tracker token;
      /// without one, creates a new node and turns a null-argument failure into the missing-member
      /// exception.
      /// </summary>
      protected override Db2AlterNicknameAddConstraint BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(constraintStatements.GetValue(), CopyTrackerToken);
        }
        else {
          try {
            return Db2Emit.Instance.AlterNicknameAddConstraint(
                constraintStatements.GetValue(),
                Comments
            );
          } catch (ArgumentNullException err) {throw GetMissingMemberException(err);}
        }
      }
    }
  }
}
#pragma warning restore 162
#pragma warning restore 279
#pragma warning restore 1591
