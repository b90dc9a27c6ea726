/*
 * Represents a three-child syntax node: two keywords followed by a choice between an
 * all/default/none keyword and a name. The class covers how the node is created, walked, copied,
 * rewritten, serialized and built. The internal constructors reject null members before any field
 * is set, while the serializer goes through an unchecked protected constructor. GetSlot, SlotCount
 * and the serializer share one child order: For, Service, ForServiceOption. The nested Builder
 * tracks only the choice; on Build it copies an existing node through Copy or asks OraEmit for a
 * new node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    #region Node_Creation
    public class OraInmemoryDistributeForService : OraCompound
    {
        public readonly SqlKeyword For;
        public readonly OraKeyword Service;
        /// <summary>
        /// A value type: when unset, its Kind is 0 and its Value is null, and both constructors and
        /// builder check for these states.
        /// </summary>
        public readonly Choice<OraAllDefaultNoneKeyword, SqlName> ForServiceOption;

        public const string NodeName = "InmemoryDistributeForService";

        static NodeFactory factory;
        /// <summary>
        /// Returned as this node's serializer Key, which identifies this node type to the
        /// serialization framework.
        /// </summary>
        const long uniqueKey = 639276723778737339;

        [ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeForService(SqlKeyword @for, OraKeyword service, Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption) :
            this(MemberValidation(@for, service, forServiceOption) ? @for : null, service, forServiceOption, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, OraKeyword service, Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption)
        {
            // Checks members in declaration order and names only the first null one. For example,
            // if both Service and the choice are missing, the exception names Service.
            string argumentName = @for == null ? "For" :
                service == null ? "Service" :
                forServiceOption.Value == null ? "ForServiceOption" :
                null;
            
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraInmemoryDistributeForService must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Performs no null checks; the int parameter exists only to tell this overload apart from
        /// the validating one. CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeForService(SqlKeyword @for, OraKeyword service, Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption, int __filler) : base(0)
        {
            this.For = @for;
            this.Service = service;
            this.ForServiceOption = forServiceOption;
        }

        /// <summary>
        /// Validates like the plain internal constructor and additionally passes the source
        /// location to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeForService(SqlKeyword @for, OraKeyword service, Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@for, service, forServiceOption) ? @for : null, service, forServiceOption) { }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeForService(ref LocationInfo locationInfo, SqlKeyword @for, OraKeyword service, Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption) : base(ref locationInfo, false)
        {
            this.For = @for;
            this.Service = service;
            this.ForServiceOption = forServiceOption;
        }

        /// <summary>
        /// Error-node constructors like this one set no children, so For and Service remain null
        /// and ForServiceOption remains default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeForService(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryDistributeForService(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryDistributeForService(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Special constructor to avoid that the inner single child of a completed rule
        /// shows in the generated project a default constructor marked as obsolete.
        /// For example, a new constructor is generated instead for:
        /// 
        ///	completed rule Prog
        ///		decl Procedure
        ///		completed rule Expr
        ///			attr ObsoleteConstructor
        /// 
        /// using GenerateObjectOrientedAST or UseOnlyObjectOrientedAST.
        /// </summary>
        /// <param name="node">Obsolete constructor type.</param>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeForService(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.InmemoryDistributeForService; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order must stay in step with SlotCount (3) and with WriteChildren; indexes
            // outside 0 to 2 throw.
            switch (index)
            {
                case 0: return slot.Fill(this.For);
                case 1: return slot.Fill(this.Service);
                // The choice fills the slot with its active alternative.
                case 2: return this.ForServiceOption.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public static Factory<OraInmemoryDistributeForService, Builder> Factory
        {
            // One shared factory, built lazily on first use.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraInmemoryDistributeForService Copy(Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption = new Choice<OraAllDefaultNoneKeyword, SqlName>(), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For and Service are always carried over unchanged. Passing a choice with Kind 0, the
            // default, keeps the existing ForServiceOption; any other choice replaces it.
            var copied = OraEmit.Instance.CreateInmemoryDistributeForService(this.For, this.Service, forServiceOption.Kind == 0 ? ForServiceOption : forServiceOption);
            TrackCopy(copied, trackerTokenSource);
            return copied;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including both keywords, goes through the replacer, and the result is a
            // new node.
            return OraEmit.Instance.CreateInmemoryDistributeForService(ctx.Apply(this.For), ctx.Apply(this.Service), ctx.Apply(this.ForServiceOption));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraInmemoryDistributeForService, Builder>
        {
            /// <summary>
            /// Produces childless error nodes from a location or from raw text.
            /// </summary>
            protected override OraInmemoryDistributeForService CreateErrorNode(ref LocationInfo location)
            {
                return new OraInmemoryDistributeForService(ref location);
            }

            protected override OraInmemoryDistributeForService CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInmemoryDistributeForService(text);
            }

            public override Builder CreateBuilder(OraInmemoryDistributeForService node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInmemoryDistributeForService>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraInmemoryDistributeForService node, SerializerContext ctx)
            {
                // The order here (For, Service, then the choice) must match the reads in
                // CreateObject.
                ctx.Write(node.For);
                ctx.Write(node.Service);
                node.ForServiceOption.Serialize(ctx);
            }

            protected override OraInmemoryDistributeForService CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream yields the two keywords in the order they were
                // written. The unchecked constructor accepts nulls without throwing.
                return new OraInmemoryDistributeForService((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), Choice<OraAllDefaultNoneKeyword, SqlName>.Read(ctx), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInmemoryDistributeForService>
        {
            /// <summary>
            /// Pending choice, seeded from the origin node when there is one; the two keywords are
            /// not held by the builder at all.
            /// </summary>
            Choice<OraAllDefaultNoneKeyword, SqlName> forServiceOption;
            ChoiceBuilder<OraAllDefaultNoneKeyword, SqlName> forServiceOptionBuilder;

            public Builder(OraInmemoryDistributeForService origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.forServiceOption = origin.ForServiceOption;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.InmemoryDistributeForService; }
            }

            public ChoiceBuilder<OraAllDefaultNoneKeyword, SqlName> ForServiceOptionBuilder
            {
                // Created lazily from the current choice. After it exists, BuildImpl builds from
                // it and ignores the plain field.
                get { return forServiceOptionBuilder ?? (forServiceOptionBuilder = this.CreateChoiceBuilder(forServiceOption)); }
            }

            public Choice<OraAllDefaultNoneKeyword, SqlName> ForServiceOption
            {
                get { return forServiceOption; }
                set
                {
                    // A null choice is refused only when there is no origin. With an origin, Copy
                    // keeps the origin's value whenever the choice's Kind is 0.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "ForServiceOption value can't be null.");
                    }
                    forServiceOption = value;
                    SetModified();
                    // Clearing the sub-builder keeps BuildImpl from overriding this value with an
                    // older sub-builder's result.
                    forServiceOptionBuilder = null;
                }
            }

            protected override OraInmemoryDistributeForService BuildImpl()
            {
                if (Origin != null)
                {
                    // The embedded assignment writes the built choice back into forServiceOption
                    // before it is passed to Copy.
                    return Origin.Copy(forServiceOptionBuilder != null ? forServiceOption = forServiceOptionBuilder.Build() : forServiceOption, CopyTrackerToken);
                }

                try
                {
                    // Only the choice and the comments are given to OraEmit; the For and Service
                    // keywords are not supplied by the builder.
                    return OraEmit.Instance.InmemoryDistributeForService(forServiceOptionBuilder != null ? forServiceOption = forServiceOptionBuilder.Build() : forServiceOption, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member error from node creation into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
