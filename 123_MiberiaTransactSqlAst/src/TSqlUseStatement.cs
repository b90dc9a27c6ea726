/*
 * Represents a T-SQL USE statement as an immutable syntax node with two children: the USE keyword
 * and the target name. The validating constructors reject null children. The error constructors
 * called by the nested factory build placeholder nodes that have neither child. Slot access,
 * serialization, copy and replace all handle the same two children in the order Use then Name, so
 * these members must change together. The nested Builder edits only the name: with an origin node
 * it copies that node with the new name, and without one it emits a new node through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Transact.Sql.Ast
{
    [Category("Statement", true, false)]
    [GrammarElement("USE", true, false)]
    public class TSqlUseStatement : SqlStat
        , ISqlTopLevelStatement
        , ISqlUse
    {
        public const string NodeName = "UseStatement";
        /// <summary>
        /// Each constructor reads this field, so TSqlLanguageServices.InitToken has been evaluated
        /// before any node of this type is filled in.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// An explicit static constructor, even an empty one, keeps the type from being marked
        /// beforefieldinit, so the static fields above are set exactly when the type is first used.
        /// </summary>
        static TSqlUseStatement()
        {
        }

        public readonly SqlKeyword Use;
        public readonly SqlName Name;

        /// <summary>
        /// A fixed label, the same for every USE node.
        /// </summary>
        public string CodeUnitCategory => "SESSION / BATCH CONTROL";

        /// <summary>
        /// Returns Name as the context name; on an error node built without children this is null,
        /// because those constructors never assign Name.
        /// </summary>
        public ISqlName GetContextName()
        {
            return this.Name;
        }

        public ElementKind GetElementKind()
        {
            return ElementKind.Use;
        }

        #region Constructors and initialization

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes use
        /// through; it exists only to run the null checks before chaining to the unchecked filler
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUseStatement(SqlKeyword use, SqlName name)
            : this(MemberValidation(use, name) ? use : null, name, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword use, SqlName name)
        {
            // Only the first null member is reported: Use is checked before Name, so when both are
            // null the exception names Use.
            string name_of_null = null;
            if (use == null) { name_of_null = nameof(Use); }
            else if (name == null) { name_of_null = nameof(Name); }

            if (name_of_null != null)
            { throw new ArgumentNullException(name_of_null, $"{nameof(TSqlUseStatement)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the internal one
        /// with the same children; the deserializer calls it, so deserialized nodes skip the null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUseStatement(SqlKeyword use, SqlName name, int __filler)
            : base(0)
        {
            _ = InitToken;
            Use = use;
            Name = name;
        }

        /// <summary>
        /// Same validation trick as the first constructor, but the source location is kept on the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUseStatement(SqlKeyword use, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(use, name) ? use : null, name) { }

        [ExcludeFromCodeCoverage]
        protected TSqlUseStatement(ref LocationInfo locationInfo, SqlKeyword use, SqlName name)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Use = use;
            Name = name;
        }

        /// <summary>
        /// Error path: Use and Name stay null, so callers must not assume children exist on such
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUseStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Builds an error node from raw text; the children are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUseStatement(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Always marks the node as an error (isError is true), which is what
        /// NodeFactory.CreateErrorNode relies on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUseStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TSqlUseStatement(PlainAtom node) : base(node) { _ = InitToken; }

        #endregion Constructors and initialization

        #region Compound methods and properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.UseStatement; } }

        /// <summary>
        /// Slot indices follow child order, with 0 for Use and 1 for Name. Any other index,
        /// negative ones included, throws, so this method must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maintenance NOTE: This method handles the slots for this compound.
            //      Each slot has a series of lines like below. Since the number of slots
            //      may change this method needs to be modified accordingly.

            if (index == 0) { return slot.Fill(Use); }
            if (index == 1) { return slot.Fill(Name); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Maintenance NOTE: This method handles the number of slots in this compound.
                // The number derived of properties in the record.

                return 2;
            }
        }

        #endregion Compound methods and properties

        #region Node factory

        /// <summary>
        /// Created on first access and then cached in factory; NodeFactory supplies the error nodes
        /// and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUseStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static private NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlUseStatement, Builder>
        {
            protected override TSqlUseStatement CreateErrorNode(ref LocationInfo location)
            { return new TSqlUseStatement(ref location); }

            protected override TSqlUseStatement CreateErrorNode(Sequence<PlainAtom> text)
            { return new TSqlUseStatement(text); }

            public override Builder CreateBuilder(TSqlUseStatement node)
            { return new Builder(node); }
        }

        #endregion Node factory

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUseStatement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlUseStatement node, SerializerContext ctx)
            {
                // Maintenance NOTE: This method handles the serialization of this node.
                //      Each field in the node has a call to Write. This method needs to be
                //      modified if such a property is added or removed.

                ctx.Write(node.Use);
                // The write order here, Use then Name, is the order CreateObject reads back.
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads the children in write order and uses the filler constructor, so a null child
            /// in the stream is not rejected here.
            /// </summary>
            protected override TSqlUseStatement CreateObject(SerializerContext ctx)
            {
                // Maintenance NOTE: This method passes the deserialized objects corresponding
                //      to the writing calls in the WriteChildren method.

                return new TSqlUseStatement(
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0
                );
            }
        }

        private const long uniqueKey = 0x08DF2ACB15D09C44;

        #endregion Serialization

        #region Copy

        /// <summary>
        /// Use is always carried over from this node. A null name keeps the current Name, so a copy
        /// cannot clear it. The result is registered with TrackCopy against the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUseStatement Copy(
            SqlName name = null, // Specify to override the original property
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var tmp = TSqlEmit.Instance.CreateUseStatement(
                Use,
                name ?? Name
            );
            TrackCopy(tmp, trackerTokenSource);
            return tmp;
        }

        #endregion Copy

        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context and a new node is emitted from the
            // results; this node is left unchanged.
            return TSqlEmit.Instance.CreateUseStatement(
                ctx.Apply(Use),
                ctx.Apply(Name)
            );
        }

        #endregion Replace

        #region Language service

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUseStatement>
        {
            /// <summary>
            /// The builder holds only Name; Use is not a builder member, so building from scratch
            /// passes just the name and Comments to TSqlEmit.
            /// </summary>
            public Builder(TSqlUseStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => TSqlConstants.UseStatement;


            Member<SqlName> name;
            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected here, so a name once set can be replaced but not cleared
                // through this property.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Name)} value can't be null."), this); }
            }

            /// <summary>
            /// Returns a sub-builder for the name created through the given factory, tied to the
            /// name member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this,
                    _builder => ref _builder.name
                );
            }

            protected override TSqlUseStatement BuildImpl()
            {
                // With an origin node, building is a copy that keeps the origin's Use keyword and
                // takes the current name.
                if (Origin != null) {
                    return Origin.Copy(
                        name.GetValue(),
                        CopyTrackerToken
                    );
                }

                try
                {
                    return TSqlEmit.Instance.UseStatement(
                        name.GetValue(),
                        Comments
                    );
                }
                catch (ArgumentNullException error)
                {
                    // A null argument from the emitter means a required member was never set, and
                    // it is reported as a missing-member error.
                    throw GetMissingMemberException(error);
                }
            }
        }

        #endregion Builder
    }
}
