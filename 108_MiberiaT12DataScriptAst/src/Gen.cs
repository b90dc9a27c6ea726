/*
 * Defines two syntax-tree node types and the keyword atom one of them holds, along with
 * construction checks, slot enumeration, copy and replace, serialization and builders for the two
 * node types. Public construction goes through TdsEmit.Instance, and the internal constructors
 * reject null required members before any field is set. Each serializer writes children in the
 * same order GetSlot exposes them, and CreateObject reads them back in that order through a
 * constructor that does no null check. A builder either copies its Origin with the changed members
 * or asks TdsEmit to create a fresh node, and turns an ArgumentNullException into a missing-member
 * error.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    #region Grammar.Ast.Node.cs

    /// <summary>
    /// Node with two required children; the builder and Copy can only change AmpcheckKeyword, while
    /// Ampcheck is always carried over from the existing node.
    /// </summary>
    public class TdsMLAmpCheck
        : TdsMLBeginOption,
            IMLoadAst
    {
        /// <summary>
        /// Slot 0; Copy and Replace pass it on, but no builder member sets it.
        /// </summary>
        public readonly TdsKeyword Ampcheck;
        public readonly TdsMLAmpCheckKeyword AmpcheckKeyword;

        /// <summary>
        /// Represents the grammar node name.
        /// </summary>
        public const string NodeName = "MLAmpCheck";

        /// <summary>
        /// Created on first read of Factory and then reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723738981081L;

        /// <summary>
        /// The ternary only lets MemberValidation run inside the constructor initializer; it
        /// returns true or throws, so ampcheck passes through unchanged to the unchecked
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLAmpCheck(TdsKeyword ampcheck, TdsMLAmpCheckKeyword ampcheckKeyword)
            : this(MemberValidation(ampcheck, ampcheckKeyword) ? ampcheck : null, ampcheckKeyword, 0)
        {
        }

        /// <summary>
        /// Ampcheck is checked first, so when both arguments are null the exception names
        /// "Ampcheck"; Builder.BuildImpl depends on this ArgumentNullException type to report a
        /// missing member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword ampcheck, TdsMLAmpCheckKeyword ampcheckKeyword)
        {
            string n = ampcheck is null ? "Ampcheck" : ampcheckKeyword is null ? "AmpcheckKeyword" : null;
            if (n != null)
            {
                throw new ArgumentNullException(n, "TdsMLAmpCheck must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the checked internal one; nothing
        /// is validated here, which is what lets the serializer build nodes straight from stored
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLAmpCheck(TdsKeyword ampcheck, TdsMLAmpCheckKeyword ampcheckKeyword, int __filler)
            : base(0)
        {
            Ampcheck = ampcheck;
            AmpcheckKeyword = ampcheckKeyword;
        }

        /// <summary>
        /// Same check as the first constructor, then hands the location on to a constructor that
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLAmpCheck(TdsKeyword ampcheck, TdsMLAmpCheckKeyword ampcheckKeyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ampcheck, ampcheckKeyword) ? ampcheck : null, ampcheckKeyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLAmpCheck(ref LocationInfo locationInfo, TdsKeyword ampcheck, TdsMLAmpCheckKeyword ampcheckKeyword)
            : base(ref locationInfo, false)
        {
            Ampcheck = ampcheck;
            AmpcheckKeyword = ampcheckKeyword;
        }

        /// <summary>
        /// Leaves both members null; the caller decides through isError whether the node is an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLAmpCheck(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes built from raw text; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLAmpCheck(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true and both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLAmpCheck(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLAmpCheck(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLAmpCheck;

        /// <summary>
        /// Index 0 yields Ampcheck and 1 yields AmpcheckKeyword, matching the serializer's write
        /// order; any other index throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Ampcheck);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)AmpcheckKeyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Has to agree with the highest index GetSlot accepts plus one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLAmpCheck, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current keyword, so Copy() gives a node with the same two
        /// members and Copy(k) replaces only slot 1; a keyword can't be cleared this way. The new
        /// node is registered through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLAmpCheck Copy(TdsMLAmpCheckKeyword ampcheckKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLAmpCheck n = TdsEmit.Instance.CreateMLAmpCheck(Ampcheck, ampcheckKeyword is null ? AmpcheckKeyword : ampcheckKeyword);
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLAmpCheck(ctx.Apply<TdsKeyword>(Ampcheck), ctx.Apply<TdsMLAmpCheckKeyword>(AmpcheckKeyword));
        }

        /// <summary>
        /// Builds error nodes from a location or from text through the unchecked constructors, and
        /// builders bound to an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLAmpCheck, Builder>
        {
            protected override TdsMLAmpCheck CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLAmpCheck(ref location);
            }

            protected override TdsMLAmpCheck CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLAmpCheck(text);
            }

            public override Builder CreateBuilder(TdsMLAmpCheck node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be found without a direct
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLAmpCheck>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsMLAmpCheck node, SerializerContext ctx)
            {
                ctx.Write<TdsKeyword>(node.Ampcheck);
                ctx.Write<TdsMLAmpCheckKeyword>(node.AmpcheckKeyword);
            }

            /// <summary>
            /// Reads Ampcheck then AmpcheckKeyword and uses the filler constructor, so stored nulls
            /// are not rejected here.
            /// </summary>
            protected override TdsMLAmpCheck CreateObject(SerializerContext ctx)
            {
                return new TdsMLAmpCheck((TdsKeyword)ctx.Read(), (TdsMLAmpCheckKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLAmpCheck>
        {
            /// <summary>
            /// The only member state kept; Ampcheck comes from Origin when it is copied.
            /// </summary>
            private TdsMLAmpCheckKeyword ampcheckKeyword;

            public Builder(TdsMLAmpCheck origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    ampcheckKeyword = origin.AmpcheckKeyword;
                }
            }

            public override int TypeId => TdsConstants.MLAmpCheck;

            public TdsMLAmpCheckKeyword AmpcheckKeyword
            {
                get => ampcheckKeyword;
                // Null is accepted only when an Origin exists, because BuildImpl then calls Copy,
                // where null means keep the origin's keyword; with no origin a null is rejected
                // here instead of at build time.
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "AmpcheckKeyword value can't be null.");
                    }
                    ampcheckKeyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an Origin the result is a Copy that carries the tracker token; otherwise
            /// TdsEmit.MLAmpCheck is called with only the keyword and Comments, and an
            /// ArgumentNullException from it, for example when AmpcheckKeyword was never set,
            /// becomes a missing-member exception.
            /// </summary>
            protected override TdsMLAmpCheck BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(ampcheckKeyword, CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLAmpCheck(ampcheckKeyword, Comments);
                }
                catch (ArgumentNullException p)
                {
                    throw GetMissingMemberException(p);
                }
            }
        }
    }

    /// <summary>
    /// Keyword atom whose kind comes from AmpCheckKeywords, cast to Keyword when passed to the
    /// base.
    /// </summary>
    public class TdsMLAmpCheckKeyword
            : TdsKeyword
    {
        private const long uniqueKey = 639276723739526046L;

        /// <summary>
        /// Only used by the serializer's CreateObject.
        /// </summary>
        private TdsMLAmpCheckKeyword()
        {
        }

        internal TdsMLAmpCheckKeyword(AmpCheckKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdsMLAmpCheckKeyword(string text, AmpCheckKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets an AmpCheckKeywords value be used where this keyword is expected, such as the
        /// builder's AmpcheckKeyword setter; the atom is created by TdsEmit with default Comments.
        /// </summary>
        public static implicit operator TdsMLAmpCheckKeyword(AmpCheckKeywords kind)
        {
            return TdsEmit.Instance.MLAmpCheckKeyword(kind, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLAmpCheckKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Taken once per type from Atom.GetNodeIndex when the static fields initialize.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsMLAmpCheckKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TdsMLAmpCheckKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsMLAmpCheckKeyword();
            }

            public override long Key => uniqueKey;
        }
    }

    /// <summary>
    /// Statement node with a required keyword and Name and an optional InitString literal; it also
    /// counts as a top-level script statement.
    /// </summary>
    public class TdsMLAxsmod
        : TdsStat,
            IMLoadAst,
            ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword Axsmod;
        public readonly TdsIdent Name;
        /// <summary>
        /// Optional slot; it is not checked for null and may hold no value.
        /// </summary>
        public readonly Option<TdsLiteralExpr> InitString;

        /// <summary>
        /// Represents the grammar node name.
        /// </summary>
        public const string NodeName = "MLAxsmod";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723738982336L;

        [ExcludeFromCodeCoverage]
        internal TdsMLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString)
            : this(MemberValidation(axsmod, name) ? axsmod : null, name, initString, 0)
        {
        }

        /// <summary>
        /// Only Axsmod and Name are required; Axsmod is checked first when both are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword axsmod, TdsIdent name)
        {
            string n = axsmod is null ? "Axsmod" : name is null ? "Name" : null;
            if (n != null)
            {
                throw new ArgumentNullException(n, "TdsMLAxsmod must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No validation, so the serializer can rebuild a node from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString, int __filler)
            : base(0)
        {
            Axsmod = axsmod;
            Name = name;
            InitString = initString;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLAxsmod(TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(axsmod, name) ? axsmod : null, name, initString)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLAxsmod(ref LocationInfo locationInfo, TdsKeyword axsmod, TdsIdent name, Option<TdsLiteralExpr> initString)
            : base(ref locationInfo, false)
        {
            Axsmod = axsmod;
            Name = name;
            InitString = initString;
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLAxsmod(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLAxsmod(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLAxsmod(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLAxsmod(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLAxsmod;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 0 and 1 are plain atoms; slot 2 lets the Option fill the slot itself, whether
            // or not it holds a value.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Axsmod);
                case 1:
                    return slot.Fill((Atom)Name);
                case 2:
                    return InitString.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLAxsmod, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null name keeps Name. initString is a nullable Option: null keeps InitString, while
        /// any supplied Option replaces it, including one without a value, which clears the slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLAxsmod Copy(TdsIdent name = null, Option<TdsLiteralExpr>? initString = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLAxsmod n = TdsEmit.Instance.CreateMLAxsmod(Axsmod, name is null ? Name : name, initString.HasValue ? initString.Value : InitString);
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLAxsmod(ctx.Apply<TdsKeyword>(Axsmod), ctx.Apply<TdsIdent>(Name), ctx.Apply<TdsLiteralExpr>(InitString));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLAxsmod, Builder>
        {
            protected override TdsMLAxsmod CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLAxsmod(ref location);
            }

            protected override TdsMLAxsmod CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLAxsmod(text);
            }

            public override Builder CreateBuilder(TdsMLAxsmod node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLAxsmod>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsMLAxsmod node, SerializerContext ctx)
            {
                ctx.Write<TdsKeyword>(node.Axsmod);
                ctx.Write<TdsIdent>(node.Name);
                // The Option writes itself, so Option<TdsLiteralExpr>.Read in CreateObject must
                // read the same form back.
                node.InitString.Serialize(ctx);
            }

            protected override TdsMLAxsmod CreateObject(SerializerContext ctx)
            {
                // Reads Axsmod, Name, then InitString, in the write order.
                return new TdsMLAxsmod((TdsKeyword)ctx.Read(), (TdsIdent)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLAxsmod>
        {
            private TdsIdent name;
            /// <summary>
            /// Holds either a finished literal or a nested builder for it.
            /// </summary>
            private BaseBuilder.Member<TdsLiteralExpr> initString;

            /// <summary>
            /// Seeds Name from the origin, and InitString only when the origin has a value.
            /// </summary>
            public Builder(TdsMLAxsmod origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    name = origin.Name;
                    if (origin.InitString.HasValue)
                    {
                        initString.Value = origin.InitString.Value;
                    }
                }
            }

            public override int TypeId => TdsConstants.MLAxsmod;

            public TdsIdent Name
            {
                get => name;
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    }
                    name = value;
                    SetModified();
                }
            }

            public TdsLiteralExpr InitString
            {
                get => initString.Value;
                // SetValue is given this builder so the member can update builder state.
                set => initString.SetValue(value, this);
            }

            /// <summary>
            /// Returns a nested builder for the InitString slot, created through the given factory,
            /// so the literal can be edited in place.
            /// </summary>
            public TBuilder GetInitStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref initString);
            }

            /// <summary>
            /// Stores a nested builder for the slot; BuildImpl builds it and prefers its result
            /// over a stored value.
            /// </summary>
            public void SetInitStringBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                initString.SetBuilder((IAstBuilder<TdsLiteralExpr>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the initString field by ref, so changes through it write to this
            /// builder's member.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetInitStringSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, TdsLiteralExpr>(this, builder => ref builder.initString);
            }

            /// <summary>
            /// A nested builder's result takes priority over the stored value. With an Origin the
            /// result is wrapped in Option.New and passed to Copy, so InitString always comes from
            /// the builder state that the constructor seeded from the origin, never from Copy's
            /// fallback. Without an origin, an ArgumentNullException from TdsEmit, for example an
            /// unset Name, becomes a missing-member exception.
            /// </summary>
            protected override TdsMLAxsmod BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(name, Option.New<TdsLiteralExpr>(((IBuilder<TdsLiteralExpr>)initString.Builder)?.Build() ?? initString.Value), CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLAxsmod(name, ((IBuilder<TdsLiteralExpr>)initString.Builder)?.Build() ?? initString.Value, Comments);
                }
                catch (ArgumentNullException p)
                {
                    throw GetMissingMemberException(p);
                }
            }
        }
    }

    #endregion
}
