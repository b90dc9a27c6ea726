/*
 * Wraps one ISqlQuery, such as an HvDescribe node, as a single-child node under
 * HvQueryOrExpression. The internal constructors reject a null query before delegating to
 * protected constructors that only assign, and the error constructors serve NodeFactory. Copy,
 * Replace and the Builder create nodes through HvEmit, while the Serializer uses the unvalidated
 * constructor. All of them use the same single slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast;

public class HvQuery : HvQueryOrExpression
{
    /// <summary>
    /// The only child, in slot 0; it is null only on error nodes.
    /// </summary>
    public readonly ISqlQuery Query;

    public const string NodeName = "Query";

    #region Factory

    /// <summary>
    /// MemberValidation throws ArgumentNullException with the parameter name "Query" on null, so a
    /// null query never reaches the assigning constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvQuery(ISqlQuery query)
        : this(MemberValidation(query) ? query : null, 0)
    {
    }

    /// <summary>
    /// The int exists only to tell this unvalidated overload apart from the one above; the
    /// Serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvQuery(ISqlQuery query, int __filler) : base(0)
    {
        Query = query;
    }

    /// <summary>
    /// Validated in the same way as the constructor without a location, and also records the source
    /// location with the error flag cleared.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvQuery(ISqlQuery query, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, MemberValidation(query) ? query : null)
    {
    }
    [ExcludeFromCodeCoverage]
    protected HvQuery(ref LocationInfo locationInfo, ISqlQuery query)
        :
        base(ref locationInfo, false)
    {
        Query = query;
    }
    [ExcludeFromCodeCoverage]
    protected HvQuery(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }
    /// <summary>
    /// Error-node constructors used by NodeFactory; Query stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvQuery(Sequence<PlainAtom> text)
        : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal HvQuery(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected HvQuery(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(ISqlQuery query)
    {
        var memberNullName = query is null ? NodeName : null;

        return memberNullName == null
            ? true
            : throw new ArgumentNullException(memberNullName, "HvQuery must not contain null members.");
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return HvConstants.Query;
        }
    }

    /// <summary>
    /// Only index 0 exists, matching a SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Query);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 1;
        }
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<HvQuery, Builder> Factory
    {
        get
        {
            // Created on first access and cached for later calls.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvQuery, Builder>
    {
        protected override HvQuery CreateErrorNode(ref LocationInfo location)
        {
            return new HvQuery(ref location);
        }

        protected override HvQuery CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvQuery(text);
        }

        public override Builder CreateBuilder(HvQuery node)
        {
            return new Builder(node);
        }
    }

    #endregion

    #region Copy

    /// <summary>
    /// A null query keeps the current child, so Copy() with no arguments gives a node with the same
    /// Query, registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public HvQuery Copy(
        ISqlQuery query = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = HvEmit.Instance.CreateQuery(query ?? Query);

        TrackCopy(result, trackerTokenSource);

        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Builds a new node from whatever the replacer returns for the child.
        return HvEmit.Instance.CreateQuery(ctx.Apply(Query));
    }

    #endregion

    #region Serialization

    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<HvQuery>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(HvQuery node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Query);
        }

        protected override HvQuery CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads back the single child written by WriteChildren and skips the null check.
            return new HvQuery(
                (ISqlQuery)ctx.Read(), 0);
        }
    }


    private const long uniqueKey = 639276723729475627L;

    #endregion

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvQuery>
    {
        /// <summary>
        /// Holds either the query value or a nested builder that produces it.
        /// </summary>
        private BaseBuilder.Member<ISqlQuery> query;

        public Builder(HvQuery origin = null) : base(origin)
        {
            if (origin != null)
                query.Value = origin.Query;
        }

        public override int TypeId
        {
            get
            {
                return HvConstants.Query;
            }
        }

        public ISqlQuery Query
        {
            get
            {
                return query.Value;
            }
            set
            {
                // Null is rejected whether or not the builder has an origin.
                query.SetValue(value ?? throw new ArgumentNullException("value", "Query value can't be null."), this);
            }
        }

        public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlQuery
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The explicit type arguments let a builder for any ISqlQuery class fill the
            // interface-typed member.
            return GetBuilder<ISqlQuery, TNode, TBuilder>(factory, ref query);
        }

        public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, ISqlQuery
        {
            query.SetBuilder(builder, this);
        }

        public MemberProxy<ISqlQuery> GetQuerySlot()
        {
            // The static lambda returns a ref to the query field, so the proxy edits this
            // builder's member.
            return CreateMemberProxy<Builder, ISqlQuery>(this, static builder => ref builder.query);
        }

        protected override HvQuery BuildImpl()
        {
            // With an origin, the current value goes to Copy, which keeps the origin's query when
            // it is null.
            if (Origin != null)
                return Origin.Copy(query.GetValue(), CopyTrackerToken);

            try
            {
                // An ArgumentNullException from the emit call is converted into the builder's
                // missing-member exception.
                return HvEmit.Instance.Query(query.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }

    #endregion
}
