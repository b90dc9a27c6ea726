/*
 * Defines AST nodes for two PL/SQL property clauses: a DEFAULT COLLATION clause holding one child
 * clause node, and an AUTHID clause holding two keyword atoms. Each node keeps its children in
 * readonly fields and exposes them to generic tree code as numbered slots through GetSlot and
 * SlotCount. Nodes are built in three ways: validating constructors, OraEmit.Instance for Copy,
 * Replace and builders, or error constructors that leave members null. Each class also has a
 * lazily cached NodeFactory, a MEF-exported serializer whose write order must match its read
 * order, and a mutable Builder that yields a new node on build.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// A node representing a PL/SQL DEFAULT COLLATION clause.
    /// </summary>
    /// <code>PlDefaultCollationClause:<br/>&nbsp;&nbsp;&nbsp;&nbsp;DefaultCollation</code>
    public class OraPlDefaultCollationClause : OraPlPropertyClause
    {
        /// <summary>
        /// The only child of this node, exposed as slot 0; it stays null on nodes made by the error
        /// constructors.
        /// </summary>
        public readonly OraDefaultCollationClause DefaultCollation;

        public const string NodeName = "PlDefaultCollationClause";

        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780443650L;

        [ExcludeFromCodeCoverage]
        internal OraPlDefaultCollationClause(OraDefaultCollationClause defaultCollation) : this((MemberValidation(defaultCollation) ? defaultCollation : null), 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraDefaultCollationClause defaultCollation)
        {
            // Holds the name of the null member for the exception's parameter name, or null when
            // the member is present.
            string message = defaultCollation == null ? "DefaultCollation" : null;
            if (message != null)
            {
                throw new ArgumentNullException(message, "OraPlDefaultCollationClause must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDefaultCollationClause(OraDefaultCollationClause defaultCollation, int __filler) : base(0)
        {
            DefaultCollation = defaultCollation;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlDefaultCollationClause(OraDefaultCollationClause defaultCollation, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(defaultCollation) ? defaultCollation : null)) { }
        [ExcludeFromCodeCoverage]
        protected OraPlDefaultCollationClause(ref LocationInfo locationInfo, OraDefaultCollationClause defaultCollation) : base(ref locationInfo)
        {
            DefaultCollation = defaultCollation;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDefaultCollationClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlDefaultCollationClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlDefaultCollationClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDefaultCollationClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlDefaultCollationClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)DefaultCollation);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlDefaultCollationClause, Builder> Factory
        {
            get
            {
                // Created on first access and reused for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OraPlDefaultCollationClause Copy(OraCollation collattion=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var result = OraEmit.Instance.CreatePlDefaultCollationClause(DefaultCollation.Copy(collattion, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlDefaultCollationClause(
                ctx.Apply(DefaultCollation)
            );
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlDefaultCollationClause, Builder>
        {
            protected override OraPlDefaultCollationClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlDefaultCollationClause(ref location);
            }
            protected override OraPlDefaultCollationClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlDefaultCollationClause(text);
            }
            public override Builder CreateBuilder(OraPlDefaultCollationClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlDefaultCollationClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraPlDefaultCollationClause node, SerializerContext ctx)
            {
                ctx.Write(node.DefaultCollation);
            }

            protected override OraPlDefaultCollationClause CreateObject(SerializerContext ctx)
            {
                // Reads the single child written by WriteChildren and casts it; a child of another
                // type would raise InvalidCastException.
                return new OraPlDefaultCollationClause((OraDefaultCollationClause)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlDefaultCollationClause>
        {
            /// <summary>
            /// Member holds either a finished child node or a child builder, which GetValue later
            /// resolves.
            /// </summary>
            Member<OraDefaultCollationClause> defaultCollation;
            public Builder(OraPlDefaultCollationClause origin=null) : base(origin)
            {
                if (origin != null) {
                    // Seeding from an origin lets a builder start from an existing node and change
                    // only what it needs.
                    defaultCollation.Value = origin.DefaultCollation;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.PlDefaultCollationClause;
                }
            }
            
            public OraDefaultCollationClause DefaultCollation
            {
                get
                {
                    return defaultCollation.Value;
                }
                set
                {
                    // A null is rejected with a throw expression before SetValue is reached, so
                    // the member is never set to null here.
                    defaultCollation.SetValue( value ?? throw new ArgumentNullException("value", "DefaultCollation value can't be null."), this);
                }
            }
            public TBuilder GetDefaultCollationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraDefaultCollationClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands back a builder for the child, created through the given factory and kept
                // in the defaultCollation member so later builds use it.
                return GetBuilder<OraDefaultCollationClause, TNode, TBuilder>(factory, ref defaultCollation);
            }

            public void SetDefaultCollationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraDefaultCollationClause
            {
                defaultCollation.SetBuilder((IAstBuilder<OraDefaultCollationClause>)builder, this);
            }
            public MemberProxy<OraDefaultCollationClause> GetDefaultCollationSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's member in place.
                return CreateMemberProxy<Builder, OraDefaultCollationClause>(this, e=>ref e.defaultCollation);
            }

            

            protected override OraPlDefaultCollationClause BuildImpl()
            {
                try
                {
                    // GetValue resolves the child, building it if only a builder was set; a
                    // missing child surfaces as ArgumentNullException, which is rethrown as a
                    // missing-member exception.
                    return OraEmit.Instance.PlDefaultCollationClause(defaultCollation.GetValue());
                }
                catch (ArgumentNullException innerException)
                {
                    throw GetMissingMemberException(innerException);
                }
            }
        }
    }
    
    /// <summary>
    /// A node representing a PL/SQL AUTHID clause.
    /// </summary>
    /// <code>PlInvokerRightsClause:<br/>&nbsp;&nbsp;&nbsp;&nbsp;Authid CurrentUserDefiner</code>
    public class OraPlInvokerRightsClause : OraPlPropertyClause
    {
        /// <summary>
        /// The AUTHID keyword atom, slot 0.
        /// </summary>
        public readonly OraKeyword Authid;
        /// <summary>
        /// The keyword after AUTHID, slot 1.
        /// </summary>
        public readonly OraCurrentUserDefinerKeyword Keyword;

        public const string NodeName = "PlInvokerRightsClause";

        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780445768L;

        [ExcludeFromCodeCoverage]
        internal OraPlInvokerRightsClause(OraKeyword authid, OraCurrentUserDefinerKeyword keyword) : this((MemberValidation(authid, keyword) ? authid : null), keyword, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword authid, OraCurrentUserDefinerKeyword keyword)
        {
            // Checks Authid before Keyword, so when both are null the exception names Authid.
            string message = authid == null ? "Authid" : keyword == null ? "Keyword" : null;
            if (message != null)
            {
                throw new ArgumentNullException(message, "OraPlInvokerRightsClause must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlInvokerRightsClause(OraKeyword authid, OraCurrentUserDefinerKeyword keyword, int __filler) : base(0)
        {
            Authid = authid;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlInvokerRightsClause(OraKeyword authid, OraCurrentUserDefinerKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(authid, keyword) ? authid : null), keyword) { }
        [ExcludeFromCodeCoverage]
        protected OraPlInvokerRightsClause(ref LocationInfo locationInfo, OraKeyword authid, OraCurrentUserDefinerKeyword keyword) : base(ref locationInfo)
        {
            Authid = authid;
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlInvokerRightsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlInvokerRightsClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlInvokerRightsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlInvokerRightsClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlInvokerRightsClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Authid, then Keyword, both passed as atoms; any index other than 0 or
            // 1 throws.
            if (index == 0)
            {
                return slot.Fill((Atom)Authid);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlInvokerRightsClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OraPlInvokerRightsClause Copy(OraCurrentUserDefinerKeyword keyword=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var result = OraEmit.Instance.CreatePlInvokerRightsClause(Authid, keyword ?? this.Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both atoms go through the context, so either can be swapped by the replacer.
            return OraEmit.Instance.CreatePlInvokerRightsClause(
                ctx.Apply(Authid), 
                ctx.Apply(Keyword)
            );
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlInvokerRightsClause, Builder>
        {
            protected override OraPlInvokerRightsClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlInvokerRightsClause(ref location);
            }
            protected override OraPlInvokerRightsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlInvokerRightsClause(text);
            }
            public override Builder CreateBuilder(OraPlInvokerRightsClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlInvokerRightsClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraPlInvokerRightsClause node, SerializerContext ctx)
            {
                // Authid is written before Keyword; CreateObject reads them in that order because
                // C# evaluates arguments left to right.
                ctx.Write(node.Authid);
                ctx.Write(node.Keyword);
            }

            protected override OraPlInvokerRightsClause CreateObject(SerializerContext ctx)
            {
                // A stream whose two children are not of these types fails the casts.
                return new OraPlInvokerRightsClause((OraKeyword)ctx.Read(), (OraCurrentUserDefinerKeyword)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlInvokerRightsClause>
        {
            /// <summary>
            /// Only Keyword is editable; the builder has no Authid member.
            /// </summary>
            OraCurrentUserDefinerKeyword keyword;
            public Builder(OraPlInvokerRightsClause origin=null) : base(origin)
            {
                if (origin != null) {
                    // With an origin, the builder starts from the origin's keyword.
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.PlInvokerRightsClause;
                }
            }
            
            public OraCurrentUserDefinerKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {

                     // Null is refused only when there is no origin; with an origin, a null
                     // keyword is allowed because Copy falls back to the origin's Keyword through
                     // its null-coalescing step.
                     if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    // SetModified runs after each assignment, null included.
                    SetModified();
                }
            }

            

            protected override OraPlInvokerRightsClause BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's Authid atom; for
                // example, setting Keyword to null and building returns Origin.Copy(null, token),
                // a new node equal in content to the origin.
                if (Origin != null) {
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only the keyword and the builder's comments are passed,
                    // since the builder holds no Authid.
                    return OraEmit.Instance.PlInvokerRightsClause(keyword, base.Comments);
                }
                catch (ArgumentNullException innerException)
                {
                    // A null keyword that reaches OraEmit is reported as a missing member instead
                    // of a bare ArgumentNullException.
                    throw GetMissingMemberException(innerException);
                }
            }
        }
    }
}
