/*
 * Represents an exception declaration node made of a name and a keyword, reported as a named code
 * unit of category EXCEPTION whose name is ExceptionName. Nodes come from three places: validating
 * internal constructors, the serializer's unvalidated filler constructor, and the nested Builder.
 * Copy and Replace create new nodes instead of changing this one. Copy and the Builder accept only
 * a new name: Copy keeps the existing keyword, and a Builder with no origin passes OraEmit no
 * keyword at all.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;



namespace Miberia.Ora.Sql.Ast
{
    [GrammarElement("EXCEPTION DECLARATION", true, false)]
    [Category("Statement", true, false)]
    public class OraPlExceptionDeclaration : SqlCompound,
        ISqlReferencingElement, 
        ISqlDeclarationItem,
        ISqlTopLevelStatement,
        IScriptTopLevelElement,
        IOraAst,
        ISqlCodeUnit,
        ISqlNamedElement
    {
        public readonly SqlName ExceptionName;
        public readonly SqlKeyword Exception;
        public const string NodeName = "PlExceptionDeclaration";
        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken. Each instance
        /// constructor reads and discards it, so its value is never used here.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723780364711L;

        /// <summary>
        /// Fixed category string reported through ISqlCodeUnit for every exception declaration.
        /// </summary>
        public string CodeUnitCategory { get { return "EXCEPTION"; } }

        public ElementKind GetElementKind() { return Miberia.AnsiSql.AST.ElementKind.Exception; }

        public ISqlName GetName() { return this.ExceptionName; }

        /// <summary>
        /// Validation runs inside the chained argument. Since MemberValidation either throws or
        /// returns true, exceptionName is always forwarded and the null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlExceptionDeclaration(SqlName exceptionName, SqlKeyword exception)
            : this(MemberValidation(exceptionName, exception) ? exceptionName : null, exception, 0)
        {
        }

        /// <summary>
        /// Checks ExceptionName before Exception and names the first null one in the thrown
        /// ArgumentNullException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName exceptionName, SqlKeyword exception)
        {
            string missingMember = exceptionName is null ? "ExceptionName" : exception is null ? "Exception" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlExceptionDeclaration must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor used by the serializer; the int argument only keeps this
        /// signature apart from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlExceptionDeclaration(SqlName exceptionName, SqlKeyword exception, int __filler) : base(0)
        {
            _ = InitToken;
            ExceptionName = exceptionName;
            Exception = exception;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlExceptionDeclaration(SqlName exceptionName, SqlKeyword exception, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(exceptionName, exception) ? exceptionName : null, exception)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlExceptionDeclaration(ref LocationInfo locationInfo, SqlName exceptionName, SqlKeyword exception) : base(ref locationInfo, false)
        {
            _ = InitToken;
            ExceptionName = exceptionName;
            Exception = exception;
        }

        /// <summary>
        /// The error-node constructors leave ExceptionName and Exception null, so GetName returns
        /// null for such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlExceptionDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlExceptionDeclaration(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlExceptionDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlExceptionDeclaration(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        static OraPlExceptionDeclaration()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PlExceptionDeclaration; }
        }

        /// <summary>
        /// Index 0 is the name, filled as a compound child, and index 1 is the keyword, filled as
        /// an atom. SlotCount must stay 2 to match, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)ExceptionName);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Exception);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlExceptionDeclaration, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the name can be swapped: a null argument keeps ExceptionName, and the keyword
        /// always comes from this node. For example, Copy() gives a new node with both members
        /// unchanged, linked to this one by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlExceptionDeclaration Copy(SqlName exceptionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraPlExceptionDeclaration result = OraEmit.Instance.CreatePlExceptionDeclaration(exceptionName ?? ExceptionName, Exception);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlExceptionDeclaration(ctx.Apply<SqlName>(ExceptionName), ctx.Apply<SqlKeyword>(Exception));
        }

        /// <summary>
        /// Binds every node of this type to the shared OraLanguageServices instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlExceptionDeclaration, Builder>
        {
            protected override OraPlExceptionDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlExceptionDeclaration(ref location);
            }

            protected override OraPlExceptionDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlExceptionDeclaration(text);
            }

            public override Builder CreateBuilder(OraPlExceptionDeclaration node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlExceptionDeclaration>
        {
            public override long Key
            {
                get { return OraPlExceptionDeclaration.uniqueKey; }
            }

            /// <summary>
            /// Writes the name first and the keyword second. CreateObject reads them in the same
            /// order and casts each value, so the two orders must match.
            /// </summary>
            protected override void WriteChildren(OraPlExceptionDeclaration node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.ExceptionName);
                ctx.Write<SqlKeyword>(node.Exception);
            }

            protected override OraPlExceptionDeclaration CreateObject(SerializerContext ctx)
            {
                // Bypasses MemberValidation by using the filler constructor.
                return new OraPlExceptionDeclaration((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlExceptionDeclaration>
        {
            /// <summary>
            /// The only member the builder tracks; the keyword has no builder field.
            /// </summary>
            private BaseBuilder.Member<SqlName> exceptionName;

            /// <summary>
            /// Seeds the name from the origin, so a builder left unchanged reproduces it through
            /// Copy.
            /// </summary>
            public Builder(OraPlExceptionDeclaration origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    exceptionName.Value = origin.ExceptionName;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlExceptionDeclaration; }
            }

            public SqlName ExceptionName
            {
                get { return exceptionName.Value; }
                // Null is rejected whether or not an origin is present.
                set { exceptionName.SetValue(value ?? throw new ArgumentNullException("value", "ExceptionName value can't be null."), this); }
            }

            public TBuilder GetExceptionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref exceptionName);
            }

            public void SetExceptionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                exceptionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetExceptionNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.exceptionName);
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's keyword and uses the builder's current name.
            /// Without one, OraEmit receives only the name and Comments, and an
            /// ArgumentNullException from a missing name becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraPlExceptionDeclaration BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(exceptionName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlExceptionDeclaration(exceptionName.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
