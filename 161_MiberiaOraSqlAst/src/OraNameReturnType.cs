/*
 * Wraps a single name as a type-attribute node whose GetTypeName renders that name. It has a null
 * check on its normal constructors, one indexed child slot, a serializer, a cached factory and a
 * builder. Nodes are rebuilt rather than changed: Copy and Replace pass the current or rewritten
 * name to OraEmit. An explicit static constructor copies OraLanguageServices.InitToken into a
 * static field that every instance constructor reads, and Services reports
 * OraLanguageServices.Instance. The builder either copies an origin node or calls
 * OraEmit.NameReturnType with the name alone, passing no comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraNameReturnType : SqlTypeAttribute
    {
        /// <summary>
        /// The only child, in slot 0. GetTypeName reads it, and the error-node constructors leave
        /// it null.
        /// </summary>
        public readonly SqlName Name;

        public const string NodeName = "NameReturnType";

        /// <summary>
        /// Assigned once by the static constructor from OraLanguageServices.InitToken. Every
        /// instance constructor reads it, so the static constructor has run before any node of this
        /// class is built.
        /// </summary>
        private static readonly Nil InitToken;

        private const long uniqueKey = 639276723780226435L;

        /// <summary>
        /// Delegates to Name.GetName with a fixed NameFormat value.
        /// </summary>
        public override string GetTypeName() => Name.GetName((NameFormat)15);

        /// <summary>
        /// MemberValidation runs in the initializer, so a null name throws before the base
        /// constructor executes. The conditional always yields name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNameReturnType(SqlName name)
            :
            this(MemberValidation(name) ? name : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name)
        {
            var test = 
                name is null ? nameof(Name) :
                null ;
            if (test != null)
            {
                throw new ArgumentNullException(test, "OraNameReturnType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor for validated input and for the Serializer; the int only selects
        /// this overload, and the static token is read before Name is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameReturnType(SqlName name, int __filler)
            : base(0)
        {
            { var _ = InitToken; }
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal OraNameReturnType(SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        /// <summary>
        /// Location-aware counterpart of the unchecked constructor; it passes isError false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameReturnType(ref LocationInfo locationInfo, SqlName name)
            : base(ref locationInfo, false)
        {
            { var _ = InitToken; }
            Name = name;
        }
    
        /// <summary>
        /// This constructor and the error constructors below leave Name null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNameReturnType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            { var _ = InitToken; }
        }

        [ExcludeFromCodeCoverage]
        protected internal OraNameReturnType(Sequence<PlainAtom> text)
            : base(text)
        {
            { var _ = InitToken; }
        }
    
        [ExcludeFromCodeCoverage]
        protected internal OraNameReturnType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            { var _ = InitToken; }
        }

        [ExcludeFromCodeCoverage]
        protected OraNameReturnType(PlainAtom node)
            : base(node)
        {
            { var _ = InitToken; }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.NameReturnType;

        /// <summary>
        /// Slot 0 is Name and any other index throws; this must agree with SlotCount and with the
        /// Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Name),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraNameReturnType, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNameReturnType, Builder>
        {
            protected override OraNameReturnType CreateErrorNode(ref LocationInfo location)
            {
                return new OraNameReturnType(ref location);
            }

            protected override OraNameReturnType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNameReturnType(text);
            }

            public override Builder CreateBuilder(OraNameReturnType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Uses the given name, or the current one when null is passed, and registers the new node
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNameReturnType Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateNameReturnType(name ?? Name);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the name after the replacer context has processed it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateNameReturnType(
                ctx.Apply(Name)
                );
        }

        /// <summary>
        /// Ties this node to the Ora language services rather than to whatever the base reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Because this static constructor is explicit, the runtime runs it before the first
        /// instance or static member is used. That reads OraLanguageServices.InitToken ahead of any
        /// node.
        /// </summary>
        static OraNameReturnType()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraNameReturnType>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraNameReturnType node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the one child through the unchecked constructor, so a stored null is not
            /// rejected here.
            /// </summary>
            protected override OraNameReturnType CreateObject(SerializerContext ctx)
            {
                return new OraNameReturnType(
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraNameReturnType>
        {
            private BaseBuilder.Member<SqlName> name;

            public Builder(OraNameReturnType origin = null) : base (origin)
            {
                // Seeds the member from the origin, so Name reads the existing child before any
                // set.
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId =>
                OraConstants.NameReturnType;

            public SqlName Name
            {
                get { return name.Value; }
                set 
                { 
                    // Rejects null, so the name can be replaced but not cleared through this
                    // property.
                    var val = value ?? 
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    name.SetValue(val, this);
                }
            }

            /// <summary>
            /// Returns a child builder for Name, obtained through factory and kept in the name
            /// member, so the child can be edited before Build.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // Wraps a by-ref accessor to the name member for use through a MemberProxy.
                return CreateMemberProxy(this, builder => ref builder.name);
            }

            protected override OraNameReturnType BuildImpl()
            {
                // With an origin, the result is a copy of it; if GetValue yields null, Copy falls
                // back to the origin's name.
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken
                        );
                }
                try
                {
                    // Only the name is passed; unlike the other builders' emit calls, no Comments
                    // argument is given.
                    return OraEmit.Instance.NameReturnType(
                        name.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // ArgumentNullException from a missing name is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
