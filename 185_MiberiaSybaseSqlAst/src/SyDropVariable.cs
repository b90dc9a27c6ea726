/*
 * Defines the syntax-tree node for a Sybase DROP VARIABLE statement, with two keywords and a
 * comma-separated list of variable names, plus its factory, binary serializer and builder. Code
 * that works on drop statements in general sees the names through GetObjectNames and the statement
 * type through GetElementKind. The constructors validate children, GetSlot exposes them for tree
 * walking, and Copy, Replace and the Builder rebuild the node through SyEmit. The Builder lets the
 * name list be set directly or edited through a sequence builder that is created on demand, and
 * the sequence builder's result wins when both exist.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Sybase.Sql.Ast
{
  [GrammarElement("DROP VARIABLE")]
  [Category("Statement")]
  public class SyDropVariable: Miberia.AnsiSql.AST.SqlDropStatement, ISyAst
  {
    /// <summary>
    /// The name of the node as it appears in the XML
    /// </summary>
    public const string NodeName = "DropVariable";
    /// <summary>
    /// Set once by the static constructor and read by every instance constructor.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node kind in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723919656126L;

    public readonly SqlKeyword Drop;
    public readonly SyKeyword Variable;
    /// <summary>
    /// The names and the commas between them are held in one sequence; GetObjectNames returns it
    /// directly as the dropped objects.
    /// </summary>
    public readonly Sequence<SqlName, SqlComma> VariableNames;
    public override IEnumerable<ISqlName> GetObjectNames()
    {
      return this.VariableNames;
    }

    public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
    {
      return ElementKind.DropVariable;
    }
    #region Constructor and Children

    /// <summary>
    /// Validation runs in the constructor initializer, so a null child throws before any field is
    /// set; the ternary always yields drop.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SyDropVariable(SqlKeyword drop, SyKeyword variable, Sequence<SqlName, SqlComma> variableNames) : this(MemberValidation(drop, variable, variableNames) ? drop : null, variable, variableNames, 0)
    {
    }

    /// <summary>
    /// Checks run in child order, so if Variable and VariableNames are both null the exception
    /// names "Variable".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword drop, SyKeyword variable, Sequence<SqlName, SqlComma> variableNames)
    {
      var __invalidChildName = 
        drop == null ? "Drop" : 
        variable == null ? "Variable" : 
        variableNames == null ? "VariableNames" :
        null;
      if (__invalidChildName != null)
        throw new System.ArgumentNullException(__invalidChildName, "SyDropVariable must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int parameter only separates this unvalidated signature from the validating one; the
    /// Serializer uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyDropVariable(SqlKeyword drop, SyKeyword variable, Sequence<SqlName, SqlComma> variableNames, int __filler) : base(0)
    {
      _ = InitToken;
      this.Drop = drop;
      this.Variable = variable;
      this.VariableNames = variableNames;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SyDropVariable(SqlKeyword drop, SyKeyword variable, Sequence<SqlName, SqlComma> variableNames, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(drop, variable, variableNames) ? drop : null, variable, variableNames)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyDropVariable(ref LocationInfo locationInfo, SqlKeyword drop, SyKeyword variable, Sequence<SqlName, SqlComma> variableNames)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Drop = drop;
      this.Variable = variable;
      this.VariableNames = variableNames;
    }

    /// <summary>
    /// These constructors set no children and exist for error nodes; NodeFactory uses the text and
    /// location overloads.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyDropVariable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SyDropVariable(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SyDropVariable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SyDropVariable(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SyConstants.DropVariable;
      }
    }

    /// <summary>
    /// Slot 2 is filled by the sequence itself rather than by slot.Fill, so the name list appears
    /// as one slot; SlotCount must stay 3 to match the cases.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(Int32 index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
          return slot.Fill(this.Drop);
        case 1:
          return slot.Fill(this.Variable);
        case 2:
          return this.VariableNames.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 3;
      }
    }
    #endregion

    #region Factory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SyDropVariable, Builder>
    {
      protected override SyDropVariable CreateErrorNode(ref LocationInfo location)
      {
        return new SyDropVariable(ref location);
      }
      protected override SyDropVariable CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SyDropVariable(text);
      }
      public override Builder CreateBuilder(SyDropVariable node)
      {
        return new Builder(node);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SyDropVariable, Builder> Factory
    {
      get
      {
        // Created on first access and cached in the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }
    #endregion

    #region Copy
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SyDropVariable Copy(Sequence<SqlName, SqlComma> variableNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null argument keeps the existing name sequence; Drop and Variable are always reused, so
      // only the list can change.
      var __newNode = SyEmit.Instance.CreateDropVariable(this.Drop, this.Variable, variableNames ?? this.VariableNames);
      this.TrackCopy(__newNode, trackerTokenSource);
      return __newNode;
    }
    #endregion
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, including the whole name sequence, goes through the replacer context before
      // the statement is rebuilt.
      return SyEmit.Instance.CreateDropVariable(ctx.Apply(this.Drop), ctx.Apply(this.Variable), ctx.Apply(this.VariableNames));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return SyLanguageServices.Instance; }
    }

    static SyDropVariable()
    {
      InitToken = SyLanguageServices.InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SyDropVariable>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(SyDropVariable node, SerializerContext ctx)
      {
        ctx.Write(node.Drop);
        ctx.Write(node.Variable);
        // The sequence writes itself, and CreateObject reads it back with the matching
        // Sequence.Read after the two keywords, so the order must not change.
        node.VariableNames.Serialize(ctx);
      }

      protected override SyDropVariable CreateObject(SerializerContext ctx)
      {
        // Uses the non-validating constructor, so nulls from the stream are not rejected here.
        return new SyDropVariable(
          (SqlKeyword)ctx.Read(),
          (SyKeyword)ctx.Read(),
          Sequence<SqlName, SqlComma>.Read(ctx),
          0);
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SyDropVariable>
    {
      public Builder(SyDropVariable origin = null): base(origin)
      {
        if (origin != null)
        {
          // Starts from the origin's list, so a builder that is never edited rebuilds the same
          // names.
          this.variableNames = origin.VariableNames;
        }
      }
      public override int TypeId
      {
        get { return SyConstants.DropVariable; }
      }
      Sequence<SqlName, SqlComma> variableNames;
      SequenceBuilder<SqlName, SqlComma> variableNamesBuilder;
      public SequenceBuilder<SqlName, SqlComma> VariableNamesBuilder
      {
        get
        {
          // Created on first access from the current name sequence and cached until VariableNames
          // is set again.
          return variableNamesBuilder ?? (variableNamesBuilder = base.CreateSequenceBuilder(variableNames));
        }
      }

      public Sequence<SqlName, SqlComma> VariableNames
      {
        get
        {
          return this.variableNames;
        }
        // Clearing the sequence builder makes the newly assigned sequence take effect; without it,
        // a builder created earlier would still win in BuildImpl.
        set
        {
          this.variableNames = value;
          base.SetModified();
          this.variableNamesBuilder = null;
        }
      }


      protected override SyDropVariable BuildImpl()
      {
        var origin = base.Origin;
        if (origin != null)
        {
          // A sequence builder's result takes precedence, and the plain field is the fallback if
          // no builder exists or its Build returns null; if that is also null, Copy keeps the
          // origin's names.
          return origin.Copy((this.variableNamesBuilder != null ? variableNamesBuilder.Build() : null) ?? this.variableNames, CopyTrackerToken);
        }
        try
        {
          // With no origin, the emitter supplies the keywords; an ArgumentNullException from it,
          // such as for a missing name list, is rethrown through GetMissingMemberException.
          return SyEmit.Instance.DropVariable((this.variableNamesBuilder != null ? variableNamesBuilder.Build() : null) ?? this.variableNames, this.Comments);
        }
        catch(System.ArgumentNullException __e)
        {
          throw base.GetMissingMemberException(__e);
        }
      }
    }
  }
}
