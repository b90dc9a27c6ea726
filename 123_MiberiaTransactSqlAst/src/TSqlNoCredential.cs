/*
 * Defines an immutable syntax-tree node with two required keyword children, No and Credential,
 * that also serves as an ISqlSetOption. Validating constructors reject null children, and GetSlot
 * exposes the children to generic traversal as two indexed slots. Copy and Replace build new nodes
 * through TSqlEmit.Instance. A nested serializer writes and reads the children in the same fixed
 * order. The nested Builder has no member setters, so it either copies an origin node or emits a
 * new one from its comments; a lazily created static factory supplies builders and error nodes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;




namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// def N TSqlNoCredential : TSqlCompound {
  ///   concrete : ISqlSetOption
  ///   type : "NoCredential"
  ///   Kind key : readonly SqlKeyword no [null]
  ///   TSqlKeyword value : readonly TSqlKeyword credential [null]
  /// }
  /// </summary>
  public class TSqlNoCredential :
    TSqlCompound,
    global::Miberia.AnsiSql.AST.ISqlSetOption
  {
    public readonly global::Miberia.AnsiSql.AST.SqlKeyword No;
    public readonly TSqlKeyword Credential;

    public const string NodeName = "NoCredential";

    [ExcludeFromCodeCoverage]
    internal TSqlNoCredential(global::Miberia.AnsiSql.AST.SqlKeyword no, TSqlKeyword credential) : this(MemberValidation(no, credential) ? no : default, credential, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword no, TSqlKeyword credential)
    {
      // Members are checked in declaration order and only the first null is reported: with no set
      // and credential null, the exception's parameter name is Credential.
      var who = no is null ? "No" : credential is null ? "Credential" : null;
      if (who != null)
      {
        throw new global::System.ArgumentNullException(who, "TSqlNoCredential must not contain null members.");
      }
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlNoCredential(global::Miberia.AnsiSql.AST.SqlKeyword no, TSqlKeyword credential, int __filler) : base(0)
    {
      No = no;
      Credential = credential;
    }
    [ExcludeFromCodeCoverage]
    internal TSqlNoCredential(global::Miberia.AnsiSql.AST.SqlKeyword no, TSqlKeyword credential, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(no, credential) ? no : default, credential) {}

    [ExcludeFromCodeCoverage]
    protected TSqlNoCredential(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword no, TSqlKeyword credential) : base(ref locationInfo, false)
    {
      No = no;
      Credential = credential;
    }
    [ExcludeFromCodeCoverage]
    protected TSqlNoCredential(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [ExcludeFromCodeCoverage]
    protected internal TSqlNoCredential(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
    protected internal TSqlNoCredential(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected TSqlNoCredential(PlainAtom node) : base(node) {}
    

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.NoCredential; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Indexes follow declaration order and must stay in step with SlotCount; any index other
      // than 0 or 1 throws.
      return index switch
      {
        0 => slot.Fill(No),
        1 => slot.Fill(Credential),
        _ => throw new ArgumentException("Index out of bounds"),
      };
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlNoCredential, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlNoCredential, Builder>
    {
      protected override TSqlNoCredential CreateErrorNode(ref LocationInfo location) { return new TSqlNoCredential(ref location); }
      protected override TSqlNoCredential CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlNoCredential(text); }
      public override TSqlNoCredential.Builder CreateBuilder(TSqlNoCredential node) { return new TSqlNoCredential.Builder(node); }
    }
    [ExcludeFromCodeCoverage]
    public TSqlNoCredential Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Passes this node's own children to CreateNoCredential, then hands the new node and the
      // optional token source to TrackCopy.
      var copy = TSqlEmit.Instance.CreateNoCredential(No, Credential);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Each child goes through ctx.Apply before a new node is emitted, so replacements reach the
      // children while this node keeps its readonly fields.
      return TSqlEmit.Instance.CreateNoCredential
      	(
        	ctx.Apply(No),
        	ctx.Apply(Credential)
      	);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlNoCredential>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      protected override void WriteChildren(TSqlNoCredential node, SerializerContext ctx)
      {
        // The write order must match the read order in CreateObject: No first, then Credential.
        ctx.Write(node.No);
        ctx.Write(node.Credential);
      }

      protected override TSqlNoCredential CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so deserialized children skip the null validation.
        return new TSqlNoCredential
        	(
            (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
            (TSqlKeyword)ctx.Read(),
            0
        );
      } 
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlNoCredential>
    {

      public Builder(TSqlNoCredential origin = null) : base(origin)
      {}


      public override int TypeId { get { return TSqlConstants.NoCredential; } }

      protected override TSqlNoCredential BuildImpl()
      {
        // With an origin the builder can only copy it, since it exposes no members to change;
        // otherwise a node is emitted from Comments alone.
        if (Origin != null)
        {
          return Origin.Copy(CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.NoCredential
          	(
          		Comments
          	);
        }
        catch (ArgumentNullException ex)
        {
          // Any ArgumentNullException from emission is replaced by the exception
          // GetMissingMemberException returns.
          throw GetMissingMemberException(ex);
        }
      }
    }
    private const long uniqueKey = 639276723842007409; //TSqlNoCredential
  }
}
