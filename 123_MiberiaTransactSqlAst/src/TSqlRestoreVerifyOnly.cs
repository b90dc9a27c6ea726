using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using AST = Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast {
    /// <summary>
    /// Initial code:	RESTORE&nbsp;VERIFYONLY
    /// </summary>
    [GrammarElement("RESTORE", true, false), Category("Statement", true, false)]
    public class TSqlRestoreVerifyOnly : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ITSqlAst {
        /// <summary>
        /// Child order here matches the slot order in GetSlot and the write order in the
        /// serializer: Restore, Verifyonly, RestoreBody.
        /// </summary>
        public readonly TSqlKeyword Restore;
        public readonly TSqlKeyword Verifyonly;
        public readonly TSqlRestoreBody RestoreBody;

        // Constructors -------
	    /// <summary>
        /// Initializes a new instance of the <see cref="TSqlRestoreVerifyOnly" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreVerifyOnly(TSqlKeyword restore, TSqlKeyword verifyonly, TSqlRestoreBody restoreBody) : this(MemberValidation(restore, verifyonly, restoreBody) ? restore : default, verifyonly, restoreBody, 0) { }
        
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in declaration order,
        /// and otherwise returns true so that it can be used inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword restore, TSqlKeyword verifyonly, TSqlRestoreBody restoreBody) {
            // When several members are null, only the first one in the order Restore, Verifyonly,
            // RestoreBody is reported.
            var name = restore == null ? "Restore" : verifyonly == null ? "Verifyonly" : restoreBody == null ? "RestoreBody" : null;
            if (name != null) {
                throw new ArgumentNullException(name, "TSqlRestoreVerifyOnly must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this constructor a different signature from the
        /// validating internal one, so callers such as the serializer can skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreVerifyOnly(TSqlKeyword restore, TSqlKeyword verifyonly, TSqlRestoreBody restoreBody, int __filler) : base (0) {
            // Reading InitToken forces TSqlLanguageServices to initialize before any node of this
            // type exists.
            _ = InitToken;
            Restore = restore;
            Verifyonly = verifyonly;
            RestoreBody = restoreBody;
        }

        /// <summary>
        /// Validation runs inside the initializer expression, so a null member throws before the
        /// base constructor records the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreVerifyOnly(TSqlKeyword restore, TSqlKeyword verifyonly, TSqlRestoreBody restoreBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(restore, verifyonly, restoreBody) ? restore : default, verifyonly, restoreBody) { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreVerifyOnly(ref LocationInfo locationInfo, TSqlKeyword restore, TSqlKeyword verifyonly, TSqlRestoreBody restoreBody) : base(ref locationInfo, false) {
            _ = InitToken;
            Restore = restore;
            Verifyonly = verifyonly;
            RestoreBody = restoreBody;
        }
        
        //		Error Constructor that generates a Terminal.None Node
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreVerifyOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        //		Lazy Constructor
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreVerifyOnly(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes true as the error flag, so this overload always produces an error node with no
        /// members set; NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreVerifyOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreVerifyOnly(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        /// <summary>
        /// The AST type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.RestoreVerifyOnly;

        /// <summary>
        /// Provides a slot for the specified index.
        /// </summary>
        /// <param name="index">The index in the range 0 .. slot_count - 1.</param>
        /// <param name="slot">A reference to the slot to be provided.</param>
        /// <remarks>When this method is called the slot reference is expected to contain an empty slot.</remarks>
        /// <returns>A value larger than 0 if the slot was provided, 0 otherwise.</returns>
        /// <exception cref="NullReferenceException">The <paramref name="slot"/> argument is null.</exception>
        /// <example>The following behavior is expected:
        /// <code><![CDATA[
        /// var slot = new Slot();
        /// var isNotIgnored = node.GetSlot(1, ref slot);
        /// ]]></code>
        /// </example>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indices 0, 1 and 2 must stay in step with SlotCount; any other index throws.
            switch (index) {
                case 0: return slot.Fill(Restore);
                case 1: return slot.Fill(Verifyonly);
                case 2: return slot.Fill(RestoreBody);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The number of slots in this node.
        /// </summary>
        /// <value>An integer with the slot count.</value>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gets the entry factory.
        /// </summary>
        /// <value>The entry factory.</value>
        [ExcludeFromCodeCoverage]
        public static AST.Factory<TSqlRestoreVerifyOnly, Builder> Factory => factory ?? (factory = new NodeFactory());

        public const string NodeName = "RestoreVerifyOnly";




        /// <summary>
        /// Created on first access to Factory and then reused; the null check is not synchronized,
        /// so concurrent first calls can each create an instance.
        /// </summary>
        private class NodeFactory : AST.Factory<TSqlRestoreVerifyOnly, Builder> {
            protected override TSqlRestoreVerifyOnly CreateErrorNode(ref AST.LocationInfo location) {
                return new TSqlRestoreVerifyOnly(ref location);
            }

            protected override TSqlRestoreVerifyOnly CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlRestoreVerifyOnly(text);
            }

            public override Builder CreateBuilder(TSqlRestoreVerifyOnly node) {
                return new TSqlRestoreVerifyOnly.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is discovered without being
        /// registered explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlRestoreVerifyOnly> {
            /// <summary>
            /// The key tags this node type in serialized data, so changing uniqueKey makes
            /// previously written data unreadable as this type.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject, because the children are
            /// read back positionally.
            /// </summary>
            protected override void WriteChildren(TSqlRestoreVerifyOnly node, SerializerContext ctx) {
                ctx.Write(node.Restore);
                ctx.Write(node.Verifyonly);
                ctx.Write(node.RestoreBody);
            }

            protected override TSqlRestoreVerifyOnly CreateObject(SerializerContext ctx) {
                // Uses the constructor that skips validation, so null children in the stream are
                // not rejected here.
                return new TSqlRestoreVerifyOnly((TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (TSqlRestoreBody)ctx.Read(), 0);
            }
        }

        private static NodeFactory factory;
        private const long uniqueKey = 639276723842385490L;

        #region Copy Methods
        /// <summary>
        /// Only RestoreBody can be replaced; the two keywords are always carried over, and passing
        /// null keeps the current body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreVerifyOnly Copy(TSqlRestoreBody restoreBody = default, ICopyTrackerTokenSource? trackerTokenSource = null) {
            var result = TSqlEmit.Instance.CreateRestoreVerifyOnly(Restore, Verifyonly, restoreBody ?? RestoreBody);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion Copy Methods

        /// <summary>
        /// Creates a transformed version of this node as specified by a transformer function.
        /// </summary>
        /// <param name="ctx">A replacer context that contains the relevant transformation data.</param>
        /// <returns>The transformed node if a given transformation is valid; otherwise the node itself.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound? Replace(ReplacerContext ctx) {
            // Every child goes through the replacer and a new node is always built, even when
            // nothing changed.
            return TSqlEmit.Instance.CreateRestoreVerifyOnly(ctx.Apply(Restore), ctx.Apply(Verifyonly), ctx.Apply(RestoreBody));
        }

        /// <summary>
        /// The language services implementation.
        /// </summary>
        /// <value>
        /// The language services.
        /// </value>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// The language services initialization token.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

	    /// <summary>
        /// A builder for <see cref="TSqlRestoreVerifyOnly"/> instances.
        /// </summary>
	    public class Builder : CompoundBuilder<TSqlRestoreVerifyOnly> {
            /// <summary>
            /// Only RestoreBody is tracked by the builder, because the keywords are fixed and
            /// BuildImpl never takes them.
            /// </summary>
            private BaseBuilder.Member<TSqlRestoreBody> restoreBody;

		    /// <summary>
            /// Initializes a new instance.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Builder(TSqlRestoreVerifyOnly? origin = null) : base(origin) {
                if (origin != null) {
					restoreBody.Value = origin.RestoreBody;
                }
            }

		    /// <summary>
            /// Gets the node type id.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public override int TypeId => TSqlConstants.RestoreVerifyOnly;

		    /// <summary>
		    /// Gets or sets the <see cref="Miberia.Transact.Sql.Ast.TSqlRestoreBody"/> value of this builder node.
		    /// </summary>
		    public TSqlRestoreBody RestoreBody {
			    [ExcludeFromCodeCoverage]
			    get => restoreBody.Value;
			    // Rejects null straight away, so a builder body can be unset only if it was never
			    // assigned.
			    [ExcludeFromCodeCoverage]
			    set => restoreBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RestoreBody value can't be null."), this);
		    }

		    [ExcludeFromCodeCoverage]
            public TBuilder GetRestoreBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlRestoreBody where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref restoreBody);
            [ExcludeFromCodeCoverage]
            public void SetRestoreBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreBody => restoreBody.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public MemberProxy<TSqlRestoreBody> GetRestoreBodySlot() => CreateMemberProxy(this, static builder => ref builder.restoreBody);
		    /// <summary>
		    /// With an origin, builds a copy that keeps the origin's keywords and its own location
		    /// tracking; otherwise it emits a fresh node that carries the builder's comments.
		    /// </summary>
		    [ExcludeFromCodeCoverage]
            protected override TSqlRestoreVerifyOnly BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
						((IBuilder<TSqlRestoreBody>?)restoreBody.Builder)?.Build() ?? restoreBody.Value,
						CopyTrackerToken);
                }
                // An ArgumentNullException from emitting is rethrown as the builder's
                // missing-member exception.
                try {
                    return TSqlEmit.Instance.RestoreVerifyOnly(
						((IBuilder<TSqlRestoreBody>?)restoreBody.Builder)?.Build() ?? restoreBody.Value,
						Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }






    }


}
