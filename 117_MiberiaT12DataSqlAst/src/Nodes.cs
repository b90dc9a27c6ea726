/*
 * Defines four T12Data SQL syntax-tree node classes, each holding one keyword child: two
 * isolation-level nodes derived from the ANSI SqlIsolationLevel, and two keyword nodes derived
 * from TdSessionOrRequestKeyword. All four share one shape. Internal constructors null-check the
 * child before chaining to protected constructors that store it, and error constructors build
 * nodes from a location or raw text with no child. GetSlot and SlotCount expose the child as slot
 * 0, and Copy and Replace rebuild nodes through TdEmit.Instance. A lazily created NodeFactory
 * makes error nodes and builders, and a nested Serializer exported as ISerializerDelegate writes
 * and reads the single child under a per-class key.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using AbstractSql = Miberia.AnsiSql.AST;
using T12Data = Miberia.T12Data.Sql.Ast;

#pragma warning disable
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary> 
    /// Represents the node: IsolationLevelReadUncommitedAcronym. 
    /// </summary>
    public class TdIsolationLevelReadUncommitedAcronym : AbstractSql.SqlIsolationLevel, IT12DataAst
    {

        /// <summary>
        /// The only child of this node: GetSlot exposes it as slot 0 and the Serializer writes and
        /// reads it. Being readonly, it is set only by constructors, so a changed node is made
        /// through Copy, Replace or a Builder rather than by assignment.
        /// </summary>
        public readonly TdKeyword Ru;
        /// <summary>
        /// Name string for this node kind; AstType and Builder.TypeId identify the kind by the
        /// numeric TdConstants value instead.
        /// </summary>
        public const string NodeName = "IsolationLevelReadUncommitedAcronym";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because C# allows no statements
        /// before this(...). It either throws or returns true, so the conditional always forwards
        /// ru itself and its default branch is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolationLevelReadUncommitedAcronym(TdKeyword ru)
            : this(MemberValidation(ru) ? ru : default(TdKeyword), 0)
        { }

        /// <summary>
        /// Returns true for a non-null keyword and otherwise throws ArgumentNullException with the
        /// parameter name "Ru"; with a single member, error_ only ever holds that name or null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword ru)
        {
            string error_;
            if (ru == null)
                error_ = "Ru";
            else
                error_ = default(string);
            if (error_ != null)
                throw new ArgumentNullException(error_, "TdIsolationLevelReadUncommitedAcronym must not contain null members.");
            return true;
        }

        /// <summary>
        /// Overload that skips validation. The int parameter only separates it from the validating
        /// internal constructor with the same keyword parameter, and its value is not used.
        /// Serializer.CreateObject calls it with 0, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelReadUncommitedAcronym(TdKeyword ru, int __filler)
            : base(0)
        {
            // Reading the static field makes the class's static initializer, and with it the read
            // of TdLanguageServices.InitToken, run before the node is finished; the discard keeps
            // the value itself unused.
            _ = InitToken;
            Ru = ru;
        }

        /// <summary>
        /// Every constructor of this class reaches a read of this field, through its own body or
        /// the constructor it chains to.
        /// </summary>
        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Validating constructor for a node with a source location. The keyword-first parameter
        /// order separates it from the protected (ref LocationInfo, TdKeyword) overload it chains
        /// to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolationLevelReadUncommitedAcronym(TdKeyword ru, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ru) ? ru : default(TdKeyword))
        {

        }

        /// <summary>
        /// Passes false to the base, so the node is not marked as an error, and stores the keyword
        /// without checking it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelReadUncommitedAcronym(ref LocationInfo locationInfo, TdKeyword ru)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Ru = ru;
        }

        /// <summary>
        /// Takes the error flag from the caller; no keyword is given, so Ru stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelReadUncommitedAcronym(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error form built from raw text atoms, with Ru left null;
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) returns nodes made this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIsolationLevelReadUncommitedAcronym(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true to the base, marking the node as an error, and leaves Ru null;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIsolationLevelReadUncommitedAcronym(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds the node over one PlainAtom through the base constructor; Ru stays null here as
        /// well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelReadUncommitedAcronym(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Kind tag for this node, matching the value Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.IsolationLevelReadUncommitedAcronym; } }

        /// <summary>
        /// Child access by position: index 0 fills the slot with Ru and returns what Slot.Fill
        /// returns. Any other index, including negatives and 1, throws ArgumentException, which
        /// agrees with SlotCount being 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Ru);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        /// <summary>
        /// Backing field for the Factory property; null until that property is first read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolationLevelReadUncommitedAcronym, TdIsolationLevelReadUncommitedAcronym.Builder> Factory
        {
            // The ?? assignment creates a NodeFactory on first access and stores it, so later
            // reads return the stored instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes the copy through TdEmit.Instance with the current Ru rather than through a
        /// constructor, then hands the copy and the optional token source, null by default, to
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIsolationLevelReadUncommitedAcronym Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdIsolationLevelReadUncommitedAcronym copy = TdEmit.Instance.CreateIsolationLevelReadUncommitedAcronym(Ru);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Rebuilds the node with whatever ctx.Apply returns for Ru, through the same TdEmit
        /// factory method that Copy uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateIsolationLevelReadUncommitedAcronym(ctx.Apply(Ru));
        }

        /// <summary>
        /// Language services for T12Data; TdRequestKeyword and TdSessionKeyword below have no such
        /// override and inherit theirs from TdSessionOrRequestKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        /// <summary>
        /// Serves the static Factory property: both CreateErrorNode overloads return nodes with no
        /// Ru, and CreateBuilder wraps an existing node as the builder's Origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolationLevelReadUncommitedAcronym, TdIsolationLevelReadUncommitedAcronym.Builder>
        {
            protected override TdIsolationLevelReadUncommitedAcronym CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolationLevelReadUncommitedAcronym(ref location);
            }

            protected override TdIsolationLevelReadUncommitedAcronym CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolationLevelReadUncommitedAcronym(text);
            }

            public override Builder CreateBuilder(TdIsolationLevelReadUncommitedAcronym node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF Export attribute publishes this serializer under the ISerializerDelegate
        /// contract, so a composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolationLevelReadUncommitedAcronym>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes one child, and CreateObject reads one; the two must stay in the same order
            /// and count if members are added.
            /// </summary>
            protected override void WriteChildren(TdIsolationLevelReadUncommitedAcronym node, SerializerContext ctx)
            {
                ctx.Write((TdKeyword)node.Ru);
            }

            /// <summary>
            /// The read value is cast to TdKeyword, so a non-null value of another type throws
            /// InvalidCastException; construction goes through the overload that skips the null
            /// check.
            /// </summary>
            protected override TdIsolationLevelReadUncommitedAcronym CreateObject(SerializerContext ctx)
            {
                return new TdIsolationLevelReadUncommitedAcronym((TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; each of the four classes in this file has its own different
        /// constant.
        /// </summary>
        const long uniqueKey = 639276723623871798L;

        /// <summary>
        /// Produces a node either by copying an existing Origin or, with no origin, from the
        /// builder's Comments alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolationLevelReadUncommitedAcronym>
        {
            public Builder(TdIsolationLevelReadUncommitedAcronym origin = null)
                : base(origin)
            {

            }

            /// <inheritdoc/>
            public override int TypeId { get { return TdConstants.IsolationLevelReadUncommitedAcronym; } }

            /// <summary>
            /// With an Origin, the result is Origin.Copy tracked under CopyTrackerToken, so builder
            /// edits are not applied on that path.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TdIsolationLevelReadUncommitedAcronym BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only Comments is passed, so the emitter supplies the keyword child. An
                        // ArgumentNullException it throws is rethrown as the exception
                        // GetMissingMemberException builds from it.
                        return TdEmit.Instance.IsolationLevelReadUncommitedAcronym(Comments);
                    }
                    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
    }
    /// <summary> 
    /// Represents the node: IsolationLevelSerializableAcronym. 
    /// </summary>
    public class TdIsolationLevelSerializableAcronym : AbstractSql.SqlIsolationLevel, IT12DataAst
    {

        /// <summary>
        /// Single keyword child, exposed as slot 0 and serialized; like Ru above, it is set only by
        /// constructors.
        /// </summary>
        public readonly TdKeyword Sr;
        public const string NodeName = "IsolationLevelSerializableAcronym";

        /// <summary>
        /// Validates inside the initializer, for the same reason as the read-uncommitted node, then
        /// chains to the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolationLevelSerializableAcronym(TdKeyword sr)
            : this(MemberValidation(sr) ? sr : default(TdKeyword), 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException named "Sr" for a null keyword and otherwise returns true,
        /// so the conditional in the callers always passes sr through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword sr)
        {
            string error_;
            if (sr == null)
                error_ = "Sr";
            else
                error_ = default(string);
            if (error_ != null)
                throw new ArgumentNullException(error_, "TdIsolationLevelSerializableAcronym must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only selects this overload; Serializer.CreateObject passes 0 and so skips
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelSerializableAcronym(TdKeyword sr, int __filler)
            : base(0)
        {
            // Makes this class's static InitToken initializer run before the node is finished, as
            // in the class above.
            _ = InitToken;
            Sr = sr;
        }

        static readonly Nil InitToken = TdLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        internal TdIsolationLevelSerializableAcronym(TdKeyword sr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sr) ? sr : default(TdKeyword))
        {

        }

        /// <summary>
        /// Non-error node with a location; the keyword is stored unchecked here, and checking
        /// happens in the internal overload that chains to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelSerializableAcronym(ref LocationInfo locationInfo, TdKeyword sr)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Sr = sr;
        }

        /// <summary>
        /// This and the following error constructors leave Sr null. This one takes the flag from
        /// the caller, the text form backs CreateErrorNode(Sequence&lt;PlainAtom&gt;), and the
        /// location-only form always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelSerializableAcronym(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolationLevelSerializableAcronym(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolationLevelSerializableAcronym(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolationLevelSerializableAcronym(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.IsolationLevelSerializableAcronym; } }

        /// <summary>
        /// Only index 0 is valid and yields slot.Fill(Sr); every other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Sr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolationLevelSerializableAcronym, TdIsolationLevelSerializableAcronym.Builder> Factory
        {
            // Creates the NodeFactory on first read and returns the stored one afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Re-creates the node through TdEmit with the same Sr, then passes it to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdIsolationLevelSerializableAcronym Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdIsolationLevelSerializableAcronym copy = TdEmit.Instance.CreateIsolationLevelSerializableAcronym(Sr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// The child is first passed through ctx.Apply, and a new parent is built around the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateIsolationLevelSerializableAcronym(ctx.Apply(Sr));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolationLevelSerializableAcronym, TdIsolationLevelSerializableAcronym.Builder>
        {
            protected override TdIsolationLevelSerializableAcronym CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolationLevelSerializableAcronym(ref location);
            }

            protected override TdIsolationLevelSerializableAcronym CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolationLevelSerializableAcronym(text);
            }

            public override Builder CreateBuilder(TdIsolationLevelSerializableAcronym node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF discovery like the other serializers, under this class's own key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolationLevelSerializableAcronym>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdIsolationLevelSerializableAcronym node, SerializerContext ctx)
            {
                // One write here matches the one read in CreateObject.
                ctx.Write((TdKeyword)node.Sr);
            }

            protected override TdIsolationLevelSerializableAcronym CreateObject(SerializerContext ctx)
            {
                return new TdIsolationLevelSerializableAcronym((TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Different from the keys of the other three classes in this file.
        /// </summary>
        const long uniqueKey = 639276723623872747L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolationLevelSerializableAcronym>
        {
            public Builder(TdIsolationLevelSerializableAcronym origin = null)
                : base(origin)
            {

            }

            /// <inheritdoc/>
            public override int TypeId { get { return TdConstants.IsolationLevelSerializableAcronym; } }

            /// <summary>
            /// Copies Origin when one is set; otherwise asks TdEmit for a node from Comments and
            /// turns an ArgumentNullException into the exception GetMissingMemberException returns.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TdIsolationLevelSerializableAcronym BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.IsolationLevelSerializableAcronym(Comments);
                    }
                    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
    }
    /// <summary> 
    /// Represents the node: RequestKeyword. 
    /// </summary>
    public class TdRequestKeyword : TdSessionOrRequestKeyword, IT12DataAst
    {

        /// <summary>
        /// Child keyword typed as TdKeyword, while the sibling TdSessionKeyword stores the broader
        /// AbstractSql.SqlKeyword.
        /// </summary>
        public readonly TdKeyword Request;
        public const string NodeName = "RequestKeyword";

        /// <summary>
        /// Runs the null check inside the initializer and then stores request through the unchecked
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdRequestKeyword(TdKeyword request)
            : this(MemberValidation(request) ? request : default(TdKeyword), 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException named "Request" when the keyword is null; otherwise returns
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword request)
        {
            string error_;
            if (request == null)
                error_ = "Request";
            else
                error_ = default(string);
            if (error_ != null)
                throw new ArgumentNullException(error_, "TdRequestKeyword must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unlike the two isolation-level classes, this class has no InitToken field, so its
        /// constructors force no static initialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRequestKeyword(TdKeyword request, int __filler)
            : base(0)
        {
            Request = request;
        }

        [ExcludeFromCodeCoverage]
        internal TdRequestKeyword(TdKeyword request, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(request) ? request : default(TdKeyword))
        {

        }

        /// <summary>
        /// Stores the keyword unchecked and passes false, so the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRequestKeyword(ref LocationInfo locationInfo, TdKeyword request)
            : base(ref locationInfo, false)
        {
            Request = request;
        }

        /// <summary>
        /// Error-path constructors from here leave Request null; the location-only form always
        /// passes true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdRequestKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal TdRequestKeyword(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdRequestKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdRequestKeyword(PlainAtom node)
            : base(node)
        {

        }

        /// <summary>
        /// Same value as Builder.TypeId below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.RequestKeyword; } }

        /// <summary>
        /// Index 0 yields Request; every other index throws ArgumentException, consistent with
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Request);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdRequestKeyword, TdRequestKeyword.Builder> Factory
        {
            // Lazily creates and stores the NodeFactory on first read.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Builds the copy through TdEmit with the current Request, then calls TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRequestKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdRequestKeyword copy = TdEmit.Instance.CreateRequestKeyword(Request);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// No Services override exists in this class; Replace builds a new node from the result of
        /// ctx.Apply on Request.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateRequestKeyword(ctx.Apply(Request));
        }

        /// <summary>
        /// Error nodes from this factory carry no Request; CreateBuilder sets the given node as
        /// Origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRequestKeyword, TdRequestKeyword.Builder>
        {
            protected override TdRequestKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdRequestKeyword(ref location);
            }

            protected override TdRequestKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdRequestKeyword(text);
            }

            public override Builder CreateBuilder(TdRequestKeyword node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRequestKeyword>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdRequestKeyword node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject reads it back with one Read and a cast to
                // TdKeyword.
                ctx.Write((TdKeyword)node.Request);
            }

            protected override TdRequestKeyword CreateObject(SerializerContext ctx)
            {
                return new TdRequestKeyword((TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serializer key for this class, distinct within this file.
        /// </summary>
        const long uniqueKey = 639276723623874720L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRequestKeyword>
        {
            public Builder(TdRequestKeyword origin = null)
                : base(origin)
            {

            }

            /// <inheritdoc/>
            public override int TypeId { get { return TdConstants.RequestKeyword; } }

            /// <summary>
            /// An Origin is copied under CopyTrackerToken; otherwise TdEmit.Instance.RequestKeyword
            /// receives only Comments, and a missing member surfaces through
            /// GetMissingMemberException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TdRequestKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.RequestKeyword(Comments);
                    }
                    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
    }
    /// <summary> 
    /// Represents the node: SessionKeyword. 
    /// </summary>
    public class TdSessionKeyword : TdSessionOrRequestKeyword, IT12DataAst
    {

        /// <summary>
        /// Typed as the ANSI AbstractSql.SqlKeyword, so any SqlKeyword, not only a TdKeyword, can
        /// be stored; the serializer and MemberValidation use that same type.
        /// </summary>
        public readonly AbstractSql.SqlKeyword Session;
        public const string NodeName = "SessionKeyword";

        /// <summary>
        /// Validates in the initializer and forwards session unchanged to the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSessionKeyword(AbstractSql.SqlKeyword session)
            : this(MemberValidation(session) ? session : default(AbstractSql.SqlKeyword), 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException named "Session" for null and otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(AbstractSql.SqlKeyword session)
        {
            string error_;
            if (session == null)
                error_ = "Session";
            else
                error_ = default(string);
            if (error_ != null)
                throw new ArgumentNullException(error_, "TdSessionKeyword must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips the null check; the int only selects this overload, and the deserializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSessionKeyword(AbstractSql.SqlKeyword session, int __filler)
            : base(0)
        {
            Session = session;
        }

        /// <summary>
        /// Keyword-first order separates this validating overload from the protected (ref
        /// LocationInfo, SqlKeyword) one it chains to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSessionKeyword(AbstractSql.SqlKeyword session, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(session) ? session : default(AbstractSql.SqlKeyword))
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdSessionKeyword(ref LocationInfo locationInfo, AbstractSql.SqlKeyword session)
            : base(ref locationInfo, false)
        {
            Session = session;
        }

        /// <summary>
        /// From here the error constructors leave Session null; the location-only form always marks
        /// the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSessionKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal TdSessionKeyword(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSessionKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdSessionKeyword(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.SessionKeyword; } }

        /// <summary>
        /// Only index 0 is valid and yields Session; every other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Session);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdSessionKeyword, TdSessionKeyword.Builder> Factory
        {
            // Creates the NodeFactory once on first access and reuses the stored instance after
            // that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copies through TdEmit with the current Session, then records the copy via TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSessionKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSessionKeyword copy = TdEmit.Instance.CreateSessionKeyword(Session);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Builds the replacement from ctx.Apply on Session, using the same factory method as Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSessionKeyword(ctx.Apply(Session));
        }

        /// <summary>
        /// Both CreateErrorNode overloads return nodes without a Session; CreateBuilder makes a
        /// builder whose Origin is the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSessionKeyword, TdSessionKeyword.Builder>
        {
            protected override TdSessionKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdSessionKeyword(ref location);
            }

            protected override TdSessionKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSessionKeyword(text);
            }

            public override Builder CreateBuilder(TdSessionKeyword node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSessionKeyword>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdSessionKeyword node, SerializerContext ctx)
            {
                ctx.Write((AbstractSql.SqlKeyword)node.Session);
            }

            /// <summary>
            /// Casts the read value to AbstractSql.SqlKeyword, matching the type written in
            /// WriteChildren, and uses the unchecked constructor.
            /// </summary>
            protected override TdSessionKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSessionKeyword((AbstractSql.SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Key for this class's serializer, different from the other three in this file.
        /// </summary>
        const long uniqueKey = 639276723623875811L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSessionKeyword>
        {
            public Builder(TdSessionKeyword origin = null)
                : base(origin)
            {

            }

            /// <inheritdoc/>
            public override int TypeId { get { return TdConstants.SessionKeyword; } }

            /// <summary>
            /// Copies Origin when present; otherwise TdEmit.Instance.SessionKeyword gets only
            /// Comments, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override TdSessionKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.SessionKeyword(Comments);
                    }
                    catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }
    }
}
#pragma warning restore
