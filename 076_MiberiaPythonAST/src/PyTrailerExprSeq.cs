/*
 * Defines the syntax node holding an ordered sequence of trailer expressions as its single child
 * slot. Validating constructors reject a null sequence, while the filler and error constructors
 * skip that check. The slot, serializer and copy paths pass the whole sequence at once. The
 * builder keeps either the raw sequence or a lazily created sequence builder, and BuildImpl
 * prefers the sequence builder when one exists.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;


/// <summary>
/// Identifies TrailerExprSeq in a bigger expresion
/// </summary>
public class PyTrailerExprSeq : PyExpr
{
    public readonly Sequence<PyTrailerExpr> Trailers;
    public const string NodeName = "TrailerExprSeq";

    /// <summary>
    /// Validation runs inside the this(...) call, so a null sequence throws with parameter name
    /// "Trailers" before the field is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTrailerExprSeq(Sequence<PyTrailerExpr> trailers)
        : this(MemberValidation(trailers) ? trailers : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Sequence<PyTrailerExpr> trailers)
    {
        string paramName = trailers == null ? "Trailers" : null;
        if (paramName != null)
            throw new System.ArgumentNullException(paramName, "PyTrailerExprSeq must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExprSeq(Sequence<PyTrailerExpr> trailers, int __filler)
        : base(0)
    {
        Trailers = trailers;
    }

    /// <summary>
    /// Runs the same check as the other validating constructor, then gives the base the location
    /// with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyTrailerExprSeq(
        Sequence<PyTrailerExpr> trailers,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo, 
            MemberValidation(trailers) ? trailers : null)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExprSeq(
        ref LocationInfo locationInfo,
        Sequence<PyTrailerExpr> trailers)
        : base(ref locationInfo, false)
    {
        Trailers = trailers;
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExprSeq(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyTrailerExprSeq(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PyTrailerExprSeq(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExprSeq(PlainAtom node)
        : base(node)
    {
    }

    #region Syntax Node Type IDs
    [ExcludeFromCodeCoverage]
    protected override int AstType => PyConstants.TrailerExprSeq;
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The only slot is the whole sequence, which fills the slot itself; index 0 is the only
        // valid index, matching SlotCount 1.
        if (index == 0) return Trailers.Fill(ref slot);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<PyTrailerExprSeq, Builder> Factory => factory ?? (factory = new NodeFactory());
    static NodeFactory factory;
    const long uniqueKey = 637775169425398245L;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyTrailerExprSeq, Builder>
    {
        protected override PyTrailerExprSeq CreateErrorNode(ref LocationInfo location) => new PyTrailerExprSeq(ref location);
        protected override PyTrailerExprSeq CreateErrorNode(Sequence<PlainAtom> text) => new PyTrailerExprSeq(text);
        public override Builder CreateBuilder(PyTrailerExprSeq node) => new Builder(node);
    }

    #region Copy Methods

    /// <summary>
    /// A null argument keeps the current sequence, so Copy can replace the trailers but not clear
    /// them; the result is registered through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    /// <summary>Creates a copy of the node, optionally with new members.</summary>
    public PyTrailerExprSeq Copy(
        Sequence<PyTrailerExpr> trailers = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = PyEmit.Instance.CreateTrailerExprSeq(
            trailers ?? Trailers);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// The sequence goes through ctx.Apply as one value, and a new node is emitted from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateTrailerExprSeq(
            ctx.Apply(Trailers));
    #endregion

    // Serializer and its registration
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyTrailerExprSeq>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// The sequence serializes itself, and CreateObject reads it back with Sequence.Read
        /// through the unchecked filler constructor.
        /// </summary>
        protected override void WriteChildren(PyTrailerExprSeq node, SerializerContext ctx)
        {
            node.Trailers.Serialize(ctx);
        }
        protected override PyTrailerExprSeq CreateObject(SerializerContext ctx)
        {
            var result = new PyTrailerExprSeq(
                Sequence<PyTrailerExpr>.Read(ctx), 0);
            return result;
        }
    }

    /// <summary>The builder of PyTrailerExprSeq.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyTrailerExprSeq>
    {
        /// <summary>
        /// The raw sequence; in clone mode it starts as the origin's trailers.
        /// </summary>
        private Sequence<PyTrailerExpr> trailers;

        public Builder(PyTrailerExprSeq origin = null) : base(origin)
        {
            if (origin != null)
            {
                trailers = origin.Trailers;
            }
        }

        [ExcludeFromCodeCoverage]
        public override int TypeId => PyConstants.TrailerExprSeq;


        [ExcludeFromCodeCoverage]
        public SequenceBuilder<PyTrailerExpr> TrailersBuilder
        {
            // Created on first access, seeded with the trailers stored at that moment, and cached
            // until Trailers is assigned again.
            get => trailersBuilder ?? (trailersBuilder = CreateSequenceBuilder<PyTrailerExpr>(trailers));
        }
        private SequenceBuilder<PyTrailerExpr> trailersBuilder;

        [ExcludeFromCodeCoverage]
        public Sequence<PyTrailerExpr> Trailers
        {
            get => trailers;
            // Setting the sequence drops any existing sequence builder, so edits made through that
            // builder are discarded and BuildImpl uses the new value. The setter does no null
            // check.
            set
            {
                trailers = value;
                SetModified();
                trailersBuilder = null;
            }
        }
        /// <summary>
        /// A sequence builder, if one was created, wins over the stored sequence. In clone mode a
        /// null result keeps the origin's trailers. Otherwise PyEmit gets only the sequence, with
        /// no comments, and an ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyTrailerExprSeq BuildImpl()
        {
            // If we are in clone mode, just pass the sub-builders down to the copy method
            if (Origin != null)
                return Origin.Copy(
                    trailersBuilder?.Build() ?? trailers,
                    CopyTrackerToken);

            try
            {
                return PyEmit.Instance.TrailerExprSeq(
                    trailersBuilder?.Build() ?? trailers);
            }
            catch (System.ArgumentNullException exc)
            {
                throw GetMissingMemberException(exc);
            }
        }
    }
}
