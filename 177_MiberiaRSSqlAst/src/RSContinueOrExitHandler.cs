/*
 * Represents a CONTINUE or EXIT handler clause as a node with one required keyword child. It
 * derives from RSCompound, so the RS language services and the static initialization token come
 * from that base rather than from this class. The internal constructors null-check the keyword
 * before delegating to protected constructors. Serialization, one-slot traversal, Replace, Copy
 * and the Builder all work on that single child, and new instances come from RSEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;

#pragma warning disable
namespace Miberia.RS.Sql.Ast
{
    public class RSContinueOrExitHandler : RSCompound, ISqlExceptionActionHandler
    {
        /// <summary>
        /// Validation runs in the initializer; a null keyword throws an ArgumentNullException
        /// naming ContinueExitHandler before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSContinueOrExitHandler(RSContinueExitHandlerKeyword continueExitHandler)
            : this(MemberValidation(continueExitHandler) ? continueExitHandler : default, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSContinueExitHandlerKeyword continueExitHandler)
        {
            var paramName = 
                continueExitHandler == null ? "ContinueExitHandler" :
                (string)null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "RSContinueOrExitHandler must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns the keyword without a check; the serializer calls it with 0, and the int only
        /// distinguishes this signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSContinueOrExitHandler(RSContinueExitHandlerKeyword continueExitHandler, int __filler)
            : base(0)
        {
            this.ContinueExitHandler = continueExitHandler;
        }
        
        
        [ExcludeFromCodeCoverage]
        internal RSContinueOrExitHandler(RSContinueExitHandlerKeyword continueExitHandler, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(continueExitHandler) ? continueExitHandler : default)
        {
        }
        
        /// <summary>
        /// Reached only through the validating constructor above, which passes the location by
        /// reference and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSContinueOrExitHandler(ref LocationInfo locationInfo, RSContinueExitHandlerKeyword continueExitHandler)
            : base(ref locationInfo, false)
        {
            this.ContinueExitHandler = continueExitHandler;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSContinueOrExitHandler(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal RSContinueOrExitHandler(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes: it passes isError true and leaves
        /// ContinueExitHandler null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSContinueOrExitHandler(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSContinueOrExitHandler(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ContinueOrExitHandler; } }
        
        /// <summary>
        /// Only index 0 is valid; this switch must stay consistent with SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.ContinueExitHandler);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<RSContinueOrExitHandler, RSContinueOrExitHandler.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSContinueOrExitHandler, RSContinueOrExitHandler.Builder>
        {
            protected override RSContinueOrExitHandler CreateErrorNode(ref LocationInfo location)
            {
                return new RSContinueOrExitHandler(ref location);
            }
            
            protected override RSContinueOrExitHandler CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSContinueOrExitHandler(text);
            }

            public override RSContinueOrExitHandler.Builder CreateBuilder(RSContinueOrExitHandler node)
            {
                return new RSContinueOrExitHandler.Builder(node);
            }
        }

        
        /// <summary>
        /// A null keyword, the default, keeps the current one, so a copy can never clear the
        /// keyword. The copy is then passed to TrackCopy with the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSContinueOrExitHandler Copy(RSContinueExitHandlerKeyword continueExitHandler = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copyOfThis = RSEmit.Instance.CreateContinueOrExitHandler(continueExitHandler == null ? this.ContinueExitHandler : continueExitHandler);
            this.TrackCopy(copyOfThis, trackerTokenSource);
            return copyOfThis;
        }
        
        /// <summary>
        /// Applies the replacer to the single child and builds a new handler from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateContinueOrExitHandler(
                ctx.Apply(this.ContinueExitHandler));
        }

        /// <summary>
        /// The name of the node type.
        /// </summary>
        public new const string NodeName = "ContinueOrExitHandler";

        /// <summary>
        /// Returns the keyword's text as written, so it requires ContinueExitHandler to be set;
        /// error nodes leave it unset.
        /// </summary>
        public virtual string GetOptionName()
        {
            return ContinueExitHandler.Text;
        }

        
        /// <summary>
        /// Represents SqlKeywordSqlPlaceholder /'continue|exit'/ part of the grammar prodution: 'SqlKeywordSqlPlaceholder /'continue|exit'/ handler for SqlKeywordSqlPlaceholder /'state'/ value'.
        /// </summary>
        public readonly RSContinueExitHandlerKeyword ContinueExitHandler;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSContinueOrExitHandler>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Writes the single child; CreateObject reads it back with one Read call.
            /// </summary>
            protected override void WriteChildren(RSContinueOrExitHandler node, SerializerContext ctx)
            {
                ctx.Write(node.ContinueExitHandler);
            }
            
            protected override RSContinueOrExitHandler CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so no null check runs on the deserialized
                // keyword.
                return new RSContinueOrExitHandler((RSContinueExitHandlerKeyword)ctx.Read(), 0);
            }
        }
        
        private const long uniqueKey = 639276723832970451L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSContinueOrExitHandler>
        {
            /// <summary>
            /// When editing an existing node, the builder starts with the origin's keyword, so
            /// Build without changes yields an equivalent copy.
            /// </summary>
            public Builder(RSContinueOrExitHandler origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.continueExitHandler = origin.ContinueExitHandler;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return RSConstants.ContinueOrExitHandler;
                }
            }
            
            private RSContinueExitHandlerKeyword continueExitHandler;
            
            public RSContinueExitHandlerKeyword ContinueExitHandler
            {
                get
                {
                    return this.continueExitHandler;
                }
                set
                {
                    // A null value is rejected only without an origin; with an origin, null makes
                    // Copy keep the origin's keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "ContinueExitHandler value can't be null.");
                    }
                    this.continueExitHandler = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result comes from Copy. Without one, RSEmit builds from the
            /// keyword alone, with no comments passed, and any ArgumentNullException is rethrown as
            /// the exception from GetMissingMemberException.
            /// </summary>
            protected override RSContinueOrExitHandler BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.continueExitHandler, this.CopyTrackerToken);
                }
                
                try
                {
                    return RSEmit.Instance.ContinueOrExitHandler(this.continueExitHandler);
                }
                catch (ArgumentNullException nullArg)
                {
                    throw GetMissingMemberException(nullArg);
                }
            }
        }
        
    }
}
