/*
 * Models a routine body as a tree node with two children, IsAsKeyword and SourceBody, and exposes
 * them in that order through slots 0 and 1. The Serializer writes them in the same order and reads
 * them back. The nested Builder edits either member and builds its result in one of two ways: from
 * an existing node through Copy, or from scratch through OraEmit. Error-node constructors leave
 * both members null, and NodeFactory uses them. Each constructor reads InitToken, so the static
 * constructor has copied OraLanguageServices.InitToken before any instance is set up.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
#nullable enable

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>PL routine body</summary>
    public class OraPlRoutineBody : SqlRoutineBody, IOraAst, ISqlOutOfScopeFlagger
    {
        public readonly OraIsAsKeyword IsAsKeyword;
        public readonly SqlRoutineBody SourceBody;
        public const string NodeName = "PlRoutineBody";
        /// <summary>
        /// The `is` test is false when SourceBody is null, as it is on error nodes, so those nodes
        /// never report out of scope.
        /// </summary>
        public bool IsOutOfScope => SourceBody is OraPlCallSpecification;

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the conditional of the chained call, so the check happens
        /// before the filler constructor assigns anything. It either throws or returns true, so the
        /// conditional always passes isAsKeyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRoutineBody(OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody) : this(MemberValidation(isAsKeyword, sourceBody) ? isAsKeyword : null!, sourceBody, default(int)) {}

        /// <summary>
        /// Checks IsAsKeyword before SourceBody and names only the first null it finds. For
        /// example, if both are null, the exception names "IsAsKeyword".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody)
        {
            string? param = null;
            if (isAsKeyword == null) { param = "IsAsKeyword"; }
            else if (sourceBody == null) { param = "SourceBody"; }
            if (param != null) { throw new ArgumentNullException(param, "OraPlRoutineBody must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int parameter only makes this signature differ from the internal two-argument
        /// constructor. This overload does no null check, and Serializer.CreateObject relies on
        /// that when it rebuilds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRoutineBody(OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody, int __filler) : base(0)
        {
            _ = InitToken;
            this.IsAsKeyword = isAsKeyword;
            this.SourceBody = sourceBody;
        }

        /// <summary>
        /// Same validation as the first constructor, followed by the overload that also records the
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlRoutineBody(OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(isAsKeyword, sourceBody) ? isAsKeyword : null!, sourceBody) {}

        [ExcludeFromCodeCoverage]
        protected OraPlRoutineBody(ref LocationInfo locationInfo, OraIsAsKeyword isAsKeyword, SqlRoutineBody sourceBody) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.IsAsKeyword = isAsKeyword;
            this.SourceBody = sourceBody;
        }

        /// <summary>
        /// Leaves IsAsKeyword and SourceBody null, so slots and Copy on such a node see null
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlRoutineBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlRoutineBody(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the error flag; NodeFactory.CreateErrorNode(ref location) uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlRoutineBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlRoutineBody(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlRoutineBody;

        /// <summary>
        /// Index 0 maps to IsAsKeyword and index 1 to SourceBody, which matches SlotCount of 2. Any
        /// other index throws instead of returning a value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) { return slot.Fill(IsAsKeyword); }
            else if (index == 1) { return slot.Fill(SourceBody); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Factory
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlRoutineBody>
        {
            #region Generated BuilderMembers
            /// <summary>
            /// SourceBody is held in a Member wrapper, which can carry either a finished node or a
            /// nested builder set through SetSourceBodyBuilder.
            /// </summary>
            public Builder(OraPlRoutineBody? origin = null) : base(origin)
            {
                    if (origin != null)
                    {
                        this.isAsKeyword = origin.IsAsKeyword;
                        this.sourceBody.Value = origin.SourceBody;
                    }
            }
            public override int TypeId => OraConstants.PlRoutineBody;
            
            public OraIsAsKeyword IsAsKeyword
            {
                get { return this.isAsKeyword; }
                // A null value is rejected only when there is no Origin. With an Origin, null
                // reaches BuildImpl, and Copy then falls back to the original IsAsKeyword.
                set 
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "IsAsKeyword value can't be null.");
                    }
                    this.isAsKeyword = value!;
                    SetModified();
                }
            }
            
            public SqlRoutineBody SourceBody
            {
                get { return this.sourceBody.Value!; }
                set 
                {
                    // Unlike IsAsKeyword, this setter rejects null even when an Origin exists.
                    this.sourceBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SourceBody value can't be null."), this);
                }
            }
            
            private OraIsAsKeyword isAsKeyword;
            private BaseBuilder.Member<SqlRoutineBody> sourceBody;
            /// <summary>
            /// Returns a builder for the SourceBody member through the given factory, bound to the
            /// sourceBody field by reference.
            /// </summary>
            public TBuilder GetSourceBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<SqlRoutineBody, TNode, TBuilder>(factory, ref this.sourceBody);
            public void SetSourceBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRoutineBody
            {
                this.sourceBody.SetBuilder(builder, this);
            }
            public MemberProxy<SqlRoutineBody> GetSourceBodySlot()
            {
                return CreateMemberProxy<Builder, SqlRoutineBody>(this, x => ref x.sourceBody); 
            }
            #endregion
            /// <summary>
            /// With an Origin, the node is rebuilt through Copy with CopyTrackerToken, so the copy
            /// is tracked against that origin. Otherwise OraEmit creates the node, and an
            /// ArgumentNullException, for example because IsAsKeyword was never set, is turned into
            /// the builder's missing-member exception.
            /// </summary>
            protected override OraPlRoutineBody BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.isAsKeyword, this.sourceBody.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlRoutineBody(this.isAsKeyword, this.sourceBody.GetValue());
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            
        }
        #endregion

        /// <summary>
        /// Copies the node with the option of changing some of its members.
        /// Not specified members are copied from the original node.
        /// </summary>
        /// <returns>A new node that is a copy of this one.</returns>
        [ExcludeFromCodeCoverage]
        public OraPlRoutineBody Copy(OraIsAsKeyword? isAsKeyword = default(OraIsAsKeyword), SqlRoutineBody? sourceBody = default(SqlRoutineBody), Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null argument means "keep the current member", so Copy cannot clear either child.
            var copiedNode = OraEmit.Instance.CreatePlRoutineBody(isAsKeyword == null ? this.IsAsKeyword : isAsKeyword, sourceBody ?? this.SourceBody);
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }

        /// <summary>
        /// Builds a new node from both children after ctx.Apply has mapped each one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
            OraEmit.Instance.CreatePlRoutineBody(ctx.Apply(this.IsAsKeyword), ctx.Apply(this.SourceBody));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlRoutineBody, Builder>
        {
            protected override OraPlRoutineBody CreateErrorNode(ref LocationInfo location) => new OraPlRoutineBody(ref location);

            protected override OraPlRoutineBody CreateErrorNode(Sequence<PlainAtom> text) => new OraPlRoutineBody(text);

            public override Builder CreateBuilder(OraPlRoutineBody node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlRoutineBody, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlRoutineBody>
        {
            /// <summary>
            /// This value is returned as the serializer's Key for this node type.
            /// </summary>
            const long uniqueKey = 639276723780482149;
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraPlRoutineBody node, SerializerContext ctx)
            {
                ctx.Write(node.IsAsKeyword);
                ctx.Write(node.SourceBody);
            }

            /// <summary>
            /// Reads IsAsKeyword and then SourceBody, and uses the filler constructor, so no null
            /// validation runs here.
            /// </summary>
            protected override OraPlRoutineBody CreateObject(SerializerContext ctx) => new OraPlRoutineBody(
                (OraIsAsKeyword)ctx.Read()!,
                (SqlRoutineBody)ctx.Read()!,
                default(int));
        }
        #endregion

        #region OraAst initialization
        static readonly Nil InitToken;

        /// <summary>
        /// Copies the shared token into InitToken; every instance constructor reads that field.
        /// </summary>
        static OraPlRoutineBody()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion
    }
}
