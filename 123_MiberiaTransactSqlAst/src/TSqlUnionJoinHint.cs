/*
 * Defines the syntax-tree node for a hint made of two keywords: a
 * TSqlConcatLoopHashMergeRemoteKeyword followed by a TSqlUnionJoinKeyword. Internal constructors
 * reject a null keyword before assignment. Protected constructors assign directly or create error
 * nodes. GetSlot exposes the keywords as slots 0 and 1, and the nested Serializer writes and reads
 * them in that order. The nested Builder edits both keywords and builds by copying its origin or
 * by calling the emitter.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Transact.Sql.Ast;

public class TSqlUnionJoinHint : TSqlQueryHint
{
    public readonly TSqlConcatLoopHashMergeRemoteKeyword FirstKeyword;
    public readonly TSqlUnionJoinKeyword SecondKeyword;

    public const string NodeName = "UnionJoinHint";

    static NodeFactory factory;
    /// <summary>
    /// Returned as the Key of the nested Serializer.
    /// </summary>
    const long uniqueKey = 639276723842340577L;

    #region Constructors
/// <summary>
/// MemberValidation runs inside the chained call's arguments, so a null keyword throws before any
/// field is assigned. It only returns true, so firstKeyword passes through unchanged.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal TSqlUnionJoinHint(TSqlConcatLoopHashMergeRemoteKeyword firstKeyword, TSqlUnionJoinKeyword secondKeyword)
        : this(MemberValidation(firstKeyword, secondKeyword) ? firstKeyword : null, secondKeyword, 0)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    static bool MemberValidation(TSqlConcatLoopHashMergeRemoteKeyword firstKeyword, TSqlUnionJoinKeyword secondKeyword)
    {
        // Reports FirstKeyword when both keywords are null, since it is tested first.
        string __exceptionMessage = firstKeyword == null ? nameof(FirstKeyword) : (secondKeyword == null ? nameof(SecondKeyword) : null);
        if (__exceptionMessage != null)
            throw new ArgumentNullException(__exceptionMessage, $"{nameof(TSqlUnionJoinHint)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked assignment; __filler only sets this signature apart from the validated
    /// constructor, and the serializer calls this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlUnionJoinHint(TSqlConcatLoopHashMergeRemoteKeyword firstKeyword, TSqlUnionJoinKeyword secondKeyword, int __filler) : base(0)
    {
        FirstKeyword = firstKeyword;
        SecondKeyword = secondKeyword;
    }

    /// <summary>
    /// Validates like the first constructor, then records the source location with false as the
    /// error flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    internal TSqlUnionJoinHint(TSqlConcatLoopHashMergeRemoteKeyword firstKeyword, TSqlUnionJoinKeyword secondKeyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(firstKeyword, secondKeyword) ? firstKeyword : null, secondKeyword)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlUnionJoinHint(ref LocationInfo locationInfo, TSqlConcatLoopHashMergeRemoteKeyword firstKeyword, TSqlUnionJoinKeyword secondKeyword)
        : base(ref locationInfo, false)
    {
        FirstKeyword = firstKeyword;
        SecondKeyword = secondKeyword;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlUnionJoinHint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal TSqlUnionJoinHint(Sequence<PlainAtom> text) : base(text)
    {}

    /// <summary>
    /// Error node for a location: the base gets true as the error flag and neither keyword is
    /// assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected internal TSqlUnionJoinHint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected TSqlUnionJoinHint(PlainAtom node)
        : base(node)
    {}
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int AstType => TSqlConstants.UnionJoinHint;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is FirstKeyword and slot 1 is SecondKeyword. Any other index throws, in step with
        // SlotCount of 2.
        switch (index)
        {
            case 0:
                return slot.Fill(FirstKeyword);
            case 1:
                return slot.Fill(SecondKeyword);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public static new Factory<TSqlUnionJoinHint, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps this node's keyword; for example, Copy(secondKeyword: k) keeps
    /// FirstKeyword and swaps only the second. The copy is then registered through TrackCopy.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public TSqlUnionJoinHint Copy(TSqlConcatLoopHashMergeRemoteKeyword firstKeyword = null, TSqlUnionJoinKeyword secondKeyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TSqlEmit.Instance.CreateUnionJoinHint(firstKeyword == null ? FirstKeyword : firstKeyword, secondKeyword == null ? SecondKeyword : secondKeyword);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node with the replacer context applied to both keywords.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => TSqlEmit.Instance.CreateUnionJoinHint(ctx.Apply(FirstKeyword), ctx.Apply(SecondKeyword));

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    class NodeFactory : Zenletia.Common.AST.Factory<TSqlUnionJoinHint, Builder>
    {
        protected override TSqlUnionJoinHint CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlUnionJoinHint(ref location);
        }

        protected override TSqlUnionJoinHint CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlUnionJoinHint(text);
        }

        public override Builder CreateBuilder(TSqlUnionJoinHint node)
        {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    class Serializer : CompoundSerializer<TSqlUnionJoinHint>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the positional reads in CreateObject.
        /// </summary>
        protected override void WriteChildren(TSqlUnionJoinHint node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.FirstKeyword);
            ctx.Write(node.SecondKeyword);
        }

        protected override TSqlUnionJoinHint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Uses the __filler constructor, so the keywords read back skip the null checks.
            return new TSqlUnionJoinHint(((TSqlConcatLoopHashMergeRemoteKeyword)ctx.Read()), ((TSqlUnionJoinKeyword)ctx.Read()), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlUnionJoinHint>
    {
        /// <summary>
        /// Starts from the origin's keywords, so an unedited builder reproduces the origin.
        /// </summary>
        public Builder(TSqlUnionJoinHint origin = null) : base(origin)
        {
            if (origin != null)
            {
                firstKeyword = origin.FirstKeyword;
                secondKeyword = origin.SecondKeyword;
            }
        }

        public override int TypeId => TSqlConstants.UnionJoinHint;

        public TSqlConcatLoopHashMergeRemoteKeyword FirstKeyword
        {
            get { return firstKeyword; }
            set
            {
                // Null is refused only when there is no origin. With an origin, a null keyword
                // makes Copy fall back to the origin's keyword at build time.
                if (Origin == null && value == null)
                    throw new ArgumentNullException(nameof(value), $"{nameof(FirstKeyword)} value can't be null.");
                firstKeyword = value;
                SetModified();
            }
        }
        TSqlConcatLoopHashMergeRemoteKeyword firstKeyword;

        public TSqlUnionJoinKeyword SecondKeyword
        {
            get { return secondKeyword; }
            set
            {
                // Same rule as FirstKeyword: null is accepted only when an origin can supply the
                // keyword.
                if (Origin == null && value == null)
                    throw new ArgumentNullException(nameof(value), $"{nameof(SecondKeyword)} value can't be null.");
                secondKeyword = value;
                SetModified();
            }
        }
        TSqlUnionJoinKeyword secondKeyword;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override TSqlUnionJoinHint BuildImpl()
        {
            // With an origin, both keywords go through Copy, where a null one falls back to the
            // origin.
            if (Origin != null)
                return Origin.Copy(firstKeyword, secondKeyword,  CopyTrackerToken);
            try
            {
                // Without an origin, the emitter receives both keywords directly.
                return TSqlEmit.Instance.UnionJoinHint(firstKeyword, secondKeyword);
            }
            catch (ArgumentNullException ane)
            {
                // Turns the raw ArgumentNullException into the builder's missing-member exception.
                throw GetMissingMemberException(ane);
            }
        }
    }
}
