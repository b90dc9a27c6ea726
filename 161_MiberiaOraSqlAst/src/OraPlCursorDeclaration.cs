/*
 * Defines the syntax-tree node for an explicit cursor declaration, with two required children: the
 * cursor name with its parameters, and the return clause. Alongside the generic slot, copy,
 * replace and serialization plumbing, it answers declaration queries. Its element kind is always
 * Cursor, its name comes from the name-and-parameters child, and its code-unit category is a fixed
 * string. New nodes come from OraEmit, from the factory's error constructors, from the serializer,
 * or from a Builder whose members accept either a finished node or a nested builder.
 */
#pragma warning disable format
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
#pragma warning restore format
namespace Miberia.Ora.Sql.Ast
{
    [CategoryAttribute("Statement", true, false)]
    [GrammarElementAttribute("EXPLICIT CURSOR DECLARATION", true, false)]
    public class OraPlCursorDeclaration : Miberia.AnsiSql.AST.SqlCompound, Miberia.AnsiSql.AST.ISqlDeclarationItem, Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.ISqlStatement, Zenletia.Common.AST.IStatement, global::Zenletia.Common.AST.IAst, global::Zenletia.Common.Visitor.IVisitable<global::Zenletia.Common.AST.IAst>, global::Zenletia.Common.AST.ILocatable, global::Miberia.AnsiSql.AST.ISqlCompound, global::Zenletia.Common.AST.ICompound, global::Miberia.AnsiSql.AST.ISql, global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement, global::Miberia.Ora.Sql.Ast.IOraAst, global::Miberia.AnsiSql.AST.ISqlCodeUnit, global::Miberia.AnsiSql.AST.ISqlReferencingElement, global::Miberia.AnsiSql.AST.ISqlNamedElement, global::Miberia.AnsiSql.AST.ISqlCursor
    {
        /// <summary>
        /// Slot 0 and the source of GetName. It is null on error and text-only nodes, and possibly
        /// on nodes rebuilt through the unvalidated serializer path.
        /// </summary>
        public readonly OraPlCursorNameParameters CursorNameParameters;
        /// <summary>
        /// Slot 1; required by MemberValidation and by the Builder setter.
        /// </summary>
        public readonly OraPlCursorReturn ReturnType;
        /// <summary>
        /// Filled once by the static constructor; instance constructors read it and discard the
        /// value.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;
        public global::Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return global::Miberia.AnsiSql.AST.ElementKind.Cursor;
        }
        public global::Miberia.AnsiSql.AST.ISqlName GetName()
        {
            // The null-conditional means nodes without this child report no name instead of
            // throwing.
            return CursorNameParameters?.CursorName;
        }
        public string CodeUnitCategory => "CURSORS";

        /// <summary>
        /// Runs MemberValidation inside the initializer before chaining. Failure throws, so the
        /// null branch of the conditional is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCursorDeclaration(OraPlCursorNameParameters cursorNameParameters, OraPlCursorReturn returnType) : this(MemberValidation(cursorNameParameters, returnType) ? cursorNameParameters : null, returnType, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlCursorNameParameters cursorNameParameters, OraPlCursorReturn returnType)
        {
            // Checks in declaration order, so when both children are null the exception names
            // CursorNameParameters.
            string memberName = cursorNameParameters == null ? nameof(CursorNameParameters) : returnType == null ? nameof(ReturnType) : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraPlCursorDeclaration must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated storing constructor; the int only distinguishes the overload, and the
        /// serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDeclaration(OraPlCursorNameParameters cursorNameParameters, OraPlCursorReturn returnType, int __filler)
            : base(0)
        {
            // Discarded read of the static token; the value is not used here.
            _ = InitToken;
            this.CursorNameParameters = cursorNameParameters;
            this.ReturnType = returnType;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlCursorDeclaration(OraPlCursorNameParameters cursorNameParameters, OraPlCursorReturn returnType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursorNameParameters, returnType) ? cursorNameParameters : null, returnType) { }

        /// <summary>
        /// Stores both children with a location and isError false; the internal overload reaches it
        /// only after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDeclaration(ref LocationInfo locationInfo, OraPlCursorNameParameters cursorNameParameters, OraPlCursorReturn returnType)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.CursorNameParameters = cursorNameParameters;
            this.ReturnType = returnType;
        }

