/*
 * Represents a column-definition node in the syntax tree whose only child is a keyword token.
 * Public constructors first check that the token is not null, then hand off to protected
 * constructors that store it. Further constructors cover located nodes, error nodes and raw-text
 * nodes. The token is exposed as child slot 0. Copy, Replace and the Builder all create new nodes
 * through SfEmit.Instance. A MEF-exported serializer writes the single child and reads it back
 * through the unvalidated constructor.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.SnowFlake.Sql.Ast
    {
    public class SfDummyColumnDefinition : SqlTableElement, ISfCompound
        {
        /// <summary>
        /// MemberValidation either returns true or throws, so the ternary always passes emptyToken
        /// on. A null token raises ArgumentNullException naming "EmptyToken" before any base
        /// constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDummyColumnDefinition (Ast.SfKeyword emptyToken)
            : this (MemberValidation(emptyToken) ? emptyToken : null, 0)
            {
            }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (global::Miberia.SnowFlake.Sql.Ast.SfKeyword emptyToken)
            {
            // Holds the name of the null member, or null when the member is present; the token is
            // the only member checked.
            var __validationError = emptyToken == null ? "EmptyToken" : null;
            if (__validationError != null)
                throw new global::System.ArgumentNullException(__validationError, "SfDummyColumnDefinition must not contain null members.");
            return true;
            }

        /// <summary>
        /// Stores the token without validation. The __filler argument only selects this overload.
        /// The serializer's CreateObject uses this constructor with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDummyColumnDefinition (
          global::Miberia.SnowFlake.Sql.Ast.SfKeyword emptyToken
        , int __filler)
            : base (0)
            {
            var _ = InitToken;
            this.EmptyToken = emptyToken;
            }

        /// <summary>
        /// Located form of the validating constructor; the location is passed by ref through to the
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDummyColumnDefinition (Ast.SfKeyword emptyToken, ref LocationInfo locationInfo)
          : this (ref locationInfo, MemberValidation(emptyToken) ? emptyToken : null
            )
            {
            }

        /// <summary>
        /// Passes isError false, so a node built here with a location is a regular node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDummyColumnDefinition (ref LocationInfo locationInfo
            , Ast.SfKeyword emptyToken)
            : base (ref locationInfo, false)
            {
            var _ = InitToken;

            this.EmptyToken = emptyToken;

            }

        /// <summary>
        /// Sets only location and error state; EmptyToken stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDummyColumnDefinition (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
            {
            var _ = InitToken;
            }

        /// <summary>
        /// Builds a node from raw atom text; NodeFactory uses it for text-based error nodes, and
        /// EmptyToken stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDummyColumnDefinition (Sequence<PlainAtom> text)
            : base (text)
            {
            var _ = InitToken;
            }

        /// <summary>
        /// Always creates an error node; NodeFactory uses this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDummyColumnDefinition (ref LocationInfo locationInfo)
            : base (ref locationInfo, isError: true)
            {
            var _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected SfDummyColumnDefinition (PlainAtom node) : base (node)
            {
            var _ = InitToken;
            }



        [ExcludeFromCodeCoverage]
        protected override int AstType
            {
            get
                {
                return SfConstants.DummyColumnDefinition;
                }
            }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
            {
            if (index == 0)
                return slot.Fill(this.EmptyToken);
            throw new ArgumentException ("Index out of bounds");
            }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            {
            get
                {
                return 1;
                }
            }
        #region AST Factory Support

        /// <summary>
        /// Creates error nodes from a location or from raw text, and creates builders seeded with
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDummyColumnDefinition, SfDummyColumnDefinition.Builder>
            {
            protected override SfDummyColumnDefinition CreateErrorNode (ref LocationInfo location)
                {
                return new SfDummyColumnDefinition (ref location);
                }

            protected override SfDummyColumnDefinition CreateErrorNode (Sequence<PlainAtom> text)
                {
                return new SfDummyColumnDefinition (text);
                }

            public override Builder CreateBuilder (SfDummyColumnDefinition node)
                {
                return new Builder (node);
                }

            }

        private static NodeFactory factory = null;

        /// <summary>
        /// The factory is created on the first read and reused by later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDummyColumnDefinition, SfDummyColumnDefinition.Builder> Factory
            {
            get
                {
                return factory ?? (factory = new NodeFactory ());
                }
            }

        #endregion


        #region Copy Support

        /// <summary>
        /// Builds a fresh node through SfEmit with the same token, then uses TrackCopy to record
        /// the link between original and clone, with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDummyColumnDefinition Copy (
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
            var _clone = SfEmit.Instance.CreateDummyColumnDefinition (
                this.EmptyToken
                );
            this.TrackCopy(_clone, trackerTokenSource);
            return _clone;
            }

        /// <summary>
        /// Applies the replacer context to the token and rebuilds the node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (global::Zenletia.Common.Tools.ReplacerContext ctx)
            {
            return SfEmit.Instance.CreateDummyColumnDefinition (ctx.Apply(this.EmptyToken));
            }
        #endregion

        #region Serialization Support
        /// <summary>
        /// Key marks this node type in the serialized stream. WriteChildren and CreateObject must
        /// handle children in the same order. The "as" cast yields null when the stored object is
        /// not an SfKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export (typeof (global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDummyColumnDefinition>
            {
            public override long Key
                {
                get
                    {
                    return SfDummyColumnDefinition.uniqueKey;
                    }
                }

            protected override void WriteChildren (SfDummyColumnDefinition node
                , global::Zenletia.Common.Serialization.SerializerContext ctx)
                {
                ctx.Write (node.EmptyToken);
                }

            protected override SfDummyColumnDefinition CreateObject (global::Zenletia.Common.Serialization.SerializerContext ctx)
                {
                return new SfDummyColumnDefinition (
                     ctx.Read () as Ast.SfKeyword
                    , 0
                    );
                }
            }
        #endregion
        #region Specific Node

        public const string NodeName = "DummyColumnDefinition";
        const long uniqueKey = 639276724023002045;

        /// <summary>
        /// With an origin, BuildImpl returns a copy of it. Without one, it creates the node through
        /// SfEmit.Instance.DummyColumnDefinition, passing only the collected comments. An
        /// ArgumentNullException is rethrown as the builder's missing-member exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfDummyColumnDefinition>
            {
            public Builder (SfDummyColumnDefinition origin = null) : base(origin)
                {
                }

            public override global::System.Int32 TypeId
                {
                get
                    {
                    return global::Miberia.SnowFlake.Sql.Ast.SfConstants.DummyColumnDefinition;
                    }
                }

            protected override SfDummyColumnDefinition BuildImpl ()
                {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);
                try
                    {
                    return SfEmit.Instance.DummyColumnDefinition (
                                  this.Comments
                                );
                    }
                catch (global::System.ArgumentNullException e)
                    {
                    throw this.GetMissingMemberException (e);
                    }
                }
            }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
            {
            get
                {
                return SfLanguageServices.Instance;
                }
            }

        /// <summary>
        /// The node's only child, readonly and assigned only in constructors.
        /// </summary>
        public readonly Ast.SfKeyword EmptyToken;


        static readonly Nil InitToken;

        /// <summary>
        /// Copies SfLanguageServices.InitToken once when the type is initialised; every instance
        /// constructor reads it into a discard.
        /// </summary>
        static SfDummyColumnDefinition ()
            {
            InitToken = SfLanguageServices.InitToken;
            }

        #endregion
        }

    }
