/*
 * Represents the index-by clause of an associative array as an immutable syntax-tree node with
 * three children: the INDEX keyword, the BY keyword and the index data type. The internal
 * constructors run MemberValidation before any field is set, so a null child raises
 * ArgumentNullException naming that member. The protected constructors assign without checks or
 * build error nodes from a location or text. GetSlot, the Serializer and Replace all visit the
 * children in the order Index, By, DataType, and these orders must stay matched. Copy and the
 * Builder rebuild nodes through OraEmit, and only the data type can be changed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

public class OraPlAssociateArrayIndexByClause : OraCompound
{
    #region Constructors ...

    /// <summary>
    /// The ternary runs MemberValidation before the chained constructor. It either throws or
    /// returns true, so index is always passed through unchanged. The trailing 0 selects the
    /// protected overload that assigns the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlAssociateArrayIndexByClause(
        SqlKeyword index,
        SqlKeyword by,
        SqlTypeAttribute dataType
        )
        : this(MemberValidation(index, by, dataType) ? index : null, by, dataType, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword index,
        SqlKeyword by,
        SqlTypeAttribute dataType
            )
    {
        // Checks Index, then By, then DataType, and reports only the first null one. For example,
        // a non-null index with a null by and a null dataType reports "By".
        string __memberName = (
            index == null
            ? "Index"
            : by == null
            ? "By"
            : dataType == null
            ? "DataType"
            : null
        );
        if (__memberName != null)
        {
            throw new ArgumentNullException(__memberName, "OraPlAssociateArrayIndexByClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// __filler exists only to give this overload a different signature from the validating
    /// internal one. This overload does not check for nulls, and Serializer.CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlAssociateArrayIndexByClause(
        SqlKeyword index,
        SqlKeyword by,
        SqlTypeAttribute dataType,
        int __filler)
        : base(0)
    {
        this.Index = index;
        this.By = by;
        this.DataType = dataType;
    }

    /// <summary>
    /// Uses the same validate-then-pass trick as the first constructor before chaining to the
    /// overload that keeps the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlAssociateArrayIndexByClause(
        SqlKeyword index,
        SqlKeyword by,
        SqlTypeAttribute dataType,
        ref LocationInfo locationInfo
        )
        : this(
            ref locationInfo,
            MemberValidation(index, by, dataType) ? index : null, by, dataType
            )
    {
    }

    /// <summary>
    /// Passes false as isError, so a node built with its children is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlAssociateArrayIndexByClause(
        ref LocationInfo locationInfo, 
        SqlKeyword index,
        SqlKeyword by,
        SqlTypeAttribute dataType
    )
        : base(ref locationInfo, false)
    {
        this.Index = index;
        this.By = by;
        this.DataType = dataType;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlAssociateArrayIndexByClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// NodeFactory uses this to build an error node from raw text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlAssociateArrayIndexByClause(
        Sequence<PlainAtom> text
        )
        : base(text)
    {
    }

    /// <summary>
    /// Always passes true, marking an error node that has a location but no children. NodeFactory
    /// uses it for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlAssociateArrayIndexByClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlAssociateArrayIndexByClause(PlainAtom node)
        : base(node)
    {
    }

    #endregion
    #region Slots ...

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return Ast.OraConstants.PlAssociateArrayIndexByClause; }
    }

    /// <summary>
    /// Each index from 0 to 2 maps to one child in a fixed order that matches SlotCount. Any other
    /// index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Index);
            case 1: return slot.Fill(By);
            case 2: return slot.Fill(DataType);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        // Must equal the number of cases in GetSlot.
        get { return 3; }
    }

    #endregion

    #region Instance factory ...

    /// <summary>
    /// Supplies error nodes and builders through the public Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlAssociateArrayIndexByClause, Builder>
    {
        protected override OraPlAssociateArrayIndexByClause CreateErrorNode(ref LocationInfo location)
        {
            return new OraPlAssociateArrayIndexByClause(ref location);
        }

        protected override OraPlAssociateArrayIndexByClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlAssociateArrayIndexByClause(text);
        }

        public override Builder CreateBuilder(OraPlAssociateArrayIndexByClause node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The Export attribute publishes this serializer to MEF composition as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlAssociateArrayIndexByClause>
    {
        public override long Key
        {
            get
            {
                // Returns the constant uniqueKey, which ties serialized data to this node type.
                return OraPlAssociateArrayIndexByClause.uniqueKey;
            }
        }

        protected override void WriteChildren(OraPlAssociateArrayIndexByClause node, SerializerContext ctx)
        {
            ctx.Write(node.Index);
            ctx.Write(node.By);
            ctx.Write(node.DataType);
        }

        /// <summary>
        /// Reads the children in the same order WriteChildren wrote them. The 0 selects the
        /// non-validating constructor, so null children read from the stream are not rejected here.
        /// </summary>
        protected override OraPlAssociateArrayIndexByClause CreateObject(SerializerContext ctx)
        {
            return new OraPlAssociateArrayIndexByClause(
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlTypeAttribute)ctx.Read(),
                0
            );
        }
    }

    private const long uniqueKey = 639276723780566102L;

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlAssociateArrayIndexByClause, Builder> Factory
    {
        get
        {
            // Creates the factory on first access and caches it. There is no locking, so
            // concurrent first calls may each create one, and the last assignment is kept.
            return OraPlAssociateArrayIndexByClause.factory ?? (OraPlAssociateArrayIndexByClause.factory = new NodeFactory());
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// Only DataType can be overridden, and passing null keeps the current value. Index and By are
    /// always reused. TrackCopy then links the new node to this one through the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlAssociateArrayIndexByClause Copy(
        SqlTypeAttribute dataType = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        var __this = OraEmit.Instance.CreatePlAssociateArrayIndexByClause(
        Index,
        By,
        dataType ?? this.DataType
        )
        ;
        TrackCopy(__this, trackerTokenSource);
        return __this;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Passes each child through the replacer context in slot order and builds a new node from
        // the results.
        return OraEmit.Instance.CreatePlAssociateArrayIndexByClause(
        ctx.Apply(Index),
        ctx.Apply(By),
        ctx.Apply(DataType)
        );
    }

    #endregion

    #region Public members

    /// <summary>
    ///<para>
    ///A node that represents TOKEN "INDEX"
    ///</para>
    /// </summary>
    /// <value>
    ///Is a <see cref="SqlKeyword" />
    ///</value>
    public readonly SqlKeyword Index;

    /// <summary>
    ///<para>
    ///A node that represents TOKEN "BY"
    ///</para>
    /// </summary>
    /// <value>
    ///Is a <see cref="SqlKeyword" />
    ///</value>
    public readonly SqlKeyword By;

    /// <summary>
    ///<para>
    ///A node that represents the data type of the index
    ///</para>
    /// </summary>
    /// <value>
    ///Is a <see cref="SqlTypeAttribute" />
    ///</value>
    public readonly SqlTypeAttribute DataType;

    public const string NodeName = "PlAssociateArrayIndexByClause";

    #endregion

    #region Builder class ...

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlAssociateArrayIndexByClause>
    {
        #region Constructors.

        /// <summary>
        /// Only DataType is copied from the origin. The keywords stay with the origin and are
        /// reused when BuildImpl calls Copy.
        /// </summary>
        public Builder(OraPlAssociateArrayIndexByClause origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                this.dataType.Value = origin.DataType;
            }
        }

        #endregion
        #region Formatting.

        public override int TypeId
        {
            get{ return Ast.OraConstants.PlAssociateArrayIndexByClause; }
        }

        #endregion
        #region Settable properties.

        ///<summary>
        ///<para>
        ///A node that represents the data type of the index.
        ///</para>
        /// </summary>
        /// <value>
        ///Is a <see cref="SqlTypeAttribute" />.
        ///</value>
        public SqlTypeAttribute DataType
        {
            get{ return this.dataType.Value; }
            set {
                // A null value throws immediately instead of failing later at build time.
                this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
            }
        }

        public TBuilder GetDataTypeBuilder<TNode,TBuilder>(
            IBuilderFactory<TNode,TBuilder> factory
        ) where TNode : SqlTypeAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a child builder kept in the dataType member, so the data type can be built
            // in place.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.dataType);
        }

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlTypeAttribute
        {
            this.dataType.SetBuilder(builder, this);
        }

        public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
        {
            // Creates the accessor on first use and caches it in a static field. The accessor
            // returns a reference to this builder's dataType field.
            return CreateMemberProxy(this, st.get_DataType_Ref ?? (st.get_DataType_Ref = new BaseBuilder.MemberAccessor<SqlTypeAttribute, Builder>(st.Default.accessor)));
        }

        #endregion
        #region Building logic.

        /// <summary>
        /// With an origin, the builder goes through Copy, which keeps the origin's keywords and
        /// records the copy under CopyTrackerToken. Without an origin, it calls OraEmit with only
        /// the data type and the comments. Any ArgumentNullException from that call is rethrown as
        /// a missing-member exception.
        /// </summary>
        protected override OraPlAssociateArrayIndexByClause BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(trackerTokenSource: this.CopyTrackerToken, dataType: this.dataType.GetValue());
            }

            try
            {
                return OraEmit.Instance.PlAssociateArrayIndexByClause(
                    dataType: this.dataType.GetValue(),
                    comments: this.Comments
                )
                ;
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        } // BuildImpl

        #endregion

        #region Privates
        private BaseBuilder.Member<SqlTypeAttribute> dataType;
        /// <summary>
        /// Holds the cached member accessor and the single Default instance whose accessor method
        /// exposes the builder's dataType field by reference.
        /// </summary>
        [Serializable]
        internal sealed class st
        {
            internal ref BaseBuilder.Member<SqlTypeAttribute> accessor(Builder builder)
            {
                return ref builder.dataType;
            }
            public static BaseBuilder.MemberAccessor<SqlTypeAttribute, Builder> get_DataType_Ref;
            public static readonly st Default = new ();
        } // class st
        #endregion
    } // Builder

    #endregion
}