        /// <summary>
        /// Error and text-only nodes leave both children null, so GetName returns null for
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorDeclaration(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorDeclaration(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorDeclaration(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCursorDeclaration(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => global::Miberia.Ora.Sql.Ast.OraConstants.PlCursorDeclaration;

        /// <summary>
        /// new hides a NodeName inherited from the base class.
        /// </summary>
        public new const string NodeName = "PlCursorDeclaration";

        /// <summary>
        /// Slot 0 is the name-and-parameters child and slot 1 the return clause, matching SlotCount
        /// 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.CursorNameParameters);
            }
            if (index == 1)
            {
                return slot.Fill(this.ReturnType);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<OraPlCursorDeclaration, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public new OraPlCursorDeclaration Copy(OraPlCursorNameParameters cursorNameParameters = null, OraPlCursorReturn returnType = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // ?? means a null argument keeps the current child, so Copy cannot clear a child. With
            // no arguments it rebuilds an equivalent node through OraEmit.
            OraPlCursorDeclaration source = OraEmit.Instance.CreatePlCursorDeclaration((cursorNameParameters ?? this.CursorNameParameters), (returnType ?? this.ReturnType));
            base.TrackCopy(source, trackerTokenSource);
            return source;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply before a new node is created; the original node
            // is left unchanged.
            return OraEmit.Instance.CreatePlCursorDeclaration(ctx.Apply<OraPlCursorNameParameters>(CursorNameParameters), ctx.Apply<OraPlCursorReturn>(ReturnType));
        }

        /// <summary>
        /// Every node of this type reports the Ora language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        static OraPlCursorDeclaration()
        {
            // Reading this field requires OraLanguageServices to be initialized, so its static
            // setup runs before the first OraPlCursorDeclaration is created.
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<OraPlCursorDeclaration, Builder>
        {
            /// <summary>
            /// Both factory overloads map to the error constructors.
            /// </summary>
            protected override OraPlCursorDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCursorDeclaration(ref location);
            }

            protected override OraPlCursorDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCursorDeclaration(text);
            }

            public override Builder CreateBuilder(OraPlCursorDeclaration node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCursorDeclaration>
        {
            /// <summary>
            /// Ties serialized data to this serializer; the same constant is read back when the
            /// data is loaded.
            /// </summary>
            public override long Key => OraPlCursorDeclaration.uniqueKey;

            protected override void WriteChildren(OraPlCursorDeclaration node, SerializerContext ctx)
            {
                // Writes name-and-parameters first, then the return type. CreateObject reads in
                // the same order, so changing one requires changing the other.
                ctx.Write(node.CursorNameParameters);
                ctx.Write(node.ReturnType);
            }

            protected override OraPlCursorDeclaration CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor. A non-null object of the wrong type at either
                // position makes the cast throw InvalidCastException.
                return new OraPlCursorDeclaration((OraPlCursorNameParameters)ctx.Read(), (OraPlCursorReturn)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723780344358;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPlCursorDeclaration>
        {
            /// <summary>
            /// Each Member is a struct field that can take a node through Value or SetValue, or a
            /// nested builder through SetBuilder or GetBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private Member<OraPlCursorNameParameters> cursorNameParameters;
            private Member<OraPlCursorReturn> returnType;

            public Builder(OraPlCursorDeclaration origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds both members from the origin by direct assignment to Value, without
                    // going through SetValue.
                    this.cursorNameParameters.Value = origin.CursorNameParameters;
                    this.returnType.Value = origin.ReturnType;
                }
            }

            public override int TypeId => OraConstants.PlCursorDeclaration;

            public OraPlCursorNameParameters CursorNameParameters
            {
                get
                {
                    return this.cursorNameParameters.Value;
                }
                set
                {
                    // Null is rejected whether or not an origin exists; only a direct Copy call
                    // treats null as keep.
                    this.cursorNameParameters.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CursorNameParameters value can't be null."), this);
                }
            }

            public TBuilder GetCursorNameParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCursorNameParameters where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so the field itself is updated rather than a copy of
                // the struct.
                return GetBuilder(factory, ref cursorNameParameters);
            }

            public void SetCursorNameParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCursorNameParameters
            {
                cursorNameParameters.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlCursorNameParameters> GetCursorNameParametersSlot()
            {
                // The static lambda returns a ref to the field. This lets the proxy read and write
                // the member in place without the lambda capturing anything.
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.cursorNameParameters);
            }

            public OraPlCursorReturn ReturnType
            {
                get
                {
                    return this.returnType.Value;
                }
                set
                {
                    // Same rule as CursorNameParameters: null always throws here.
                    this.returnType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReturnType value can't be null."), this);
                }
            }

            public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCursorReturn where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref returnType);
            }

            public void SetReturnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCursorReturn
            {
                returnType.SetBuilder(builder, this);
            }

            public MemberProxy<OraPlCursorReturn> GetReturnTypeSlot()
            {
                // Proxy over the return-type member, built the same way as the name-and-parameters
                // slot.
                return BaseBuilder.CreateMemberProxy(this, static (builder) => ref builder.returnType);
            }

            protected override OraPlCursorDeclaration BuildImpl()
            {
                if (Origin != null)
                {
                    // Because Copy treats null as keep, a member that yields null here leaves the
                    // origin's child in place.
                    return Origin.Copy(cursorNameParameters.GetValue(), returnType.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Building from scratch goes through OraEmit; a missing child raises
                    // ArgumentNullException, which is handled below.
                    return OraEmit.Instance.PlCursorDeclaration(cursorNameParameters.GetValue(), returnType.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // Converted into the base builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
