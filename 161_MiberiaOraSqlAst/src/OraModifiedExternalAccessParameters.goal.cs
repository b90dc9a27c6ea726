/*
 * Defines an immutable syntax-tree node with four children: the keywords Access and Parameters, an
 * OraBadDiscardLogfileKeyword and a literal file name. The internal constructors reject null
 * children, while the protected ones assign without checks and serve serialization and error
 * recovery. Generic tree walkers read the children through GetSlot in the fixed order Access,
 * Parameters, Keyword, FileName, and the nested Serializer writes and reads them in that same
 * order. The Builder edits only Keyword and FileName, and Copy and Replace produce new nodes
 * through OraEmit rather than changing this one.
 */
#pragma warning disable 109

using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
  public class OraModifiedExternalAccessParameters: OraCompound {

    public const string NodeName = "ModifiedExternalAccessParameters";

    public readonly SqlKeyword Access;

    public readonly SqlKeyword Parameters;

    public readonly OraBadDiscardLogfileKeyword Keyword;

    public readonly SqlLiteralExpr FileName;

    /// <summary>
    /// Created on the first read of the Factory property and reused after that.
    /// </summary>
    private static NodeFactory factory;

#region Constructors

#pragma warning restore 109

    
    /// <summary>
    /// MemberValidation runs inside the argument list, so the check happens before chaining to the
    /// unchecked constructor. The validator either throws or returns true, so access passes through
    /// unchanged and the null branch is never taken. The trailing 0 only selects the filler
    /// overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal OraModifiedExternalAccessParameters(SqlKeyword access, SqlKeyword parameters, OraBadDiscardLogfileKeyword keyword, SqlLiteralExpr fileName):
        this(MemberValidation(access, parameters, keyword, fileName)? access: null, parameters, keyword, fileName, 0)
    {
    
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]private static bool MemberValidation(SqlKeyword access, SqlKeyword parameters, OraBadDiscardLogfileKeyword keyword, SqlLiteralExpr fileName)
    {
        // Only the first null member in declaration order is reported. For example, if both
        // parameters and fileName are null, the exception names Parameters.
        string failedMemberName = access == null? "Access":
                                  parameters == null? "Parameters":
                                  keyword == null? "Keyword":
                                  fileName == null? "FileName":
                                  null;

        if (failedMemberName != null)
        {
            throw new System.ArgumentNullException(failedMemberName,
                "OraModifiedExternalAccessParameters must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns without any null check and passes 0 to the base. The Serializer uses this overload,
    /// so stored nodes are rebuilt without validation.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected OraModifiedExternalAccessParameters(SqlKeyword access, SqlKeyword parameters, OraBadDiscardLogfileKeyword keyword, SqlLiteralExpr fileName, int __filler):
        base(0)
    {
            this.Access = access;

            this.Parameters = parameters;

            this.Keyword = keyword;

            this.FileName = fileName;
    
    }

    /// <summary>
    /// Uses the same validate-then-chain pattern as the first internal constructor, but also
    /// records the source location and passes false as the error flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal OraModifiedExternalAccessParameters(SqlKeyword access, SqlKeyword parameters, OraBadDiscardLogfileKeyword keyword, SqlLiteralExpr fileName, ref LocationInfo locationInfo):
        this(ref locationInfo, MemberValidation(access, parameters, keyword, fileName)? access: null, parameters, keyword, fileName)
    {
    
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected OraModifiedExternalAccessParameters(ref LocationInfo locationInfo, SqlKeyword access, SqlKeyword parameters, OraBadDiscardLogfileKeyword keyword, SqlLiteralExpr fileName):
        base(ref locationInfo, false)
    {
            this.Access = access;

            this.Parameters = parameters;

            this.Keyword = keyword;

            this.FileName = fileName;
    
    }

    /// <summary>
    /// Lets derived types create a node with a location and an explicit error flag while leaving
    /// all four children null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected OraModifiedExternalAccessParameters(ref LocationInfo locationInfo, bool isError):
        base(ref locationInfo, isError)
    {
    
    }

    /// <summary>
    /// The error-node constructors here and below leave every child at its default null. Code
    /// reading the children of nodes made by NodeFactory.CreateErrorNode must allow for null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal OraModifiedExternalAccessParameters(Sequence<PlainAtom> text):
        base(text)
    {
            this.Access = default;
            this.Parameters = default;
            this.Keyword = default;
            this.FileName = default;
    
    }

    /// <summary>
    /// Passes true as the error flag to the base, unlike the location constructor that stores
    /// members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected internal OraModifiedExternalAccessParameters(ref LocationInfo locationInfo):
        base(ref locationInfo, true)
    {
            this.Access = default;
            this.Parameters = default;
            this.Keyword = default;
            this.FileName = default;
    
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected OraModifiedExternalAccessParameters(PlainAtom node):
        base(node)
    {
            this.Access = default;
            this.Parameters = default;
            this.Keyword = default;
            this.FileName = default;
    
    }

#endregion

    /// <summary>
    /// Must match Builder.TypeId, which returns the same constant.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int AstType
    {
        get 
        {
            return OraConstants.ModifiedExternalAccessParameters;
        }
    }

    /// <summary>
    /// The index order must stay in step with SlotCount and with the Serializer's write and read
    /// order. Any index outside 0 to 3 throws.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Access);
            case 1:
                return slot.Fill(Parameters);
            case 2:
                return slot.Fill(this.Keyword);
            case 3:
                return slot.Fill(FileName);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override int SlotCount
    {
        get
        { 
            return 4;
        }
    }

    /// <summary>
    /// Exported through MEF as ISerializerDelegate so a composition container can discover it. Key
    /// returns uniqueKey.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]internal class Serializer : CompoundSerializer<OraModifiedExternalAccessParameters>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(OraModifiedExternalAccessParameters node, SerializerContext ctx)
        {
             ctx.Write(node.Access);
             ctx.Write(node.Parameters);
             ctx.Write(node.Keyword);
             ctx.Write(node.FileName);
        }

        protected override OraModifiedExternalAccessParameters CreateObject(SerializerContext ctx) 
        {
            // C# evaluates arguments left to right, so the four reads consume the children in the
            // order WriteChildren wrote them. A cast throws if the stream holds a different node
            // type in that position.
            return new OraModifiedExternalAccessParameters((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraBadDiscardLogfileKeyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
        }
    }

    public static Factory<OraModifiedExternalAccessParameters, OraModifiedExternalAccessParameters.Builder> Factory
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]private class NodeFactory: Factory<OraModifiedExternalAccessParameters, OraModifiedExternalAccessParameters.Builder> 
    {
        protected override OraModifiedExternalAccessParameters CreateErrorNode(ref LocationInfo location) 
        {
            return new OraModifiedExternalAccessParameters(ref location);
        }

        protected override OraModifiedExternalAccessParameters CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraModifiedExternalAccessParameters(text);
        }

        public override OraModifiedExternalAccessParameters.Builder CreateBuilder(OraModifiedExternalAccessParameters node) 
        {
            return new OraModifiedExternalAccessParameters.Builder(node);
        }
    }

    /// <summary>
    /// Access and Parameters have no builder members. BuildImpl takes them from Origin when editing
    /// an existing node and leaves them to OraEmit otherwise.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public class Builder: CompoundBuilder<OraModifiedExternalAccessParameters>
    {
        private OraBadDiscardLogfileKeyword keyword;

        private Member<SqlLiteralExpr> fileName;

        public Builder(OraModifiedExternalAccessParameters origin=null):
            base(origin)
        {
            // With no origin, both fields start empty. Any ArgumentNullException raised while
            // building is then rethrown through GetMissingMemberException.
            if (origin != null)
            {
                 this.keyword = origin.Keyword;
                 this.fileName.Value = origin.FileName;
            }
        }

        public override int TypeId {
            get { 
                return OraConstants.ModifiedExternalAccessParameters;
            }
        }

        public OraBadDiscardLogfileKeyword Keyword
        {
            get
            { 
                return keyword;
            }
            set 
            {
                // Null is accepted only when editing an existing node, because Copy treats a null
                // keyword as keeping the original's value.
                if (Origin == null && value == null)
                {
                    throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                }
                this.keyword = value;
                SetModified();
            }
        }

        public SqlLiteralExpr FileName
        {
            get
            { 
                return fileName.Value;
            }
            set
            { 
                // Unlike Keyword, FileName rejects null even when editing an existing node.
                this.fileName.SetValue(value ?? throw new System.ArgumentNullException("value", "FileName value can't be null."), this);
            }
        }

        public TBuilder GetFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlLiteralExpr
            where TBuilder: BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref this.fileName);
        }

        public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlLiteralExpr {
            this.fileName.SetBuilder(builder,this);
        }

        public MemberProxy<SqlLiteralExpr> GetFileNameSlot()
        {
            // The lambda returns the field by reference, so the proxy works on this builder's own
            // fileName member.
            return CreateMemberProxy(this, (builder) => ref builder.fileName);
        }

        protected override OraModifiedExternalAccessParameters BuildImpl()
        {
            // When editing, Copy keeps the origin's Access and Parameters and substitutes the
            // edited keyword and file name. A null keyword falls back to the origin's keyword.
            if (Origin != null)
                return Origin.Copy(
                    this.keyword, 
                    this.fileName.GetValue(),
                    CopyTrackerToken);
            try 
            {
                return OraEmit.Instance.ModifiedExternalAccessParameters(
                    this.keyword,
                    this.fileName.GetValue(),
                    Comments);
            }
            catch (System.ArgumentNullException argEx)
            {
                // Converts a null-argument failure from OraEmit into the base builder's
                // missing-member exception.
                throw base.GetMissingMemberException(argEx);
            }
        }
    }
    
#region Return Type Methods

#pragma warning disable 109

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]public OraModifiedExternalAccessParameters Copy(OraBadDiscardLogfileKeyword keyword=null, SqlLiteralExpr fileName=null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
    {
        // Casting to object forces a reference comparison, which bypasses any overloaded equality
        // on the child types. For example, Copy(fileName: f) keeps the current Access, Parameters
        // and Keyword and swaps only FileName.
        var result = (OraModifiedExternalAccessParameters)OraEmit.Instance.CreateModifiedExternalAccessParameters(Access, Parameters,((object)keyword == (object)null) ?this.Keyword: keyword, ((object)fileName == (object)null) ?this.FileName: fileName);
        // Records the copy against the optional token source, which BuildImpl supplies as
        // CopyTrackerToken.
        base.TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Every child, including the two fixed keywords, goes through ctx.Apply. A replacer can
        // therefore rewrite Access and Parameters here, although Copy and Builder cannot.
        return OraEmit.Instance.CreateModifiedExternalAccessParameters(ctx.Apply(this.Access), ctx.Apply(this.Parameters), ctx.Apply(this.Keyword), ctx.Apply(this.FileName));
    }

    /// <summary>
    /// Serves as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723780795387L;

#pragma warning restore 109

#endregion
  }

}
