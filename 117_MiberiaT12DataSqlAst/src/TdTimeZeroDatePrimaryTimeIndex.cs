/*
 * Defines an immutable syntax-tree node whose only child is a SQL date literal, and which serves
 * as a primary time index option. The internal constructors check that the literal is not null and
 * then chain to protected constructors that store it. The error-node constructors used by
 * NodeFactory leave the literal unset. The child is exposed through a single slot at index 0. Copy
 * and Replace rebuild the node through TdEmit, while the serializer writes the one child and reads
 * it back. Builder holds the literal as a mutable member and turns a missing value into a
 * missing-member error when it builds.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static System.StringComparer;

namespace Miberia.T12Data.Sql.Ast
{
#line default
  public class TdTimeZeroDatePrimaryTimeIndex :  TdCompound , 
          ITdOptionPrimaryTimeIndex{
    public readonly SqlDateLiteral DateLiteral;
    public const string NodeName = "TimeZeroDatePrimaryTimeIndex";
    /// <summary>
    /// Validation runs inside the chained argument because a constructor initializer cannot run
    /// statements first. MemberValidation either throws or returns true, so the default branch is
    /// never taken. The 0 argument only selects the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    internal TdTimeZeroDatePrimaryTimeIndex (SqlDateLiteral dateLiteral) 
            : this(MemberValidation(dateLiteral) ? dateLiteral : default, 0){}
    [ExcludeFromCodeCoverage()]
    static bool MemberValidation(SqlDateLiteral dateLiteral){
      // With a single member, error is either null or "DateLiteral", and that value becomes the
      // exception's parameter name.
      string error = null;
      if(dateLiteral is null) error = "DateLiteral";
      if(error is not null){
        throw new ArgumentNullException(error, "TdTimeZeroDatePrimaryTimeIndex must not contain null members.");
      }
      else return true;
    }

    /// <summary>
    /// Stores the literal without validation; Serializer.CreateObject uses this overload.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdTimeZeroDatePrimaryTimeIndex (SqlDateLiteral dateLiteral, int __filler) : base(0){
      this.DateLiteral = dateLiteral;
    }
    [ExcludeFromCodeCoverage()]
    internal TdTimeZeroDatePrimaryTimeIndex (SqlDateLiteral dateLiteral, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(dateLiteral) ? dateLiteral : default){}
    /// <summary>
    /// Passes false to the base as the error flag, because this node carries a real child.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdTimeZeroDatePrimaryTimeIndex (ref LocationInfo locationInfo, SqlDateLiteral dateLiteral) 
            : base(ref locationInfo, false){
      this.DateLiteral = dateLiteral;
    }

    /// <summary>
    /// The constructors from here down leave DateLiteral unassigned; NodeFactory uses the text and
    /// location overloads to build error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected TdTimeZeroDatePrimaryTimeIndex (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

    [ExcludeFromCodeCoverage()]
    protected internal TdTimeZeroDatePrimaryTimeIndex (Sequence<PlainAtom> text) : base(text){}

    [ExcludeFromCodeCoverage()]
    protected internal TdTimeZeroDatePrimaryTimeIndex (ref LocationInfo locationInfo) : base(ref locationInfo, true){}

    [ExcludeFromCodeCoverage()]
    protected TdTimeZeroDatePrimaryTimeIndex (PlainAtom node) : base(node){}
    #region AST Boilerplate members
    [ExcludeFromCodeCoverage()]
    protected override int AstType => 
            TdConstants.TimeZeroDatePrimaryTimeIndex;

    /// <summary>
    /// Only index 0 is valid, which matches SlotCount of 1. For example, index 1 throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot){
      switch(index){
        case 0: return slot.Fill(this.DateLiteral);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount => 1;
    #region factory, builder, and rewrite

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static NodeFactory factory = null;

    [ExcludeFromCodeCoverage()]
    public static Factory<TdTimeZeroDatePrimaryTimeIndex, Builder> Factory => factory ?? (factory = new NodeFactory());
    
    /// <summary>
    /// Copies the literal deeply, passing the same arguments to its Copy, and then records the link
    /// between original and copy through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    public TdTimeZeroDatePrimaryTimeIndex Copy(SqlLiteral literal=null,
            ICopyTrackerTokenSource trackerTokenSource = null) {
      TdTimeZeroDatePrimaryTimeIndex node = TdEmit.Instance.CreateTimeZeroDatePrimaryTimeIndex(
              DateLiteral.Copy(literal, trackerTokenSource)
          );
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// ctx.Apply may substitute the child, and the result is always a new node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx) => 
            TdEmit.Instance.CreateTimeZeroDatePrimaryTimeIndex(ctx.Apply(this.DateLiteral));

    [ExcludeFromCodeCoverage()]
    class NodeFactory : Factory<TdTimeZeroDatePrimaryTimeIndex, Builder> {
      protected override TdTimeZeroDatePrimaryTimeIndex CreateErrorNode(ref LocationInfo location) => new(ref location);
      protected override TdTimeZeroDatePrimaryTimeIndex CreateErrorNode(Sequence<PlainAtom> text) => new(text);
      public override Builder CreateBuilder(TdTimeZeroDatePrimaryTimeIndex node) => new(node);
    }

    [ExcludeFromCodeCoverage()]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdTimeZeroDatePrimaryTimeIndex> {
      /// <summary>
      /// The serializer matches this node type to its data by this key. WriteChildren and
      /// CreateObject must stay in step: one child is written, and one is read and cast to
      /// SqlDateLiteral.
      /// </summary>
      public override long Key => uniqueKey;
      protected override void WriteChildren(TdTimeZeroDatePrimaryTimeIndex node, SerializerContext ctx) => 
              ctx.Write(node.DateLiteral);
      protected override TdTimeZeroDatePrimaryTimeIndex CreateObject(SerializerContext ctx) => 
              new TdTimeZeroDatePrimaryTimeIndex((SqlDateLiteral)ctx.Read(), 0);
    }
    private const long uniqueKey = 639276723624086862;
    #endregion
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TdTimeZeroDatePrimaryTimeIndex> {
      private Member<SqlDateLiteral> dateLiteral;
      /// <summary>
      /// When an origin node is given, its literal seeds the builder so that edits start from the
      /// existing value.
      /// </summary>
      public Builder(TdTimeZeroDatePrimaryTimeIndex origin = null): base(origin){
        if(origin is not null){
          this.dateLiteral.Value = origin.DateLiteral;
        }
      }
      public override int TypeId => TdConstants.TimeZeroDatePrimaryTimeIndex;
      /// <summary>
      /// The setter rejects null, so any value the builder holds was set explicitly or copied from
      /// the origin.
      /// </summary>
      public SqlDateLiteral DateLiteral {get => this.dateLiteral.Value; 
              set => this.dateLiteral.SetValue(
              value ?? throw new ArgumentNullException("value", "DateLiteral value can't be null."), this);}
      public TBuilder GetDateLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlDateLiteral 
              where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
              this.GetBuilder(factory, ref this.dateLiteral);
      public void SetDateLiteralBuilder<TNode>(IAstBuilder<TNode> builder) 
              where TNode : SqlDateLiteral => this.dateLiteral.SetBuilder(builder, this);
      /// <summary>
      /// A static lambda returns a reference to the field, so the proxy reads and writes the
      /// builder's own member.
      /// </summary>
      public MemberProxy<SqlDateLiteral> GetDateLiteralSlot() => 
              CreateMemberProxy(this, static def => ref def.dateLiteral);
      /// <summary>
      /// Any ArgumentNullException raised while reading the value or creating the node is rethrown
      /// through GetMissingMemberException.
      /// </summary>
      protected override TdTimeZeroDatePrimaryTimeIndex BuildImpl() {
        try {
          return TdEmit.Instance.TimeZeroDatePrimaryTimeIndex(
                  dateLiteral.GetValue());
        }
        catch(ArgumentNullException e) {
          throw GetMissingMemberException(e);
        }
      }
    }
    #endregion
  } //class
#line default
} //namespace
#line default
