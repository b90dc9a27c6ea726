/*
 * Defines an expression node with a single punctuator child. The internal constructors check that
 * child for null and then pass to protected constructors that assign it; the error-node
 * constructors leave it unset. The static constructor sets InitToken from
 * SfLanguageServices.InitToken, and every instance constructor reads it. The serializer writes and
 * reads the one child under a fixed key. The nested Builder has no editable members, so it either
 * copies its origin or asks SfEmit for a new node carrying the builder's comments.
 */
#region using
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

#endregion

#pragma warning disable RCS1090 // Call 'ConfigureAwait(false)'.

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// DollarCharacter is readonly and set only in constructors, so Copy, Replace and Builder each
    /// produce a new node.
    /// </summary>
    [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
    [ExcludeFromCodeCoverage]
    public class SfDollarCharacterExpression : SqlExpr
    {
        /// <summary>
        /// Accesses the DollarCharacter child of SfDollarCharacterExpression.
        /// </summary>
        public readonly SfPunctuator DollarCharacter;
        public const string NodeName = @"DollarCharacterExpression";
        /// <summary>
        /// The check runs as an argument of the chained call, so a null punctuator throws
        /// ArgumentNullException before the base constructor runs. The 0 only selects the overload
        /// that skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDollarCharacterExpression
        (
            
            SfPunctuator dollarCharacter
        )
            : this (MemberValidation(dollarCharacter) ? dollarCharacter : null , 0)
        {
        }

        /// <summary>
        /// Throws with DollarCharacter as the parameter name when the child is null. Otherwise it
        /// returns true so the call can sit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            
            SfPunctuator dollarCharacter
        )
        {
           var message =
                dollarCharacter is null ? @"DollarCharacter" :
              null;
           if (message != null)
           {
               throw new ArgumentNullException(message, @"SfDollarCharacterExpression must not contain null members.");
           }

           return true;
        }

        /// <summary>
        /// Assigns the child without checking it. The serializer's CreateObject calls this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDollarCharacterExpression
        (
            
            SfPunctuator dollarCharacter
            , int __filler
        )
        : base (0)
        {
            // Reads the static InitToken and discards the value. The static constructor has
            // already set this field before any instance constructor runs.
            _ = InitToken;

            this.DollarCharacter = dollarCharacter;
        }

        [ExcludeFromCodeCoverage]
        internal SfDollarCharacterExpression
        (
            
            SfPunctuator dollarCharacter
            ,ref LocationInfo locationInfo
        )
            : this (ref locationInfo, MemberValidation(dollarCharacter) ? dollarCharacter : null)
        {
        }
        /// <summary>
        /// Passes false as the base error flag, which marks a normal node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDollarCharacterExpression
        (
            ref LocationInfo locationInfo
            , 
            SfPunctuator dollarCharacter
        )
        : base (ref locationInfo, false)
        {
            _ = InitToken;

            this.DollarCharacter = dollarCharacter;
        }
        [ExcludeFromCodeCoverage]
        protected SfDollarCharacterExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SfDollarCharacterExpression(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// This error-node form passes true as the base error flag and leaves DollarCharacter null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDollarCharacterExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfDollarCharacterExpression(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Runs once before the type is first used, so InitToken already holds
        /// SfLanguageServices.InitToken when any constructor reads it.
        /// </summary>
        static SfDollarCharacterExpression()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        #region Overriden
        protected override Precedence Precedence { get { return Precedence.Primary; } }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.DollarCharacterExpression; }
        }

        /// <summary>
        /// Only index 0 is valid, which matches SlotCount of 1. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index) {
                case 0: return slot.Fill(DollarCharacter);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #endregion

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and wraps an existing node
        /// in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDollarCharacterExpression, Builder>
        {
            protected override SfDollarCharacterExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SfDollarCharacterExpression(ref location);
            }

            protected override SfDollarCharacterExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDollarCharacterExpression(text);
            }

            public override Builder CreateBuilder(SfDollarCharacterExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfDollarCharacterExpression, Builder> Factory
        {
            // The factory is created on first access and then reused by later accesses.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as the serializer Key that identifies this node type.
        /// </summary>
        private const long uniqueKey = 639276724022994779L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<SfDollarCharacterExpression>
        {
            public override long Key
            {
                get
                {
                    return SfDollarCharacterExpression.uniqueKey;
                }
            }

            /// <summary>
            /// The single child is written here and read back first in CreateObject, which then
            /// calls the unvalidated constructor.
            /// </summary>
            protected override void WriteChildren(SfDollarCharacterExpression node, SerializerContext ctx)
            {
                ctx.Write(node.DollarCharacter);
            }

            protected override SfDollarCharacterExpression CreateObject(SerializerContext ctx)
            {
                return new SfDollarCharacterExpression
                ((SfPunctuator)ctx.Read(), 0);
            }
        }

        #region AstBuilder

        /// <summary>
        /// Takes no member arguments: the copy always reuses this node's punctuator, and only the
        /// tracker source varies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDollarCharacterExpression Copy
        (
            
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = SfEmit.Instance.CreateDollarCharacterExpression(
                    this.DollarCharacter
                    
                );
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node from ctx.Apply of the single child, so a replacement of the punctuator
        /// is carried into the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDollarCharacterExpression(
                       ctx.Apply(this.DollarCharacter));
        }

        /// <summary>
        /// SfDollarCharacterExpression shape builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDollarCharacterExpression>
        {
            /// <summary>
            /// The builder holds no members. The origin is kept by the base and is used only by
            /// BuildImpl.
            /// </summary>
            public Builder(SfDollarCharacterExpression origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SfConstants.DollarCharacterExpression; }
            }
            protected override SfDollarCharacterExpression BuildImpl()
            {
                // With an origin, the builder returns a tracked copy of it. Otherwise it passes
                // only the builder's comments to SfEmit, and any ArgumentNullException is rethrown
                // as the missing-member exception.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.CopyTrackerToken
                    );
                }

                try
                {
                    return SfEmit.Instance.DollarCharacterExpression(this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion


        #region Services

        /// <summary>
        /// Returns the same language services class that supplies InitToken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        #endregion

    }
}
