/*
 * Represents a CommonMacrocharset clause as an immutable syntax node: a required keyword and a
 * required server charset name, with optional left and right parentheses around the name. The
 * validating constructors require only the keyword and the name, because the parentheses are
 * Option values that may be empty. New nodes come from Copy, Replace or the nested Builder, each
 * going through TdsEmit.Instance. GetSlot, WriteChildren and CreateObject all use the order
 * Macrocharset, Lpar, ServerCharsetName, Rpar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Ast node for symbol CommonMacrocharset
    /// </summary>
    public class TdsCommonMacrocharset : TdsCompound, ITPump
    {
        public readonly TdsKeyword Macrocharset;
        public readonly Option<TdsPunctuator> Lpar;
        public readonly TdsSingleAccess ServerCharsetName;
        public readonly Option<TdsPunctuator> Rpar;
        public const string NodeName = "CommonMacrocharset";

        /// <summary>
        /// Validation runs in the initializer before chaining; MemberValidation throws or returns
        /// true, so macrocharset is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonMacrocharset(TdsKeyword macrocharset, Option<TdsPunctuator> lpar, TdsSingleAccess serverCharsetName, Option<TdsPunctuator> rpar)
            : this (MemberValidation(macrocharset, serverCharsetName) ? macrocharset : null, lpar, serverCharsetName, rpar, 0)
        {
        }

        /// <summary>
        /// Checks Macrocharset first, so when both required members are null the exception names
        /// Macrocharset. Lpar and Rpar are never checked here, since either may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword macrocharset, TdsSingleAccess serverCharsetName)
        {
            var name = macrocharset == null ? "Macrocharset" : serverCharsetName == null ? "ServerCharsetName" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsCommonMacrocharset must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int argument only distinguishes this unvalidated overload; Serializer.CreateObject
        /// calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonMacrocharset(TdsKeyword macrocharset, Option<TdsPunctuator> lpar, TdsSingleAccess serverCharsetName, Option<TdsPunctuator> rpar, int __filler)
            : base( 0)
        {
            Macrocharset = macrocharset;
            Lpar = lpar;
            ServerCharsetName = serverCharsetName;
            Rpar = rpar;
        }

        /// <summary>
        /// Runs the same validation as the other internal constructor but carries the source
        /// location into the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonMacrocharset(TdsKeyword macrocharset, Option<TdsPunctuator> lpar, TdsSingleAccess serverCharsetName, Option<TdsPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(macrocharset, serverCharsetName) ? macrocharset : null, lpar, serverCharsetName, rpar)
        {
        }

        /// <summary>
        /// Passes false to the base, so a node built here with members and a location is not marked
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonMacrocharset(ref LocationInfo locationInfo, TdsKeyword macrocharset, Option<TdsPunctuator> lpar, TdsSingleAccess serverCharsetName, Option<TdsPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            Macrocharset = macrocharset;
            Lpar = lpar;
            ServerCharsetName = serverCharsetName;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves every member at its default: the Options are empty and the references are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonMacrocharset(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonMacrocharset(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The error-node constructor NodeFactory uses for a source location; it passes true to
        /// mark the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonMacrocharset(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonMacrocharset(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.CommonMacrocharset; }
        }

        /// <summary>
        /// Lpar and Rpar may be empty, so they fill their slots through their Option, while the two
        /// required members fill theirs directly. Indices outside 0 to 3 throw, in line with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Macrocharset);
                case 1: return Lpar.Fill(ref slot);
                case 2: return slot.Fill(ServerCharsetName);
                case 3: return Rpar.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonMacrocharset, Builder>
        {
            protected override TdsCommonMacrocharset CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonMacrocharset( ref location);
            }
            protected override TdsCommonMacrocharset CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonMacrocharset(text);
            }
            public override Builder CreateBuilder(TdsCommonMacrocharset node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created lazily on the first read and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonMacrocharset, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        #endregion

        /// <summary>
        /// Builds a new TdsCommonMacrocharset copying all the properties from the current node.
        /// Optionally allows to overwrite one or multiple properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonMacrocharset Copy(bool? lpar = default(bool?), TdsSingleAccess serverCharsetName = null, bool? rpar = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each bool? works the same way: null keeps the current value, true inserts the
            // punctuator and false empties it. For example, Copy(lpar: false, rpar: false) keeps
            // the keyword and name but drops both parentheses. Copy(lpar: true) sets only Lpar and
            // leaves Rpar as it was, because each parenthesis is handled on its own.
            TdsCommonMacrocharset node = TdsEmit.Instance.CreateCommonMacrocharset(
                Macrocharset, 
                lpar.HasValue ? (lpar.Value ? (TdsPunctuator)Punctuator.Lpar : Option.Empty) : Lpar,
                serverCharsetName ?? ServerCharsetName, 
                rpar.HasValue ? (rpar.Value ? (TdsPunctuator)Punctuator.Rpar : Option.Empty) : Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the optional parentheses, goes through the replacer context
            // in slot order, and a new node is emitted without changing this one.
            return TdsEmit.Instance.CreateCommonMacrocharset(
                ctx.Apply(Macrocharset),
                ctx.Apply(Lpar),
                ctx.Apply(ServerCharsetName),
                ctx.Apply(Rpar));
        }

        #region Serialization

        /// <summary>
        /// MEF exports this class as an ISerializerDelegate, so it is found by composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsCommonMacrocharset>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsCommonMacrocharset node, SerializerContext ctx)
            {
                ctx.Write(node.Macrocharset);
                // Each parenthesis is written through its Option, even when empty, so CreateObject
                // can read it back with Option<TdsPunctuator>.Read at the same position.
                node.Lpar.Serialize(ctx);
                ctx.Write(node.ServerCharsetName);
                node.Rpar.Serialize(ctx);
            }

            protected override TdsCommonMacrocharset CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads happen in the order they
                // were written. This path uses the unvalidated overload and so skips
                // MemberValidation.
                return new TdsCommonMacrocharset((TdsKeyword)ctx.Read(), Option<TdsPunctuator>.Read(ctx), (TdsSingleAccess)ctx.Read(), Option<TdsPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this serializer.
        /// </summary>
        private const long uniqueKey = 639276723738860678L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonMacrocharset>
        {
            public Builder(TdsCommonMacrocharset origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Each parenthesis flag is set only when the origin has that parenthesis. For
                    // an absent one the builder keeps null, which Copy reads as keeping the
                    // existing empty value.
                    if (origin.Lpar.HasValue)
                        this.lpar = origin.Lpar.HasValue;
                    this.serverCharsetName.Value = origin.ServerCharsetName;
                    if (origin.Rpar.HasValue)
                        this.rpar = origin.Rpar.HasValue;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.CommonMacrocharset; }
            }

            private bool? lpar;
            public bool? Lpar
            {
                get { return lpar; }
                set
                {
                    this.lpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Null is rejected at assignment time with ArgumentNullException, before any build is
            /// attempted.
            /// </summary>
            public TdsSingleAccess ServerCharsetName { get { return serverCharsetName.Value; } set { serverCharsetName.SetValue(value ?? throw new ArgumentNullException("value", "ServerCharsetName value can't be null."), this); } }
            public TBuilder GetServerCharsetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.serverCharsetName); }
            public void SetServerCharsetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsSingleAccess { serverCharsetName.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a ref to this builder's serverCharsetName field, so the
            /// proxy updates the builder's own member.
            /// </summary>
            public MemberProxy<TdsSingleAccess> GetServerCharsetNameSlot() { return CreateMemberProxy(this, static (builder) => ref builder.serverCharsetName); }
            private Member<TdsSingleAccess> serverCharsetName;
            private bool? rpar;
            public bool? Rpar
            {
                get { return rpar; }
                set
                {
                    this.rpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, copies it with the builder's parenthesis flags and charset name,
            /// taking Macrocharset from the origin. Without one, it emits a new node from the name,
            /// the flags and the comments. Here the argument order is name, lpar, rpar, unlike
            /// Copy's lpar, name, rpar. An ArgumentNullException from the emitter is replaced by
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override TdsCommonMacrocharset BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(lpar, serverCharsetName.GetValue(), rpar, CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.CommonMacrocharset(serverCharsetName.GetValue(), lpar,rpar, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion

    }
}
